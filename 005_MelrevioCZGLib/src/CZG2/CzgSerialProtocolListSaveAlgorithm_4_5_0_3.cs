using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialProtocolListSaveAlgorithm_4_5_0_3 : CzgSerialProtocolListSaveAlgorithm_4_5_0_2
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSerialProtocol element)
        {
            base.SaveElementData(elementWriter, element);
            // Position 2 is always overwritten with "r" after the base data is written.
            elementWriter.DocumentWriter.WriteElementParameter(elementWriter.SectionName, elementWriter.ElementKey, 2, "r");
        }
    }
}
