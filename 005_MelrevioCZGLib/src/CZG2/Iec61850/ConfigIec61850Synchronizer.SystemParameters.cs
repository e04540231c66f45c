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
		/// <summary>
		/// Syncs the IED model with the terminal's network settings: device name, access points,
		/// and the Port, OSI selectors and IP parameters of each ConnectedAP in the first
		/// SubNetwork. Nothing is touched when the IED is missing; when Communication or the
		/// SubNetwork is missing, only the name and access points are updated.
		/// </summary>
		private void SyncSystemParameters()
		{
			var ethernetInterfaces = _config.InterfaceList.GetEthernetInterfaces();
			// Only enabled interfaces allowed in system network settings are used, capped at the
			// number of configured ports. So Ethernet 1 or Ethernet 2 can come out null if they
			// fall past that cap.
			CZGInterface[] ethernet2Interfaces = (from x in ethernetInterfaces where x.Enable && x.IsAllowInSystemNetworkParameters select x).Take(_config.Soft.TerminalNetworkSettings.EthernetPorts.Count).ToArray();
			CZGInterface czgInterface = ethernet2Interfaces.FirstOrDefault((CZGInterface x) => x.Name.Contains("Ethernet 1"));
			CZGInterface ethernet2 = ethernet2Interfaces.FirstOrDefault((CZGInterface x) => x.Name.Contains("Ethernet 2"));
			IED ied = _config.IEDContainer.DevContainer.IED;
			if (ied == null)
			{
				return;
			}
			CzgEthernetProtocol iec = _config.EthernetProtocols.Iec61850;
			CzgEthernetProtocolAdditionalParameter czgEthernetProtocolAdditionalParameter = iec?.AdditionalParameters.FirstOrDefault((CzgEthernetProtocolAdditionalParameter param) => param.Name == "EthernetProtocols_61850_5");
			if (czgEthernetProtocolAdditionalParameter != null)
			{
				ied.Name = czgEthernetProtocolAdditionalParameter.Value.ToString();
			}
			AP[] raps = (from x in ied.SubElements.OfType<AP>()
			select x).ToArray();
			// The primary access point is the first one that holds a Server. If none exists, one
			// is created. It is always renamed AP1.
			AP item = raps.FirstOrDefault((AP x) => x.SubElements.FirstOrDefault((BaseElement61850 s) => s is Server) != null);
			if (item == null)
			{
				item = new AP(isSettingsApply: true);
				ied.AddElement(item);
			}
			item.Name = "AP1";
			// The secondary access point is one whose ServerAt points at the primary from a
			// different AP. It is removed when Ethernet 2 is absent or disabled.
			AP item2 = raps.FirstOrDefault((AP x) => x.SubElements.FirstOrDefault((BaseElement61850 s) => s is ServerAt serverAt && serverAt.Ap != x && serverAt.Ap == item) != null);
			if (ethernet2?.Enable != true)
			{
				item2?.Remove();
			}
			// Every other access point is dropped, so at most two remain: the primary and,
			// optionally, the secondary.
			foreach (AP item3 in (from x in ied.SubElements.OfType<AP>()
				where x != item && x != item2
				select x).ToList())
			{
				item3.Remove();
			}
			if (ethernet2?.Enable ?? false)
			{
				if (item2 == null)
				{
					// A new secondary takes the next unused indexed "AP" name, so it cannot clash
					// with AP1.
					string unusedIndexedName = ied.GetUnusedIndexedName("AP");
					item2 = new AP(isSettingsApply: false);
					item2.Name = unusedIndexedName;
					ied.AddElement(item2);
				}
				ServerAt serverAt2 = (from x in item2.SubElements.OfType<ServerAt>()
					select x).FirstOrDefault();
				if (serverAt2 == null)
				{
					serverAt2 = new ServerAt();
					item2.AddElement(serverAt2);
				}
				// The ServerAt is re-pointed on every run, so the secondary always refers to the
				// current primary even after it was recreated.
				serverAt2.Ap = item;
			}
			Communication communication = _config.IEDContainer.DevContainer.Communication;
			if (communication == null)
			{
				return;
			}
			SubNetwork subNetwork = (from x in communication.SubElements.OfType<SubNetwork>()
				select x).FirstOrDefault();
			if (subNetwork != null)
			{
				subNetwork.Type = "8-MMS";
				// The primary's ConnectedAP is matched by AP first. Otherwise any existing
				// ConnectedAP is reused and rebound below, and a new one is created only when none
				// exist.
				ConnectedAP item4 = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault((ConnectedAP x) => x.Ap == item);
				if (item4 == null)
				{
					item4 = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault();
				}
				if (item4 == null)
				{
					item4 = new ConnectedAP(isNew: true);
					subNetwork.AddElement(item4);
				}
				item4.ConnectedIed = ied;
				item4.Ap = item;
				// The Port, Address and selectors are written only when Ethernet 1 is enabled.
				// Otherwise the ConnectedAP is kept but its earlier contents stay as they were.
				if (czgInterface?.Enable ?? false)
				{
					PhysConn physConn = (from x in item4.SubElements.OfType<PhysConn>()
						select x).FirstOrDefault();
					if (physConn == null)
					{
						physConn = new PhysConn(isNew: true);
						item4.AddElement(physConn);
					}
					P_PhysConn p_PhysConn = (from x in physConn.SubElements.OfType<P_PhysConn>()
						where x.Type == "Port"
						select x).FirstOrDefault();
					if (p_PhysConn == null)
					{
						p_PhysConn = new P_PhysConn
						{
							Type = PredefinedPTypePhysConnEnum.Port.ToString(),
							Value = czgInterface.Name
						};
						physConn.AddElement(p_PhysConn);
					}
					else
					{
						p_PhysConn.Value = czgInterface.Name;
					}
					Address address = (from x in item4.SubElements.OfType<Address>()
						select x).FirstOrDefault();
					if (address == null)
					{
						address = new Address(isNew: false);
						item4.AddElement(address);
					}
					P p = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-PSEL"
						select x).FirstOrDefault();
					if (p == null)
					{
						p = new P
						{
							Type = "OSI-PSEL"
						};
						address.AddElement(p);
					}
					// The OSI selectors are fixed values and are rewritten every run, even when
					// the entries already exist.
					p.Value = "00000001";
					P p2 = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-SSEL"
						select x).FirstOrDefault();
					if (p2 == null)
					{
						p2 = new P
						{
							Type = "OSI-SSEL"
						};
						address.AddElement(p2);
					}
					p2.Value = "0001";
					P p3 = (from x in address.SubElements.OfType<P>()
						where x.Type == "OSI-TSEL"
						select x).FirstOrDefault();
					if (p3 == null)
					{
						p3 = new P
						{
							Type = "OSI-TSEL"
						};
						address.AddElement(p3);
					}
					p3.Value = "0001";
					// The paired index starts as the port's own index. In switch mode the
					// secondary port takes the primary port's settings, and under PRP LAN B takes
					// LAN A's, so both ports of a pair publish one address. Pairing is skipped
					// when HirschmannInstalled is set.
					int num = ethernetInterfaces.IndexOf(czgInterface);
					int num2 = num;
					if (!_config.HirschmannInstalled)
					{
						if (_config.Network.EnableSwitchMode && _config.Network.SecondaryInterfaceIndex == num)
						{
							num2 = _config.Network.PrimaryInterfaceIndex;
						}
						else if (_config.Network.EnablePRP && _config.Network.LanBIndex == num)
						{
							num2 = _config.Network.LanAIndex;
						}
					}
					// An index beyond the LZG interface list counts as IP-available, so the
					// address is written. Only under redundancy 5001 can an unavailable IP blank
					// the IP, subnet and gateway.
					bool flag = ((_config.LZGConfig.EthernetInterfaceList.Count <= num) ? true : _config.LZGConfig.EthernetInterfaceList[num].IsIpAvailable);
					P p4 = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP"
						select x).FirstOrDefault();
					if (p4 == null)
					{
						p4 = new P
						{
							Type = "IP"
						};
						address.AddElement(p4);
					}
					// EthernetPorts is indexed by position in the full Ethernet list, remapped for
					// pairing. The list of allowed ports was cut to EthernetPorts.Count, but the
					// remapped index itself is not range-checked here.
					p4.Value = ((!_config.IsRedundancy5001() || flag) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num2].Address.ToString() : string.Empty);
					P p5 = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP-SUBNET"
						select x).FirstOrDefault();
					if (p5 == null)
					{
						p5 = new P
						{
							Type = "IP-SUBNET"
						};
						address.AddElement(p5);
					}
					p5.Value = ((!_config.IsRedundancy5001() || flag) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num2].NetworkMask.ToString() : string.Empty);
					P p6 = (from x in address.SubElements.OfType<P>()
						where x.Type == "IP-GATEWAY"
						select x).FirstOrDefault();
					if (p6 == null)
					{
						p6 = new P
						{
							Type = "IP-GATEWAY"
						};
						address.AddElement(p6);
					}
					p6.Value = ((!_config.IsRedundancy5001() || flag) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num2].GatewayAddress.ToString() : string.Empty);
				}
				// This stays null when Ethernet 2 is off, so the cleanup below also removes any
				// stale ConnectedAP for the secondary.
				ConnectedAP connectedAP = null;
				if (ethernet2?.Enable ?? false)
				{
					connectedAP = _config.IEDContainer.DevContainer.Communication.GetAllSubElements<ConnectedAP>().FirstOrDefault((ConnectedAP x) => x.Ap == item2);
					if (connectedAP == null)
					{
						connectedAP = new ConnectedAP(isNew: true);
						subNetwork.AddElement(connectedAP);
					}
					connectedAP.ConnectedIed = ied;
					connectedAP.Ap = item2;
					PhysConn physConn2 = (from x in connectedAP.SubElements.OfType<PhysConn>()
						select x).FirstOrDefault();
					if (physConn2 == null)
					{
						physConn2 = new PhysConn(isNew: true);
						connectedAP.AddElement(physConn2);
					}
					P_PhysConn p_PhysConn2 = (from x in physConn2.SubElements.OfType<P_PhysConn>()
						where x.Type == "Port"
						select x).FirstOrDefault();
					if (p_PhysConn2 == null)
					{
						p_PhysConn2 = new P_PhysConn
						{
							Type = PredefinedPTypePhysConnEnum.Port.ToString(),
							Value = ethernet2.Name
						};
						physConn2.AddElement(p_PhysConn2);
					}
					else
					{
						p_PhysConn2.Value = ethernet2.Name;
					}
					Address address2 = (from x in connectedAP.SubElements.OfType<Address>()
						select x).FirstOrDefault();
					if (address2 == null)
					{
						address2 = new Address(isNew: false);
						connectedAP.AddElement(address2);
					}
					P p7 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "OSI-PSEL"
						select p).FirstOrDefault();
					if (p7 == null)
					{
						p7 = new P
						{
							Type = "OSI-PSEL"
						};
						address2.AddElement(p7);
					}
					p7.Value = "00000001";
					P p8 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "OSI-SSEL"
						select p).FirstOrDefault();
					if (p8 == null)
					{
						p8 = new P
						{
							Type = "OSI-SSEL"
						};
						address2.AddElement(p8);
					}
					p8.Value = "0001";
					P p9 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "OSI-TSEL"
						select p).FirstOrDefault();
					if (p9 == null)
					{
						p9 = new P
						{
							Type = "OSI-TSEL"
						};
						address2.AddElement(p9);
					}
					p9.Value = "0001";
					// The second access point follows the same pairing and IP-availability rules
					// as the first, but uses the index of Ethernet 2.
					int num3 = ethernetInterfaces.IndexOf(ethernet2);
					int num4 = num3;
					if (!_config.HirschmannInstalled)
					{
						if (_config.Network.EnableSwitchMode && _config.Network.SecondaryInterfaceIndex == num3)
						{
							num4 = _config.Network.PrimaryInterfaceIndex;
						}
						else if (_config.Network.EnablePRP && _config.Network.LanBIndex == num3)
						{
							num4 = _config.Network.LanAIndex;
						}
					}
					bool flag2 = ((_config.LZGConfig.EthernetInterfaceList.Count <= num3) ? true : _config.LZGConfig.EthernetInterfaceList[num3].IsIpAvailable);
					P p10 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "IP"
						select p).FirstOrDefault();
					if (p10 == null)
					{
						p10 = new P
						{
							Type = "IP"
						};
						address2.AddElement(p10);
					}
					p10.Value = ((!_config.IsRedundancy5001() || flag2) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num4].Address.ToString() : string.Empty);
					P p11 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "IP-SUBNET"
						select p).FirstOrDefault();
					if (p11 == null)
					{
						p11 = new P
						{
							Type = "IP-SUBNET"
						};
						address2.AddElement(p11);
					}
					p11.Value = ((!_config.IsRedundancy5001() || flag2) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num4].NetworkMask.ToString() : string.Empty);
					P p12 = (from p in address2.SubElements.OfType<P>()
						where p.Type == "IP-GATEWAY"
						select p).FirstOrDefault();
					if (p12 == null)
					{
						p12 = new P
						{
							Type = "IP-GATEWAY"
						};
						address2.AddElement(p12);
					}
					p12.Value = ((!_config.IsRedundancy5001() || flag2) ? _config.Soft.TerminalNetworkSettings.EthernetPorts[num4].GatewayAddress.ToString() : string.Empty);
				}
				// Only the ConnectedAPs bound above survive. Removal runs over a copied list
				// because Remove changes SubElements during the loop.
				foreach (ConnectedAP item5 in (from x in subNetwork.SubElements.OfType<ConnectedAP>()
					where x != item4 && x != connectedAP
					select x).ToList())
				{
					item5.Remove();
				}
			}
		}
	}
}
