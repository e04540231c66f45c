/*
 * The base chain writes the plain descriptions to slots 6 and 7. This writer then passes the
 * Description parameter to the writer's resource-based output, keyed by slot 6.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм сохранения рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_9 : CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_7
  {
    #region Методы
    protected override void SaveElementData(
        IETALElementWriter elementWriter,
        CalculatedMeasuringSetting element)
    {
      base.SaveElementData(elementWriter, element);

      elementWriter.WriteNamedParameterToResource(6, element.Description);
    }
    #endregion

  }
}
