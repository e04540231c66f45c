/*
 * Fills the analog channels sheet from the model's list of names and numbers each row from 1. The
 * sheet is hidden when the list is null or empty, and is left unfilled. Rows are inserted at a
 * template row just under the named row. Once all rows are filled, the named row itself is
 * deleted.
 */
using System;
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6.ModbusDataDescription;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using System.Xml.XPath;
using System.Xml.Serialization;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Microsoft.Office.Core;

namespace Melrevio.CzgServices.Reports_v6.Protocol104DataReport
{
	class AnalogChannelsSheetGenerator : ExcelReportSheetGenerator<AnalogChannelsSheetModel>
	{
		public override void Perform(Worksheet worksheet, AnalogChannelsSheetModel sheetModel)
		{
			Range channelsRow = worksheet.GetRange("AnalogChannels.channels");
			Range templateRow = worksheet.GetRange(channelsRow.Column, channelsRow.Row + 1, channelsRow.Columns.Count, 1);

			var createSheet = sheetModel.ImosList != null && sheetModel.ImosList.Any();

			worksheet.Visible = createSheet ? XlSheetVisibility.xlSheetVisible : XlSheetVisibility.xlSheetHidden;

			if (createSheet)
			{
				for (int i = 0; i < sheetModel.ImosList.Count; i++)
				{
					// The Interop Range keeps pointing at its cells, so each insert moves
					// templateRow down one row and templateRow.Row - 1 is the fresh row. For
					// example, with the named row at 5, the first name lands in row 6 and the
					// second in row 7.
					templateRow.Insert();
					Fulline(worksheet, templateRow.Row - 1, i + 1, sheetModel.ImosList[i]);
				}

				// The border block covers columns 1–2 from the named row down count+1 rows, which
				// is the named row plus every filled row. The named row is deleted on the next
				// line and the filled rows shift up.
				worksheet.GetRange(1, channelsRow.Row, 2, sheetModel.ImosList.Count + 1).Cells.Borders.LineStyle = XlLineStyle.xlContinuous;

				channelsRow.EntireRow.Delete();
			}
		}

		public void Fulline(_Worksheet sheet, int row, int index, string name)
		{
			sheet.Cells[row, 1] = index;
			sheet.Cells[row, 2] = name;
		}
	}
}
