/*
 * Loads virtual analog input blocks, reading only their names.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgVirtualAnalogInputBlocksList : LzgBlockListBase<LzgVirtualAnalogInputBlock>
    {
	    public LzgVirtualAnalogInputBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_VAnalogInput)
	    {
	    }

	    protected override void LoadBlock(IETALElementReader elementReader, LzgVirtualAnalogInputBlock block)
        {
            // Skips base.LoadBlock, so the names come only from parameters 0 and 7.
            LoadBlockName(elementReader, block, 0, 7);
        }
	}
}
