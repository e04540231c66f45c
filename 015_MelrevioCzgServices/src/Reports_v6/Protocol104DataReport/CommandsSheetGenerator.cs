/*
 * Fills the commands sheet. The first row is always the remote alarm reset at information number
 * 1793, followed by one row per switch control numbered upward from 2049. Rows are written below
 * the template row at row 6, and the template row is then deleted so that the filled rows move up
 * one.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class CommandsSheetGenerator : ExcelReportSheetGenerator<CommandsSheetModel>
	{
		public override void Perform(Worksheet worksheet, CommandsSheetModel sheetModel)
		{
			// The description text is written only when at least one switch control exists.
			if (sheetModel.SwitchControls != null && sheetModel.SwitchControls.Any())
				worksheet.GetRange("Commands.Description").Value2 = Properties.Resources.Protocol104DataReportCommandsDescription;

			int index = 1;
			Range templateRow = worksheet.GetRange(1, 6, 4, 1);

			// ИМ с IOA = 1793 - сброс сигнализации
			FillLine(worksheet, templateRow, index++, Properties.Resources.CommandsSheetGenerator_Perform_Удаленный_сброс_сигнализации, 1793, Properties.Resources.CommandsSheetGenerator_Perform_у);

			if (sheetModel.SwitchControls != null)
			{
				const int lzgInf = 2049;

				for (int i = 0; i < sheetModel.SwitchControls.Count; i++)
				{
					CzgSwitchControl sw = sheetModel.SwitchControls[i];
					// Switch i gets 2049 + i, so the third switch gets 2051. The switch name
					// appears both in the label and in the last column.
					FillLine(worksheet, templateRow, index++, string.Format("{0} \"{1}\"", Properties.Resources.Protocol104DataReportControlSW, sw.SwitchName), lzgInf + i, sw.SwitchName);
				}
			}

			// index is one more than the number of filled rows, so the bordered block also covers
			// the template row that is deleted next.
			worksheet.GetRange(1, templateRow.Row, 4, index).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

			templateRow.EntireRow.Delete();
		}

		private static void FillLine(Worksheet sheet, Range templ, int index, string name, int inf, string desc)
		{
			var currentRow = sheet.GetRange(1, templ.Row + index, 4, 1);

			sheet.Cells[currentRow.Row, 1] = index;
			sheet.Cells[currentRow.Row, 2] = name;
			sheet.Cells[currentRow.Row, 3] = inf;
			sheet.Cells[currentRow.Row, 4] = desc;
		}
	}
}
