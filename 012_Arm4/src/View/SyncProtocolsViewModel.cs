/*
 * Narrows the protocol page to time synchronisation, listing only configured PTP and SNTP Ethernet
 * protocols. The addable set is built like the base Ethernet list but restricted to SNTP and PTP,
 * with PTP gated by hardware or configuration version. Adding, deleting and selection handling are
 * inherited unchanged.
 */
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
    class SyncProtocolsViewModel : ProtocolsViewModel
    {
        protected override void OnUpdate(CzgConfig2 config)
        {
            Protocols.Clear();
            foreach (CzgEthernetProtocol protocol in config.EthernetProtocols.Where(p => p.IsPTP || p.IsSntp))
                Protocols.Add(new ProtocolViewModel(protocol));
            if (Protocols.Any())
                SelectedProtocol = Protocols.First();
            UpdateAllowedProtocolList();
        }

        protected override void UpdateAllowedProtocolList()
        {
            AllowedProtocols.Clear();
            List<int> ethernetInterfaceIndex = MainViewModel.T200Static.Config.LZGConfig.InterfaceList
                .Where(x => x.IsEthernet).Select(x => x.Index + 1).ToList();
            // Program protocols already configured are removed, so an SNTP that is already in use
            // no longer appears as addable.
            IEnumerable<LzgProgramProtocol> protocols = MainViewModel.T200Static.Config.LZGConfig.ProgramProtocols.Where(lzgProgProtocol =>
                lzgProgProtocol.Interfaces.Any(x => x.In(ethernetInterfaceIndex))).Except(MainViewModel.T200Static.Config.EthernetProtocols
                .Select(item => item.LzgProgramProtocol).Where(x => !x.IsModbusTcpClient));
            bool hirshmannEnabled = MainViewModel.T200Static.Config.BlockList.CpuBlock != null && MainViewModel.T200Static.Config.BlockList.CpuBlock.LzgBlock.HirshmannExists;
            foreach (LzgProgramProtocol lzgProgramProtocol in protocols.Where(p => p.IsSntp || p.IsPTP))
            {
                if (lzgProgramProtocol.IsPTP && !hirshmannEnabled
                    && MainViewModel.T200Static.Config.CzgVersion < (CZGVersion)"5.0.0.1")
                    continue;

                AllowedProtocols.Add(new ProtocolViewModel(new CzgEthernetProtocol(lzgProgramProtocol)));
            }
        }
    }
}
