using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.PhysicalValuesContainer
{
    class CzgPhysicalValueListSaveAlgorithm_4_5_1_2 : CzgPhysicalValueListSaveAlgorithm
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, CzgPhysicalValue element)
        {
            base.SaveElementData(elementWriter, element);

            var saver = elementWriter.DocumentWriter;
            var componentName = elementWriter.SectionName;
            var elemRecord_Name = elementWriter.ElementKey;

            // This overwrites parameter 5, which the base wrote as the placeholder "r", with the
            // flag.
            saver.WriteElementParameter(componentName, elemRecord_Name, 5, element.Value.ChangeOscillographyEnabled);
        }
    }
}
