/*
 * Extends the base control-mode loader by reading one flag into RelayControlModeLikeIEC.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgControlModeSourceLoadAlgorithm_4_5_1_3 : CzgControlModeSourceLoadAlgorithm
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, ControlModeSource czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);

            // Only a stored 1 counts as true; a missing value falls back to 0 and gives false.
            czgComponent.RelayControlModeLikeIEC = czgLoader.ReadElementParameterAsInt(sectionName, "RELAY_CONTROL_MODE_LIKE_IEC", 0, 0) == 1;
        }
    }
}
