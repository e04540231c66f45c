using System;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
  /// <summary>
  /// Алгоритм загрузки списка измерений версии 4.3.0.0
  /// </summary>
  class CalculatedMeasuringListLoadAlgorithm_4_3_0_0 : CalculatedMeasuringListLoadAlgorithm_4_1_0_0
  {
    #region Методы

    protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
    {
      // LangString name
      element.Name_Param.Ru = elementReader.ParameterAsString(0, string.Empty);

      // LZGUnit measuring_unit
      var unitIndex = elementReader.ParameterAsInt(1, 0) - 1;
      // The unit slot is 1-based and 0 means none. A stored 3 becomes list index 2, while 0 or a
      // missing slot gives -1 and takes the else branch.
      if (unitIndex >= 0)
      {
        var unitList = element.Owner.Owner.LZGConfig.UnitList;
        // An index past the end of the configured unit list aborts the load, reporting parameter 1
        // of this element.
        if (unitIndex >= unitList.Count)
        {
          // Не найдено
          throw new CzgElementParameterOutOfRangeLoadExcepton(
                  elementReader.SectionName,
                  elementReader.ElementKey,
                  1,
                  Resources.CalculatedMeasuringListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найдена_единица_измерения_);
        }
        element.MeasuringUnit = unitList[unitIndex];
      }
      else
      {
        // Falls back to the first dimensionless unit in the list, or null if the list holds none.
        element.MeasuringUnit = element.Owner.Owner.LZGConfig.UnitList
          .Where(x => x.Unit == Unit.DimensionlessQuantity).FirstOrDefault();
      }


      // string formula
      element.Formula = elementReader.ParameterAsString(2, string.Empty);
      // double smooth_coeff
      element.SmoothCoeff = elementReader.ParameterAsDouble(3, 1);
      // uint measuring_unit_mode
      element.MeasuringUnitMode = elementReader.ParameterAsInt(4, 0) == 1 
        ? UnitMode.Absolute : UnitMode.Nominal;
      // string output_format
      element.OutputFormat = elementReader.ParameterAsString(5, string.Empty);
      // LangString name
      element.Name_Param.En = elementReader.ParameterAsString(6, string.Empty);

      // LangString measuring_description
      element.MeasuringDescription_Param.Ru = elementReader.ParameterAsString(8, string.Empty);
      // LangString measuring_description
      element.MeasuringDescription_Param.En = elementReader.ParameterAsString(9, string.Empty);      
    }
    #endregion

  }
}
