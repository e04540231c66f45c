using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_5_0_0_0 : CzgConfigInitializationAlgorithm_4_5_0_2
    {
        public override void InitializeConfig(ICzgConfig czgConfig)
        {
            // The base call already runs the overridden CreateEthernetSettings below, so the
            // Ethernet ports exist before the VInput block is added.
            base.InitializeConfig(czgConfig);

            CzgConfig2 config = (CzgConfig2)czgConfig;

            LzgConfig2 lzgConfig = config.LZGConfig;
            // Only the first LZG block named "VInput" is used. If there is none, no block is
            // added.
            LzgBlock2 lzgBlock = lzgConfig.BlockList.FirstOrDefault(x => x.Name == "VInput");
            if (lzgBlock != null)
            {
                CzgBlock2 czgBlock = config.BlockList.CreateBlock(lzgBlock, false, 16);
                // The name is set explicitly to "VInput", the same name used to find the LZG
                // block.
                czgBlock.Name = "VInput";
                config.BlockList.Add(czgBlock);
            }
        }

        protected override void CreateEthernetSettings(CzgConfig2 config)
        {
            LzgLimitsList lzgLimitList = config.LZGConfig.LimitsList;
            CzgChildObjectList<CzgTerminalTcpIpSettings> ethernetPorts = config.Soft.TerminalNetworkSettings.EthernetPorts;

            bool is500 = config.CzgVersion >= "5.0.0.1";
            List<CZGInterface> ethernetInterfaces
                = config.InterfaceList.EthernetInterfaces
                        .Where(i => i.Name.StartsWith("Ethernet"))
                        .ToList();
            for (int i = 0; i < ethernetInterfaces.Count; i++)
            {
                if (i == 0)
                {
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
