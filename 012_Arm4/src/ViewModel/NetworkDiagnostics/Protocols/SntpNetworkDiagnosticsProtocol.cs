/*
 * Gates everything on ProtocolEnable. While it is off, Update skips reading, HasData is false and
 * the error flag reads false, though the base still stores any value set. ProtocolDisabled serves
 * as the no-data text.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class SntpNetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public override bool HasData => ProtocolEnable;

        public override string NotDataText => Cfg.Properties.Resources.ProtocolDisabled;

        public override bool IsReadDataErrorState
        {
            get => ProtocolEnable && base.IsReadDataErrorState;
            set => base.IsReadDataErrorState = value;
        }

        public override void Update(Model.TermConnection connection, Model.MemoryMap memoryMap)
        {
            if (ProtocolEnable)
                base.Update(connection, memoryMap);
        }

        public SntpNetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters)
        {
        }
    }

}
