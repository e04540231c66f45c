/*
 * Writes one sensor block's ADC zero offsets as 13 rough/precise pairs. The column is the block's
 * position among the owner's CzgSensorBlock2 blocks followed by WaveFaultIzmerBlocks.
 */
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.ETAL;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    internal class CzgBlocksSaveAlgorithm_4_1_1_0 : CzgBlocksSaveAlgorithm_4_1_0_0
    {
        #region Сохранение блоков

        protected override void SaveSensorBlockOutputsAdcChannelsZeroOffsets(IETALWriter etalSaver, string sectionName,
            CzgSensorBlock2 sensorBlock)
        {
            // Union drops duplicates and keeps first-seen order, so a block present in both
            // sequences gets a single index.
            int sameSensorBlockIndex = sensorBlock.Owner.OfType<CzgSensorBlock2>()
                .Union(sensorBlock.Owner.WaveFaultIzmerBlocks)
                .ToList()
                .IndexOf(sensorBlock);

            var elementIndex = 1;
            // Output i writes its rough offset at element 2i+1 and its precise offset at 2i+2, so
            // output 0 uses elements 1 and 2. Slots without an output get 6 and 0.
            for (int i = 0; i < 13; i++)
            {
                var output = sensorBlock.Outputs.ElementAtOrDefault(i);
                etalSaver.WriteElementParameter(sectionName, elementIndex++, sameSensorBlockIndex,
                    output != null ? output.RoughAdcChannelZeroOffset : 6);
                etalSaver.WriteElementParameter(sectionName, elementIndex++, sameSensorBlockIndex,
                    output != null ? output.PreciseAdcChannelZeroOffset : 0);
            }
        }
        #endregion
    }
}
