/*
 * Extends the previous block saver with ADC sensor flags. It writes a block-level flag in
 * parameter 8 and an output-level flag in a SensorBlockOutputs part, which match the positions
 * read by CzgBlocksLoadAlgorithm_4_5_0_8.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    using System.Linq;

    using ETAL;

    internal class CzgBlocksSaveAlgorithm_4_5_0_8 : CzgBlocksSaveAlgorithm_4_5_0_7
    {
        #region Methods

        protected override void SaveElementData(IETALElementWriter elementWriter, CzgBlock2 element)
        {
            base.SaveElementData(elementWriter, element);

            var documentWriter = elementWriter.DocumentWriter;
            var sectionName = elementWriter.SectionName;
            var elementKey = elementWriter.ElementKey;
            var sb = element as CzgSensorBlock2;

            // Parameter 7 is always the literal "r".
            documentWriter.WriteElementParameter(sectionName, elementKey, 7, "r");

            // Only analog input blocks store their flag in parameter 8, and every other block
            // writes "r" there.
            if (sb != null && sb.BlockType == Melrevio.CZGLib.LZG2.Blocks.LzgBlockType2.Module_AnalogInput)
                documentWriter.WriteElementParameter(sectionName, elementKey, 8, sb.AdcSensorEnabled);
            else
                documentWriter.WriteElementParameter(sectionName, elementKey, 8, "r");
        }

        protected override void SaveSensorBlockOutputs(IETALWriter etalSaver, string sectionName,
            CzgSensorBlock2 sensorBlock)
        {
            // Opens a separate component part for the outputs, and SetComponentType closes it with
            // the type "BlockBits2".
            etalSaver.NewComponentPart(sectionName, "SensorBlockOutputs");

            // Parameters 0 and 1 of each output element are left-aligned.
            for (var i = 0; i < 2; i++)
                etalSaver.SetElementParameterAlignment(sectionName, i, ETALParameterAlignment.Left);

            for (var i = 0; i < sensorBlock.Outputs.Count; i++)
            {
                var output = sensorBlock.Outputs.ElementAtOrDefault(i);
                // The element is created before the null check, so a null output still takes up
                // its key. Keys count from 1, matching the loader.
                var element = etalSaver.WriteSection(sectionName).WriteElement(i + 1);

                if (output == null)
                    continue;

                element.WriteParameter(0, "r");
                // Parameter 1 holds the flag that the loader reads back as AdcSensorWorkEnabled.
                element.WriteParameter(1, output.AdcSensorWorkEnabled);
            }

            etalSaver.SetComponentType(sectionName, "BlockBits2");
        }

        #endregion
    }
}
