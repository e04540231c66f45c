/*
 * Labels groups with the Stream resource and passes to the base the ASDU count of the first SV
 * sensor block only, or 0 when there is none.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Sv61850NetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public override string ClientName => Cfg.Properties.Resources.Stream;



        public Sv61850NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters)
            : base(config, counters, config.BlockList.SVSensorBlocks.Any() ? config.BlockList.SVSensorBlocks.First().ASDUs.Count : 0)
        {
        }



    }

}
