/*
 * Mirrors the matching phase loader for saving: ImosAnalyzing conditions write four parameters and
 * all other types none, keeping both sides in step.
 */
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
    internal class CZGSwitchPhaseSaveAlgorithm_4_0_5_1 : CZGSwitchPhaseSaveAlgorithm_4_0_4_0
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
