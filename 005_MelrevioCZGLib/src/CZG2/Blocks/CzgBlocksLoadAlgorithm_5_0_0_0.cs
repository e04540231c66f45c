using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration.Input;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_5_0_0_0 : CzgBlocksLoadAlgorithm_4_5_0_9
    {
        protected override void CreateElements(IETALSectionReader componentReader, CzgBlocksList2 component)
        {
            var blockList = component;
            var czgConfig = blockList.Owner;
            var lzgConfig = czgConfig.LZGConfig;
            int elementsCount = componentReader.GetElementsCount();
            for (int i = 0; i < elementsCount; i++)
            {
                IETALElementReader elementReader = componentReader.Element(i + 1);
                // Parameters 2 and 3 select the LZG block by type and id. Parameter 0 is the
                // block's saved name, which also names its section.
                LzgBlockType2 blockType = (LzgBlockType2) elementReader.ParameterAsInt(2);
                // если в конфиге отображения много LZGBlock'ов с одним названием, то учитываем то, что будет указанно в списке блоков
                // по идентификатору LZGBlock'a
                var blocks = lzgConfig.GetBlocksOfType(blockType).ToList();
                int lzgBlockKey = elementReader.Parameter(3).AsInt();
                // находим лзг-блок в списке по id, зашитому в czg c состоянием
                LzgBlock2 lzgBlock = blocks.FirstOrDefault(block => block.Id == lzgBlockKey);
                // An unmatched type and id stops the whole load with an exception carrying the
                // saved name, type and id.
                if(lzgBlock == null)
                {
                    var czgBlockSaveName = elementReader.Parameter(0).AsString();
                    throw new CzgElementParameterOutOfRangeLoadExcepton(string.Format(Properties.Resources.CzgBlocksLoadAlgorithm_4_1_0_0_CreateElements_LZG_блок_не_найден_, czgBlockSaveName, blockType, lzgBlockKey));
                }

                if (lzgBlock.Name == "VInput")
                {
                    // For VInput the input count is the number of elements in the section named by
                    // parameter 0, so a section with 6 elements yields a block created with 6
                    // inputs.
                    var section = elementReader.DocumentReader.Section(elementReader.Parameter(0).AsString());
                    int inputsCount = section.GetElementsCount();
                    blockList.Add(blockList.CreateBlock(lzgBlock, false, inputsCount));
                }
                else
                    blockList.Add(blockList.CreateBlock(lzgBlock));
            }
        }

        /// <summary>
        /// Загрузка полей активированности входа и инверсии.
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="block"></param>
        /// <param name="circuit"></param>
        protected override void LoadVirtualInputBlockCircuit(IETALElementReader elementReader, CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            base.LoadVirtualInputBlockCircuit(elementReader, block, circuit);

            // Only the VInput block records the impulse flag from parameter 2 and the raw link
            // values; other virtual-input blocks keep just the inherited fields.
            if (block.LzgName == "VInput")
            {
                circuit.Impulse = elementReader.ParameterAsBool(2);

                circuit.LoadedParamsList.Clear();
                // Each pass appends a slot and fills it, so the list ends as exactly four values
                // from parameters 9, 10, 11 and 12, in that order.
                for (int i = 0; i < 4; i++)
                {
                    circuit.LoadedParamsList.Add(0);
                    circuit.LoadedParamsList[i] = elementReader.ParameterAsInt(i + 9);
                }
            }
        }

        internal static void LinkVirtualInputs(CzgConfig2 czgConfig)
        {
            if(czgConfig.BlockList == null || czgConfig.BlockList.VInputBlock == null)
                return;

            bool needSaveAfterLoad = false;

            try
            {
                // This iterates a copy of the circuit list. Each circuit must hold the four
                // stashed values, since indexes 0 to 3 are read without bounds checks.
                foreach (CzgReceptBlockCircuit2 inputCircuit in czgConfig.BlockList.VInputBlock.Circuits.ToList())
                {
                    var sourceType = (SignalSourceType) inputCircuit.LoadedParamsList[0];
                    // Because && binds before ||, this reads as (L1 >= 1 and (L2 >= 1 or L0 not 1
                    // or 3)) or L0 == 0. So L = [2, 4, 0, x] binds, L = [1, 4, 0, x] does not, and
                    // L0 = 0 binds whatever the rest holds.
                    bool bind = inputCircuit.LoadedParamsList[1] >= 1 && (inputCircuit.LoadedParamsList[2] >= 1 ||
                                                                          inputCircuit.LoadedParamsList[0].NotIn(
                                                                              new[] {1, 3})) ||
                                inputCircuit.LoadedParamsList[0] == 0;
                    if (bind)
                    {
                        switch (sourceType)
                        {
                            case SignalSourceType.Goose:
                                // Stored indexes are 1-based: L1 = 2 and L2 = 5 pick packet 1 and
                                // data entry 4, and L3 becomes the source parameter.
                                inputCircuit.Source = czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[inputCircuit.LoadedParamsList[1] - 1].DataEntries[inputCircuit.LoadedParamsList[2] - 1];
                                inputCircuit.SourceParam = inputCircuit.LoadedParamsList[3];
                                break;
                            case SignalSourceType.Switch:
                                // Switch sources index SwitchControls by L1 - 1 and use L2, not
                                // L3, as the source parameter.
                                inputCircuit.Source = czgConfig.SwitchControls[inputCircuit.LoadedParamsList[1] - 1];
                                inputCircuit.SourceParam = inputCircuit.LoadedParamsList[2];
                                break;
                            case SignalSourceType.QualityGoose:
                                inputCircuit.Source = new InQualityGoosePacketDataEntry(czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[inputCircuit.LoadedParamsList[1] - 1].DataEntries[inputCircuit.LoadedParamsList[2] - 1]);
                                inputCircuit.SourceParam = inputCircuit.LoadedParamsList[3];
                                break;
                            case SignalSourceType.ValidityGoose:
                                // Validity needs only the packet, so the source wraps packet L1 -
                                // 1 and the parameter is fixed at 0.
                                inputCircuit.Source = new InValidityGoosePacketSettings(czgConfig.Iec61850Settings.InGooseSettings.PacketSettings[inputCircuit.LoadedParamsList[1] - 1]);
                                inputCircuit.SourceParam = 0;
                                break;
                            default:
                                inputCircuit.Source = null;
                                break;
                        }

                        // Bound circuits lose their stashed values; circuits that did not bind
                        // keep them.
                        inputCircuit.LoadedParamsList.Clear();
                    }
                    else
                        if(!needSaveAfterLoad) needSaveAfterLoad = true;

                }

            }
            catch(Exception)
            {
                throw;
            }
        }
    }
}
