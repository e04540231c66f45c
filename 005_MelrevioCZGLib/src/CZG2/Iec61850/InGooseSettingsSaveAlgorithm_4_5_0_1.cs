/*
 * Replaces the Data and Index layout of the base saver with one description element per data
 * entry, keyed 1, 2 and so on in entry order, under a component part named DataEntryDescription.
 * Each element starts with the numeric entry type at position 0, which loaders cast back to the
 * enum. Block and bit references follow, in a layout that depends on the type. Sections are still
 * named by a 1-based packet counter.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm_4_5_0_1: InGooseSettingsSaveAlgorithm
    {
        /// <summary>
        /// Uses the same per-packet order as the base saver: common settings, then data, then the
        /// type tag.
        /// </summary>
        protected override void SaveComponentData(IETALSectionWriter componentWriter, InGooseSettings czgComponent)
        {
            int currentPacketIndex = 1;
            string partOfSectionName = czgComponent.ComponentName + "_";
            foreach (InGoosePacketSettings inGoosePacketSettings in czgComponent.PacketSettings)
            {
                string packetSectionName = partOfSectionName + currentPacketIndex;
                IETALSectionWriter sectionWriter = componentWriter.DocumentWriter.WriteSection(packetSectionName);
                SaveInGoosePacketCommonSettings(sectionWriter, inGoosePacketSettings);
                SaveInGoosePacketDataSettings(sectionWriter, inGoosePacketSettings);
                currentPacketIndex++;
                componentWriter.DocumentWriter.SetComponentType(packetSectionName, czgComponent.ComponentName);
            }
        }

        protected override void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName, "DataEntryDescription");
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            int descriptionIndex = 1;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                var dataDescriptionElementWriter = componentWriter.WriteElement(descriptionIndex.ToString());
                // Storing the enum as an int makes the element's first value the type code that
                // loaders switch on.
                dataDescriptionElementWriter.WriteParameter(0, (int)dataEntry.DataType);
                // Types without a case here, sps among them, get only the type code.
                switch (dataEntry.DataType)
                {
                    case InGoosePacketDataEntryType.@bool:
                    case InGoosePacketDataEntryType.@float:
                        // Block references are written 1-based with 0 for no block, so the loader
                        // can map 0 back to null by subtracting one. For float, the second value
                        // is the virtual analog input index instead of a bit index.
                        dataDescriptionElementWriter.WriteParameter(1, dataEntry.Block1 == null ? 0 : dataEntry.Block1.Index + 1);
                        dataDescriptionElementWriter.WriteParameter(2,
                                                                    dataEntry.DataType == InGoosePacketDataEntryType.@float
                                                                        ? dataEntry.GetVirtualAnalogInputIndex
                                                                        : dataEntry.BitIndex1);
                        break;
                    case InGoosePacketDataEntryType.bitstring2:
                        // bitstring2 carries two block/bit pairs, at positions 1-2 and 3-4.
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
