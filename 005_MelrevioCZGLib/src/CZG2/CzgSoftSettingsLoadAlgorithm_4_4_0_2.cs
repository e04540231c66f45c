using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_4_0_2 : CzgSoftSettingsLoadAlgorithm_4_4_0_1
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            LoadLoginTimeoutSettings(czgLoader, sectionName, "LoginTimeout", czgComponent);
        }

        protected virtual void LoadLoginTimeoutSettings(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            // The default is 10 * 60 = 600 seconds when LoginTimeout is absent.
            softSettings.LoginTimeoutInSeconds = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 10*60);
        }
    }
}
