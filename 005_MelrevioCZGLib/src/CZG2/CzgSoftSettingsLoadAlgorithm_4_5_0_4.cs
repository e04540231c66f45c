using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_5_0_4 : CzgSoftSettingsLoadAlgorithm_4_5_0_3
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            // Read with a default of 0 when absent.
            czgComponent.OscillFrequency = czgLoader.ReadElementParameterAsInt(sectionName, "OscFrequency", 0, 0);
        }
    }
}
