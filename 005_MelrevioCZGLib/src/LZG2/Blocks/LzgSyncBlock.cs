/*
 * Synchronization blocks with a clock standard, a compatibility group and a program file name,
 * together with their list loader.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
    public class LzgSyncBlock : LzgBlock2
    {
        public LzgClockSyncStandard ClockStandard { get; set; }
        public int CompatibleGroup { get; set; }
        public string BlockProgramFileName { get; set; }

        public LzgSyncBlock(LzgComponent2 owner)
            : base(owner, LzgBlockType2.Module_Sync)
        {
        }

        public LzgSyncBlock()
            : base(LzgBlockType2.Module_Sync)
        {
        }
    }

    [Serializable]
    public class LzgSyncBlocksList : LzgBlockListBase<LzgSyncBlock>
    {
        public LzgSyncBlocksList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_Sync)
        {
        }

        protected override void LoadBlock(IETALElementReader elementReader, LzgSyncBlock block)
        {
            // Does not call base.LoadBlock; the names come only from parameters 0 and 7.
            LoadBlockName(elementReader, block, 0, 7);

            var stdCode = elementReader.ParameterAsInt(3, 0);
            // Parameter 3 is a 1-based standard code matched against each standard's Index, so
            // code 2 picks Index 1; a code of 0 or one with no match leaves ClockStandard null.
            block.ClockStandard = Owner.ClockSyncStandards.Where(s => s.Index == stdCode - 1).FirstOrDefault();
            block.CompatibleGroup = elementReader.ParameterAsInt(11, 0);
            block.BlockProgramFileName = elementReader.ParameterAsString(4, string.Empty);
        }
    }
}
