/*
 * Extends the 4_5_0_7 soft-settings load. After every earlier field has been read,
 * DefaultMenuItemNum is read from parameter 0 of its element, with 0 as the default.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsLoadAlgorithm_4_5_0_8 : CzgSoftSettingsLoadAlgorithm_4_5_0_7
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            czgComponent.DefaultMenuItemNum = czgLoader.ReadElementParameterAsInt(sectionName, "DefaultMenuItemNum", 0, 0);
        }
    }
}
