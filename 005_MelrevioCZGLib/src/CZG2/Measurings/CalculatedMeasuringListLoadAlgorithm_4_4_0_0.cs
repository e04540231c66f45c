namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм загрузки списка расчетных измерений версии 4.4.0.0
    /// </summary>
    class CalculatedMeasuringListLoadAlgorithm_4_4_0_0 : CalculatedMeasuringListLoadAlgorithm_4_3_0_0
    {
        /// <summary>
        /// Загружают данные.
        /// </summary>
        /// <param name="elementReader">Ридер.</param>
        /// <param name="element">Загружаемый элемент.</param>
        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // The default max value equals float.MaxValue, so a missing parameter leaves the
            // measurement unbounded after the cast to float.
            base.LoadElementData(elementReader, element);
            // double max_value
            element.MaxValue = (float)elementReader.ParameterAsDouble(10, 3.4028234663852886e+38);
            // uint  - интегральная мертвая зона
            element.DeadBand = elementReader.ParameterAsInt(11, 100);
        }

    }
}
