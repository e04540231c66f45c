namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListSaveAlgorithm_4_5_0_0 : CalculatedMeasuringListSaveAlgorithm_4_4_0_0
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);
            // Slot 7 sits between the older fields and is written out of index order.
            elementWriter.WriteParameter(7, element.PushToFP);
        }

        #endregion

    }
}
