/*
 * Extends the 4_1_0_0 soft-settings save so that the hard time sync element also carries the sync
 * signal period in whole seconds.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_2_0_0 : CzgSoftSettingsSaveAlgorithm_4_1_0_0
    {
        protected override void SaveHardTimeSyncSettings(IETALWriter etalSaver, string componentName, 
            string elementKey, CzgHardTimeSyncSettings2 hardTimeSyncSettings)
        {
            base.SaveHardTimeSyncSettings(etalSaver, componentName, elementKey, hardTimeSyncSettings);
            // The int cast drops the fraction, so a period of 2.9 seconds is stored as 2.
            etalSaver.WriteElementParameter(componentName, elementKey, 0, (int)hardTimeSyncSettings.SyncSignalPeriod.TotalSeconds);
        }
    }
}
