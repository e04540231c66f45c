/*
 * Writes the whole soft-settings section. SaveComponentData opens each named part with
 * NewComponentPart and then calls the matching Save helper, in a fixed order from Oscill through
 * TerminalAddress. The helpers are virtual, so subclasses change a part's content by overriding
 * its helper, and add parts by calling this method first and appending after it. The TCP/IP
 * override adds three request/response timing values, but only for the element keyed TCP_IP.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    class CzgSoftSettingsSaveAlgorithm_4_4_0_0 : CzgSoftSettingsSaveAlgorithm_4_3_0_0
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSoftSettings2 czgComponent)
        {
            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            // Each part is opened before anything is written into it, and the helper then writes
            // under the same key.
            czgSaver.NewComponentPart(componentName, "Oscill");
            SaveOscillographySettings(czgSaver, componentName, "Oscill", czgComponent.OscillographySettings);
            czgSaver.NewComponentPart(componentName, "SinchTimeCorrection");
            SaveSoftTimeSyncSettings(czgSaver, componentName, "SinchTimeCorrection", czgComponent.SoftTimeSyncSettings);

            czgSaver.NewComponentPart(componentName, "PPS_Sinch");
            SaveHardTimeSyncSettings(czgSaver, componentName, "PPS_Sinch", czgComponent.HardTimeSyncSettings);
            // No NewComponentPart call comes before the RemoteReset write; it follows the
            // PPS_Sinch part directly.
            SaveRemoteResetEnabled(czgSaver, componentName, "RemoteReset", czgComponent.AsuSettings);

            czgSaver.NewComponentPart(componentName, "Language");
            SaveCzgConfigLanguage(czgSaver, componentName, "Language", czgComponent.LangSettings);

            czgSaver.NewComponentPart(componentName, "Bit_Test");
            SaveTestRelay(czgSaver, componentName, "Bit_Test", czgComponent);

            czgSaver.NewComponentPart(componentName, "TCP_IP");
            SaveTerminalTcpIpSettings(czgSaver, componentName, "TCP_IP",
                czgComponent.TerminalNetworkSettings.TcpIpSettings);
            // The loop starts at 1, so ports from index 1 onward get the keys TCP_IP1, TCP_IP2 and
            // so on, none with its own NewComponentPart call. With three ports, TCP_IP1 and
            // TCP_IP2 are written.
            for (int i = 1; i < czgComponent.TerminalNetworkSettings.EthernetPorts.Count; i++)
            {
                SaveTerminalTcpIpSettings(czgSaver, componentName, "TCP_IP" + i,
                    czgComponent.TerminalNetworkSettings.EthernetPorts[i]);
            }

            czgSaver.NewComponentPart(componentName, "SleepModeTime");
            SaveSleepModeWaitTime(czgSaver, componentName, "SleepModeTime", czgComponent);

            czgSaver.NewComponentPart(componentName, "Flash");
            SaveFlashMemorySettings(czgSaver, componentName, "Flash", czgComponent);

            czgSaver.NewComponentPart(componentName, "TerminalAddress");
            SaveTerminalAdressSettings(czgSaver, componentName, "TerminalAddress", czgComponent.TerminalNetworkSettings);
        }

        protected virtual void SaveTerminalAdressSettings(IETALWriter czgSaver, string componentName,
            string elementKey, CzgTerminalNetworkSettings networkSettings)
        {
            // The network address goes to parameter 0 of the TerminalAddress part.
            czgSaver.WriteElementParameter(componentName, elementKey, 0, networkSettings.NetworkAddress);
        }

        protected override void SaveTerminalTcpIpSettings(IETALWriter etalSaver, string componentName,
            string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {
            base.SaveTerminalTcpIpSettings(etalSaver, componentName, elementKey, terminalTcpIpSettings);
            // Only the key that is exactly TCP_IP gets parameters 6 to 8. Numbered keys such as
            // TCP_IP1 stop after the base writes.
            if (!elementKey.Equals("TCP_IP"))
                return;
            etalSaver.WriteElementParameter(componentName, elementKey, 6, terminalTcpIpSettings.MaxTimeFromReqToResp);
            etalSaver.WriteElementParameter(componentName, elementKey, 7, terminalTcpIpSettings.MinTimeFromReqToResp);
            etalSaver.WriteElementParameter(componentName, elementKey, 8, terminalTcpIpSettings.ReqRetransmissionTime);
        }
    }
}
