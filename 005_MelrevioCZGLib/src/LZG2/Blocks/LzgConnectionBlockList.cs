/*
 * Loads connecting-module blocks, reading names from parameters 0 and 7 and a 1-based slot number
 * from parameter 1.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgConnectionBlockList : LzgBlockListBase<LzgConnectionBlock>
    {
        public LzgConnectionBlockList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_Connecting)
        {
        }

        protected override void LoadBlock(IETALElementReader elementReader, LzgConnectionBlock block)
        {
            base.LoadBlock(elementReader, block);

            LoadBlockName(elementReader, block, 0, 7);

            // A missing slot parameter defaults to 0, which gives index -1; slot 2 maps to
            // ConnectionBlockSlots[1].
            int slotIndex = elementReader.Parameter(1).AsInt(0) - 1;
            // Negative indexes and numbers past the slot count both give a null Slot, so a match
            // needs the slots to be loaded first.
            block.Slot = (slotIndex < 0) || (slotIndex >= Owner.ConnectionBlockSlots.Count) ? null : Owner.ConnectionBlockSlots[slotIndex];
        }
    }
}
