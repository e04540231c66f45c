/*
 * Extends the previous block loader with ADC sensor flags. It reads a per-block flag for analog
 * input blocks, and a per-output flag for sensor block outputs, after the base loader has done its
 * work.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System.Linq;

    using ETAL;

    internal class CzgBlocksLoadAlgorithm_4_5_0_8 : CzgBlocksLoadAlgorithm_4_5_0_7
    {
        protected override void LoadElementData(IETALElementReader elementReader, CzgBlock2 element)
        {
            // The base loader runs first, so the block type is known before parameter 8 is read.
            base.LoadElementData(elementReader, element);

            var analogBlock = element as CzgSensorBlock2;

            // Only analog input blocks take parameter 8, and it defaults to false.
            if (analogBlock != null && analogBlock.BlockType == Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_AnalogInput)
                analogBlock.AdcSensorEnabled = elementReader.ParameterAsBool(8, false);
        }

        protected override void LoadSensorBlockOutputs(IETALSectionReader componentReader, CzgSensorBlock2 sensorBlock)
        {
            base.LoadSensorBlockOutputs(componentReader, sensorBlock);

            var elementsCount = componentReader.GetElementsCount();

            for (var elementIndex = 0; elementIndex < elementsCount; elementIndex++)
            {
                // Element keys count from 1, so element 1 belongs to output 0.
                IETALElementReader element = componentReader.Element(elementIndex + 1);
                var output = sensorBlock.Outputs.ElementAtOrDefault(elementIndex);

                // Elements beyond the number of existing outputs are skipped.
                if (output == null)
                    continue;

                output.AdcSensorWorkEnabled = element.ParameterAsBool(1, false);
            }
        }
    }
}
