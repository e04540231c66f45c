/*
 * Writes an incoming GOOSE component as one section per packet, named after the component with a
 * 1-based suffix, which are the names the loader probes for. Each section gets a Params element
 * first and then the data description. After that, the section is tagged with the component name
 * as its type. Derived savers for later formats override the common, data and section steps.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsSaveAlgorithm: CzgComponentSaveAlgorithm<InGooseSettings>
    {
        protected override void SaveComponentData(IETALSectionWriter componentWriter, InGooseSettings czgComponent)
        {
            int currentPacketIndex = 1;
            string partOfSectionName = czgComponent.ComponentName + "_";
            foreach (InGoosePacketSettings inGoosePacketSettings in czgComponent.PacketSettings)
            {
                // The suffix starts at 1, so the first packet goes to name_1.
                string packetSectionName = partOfSectionName + currentPacketIndex;
                IETALSectionWriter commonSectionWriter = componentWriter.DocumentWriter.WriteSection(packetSectionName);
                SaveInGoosePacketCommonSettings(commonSectionWriter, inGoosePacketSettings);
                SaveInGoosePacketDataSettings(commonSectionWriter, inGoosePacketSettings);
                currentPacketIndex++;
                // Tagging happens after the section is written, once per packet.
                componentWriter.DocumentWriter.SetComponentType(packetSectionName, czgComponent.ComponentName);
            }
        }

        protected virtual void SaveInGoosePacketCommonSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            // Parameter 6 stores the number of data entries, which loaders read back to know how
            // many numbered elements to expect.
            componentWriter.WriteElement("Params")
                .WriteParameter(0, inGoosePacketSettings.MulticastMacAddress)
                .WriteParameter(1, inGoosePacketSettings.ApplicationId)
                .WriteParameter(2, inGoosePacketSettings.ControlBlockName)
                .WriteParameter(3, inGoosePacketSettings.DataSetName)
                .WriteParameter(4, inGoosePacketSettings.GooseId)
                .WriteParameter(5, inGoosePacketSettings.GooseConfigurationVersion)
                .WriteParameter(6, inGoosePacketSettings.DataEntries.Count);
        }

        protected virtual void SaveInGoosePacketDataSettings(IETALSectionWriter componentWriter, InGoosePacketSettings inGoosePacketSettings)
        {
            componentWriter.DocumentWriter.NewComponentPart(componentWriter.SectionName);
            componentWriter.DocumentWriter.SetElementKeyAlignment(componentWriter.SectionName, ETALParameterAlignment.Left);
            var dataComponentWriter = componentWriter.WriteElement("Data");
            var indexComponentWriter = componentWriter.WriteElement("Index");
            // Two counters are needed because a bitstring2 entry takes two Index positions but
            // only one Data position. For [bool, bitstring2, float], Data uses 0, 1 and 2, while
            // Index uses 0, then 1 and 2, then 3.
            int currentParamIndex = 0;
            int dataIndex = 0;
            foreach (var dataEntry in inGoosePacketSettings.DataEntries)
            {
                dataComponentWriter.WriteParameter(dataIndex, dataEntry.DataType.ToString());
                indexComponentWriter.WriteParameter(currentParamIndex, dataEntry.GetDataIndex1());
                currentParamIndex++;
                if (dataEntry.DataType == InGoosePacketDataEntryType.bitstring2)
                {
                    indexComponentWriter.WriteParameter(currentParamIndex, dataEntry.GetDataIndex2());
                    currentParamIndex++;
                }
                dataIndex++;
            }
        }
    }
}
