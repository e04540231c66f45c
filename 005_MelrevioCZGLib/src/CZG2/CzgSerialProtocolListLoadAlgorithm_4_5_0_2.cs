/*
 * After the base load, re-reads Enabled from slot 1 and, for Modbus RTU clients only, reads
 * ProtocolIndex from slot 4.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialProtocolListLoadAlgorithm_4_5_0_2 : CzgSerialProtocolListLoadAlgorithm
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgSerialProtocol element)
        {
            base.LoadElementData(elementReader, element);
            element.Enabled = elementReader.ParameterAsBool(1);
            if (element.LzgProgramProtocol.IsModbusRTUClient) element.ProtocolIndex = elementReader.ParameterAsInt(4);

        }

    }

}
