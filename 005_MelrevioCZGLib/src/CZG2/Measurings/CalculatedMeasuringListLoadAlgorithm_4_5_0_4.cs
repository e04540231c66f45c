namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListLoadAlgorithm_4_5_0_4 : CalculatedMeasuringListLoadAlgorithm_4_5_0_3
    {
        #region Методы

        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // Slots up to 15 are read by the base chain before these.
            base.LoadElementData(elementReader, element);
            // bool doInFree - влияет ли расчетное на показания в осциллограмме/дампах
            element.EnableInFree = elementReader.ParameterAsBool(16, false);
            // bool rangeLimitsEnabled - цветовая индикация расчетного
            element.RangeLimitsEnabled = elementReader.ParameterAsBool(17, false);
            // double RangeLimit1 - группа параметров, отвечающих за цветовую индикацию расчетного
            element.RangeLimit1 = elementReader.ParameterAsDouble(18, 0);
            element.RangeLimit2 = elementReader.ParameterAsDouble(19, 0);
            element.RangeLimit3 = elementReader.ParameterAsDouble(20, 0);
            element.RangeLimit4 = elementReader.ParameterAsDouble(21, 0);
            element.RangeLimit5 = elementReader.ParameterAsDouble(22, 0);
            element.RangeLimit6 = elementReader.ParameterAsDouble(23, 0);
        }

        #endregion
    }
}
