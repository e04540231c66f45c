/*
 * Overrides two helpers of the 4_5_0_0 save without changing the part order. The oscillography
 * part gets a fixed extra parameter, and the soft time sync part gets the automatic season time
 * flag.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_1 : CzgSoftSettingsSaveAlgorithm_4_5_0_0
    {
        protected override void SaveOscillographySettings(IETALWriter etalSaver, string componentName,
            string elementKey, CzgOscillographySettings oscillographySettings)
        {
            base.SaveOscillographySettings(etalSaver, componentName, elementKey, oscillographySettings);
            // Parameter 4 always holds the literal string "r", never a value taken from the
            // settings.
            etalSaver.WriteElementParameter(componentName, elementKey, 4, "r");
        }

        protected override void SaveSoftTimeSyncSettings(IETALWriter etalSaver, string componentName, string elementKey,
            CzgSoftTimeSyncSettings2 softTimeSyncSettings)
        {
            base.SaveSoftTimeSyncSettings(etalSaver, componentName, elementKey, softTimeSyncSettings);

            // The flag is written at parameter 1, after whatever the base has written.
            etalSaver.WriteElementParameter(componentName, elementKey, 1,
                softTimeSyncSettings.AutomaticSeasonTime);
        }
    }
}
