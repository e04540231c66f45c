using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    // V4.1.1.0: HDJ26-211 Убрать измерения Z
    /// <summary>
    /// Класс дельтировал разные поведения и внутренности между двумя версиями и содержит методы, одинаковые для этих версий.
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_1_1_0 : CzgBlocksLoadAlgorithm_4_1_0_0
    {
        protected override void LoadSensorBlockOutputsAdcChannelsZeroOffsets(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock)
        {
            // The index counts only blocks whose exact type is CzgSensorBlock2, so derived sensor
            // block types do not shift the column that is read.
            var curIndex = System.Linq.Enumerable.ToList(System.Linq.Enumerable.Where(sensorBlock.Owner.SensorBlocks, b => b.GetType() == typeof(CzgSensorBlock2))).IndexOf(sensorBlock);
            var elIndex = 1;
            // Each output reads two elements in turn, the rough offset and then the precise
            // offset, starting at element 1. The output order must therefore match the order in
            // the file.
            foreach (var output in sensorBlock.Outputs)
            {
                output.RoughAdcChannelZeroOffset = componentReader.Element(elIndex++).ParameterAsInt(curIndex, (int)SensorParameterFields.RoughAdcChannelZeroOffset);
                output.PreciseAdcChannelZeroOffset = componentReader.Element(elIndex++).ParameterAsInt(curIndex, (int)SensorParameterFields.PreciseAdcChannelZeroOffset);
            }
        }
    }

    // V4.1.1.0: HDJ26-98
    /// <summary>
    /// Класс дельтировал разные поведения и внутренности между двумя версиями и содержит методы, одинаковые для этих версий.
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_2_0_0 : CzgBlocksLoadAlgorithm_4_1_1_0
    {
        protected override void LoadBlockData(ETAL.IETALElementReader elementReader, CzgBlock2 block)
        {
            base.LoadBlockData(elementReader, block);
            // The check flag is read after the base data and defaults to true when the parameter
            // is absent.
            block.CheckEnabled = elementReader.Parameter((int) BlockParameterFields.CheckBlockStatus).AsBool(true);
        }
    }
}
