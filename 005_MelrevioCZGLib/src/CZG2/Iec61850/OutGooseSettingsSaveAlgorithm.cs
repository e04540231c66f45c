using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class OutGooseSettingsSaveAlgorithm : CzgComponentSaveAlgorithm<OutGooseSettings>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, OutGooseSettings czgComponent)
        {
            // Only the first packet is stored in this format; if the list is empty, nothing is
            // written.
            var packetSettings = czgComponent.PacketSettingsList.FirstOrDefault();
            if (packetSettings != null)
            {
                componentWriter.WriteElement("Params")
                    .WriteParameter(0, packetSettings.MulticastMacAddress)
                    .WriteParameter(1, packetSettings.ApplicationId)
                    .WriteParameter(2, packetSettings.ControlBlockName)
                    .WriteParameter(3, packetSettings.DataSetName)
                    .WriteParameter(4, packetSettings.GooseId)
                    .WriteParameter(5, packetSettings.GooseConfigurationVersion)
                    .WriteParameter(6, (int)packetSettings.GooseSendingPeriod.TotalMilliseconds);
            }
        }
    }

    internal class OutGooseSettingsSaveAlgorithm_4_5_0_2 : OutGooseSettingsSaveAlgorithm
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, OutGooseSettings czgComponent)
        {
            // Numbering starts at 1 so section names match the loaders, which look up
            // ComponentName_1, ComponentName_2 and so on.
            int outGooseNumber = 1;
            foreach (var outGoosePacketSettings in czgComponent.PacketSettingsList)
            {
                string sectionName = czgComponent.ComponentName + "_" + outGooseNumber;
                // Each packet gets a new top-level section from the document writer rather than an
                // element inside the component section.
                IETALSectionWriter outGooseWriter = componentWriter.DocumentWriter.WriteSection(sectionName);
                SaveOutGoosePacketCommonSettings(outGooseWriter, outGoosePacketSettings);
                outGooseWriter.WriteElement("VLan")
                    .WriteParameter(0, outGoosePacketSettings.VLanEnabled)
                    .WriteParameter(1, outGoosePacketSettings.VLanPriority)
                    .WriteParameter(2, outGoosePacketSettings.VLanID);

                outGooseWriter.WriteElement("NetworkInterface").WriteParameter(0, outGoosePacketSettings.NetworkInterfaceIndex);

                outGooseNumber++;
                // Registers the numbered section as belonging to this component's type, using the
                // component name.
                componentWriter.DocumentWriter.SetComponentType(sectionName, czgComponent.ComponentName);
            }
        }

        /// <summary>
        /// Writes Params indices 0 to 6; overrides append higher indices after calling this, so the
        /// lower indices are written first.
        /// </summary>
        protected virtual void SaveOutGoosePacketCommonSettings(IETALSectionWriter componentWriter, OutGoosePacketSettings outGoosePacketSettings)
        {
            componentWriter.WriteElement("Params")
                .WriteParameter(0, outGoosePacketSettings.MulticastMacAddress)
                .WriteParameter(1, outGoosePacketSettings.ApplicationId)
                .WriteParameter(2, outGoosePacketSettings.ControlBlockName)
                .WriteParameter(3, outGoosePacketSettings.DataSetName)
                .WriteParameter(4, outGoosePacketSettings.GooseId)
                .WriteParameter(5, outGoosePacketSettings.GooseConfigurationVersion)
                .WriteParameter(6, (int)outGoosePacketSettings.GooseSendingPeriod.TotalMilliseconds);
        }
    }

    internal class OutGooseSettingsSaveAlgorithm_4_5_0_7 : OutGooseSettingsSaveAlgorithm_4_5_0_2
    {
        protected override void SaveOutGoosePacketCommonSettings(IETALSectionWriter componentWriter, OutGoosePacketSettings outGoosePacketSettings)
        {
            base.SaveOutGoosePacketCommonSettings(componentWriter, outGoosePacketSettings);
            componentWriter.WriteElement("Params")
                .WriteParameter(7, outGoosePacketSettings.FixedEncoding);
        }
    }

    internal class OutGooseSettingsSaveAlgorithm_4_5_0_9 : OutGooseSettingsSaveAlgorithm_4_5_0_7
    {
        protected override void SaveOutGoosePacketCommonSettings(IETALSectionWriter componentWriter, OutGoosePacketSettings outGoosePacketSettings)
        {
            base.SaveOutGoosePacketCommonSettings(componentWriter, outGoosePacketSettings);
            componentWriter.WriteElement("Params")
                .WriteParameter(8, (int)outGoosePacketSettings.GooseClass);
            componentWriter.WriteElement("Params")
                .WriteParameter(9, (int)outGoosePacketSettings.GooseSendingMinPeriod.TotalMilliseconds);
            componentWriter.WriteElement("Params")
                .WriteParameter(10, outGoosePacketSettings.MessageGooseMinPeriodCount);
            componentWriter.WriteElement("Params")
                .WriteParameter(11, outGoosePacketSettings.DoubleIncreasePeriodEnabled);
            componentWriter.WriteElement("Params")
                .WriteParameter(12, outGoosePacketSettings.MessageGooseDoubleIncreasePeriodCount);
        }
    }

    internal class OutGooseSettingsSaveAlgorithm_5_0_0_1 : OutGooseSettingsSaveAlgorithm_4_5_0_7
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, OutGooseSettings czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            int outGooseNumber = 1;
            string mainSectionName = czgComponent.ComponentName + "_";
            foreach (var packetSettings in czgComponent.PacketSettingsList)
            {
                base.SaveComponentData(componentWriter, czgComponent);

                // Builds the same ComponentName_N name the base writer used for the Nth packet, so
                // the value lands in that packet's existing section.
                string sectionName = mainSectionName + outGooseNumber;
                // Сетевой интерфейс -- старая версия бинарников
                componentWriter.DocumentWriter.WriteElementParameter(sectionName, "NetworkInterface", 0, "r");
                outGooseNumber++;
            }
        }
    }

    internal class OutGooseSettingsSaveAlgorithm_5_0_0_2 : OutGooseSettingsSaveAlgorithm_4_5_0_9
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, OutGooseSettings czgComponent)
        {
            base.SaveComponentData(componentWriter, czgComponent);
            int outGooseNumber = 1;
            string mainSectionName = czgComponent.ComponentName + "_";
            foreach (var packetSettings in czgComponent.PacketSettingsList)
            {
                base.SaveComponentData(componentWriter, czgComponent);

                string sectionName = mainSectionName + outGooseNumber;
                // Сетевой интерфейс -- старая версия бинарников
                componentWriter.DocumentWriter.WriteElementParameter(sectionName, "NetworkInterface", 0, "r");
                outGooseNumber++;
            }
        }
    }
}
