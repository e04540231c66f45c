using System;
using System.Linq;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigInitializationAlgorithm_5_0_0_1 : CzgConfigInitializationAlgorithm_5_0_0_0
    {
        public override void InitializeConfig(CZG.ICzgConfig czgConfig)
        {
            base.InitializeConfig(czgConfig);
            CzgConfig2 config = (CzgConfig2)czgConfig;
            for (int i = 0; i < config.Soft.TerminalNetworkSettings.EthernetPorts.Count; i++)
            {
                // Limits are matched by port position, so port 0 reads "Network_Eth1_6" and, if
                // PRP applies, gets "Network_prp1".
                LzgLimitBase lzgLimit = config.LZGConfig.LimitsList[$"Network_Eth{i + 1}_6"];
                // A missing limit or a limit of another type fails the pattern match, and that
                // port gets no PRP settings.
                if (lzgLimit is LzgLimitEnumWithValue limit && limit.Values.Any(x => x.Value.StartsWith("prp")))
                {
                    CzgPRPSettings prp = new CzgPRPSettings(config.Soft.TerminalNetworkSettings, $"Network_prp{i + 1}");
                    config.Soft.TerminalNetworkSettings.PRPSettings.Add(prp);
                    config.Soft.TerminalNetworkSettings.EthernetPorts[i].PRP = prp;
                }
            }
        }
    }
}
