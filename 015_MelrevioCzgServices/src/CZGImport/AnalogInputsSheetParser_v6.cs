/*
 * Reads a table of analog inputs whose left edge is the first column with text in row 1. From row
 * 3 downward, each row up to the first one with an empty number cell becomes a ChainData holding a
 * name, a phase, a nominal value and an oscillography flag. Name and nominal are read from the
 * top-left cell of their merge areas, so rows inside a merged span all get the shared value.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using Melrevio.CzgServices.Utils;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.CZGImport
{
	internal class AnalogInputsSheetParser_v6 : ExcelFunctionalSchemeSheetParser
	{
		private const int BaseRow = 1;
		private const int FirstAnalogInputRow = 3;
		private const int AnalogInputNumberColumn = 0;
		private const int AnalogInputNameColumn = 1;
		private const int AnalogInputNominalColumn = 4;
		private const int AnalogInputOscillographyColumn = 5;
		public IList<ChainData> AnalogInputs { get; private set; }

		public override void Read(_Worksheet worksheet, MetadataTable metadata)
		{
			AnalogInputs = new List<ChainData>();

			int currentColumn = 1;
			while (currentColumn <= worksheet.UsedRange.Columns.Count)
			{
				if (!string.IsNullOrEmpty(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn, BaseRow))))
					break;
				currentColumn++;
			}
			// If no column in row 1 has text, the method returns and AnalogInputs stays empty.
			if (currentColumn > worksheet.UsedRange.Columns.Count) return;
			
			int currentRow = FirstAnalogInputRow;
			while(true)
			{
				string analogInputNumber = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn + AnalogInputNumberColumn, currentRow));
				// An empty number cell is the only end marker, so a blank row inside the table
				// cuts off every input below it.
				if (string.IsNullOrEmpty(analogInputNumber)) return;
							
				string nominalString = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(ExcelHelper.GetCell(worksheet, currentColumn + AnalogInputNominalColumn, currentRow).MergeArea, 1, 1));
				double nominal;
				// Nominal text that does not parse yields 0 instead of skipping the row.
				if (!Parser.TryParseDouble(nominalString, out nominal))
				{
					nominal = 0;
				}

			    // Name comes from the column to the right of the phase column (table offset 2),
			    // with line breaks turned into spaces, and Phase comes from offset 1.
			    // Oscillography is true whenever its cell has any text.
			    var analogInput = new ChainData
			                          {
			                              Name = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(ExcelHelper.GetCell(worksheet, currentColumn + AnalogInputNameColumn + 1, currentRow).MergeArea, 1, 1)).Replace("\r\n", " ").Replace("\n", " ").Trim(),
                                  Phase = ExcelHelper.GetTextWithLowSubscript(ExcelHelper.GetCell(worksheet, currentColumn + AnalogInputNameColumn, currentRow)).Trim(),
			                              Nominal = nominal,
			                              Oscillography =
			                                  !string.IsNullOrEmpty(
			                                      ExcelHelper.GetTrimmedText(
			                                          ExcelHelper.GetCell(worksheet,
			                                                              currentColumn + AnalogInputOscillographyColumn,
			                                                              currentRow)))
			                          };
                
                AnalogInputs.Add(analogInput);

				currentRow++;
			}
		}
	}
}
