/*
 * Reads a list of cabinet digital outputs from one section in two passes: CreateElements first
 * adds one empty output per stored element, then LoadElementData fills each output from positional
 * parameters 0 to 15. Parameters 9, 13 and 14 hold 1-based positions that are resolved against the
 * LZG cabinet element list and the configuration's block list, and a stored 0 means no link.
 * Because of those lookups, DefineComponentsRequiredForLoad requires the block list to have its
 * elements created before this list is loaded.
 */
using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    class CzgCabinetDigitalOutputListLoadAlgorithm_4_1_0_0 :
        CzgElementListComponentLoadAlgorithm2<CzgDigitalCabinetOutputList, CzgDigitalCabinetOutput>
    {
        /// <summary>
        /// Only the element count is used here, so every output starts empty and gets its data
        /// later in LoadElementData.
        /// </summary>
        protected override void CreateElements(IETALSectionReader componentReader,
            CzgDigitalCabinetOutputList component)
        {
            (componentReader.GetElementsCount())
                .Times(() => component.Add(new CzgDigitalCabinetOutput()));
        }

        protected override void LoadElementData(IETALElementReader elementReader,
            CzgDigitalCabinetOutput element)
        {
            // Parameter positions 0 to 15 match the write order in
            // CzgDigitalCabinetOutputListSaveAlgorithm_4_1_0_0, so moving a parameter means
            // changing both classes.
            element.Name_Param.Ru = elementReader.ParameterAsString(0);
            element.Name_Param.En = elementReader.ParameterAsString(1);
            element.BlockSlotConnectors.SlotName = elementReader.ParameterAsString(2);
            element.BlockSlotConnectors.InputConnectorNumber = elementReader.ParameterAsInt(3);
            element.BlockSlotConnectors.OutputConnectorNumber = elementReader.ParameterAsInt(4);
            element.ControlSlotConnectors.SlotName = elementReader.ParameterAsString(5);
            element.ControlSlotConnectors.InputConnectorNumber = elementReader.ParameterAsInt(6);
            element.ControlSlotConnectors.OutputConnectorNumber = elementReader.ParameterAsInt(7);

            //8 параметр равен "r"

            int switchNumber = elementReader.ParameterAsInt(9) - 1;
            CzgCabinetElement switchObj = null;
            // The stored switch number is 1-based: a stored 3 becomes index 2, and a stored 0
            // becomes -1, which skips the lookup and leaves Switch null.
            if (switchNumber >= 0)
            {
                // Owner.Owner reaches the configuration that holds the LZG configuration and its
                // cabinet elements.
                LzgCabinetElementList lzgCabinetElementsList = element.Owner.Owner.LZGConfig.CabinetElementList;

                // Only the upper bound is checked here, because negative values have already been
                // excluded by the enclosing condition.
                if (switchNumber >= lzgCabinetElementsList.Count)
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 9, 
                        Resources.CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_элемент_шкафа_в_Lzg_);
                LzgCabinetElement lzgCabinetElement = lzgCabinetElementsList[switchNumber];

                // The switch name in parameter 10 is read only when a switch is linked, so for an
                // unlinked output that parameter is ignored.
                switchObj = new CzgCabinetElement(lzgCabinetElement) { Name = elementReader.ParameterAsString(10) };
            }
            element.Switch = switchObj;

            element.Terminals.InputTerminalName = elementReader.ParameterAsString(11);
            element.Terminals.OutputTerminalName = elementReader.ParameterAsString(12);

            ICzgOutputBlockCircuit blockCircuit = null;
            // Block and circuit numbers are also 1-based, and a link is made only when both are
            // non-zero: for example, stored 2 and 1 select block index 1 and circuit index 0.
            int blockNumber = elementReader.ParameterAsInt(13) - 1;
            int chainNumber = elementReader.ParameterAsInt(14) - 1;
            if (blockNumber >= 0 && chainNumber >= 0)
            {
                // The cast requires the owning configuration to be a CzgConfig2, and any other
                // type throws InvalidCastException.
                CzgBlocksList2 blocksList = ((CzgConfig2)element.Owner.Owner).BlockList;
                if (blockNumber >= blocksList.Count)
                {
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 13, 
                        Resources.CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найден_указанный_блок_);
                }

                // Only these four block types are accepted; for any other block the chain yields
                // null, and loading fails with a parameter 13 error.
                CzgDigitalBlock block = blocksList[blockNumber] as CzgDigitalOutputsBlock ??
                                       blocksList[blockNumber] as CzgDigitalInputsOutputsBlock ??
                                       blocksList[blockNumber] as CzgSwitchgearControlBlock ??
                                       (CzgDigitalBlock)(blocksList[blockNumber] as CzgSupplyAndControlBlock);

                if (block == null)
                {
                    throw new CzgElementParameterLoadException(elementReader, 13, 
                        Resources.CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_Указанный_блок_не_является_блоком_реле_);
                }
                if (chainNumber >= block.OutputBufferCircuits.Count)
                {
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader, 14, 
                        Resources.CzgShkafDigitalOutputListLoadAlgorithm_4_1_0_0_LoadElementData_В_блоке_не_найдена_указанная_цепь_);
                }

                // If the selected circuit does not implement ICzgOutputBlockCircuit, the as-cast
                // gives null and the output ends up unlinked without an error.
                blockCircuit = block.OutputBufferCircuits[chainNumber] as ICzgOutputBlockCircuit;
            }
            element.BlockCircuit = blockCircuit;

            // A stored 1 maps to Off and a stored 2 maps to On; any other value, including 0,
            // keeps the Off default.
            CzgCabinetOutputConnectorState normalConnectorState = CzgCabinetOutputConnectorState.Off;
            switch (elementReader.ParameterAsInt(15))
            {
                case 1:
                    normalConnectorState = CzgCabinetOutputConnectorState.Off;
                    break;
                case 2:
                    normalConnectorState = CzgCabinetOutputConnectorState.On;
                    break;
            }
            element.NormalConnectorState = normalConnectorState;
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,
            IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);

            // LoadElementData indexes BlockList by position, so the block list must reach
            // ElementsCreated before this component loads.
            required.ComponentWithState(czgConfig.BlockList, CzgComponentLoadState.ElementsCreated);
        }
    }
}
