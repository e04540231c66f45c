/*
 * Writes each serial port as one element whose slots 0 through 6 hold, in order, port index, type,
 * speed, data bits, parity, stop bits and symbol delay; these slot numbers fix the stored layout,
 * so reordering them changes what a reader finds at each position.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSerialPortsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgSerialPorts, CzgSerialPort>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgSerialPort element)
        {
            var w = elementWriter.DocumentWriter;
            var sN = elementWriter.SectionName;
            var eK = elementWriter.ElementKey;
            w.WriteElementParameter(sN, eK, 0, element.PortIndex);
            w.WriteElementParameter(sN, eK, 1, element.Type);
            w.WriteElementParameter(sN, eK, 2, element.PortSpeed);
            w.WriteElementParameter(sN, eK, 3, element.DataBytes);
            w.WriteElementParameter(sN, eK, 4, element.Parity);                    
            w.WriteElementParameter(sN, eK, 5, element.StopBits);
            w.WriteElementParameter(sN, eK, 6, element.SymbDelay);
        }

    }
}
