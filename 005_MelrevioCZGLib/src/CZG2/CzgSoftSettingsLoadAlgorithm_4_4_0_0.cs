/*
 * Replaces the soft-settings component load with a fixed sequence of element readers, each given
 * its own element key within the section. It also adds loading of extra Ethernet ports and the
 * terminal network address. Extra ports are counted from the CPU block's Ethernet ports beyond the
 * first, plus one for an indication block with Ethernet. Each extra port is then created and
 * loaded from the keys TCP_IP1, TCP_IP2 and so on.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_4_0_0 : CzgSoftSettingsLoadAlgorithm_4_3_0_0
    {
        /// <summary>
        /// This override does not call the base, so every element this version loads must be listed
        /// here. Later versions append their reads after this sequence.
        /// </summary>
        protected override void LoadComponentData(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            LoadTcpIpSettings(czgLoader, sectionName, czgComponent);
            LoadOscillographySettings(czgLoader, sectionName, "Oscill", czgComponent.OscillographySettings);
            LoadSoftTimeSyncSettings(czgLoader, sectionName, "SinchTimeCorrection", czgComponent.SoftTimeSyncSettings);
            LoadHardTimeSyncSettings(czgLoader, sectionName, "PPS_Sinch", czgComponent.HardTimeSyncSettings);
            LoadRemoveResetEnabled(czgLoader, sectionName, "RemoteReset", czgComponent.AsuSettings);
            LoadCzgConfigLanguage(czgLoader, sectionName, "Language", czgComponent.LangSettings);
            LoadTestRelay(czgLoader, sectionName, "Bit_Test", czgComponent);
            LoadSleepModeWaitTime(czgLoader, sectionName, "SleepModeTime", czgComponent);
            LoadFlashMemorySettings(czgLoader, sectionName, "Flash", czgComponent);
            LoadModbusTerminalAdressSettings(czgLoader, sectionName, "TerminalAddress", czgComponent.TerminalNetworkSettings);
        }

        protected virtual void LoadTcpIpSettings(IETALReader czgLoader, string sectionName, CzgSoftSettings2 czgComponent)
        {
            CzgConfig2 config = czgComponent.Owner;

            int newPortsCount = 0;

            // For example, a CPU block with 3 ports plus an indication block with Ethernet gives 2
            // + 1 = 3 extra ports.
            if (config.BlockList.CpuBlock != null && config.BlockList.CpuBlock.LzgBlock.EthernetPortsCount > 1)
                newPortsCount += config.BlockList.CpuBlock.LzgBlock.EthernetPortsCount - 1;

            if (config.BlockList.IndicationBlock != null && config.BlockList.IndicationBlock.LzgBlock.HasEthernet)
            {
                newPortsCount++;

            }

            // The main port is loaded first from the "TCP_IP" key, and only this key receives the
            // extra timing slots in the overrides.
            LoadTerminalTcpIpSettings(czgLoader, sectionName, "TCP_IP", czgComponent.TerminalNetworkSettings.TcpIpSettings);

            for (int i = 0; i < newPortsCount; i++)
            {
                // EthernetPorts[i + 1] is the port just added only when the list starts with
                // exactly one entry.
                czgComponent.TerminalNetworkSettings.EthernetPorts.Add(new CzgTerminalTcpIpSettings(czgComponent.TerminalNetworkSettings));
                // The key for port i is "TCP_IP" followed by i + 1, so i = 0 reads "TCP_IP1".
                LoadTerminalTcpIpSettings(czgLoader, sectionName, "TCP_IP" + (i + 1), czgComponent.TerminalNetworkSettings.EthernetPorts[i + 1]);
            }
        }

        protected virtual void LoadModbusTerminalAdressSettings(IETALReader czgLoader, string componentName, string elementKey, CzgTerminalNetworkSettings terminalNetworkSettings)
        {
            // Reads slot 0, and the address defaults to 0 when absent.
            terminalNetworkSettings.NetworkAddress = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
        }

        protected override void LoadTerminalTcpIpSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {
            base.LoadTerminalTcpIpSettings(czgLoader, sectionName, elementKey, terminalTcpIpSettings);

            // Request/response timings in slots 6 to 8 are read only for the main element. They
            // default to 60000, 6000 and 18000.
            if (!elementKey.Equals("TCP_IP")) return;

            terminalTcpIpSettings.MaxTimeFromReqToResp = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 6, 60000);
            terminalTcpIpSettings.MinTimeFromReqToResp = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 7, 6000);
            terminalTcpIpSettings.ReqRetransmissionTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 8, 18000);
        }
    }
}
