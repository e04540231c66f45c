/*
 * Loads the incoming GOOSE component in the layout where each data entry is its own element,
 * numbered from 1 within the packet section. Packet sections and common parameters are read the
 * same way as in the base class. An entry's element stores its type as an integer, its block
 * references as 1-based positions in BlockList, and its bit or analog input numbers. Because
 * entries point straight into BlockList, BlockList has to be loaded before this component, which
 * DefineComponentsRequiredForLoad declares.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration
{
    internal class InGooseSettingsLoadAlgorithm_4_5_0_1 : InGooseSettingsLoadAlgorithm
    {
        #region Overrides 

        /// <summary>
        /// Walks componentName_1, componentName_2 and onward until a section is missing, adding
        /// each packet to the list before filling it.
        /// </summary>
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, InGooseSettings component)
        {
            string currentComponentName_ = componentName + "_";
            int counter = 1;
            while (true)
            {
                string currentComponentName = currentComponentName_ + counter;
                if (!czgLoader.SectionExists(currentComponentName)) return;
                var settings = new InGoosePacketSettings(component, null);
                component.PacketSettings.Add(settings);

                var sectionReader = czgLoader.Section(currentComponentName);
                LoadInGoosePacketCommonSettings(sectionReader, settings);
                LoadInGoosePacketDataSettings(sectionReader, settings);
                counter++;
            }
        }

        protected override void LoadInGoosePacketDataSettings(IETALSectionReader sectionReader, InGoosePacketSettings inGoosePacketSettings)
        {
            // Params position 6 still holds the entry count, and entry i is read from element i +
            // 1.
            int nObjects = sectionReader.Element("Params").Parameter(6).AsInt(0);
            int i = 0;
            
            while (i < nObjects)
            {
                IETALElementReader sectionElement = sectionReader.Element(i + 1);
                
                // Element parameter 1 is a 1-based BlockList position, and 0 or below means no
                // block; 5 refers to BlockList[4].
                CzgBlock2 block = sectionElement.ParameterAsInt(1) - 1 < 0 ? (CzgBlock2)null
                    : inGoosePacketSettings.Owner.Owner.BlockList[sectionElement.ParameterAsInt(1) - 1];

                InGoosePacketDataEntryType dataEntryType = (InGoosePacketDataEntryType)sectionElement.ParameterAsInt(0);

                // int and bitstring entries are loaded as none, so they keep no block or bit.
                if (dataEntryType == InGoosePacketDataEntryType.@int || dataEntryType == InGoosePacketDataEntryType.bitstring)
                    dataEntryType = InGoosePacketDataEntryType.none;

                switch (dataEntryType)
                {
                    // none, quality and timestamp entries carry only their type.
                    case InGoosePacketDataEntryType.none:
                    case InGoosePacketDataEntryType.@int:
                    case InGoosePacketDataEntryType.bitstring:
                    case InGoosePacketDataEntryType.quality:
                    case InGoosePacketDataEntryType.timestamp:
                        inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                                                                  {
                                                                      DataType = dataEntryType
                                                                  });
                        break;
                    // A bool entry takes parameter 2 as its bit index, unchanged.
                    case InGoosePacketDataEntryType.@bool:
                        inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                                                                  {
                                                                      DataType = dataEntryType,
                                                                      Block1 = block,
                                                                      BitIndex1 = sectionElement.ParameterAsInt(2)
                                                                  });
                        break;
                    case InGoosePacketDataEntryType.@float:
                        var virtualAnalogInputBlock = block as CzgVirtualAnalogInputBlock;
                        // Parameter 2 is a 1-based analog input number, so 3 selects Inputs[2].
                        // VirtualAnalogInput stays null when the block is not a virtual analog
                        // input block, or when the number is 0 or past Inputs.Count.
                        int index = (sectionElement.ParameterAsInt(2) - 1);
                        inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                        {
                            DataType = dataEntryType,
                            Block1 = block,
                            VirtualAnalogInput = virtualAnalogInputBlock == null || virtualAnalogInputBlock.Inputs.Count <= index || index < 0
                                ? (CzgVirtualAnalogInput)null
                                : virtualAnalogInputBlock.Inputs[index]
                        });
                        break;
                    // Two-bit entries take a second block from parameter 3 under the same 1-based
                    // rule, and the second bit from parameter 4.
                    case InGoosePacketDataEntryType.bitstring2:
                    case InGoosePacketDataEntryType.dps:
                        inGoosePacketSettings.DataEntries.Add(new InGoosePacketDataEntry(inGoosePacketSettings)
                                                                  {
                                                                      DataType = dataEntryType,
                                                                      Block1 = block,
                                                                      BitIndex1 = sectionElement.ParameterAsInt(2),
                                                                      Block2 = sectionElement.ParameterAsInt(3) - 1 < 0 ? (CzgBlock2)null
                                                                          : inGoosePacketSettings.Owner.Owner.BlockList[sectionElement.ParameterAsInt(3) - 1],
                                                                      BitIndex2 = sectionElement.ParameterAsInt(4),
                                                                  });
                        break;
                }
                i++;
            }
        }

        /// <summary>
        /// Adds the requirement that BlockList is loaded, because the block references read above
        /// index into it.
        /// </summary>
        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.Loaded);
        }

        #endregion
    }
}
