/*
 * After each base update, every client group is made visible once the first group has at least one
 * counter; with no groups or an empty first group, visibility is left unchanged.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using System.Linq;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Goose61850DiagnoscticsProtocol : NetworkDiagnosticsProtocol
    {
        public Goose61850DiagnoscticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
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
