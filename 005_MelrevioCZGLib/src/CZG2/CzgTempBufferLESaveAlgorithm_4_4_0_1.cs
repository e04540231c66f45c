/*
 * Writes the flex logic size at parameter index 2 after the base save has written indexes 0 and 1,
 * the same positions its matching load algorithm reads.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgTempBufferLESaveAlgorithm_4_4_0_1 : CzgTempBufferLESaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgTempBufferElement element)
        {
            base.SaveElementData(elementWriter, element);

            var writer = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var key = elementWriter.ElementKey;
            writer.WriteElementParameter(sectionName, key, 2, element.FlexLogicSize);
        }
    }
}
