/*
 * Saves a switch phase with the base layout, then writes positions 2 to 5 again (the slots the
 * base fills with "r") with GetOperationDegreeValue for oscillogram indices 0 to 3.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Switch
{
    class CZGSwitchPhaseSaveAlgorithm_4_0_4_0 : CZGSwitchPhaseSaveAlgorithm
    {
        protected override void SaveSwitchPhase(IETALWriter etalSaver, string componentName, string elementKey, CZGSwitchPhase switchPhase)
        {
            base.SaveSwitchPhase(etalSaver, componentName, elementKey, switchPhase);

            int paramIndex = 2;
            for (int oscillogrammIndex = 0; oscillogrammIndex < 4; oscillogrammIndex++)
            {
                // Уставка реле осциллограммы
                etalSaver.WriteElementParameter(componentName, elementKey, paramIndex, switchPhase.GetOperationDegreeValue(oscillogrammIndex));
                paramIndex++;
            }
        }
    }
}
