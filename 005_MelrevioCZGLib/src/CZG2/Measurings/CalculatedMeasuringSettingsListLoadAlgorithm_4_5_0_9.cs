/*
 * After the base chain runs, the description in slot 6 is reloaded into the Description parameter
 * through the reader's resource lookup.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_9 : CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_7
  {
    protected override void LoadElementData(
      IETALElementReader elementReader,
      CalculatedMeasuringSetting element)
    {
      base.LoadElementData(elementReader, element);

      elementReader.ReadNamedParameterFromResource(6, string.Empty, element.Description);
    }
  }
}
