namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListSaveAlgorithm_4_5_0_6 : CalculatedMeasuringListSaveAlgorithm_4_5_0_4
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            // Base slots 0 to 23 are written first.
            base.SaveElementData(elementWriter, element);

            elementWriter.WriteParameter(24, element.OscillChannelName_Param.Ru);
            elementWriter.WriteParameter(25, element.OscillChannelName_Param.En);
        }

        #endregion
    }
}
