using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgSoftSettingsLoadAlgorithm_4_3_0_0 : CzgSoftSettingsLoadAlgorithm_4_2_0_0
    {
        protected override void LoadTerminalTcpIpSettings(IETALReader czgLoader, string sectionName, string elementKey, CzgTerminalTcpIpSettings terminalTcpIpSettings)
        {
            base.LoadTerminalTcpIpSettings(czgLoader, sectionName, elementKey, terminalTcpIpSettings);
            // Only the main TCP_IP element gets slots 3 to 5. Extra ports such as TCP_IP1 keep
            // only what the base loaded.
            if (!elementKey.Equals("TCP_IP")) return;

            LzgConfig2 lzgConfig2 = terminalTcpIpSettings.Owner.Owner.Owner.LZGConfig;
            LzgLimitRange timeSetting2Period = null;
            LzgLimitRange packetSendPeriod = null;
            LzgLimitRange lifeCheckPeriod = null;

            // When the config or its limits list is missing, or a limit is not an LzgLimitRange,
            // the variable stays null, and the hard-coded default is used.
            if (lzgConfig2 != null && lzgConfig2.LimitsList != null)
            {
                timeSetting2Period = lzgConfig2.LimitsList["EthernetInterface_3"] as LzgLimitRange;
                packetSendPeriod = lzgConfig2.LimitsList["EthernetInterface_4"] as LzgLimitRange;
                lifeCheckPeriod = lzgConfig2.LimitsList["EthernetInterface_5"] as LzgLimitRange;
            }

            // Limit defaults go through int.Parse. Without a limit, the defaults are 5, 3 and 5.
            // EthernetInterface_3 feeds slot 3, _4 feeds slot 4, and _5 feeds slot 5.
            terminalTcpIpSettings.ConnectionCheckPeriod = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 3, timeSetting2Period == null ? 5 : int.Parse(timeSetting2Period.DefaultValue));
            terminalTcpIpSettings.BetweenPacketSendTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 4, packetSendPeriod == null ? 3 : int.Parse(packetSendPeriod.DefaultValue));
            terminalTcpIpSettings.SendPacketTime = czgLoader.ReadElementParameterAsInt(sectionName, elementKey, 5, lifeCheckPeriod == null ? 5 : int.Parse(lifeCheckPeriod.DefaultValue));
        }

        protected override void LoadHardTimeSyncSettings(IETALReader czgLoader, string componentName, string elementKey, CzgHardTimeSyncSettings2 hardSync)
        {
            base.LoadHardTimeSyncSettings(czgLoader, componentName, elementKey, hardSync);

            IETALElementReader elementReader = czgLoader.Section(componentName).Element(elementKey);

            // Slot 5 is read after the base has filled slots 0 to 4. It defaults to 25 ms.
            hardSync.SyncPeriodDeviation = System.TimeSpan.FromMilliseconds((double)elementReader.Parameter(5).AsInt(25));
        }
    }
}
