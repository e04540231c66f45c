/*
 * After each base update, the first group's first counter sets how many client groups follow the
 * first one. Visible groups beyond the Region1 counter count show only as many subgroups as their
 * last counter states. If either value fails to parse, the related visibility is left unchanged.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using System.Linq;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Client61850NetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public Client61850NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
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
                    {
                        // A counter of "2" shows groups 0, 1 and 2 and hides the rest.
                        Clients[i].IsVisible = i < counter + 1;

                        if (Clients[i].IsVisible && i >= Counters.Region1.Counters.Count)
                        {
                            var last = Clients[i].Counters.LastOrDefault();
                            if (last != null && int.TryParse(last.Value, out var maxReports))
                            {
                                for (var j = 0; j < Clients[i].SubGroups.Count; j++)
                                {
                                    Clients[i].SubGroups[j].IsVisible = j < maxReports;
                                }
                            }
                        }
                    }
                }
            }
        }

      
    }
}
