/*
 * Writes the unit names collected by CommonSheetModel, in list order, one per row down the
 * unit-list column, starting directly under its header cell. UnitNames is filled only by the
 * model's Initialize, so an uninitialized model writes nothing.
 */
using Microsoft.Office.Interop.Excel;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    internal class CommonSheetGenerator : ExcelReportSheetGenerator<CommonSheetModel>
    {
        public override void Perform(Worksheet worksheet, CommonSheetModel sheetModel)
        {
            var columns = new CommonColumnNames(worksheet);
            var rowIndex = columns.UnitList.RowIndex + 1;
            foreach (var unitName in sheetModel.UnitNames)
            {
                ExcelHelper.GetCell(worksheet, columns.UnitList.ColumnIndex, rowIndex).Value2 = unitName;
                rowIndex++;
            }
        }
    }
}
