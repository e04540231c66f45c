namespace Melrevio.CZGLib.CZG2.Measurings
{
	using Melrevio.CZGLib.ETAL;
	
    /// <summary>
    /// Алгоритм сохранения списка расчетных измерений версии 4.5.0.2
    /// </summary>
    class CalculatedMeasuringListSaveAlgorithm_4_5_0_2 : CalculatedMeasuringListSaveAlgorithm_4_5_0_0
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(12, element.Oscillography);
        }

        #endregion

    }
}
