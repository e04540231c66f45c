/*
 * Reads sensor outputs from an analog blocks sheet by walking down fixed columns row by row. A
 * cell in the block name column that ends in a parenthesized code starts a new current block. Each
 * later row whose sensor output cell holds an integer becomes a SensorOutputData tied to that
 * block. Rows advance by the height of the output cell's merge area, so a merged group is read
 * once.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Text.RegularExpressions;
using Microsoft.Office.Interop.Excel;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.CZGImport
{
	internal class AnalogBlocksSheetParser_v6 : ExcelFunctionalSchemeSheetParser
	{
		private const int BaseColumn = 2;
		private const int BaseRow = 1;
		private const int SensorBlockNameColumn = 9;
		private const int AnalogInputNumberColumn = 11;
		private const int SensorOutputNumberColumn = 12;
	
		public IList<SensorOutputData> SensorOutputs { get; private set; }

		public override void Read(_Worksheet worksheet, MetadataTable metadata)
		{			
			SensorOutputs = new List<SensorOutputData>();

			int currentRow = BaseRow;

			// Until the first header row is met, outputs share this empty block; after that, each
			// block object is shared by reference by all of its outputs.
			var block = new BlockData();
			while (currentRow <= worksheet.UsedRange.Rows.Count)
			{
				// For text ending in "(K3-XY)" the first group gives Name "K3-XY" and the digits
				// give CassetteIndex 3 - 1 = 2; the parenthesized code must end the cell text.
				Match match = Regex.Match(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, SensorBlockNameColumn, currentRow)), @"\((\D(\d+)-.+)\)$");
				if (match.Success)
				{
					block = new BlockData
					        	{
					        		CassetteIndex = int.Parse(match.Groups[2].Value) - 1, 
					        		Name = match.Groups[1].Value
					        	};
				}

				string sensorOutputNumberString = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, SensorOutputNumberColumn, currentRow));
				string analogInputNumberString = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, AnalogInputNumberColumn, currentRow));

				int sensorOutputNumber;
				if (!string.IsNullOrEmpty(sensorOutputNumberString) && int.TryParse(sensorOutputNumberString, NumberStyles.Integer, CultureInfo.CurrentCulture, out sensorOutputNumber))
				{
					int analogInputNumber;
					// A missing or non-numeric analog input number does not drop the output; it is
					// stored as 0.
					if (!int.TryParse(analogInputNumberString, NumberStyles.Integer, CultureInfo.CurrentCulture, out analogInputNumber))
					{
						analogInputNumber = 0;
					}

                    SensorOutputs.Add(new SensorOutputData
					{
						Number = sensorOutputNumber,
						AnalogInputNumber = analogInputNumber,
						Block = block
					});
				}

				// An unmerged cell's merge area is the cell itself, so the row moves by at least
				// one; an output cell merged over three rows moves it by three.
				currentRow += ExcelHelper.GetCell(worksheet, SensorOutputNumberColumn, currentRow).MergeArea.Rows.Count;
			}
		}
	}
}
