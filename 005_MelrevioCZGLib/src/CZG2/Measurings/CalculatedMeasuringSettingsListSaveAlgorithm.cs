/*
 * Writes each calculated setting into slots 0 to 7 of its element through the document writer,
 * addressed by section name and element key.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм сохранения рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListSaveAlgorithm : CzgElementListComponentSaveAlgorithm
      <CalculatedMeasuringSettingList,CalculatedMeasuringSetting>
  {
    protected override void SaveElementData(IETALElementWriter elementWriter, CalculatedMeasuringSetting element)
    {
      IETALWriter documentWriter = elementWriter.DocumentWriter;
      string sectionName = elementWriter.SectionName;
      string elementKey = elementWriter.ElementKey;
      documentWriter.WriteElementParameter(sectionName, elementKey, 0, element.Name);
      documentWriter.WriteElementParameter(sectionName, elementKey, 1, element.Value);
      documentWriter.WriteElementParameter(sectionName, elementKey, 2, element.MinValue);
      documentWriter.WriteElementParameter(sectionName, elementKey, 3, element.MaxValue);
      // Stores the unit 1-based: a unit with Index 0 becomes 1, and no unit becomes 0. The loader
      // subtracts one to get back the list index.
      documentWriter.WriteElementParameter(sectionName, elementKey, 4, element.MeasuringUnit != null ? element.MeasuringUnit.Index + 1 : 0);
      documentWriter.WriteElementParameter(sectionName, elementKey, 5, element.EditableInLapnu);
      // Описание
      documentWriter.WriteElementParameter(sectionName, elementKey, 6, element.Description.Ru);
      // Slots 6 and 7 hold the Russian and English description, matching the loader.
      documentWriter.WriteElementParameter(sectionName, elementKey, 7, element.Description.En);
    }
  }
}
