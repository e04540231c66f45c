using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_5_0_0 : CzgSoftSettingsLoadAlgorithm_4_4_0_2
    {
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            base.LoadComponentData(czgLoader, sectionName, czgComponent);
            LoadCalcMeasurands(czgLoader, sectionName, "CalcMeasurands", czgComponent);
        }

        protected virtual void LoadCalcMeasurands(IETALReader czgLoader, string componentName, string elementKey, CzgSoftSettings2 softSettings)
        {
            // Slot 0 is read, with a default of 100 when the element is absent.
            softSettings.CalcMeasurands = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 100);
        }
    }
}
