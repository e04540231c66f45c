namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм загрузки списка расчетных измерений версии 4.5.0.3
    /// </summary>
    class CalculatedMeasuringListLoadAlgorithm_4_5_0_3 : CalculatedMeasuringListLoadAlgorithm_4_5_0_2
    {
        /// <summary>
        /// Загружают данные.
        /// </summary>
        /// <param name="elementReader">Ридер.</param>
        /// <param name="element">Загружаемый элемент.</param>
        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // These reads pass no default, so a missing parameter falls back to the reader's own
            // default.
            base.LoadElementData(elementReader, element);
            // bool doInLapnu - признак того, что показания видны
            element.IsVisible = elementReader.ParameterAsBool(13);
            // int Id
            element.Id = elementReader.ParameterAsInt(14);
            // строка с SmartFormula
            element.SmartFormula = SpecHelpers.ReplaceSpecSymbols(elementReader.ParameterAsString(15), true);
        }
    }
}
