/*
 * Reads incoming GOOSE packet settings from sections named after the component with a 1-based
 * suffix. It builds one InGoosePacketSettings per section and fills it in three passes: common
 * parameters, VLAN tagging, then data entries. Each packet is added to the component before its
 * settings are read. The data pass first runs the inherited loader and then inserts the sps
 * entries it handles. Later loaders in this family override the same hooks and index DataEntries
 * by element position, so they rely on the entry order built here.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    internal class InGooseSettingsLoadAlgorithm_4_5_0_2: InGooseSettingsLoadAlgorithm_4_5_0_1
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, InGooseSettings component)
        {
            // Sections are probed as name_1, name_2 and so on, and the loop stops at the first
            // missing number, so a gap ends loading even if later sections exist.
            string partOfSectionName = componentName + "_";
            int currentSectionIndex = 1;
            while (true)
            {
                string sectionName = partOfSectionName + currentSectionIndex;
                if (!czgLoader.SectionExists(sectionName)) return;
                var inGoosePacketSettings = new InGoosePacketSettings(component, (CzgConfig2) component.CzgConfig);
                component.PacketSettings.Add(inGoosePacketSettings);
                var sectionReader = czgLoader.Section(sectionName);
                LoadInGoosePacketCommonSettings(sectionReader, inGoosePacketSettings);
                LoadInGoosePacketVLANSettings(sectionReader, inGoosePacketSettings);
                LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
                currentSectionIndex++;
            }
        }

        protected static void LoadInGoosePacketVLANSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            var vLanElementReader = sectionReader.Element("VLan");
            // Missing parameters fall back to defaults: VLAN off, priority 4 and ID 0.
            inGoosePacketSettings.VLanEnabled = vLanElementReader.Parameter(0).AsBool(false);
            inGoosePacketSettings.VLanPriority = vLanElementReader.Parameter(1).AsInt(4);
            inGoosePacketSettings.VLanID = vLanElementReader.Parameter(2).AsInt(0);
        }

        protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            base.LoadInGoosePacketDataSettings(sectionReader, inGoosePacketSettings);
            // Parameter 6 of Params holds the number of data elements, which the saver writes as
            // DataEntries.Count; the elements themselves are keyed 1 to that count.
            int dataSetItemsCount = sectionReader.Element("Params").Parameter(6).AsInt(0);
            for (int i = 0; i < dataSetItemsCount; i++)
            {
                var dataDescriptionElement = sectionReader.Element(i + 1);
                var dataType = (InGoosePacketDataEntryType) dataDescriptionElement.ParameterAsInt(0);
                switch (dataType)
                {
                    case InGoosePacketDataEntryType.sps:
                        // Inserting at i rather than appending puts the sps entry at the same
                        // position as its element, the position derived loaders use for
                        // DataEntries[i]. The stored block number is 1-based with 0 for none: 3
                        // selects BlockList[2], and 0 gives a null Block1.
                        inGoosePacketSettings.DataEntries.Insert(i,
                                                                 new InGoosePacketDataEntry(inGoosePacketSettings)
                                                                     {
                                                                         DataType = dataType,
                                                                         Block1 = dataDescriptionElement.ParameterAsInt(1) - 1 < 0
                                                                                      ? null
                                                                                      : inGoosePacketSettings.Owner.Owner.BlockList[dataDescriptionElement.ParameterAsInt(1) - 1],
                                                                         BitIndex1 = dataDescriptionElement.ParameterAsInt(2)
                                                                     });
                        break;
                }
            }
        }
    }
}
