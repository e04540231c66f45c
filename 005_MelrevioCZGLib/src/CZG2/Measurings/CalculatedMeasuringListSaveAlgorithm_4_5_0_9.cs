/*
 * The base chain first writes the plain text slots. This writer then hands the three
 * language-string parameters to the writer's resource-based output, keyed by slots 0, 8 and 24.
 */
namespace Melrevio.CZGLib.CZG2.Measurings
{
    using Melrevio.CZGLib.ETAL;

    class CalculatedMeasuringListSaveAlgorithm_4_5_0_9 : CalculatedMeasuringListSaveAlgorithm_4_5_0_6
    {
        #region Методы

        protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuring element)
        {
            base.SaveElementData(elementWriter, element);

            elementWriter. WriteNamedParameterToResource(0, element.Name_Param);
            elementWriter.WriteNamedParameterToResource(8, element.MeasuringDescription_Param);
            elementWriter.WriteNamedParameterToResource(24, element.OscillChannelName_Param);
        }

        #endregion
    }
}
