/*
 * Picks the register group names offered for a firmware version, as an ordered array of localized
 * resource strings. The checks run from the oldest threshold upward and each one returns, so a
 * later check only sees versions that passed every earlier one.
 */
using Cfg.Properties;

using Melrevio.CZGLib.CZG.Version;

namespace Cfg
{
	public class TermRegGroups
	{
		public static string[] GetGroups(CZGVersion version)
		{
			if (version < "4.1.0.0")
				return new[] { Resources.RegGroup3DSP, Resources.LogicSignals, Resources.RegGroup3SSF, Resources.DiscreteInputs, Resources.InOutMeasururingUnits, Resources.DiscreteOutputs };

			if (version < "4.5.0.2")
				return new[] { Resources.RegGroup3DSP, Resources.LogicSignals, Resources.DiscreteInputs, Resources.InOutMeasururingUnits, Resources.DiscreteOutputs, Resources.RegGroup3SSF };

			if (version < "4.5.0.9" || version == "5.0.0.0" || version == "5.0.0.1")
				return new[] { Resources.RegGroup3DSP, Resources.LogicSignals, Resources.DiscreteInputs, Resources.InOutMeasururingUnits, Resources.DiscreteOutputs, Resources.RegGroup3SSF, Resources.CalculatedValues };

			if (version < "4.5.1.1" || version >= "5.0.0.2")
				return new[] { Resources.RegGroup3DSP, Resources.LogicSignals, Resources.DiscreteInputs, Resources.InOutMeasururingUnits, Resources.DiscreteOutputs, Resources.RegGroup3SSF, Resources.CalculatedValues, Resources.InputGoose };

			return new[] {
				Resources.RegGroup3DSP,
				Resources.LogicSignals,
				Resources.DiscreteInputs,
				Resources.InOutMeasururingUnits,
				Resources.DiscreteOutputs,
				Resources.RegGroup3SSF,
				Resources.CalculatedValues,
				Resources.InputGoose,
				Resources.TermRegGroups_SingleBitCPLogicsSignals,
				Resources.TermRegGroups_DoubleBitTransmissionLogicSignals,
				Resources.TermRegGroups_IncomingGOOSEDiagnosticSignals,
				Resources.TermRegGroups_Status_of_DDT1_sensors,
				Resources.TermRegGroups_Status_of_DDT2_sensors,
				Resources.RegGroup_Block_diagnostics,
				Resources.RegGroup_Block_errors,
				Resources.InputGooseRaw,
				Resources.IEC60870_5_103,
				Resources.IEC60870_5_104
			};
		}
	}
}
