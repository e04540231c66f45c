using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class Mms61850NetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public override string NotDataText => Cfg.Properties.Resources.NoConnectionsPoint;

        public Mms61850NetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
        }

        public override void AfterUpdate()
        {
            base.AfterUpdate();
            foreach (var client in Clients)
            {
                client.IsVisible = !client.Counters[0].Value.Equals(@"0.0.0.0");
            }
        }
    }

}
