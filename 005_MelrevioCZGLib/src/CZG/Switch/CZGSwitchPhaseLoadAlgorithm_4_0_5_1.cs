/*
 * Overrides only the per-condition parameter count for phase loading: ImosAnalyzing conditions
 * take four parameters, and all other types take none.
 */
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Switch
{ 
    internal class CZGSwitchPhaseLoadAlgorithm_4_0_5_1 : CZGSwitchPhaseLoadAlgorithm_4_0_4_0
    {
        protected override int GetSwitchConditionParameterCount(SwitchConditionType switchConditionType)
        {
            switch (switchConditionType)
            {
                case SwitchConditionType.ImosAnalyzing: return 4;
                default: return 0;
            }
        }
    }
}
