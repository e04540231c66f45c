/*
 * Loads the virtual output module blocks of an LZG configuration. After the base block load it
 * takes the name and reads the circuit count from parameter 1.
 */
using System;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgOutputVirtualBlocksList : LzgBlockListBase<LzgOutputVirtualBlock>
    {
        public LzgOutputVirtualBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_VOutput)
        {
        }

        protected override void LoadBlock(ETAL.IETALElementReader elementReader, LzgOutputVirtualBlock block)
        {
            base.LoadBlock(elementReader, block);
            LoadBlockName(elementReader, block, 0, 7);
            // A missing or unreadable parameter gives 0 circuits.
            block.CircuitsCount = elementReader.Parameter(1).AsInt(0);
        }
    }

    [Serializable]
    public class LzgOutputVirtualBlock : LzgDigitalBlock<LzgOutputVirtualBlocksList>
    {
        public LzgOutputVirtualBlock()
            : base(LzgBlockType2.Module_VOutput)
        {
        }
    }
}
