/*
 * After each base update, shows only the client groups of the SV sensor block on the interface
 * that group 0's first counter names. Groups from index 1 map to blocks in BlockList order, one
 * group per ASDU. The value throws if it fails to parse, exceeds the SMV input interface count or
 * matches no block.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class CpSvNetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        private CzgConfig2 _czgConfig2;
        static int GeneralInfoIndex = 0;
        public CpSvNetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
            _czgConfig2 = config;
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();
            if (!int.TryParse(Clients[GeneralInfoIndex].Counters[0].Value, out var ethernetNum))
                throw new ArgumentOutOfRangeException(nameof(ethernetNum));
            var ethernetTypes = _czgConfig2.InterfaceList.Where(x => x.IsSmvInputBlock).ToArray();
            if (ethernetTypes.Length < ethernetNum)
                throw new ArgumentOutOfRangeException(nameof(ethernetNum));
            // The number is one-based, so 1 picks the first SMV input interface and 0 indexes
            // below the array and throws.
            var ether = ethernetTypes[ethernetNum - 1];
            var loadBlock = _czgConfig2.BlockList.SVSensorBlocks.FirstOrDefault(x => x.EhtInterface == ether);
            if (loadBlock == null) throw new NullReferenceException(nameof(loadBlock));

            Clients[GeneralInfoIndex].IsVisible = true;
            var index = 1;
            foreach (var block in _czgConfig2.BlockList.SVSensorBlocks)
            {
                // For example, blocks A (2 ASDUs) and B (3) with B selected hide groups 1-2 and
                // show 3-5. The index check skips ASDUs beyond the group count.
                var isSelected = block == loadBlock;
                for (var i = 0; i < block.ASDUs.Count; i++)
                {
                    if (index < Clients.Count) Clients[index++].IsVisible = isSelected;
                }
            }
        }

    }
}
