using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using System.Linq;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class ReceptCircuitsSheetGenerator : ExcelReportSheetGenerator<ReceptCircuitsSheetModel>
    {
        public override void Perform(Worksheet worksheet, ReceptCircuitsSheetModel sheetModel)
        {
            // With no blocks, the sheet stays as the template.
            if (sheetModel.BlockCount == 0)
                return;

            Range tableBodyLeftTop = ExcelHelper.GetCell(worksheet, "ReceptCircuits_TableBodyLeftTop");
            Range tableBodyTemplate = ExcelHelper.GetCell(worksheet, "ReceptCircuits_TableBodyTemplate");
            int blockNameColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_BlockName").Column;
            int blockAddressColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_BlockAddress").Column;
            int circuitNameColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_CircuitName").Column;
            int circuitFsNameColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_CircuitFSName").Column;
            int circuitRegistrationColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_CircuitRegistration").Column;
            int inputModbusAddressColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_InputModBusAddress").Column;
            int inputPLCColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_PLC").Column;
            int inputModbusAddressOpcColumn =
                ExcelHelper.GetCell(worksheet, "ReceptCircuits_InputModBusAddressOpc").Column;
            int inputPLCOpcColumn = ExcelHelper.GetCell(worksheet, "ReceptCircuits_PLCOpc").Column;
            // For older CZG versions the OPC columns are removed entirely. The loop below repeats
            // the same version check, so it never writes OPC cells for those versions.
            if (sheetModel.CzgConfig.CzgVersion < "4.5.0.8")
            {
                ExcelHelper.GetRange(worksheet, "ReceptCircuits_InputModBusAddressOpc").EntireColumn.Delete(null);
                ExcelHelper.GetRange(worksheet, "ReceptCircuits_PLCOpc").EntireColumn.Delete(null);
            }

            // BlockCount << 4 is BlockCount × 16, for example 3 blocks give 48 template rows.
            ApplyTemplateToRegion(worksheet, tableBodyTemplate, tableBodyLeftTop, sheetModel.BlockCount << 4);

            var rowIndex = tableBodyLeftTop.Row;
            foreach (int blockIndex in Enumerable.Range(0, sheetModel.BlockCount))
            {
                ExcelHelper.GetCell(worksheet, blockNameColumn, rowIndex).Value2
                    = sheetModel.GetBlockName(blockIndex);
                ExcelHelper.GetCell(worksheet, blockAddressColumn, rowIndex).Value2
                    = sheetModel.GetBlockAddress(blockIndex);

                // One register per block, so the third block (index 2) reads base + 2.
                int modbusAddress = sheetModel.ModBusAddress + blockIndex;
                ExcelHelper.GetCell(worksheet, inputModbusAddressColumn, rowIndex).Value2
                    = GetModBusAddress(modbusAddress);
                ExcelHelper.GetCell(worksheet, inputPLCColumn, rowIndex).Value2
                    = GetPLCAddress(modbusAddress);

                // The OPC area holds only OpcServerPrcBlockSize registers; with the default 30,
                // blocks from index 30 on get no OPC address.
                if (sheetModel.CzgConfig.CzgVersion >= "4.5.0.8" && blockIndex < sheetModel.OpcServerPrcBlockSize)
                {
                    int modbusAddressOpc = sheetModel.ModBusAddressOpc + blockIndex;
                    ExcelHelper.GetCell(worksheet, inputModbusAddressOpcColumn, rowIndex).Value2
                        = GetModBusAddress(modbusAddressOpc);
                    ExcelHelper.GetCell(worksheet, inputPLCOpcColumn, rowIndex).Value2
                        = GetPLCAddress(modbusAddressOpc);
                }

                // circuitCount serves both as the row offset inside the block and as the circuit
                // index passed to the registration lookup. This pairs each name with the
                // registration at the same position.
                int circuitCount = 0;
                foreach (var circuitName in sheetModel.GetBlockCircuitNames(blockIndex))
                {
                    ExcelHelper.GetCell(worksheet, circuitNameColumn, rowIndex + circuitCount).Value2
                        = circuitName;
                    ExcelHelper.GetCell(worksheet, circuitFsNameColumn, rowIndex + circuitCount).Value2
                        = circuitName;
                    ExcelHelper.GetCell(worksheet, circuitRegistrationColumn, rowIndex + circuitCount).Value2
                        = sheetModel.GetBlockCircutRegistration(blockIndex, circuitCount);
                    circuitCount++;
                }

                // Every block moves down exactly 16 rows, matching the region sized above, however
                // many circuits it has.
                rowIndex += 16;
            }

            tableBodyTemplate = ExcelHelper.GetRange(worksheet, "ReceptCircuits_OpcTableBodyTemplate");
            // The OPC table uses the same block-times-16 row count and the "Prc" registrator group
            // name.
            GenerateOpcDataTable(worksheet, tableBodyTemplate, sheetModel.BlockCount << 4, sheetModel.GetRegistratorGroupName);

            ExcelHelper.AdjustColumnWidth(worksheet, "ReceptCircuits_TableBodyLeftTop");
        }
    }
}
