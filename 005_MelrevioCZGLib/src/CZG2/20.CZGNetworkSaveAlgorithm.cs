using System;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.ETAL;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgNetworkSaveAlgorithm_4_5_0_2 : CzgComponentSaveAlgorithm<CzgNetwork>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgNetwork czgComponent)
        {
            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            // Each part is opened with NewComponentPart before any parameter is written under the
            // same part name.
            czgSaver.NewComponentPart(componentName, "TCP_IP");
            SaveTcpIpSettings(czgSaver, componentName, "TCP_IP", czgComponent);

            czgSaver.NewComponentPart(componentName, "Eth");
            SaveEthernetSettings(czgSaver, componentName, "Eth", czgComponent);

            czgSaver.NewComponentPart(componentName, "IfaceSwitching");
            SaveInterfaceSwitchingSettings(czgSaver, componentName, "IfaceSwitching", czgComponent);
        }

        protected virtual void SaveTcpIpSettings(IETALWriter czgSaver, string componentName, string tcpIp, CzgNetwork czgComponent)
        {
            // The timing values come from the owner's Soft settings, not from the component; when
            // they are null the TCP_IP part has already been opened but gets no parameters.
            CzgTerminalTcpIpSettings tcpIpSettings = czgComponent.Owner.Soft.TerminalNetworkSettings.TcpIpSettings;

            if (tcpIpSettings != null)
            {
                // Positions 0 to 5 are fixed, so reordering these writes changes what each
                // position means in the saved file.
                czgSaver.WriteElementParameter(componentName, tcpIp, 0, tcpIpSettings.ConnectionCheckPeriod);
                czgSaver.WriteElementParameter(componentName, tcpIp, 1, tcpIpSettings.BetweenPacketSendTime);
                czgSaver.WriteElementParameter(componentName, tcpIp, 2, tcpIpSettings.SendPacketTime);
                czgSaver.WriteElementParameter(componentName, tcpIp, 3, tcpIpSettings.MaxTimeFromReqToResp);
                czgSaver.WriteElementParameter(componentName, tcpIp, 4, tcpIpSettings.MinTimeFromReqToResp);
                czgSaver.WriteElementParameter(componentName, tcpIp, 5, tcpIpSettings.ReqRetransmissionTime);
            }
        }

        protected virtual void SaveEthernetSettings(IETALWriter czgSaver, string componentName, string eth, CzgNetwork czgComponent)
        {
            CzgTerminalNetworkSettings czgTerminalNetworkSettings = czgComponent.Owner.Soft.TerminalNetworkSettings;

            // Every port is written under a 1-based key, so with eth "Eth" port index 0 goes to
            // "Eth1".
            for (var ethIndex = 0; ethIndex < czgTerminalNetworkSettings.EthernetPorts.Count; ethIndex++)
            {
                CzgTerminalTcpIpSettings ethSettings = czgTerminalNetworkSettings.EthernetPorts[ethIndex];
                string czgKey = eth + (ethIndex + 1);
                // Address, NetworkMask and GatewayAddress must be non-null for every port, since
                // ToString is called on each.
                string ip = ethSettings.Address.ToString().RemoveLeadingZerosFromIpAddress();
                string netMask = ethSettings.NetworkMask.ToString().RemoveLeadingZerosFromIpAddress();
                string gateway = ethSettings.GatewayAddress.ToString().RemoveLeadingZerosFromIpAddress();

                czgSaver.WriteElementParameter(componentName, czgKey, 0, ip);
                czgSaver.WriteElementParameter(componentName, czgKey, 1, netMask);
                czgSaver.WriteElementParameter(componentName, czgKey, 2, gateway);
            }
        }

        protected virtual void SaveInterfaceSwitchingSettings(IETALWriter czgSaver, string componentName, string ifaceswitching, CzgNetwork czgComponent)
        {
            czgSaver.WriteElementParameter(componentName, ifaceswitching, 0, czgComponent.EnableSwitchMode);
            czgSaver.WriteElementParameter(componentName, ifaceswitching, 1, czgComponent.PrimaryInterfaceIndex);
            czgSaver.WriteElementParameter(componentName, ifaceswitching, 2, czgComponent.SecondaryInterfaceIndex);
        }
    }

    internal class CzgNetworkSaveAlgorithm_4_5_0_3 : CzgNetworkSaveAlgorithm_4_5_0_2
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgNetwork czgComponent)
        {
            // The base parts are written first, so Prp follows TCP_IP, Eth and IfaceSwitching in
            // the output.
            base.SaveComponentData(componentWriter, czgComponent);

            IETALWriter czgSaver = componentWriter.DocumentWriter;
            string componentName = componentWriter.SectionName;

            czgSaver.NewComponentPart(componentName, "Prp");
            SavePRPSettings(czgSaver, componentName, "Prp", czgComponent);
        }

        protected virtual void SavePRPSettings(IETALWriter czgSaver, string componentName, string key, CzgNetwork czgComponent)
        {
            czgSaver.WriteElementParameter(componentName, key, 0, czgComponent.EnablePRP);
            czgSaver.WriteElementParameter(componentName, key, 1, czgComponent.LanAIndex);
            czgSaver.WriteElementParameter(componentName, key, 2, czgComponent.LanBIndex);
            czgSaver.WriteElementParameter(componentName, key, 3, czgComponent.EnableSupervision);
            czgSaver.WriteElementParameter(componentName, key, 4, czgComponent.SupervisionMAC);
        }

        protected override void SaveInterfaceSwitchingSettings(IETALWriter czgSaver, string componentName, string ifaceswitching, CzgNetwork czgComponent)
        {
            // The base writes positions 0 to 2, and the ping values take 3 to 5; PingIP must be
            // non-null because ToString is called on it.
            base.SaveInterfaceSwitchingSettings(czgSaver, componentName, ifaceswitching, czgComponent);

            czgSaver.WriteElementParameter(componentName, ifaceswitching, 3, czgComponent.UsePing);
            czgSaver.WriteElementParameter(componentName, ifaceswitching, 4, czgComponent.PingIP.ToString());
            czgSaver.WriteElementParameter(componentName, ifaceswitching, 5, czgComponent.PingTimeout);
        }
    }

    internal class CzgNetworkSaveAlgorithm_5_0_0_1 : CzgNetworkSaveAlgorithm_4_5_0_3
    {
        /// <summary>
        /// Instead of the flat Prp fields, this writes each port's PRP setting values under "prp1",
        /// "prp2" and so on, at each setting's SettingIndex; the key argument is not used. It still
        /// runs after SaveComponentData has opened the "Prp" part.
        /// </summary>
        protected override void SavePRPSettings(IETALWriter czgSaver, string componentName, string key, CzgNetwork czgComponent)
        {

            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
            if (config == null)
                throw new System.ArgumentNullException(nameof(config));

            for (int index = 0; index < config.Soft.TerminalNetworkSettings.EthernetPorts.Count; index++)
            {
                var prp = config.Soft.TerminalNetworkSettings.EthernetPorts[index].PRP;
                // Ports without a PRP object, such as ports the loader created none for, produce
                // no "prpN" element.
                if (prp == null)
                    continue;

                foreach (var prpSetting in prp.PRPSettings)
                {
                    czgSaver.WriteElementParameter(componentName, "prp" + (index + 1), prpSetting.SettingIndex, prpSetting.Value);
                }
            }
           
        }

        protected override void SaveEthernetSettings(IETALWriter czgSaver, string componentName, string eth, CzgNetwork czgComponent)
        {
            // The settings come from the owning CzgConfig2 found through OwnerHelper, not through
            // czgComponent.Owner.
            CzgConfig2 config = OwnerHelper.GetOwner<CzgConfig2>(czgComponent);
            if (config == null)
                throw new System.ArgumentNullException(nameof(config));

            CzgTerminalNetworkSettings czgTerminalNetworkSettings = config.Soft.TerminalNetworkSettings;

            for (var ethIndex = 0; ethIndex < czgTerminalNetworkSettings.EthernetPorts.Count; ethIndex++)
            {
                CzgTerminalTcpIpSettings ethSettings = czgTerminalNetworkSettings.EthernetPorts[ethIndex];
                string czgKey = eth + (ethIndex + 1);

                // The address triple is written only for ports linked to an interface whose
                // LzgInterface reports IP available, mirroring the IsIpAvailable check on load.
                // Unlinked ports, for example when there are more ports than "Ethernet"
                // interfaces, get no address written.
                if (ethSettings.LinkedInterface != null && ethSettings.LinkedInterface.LzgInterface.IsIpAvailable)
                {
                    string ip = ethSettings.Address.ToString().RemoveLeadingZerosFromIpAddress();
                    string netMask = ethSettings.NetworkMask.ToString().RemoveLeadingZerosFromIpAddress();
                    string gateway = ethSettings.GatewayAddress.ToString().RemoveLeadingZerosFromIpAddress();

                    czgSaver.WriteElementParameter(componentName, czgKey, 0, ip);
                    czgSaver.WriteElementParameter(componentName, czgKey, 1, netMask);
                    czgSaver.WriteElementParameter(componentName, czgKey, 2, gateway);
                }

                if (ethIndex.In(0, 3))
                {
                    czgSaver.WriteElementParameter(componentName, czgKey, 3, ethSettings.MacAddress);
                    czgSaver.WriteElementParameter(componentName, czgKey, 4, ethSettings.Speed);
                    czgSaver.WriteElementParameter(componentName, czgKey, 5, ethSettings.SelectedPots);
                    czgSaver.WriteElementParameter(componentName, czgKey, 6, ethSettings.Redundancy);
                }
            }
        }
    }
}
