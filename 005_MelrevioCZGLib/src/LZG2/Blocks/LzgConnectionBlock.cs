/*
 * A connecting-module block that records which connection slot it occupies; its list loader sets
 * Slot, which may stay null.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgConnectionBlock : LzgBlock2
    {
        public LzgConnectionBlockSlot Slot { get; internal set; }

        public LzgConnectionBlock()
            : base(LzgBlockType2.Module_Connecting)
        {
        }
    }
}
