namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListSaveAlgorithm_4_5_0_3 : CalculatedMeasuringListSaveAlgorithm_4_5_0_2
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            elementWriter.WriteParameter(13, element.IsVisible);
            elementWriter.WriteParameter(14, element.Id);            
            // The formula goes through ReplaceSpecSymbols with false here, while the loader passes
            // true on the string it reads, so the two calls must stay paired.
            elementWriter.WriteParameter(15, SpecHelpers.ReplaceSpecSymbols(element.SmartFormula, false));
        }

        #endregion
    }
}
