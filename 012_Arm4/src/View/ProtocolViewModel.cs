/*
 * Wraps either a serial or an Ethernet protocol for display. IsSerial is set only by the serial
 * constructor, and it tells which of the two fields is filled and which one Name reads.
 */
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    class ProtocolViewModel : ViewModelBase
    {
        public readonly bool IsSerial;
        public readonly CzgSerialProtocol SerialProtocol;
        public readonly CzgEthernetProtocol EthernetProtocol;
        public string Name => IsSerial ? SerialProtocol.ToString() : EthernetProtocol.ToString();

        public ProtocolViewModel(CzgSerialProtocol serialProtocol)
        {
            SerialProtocol = serialProtocol;
            IsSerial = true;
        }

        public ProtocolViewModel(CzgEthernetProtocol ethernetProtocol)
        {
            EthernetProtocol = ethernetProtocol;
        }
    }
}
