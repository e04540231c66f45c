using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    internal class IndicationMeasuringsSaveAlgorithm_4_3_0_0 : IndicationMeasuringsSaveAlgorithm_4_1_1_0
    {
        /// <summary>
        /// Writes the Russian display name to slot 0 and the English name to slot 1, after whatever
        /// the base algorithm writes.
        /// </summary>
        protected override void SaveElementData(IETALElementWriter elementWriter, IndicationMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(0, element.Name);
            elementWriter.WriteParameter(1, element.EnglishName);
        }
    }
}
