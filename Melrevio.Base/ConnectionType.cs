// Part of Melrevio.Base, the maker's own library, written from its callers.
namespace Melrevio.Base
{
    /// <summary>
    /// Kind of link to a terminal. The callers name the same link in several spellings, so those
    /// names share one value:
    /// Arm4 builds TermConnection(Ethernet, ...) and TermConnection makes its TCP client only for Tcp;
    /// Arm4 connects USB ports with Usb and TermConnection makes the USB RTU client for Com, and the
    /// Modbus RTU client reports ModbusRtuUsb, which NeedToScan treats as USB;
    /// Arm4 hands COM to the HF terminal, whose connection factory takes Serial;
    /// File is the RTU-over-gateway link that TermConnection serves with the RTU-by-TCP client (PacketModem),
    /// which Arm4's connect window saves its scanned terminals under and its settings list as UdpMoxa (HealthMonitor's as Moxa).
    /// </summary>
    public enum ConnectionType
    {
        Tcp = 0,
        TcpIp = Tcp,
        TCPIP = Tcp,
        Ethernet = Tcp,

        Com = 1,
        Usb = Com,
        USB = Com,
        ModbusRtuUsb = Com,

        ComVirtual = 2,
        COM = ComVirtual,
        Serial = ComVirtual,
        ModbusRtuCom = ComVirtual,

        PacketModem = 3,
        File = PacketModem,
        ModbusRtuWiFi = PacketModem,
        UdpMoxa = PacketModem,
        Moxa = PacketModem,

        Local = 4,
        UdpGate = 5,
        Can = 7,
        CAN = Can,
        ModBus = 8,
        GPS = 9,
        AE = 10,
    }
}
