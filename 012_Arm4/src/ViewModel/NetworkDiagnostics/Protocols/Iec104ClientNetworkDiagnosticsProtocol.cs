/*
 * Uses the ProtocolDisabled resource as its no-data text. After each base update, it shows every
 * client group once the first group has any counter; otherwise visibility is left unchanged.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using System.Linq;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Iec104ClientNetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public override string NotDataText => Cfg.Properties.Resources.ProtocolDisabled;

        public Iec104ClientNetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();
            var group = Clients.FirstOrDefault();
            if (group != null && group.Counters.Any())
            {
                for (var i = 0; i < Clients.Count; i++)
                    Clients[i].IsVisible = true;
            }
        }
    }

}
