#pragma warning disable 1591

namespace Melrevio.Switch
{
	/// <summary>
	/// Test states mirror the normal ones, offset by 5.
	/// </summary>
	public enum SwitchState
	{
		Unknown = 0,
		Off = 1,
		On = 2,
		CmdOff = 3,
		CmdOn = 4,
		ResetPhase = 5,
		TestOff = 6,
		TestOn = 7,
		TestCmdOff = 8,
		TestCmdOn = 9,
		TestResetPhase = 10
	}
}
