using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    internal class IndicationMeasuringsLoadAlgorithm_4_5_0_9 : IndicationMeasuringsLoadAlgorithm_4_5_0_8
    {
        protected override void LoadElementData(IETALElementReader elementReader, IndicationMeasuring element)
        {
            base.LoadElementData(elementReader, element);
            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
            // Slot 4 holds a 1-based position with 0 meaning none: 3 maps to ImosList[2], while 0
            // or anything past the list's count gives a null Imos instead of throwing.
            var imosIndex = elementReader.ParameterAsInt(4) - 1;
            element.Imos = imosIndex >= 0 && imosIndex < element.Owner.Owner.Matrix.ImosList.Count
                ? element.Owner.Owner.Matrix.ImosList[imosIndex]
                : null;
        }

        protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, CzgComponentLoadAlgorithmBase<IndicationMeasuringList, CzgConfig2>.IRequiredComponentForLoadAccepter required)
        {
            base.DefineComponentsRequiredForLoad(czgConfig, required);
            required.ComponentWithState(czgConfig.Matrix, CzgComponentLoadState.Loaded);
        }
    }
}
