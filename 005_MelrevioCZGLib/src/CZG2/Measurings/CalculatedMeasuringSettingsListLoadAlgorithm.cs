/*
 * Loads calculated settings from an ETAL section. It adds a new empty setting for each counted
 * element and fills each one from slots 0 to 7.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки рассчетных уставок
  /// </summary>
  class CalculatedMeasuringSettingsListLoadAlgorithm : CzgElementListComponentLoadAlgorithm2
      <CalculatedMeasuringSettingList,CalculatedMeasuringSetting>
  {
    protected override void CreateElements(
      IETALSectionReader componentReader,
      CalculatedMeasuringSettingList component)
    {
      componentReader.GetElementsCount().Times(
        () => component.Add(new CalculatedMeasuringSetting()));
    }

    protected override void LoadElementData(
      IETALElementReader elementReader,
      CalculatedMeasuringSetting element)
    {
      element.Name = elementReader.ParameterAsString(0, string.Empty);
      element.Value = elementReader.ParameterAsDouble(1, 0);
      element.MinValue = elementReader.ParameterAsDouble(2, 0);
      element.MaxValue = elementReader.ParameterAsDouble(3, 0);

      LZGUnitList unitList = element.Owner.Owner.LZGConfig.UnitList;
      // The unit slot is 1-based. A stored 3 with two configured units gives index 2, which is
      // past the end, so the unit becomes null, as it does for 0 or a missing slot. No exception
      // is raised here.
      int unitIndex = (elementReader.ParameterAsInt(4, 0) - 1);
      element.MeasuringUnit = unitIndex >= 0 && unitIndex < unitList.Count ? unitList[unitIndex] : null;
      element.EditableInLapnu = elementReader.ParameterAsBool(5, false);

      // Описание
      element.Description.Ru = elementReader.ParameterAsString(6, string.Empty);
      // Slots 6 and 7 hold the Russian and English description, each defaulting to an empty
      // string.
      element.Description.En = elementReader.ParameterAsString(7, string.Empty);
    }
  }
}
