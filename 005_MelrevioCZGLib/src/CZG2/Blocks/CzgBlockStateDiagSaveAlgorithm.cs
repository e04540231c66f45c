/*
 * Writes one block state diagnostic signal as an ETAL element, in the layout that
 * CzgBlockStateDiagLoadAlgorithm reads.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using CZG;
    using ETAL;

    internal class CzgBlockStateDiagSaveAlgorithm :
        CzgElementListComponentSaveAlgorithm<CzgBlockStateDiagSignalList, CzgBlockStateDiagSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlockStateDiagSignal element)
        {
            var documentWriter = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;

            documentWriter.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name);
            // The index is stored plus one, and 0 means no block is linked.
            documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.BlockType != null ? element.BlockType.Index + 1 : 0);
            documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.UseInLogic);
            // Stores the per-language name under named parameter 0.
            documentWriter.WriteElementNamedParameterToResource(sectionName, elementKey, 0, element.Name_Param);
        }
    }
}
