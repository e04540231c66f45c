/*
 * Defines the Module_CPU_SV sensor block and the list that loads it from element parameters.
 * LoadBlock runs the base sensor load, then resolves two output parameter sets by 1-based index
 * into the owning configuration's SensorOutputParametersList. It then rebuilds the block's outputs
 * from those two sets.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// ЛЗГ из 1.0.0.6
    /// </summary>
    [Serializable]
    public class LzgCpuSvBlockList : LzgSensorsList2<LzgCpuSvBlock>
    {
        public LzgCpuSvBlockList(LzgConfig2 owner) : base(owner, LzgBlockType2.Module_CPU_SV)
        {
        }

        /// <summary>
        /// Загружает значения свойств из документа LZG
        /// </summary>
        /// <param name="elementReader"></param>
        /// <param name="block"></param>
        protected override void LoadBlock(IETALElementReader elementReader, LzgCpuSvBlock block)
        {
            base.LoadBlock(elementReader, block);
            // InputBlockNumber is forced to 0 after the base load has run.
            block.InputBlockNumber = 0;
            block.MaxASDUs = elementReader.ParameterAsInt(1);
            // Parameters 2 and 3 are 1-based: a value of 1 selects the first entry, while 0 or a
            // value past the end of the list throws ArgumentOutOfRangeException.
            block.CurrentParameters = Owner.SensorOutputParametersList[elementReader.ParameterAsInt(2) - 1];
            block.VoltageParameters = Owner.SensorOutputParametersList[elementReader.ParameterAsInt(3) - 1];
            LoadBlockName(elementReader, block, 0, 7);

            // Outputs is rebuilt from scratch with current first and voltage second, so those two
            // always sit at index 0 and 1.
            block.Outputs.Clear();
            var output = new LzgSensorOutput2 {Parameters = block.CurrentParameters};
            block.Outputs.Add(output);

            output = new LzgSensorOutput2 {Parameters = block.VoltageParameters};
            block.Outputs.Add(output);
        }
    }

    /// <summary>
    /// CpuSvBlock of lzgConfig2
    /// </summary>
    [Serializable]
    public class LzgCpuSvBlock : LzgSensor2
    {
        public LzgSensorOutputParameters VoltageParameters { get; internal set; }

        public LzgSensorOutputParameters CurrentParameters { get; internal set; }

        public int MaxASDUs { get; internal set; }
        public int VirtualAddress { get; internal set; }
        public int CompatibleGroup { get; internal set; }
        public List<int> ReplacedBlocks { get; internal set; }

        public LzgCpuSvBlock()
            : base(LzgBlockType2.Module_CPU_SV)
        {
            #pragma warning disable 612
            // ReplacedBlocks starts as an empty list, so it is never null after construction.
            ReplacedBlocks = new List<int>();
            #pragma warning restore 612
        }
    }
}
