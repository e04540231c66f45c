/*
 * Writes the setting value in slot 1 as a key built from the value parameter.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм сохранения рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListSaveAlgorithm_4_5_0_7 : CalculatedMeasuringSettingsListSaveAlgorithm
  {
    #region Методы
    protected override void SaveElementData(
      IETALElementWriter elementWriter,
      CalculatedMeasuringSetting element)
    {
      base.SaveElementData(elementWriter, element);
      IETALWriter documentWriter = elementWriter.DocumentWriter;
      string sectionName = elementWriter.SectionName;
      string elementKey = elementWriter.ElementKey;

      documentWriter.WriteElementParameter(sectionName, elementKey, 1, 
        SettingGroupsKeyHelper.GetKeyFromValue(element.Value_Param, 4));
    }
    #endregion

  }
}
