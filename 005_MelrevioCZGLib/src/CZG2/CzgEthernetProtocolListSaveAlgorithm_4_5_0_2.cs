/*
 * Writes the Index at parameter 4, after the base fields, only for Modbus TCP client protocols.
 * Other protocols get no parameter 4, which matches CzgEthernetProtocolListLoadAlgorithm_4_5_0_2,
 * since it reads that parameter only for such clients.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgEthernetProtocolListSaveAlgorithm_4_5_0_2 : CzgEthernetProtocolListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgEthernetProtocol element)
        {
            base.SaveElementData(elementWriter, element);
            if (!element.IsModbusTCPClient) return;

            IETALWriter docWriter = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            docWriter.WriteElementParameter(sectionName, elementKey, 4, element.Index);
        }
    }
}
