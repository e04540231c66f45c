using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialProtocolListSaveAlgorithm_4_5_0_2 : CzgSerialProtocolListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSerialProtocol element)
        {
            base.SaveElementData(elementWriter, element);
            // For clients, position 1 is written as false, and the client's index is written at
            // position 4.
            if (element.LzgProgramProtocol.IsModbusRTUClient)
            {
                elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementWriter.ElementKey, 1, false);
                elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementWriter.ElementKey, 4, element.ProtocolIndex);
            }
        }

    }
}
