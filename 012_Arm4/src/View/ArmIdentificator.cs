/*
 * Builds an identification record for this workstation and writes it into the terminal's memory,
 * then reads back an acknowledgement word. The record holds the product version, a caller-supplied
 * user name, the machine name and a local IPv4 address. The address is picked by matching local
 * network interfaces to the terminal's configured Ethernet ports by subnet.
 * SendIdentificationCommand is the entry point: it calls GetMemWriterInfo, which calls
 * InitIpParameter before encoding, so every send uses the interfaces as they are at that moment.
 */
using System.Collections.Generic;
using System.Net;
using System.Net.NetworkInformation;
using System.Text;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.VerificationRules;
using Cfg.Properties;

namespace Arm4.View
{
    internal class ArmIdentificator
    {
        private T200 _terminal;
        private readonly string _version;
        private readonly string _compName;
        private string _ipAddress;

        public ArmIdentificator(T200 terminal)
        {
            _terminal = terminal;
            _version = System.Windows.Forms.Application.ProductVersion;
            _compName = System.Environment.MachineName;
        }

        /// <summary>
        /// Searches only when there is at least one enabled interface whose name contains
        /// "Ethernet" and at least one configured port, since cnt is the smaller of the two counts.
        /// Ports are tried in order, and the first port that has a local IPv4 address in its subnet
        /// wins.
        /// </summary>
        private void InitIpParameter()
        {
            try
            {
                _ipAddress = "0.0.0.0";
                var ifaces = NetworkInterface.GetAllNetworkInterfaces();
                var cnt = System.Math.Min(_terminal.Config.InterfaceList.Count(i => ((CZGObject)i).Name.Contains("Ethernet") && i.Enable), _terminal.Config.Soft.TerminalNetworkSettings.EthernetPorts.Count);
                if (cnt > 0)
                {
                    foreach (var port in _terminal.Config.Soft.TerminalNetworkSettings.EthernetPorts)
                    {
                        var termAddress = port.Address;
                        var termMask = port.NetworkMask;
                        // Each local IPv4 address is compared with the port address through
                        // GetSubnet, using the port's own mask on both sides.
                        var foundIface = ifaces.FirstOrDefault(networkInterface => networkInterface.GetIPProperties().UnicastAddresses.Select(x => x.Address).Any(x1 => x1 != null && x1.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && IPAddress.TryParse(x1.ToString(), out var address) && Equals(CzgConfigEthernetPortsVerificationRule.GetSubnet(termAddress, termMask), CzgConfigEthernetPortsVerificationRule.GetSubnet(address, termMask))));
                        if (foundIface != null)
                        {
                            // Runs the same predicate again to pull the matching address off the
                            // interface that was found.
                            _ipAddress = foundIface.GetIPProperties().UnicastAddresses.Select(x => x.Address).FirstOrDefault(x => x != null && x.AddressFamily == System.Net.Sockets.AddressFamily.InterNetwork && (IPAddress.TryParse(x.ToString(), out var address) && Equals(CzgConfigEthernetPortsVerificationRule.GetSubnet(termAddress, termMask), CzgConfigEthernetPortsVerificationRule.GetSubnet(address, termMask))))
                                ?.ToString();
                            break;
                        }
                    }
                }
            }
            catch (System.Exception e)
            {
                Logging.Error(e);
            }
        }

        private byte[] GetMemWriterInfo(ArmIdCommandType cmdType, string userName)
        {
            InitIpParameter();
            var enc = new UTF8Encoding();
            var ls = new List<byte>();
            ls.Add((byte)cmdType);
            ls.Add((byte)5); //кол-во компонент (команда, версия, имя пользователя, имя устройства, IP)
            ls.Add((byte)enc.GetByteCount(_version));
            ls.AddRange(enc.GetBytes(_version));
            ls.Add((byte)enc.GetByteCount(userName));
            ls.AddRange(enc.GetBytes(userName));
            ls.Add((byte)enc.GetByteCount(_compName));
            ls.AddRange(enc.GetBytes(_compName));
            ls.Add((byte)enc.GetByteCount(_ipAddress));
            ls.AddRange(enc.GetBytes(_ipAddress));
            if ((ls.Count % 2) == 1) ls.Add((byte)0);
            return ls.ToArray();
        }

        public bool SendIdentificationCommand(ArmIdCommandType cmdType, string userName)
        {
            if (_terminal.Config.CzgVersion < (CZGVersion)"4.5.0.0" || _terminal.MemoryMap.ArmIdentificator == null)
                return true;
            if (!_terminal.Connection.WriteMemoryLaddr(_terminal.MemoryMap.ArmIdentificator.Address, GetMemWriterInfo(cmdType, userName)))
                return false;
            var data = _terminal.Connection.Client.ReadMemory((ushort)_terminal.MemoryMap.ArmIdentificator.Address, 1);
            if (data == null || data.Length < 2)
                return false;
            var ack = Cfg.Modbus.BitConv.GetUInt16(data, 0);
            return ack == 1;
        }
    }
}
