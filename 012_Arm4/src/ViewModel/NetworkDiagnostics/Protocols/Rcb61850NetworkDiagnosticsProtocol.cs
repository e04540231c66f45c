/*
 * The fifth counter (index 4) of each client group is hidden from display but controls the group.
 * After each base update, a positive value shows the group and renames it with
 * CreateClientName(value). Zero, negative or unparsable values hide the group.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using System.Windows;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Rcb61850NetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public override string NotDataText => Cfg.Properties.Resources.NoSignedReports;

        public Rcb61850NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {

        }

        public override void AfterCreateCounters()
        {
            base.AfterCreateCounters();
            foreach (var client in Clients)
            {
                // Each group must hold at least five counters here and in AfterUpdate.
                client.Counters[4].IsVisible = false;
            }
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();
            foreach (var client in Clients)
            {
                if (int.TryParse(client.Counters[4].Value, out var value) && value > 0)
                {
                    client.IsVisible = true;
                    client.Name = CreateClientName(value);
                }
                else
                {
                    client.IsVisible = false;
                }
            }
        }
    }

}
