/*
 * Brings the IEC 61850 model of the IED (its access points and its first subnetwork's connected
 * APs with port and address parameters) into line with the device's Ethernet configuration,
 * changing the model in place. The enabled, allowed interfaces named "Ethernet 1" and "Ethernet 2"
 * drive everything. The access points are settled first: a primary "AP1" holding the Server, plus
 * a secondary AP only when Ethernet 2 is enabled, whose ServerAt points at the primary. The
 * connected APs are then matched by those AP references, so this order matters. Any AP or
 * connected AP that does not fit this layout is removed.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Principal;
using System.Security.Cryptography.X509Certificates;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;
using Microsoft.SqlServer.Server;
using NLog;
using Melrevio.Common;
using System.Collections.Concurrent;
using System.Diagnostics.Eventing.Reader;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
	public partial class ConfigIec61850Synchronizer
	{
		private void SyncSystemParameters()
		{
			var ethernetInterfaces = _config.InterfaceList.GetEthernetInterfaces();
			// Keeps enabled interfaces allowed in system network parameters, capped at the number
			// of configured terminal Ethernet ports. For example, with four eligible interfaces
			// and two ports, only the first two stay. An "Ethernet 2" beyond the cap is then
			// treated as absent.
			CZGInterface[] ethernet2Interfaces = (from x in ethernetInterfaces where x.Enable && x.IsAllowInSystemNetworkParameters select x).Take(_config.Soft.TerminalNetworkSettings.EthernetPorts.Count).ToArray();
			CZGInterface czgInterface = ethernet2Interfaces.FirstOrDefault((CZGInterface x) => x.Name.Contains("Ethernet 1"));
			CZGInterface ethernet2 = ethernet2Interfaces.FirstOrDefault((CZGInterface x) => x.Name.Contains("Ethernet 2"));
			IED ied = _config.IEDContainer.DevContainer.IED;
			// Without an IED nothing is changed, neither the name nor APs nor addresses.
			if (ied == null)
			{
				return;
			}
			CzgEthernetProtocol iec = _config.EthernetProtocols.Iec61850;
			// When the IEC 61850 protocol or this parameter is missing, the IED keeps its current
			// name.
			CzgEthernetProtocolAdditionalParameter czgEthernetProtocolAdditionalParameter = iec?.AdditionalParameters.FirstOrDefault((CzgEthernetProtocolAdditionalParameter param) => param.Name == "EthernetProtocols_61850_5");
			if (czgEthernetProtocolAdditionalParameter != null)
			{
				ied.Name = czgEthernetProtocolAdditionalParameter.Value.ToString();
			}
			AP[] raps = (from x in ied.SubElements.OfType<AP>()
			select x).ToArray();
			// The primary AP is the first AP that holds a Server element. A new one is created
			// only when no AP has a Server. Either way it is renamed to "AP1".
			AP primaryAp = raps.FirstOrDefault((AP x) => x.SubElements.FirstOrDefault((BaseElement61850 s) => s is Server) != null);
			if (primaryAp == null)
			{
				primaryAp = new AP(isSettingsApply: true);
				ied.AddElement(primaryAp);
			}
			primaryAp.Name = "AP1";
			// Searches the snapshot taken before any AP was added. A freshly created primary
			// therefore never finds a secondary here. The secondary is an AP whose ServerAt refers
			// to the primary and not to the AP itself.
			AP secondaryAp = raps.FirstOrDefault((AP x) => x.SubElements.FirstOrDefault((BaseElement61850 s) => s is ServerAt serverAt && serverAt.Ap != x && serverAt.Ap == primaryAp) != null);
			// Ethernet 2 missing or disabled means the secondary AP is dropped.
			if (ethernet2?.Enable != true)
			{
				secondaryAp?.Remove();
			}
			// Materialised with ToList because Remove changes SubElements while it is being
			// walked. Every AP other than the primary and the secondary goes.
			foreach (AP extraAp in (from x in ied.SubElements.OfType<AP>()
				where x != primaryAp && x != secondaryAp
				select x).ToList())
			{
				extraAp.Remove();
			}
			if (ethernet2?.Enable ?? false)
			{
				if (secondaryAp == null)
				{
					// A newly created secondary AP gets an AP name that the IED reports as unused,
					// so it cannot collide with "AP1".
					string unusedIndexedName = ied.GetUnusedIndexedName("AP");
					secondaryAp = new AP(isSettingsApply: false);
					secondaryAp.Name = unusedIndexedName;
					ied.AddElement(secondaryAp);
				}
				// Reuses the first ServerAt or adds one, and always re-targets it at the primary
				// AP.
				ServerAt secondaryServerAt = (from x in secondaryAp.SubElements.OfType<ServerAt>()
					select x).FirstOrDefault();
				if (secondaryServerAt == null)
				{
					secondaryServerAt = new ServerAt();
					secondaryAp.AddElement(secondaryServerAt);
				}
				secondaryServerAt.Ap = primaryAp;
			}
			// With no Communication section, the AP changes above stay but no addressing is
			// written.
			Communication communication = _config.IEDContainer.DevContainer.Communication;
			if (communication == null)
			{
				return;
			}
			// Only the first SubNetwork is synchronised; its Type is overwritten on every run.
			SubNetwork subNetwork = (from x in communication.SubElements.OfType<SubNetwork>()
				select x).FirstOrDefault();
			if (subNetwork != null)
			{
				subNetwork.Type = "8-MMS";
				// Prefers the connected AP that already references the primary AP, searched across
				// Communication. Otherwise it reuses the first connected AP found and re-points
				// it. Only when there is none is a new one created.
				ConnectedAP primaryConnectedAp = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault((ConnectedAP x) => x.Ap == primaryAp);
				if (primaryConnectedAp == null)
				{
					primaryConnectedAp = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault();
				}
				if (primaryConnectedAp == null)
				{
					primaryConnectedAp = new ConnectedAP(isNew: true);
					subNetwork.AddElement(primaryConnectedAp);
				}
				primaryConnectedAp.ConnectedIed = ied;
				primaryConnectedAp.Ap = primaryAp;
				// PhysConn and Address are written only when Ethernet 1 is enabled. Otherwise the
				// connected AP is kept with its existing parameters.
				if (czgInterface?.Enable ?? false)
				{
					PhysConn physConn = (from x in primaryConnectedAp.SubElements.OfType<PhysConn>()
						select x).FirstOrDefault();
					if (physConn == null)
					{
						physConn = new PhysConn(isNew: true);
						primaryConnectedAp.AddElement(physConn);
					}
					P_PhysConn portParam = (from x in physConn.SubElements.OfType<P_PhysConn>()
						where x.Type == "Port"
						select x).FirstOrDefault();
					// An existing Port parameter keeps its object and only its value is replaced
					// by the interface name.
					if (portParam == null)
					{
						portParam = new P_PhysConn
						{
							Type = PredefinedPTypePhysConnEnum.Port.ToString(),
							Value = czgInterface.Name
						};
						physConn.AddElement(portParam);
					}
					else
					{
						portParam.Value = czgInterface.Name;
					}
					Address address = (from x in primaryConnectedAp.SubElements.OfType<Address>()
						select x).FirstOrDefault();
					if (address == null)
					{
						address = new Address(isNew: false);
						primaryConnectedAp.AddElement(address);
					}
					P pselParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-PSEL"
						select x).FirstOrDefault();
					if (pselParam == null)
					{
						pselParam = new P
						{
							Type = "OSI-PSEL"
						};
						address.AddElement(pselParam);
					}
					// The OSI selector values are forced on every run, whatever was stored before.
					pselParam.Value = "00000001";
					P sselParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-SSEL"
						select x).FirstOrDefault();
					if (sselParam == null)
					{
						sselParam = new P
						{
							Type = "OSI-SSEL"
						};
						address.AddElement(sselParam);
					}
					sselParam.Value = "0001";
					P tselParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-TSEL"
						select x).FirstOrDefault();
					if (tselParam == null)
					{
						tselParam = new P
						{
							Type = "OSI-TSEL"
						};
						address.AddElement(tselParam);
					}
					tselParam.Value = "0001";
					// The index is taken in the full Ethernet interface list, not in the filtered
					// subset, because Network and LZGConfig are indexed the same way.
					int ethernet1Index = ethernetInterfaces.IndexOf(czgInterface);
					int ethernet1SettingsIndex = ethernet1Index;
					// When Hirschmann is not installed, a port acting as the switch-mode secondary
					// or the PRP LAN B borrows its partner's IP settings. For example, with
					// SecondaryInterfaceIndex 1, PrimaryInterfaceIndex 0 and Ethernet 1 at index
					// 1, EthernetPorts[0] is used.
					if (!_config.HirschmannInstalled)
					{
						if (_config.Network.EnableSwitchMode && _config.Network.SecondaryInterfaceIndex == ethernet1Index)
						{
							ethernet1SettingsIndex = _config.Network.PrimaryInterfaceIndex;
						}
						else if (_config.Network.EnablePRP && _config.Network.LanBIndex == ethernet1Index)
						{
							ethernet1SettingsIndex = _config.Network.LanAIndex;
						}
					}
					// An index past the end of the LZG interface list counts as IP-available. For
					// example, a list with one entry and an index of 1 gives true.
					bool ethernet1IpAvailable = ((_config.LZGConfig.EthernetInterfaceList.Count <= ethernet1Index) ? true : _config.LZGConfig.EthernetInterfaceList[ethernet1Index].IsIpAvailable);
					P ipParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP"
						select x).FirstOrDefault();
					if (ipParam == null)
					{
						ipParam = new P
						{
							Type = "IP"
						};
						address.AddElement(ipParam);
					}
					// Under redundancy 5001, a port without an available IP gets an empty address.
					// Otherwise the address comes from the remapped terminal port. Subnet and
					// gateway follow the same rule.
					ipParam.Value = ((!_config.IsRedundancy5001() || ethernet1IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet1SettingsIndex].Address.ToString() : string.Empty);
					P subnetParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP-SUBNET"
						select x).FirstOrDefault();
					if (subnetParam == null)
					{
						subnetParam = new P
						{
							Type = "IP-SUBNET"
						};
						address.AddElement(subnetParam);
					}
					// Uses the same settings index and availability test as the IP, so the three
					// values always come from one port entry.
					subnetParam.Value = ((!_config.IsRedundancy5001() || ethernet1IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet1SettingsIndex].NetworkMask.ToString() : string.Empty);
					P gatewayParam = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP-GATEWAY"
						select x).FirstOrDefault();
					if (gatewayParam == null)
					{
						gatewayParam = new P
						{
							Type = "IP-GATEWAY"
						};
						address.AddElement(gatewayParam);
					}
					gatewayParam.Value = ((!_config.IsRedundancy5001() || ethernet1IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet1SettingsIndex].GatewayAddress.ToString() : string.Empty);
				}
				// Stays null when Ethernet 2 is disabled. The cleanup below then keeps only the
				// primary connected AP.
				ConnectedAP secondaryConnectedAp = null;
				if (ethernet2?.Enable ?? false)
				{
					// Unlike the primary, there is no fallback to an arbitrary connected AP here.
					// A missing one is created in this subnetwork.
					secondaryConnectedAp = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault((ConnectedAP x) => x.Ap == secondaryAp);
					if (secondaryConnectedAp == null)
					{
						secondaryConnectedAp = new ConnectedAP(isNew: true);
						subNetwork.AddElement(secondaryConnectedAp);
					}
					secondaryConnectedAp.ConnectedIed = ied;
					secondaryConnectedAp.Ap = secondaryAp;
					PhysConn secondaryPhysConn = (from x in secondaryConnectedAp.SubElements.OfType<PhysConn>()
						select x).FirstOrDefault();
					if (secondaryPhysConn == null)
					{
						secondaryPhysConn = new PhysConn(isNew: true);
						secondaryConnectedAp.AddElement(secondaryPhysConn);
					}
					P_PhysConn secondaryPortParam = (from x in secondaryPhysConn.SubElements.OfType<P_PhysConn>()
						where x.Type == "Port"
						select x).FirstOrDefault();
					if (secondaryPortParam == null)
					{
						secondaryPortParam = new P_PhysConn
						{
							Type = PredefinedPTypePhysConnEnum.Port.ToString(),
							Value = ethernet2.Name
						};
						secondaryPhysConn.AddElement(secondaryPortParam);
					}
					else
					{
						// Keeps an existing Port parameter object and only updates its value to
						// the Ethernet 2 interface name.
						secondaryPortParam.Value = ethernet2.Name;
					}
					Address secondaryAddress = (from x in secondaryConnectedAp.SubElements.OfType<Address>()
						select x).FirstOrDefault();
					if (secondaryAddress == null)
					{
						secondaryAddress = new Address(isNew: false);
						secondaryConnectedAp.AddElement(secondaryAddress);
					}
					P secondaryPselParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "OSI-PSEL"
						select p).FirstOrDefault();
					if (secondaryPselParam == null)
					{
						secondaryPselParam = new P
						{
							Type = "OSI-PSEL"
						};
						secondaryAddress.AddElement(secondaryPselParam);
					}
					// Uses the same fixed OSI selectors as the primary address, again overwritten
					// unconditionally.
					secondaryPselParam.Value = "00000001";
					P secondarySselParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "OSI-SSEL"
						select p).FirstOrDefault();
					if (secondarySselParam == null)
					{
						secondarySselParam = new P
						{
							Type = "OSI-SSEL"
						};
						secondaryAddress.AddElement(secondarySselParam);
					}
					secondarySselParam.Value = "0001";
					P secondaryTselParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "OSI-TSEL"
						select p).FirstOrDefault();
					if (secondaryTselParam == null)
					{
						secondaryTselParam = new P
						{
							Type = "OSI-TSEL"
						};
						secondaryAddress.AddElement(secondaryTselParam);
					}
					secondaryTselParam.Value = "0001";
					// The secondary port's settings index is remapped by the same switch-mode and
					// PRP rules as Ethernet 1.
					int ethernet2Index = ethernetInterfaces.IndexOf(ethernet2);
					int ethernet2SettingsIndex = ethernet2Index;
					if (!_config.HirschmannInstalled)
					{
						if (_config.Network.EnableSwitchMode && _config.Network.SecondaryInterfaceIndex == ethernet2Index)
						{
							ethernet2SettingsIndex = _config.Network.PrimaryInterfaceIndex;
						}
						else if (_config.Network.EnablePRP && _config.Network.LanBIndex == ethernet2Index)
						{
							ethernet2SettingsIndex = _config.Network.LanAIndex;
						}
					}
					// The availability check mirrors Ethernet 1: an index beyond the LZG list is
					// treated as available.
					bool ethernet2IpAvailable = ((_config.LZGConfig.EthernetInterfaceList.Count <= ethernet2Index) ? true : _config.LZGConfig.EthernetInterfaceList[ethernet2Index].IsIpAvailable);
					P secondaryIpParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "IP"
						select p).FirstOrDefault();
					if (secondaryIpParam == null)
					{
						secondaryIpParam = new P
						{
							Type = "IP"
						};
						secondaryAddress.AddElement(secondaryIpParam);
					}
					// Blanked only when redundancy 5001 is active and this port has no IP
					// available. The subnet and gateway below behave the same way.
					secondaryIpParam.Value = ((!_config.IsRedundancy5001() || ethernet2IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet2SettingsIndex].Address.ToString() : string.Empty);
					P secondarySubnetParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "IP-SUBNET"
						select p).FirstOrDefault();
					if (secondarySubnetParam == null)
					{
						secondarySubnetParam = new P
						{
							Type = "IP-SUBNET"
						};
						secondaryAddress.AddElement(secondarySubnetParam);
					}
					secondarySubnetParam.Value = ((!_config.IsRedundancy5001() || ethernet2IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet2SettingsIndex].NetworkMask.ToString() : string.Empty);
					P secondaryGatewayParam = (from p in secondaryAddress.SubElements.OfType<P>()
						where p.Type == "IP-GATEWAY"
						select p).FirstOrDefault();
					if (secondaryGatewayParam == null)
					{
						secondaryGatewayParam = new P
						{
							Type = "IP-GATEWAY"
						};
						secondaryAddress.AddElement(secondaryGatewayParam);
					}
					secondaryGatewayParam.Value = ((!_config.IsRedundancy5001() || ethernet2IpAvailable) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[ethernet2SettingsIndex].GatewayAddress.ToString() : string.Empty);
				}
				// Snapshotted with ToList so removal does not disturb the walk. Every connected AP
				// in this subnetwork other than the kept primary and secondary is deleted.
				foreach (ConnectedAP staleConnectedAp in (from x in subNetwork.SubElements.OfType<ConnectedAP>()
					where x != primaryConnectedAp && x != secondaryConnectedAp
					select x).ToList())
				{
					staleConnectedAp.Remove();
				}
			}
		}
	}
}
