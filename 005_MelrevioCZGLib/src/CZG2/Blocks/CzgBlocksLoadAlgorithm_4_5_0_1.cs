/*
 * Extends block loading so that each virtual analog input block rebuilds its input list from the
 * section named after the block. Each element of that section becomes one input.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksLoadAlgorithm_4_5_0_1 : CzgBlocksLoadAlgorithm_4_4_0_0
    {
        protected override void LoadBlockData(IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);
            CzgVirtualAnalogInputBlock vaBlock = block as CzgVirtualAnalogInputBlock;
            if (vaBlock != null)
            {
                LoadVirtualAnalogInputBlockInputs(elementReader.DocumentReader.Section(block.Name), vaBlock);
            }
        }

        protected virtual void LoadVirtualAnalogInputBlockInputs(IETALSectionReader componentReader, CzgVirtualAnalogInputBlock block)
        {
            // Clearing first makes the list match the file, so inputs created earlier are dropped
            // instead of duplicated.
            block.Inputs.Clear();
            // Element keys start at 1 and are bounded by the section's element count; one new
            // input is created per element, in key order.
            foreach (int keyIndex in 1.UpTo(componentReader.GetElementsCount()))
            {
                IETALElementReader elementReader = componentReader.Element(keyIndex);
                CzgVirtualAnalogInput input = new CzgVirtualAnalogInput(block);
                input.Name_Param.Ru = elementReader.ParameterAsString(0);
                input.Name_Param.En = elementReader.ParameterAsString(1);
                // Parameters 3 and 5 are not read, and the input type is cast from its stored
                // integer without a range check.
                input.InputType = (ChainInputType)elementReader.ParameterAsInt(2);
                input.Max = elementReader.ParameterAsDouble(4);
                input.CoeffSi = elementReader.ParameterAsDouble(6);
                block.Inputs.Add(input);
            }
        }
    }
}
