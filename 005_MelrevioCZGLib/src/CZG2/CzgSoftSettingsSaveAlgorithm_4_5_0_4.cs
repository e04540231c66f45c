/*
 * Extends the 4_5_0_3 save by appending an OscFrequency part after every earlier part; its
 * parameter 0 holds OscillFrequency.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_5_0_4 : CzgSoftSettingsSaveAlgorithm_4_5_0_3
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            // The interpolated string has no holes, so the part key is the plain "OscFrequency",
            // which matches the write below.
            czgSaver.NewComponentPart(componentName, $"OscFrequency");
            czgSaver.WriteElementParameter(componentName, "OscFrequency", 0, czgComponent.OscillFrequency);
        }
    }
}
