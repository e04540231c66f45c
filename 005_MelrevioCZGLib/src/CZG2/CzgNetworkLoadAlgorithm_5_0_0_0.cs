/*
 * Loads the address, mask and gateway of each Ethernet port and links port i to the i-th
 * configuration interface whose name starts with "Ethernet". Ports beyond the number of such
 * interfaces, or all ports when the component has no CzgConfig2 owner, get a null linked
 * interface.
 */
using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgNetworkLoadAlgorithm_5_0_0_0 : CzgNetworkLoadAlgorithm_4_5_1_1
	{
		protected override void LoadEthernetSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalNetworkSettings component)
		{
			var config = component.GetOwner<CzgConfig2>();
			var ifaces = config == null ? null : config.InterfaceList.EthernetInterfaces
					.Where(i => i.Name.StartsWith("Ethernet")).ToArray();

		    if (ifaces == null)
		    {
		        // An empty array lets the loop below run unchanged and assign null to every port.
		        ifaces = new CZGInterface[0];
		    }

			for (int i = 0; i < component.EthernetPorts.Count; i++)
			{
				CzgTerminalTcpIpSettings ipset = component.EthernetPorts[i];

				// Keys are one-based, so port 0 reads elementKey + "1", and that key also becomes
				// the port's name.
				string p = elementKey + (i + 1).ToString();
				ipset.Name = p;
				ipset.Address = czgLoader.ReadElementParameterAsIpAddress(sectionName, p, 0, IPAddress.Parse("127.0.0.1"));
				ipset.NetworkMask = czgLoader.ReadElementParameterAsIpAddress(sectionName, p, 1, IPAddress.Parse("255.255.255.0"));
				// The gateway default is the same value as the mask default, 255.255.255.0.
				ipset.GatewayAddress = czgLoader.ReadElementParameterAsIpAddress(sectionName, p, 2, IPAddress.Parse("255.255.255.0"));

				ipset.LinkedInterface = i < ifaces.Length ? ifaces[i] : null;
			}
		}
	}
}
