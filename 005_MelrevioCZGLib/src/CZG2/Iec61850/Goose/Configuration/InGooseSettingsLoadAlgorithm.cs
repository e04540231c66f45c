/*
 * Reads the incoming GOOSE component from numbered sections componentName_1, componentName_2 and
 * so on, stopping at the first number that has no section. Each section becomes one
 * InGoosePacketSettings appended to PacketSettings, and its common parameters and data entries are
 * then read from that section. Data entries are located by 1-based bit numbers spread across the
 * VInput_GOOSE virtual input blocks, 16 bits per block. The two per-section steps are virtual so
 * version-specific subclasses can replace them.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration
{
    internal class InGooseSettingsLoadAlgorithm : CzgComponentLoadAlgorithm2<InGooseSettings>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, InGooseSettings component)
        {
            string currentComponentName_ = componentName + "_";
            // Numbering starts at 1 and must be contiguous: with sections _1, _2 and _4, only two
            // packets are loaded.
            int counter = 1;
            while (true)
            {
                string currentComponentName = currentComponentName_ + counter;
                if (!czgLoader.SectionExists(currentComponentName)) return;
                var settings = new InGoosePacketSettings(component, null);
                // The packet joins the list before any of its fields are read.
                component.PacketSettings.Add(settings);

                var sectionReader = czgLoader.Section(currentComponentName);
                LoadInGoosePacketCommonSettings(sectionReader, settings);
                LoadInGoosePacketDataSettings(sectionReader, settings);
                counter++;
            }
        }

        protected virtual void LoadInGoosePacketCommonSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            IETALElementReader elementReader = sectionReader.Element("Params");
            // Params holds the six common values by position, and each missing one falls back to
            // the default given here; GooseId has no explicit default.
            inGoosePacketSettings.MulticastMacAddress = elementReader.Parameter(0).AsString("01-0c-cd-01-00-00");
            inGoosePacketSettings.ApplicationId = elementReader.Parameter(1).AsInt(16383);
            inGoosePacketSettings.ControlBlockName = elementReader.Parameter(2).AsString("Goose_Out");
            inGoosePacketSettings.DataSetName = elementReader.Parameter(3).AsString("Goose_DataSet");
            inGoosePacketSettings.GooseId = elementReader.Parameter(4).AsString();
            inGoosePacketSettings.GooseConfigurationVersion = elementReader.Parameter(5).AsInt(0);
        }

        protected virtual void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            // Params position 6 holds the entry count. Data holds one enum name per entry, and a
            // name that fails to parse becomes none.
            int nObjects = sectionReader.Element("Params").Parameter(6).AsInt(0);
            int i = 0, j = 0;
            while (i < nObjects)
            {
                InGoosePacketDataEntryType dataEntryType;
                if (!Enum.TryParse(sectionReader.Element("Data").Parameter(i).AsString(), out dataEntryType))
                {
                    dataEntryType = InGoosePacketDataEntryType.none;
                }

                // Candidate blocks are the Module_VInput blocks named VInput_GOOSE in any letter
                // case, in BlockList order; bit numbers index across them.
                var bitArrayBlocks = inGoosePacketSettings.Owner.Owner.BlockList
                    .GetBlocksOfType(LzgBlockType2.Module_VInput).Where(block => block.LzgName.Equals("VInput_GOOSE", StringComparison.OrdinalIgnoreCase))
                    .ToList();
                // Index holds one bit number per entry but two consecutive numbers for bitstring2,
                // so j advances separately from i. Bit number 17 maps to block 1, bit 1, and 16
                // maps to block 0, bit 16.
                if (dataEntryType != InGoosePacketDataEntryType.bitstring2)
                {
                    int blockBit = sectionReader.Element("Index").ParameterAsInt(j);
                    inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                                                              {
                                                                  DataType = dataEntryType,
                                                                  Block1 = bitArrayBlocks[(blockBit - 1)/16],
                                                                  BitIndex1 = (blockBit - 1)%16 + 1
                                                              });
                    j++;
                }
                else
                {
                    int blockBit = sectionReader.Element("Index").ParameterAsInt(j++);
                    int block2Bit = sectionReader.Element("Index").ParameterAsInt(j);
                    inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                                                              {
                                                                  DataType = dataEntryType,
                                                                  Block1 = bitArrayBlocks[(blockBit - 1)/16],
                                                                  BitIndex1 = (blockBit - 1)%16 + 1,
                                                                  Block2 = bitArrayBlocks[(block2Bit - 1)/16],
                                                                  BitIndex2 = (block2Bit - 1)%16 + 1,
                                                              });
                    j++;
                }
                i++;
            }
        }
    }
}
