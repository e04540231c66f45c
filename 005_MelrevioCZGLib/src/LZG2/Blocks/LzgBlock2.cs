/*
 * Abstract base for configuration blocks. Each block gets a fixed block type at construction and
 * finds its type description and error codes through its owner chain, up to the LzgConfig2 that
 * holds the description list. The classification properties are computed on each read from
 * BlockType or Name; none of them is stored. Subclasses pass their type through the protected
 * constructors. CompatibleWith compares types, and subclasses can add stricter checks.
 */
using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public abstract class LzgBlock2 : LzgElement
    {
        /// <summary>
        /// Assigned only in the constructor, and every computed property below depends on it.
        /// </summary>
        public LzgBlockType2 BlockType { get; private set; }

        public LzgBlockTypeDescription BlockTypeDescription
        {
            get
            {
                // Needs Owner and Owner.Owner to be set, and the grandparent to be an LzgConfig2;
                // otherwise a null dereference or an invalid cast throws.
                LzgConfig2 config = (LzgConfig2)Owner.Owner;
                return config.BlockTypeDescriptionList[BlockType];
            }
        }

        public string ErrorCodesSectionName { get; set; }

        public List<LzgBlockErrorCode> ErrorCodes
        {
            get
            {
                // A null or empty section name selects the type's general ErrorCodes. Any other
                // name is looked up in SpecificErrorCodes, and a name that was never registered
                // throws KeyNotFoundException.
                bool specific = String.IsNullOrEmpty(ErrorCodesSectionName);
                return specific ? BlockTypeDescription.ErrorCodes : BlockTypeDescription.SpecificErrorCodes[ErrorCodesSectionName];
            }
        }

        public bool IsPhysical
        {
            get { return !IsVirtual; }
        }   

        public bool IsVirtual
        {
            get
            {
                // Only these three module types count as virtual; every other type is physical.
                return BlockType.In(LzgBlockType2.Module_VOutput, LzgBlockType2.Module_VInput, LzgBlockType2.Module_VAnalogInput);
            }
        }

        public bool IsUpaskBlock
        {
            get
            {
                return BlockType.In(LzgBlockType2.Module_DigitalProcessUnit, LzgBlockType2.Module_Transceiver, LzgBlockType2.Module_DigitalInterfaceUnit);
            }
        }

        public bool IsL288xBlock
        {
            get
            {
                // Matches the whole name in either the Cyrillic or the Latin spelling followed by
                // exactly one digit: L2883 matches, while L2883A and L28810 do not.
                return new Regex("^Л288[0-9]$").IsMatch(Name) || new Regex("^L288[0-9]$").IsMatch(Name);
            }
        }
        
        public int Id { get; set; }
        public int AddedBlockCount = 1;

        protected LzgBlock2(LzgComponent2 owner, LzgBlockType2 blockType) : base(owner)
        {
            BlockType = blockType;
        }

        protected LzgBlock2(LzgBlockType2 blockType) : this(null, blockType)
        {
        }

        public virtual bool CompatibleWith(LzgBlock2 lzgBlock)
        {
            // Compares block types only; subclasses override this to compare their own fields too.
            return lzgBlock.BlockType == BlockType;
        }
    }
}
