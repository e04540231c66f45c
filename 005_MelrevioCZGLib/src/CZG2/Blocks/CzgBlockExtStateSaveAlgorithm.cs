/*
 * Writes one block external state signal as an ETAL element. The parameter layout is the one that
 * CzgBlockExtStateLoadAlgorithm reads back.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using CZG;
    using ETAL;

    internal class CzgBlockExtStateSaveAlgorithm :
        CzgElementListComponentSaveAlgorithm<CzgBlockExtStateSignalList, CzgBlockExtStateSignal>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlockExtStateSignal element)
        {
            var documentWriter = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;

            documentWriter.SetElementParameterAlignment(elementWriter.SectionName, 0, ETALParameterAlignment.Left);
            documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name);
            // Writes the block position plus one, so index 2 is stored as 3. A signal with no
            // block writes 0, which the loader treats as having no block.
            documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.BlockType != null ? element.BlockType.Index + 1 : 0);
            documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.UseInLogic);
            // Also writes the per-language name text under named parameter 0, which the loader
            // reads back with ReadNamedParameterFromResource.
            documentWriter.WriteElementNamedParameterToResource(sectionName, elementKey, 0, element.Name_Param);
        }
    }
}
