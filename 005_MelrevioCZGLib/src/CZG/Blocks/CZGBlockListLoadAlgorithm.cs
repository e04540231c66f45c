/*
 * Loads the block list from an ETAL component in two passes driven by the base load algorithm.
 * CreateElements builds every block from the parameters its constructor needs. LoadElementData
 * then fills the remaining settings and, for digital blocks, reads circuit names from a separate
 * component named after the block. Parameter numbers here must match CZGBlockListSaveAlgorithm.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG.Blocks
{
    class CZGBlockListLoadAlgorithm : CzgElementListComponentLoadAlgorithm<CZGBlockList, CZGBlock>
    {
        protected override void CreateElements(IETALReader czgLoader, string componentName, CZGBlockList component)
        {
            CZGBlockList czgBlockList = component;
            // Existing blocks are discarded, so a load replaces the list rather than merging into
            // it.
            czgBlockList.Clear();

            LZGBlockList lzgBlockList = czgBlockList.Owner.LZGConfig.BlockList;

            int n = czgLoader.GetElementsCount(componentName);
            for (int i = 0; i < n; i++)
            {
                // Element keys are 1-based: loop element i is read under key i + 1.
                int key = i + 1;

                string name = czgLoader.ReadElementParameterAsString(componentName, key, 0, "");
                // Parameter 1 is a 1-based LZG block number. A missing value defaults to -1 and
                // becomes -2, so it fails the range check below, just like 0 or any number above
                // the LZG list count. Example: a stored 3 selects lzgBlockList[2].
                int blockLzg = czgLoader.ReadElementParameterAsInt(componentName, key, 1, -1) - 1;;
                if (blockLzg < 0 || blockLzg >= lzgBlockList.Count)
                    throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, key.ToString(ETALFormatInfo.NumberFormat), 1, string.Empty);
                LZGBlock owningBlockLzg = lzgBlockList[blockLzg];
                int addressGTEI = czgLoader.ReadElementParameterAsInt(componentName, key, 2, 0);

                CZGBlock block = new CZGBlock(czgBlockList, owningBlockLzg, name, addressGTEI);
                // ReceptBlockNumber is read in this creation pass. Parameters 3 to 6 and 8 wait
                // for LoadElementData.
                block.ReceptBlockNumber = czgLoader.ReadElementParameterAsInt(componentName, key, 7, 0);

                czgBlockList.Add(block);
            }
        }

        protected override void LoadElementData(IETALReader czgLoader, string componentName, string elementKey, CZGBlock element)
        {
            if (element == null) throw new ArgumentNullException("element");

            CZGBlock block = element;
            block.Cassette = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 3, 0);

            string x = czgLoader.ReadElementParameterAsString(componentName, elementKey, 4, "0x00000000");
            // Convert.ToUInt32 with base 16 accepts the 0x prefix the saver writes, so
            // "0x0000000F" gives 15.
            block.OutputFixMask = Convert.ToUInt32(x, 16);
            x = czgLoader.ReadElementParameterAsString(componentName, elementKey, 5, "0x00000000");
            block.OutputEnableMask = Convert.ToUInt32(x, 16);
            x = czgLoader.ReadElementParameterAsString(componentName, elementKey, 6, "0x00000000");
            block.RelayMask = Convert.ToUInt32(x, 16);

            block.PositionInCassette = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 8, 0);

            if (block.IsDigitalBlock)
            {
                // Circuit names come from a component named after the block, keyed by circuit
                // index + 1, so the block name must already be set.
                foreach (CZGBlockCircuit circuit in block.Circuits)
                {
                    int key = block.Circuits.IndexOf(circuit) + 1;
                    LoadDigitalBlockCircuit(czgLoader, block.Name, key, circuit);
                }
            }
            block.CorrentCircuitsNames();
        }

        protected virtual void LoadDigitalBlockCircuit(IETALReader czgLoader, string componentName, int circuitKey, CZGBlockCircuit circuit)
        {
            circuit.Name = czgLoader.ReadElementParameterAsString(componentName, circuitKey, 0, string.Empty);
        }
    }
}
