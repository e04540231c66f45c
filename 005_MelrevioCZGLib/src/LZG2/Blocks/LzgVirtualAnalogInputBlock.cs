/*
 * A virtual analog input block. The protected constructor lets subclasses choose another block
 * type, while the public one uses the virtual analog input type.
 */
using System;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgVirtualAnalogInputBlock : LzgBlock2
    {
        protected LzgVirtualAnalogInputBlock(LzgBlockType2 blockType) : base(blockType)
        {
        }

        public LzgVirtualAnalogInputBlock()
            : this(LzgBlockType2.Module_VAnalogInput)
        {
        }
    }
}
