/*
 * Loads virtual input blocks with their names, circuit count and user-addable flag.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
	public class LzgVirtualInputsBlockList : LzgBlockListBase<LzgVirtualInputsBlock>
    {
	    public LzgVirtualInputsBlockList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_VInput)
	    {
	    }

	    protected override void LoadBlock(IETALElementReader elementReader, LzgVirtualInputsBlock block)
        {
            base.LoadBlock(elementReader, block);

            LoadBlockName(elementReader, block, 0, 7);

            // A missing circuit count gives 0.
            block.CircuitsCount = elementReader.Parameter(1).AsInt(0);
            // A missing flag gives true, which matches the field's default.
            block.CanBeAddedByUser = elementReader.Parameter(3).AsBool(true);
	    }
	}
}
