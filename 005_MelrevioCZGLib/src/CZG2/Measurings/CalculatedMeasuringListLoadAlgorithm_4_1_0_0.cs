/*
 * Loads the calculated measuring section. CreateElements adds one empty measuring per element
 * through CalculatedMeasuringList.Add, and LoadElementData then fills each measuring from its
 * positional parameters.
 */
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Measurings
{
    class CalculatedMeasuringListLoadAlgorithm_4_1_0_0 : CzgElementListComponentLoadAlgorithm2<CalculatedMeasuringList, CalculatedMeasuring>
    {
        protected override void CreateElements(IETALSectionReader componentReader, CalculatedMeasuringList component)
        {
            componentReader.GetElementsCount().Times(() => component.Add(new CalculatedMeasuring()));
        }

        protected override void LoadElementData(IETALElementReader elementReader, CalculatedMeasuring element)
        {
            element.Name = elementReader.ParameterAsString(0, string.Empty);
            // The unit parameter is 1-based, with 0 (also the default) meaning none. A value of 3
            // selects UnitList[2], while 0 becomes -1 and falls back to the first dimensionless
            // unit, or null if the list has none.
            int unitIndex = elementReader.ParameterAsInt(1, 0) - 1;
            if (unitIndex >= 0)
            {
                var unitList = element.Owner.Owner.LZGConfig.UnitList;
                // An index past the end of the unit list throws a load error that names parameter
                // 1.
                if (unitIndex >= unitList.Count)
                    throw new CzgElementParameterOutOfRangeLoadExcepton(elementReader.SectionName,
                        elementReader.ElementKey, 1,
                        Resources.CalculatedMeasuringListLoadAlgorithm_4_1_0_0_LoadElementData_Не_найдена_единица_измерения_);


                element.MeasuringUnit = unitList[unitIndex];
            }
            else
            {
                element.MeasuringUnit =
                    element.Owner.Owner.LZGConfig.UnitList.Where(x => x.Unit == Unit.DimensionlessQuantity)
                        .FirstOrDefault();
            }
            element.Formula = elementReader.ParameterAsString(2, string.Empty);
            element.SmoothCoeff = elementReader.ParameterAsDouble(3, 1);
            // Only 1 gives Absolute; any other value, including a missing one, gives Nominal.
            element.MeasuringUnitMode = elementReader.ParameterAsInt(4, 0) == 1 ? UnitMode.Absolute : UnitMode.Nominal;
            element.OutputFormat = elementReader.ParameterAsString(5, string.Empty);
            // Parameters 6 and 7 are not read.
            element.MeasuringDescription = elementReader.ParameterAsString(8, string.Empty);
        }
    }
}
