namespace Melrevio.CZGLib.CZG2.Measurings
{
    using System;
    using System.Linq;
    using Melrevio.CZGLib.ETAL;

    /// <summary>
    /// Алгоритм сохранения списка расчетных измерений версии 4.5.0.4
    /// </summary>
    class CalculatedMeasuringListSaveAlgorithm_4_5_0_4 : CalculatedMeasuringListSaveAlgorithm_4_5_0_3
    {
        #region Методы

        /// <summary>
        /// Сохранить данные
        /// </summary>
        /// <param name="elementWriter"></param>
        /// <param name="element"></param>
        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);

            elementWriter.WriteParameter(16, element.EnableInFree);
            elementWriter.WriteParameter(17, element.RangeLimitsEnabled);

            // Writes RangeLimits_Params[0] to [5] into slots 18 to 23, so RangeLimits_Params must
            // hold at least six entries. The loader reads them back into RangeLimit1 to
            // RangeLimit6.
            Enumerable.Range(0, 6)
              .ToList()
              .ForEach(x => elementWriter.WriteParameter(18 + x, (double)element.RangeLimits_Params[x].Value, 6));
        }

        #endregion

    }
}
