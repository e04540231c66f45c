/*
 * Overrides how slot 1, the setting value, is read.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListLoadAlgorithm_4_5_0_7 : CalculatedMeasuringSettingsListLoadAlgorithm
  {
    protected override void LoadElementData(
      IETALElementReader elementReader,
      CalculatedMeasuringSetting element)
    {
      base.LoadElementData(elementReader, element);

      string valueKey = elementReader.ParameterAsString(1, "");
      // The base has already read slot 1 as a double. Here the slot is read again as a string key
      // and passed with Value_Param to SettingGroupsKeyHelper.
      SettingGroupsKeyHelper.GetValueFromKey(element.Value_Param, valueKey);
    }
  }
}
