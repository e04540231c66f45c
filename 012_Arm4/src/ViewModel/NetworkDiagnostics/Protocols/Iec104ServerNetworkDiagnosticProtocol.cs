/*
 * After each base update, every client group becomes visible once the first group has at least one
 * counter; with no groups or an empty first group, visibility stays as it was.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal class Iec104ServerNetworkDiagnosticProtocol : NetworkDiagnosticsProtocol
    {
        public Iec104ServerNetworkDiagnosticProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();
            var group = Clients.FirstOrDefault();
            if (group != null && group.Counters.Any())
            {
                foreach (var client in Clients)
                    client.IsVisible = true;
            }
        }
    }
}
