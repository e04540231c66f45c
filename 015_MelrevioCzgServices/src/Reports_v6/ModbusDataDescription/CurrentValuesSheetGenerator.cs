/*
 * Writes the start address of each Modbus data area into the address column of the current-values
 * sheet. It writes one row per area, starting at the table's top row, in the order the model lists
 * them.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Range=Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CurrentValuesSheetGenerator : ExcelReportSheetGenerator<CurrentValuesSheetModel>
    {
        public override void Perform(Worksheet worksheet, CurrentValuesSheetModel sheetModel)
        {
            int rowNumber = worksheet.GetCell("CurrentValues_TableBodyLeftTopCell").Row;
            int dataAddressColumn = worksheet.GetCell("CurrentValues_DataAddressColumn").Column;

            foreach (int index in Enumerable.Range(0, sheetModel.CurrentValueCount))
            {
                worksheet.GetCell(dataAddressColumn, rowNumber).Value2 = sheetModel.GetCurrentValueAddress(index);

                rowNumber++;
            }
        }
    }
}
