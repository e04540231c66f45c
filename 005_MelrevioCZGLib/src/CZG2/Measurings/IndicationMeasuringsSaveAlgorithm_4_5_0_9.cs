using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    internal class IndicationMeasuringsSaveAlgorithm_4_5_0_9 : IndicationMeasuringsSaveAlgorithm_4_5_0_8
    {
        protected override void SaveElementData(IETALElementWriter elementWriter, IndicationMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            // Writes the name parameter to the resource table before the IMOS reference. The
            // loader reads the resource first, in the same order.
            elementWriter.WriteNamedParameterToResource(0,element.Name_Param);
            // ImosIndex is one-based, with 0 meaning no IMOS. The loader subtracts 1 to undo this.
            elementWriter.WriteParameter(4, element.ImosIndex);
        }
    }
}
