/*
 * Adds the constant "r" at parameter 2 of each protocol element, after the 4_5_0_2 fields.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgEthernetProtocolListSaveAlgorithm_4_5_0_3: CzgEthernetProtocolListSaveAlgorithm_4_5_0_2
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgEthernetProtocol element)
        {
            base.SaveElementData(elementWriter, element);

            IETALWriter docWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            // Runs for every protocol, Modbus or not, because the early return in the base method
            // ends only that method.
            docWriter.WriteElementParameter(sectionName, elementKey, 2, "r");
        }
    }
}
