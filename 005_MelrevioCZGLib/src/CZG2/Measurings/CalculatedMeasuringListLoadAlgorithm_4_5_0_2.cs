namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;
    
    /// <summary>
    /// Алгоритм загрузки списка расчетных измерений версии 4.5.0.2
    /// </summary>
    class CalculatedMeasuringListLoadAlgorithm_4_5_0_2 : CalculatedMeasuringListLoadAlgorithm_4_5_0_0
    {
        #region Методы

        /// <summary>
        /// Загружают данные.
        /// </summary>
        /// <param name="elementReader">Ридер.</param>
        /// <param name="element">Загружаемый элемент.</param>
        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // Raising the change after the flag is read, rather than while it is set, makes the UI
            // pick up the oscillography mark of a freshly loaded element.
            base.LoadElementData(elementReader, element);
            // bool oscillography
            element.Oscillography = elementReader.ParameterAsBool(12, false);
            // Чтобы перерисовался признак осциллографирования.
            element.Owner.OnCalculatedMeasuringChanged(element);
        }

        #endregion

    }
}
