/*
 * Saves each temp-buffer element as two parameters under its section name and element key: the
 * name at index 0 and the hard logic size at index 1, the positions the load algorithm reads.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgTempBufferLESaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgTempBufferLE, CzgTempBufferElement>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgTempBufferElement element)
        {
            var writer = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var key = elementWriter.ElementKey;
            writer.WriteElementParameter(sectionName, key, 0, element.Name);
            writer.WriteElementParameter(sectionName, key, 1, element.HardLogicSize);
        }
    }
}
