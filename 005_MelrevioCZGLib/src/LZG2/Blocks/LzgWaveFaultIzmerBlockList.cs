/*
 * List of LzgWaveFaultIzmerBlock sensors that fills each block from its element after the base
 * sensor load.
 */
using System;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    ///<summary>
    /// List waveFaultIzmerBlock of lzgConfig2
    ///</summary>
    [Serializable]
    public class LzgWaveFaultIzmerBlockList : LzgSensorsList2<LzgWaveFaultIzmerBlock>
    {
        public LzgWaveFaultIzmerBlockList(LzgConfig2 owner) : base(owner, LzgBlockType2.Module_AnalogInput_Twfl)
        {
        }

        /// <summary>
        /// Загружает значения свойств из документа LZG
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="block"></param>
        protected override void LoadBlock(IETALElementReader elementReader, LzgWaveFaultIzmerBlock block)
        {
            // After the base load, InputBlockNumber is forced to 0 and the name is taken from
            // parameter 0 (Russian) and parameter 4 (English), before LoadBlockName is called with
            // those same two indexes.
            base.LoadBlock(elementReader, block);
            block.InputBlockNumber = 0;
            block.Name_Param.Ru = elementReader.Parameter(0).AsString();
            block.Name_Param.En = elementReader.Parameter(4).AsString();
            LoadBlockName(elementReader, block, 0, 4);
        }
    }
}
