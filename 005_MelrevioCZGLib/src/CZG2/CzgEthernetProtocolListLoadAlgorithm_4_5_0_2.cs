/*
 * Reads the element's Index from parameter 4, but only for Modbus TCP clients. Other protocols
 * keep whatever Index they have after the base load.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgEthernetProtocolListLoadAlgorithm_4_5_0_2 : CzgEthernetProtocolListLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgEthernetProtocol element)
        {
            base.LoadElementData(elementReader, element);
            if (!element.IsModbusTCPClient) return;
            element.Index = elementReader.ParameterAsInt(4);
        }
    }
}
