/*
 * Reads relay blocks from a sheet laid out in column bands. Row 1 is scanned column by column, and
 * a cell matching a type-and-name header starts a block. The circuits below it, from row 3 down to
 * the first row with an empty fixing cell, are read from columns at fixed offsets from the header
 * column. Each circuit gets its FS address, a name joined from two cells, a signal-fixing flag and
 * a return delay.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using Melrevio.CzgServices.Utils;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.CZGImport
{
	internal class RelayBlocksSheetParser_v6 : ExcelFunctionalSchemeSheetParser
	{
		/// <summary>
		/// Column constants are offsets from the header column, while the row constants are
		/// absolute: header in row 1, circuits from row 3.
		/// </summary>
		private static class RelayBlockDataStructureMarkup
		{
			public const int CircuitFSAddressColumn = 0;
            public const int RelayFixing = 1;
			public const int CircuitNameColumn = 2;
			public const int CircuitNameSuffixColumn = CircuitNameColumn + 1;
			public const int CircuitReturnDt = CircuitNameColumn + 2;

			public const int BlokcTypeRow = 1;
			public const int CircuitsStartRow = 3;
		}

		private const int BaseRow = 1;		
		public IList<BlockData> RelayBlocks { get; private set; }

		public override void Read(_Worksheet worksheet, MetadataTable metadata)
		{
			RelayBlocks = new List<BlockData>();

			int currentColumn = 1;

		    while (currentColumn <= worksheet.UsedRange.Columns.Count)
		    {
				string blockDataString = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn, RelayBlockDataStructureMarkup.BlokcTypeRow));
				// "ABC.x (Q1)" gives blockType "ABC" and blockName "Q1"; the optional dotted part
				// is dropped, and the name must close the text in parentheses.
				Match blockPreambuleMatch = Regex.Match(blockDataString, @"^(?<blockType>\w+)\s*(\.\s*\w+\s*)?\((?<blockName>.+)\)$");
				
				if (! blockPreambuleMatch.Success)
				{
					currentColumn++;
					continue;
				}

				string blockType = blockPreambuleMatch.Groups["blockType"].Value;
		        string blockName = blockPreambuleMatch.Groups["blockName"].Value;
                
                var blockData = new BlockData {Name=blockName, LibBlockName = blockType};
                // The block is listed before its circuits are read, and the same object is filled
                // afterwards, so the list entry ends up complete.
                RelayBlocks.Add(blockData);

                blockData.Circuits.Clear();

                int currentRow = RelayBlockDataStructureMarkup.CircuitsStartRow;

                while (true)
                {
                    string relayFixingType = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn+RelayBlockDataStructureMarkup.RelayFixing, currentRow));
                    // An empty fixing cell ends the block's circuit list, so no blank rows may sit
                    // between circuits.
                    if (string.IsNullOrEmpty(relayFixingType))
                        break;
                    
                    // Name and suffix are joined with a space and then trimmed, so an empty suffix
                    // leaves no trailing space.
                    string circuitName = (
                        ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn+RelayBlockDataStructureMarkup.CircuitNameColumn, currentRow)) 
                        + " " + ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn + RelayBlockDataStructureMarkup.CircuitNameSuffixColumn, currentRow))
                    ).Trim();

                    string circuitReturnDtString = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn + RelayBlockDataStructureMarkup.CircuitReturnDt, currentRow));
                    double circuitReturnDtNum;
                    // The delay cell is taken as milliseconds, so 150 becomes 150 ms; text that
                    // does not parse gives a zero delay.
                    if (!Parser.TryParseDouble(circuitReturnDtString, out circuitReturnDtNum) )
                        circuitReturnDtNum = 0;

                    // SignalFixing is true only for a fixing cell exactly equal to "S" under
                    // ordinal comparison, so "s" or any other text counts as false.
                    blockData.Circuits.Add(new BlockCircuitData(circuitName)
                    {
                        FSAddress = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, currentColumn + RelayBlockDataStructureMarkup.CircuitFSAddressColumn, currentRow)),
                        SignalFixing = string.CompareOrdinal(relayFixingType, "S") == 0,
                        ReturnDt = TimeSpan.FromMilliseconds(circuitReturnDtNum)
                    });

                    currentRow++;
                }

			    // The scan moves one column past the header, so the columns inside the block's
			    // band are also tested against the header pattern and skipped unless they match.
			    currentColumn++;

		    }
		}		
	}
}
