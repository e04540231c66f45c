namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм сохранения списка расчетных измерений версии 4.4.0.0
    /// </summary>
    class CalculatedMeasuringListSaveAlgorithm_4_4_0_0 : CalculatedMeasuringListSaveAlgorithm_4_3_0_0
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            // MaxValue is held as a float and widened to double for writing; the loader casts it
            // back and defaults to float.MaxValue.
            elementWriter.WriteParameter(10, (double)element.MaxValue, 0).WriteParameter(11, element.DeadBand);
        }

        #endregion

    }
}
