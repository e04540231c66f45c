/*
 * Inherits all behavior and only passes the count of OutGooseSettings packet settings as the extra
 * base-constructor argument.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG2;

namespace Arm4.ViewModel.NetworkDiagnostics.Protocols
{
    internal sealed class GooseOutNetworkDiagnosticsProtocol : NetworkDiagnosticsProtocol
    {
        public GooseOutNetworkDiagnosticsProtocol(CzgConfig2 config, LzgProgramProtocolCounters counters) : base(config, counters, config.Iec61850Settings.OutGooseSettings.PacketSettingsList.Count)
        {

        }
  
    }
}
