#pragma warning disable 1591

namespace Melrevio.Switch
{
	/// <summary>
	/// Test states mirror the normal ones with bit 0x80 (TestMask) set, as in the terminal's codes.
	/// </summary>
	public enum SwitchState
	{
		Unknown = 0,
		Off = 1,
		On = 2,
		CmdOff = 3,
		CmdOn = 4,
		ResetPhase = 5,
		TestOff = 0x81,
		TestOn = 0x82,
		TestCmdOff = 0x83,
		TestCmdOn = 0x84,
		TestResetPhase = 0x85,
		TestMask = 0x80,
		// Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
		ControlOff = 134,
		ControlOn = 135,
		GoChecking = 136,
		// Used by name by 035 SwitchMonReportControl (a state that leaves the test row as it is); next free value.
		InductiveSensorState = 137
	}
}
