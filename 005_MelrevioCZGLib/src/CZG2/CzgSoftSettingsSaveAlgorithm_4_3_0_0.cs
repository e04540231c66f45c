using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsSaveAlgorithm_4_3_0_0 : CzgSoftSettingsSaveAlgorithm_4_2_0_0
    {
        // Parameter numbers as CzgSoftSettingsLoadAlgorithm_4_3_0_0 reads them.
        private enum TcpIpIndex { ConnectionCheckPeriod = 3, BetweenPacketSendTime = 4, SendPacketTime = 5 }
        /// <summary>
        /// Parameter number for the deviation inside the time-sync element. It must match what the
        /// loader reads.
        /// </summary>
        private enum TabTimeAndSyncIndex { SyncPeriodDeviation = 5 }
        protected override void SaveTerminalTcpIpSettings(IETALWriter etalSaver, string componentName, string elementKey,
            CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {
            base.SaveTerminalTcpIpSettings(etalSaver, componentName, elementKey, terminalTcpIpSettings);

            // Only the element keyed "TCP_IP" gets the extra timing parameters. Other terminal
            // elements keep only the base output.
            if (!elementKey.Equals("TCP_IP"))
                return;

            etalSaver.WriteElementParameter(componentName, elementKey, (int) TcpIpIndex.ConnectionCheckPeriod,
                terminalTcpIpSettings.ConnectionCheckPeriod.ToString());
            etalSaver.WriteElementParameter(componentName, elementKey, (int) TcpIpIndex.BetweenPacketSendTime,
                terminalTcpIpSettings.BetweenPacketSendTime.ToString());
            etalSaver.WriteElementParameter(componentName, elementKey, (int) TcpIpIndex.SendPacketTime,
                terminalTcpIpSettings.SendPacketTime.ToString());
        }

        protected override void SaveHardTimeSyncSettings(IETALWriter etalSaver, string componentName, string elementKey,
            CzgHardTimeSyncSettings2 hardTimeSyncSettings)
        {
            base.SaveHardTimeSyncSettings(etalSaver, componentName, elementKey, hardTimeSyncSettings);
            // Written as whole milliseconds. The cast truncates, so 1.7 ms is stored as 1.
            etalSaver.WriteElementParameter(componentName, elementKey, (int) TabTimeAndSyncIndex.SyncPeriodDeviation,
                (int) hardTimeSyncSettings.SyncPeriodDeviation.TotalMilliseconds);
        }
    }
}
