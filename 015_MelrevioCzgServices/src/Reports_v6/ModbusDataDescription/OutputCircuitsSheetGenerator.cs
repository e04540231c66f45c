using System.Linq;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class OutputCircuitsSheetGenerator : ExcelReportSheetGenerator<OutputCircuitsSheetModel>
    {
        public override void Perform(Worksheet worksheet, OutputCircuitsSheetModel sheetModel)
        {
            // No digital output blocks leaves the sheet untouched.
            if (sheetModel.BlockCount == 0)
                return;

            var tableBodyLeftTopCell = ExcelHelper.GetCell(worksheet, "OutputCircuits_TableBodyLeftTop");
            var bodyTemplateCell = ExcelHelper.GetCell(worksheet, "OutputCircuits_TableBodyTemplate");
            var blockNameColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockName").Column;
            var blockAddressColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockAddress").Column;
            var blockCircuitNameColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockCircuitName").Column;
            var blockCircuitFSNameColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockCircuitFSName").Column;
            var blockCircuitRegistrationColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockCircuitRegistration").Column;
            var blockModbusAddressColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockModbusAddress").Column;
            var blockPLCColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockPLC").Column;
            var blockModbusAddressOpcColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockModbusAddressOpc").Column;
            var blockPLCOpcColumnIndex = ExcelHelper.GetCell(worksheet, "OutputCircuits_BlockPLCOpc").Column;

            // Older configurations lose both OPC columns; the OPC cells below are written only
            // under the opposite version check.
            if (sheetModel.CzgConfig.CzgVersion < "4.5.0.8")
            {
                ExcelHelper.GetRange(worksheet, "OutputCircuits_BlockModbusAddressOpc").EntireColumn.Delete();
                ExcelHelper.GetRange(worksheet, "OutputCircuits_BlockPLCOpc").EntireColumn.Delete();
            }

            // Padding the running total after each block equals summing per-block padded sizes,
            // e.g. blocks of 5 and 20 circuits give 16, then 16 + 20 = 36, padded to 48 rows.
            int outputCircuitsSheetSize = 0;
            for (int blockIndex = 0; blockIndex < sheetModel.BlockCount; blockIndex++)
            {
                outputCircuitsSheetSize += sheetModel.GetBlockCircuitNames(blockIndex).Count();
                if (outputCircuitsSheetSize % 16 != 0)
                    outputCircuitsSheetSize += 16 - (outputCircuitsSheetSize % 16);
            }

            // Template formatting covers the whole padded area, including the empty filler rows.
            ApplyTemplateToRegion(worksheet, bodyTemplateCell, tableBodyLeftTopCell, outputCircuitsSheetSize);

            var rowIndex = tableBodyLeftTopCell.Row;
            // Counts the words written so far across all blocks, so addresses continue from block
            // to block instead of restarting at the base.
            var processedOutCiRowCount = 0;

            foreach (int blockIndex in Enumerable.Range(0, sheetModel.BlockCount))
            {
                // Block name and address go only on the block's first row.
                ExcelHelper.GetCell(worksheet, blockNameColumnIndex, rowIndex).Value2 = sheetModel.GetBlockName(blockIndex);
                ExcelHelper.GetCell(worksheet, blockAddressColumnIndex, rowIndex).Value2 = sheetModel.GetBlockAddress(blockIndex);

                int outCircuitIndex = 0;
                foreach (string outCircuitName in sheetModel.GetBlockCircuitNames(blockIndex))
                {
                    // Every 16th circuit of a block begins a new word; in the 5-and-20 example,
                    // words 0, 1 and 2 land on sheet rows 0, 16 and 32 below the top.
                    if (outCircuitIndex % 16 == 0)
                    {
                        // Word address is the base plus the words already written, e.g. base 100
                        // gives 100, 101 and 102 for those three words.
                        int modBusAddress = sheetModel.ModBusAddrss + processedOutCiRowCount;
                        ExcelHelper.GetCell(worksheet, blockModbusAddressColumnIndex, rowIndex + outCircuitIndex).Value2 = GetModBusAddress(modBusAddress);
                        ExcelHelper.GetCell(worksheet, blockPLCColumnIndex, rowIndex + outCircuitIndex).Value2 = GetPLCAddress(modBusAddress);

                        // The limit is compared against the total word count across blocks, not the
                        // index inside the block.
                        if (sheetModel.CzgConfig.CzgVersion >= "4.5.0.8" && processedOutCiRowCount < sheetModel.OpcServerOutMatrSize)
                        {
                            int modBusAddressOpc = sheetModel.ModBusAddrssOpc + processedOutCiRowCount;
                            ExcelHelper.GetCell(worksheet, blockModbusAddressOpcColumnIndex, rowIndex + outCircuitIndex).Value2 = GetModBusAddress(modBusAddressOpc);
                            ExcelHelper.GetCell(worksheet, blockPLCOpcColumnIndex, rowIndex + outCircuitIndex).Value2 = GetPLCAddress(modBusAddressOpc);
                        }

                        processedOutCiRowCount++;
                    }

                    ExcelHelper.GetCell(worksheet, blockCircuitNameColumnIndex, rowIndex + outCircuitIndex).Value2 = outCircuitName;
                    ExcelHelper.GetCell(worksheet, blockCircuitFSNameColumnIndex, rowIndex + outCircuitIndex).Value2 = outCircuitName;
                    // The circuit's position in the block's name list is also used as the index
                    // into the block's output circuit list for the registration mark.
                    ExcelHelper.GetCell(worksheet, blockCircuitRegistrationColumnIndex, rowIndex + outCircuitIndex).Value2 = sheetModel.GetBlockCircutRegistration(blockIndex, outCircuitIndex);
                    outCircuitIndex++;
                }

                // Moves to the next block's first row by the same padded size used when sizing the
                // table, so a block of 20 moves down 32 rows.
                int blockSize = sheetModel.GetBlockCircuitNames(blockIndex).Count();
                if (blockSize % 16 != 0)
                    blockSize += 16 - (blockSize % 16);

                rowIndex += blockSize;
            }

            bodyTemplateCell = ExcelHelper.GetRange(worksheet, "OutputCircuits_OpcTableBodyTemplate");
            // The OPC table uses the padded total row count and the MatrixOut group name.
            GenerateOpcDataTable(worksheet, bodyTemplateCell, outputCircuitsSheetSize, sheetModel.GetRegistratorGroupName);

            ExcelHelper.AdjustColumnWidth(worksheet, "OutputCircuits_TableBodyLeftTop");
        }
    }
}
