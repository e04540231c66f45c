/*
 * Connection parameters for one terminal. The constructor sets defaults: enabled, unnamed, no
 * gate, and 502 (the standard Modbus TCP port) for both the device and gate ports. Update copies
 * values from another instance. CheckDuplicateConncetionData decides whether two connections point
 * at the same endpoint, according to the connection type.
 */
using Melrevio.Base;

namespace HealthMonitor.View
{
    public class TermConnectionData
    {
        public bool HasName { get; set; }
        public string Name { get; set; }
        public bool IsEnabled { get; set; }
        public ConnectionType ConnectionType { get; set; }
        public ushort ModbusAddress { get; set; }
        public string Address { get; set; } //ip, адрес порта
        public ushort Port { get; set; }    //tcp порт
        public bool HasGate { get; set; }
        public string GateIpAddress { get; set; }
        public int GatePort { get; set; }


        public int ComSpeed { get; set; }

        public TermConnectionData()
        {
            IsEnabled = true;
            HasName = false;
            Name = string.Empty;
            Address = string.Empty;
            HasGate = false;
            Port = 502;
            GatePort = 502;
            GateIpAddress = string.Empty;
        }

        public void Update(TermConnectionData termConnectionData)
        {
            HasName = termConnectionData.HasName;
            Name = termConnectionData.Name;
            IsEnabled = termConnectionData.IsEnabled;
            ConnectionType = termConnectionData.ConnectionType;
            Address = termConnectionData.Address;
            Port = termConnectionData.Port;
            HasGate = termConnectionData.HasGate;
            GateIpAddress = termConnectionData.GateIpAddress;
            GatePort = termConnectionData.GatePort;
            ComSpeed = termConnectionData.ComSpeed;
        }

        public bool CheckDuplicateConncetionData(TermConnectionData termConnectionData)
        {
            // The duplicate rule depends only on this instance's ConnectionType; the other
            // instance's type is never compared.
            switch (ConnectionType)
            {
                case ConnectionType.TcpIp:
                    // For TCP/IP, all gate fields must also match, even when HasGate is false. So
                    // two equal endpoints that differ only in an unused gate address are not
                    // duplicates.
                    return Address == termConnectionData.Address
                        && Port == termConnectionData.Port
                        && HasGate == termConnectionData.HasGate
                        && GateIpAddress == termConnectionData.GateIpAddress
                        && GatePort == termConnectionData.GatePort;
                case ConnectionType.Can:
                    // For CAN and serial links, only the address string is compared, and the
                    // comparison is case-sensitive.
                    return Address == termConnectionData.Address;
                case ConnectionType.Serial:
                    return Address == termConnectionData.Address;
            }
            // Any other connection type is never treated as a duplicate.
            return false;
        }
    }
}
