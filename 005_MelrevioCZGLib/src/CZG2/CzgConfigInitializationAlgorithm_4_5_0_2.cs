using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_4_5_0_2 : CzgConfigInitializationAlgorithm_4_1_0_0
    {
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            // The base runs first, so the imos rows exist before the matrix handlers are
            // subscribed.
            base.InitializeConfig(czgConfig);
            CzgConfig2 config = (CzgConfig2)czgConfig;

            CreateEthernetSettings(config);
            config.Matrix.SubscribeOscillHandlers();
            config.Matrix.SubscribeHandlers61850();
        }

        protected virtual void CreateEthernetSettings(CzgConfig2 config)
        {
            LzgLimitsList lzgLimitList = config.LZGConfig.LimitsList;
            CzgChildObjectList<CzgTerminalTcpIpSettings> ethernetPorts = config.Soft.TerminalNetworkSettings.EthernetPorts;

            bool is500 = config.CzgVersion >= "5.0.0.1";
            List<CZGInterface> ethernetInterfaces
                = config.InterfaceList.EthernetInterfaces
                        .Where(i => (config.CzgVersion >= "4.5.1.1" ? i.LzgInterface.TypeBlock == 6 : !i.Name.Contains("(BareMetal)")))
                        .ToList();
            for (int i = 0; i < ethernetInterfaces.Count; i++)
            {
                if (i == 0)
                {
                    // For the first interface, an existing port 0 is only relinked and its address
                    // settings stay as they were. Otherwise a port is added with just the link
                    // set.
                    if (ethernetPorts.Any()) ethernetPorts[i].LinkedInterface = ethernetInterfaces[i];
                    else ethernetPorts.Add(new CzgTerminalTcpIpSettings(config.Soft.TerminalNetworkSettings) { LinkedInterface = ethernetInterfaces[i] });
                }
                else

                {
                    ethernetPorts.Add(new CzgTerminalTcpIpSettings(config.Soft.TerminalNetworkSettings)
                        {
                            Address = IPAddress.Parse(lzgLimitList[is500 ? $"Network_Eth{i + 1}_0" : $"EthernetInterface{i + 1}_0"]?.DefaultValue ?? $"172.{16 + i}.63.29"),
                            NetworkMask = IPAddress.Parse(lzgLimitList[is500 ? $"Network_Eth{i + 1}_1" : $"EthernetInterface{i + 1}_1"]?.DefaultValue ?? "255.255.255.0"),
                            GatewayAddress = IPAddress.Parse(lzgLimitList[is500 ? $"Network_Eth{i + 1}_2" : $"EthernetInterface{i + 1}_2"]?.DefaultValue ?? $"172.{16 + i}.63.255"),
                            IsActiveGateWay = config.LZGConfig.EthernetInterfaceList.FirstOrDefault(x => x.Index == i)?.IsActiveGateWay ?? false,
                            LinkedInterface = ethernetInterfaces[i]
                        });
                }
            }
        }

    }
}
