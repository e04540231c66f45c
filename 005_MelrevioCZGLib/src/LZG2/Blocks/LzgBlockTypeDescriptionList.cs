/*
 * Looks up block type descriptions by block type; the list is stored in order, so type value n
 * sits at position n-1.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;


namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgBlockTypeDescriptionList : LzgElementListComponent2<LzgBlockTypeDescription>
    {
        public override string ComponentName { get { return "LibModules"; } }

        public LzgBlockTypeDescription this[LzgBlockType2 blockType]
        {
            get
            {
                // Type 1 maps to position 0; a type beyond Count fails in the base indexer.
                return base[(int)blockType-1];
            }
        }

        public LzgBlockTypeDescriptionList(LzgConfig2 owner) : base(owner)
        {

        }

        public bool ContainsType(LzgBlockType2 blockType)
        {
            // True when Count is at least the type value, so type 3 needs three or more entries.
            return Count > (int)blockType-1;
        }

    }
}
