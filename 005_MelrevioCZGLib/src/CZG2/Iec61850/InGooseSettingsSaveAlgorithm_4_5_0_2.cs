/*
 * Adds VLAN settings to each packet section and sps support to the data descriptions of the
 * 4_5_0_1 saver. Sections are now named by each packet's Name property instead of a counter. Each
 * packet is written as common parameters, then VLan, then the description elements, which is the
 * order the 4_5_0_2 loader reads them in.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_0_2: InGooseSettingsSaveAlgorithm_4_5_0_1
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, InGooseSettings czgComponent)
        {
            foreach (InGoosePacketSettings inGoosePacketSettings in czgComponent.PacketSettings)
            {
                // The loader finds sections only as componentName_1, _2 and so on, up to the first
                // gap, so packet names must follow that pattern for the packets to be read back.
                string packetSectionName = inGoosePacketSettings.Name;
                IETALSectionWriter sectionWriter = componentWriter.DocumentWriter.WriteSection(packetSectionName);
                SaveInGoosePacketCommonSettings(sectionWriter, inGoosePacketSettings);
                SaveInGoosePacketVLanSettings(sectionWriter, inGoosePacketSettings);
                SaveInGoosePacketDataSettings(sectionWriter, inGoosePacketSettings);
                componentWriter.DocumentWriter.SetComponentType(packetSectionName, czgComponent.ComponentName);
            }
        }


        protected static void SaveInGoosePacketVLanSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            // Written as enabled, priority and ID at positions 0 to 2, the layout the loader reads
            // with defaults false, 4 and 0.
            componentWriter.WriteElement("VLan")
                .WriteParameter(0, inGoosePacketSettings.VLanEnabled)
                .WriteParameter(1, inGoosePacketSettings.VLanPriority)
                .WriteParameter(2, inGoosePacketSettings.VLanID);
        }

        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            int descriptionIndex = 1;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var dataDescriptionElementWriter = componentWriter.WriteElement(descriptionIndex.ToString());
                dataDescriptionElementWriter.WriteParameter(0, (int)dataEntry.DataType);
                switch (dataEntry.DataType)
                {
                    // int and bitstring entries need nothing beyond the type code.
                    case InGoosePacketDataEntryType.@int:
                    case InGoosePacketDataEntryType.bitstring:
                        break;
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.@float:
                    case InGoosePacketDataEntryType.sps:
                        // sps shares the bool layout: a 1-based block number with 0 for none, then
                        // the bit index. For example, Block1.Index 4 is written as 5 and read back
                        // as BlockList[4].
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2,
                                                                    dataEntry.DataType == InGoosePacketDataEntryType.@float
                                                                        ? dataEntry.GetVirtualAnalogInputIndex
                                                                        : dataEntry.BitIndex1);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        // Two block/bit pairs go at positions 1 to 4, with each block written
                        // 1-based and 0 for none.
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2, dataEntry.BitIndex1);
                        dataDescriptionElementWriter.WriteParameter(3, dataEntry.Block2 == null ? 0 : dataEntry.Block2.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(4, dataEntry.BitIndex2);
                        break;
                }
                descriptionIndex++;
            }
        }
    }
}
