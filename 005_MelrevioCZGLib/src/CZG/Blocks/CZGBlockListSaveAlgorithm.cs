/*
 * Writes each block of the block list as one ETAL element with parameters 0 to 8, in the layout
 * CZGBlockListLoadAlgorithm reads back. A digital block also gets its own component, named after
 * the block and typed "BlockBits". That component holds one element per circuit carrying the
 * circuit name.
 */
using System;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG.Blocks
{
    class CZGBlockListSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CZGBlockList, CZGBlock>
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CZGBlock element)
        {
            CZGBlock block = element;
            IETALWriter saver = elementWriter.DocumentWriter;
            string sectionName = elementWriter.SectionName;
            string elementKey = elementWriter.ElementKey;

            saver.WriteElementParameter(sectionName, elementKey, 0, block.Name);
            // The LZG block is stored as a 1-based number; the loader subtracts 1 and rejects any
            // value outside the LZG list.
            saver.WriteElementParameter(sectionName, elementKey, 1, block.LZGBlock.Index + 1);
            saver.WriteElementParameter(sectionName, elementKey, 2, block.Address);
            saver.WriteElementParameter(sectionName, elementKey, 3, block.Cassette);
            // Masks are written as eight uppercase hex digits with a 0x prefix, e.g. 5 becomes
            // "0x00000005", which the loader parses back with base 16.
            saver.WriteElementParameter(sectionName, elementKey, 4, string.Format(ETALFormatInfo.NumberFormat, "0x{0:X8}", block.OutputFixMask));
            saver.WriteElementParameter(sectionName, elementKey, 5, string.Format(ETALFormatInfo.NumberFormat, "0x{0:X8}", block.OutputEnableMask));
            saver.WriteElementParameter(sectionName, elementKey, 6, string.Format(ETALFormatInfo.NumberFormat, "0x{0:X8}", block.RelayMask));
            saver.WriteElementParameter(sectionName, elementKey, 7, block.ReceptBlockNumber);
            saver.WriteElementParameter(sectionName, elementKey, 8, block.PositionInCassette);

            if (block.IsDigitalBlock)
            {
                // The block name doubles as the component name that the loader looks up for
                // circuit names.
                saver.SetComponentType(block.Name, "BlockBits");
                SaveDigitalBlockCircuits(saver, block.Name, block);
            }
        }

        protected virtual void SaveDigitalBlockCircuits(IETALWriter etalSaver, string componentName, CZGBlock block)
        {
            etalSaver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
            foreach (CZGBlockCircuit circuit in block.Circuits)
                SaveDigitalBlockCircuit(etalSaver, componentName, circuit.Index + 1, circuit);
        }

        protected virtual void SaveDigitalBlockCircuit(IETALWriter saver, string componentName, int circuitKey, CZGBlockCircuit circuit)
        {
            saver.WriteElementParameter(componentName, circuitKey, 0, circuit.Name);
        }

        protected override void AlignParameters(IETALWriter saver, string componentName)
        {
            base.AlignParameters(saver, componentName);
            // Parameter 0 holds the block name and is left-aligned on top of the base alignment.
            saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
        }
    }
}
