/*
 * Extends soft time-sync loading by also reading AutomaticSeasonTime from slot 1 of the same
 * element, after the base has read its slots. The value defaults to false.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_5_0_1 : CzgSoftSettingsLoadAlgorithm_4_5_0_0
    {
        protected override void LoadSoftTimeSyncSettings(IETALReader czgLoader, string componentName, string elementKey, CzgSoftTimeSyncSettings2 softSyncSettings)
        {
            base.LoadSoftTimeSyncSettings(czgLoader, componentName, elementKey, softSyncSettings);
            softSyncSettings.AutomaticSeasonTime = czgLoader.ReadElementParameterAsBool(componentName, elementKey, 1, false);
        }
    }
}
