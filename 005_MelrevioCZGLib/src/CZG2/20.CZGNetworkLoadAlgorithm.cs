using System;
using System.Net;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.Helpers;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgNetworkLoadAlgorithm_4_5_0_3 : CzgNetworkLoadAlgorithm_4_5_0_2
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgNetwork component)
        {
            base.LoadComponentData(czgLoader, componentName, component);
            LoadPRPSettings(czgLoader, componentName, "Prp", component);
        }

        protected virtual void LoadPRPSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgNetwork component)
        {
            // Parameter positions are 0 EnablePRP, 1 LanA, 2 LanB, 3 supervision and 4 MAC, the
            // same positions SavePRPSettings writes; the last argument of each read is the value
            // used when the parameter is absent.
            component.LanAIndex = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 1, 0);
            component.LanBIndex = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 2, 1);
            component.EnablePRP = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 0, false);
            component.EnableSupervision = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 3, false);
            component.SupervisionMAC = czgLoader.ReadElementParameterAsString(sectionName, elementKey, 4, string.Empty);
        }

        protected override void LoadInterfaceSwitchingSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgNetwork component)
        {
            base.LoadInterfaceSwitchingSettings(czgLoader, sectionName, elementKey, component);
            component.UsePing = czgLoader.ReadElementParameterAsBool(sectionName, elementKey, 3, false);
            component.PingIP = czgLoader.ReadElementParameterAsIpAddress(sectionName, elementKey, 4, IPAddress.Parse("0.0.0.0"));
            component.PingTimeout = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 5, 5000);
        }
    }

    internal class CzgNetworkLoadAlgorithm_5_0_0_1 : CzgNetworkLoadAlgorithm_5_0_0_0
    {
        protected override void LoadEthernetSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalNetworkSettings component)
        {

            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(component);
            if (config == null)
                throw new System.ArgumentNullException(nameof(config));

            // Ports are paired with interfaces by position, counting only interfaces whose name
            // starts with "Ethernet"; port i gets the i-th such interface, or null when there are
            // fewer of them.
            CZGInterface[] availableEthInterfaces = config.InterfaceList.EthernetInterfaces.Where(i => i.Name.StartsWith("Ethernet")).ToArray();
            LzgEthernetInterfaceList lzgEthInterfaces = config.LZGConfig.EthernetInterfaceList;
            LzgLimitsList limits = config.LZGConfig.LimitsList;
            for (int ethIndex = 0; ethIndex < component.EthernetPorts.Count; ethIndex++)
            {
                CzgTerminalTcpIpSettings ethSettings = component.EthernetPorts[ethIndex];
                // Keys are 1-based: with elementKey "Eth", port index 0 reads element "Eth1".
                string czgKey = elementKey + (ethIndex + 1);

                // This ends the whole method, not just this port, so ports from
                // lzgEthInterfaces.Count onward keep their current values and LinkedInterface.
                if (ethIndex >= lzgEthInterfaces.Count)
                    return;

                if (lzgEthInterfaces[ethIndex].IsIpAvailable)
                {
                    // Defaults come from limits named Network_Eth{n}_{position}; for example, port
                    // index 1 uses Network_Eth2_0 for its address. A missing limit falls back to
                    // the literal, and IPAddress.Parse throws FormatException if a limit default
                    // is not an address.
                    ethSettings.Address = czgLoader.ReadElementParameterAsIpAddress(sectionName, czgKey, 0, IPAddress.Parse(limits[string.Format("Network_Eth{0}_0", ethIndex + 1)]?.DefaultValue ?? "127.0.0.1"));
                    ethSettings.NetworkMask = czgLoader.ReadElementParameterAsIpAddress(sectionName, czgKey, 1, IPAddress.Parse(limits[string.Format("Network_Eth{0}_1", ethIndex + 1)]?.DefaultValue ?? "255.255.255.0"));
                    ethSettings.GatewayAddress = czgLoader.ReadElementParameterAsIpAddress(sectionName, czgKey, 2, IPAddress.Parse(limits[string.Format("Network_Eth{0}_2", ethIndex + 1)]?.DefaultValue ?? "255.255.255.0"));
                }

                // Positions 3 to 6 are read only for indices accepted by In(0, 3); other ports
                // keep their current values. int.Parse throws if a limit default is not numeric.
                if (ethIndex.In(0, 3))
                {
                    ethSettings.MacAddress = czgLoader.ReadElementParameterAsString(sectionName, czgKey, 3, limits[string.Format("Network_Eth{0}_3", ethIndex + 1)]?.DefaultValue ?? "00-26-57-F0-00-00");
                    ethSettings.Speed = czgLoader.ReadElementParameterAsInt(sectionName, czgKey, 4, int.Parse(limits[string.Format("Network_Eth{0}_4", ethIndex + 1)]?.DefaultValue ?? "0"));
                    ethSettings.SelectedPots = czgLoader.ReadElementParameterAsInt(sectionName, czgKey, 5, int.Parse(limits[string.Format("Network_Eth{0}_5", ethIndex + 1)]?.DefaultValue ?? "3"));
                    ethSettings.Redundancy = czgLoader.ReadElementParameterAsString(sectionName, czgKey, 6, limits[string.Format("Network_Eth{0}_6", ethIndex + 1)]?.DefaultValue ?? string.Empty);
                }

                ethSettings.LinkedInterface = ethIndex < availableEthInterfaces.Length ? availableEthInterfaces[ethIndex] : null;
            }
        }

        protected override void LoadPRPSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgNetwork component)
        {
            // The passed key is replaced, so PRP data is read from elements "prp1", "prp2" and so
            // on. The same "prp" is the prefix matched against the port's redundancy limit values.
            elementKey = "prp";

            CzgConfig2 czgConfig = OwnerHelper.GetOwner<CzgConfig2>(component);

            for (int ethIndex = 0; ethIndex < czgConfig.Soft.TerminalNetworkSettings.EthernetPorts.Count; ethIndex++)
            {
                // A port gets PRP settings only if its Network_Eth{n}_6 limit is an
                // enum-with-values limit with a value starting with "prp". If the limit is missing
                // or of another kind, nothing is added for that port.
                var limit =  czgConfig.LZGConfig.LimitsList[string.Format("Network_Eth{0}_6", ethIndex + 1)];
            
                
                if (limit is LzgLimitEnumWithValue lzgLimitEnumWithValue && lzgLimitEnumWithValue.Values.Any(x => x.Value.StartsWith(elementKey)))
                {
                    CzgPRPSettings prpSettings = new CzgPRPSettings(czgConfig.Soft.TerminalNetworkSettings, "Network_prp" + (ethIndex + 1));
                    foreach (CzgPrpSetting prpSetting in prpSettings.PRPSettings)
                    {
                        // Each setting reads its own SettingIndex position, falling back to its
                        // limit's default or an empty string.
                        prpSetting.Value = czgLoader.ReadElementParameterAsString(sectionName, elementKey + (ethIndex + 1), prpSetting.SettingIndex, prpSetting.LzgLimit?.DefaultValue ?? string.Empty);
                    }

                    czgConfig.Soft.TerminalNetworkSettings.PRPSettings.Add(prpSettings);
                    czgConfig.Soft.TerminalNetworkSettings.EthernetPorts[ethIndex].PRP = prpSettings;
                }
            }
        }
    }
}
