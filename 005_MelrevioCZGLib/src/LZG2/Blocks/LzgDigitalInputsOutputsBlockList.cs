/*
 * Loads binary input/output blocks: names from parameters 0 and 10, bit, input and output counts
 * from 1–3, and hexadecimal input and output masks from 4 and 5.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Blocks.SV;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
	public class LzgDigitalInputsOutputsBlockList : LzgBlockListBase<LzgDigitalInputsOutputsBlock>
    {
	    public LzgDigitalInputsOutputsBlockList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_BinaryInOut)
	    {
	    }

	    protected override void LoadBlock(IETALElementReader elementReader, LzgDigitalInputsOutputsBlock block)
        {
            base.LoadBlock(elementReader, block);

            LoadBlockName(elementReader, block, 0, 10);

            block.BitCount = elementReader.ParameterAsInt(1);

            block.InputsCount = elementReader.ParameterAsInt(2);
            block.OutputsCount = elementReader.ParameterAsInt(3);

            // A missing mask defaults to "0x0". Convert.ToInt32 with base 16 accepts the 0x
            // prefix, so "0x0F" gives 15, while text that is not hexadecimal throws
            // FormatException.
            string digitalInputBits = elementReader.ParameterAsString(4, "0x" + 0.ToString("X"));
            block.InputBitsMask = Convert.ToInt32(digitalInputBits, 16);
            string digitalBits = elementReader.ParameterAsString(5, "0x" + 0.ToString("X"));

            block.OutputBitsMask = Convert.ToInt32(digitalBits, 16);

            // Parameter 14 shifts the position read next: a value of 2 gives index 18.
            int paramIndex = elementReader.ParameterAsInt(14);
            block.ProgrammedInputSupport = elementReader.ParameterAsBool(15 + paramIndex + 1, false);

            // The input type is read from the same index as the support flag.
            int inputsType = elementReader.ParameterAsInt(15 + paramIndex + 1, 0);
            block.ProgrammableDigitalInputsType = (ProgrammableDigitalInputType) inputsType;
	    }
	}
}
