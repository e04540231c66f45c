/*
 * Appends parameters 3 to 5, the custom flag, Type and Fixation, after the 4_5_0_3 fields.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesSaveAlgorithm_4_5_0_5 : CzgDspStatesSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgDspStateSignal element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter docWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            docWriter.WriteElementParameter(sectionName, elementKey, 3, element.IsCustomParams);
            // Type and Fixation are written even when IsCustomParams is false, but the 4_5_0_5
            // loader reads them back only when the flag is true.
            docWriter.WriteElementParameter(sectionName, elementKey, 4, element.Type);
            docWriter.WriteElementParameter(sectionName, elementKey, 5, element.Fixation);
        }
    }
}
