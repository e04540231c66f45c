namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;
    
    class CalculatedMeasuringListLoadAlgorithm_4_5_0_0 : CalculatedMeasuringListLoadAlgorithm_4_4_0_0
    {
        /// <summary>
        /// Загружают данные.
        /// </summary>
        /// <param name="elementReader">Ридер.</param>
        /// <param name="element">Загружаемый элемент.</param>
        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // The base chain reads slots 0 to 6 and 8 to 11 first; slot 7 then defaults to false
            // when it is absent.
            base.LoadElementData(elementReader, element);
            // bool push_to_fp
            element.PushToFP = elementReader.ParameterAsBool(7, false);
        }

    }
}
