/*
 * Reloads the three language-string fields through the reader's resource lookup after the plain
 * text slots have been read.
 */
namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListLoadAlgorithm_4_5_0_9 : CalculatedMeasuringListLoadAlgorithm_4_5_0_6
    {
        #region Методы

        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            // The base chain must run first so that these three calls are the last to set the
            // parameters.
            base.LoadElementData(elementReader, element);

            elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
            elementReader.ReadNamedParameterFromResource(8, string.Empty, element.MeasuringDescription_Param);
            elementReader.ReadNamedParameterFromResource(24, string.Empty, element.OscillChannelName_Param);
        }

        #endregion
    }
}
