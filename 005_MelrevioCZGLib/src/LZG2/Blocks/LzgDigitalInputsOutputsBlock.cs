/*
 * A binary input/output block. Its bit count, input and output counts, masks, and
 * programmable-input support and type are all set by its list loader through internal setters.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgDigitalInputsOutputsBlock : LzgDigitalBlock<LzgDigitalInputsOutputsBlockList>
    {
        public bool ProgrammedInputSupport { get; internal set; }
        public int BitCount { get; internal set; }

        public int InputsCount { get; internal set; }
        public int OutputsCount { get; internal set; }

        public int InputBitsMask { get; internal set; }
        public int OutputBitsMask { get; internal set; }

        public ProgrammableDigitalInputType ProgrammableDigitalInputsType { get; internal set; }

        public LzgDigitalInputsOutputsBlock()
            : base(LzgBlockType2.Module_BinaryInOut)
        {
        }

        /// <summary>
        /// Compatible only with a block of the same type that is also of this class and has equal
        /// input and output counts; bit count and masks are not compared. The cast runs only after
        /// the base type check passes, so block is assigned before its counts are read.
        /// </summary>
        public override bool CompatibleWith(LzgBlock2 lzgBlock)
        {
            LzgDigitalInputsOutputsBlock block;
            return (base.CompatibleWith(lzgBlock) 
                && (block = lzgBlock as LzgDigitalInputsOutputsBlock) != null
                && block.InputsCount == InputsCount 
                && block.OutputsCount == OutputsCount);
        }
    }
}
