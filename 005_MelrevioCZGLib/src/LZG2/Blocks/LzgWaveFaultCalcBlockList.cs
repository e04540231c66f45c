/*
 * Loads wave fault calculation blocks. Names come from parameters 0 and 1, the block limit from 2,
 * input and output block numbers from 9 and 10, and hexadecimal sync-source and interface masks
 * from 11 and 12. The loader then passes the names through the resource reader.
 */
using System;
using Melrevio.CZGLib.ETAL;


namespace Melrevio.CZGLib.LZG2.Blocks
{
    [Serializable]
	public class LzgWaveFaultCalcBlockList : LzgBlockListBase<LzgWaveFaultCalcBlock>
    {
		public LzgWaveFaultCalcBlockList(LzgConfig2 owner)
            : base(owner, LzgBlockType2.Module_CPU_Twfl)
	    {
	    }

	    protected override void LoadBlock(IETALElementReader elementReader, LzgWaveFaultCalcBlock block)
	    {
	        base.LoadBlock(elementReader, block);

            // Names are set directly from parameters 0 and 1 rather than through LoadBlockName, so
            // no version check applies.
            block.Name_Param.Ru = elementReader.Parameter(0).AsString();
            block.Name_Param.En = elementReader.Parameter(1).AsString();
        
	        block.MaxBlock = elementReader.ParameterAsInt(2);
	        block.InputBlockNumber = elementReader.ParameterAsInt(9);
	        block.OutputBlockNumber = elementReader.ParameterAsInt(10);
            // Fixed at 128 for every block rather than read from a parameter.
            block.SyncSourceNumber = 128;

            // A missing mask defaults to "0x", which leaves nothing to parse after the prefix is
            // removed. TryParse then fails and the mask keeps its current value, which is 0 for a
            // new block; "0x1F" gives 31.
            string strMask = elementReader.Parameter(11).AsString("0x");
            int syncMask;
            if (int.TryParse(strMask.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out syncMask))
                block.SyncSourceMask = syncMask;
            strMask = elementReader.Parameter(12).AsString("0x");
            int interfacesMask;
            if (int.TryParse(strMask.Replace("0x", string.Empty), System.Globalization.NumberStyles.HexNumber, System.Globalization.CultureInfo.CurrentCulture, out interfacesMask))
                block.InterfacesMask = interfacesMask;

            // Passes Name_Param to the resource reader with index 0 on every format version, after
            // the direct assignment above.
            elementReader.DocumentReader.ReadElementNamedParameterFromResource(ComponentName, elementReader.ElementKey, 0, String.Empty, block.Name_Param);
	    }
	}
}
