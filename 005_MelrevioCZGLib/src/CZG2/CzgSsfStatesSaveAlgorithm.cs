/*
 * Writes each state-signal list element for the base list saver. The name goes to parameter 0,
 * left-aligned, and the UseInLogic flag goes to parameter 1, the slot the loader reads it from.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSSFStatesSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgSSFStateSignalsList, CzgSSFStateSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSSFStateSignal element)
        {
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            // Alignment is set by section and parameter index rather than by element, so this call
            // is repeated for every element.
            writer.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            writer.WriteElementParameter(sectionName, elementKey, 0, element.Name);
            writer.WriteElementParameter(sectionName, elementKey, 1, element.UseInLogic);
        }
    }
}
