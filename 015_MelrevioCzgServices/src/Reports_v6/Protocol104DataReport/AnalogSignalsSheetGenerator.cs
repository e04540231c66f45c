/*
 * Builds the analog measurements sheet as three stacked tables: visible chains with their phase
 * group, calculated measurements, and protection vectors. Each table takes its starting
 * information number from the model. Each row is filled, then a blank row is inserted below it,
 * which pushes the rest of the sheet down. The second and third tables therefore start three rows
 * past the end of the one before. That offset matches template rows 9 and 12 of the unfilled
 * sheet.
 */
using System;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class AnalogSignalsSheetGenerator : ExcelReportSheetGenerator<AnalogSignalsSheetModel>
	{
		public override void Perform(Worksheet worksheet, AnalogSignalsSheetModel sheetModel)
		{
			int inf = sheetModel.StartInfNumber;

			int index = 0;
			Range templateRow = worksheet.GetRange(1, 6, 4, 1);

			//Заполнение строки описания
			Range descriptionRow = worksheet.GetRange("AnalogMeasurementProtocolDescription");
			// The second format argument is 4 when the model reports the float type name, and 2
			// otherwise, including when the name is empty.
			descriptionRow.Value2 = string.Format(Properties.Resources.Protocol104_DescriptionAnalogSignals, sheetModel.MeasurandDataTypeName, sheetModel.MeasurandDataTypeName == Properties.Resources.Protocol104_MeasurandDataFloat ? 4 : 2);

			foreach (var signal in sheetModel.Signals)
			{
				// Hidden chains still use up an information number, so later rows keep their place
				// in the number sequence although no row is written for them.
				if (!signal.Visible)
				{
					inf++;
					continue;
				}

				FillLine(worksheet, templateRow, index, inf, signal.FullName, AnalogSignalsSheetModel.GetPhaseGroupNumber(signal));

				index++;
				inf++;

				// Inserting just below the filled row keeps a blank row ready for the next item
				// and shifts the later tables down by one.
				Range row = worksheet.GetRange(1, templateRow.Row + index, 4, 1);
				row.Insert();
			}
			worksheet.GetRange(1, templateRow.Row, 4, index).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

			// Every insert shifted the sheet down by one, so the original template row 9 is now at
			// 6 + index + 3.
			int startRow = 6 + index + 3;
			templateRow = worksheet.GetRange(1, startRow, 4, 1);

			index = 0;
			inf = sheetModel.StartMeasuresInfNumber;

			//calculated measurements
			foreach (CalculatedMeasuring measure in sheetModel.CalculatedMeasures)
			{
				FillLine(worksheet, templateRow, index, inf, measure.Name);

				index++;
				inf++;

				Range row = worksheet.GetRange(1, templateRow.Row + index, 4, 1);
				row.Insert();
			}
			// The calculated and vector tables get borders over three columns only, because their
			// three-column FillLine leaves column 4 unset.
			worksheet.GetRange(1, templateRow.Row, 3, index).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

			startRow = startRow + index + 3;
			templateRow = worksheet.GetRange(1, startRow, 4, 1);

			index = 0;
			inf = sheetModel.StartVectorsInfNumber;

			//protection vectors
			foreach (CzgProtectVector vect in sheetModel.ProtectsVectors)
			{
				// The label joins the vector name and its phase name with a space.
				FillLine(worksheet, templateRow, index, inf, vect.Name + " " + vect.PhaseName);

				index++;
				inf++;

				Range row = worksheet.GetRange(1, templateRow.Row + index, 4, 1);
				row.Insert();
			}
			worksheet.GetRange(1, templateRow.Row, 3, index).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;
		}

		/// <summary>
		/// Writes a four-column row at templ.Row + index: the 1-based row number, the information
		/// number, the name and the phase group.
		/// </summary>
		private static void FillLine(Worksheet sheet, Range templ, int index, int inf, string name, int group)
		{
			var currentRow = sheet.GetRange(1, templ.Row + index, 4, 1);

			sheet.Cells[currentRow.Row, 1 ] = index + 1;
			sheet.Cells[currentRow.Row, 2] = inf;
			sheet.Cells[currentRow.Row, 3] = name;
			sheet.Cells[currentRow.Row, 4] = group;
		}

		/// <summary>
		/// A three-column variant for tables that have no group column.
		/// </summary>
		private static void FillLine(Worksheet sheet, Range templ, int index, int inf, string name)
		{
			var currentRow = sheet.GetRange(1, templ.Row + index, 3, 1);
			sheet.Cells[currentRow.Row, 1] = index + 1;
			sheet.Cells[currentRow.Row, 2] = inf;
			sheet.Cells[currentRow.Row, 3] = name;
		}
	}
}
