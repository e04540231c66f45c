namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListLoadAlgorithm_4_5_0_6 : CalculatedMeasuringListLoadAlgorithm_4_5_0_4
    {
        #region Методы

        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // Slots 24 and 25 each default to an empty string when they are absent.
            base.LoadElementData(elementReader, element);
            // OscillChannelNameRu
            element.OscillChannelName_Param.Ru = elementReader.ParameterAsString(24, string.Empty);
            // OscillChannelNameEn
            element.OscillChannelName_Param.En = elementReader.ParameterAsString(25, string.Empty);
        }

        #endregion
    }
}
