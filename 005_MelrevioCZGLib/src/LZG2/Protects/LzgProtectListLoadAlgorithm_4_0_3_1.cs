/*
 * Replaces sample loading without calling the base loader. It adds one sample for each 'V' element
 * of the protect's section and reads an editable flag from parameter 0 (default false) and a
 * minimum from parameter 1 (default 0).
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectListLoadAlgorithm_4_0_3_1 : LzgProtectListLoadAlgorithm_4_0_2_0
    {
        protected override void LoadSamples(IETALSectionReader componentReader, LzgProtect2 protect)
        {
            var reader = componentReader.DocumentReader;
            var section = componentReader.SectionName;
            int samplesCount = reader.GetElementsCount(section, "V");
            for (int sampleIndex = 0; sampleIndex < samplesCount; sampleIndex++)
            {
                var key = "V" + (sampleIndex + 1);

                var sample = protect.AddSample();
                sample.IsEditable = reader.ReadElementParameterAsBool(section, key, 0, false);
                sample.MinValue = reader.ReadElementParameterAsInt(section, key, 1, 0);
                // The maximum is fixed at 24 and not read from the element.
                sample.MaxValue = 24;
            }
        }
    }
}
