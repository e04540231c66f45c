/*
 * Extends the 4_4_0_2 save by appending a CalcMeasurands part after LoginTimeout and all earlier
 * parts. The virtual SaveCalcMeasurands helper writes the CalcMeasurands value as parameter 0 of
 * that part.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_0 : CzgSoftSettingsSaveAlgorithm_4_4_0_2
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            // The part must be opened before the helper writes into it.
            czgSaver.NewComponentPart(componentName, "CalcMeasurands");
            SaveCalcMeasurands(czgSaver, componentName, "CalcMeasurands", czgComponent);
        }

        protected virtual void SaveCalcMeasurands(IETALWriter czgSaver, string componentName,
            string elementKey, CzgSoftSettings2 softSettings)
        {
            czgSaver.WriteElementParameter(componentName, elementKey, 0, softSettings.CalcMeasurands);
        }
    }
}
