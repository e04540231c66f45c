/*
 * A virtual digital input block; CanBeAddedByUser defaults to true, and its list loader overwrites
 * it.
 */
using System;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgVirtualInputsBlock : LzgDigitalBlock<LzgVirtualInputsBlockList>
    {
        public bool CanBeAddedByUser = true;

        public LzgVirtualInputsBlock()
            : base(LzgBlockType2.Module_VInput)
        {
        }
    }
}
