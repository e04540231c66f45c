/*
 * Writes each DSP state signal as its name at parameter 0 and its UseInLogic flag at parameter 1.
 * The matching loader reads back only the flag.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgDspStatesSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgDspStateSignalsList, CzgDspStateSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgDspStateSignal element)
        {
            IETALWriter docWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            // Sets left alignment for parameter 0, the name column, of this section.
            docWriter.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);

            docWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name);
            docWriter.WriteElementParameter(sectionName, elementKey, 1, element.UseInLogic);            
        }
    }
}
