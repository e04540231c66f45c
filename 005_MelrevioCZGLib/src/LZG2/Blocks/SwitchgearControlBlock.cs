/*
 * Loads switchgear control blocks from element parameters: name, input and output bit counts and
 * hex masks, nominal, timeouts and group. It also resolves optional links by 1-based index into
 * the configuration's switchgear control names and unit list; an index out of range leaves the
 * link unset.
 */
using System;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Block switchgear control of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgSwitchgearControlBlocksList : LzgBlockListBase<LzgSwitchgearControlBlock>
    {
        public LzgSwitchgearControlBlocksList(LzgConfig2 owner) : base(owner, LzgBlockType2.Module_SwitchgearControl)
        {
        }
        /// <summary>
		/// Загружает значения свойств из документа LZG
		/// </summary>
        protected override void LoadBlock(IETALElementReader elementReader, LzgSwitchgearControlBlock block)
        {
            base.LoadBlock(elementReader, block);
            var config = block.GetOwner<LzgConfig2>();

            LoadBlockName(elementReader, block, 0, 1);

            // Output bits are read first because the input mask below is shifted by
            // OutputBitCount.
            block.OutputBitCount = elementReader.Parameter(6).AsInt();
            string bitMask = elementReader.ParameterAsString(7, "0x0");
            // Convert.ToInt32 with base 16 accepts a "0x" prefix, so "0x0" yields 0 and "0x1F"
            // yields 31.
            block.OutputBitsMask = Convert.ToInt32(bitMask, 16);

            block.InputBitCount = elementReader.Parameter(4).AsInt();
            string outBitMask = elementReader.ParameterAsString(5, "0x0");
            // Input bits are placed above the output bits: with 4 output bits, an input mask of
            // "0x3" becomes 0x30.
            block.InputBitsMask = Convert.ToInt32(outBitMask, 16) << block.OutputBitCount;

            block.Nominal = elementReader.Parameter(8).AsInt();
            block.MaxTimeout = elementReader.Parameter(10).AsDouble();
            block.Timeout = elementReader.Parameter(11).AsDouble();

            // Parameter 12 is 1-based; a value of 0, or one past the end of
            // SwitchgearControlNames, leaves SwitchgearControlName unset.
            int switchgearControlNameIndex = elementReader.Parameter(12).AsInt() - 1;
            if (switchgearControlNameIndex >= 0 && Owner.SwitchgearControlNames != null && Owner.SwitchgearControlNames.Count > switchgearControlNameIndex)
            	block.SwitchgearControlName = Owner.SwitchgearControlNames[switchgearControlNameIndex];

            // The unit index is 1-based and read with 3 as the second argument, so a stored 2
            // selects UnitList[1].
            var unitIndex = elementReader.ParameterAsInt(14, 3) - 1;
            if (unitIndex >= 0 && config.UnitList != null && config.UnitList.Count > unitIndex)
                block.Unit = config.UnitList[unitIndex];

            block.SgrGroup = elementReader.Parameter(21).AsInt();
        }
    }

    /// <summary>
    /// ЛЗГ из 1.0.0.6
    /// </summary>
    [Serializable]
    public class LzgSwitchgearControlBlock : LzgDigitalBlock<LzgSwitchgearControlBlocksList>
    {
        public int InputBitCount { get; internal set; }
        public int InputBitsMask { get; internal set; }

        public int OutputBitCount { get; internal set; }
        public int OutputBitsMask { get; internal set; }

        public int Nominal { get; internal set; }
        public double MaxTimeout { get; internal set; }
        public double Timeout { get; internal set; }

        public LZGUnit Unit { get; internal set; }

        public int SgrGroup { get; internal set; }

        public LzgSwitchgearControlName SwitchgearControlName { get; internal set;}

        public LzgSwitchgearControlBlock():base(LzgBlockType2.Module_SwitchgearControl)
        {
        }
    }
}
