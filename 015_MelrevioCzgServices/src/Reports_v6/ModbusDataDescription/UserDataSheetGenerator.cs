/*
 * Lists user data items on the user-data sheet, one row each. The template is applied to as many
 * rows as there are items. Each row then gets a one-based number, the name, the group name, the
 * Modbus and PLC addresses and the destination data type. All columns are located relative to the
 * single named name column.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Range=Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class UserDataSheetGenerator : ExcelReportSheetGenerator<UserDataSheetModel>
    {
        public override void Perform(Worksheet worksheet, UserDataSheetModel sheetModel)
        {
            // Missing user data or a missing item list leaves the sheet untouched.
            if (sheetModel.UserData == null || sheetModel.UserData.DataItems == null)
                return;

            int count = sheetModel.UserData.DataItems.Count;

            int nameColumn = worksheet.GetCell("UserData_Name").Column;

            var leftTopCell = worksheet.GetCell("UserData_TableBodyLeftTop");
            var templateRows = worksheet.GetCell("UserData_TableBodyTemplate");
            ApplyTemplateToRegion(worksheet, templateRows, leftTopCell, count);

            int n = leftTopCell.Row;
            foreach (var i in Enumerable.Range(0, count))
            {
                var userDataItem = sheetModel.UserData.DataItems[i];
                // The column layout is fixed around the name column: the number goes two columns
                // to the left, and group, Modbus address, PLC address and data type follow at +1
                // to +4.
                worksheet.GetCell(nameColumn - 2, n).Value2 = (i + 1).ToString();
                worksheet.GetCell(nameColumn, n).Value2 = userDataItem.Name;
                worksheet.GetCell(nameColumn + 1, n).Value2 = userDataItem.LzgUserDataGroup.Name;
                worksheet.GetCell(nameColumn + 2, n).Value2 = GetModBusAddress(userDataItem.Address);
                worksheet.GetCell(nameColumn + 3, n).Value2 = GetPLCAddress(userDataItem.Address);
                worksheet.GetCell(nameColumn + 4, n).Value2 = userDataItem.LzgDstDataType.Name;

                n++;
            }
        }
    }
}
