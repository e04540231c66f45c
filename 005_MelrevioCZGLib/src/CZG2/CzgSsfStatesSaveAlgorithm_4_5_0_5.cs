/*
 * Extends the 4_5_0_3 state-signal save by writing IsCustomParams, Type and Fixation at parameters
 * 3, 4 and 5.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSsfStatesSaveAlgorithm_4_5_0_5 : CzgSsfStatesSaveAlgorithm_4_5_0_3
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSSFStateSignal element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            writer.WriteElementParameter(sectionName, elementKey, 3, element.IsCustomParams);
            // Type and Fixation are written even when IsCustomParams is false, but the 4_5_0_5
            // loader reads them back only when the flag is true.
            writer.WriteElementParameter(sectionName, elementKey, 4, element.Type);
            writer.WriteElementParameter(sectionName, elementKey, 5, element.Fixation);
        }
    }
}
