/*
 * Extends the base state-signal save by writing the element Id at parameter 2, after the name and
 * UseInLogic. This is the slot the 4_5_0_3 loader reads it from.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSsfStatesSaveAlgorithm_4_5_0_3 : CzgSSFStatesSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSSFStateSignal element)
        {
            base.SaveElementData(elementWriter, element);
            IETALWriter writer = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;
            writer.WriteElementParameter(sectionName, elementKey, 2, element.Id);
        }
    }
}
