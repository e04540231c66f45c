/*
 * Appends the signal Id as parameter 2 after the base name and flag, which matches what
 * CzgDspStatesLoadAlgorithm_4_5_0_3 reads.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesSaveAlgorithm_4_5_0_3 : CzgDspStatesSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgDspStateSignal element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter docWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            docWriter.WriteElementParameter(sectionName, elementKey, 2, element.Id);
        }
    }
}
