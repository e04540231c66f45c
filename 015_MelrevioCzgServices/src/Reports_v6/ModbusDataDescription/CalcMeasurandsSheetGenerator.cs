/*
 * Fills the calculated-measurands sheet. The base address goes into a header cell, and the
 * template is applied to two rows per measurand. Each measurand gets its name, unit and unit mode
 * on its first row and one Modbus/PLC address pair on each of its two rows. Modbus addresses are
 * formatted through the override at the end, which asks for five digits.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Range=Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CalcMeasurandsSheetGenerator : ExcelReportSheetGenerator<CalcMeasurandsSheetModel>
    {
        public override void Perform(Worksheet worksheet, CalcMeasurandsSheetModel sheetModel)
        {
            // With no measurands, neither the header nor the table body is written.
            if (sheetModel.CalcMeasurandCount == 0)
                return;

            worksheet.GetCell("CalcMeasurands_ModBusAddress").Value2 = sheetModel.ModBusAddrss;

            var leftTopCell = worksheet.GetCell("CalcMeasurands_TableBodyLeftTop");
            var templateRows = worksheet.GetCell("CalcMeasurands_TableBodyTemplate");
            int nameColumn = worksheet.GetCell("CalcMeasurands_CalcMeasurandName").Column;
            int unitColumn = worksheet.GetCell("CalcMeasurands_CalcMeasurandUnit").Column;
            int unitModeColumn = worksheet.GetCell("CalcMeasurands_CalcMeasurandUnitMode").Column;
            int modBusAddressColumn = worksheet.GetCell("CalcMeasurands_CalcModbusAddress").Column;
            int plcColumn = worksheet.GetCell("CalcMeasurands_CalcPLC").Column;

            // The shift by one doubles the count, because each measurand takes two rows.
            ApplyTemplateToRegion(worksheet, templateRows, leftTopCell, sheetModel.CalcMeasurandCount << 1);

            int n = leftTopCell.Row;
            int modBusAddressOffset = 0;
            foreach (var i in Enumerable.Range(0, sheetModel.CalcMeasurandCount))
            {
                worksheet.GetCell(nameColumn, n).Value2 = sheetModel.GetCalcMeasurandName(i);
                worksheet.GetCell(unitColumn, n).Value2 = sheetModel.GetCalcMeasurandUnit(i);
                worksheet.GetCell(unitModeColumn, n).Value2 = sheetModel.GetCalcMeasurandUnitMode(i);

                // modBusAddressOffset always equals i here, so j is base + 2i. With base 0x0400,
                // measurand 3 uses 0x0406 on its first row and 0x0407 on its second.
                int j = sheetModel.ModBusAddrss + i + modBusAddressOffset;
                worksheet.GetCell(modBusAddressColumn, n).Value2 = GetModBusAddress(j);
                worksheet.GetCell(plcColumn, n).Value2 = GetPLCAddress(j);

                j++;
                worksheet.GetCell(modBusAddressColumn, n + 1).Value2 = GetModBusAddress(j);
                worksheet.GetCell(plcColumn, n + 1).Value2 = GetPLCAddress(j);

                modBusAddressOffset++;
                n += 2;
            }
        }

        /// <summary>
        /// Passes 5 as the exactitude to the base formatter for every Modbus address on this sheet.
        /// </summary>
        protected virtual string GetModBusAddress(int modBusAddress)
        {
            return GetModBusAddressWithExactitude(modBusAddress, 5);
        }
    }
}
