using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG.Version;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
	class RegistratorDataSheetGenerator : ExcelReportSheetGenerator<RegistratorDataSheetModel>
	{
		public override void Perform(Worksheet worksheet, RegistratorDataSheetModel sheetModel)
		{
			int rowBegin = worksheet.GetCell("RegistratorData_TableBodyLeftTop").Row;
			int column = worksheet.GetCell("RegistratorData_GroupSizeColumn").Column;

			Range sizeFieldCell;

			// Each group's size goes one row below the previous one, so with three groups rows
			// rowBegin, rowBegin+1 and rowBegin+2 are written.
			foreach (var item in Enumerable.Range(0, sheetModel.RegistratorGroupCount))
			{
				sizeFieldCell = worksheet.GetCell(column, rowBegin);
				sizeFieldCell.Value2 = sheetModel.GetRegistratorGroupSize(item);
				rowBegin++;
			}

			if (sheetModel.CzgConfig.CzgVersion < (CZGVersion)"4.5.0.2")
			{
				worksheet.GetRange("RegistratorData_RegistratorCalcMeas").EntireRow.Delete();
			}
		}
	}
}
