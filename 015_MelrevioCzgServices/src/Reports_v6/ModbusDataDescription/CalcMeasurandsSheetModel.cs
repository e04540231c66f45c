/*
 * Wraps the calculated measuring list for the generator. Initialize caches the list, its count and
 * the base Modbus address, and the getters read items by index. Both the unit text and the
 * unit-mode text depend on whether the item's unit mode is absolute.
 */
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CalcMeasurandsSheetModel : ExcelReportSheetModel
    {
        private CalculatedMeasuringList _calculatedMeasurings;
        public override string SheetName { get { return Resources.ModbusSheetName_CalculatedMeasurings; } }
        public int ModBusAddrss { get; private set; }
        public int CalcMeasurandCount { get; private set; }

        public string GetCalcMeasurandName(int calcMeasurandIndex)
        {
            return _calculatedMeasurings[calcMeasurandIndex].Name;
        }

        public override void Initialize(CzgConfig2 czgConfig)
        {
            ModBusAddrss = ModBusAddresses.From(czgConfig).CalcMeasurandsAddress;
            _calculatedMeasurings = czgConfig.CalculatedMeasuringList;
            CalcMeasurandCount = _calculatedMeasurings.Count;
        }

        public string GetCalcMeasurandUnit(int calcMeasurandIndex)
        {
            CalculatedMeasuring cm = _calculatedMeasurings[calcMeasurandIndex];
            // A measurand without a unit shows an empty cell instead of failing on the null unit.
            if (cm.MeasuringUnit == null)
                return string.Empty;

            // The absolute mode uses the unit's name, and every other mode uses its nominal name.
            return cm.MeasuringUnitMode == CZGLib.LZG.Units.UnitMode.Absolute ? cm.MeasuringUnit.Name : cm.MeasuringUnit.NominalName;
        }

        public string GetCalcMeasurandUnitMode(int calcMeasurandIndex)
        {
            CalculatedMeasuring cm = _calculatedMeasurings[calcMeasurandIndex];
            // One resource string is used for the absolute mode and the other for every other
            // mode.
            return cm.MeasuringUnitMode == CZGLib.LZG.Units.UnitMode.Absolute ? Resources.Modbus_CalculatedMeasuringsField_InAbsolutes : Resources.Modbus_CalculatedMeasuringsField_InDenominations;
        }
    }
}
