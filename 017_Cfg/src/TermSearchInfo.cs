/*
 * Holds one terminal found by the UDP search: its address, Modbus address, decoded name with its
 * raw bytes, and TCP port.
 */
using System.Net;

namespace Cfg
{
	public class TermSearchInfo
	{
		public IPAddress IP { get; set; }
		public int AddrModbus { get; set; }
		public string Name { get; set; }
		public byte[] NameRaw { get; set; }
		public int Port { get; set; }

		public TermSearchInfo(IPAddress ip, int addrModbus, string name, byte[] nameRaw, int port = 502)
		{
			IP = ip;
			AddrModbus = addrModbus;
			Name = name;
			Port = port;
			NameRaw = nameRaw;
		}
	}
}
