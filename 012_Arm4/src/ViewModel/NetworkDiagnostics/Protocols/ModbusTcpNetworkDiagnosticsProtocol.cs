/*
 * After each base update, the first group's first counter sets how many groups follow it: "3"
 * shows groups 0 to 3, "0" only group 0, and a negative value none. An unparsable value or an
 * empty first group leaves visibility unchanged.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using System.Linq;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class ModbusTcpNetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public ModbusTcpNetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
        }
        
        public override void AfterUpdate()
        {
            base.AfterUpdate();

            var group = Clients.FirstOrDefault();
            if (group != null && group.Counters.Any())
            {
                if (int.TryParse(group.Counters[0].Value, out var counter))
                {
                    for (var i = 0; i < Clients.Count; i++)
                        Clients[i].IsVisible = i < counter + 1;
                }
            }
        }

    }

}
