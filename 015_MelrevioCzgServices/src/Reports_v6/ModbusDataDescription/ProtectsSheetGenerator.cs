/*
 * Fills the protections sheet of the Modbus report with a base address, one row per protection and
 * one Modbus register for each group of 16 protections. Layout comes from named cells in the
 * workbook template. The template body is first stretched to the protection count rounded up to
 * 16. Then the rows are written, with the register address and PLC address only on the first row
 * of each 16-row group. An OPC data table sized to the same rounded count finishes the sheet. The
 * sheet model must already be initialized so its address, count and names are available.
 */
using System.Linq;

using Microsoft.Office.Interop.Excel;

using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG.Registrator;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class ProtectsSheetGenerator : ExcelReportSheetGenerator<ProtectsSheetModel>
    {
        public override void Perform(Worksheet worksheet, ProtectsSheetModel sheetModel)
        {
            // With no protections, the sheet is left exactly as the template.
            if (sheetModel.ProtectCount == 0)
                return;

            ExcelHelper.GetCell(worksheet, "Protects_ModbusAddress").Value2 = sheetModel.ModBusAddrss;
            Range tableBodyLeftTop = ExcelHelper.GetCell(worksheet, "Protects_TableBodyLeftTop");
            Range tableBodyTemplate = ExcelHelper.GetCell(worksheet, "Protects_TableBodyTemplate");
            // Only the column numbers are kept from these named cells; row positions come from
            // tableBodyLeftTop.
            int signalNameColumn = ExcelHelper.GetCell(worksheet, "Protects_SignalName").Column;
            int signalShortNameColumn = ExcelHelper.GetCell(worksheet, "Protects_SignalFSName").Column;
            int signalRegistrationColumn = ExcelHelper.GetCell(worksheet, "Protects_SignalRegistration").Column;
            int blockModbusAddressColumn = ExcelHelper.GetCell(worksheet, "Protects_BlockModbusAddress").Column;
            int blockPLCColumn = ExcelHelper.GetCell(worksheet, "Protects_BlockPLC").Column;

            // Rounds up to whole 16-row register blocks, for example 20 becomes 20 + (16 − 4) =
            // 32, and 32 stays 32.
            var roundedUpProtectCustom = sheetModel.ProtectCount;
            if (roundedUpProtectCustom % 16 != 0)
                roundedUpProtectCustom += 16 - roundedUpProtectCustom % 16;

            // The template is applied to the rounded count, so the last register block is fully
            // formatted even when partly empty.
            ApplyTemplateToRegion(worksheet, tableBodyTemplate, tableBodyLeftTop, roundedUpProtectCustom);

            var rowIndex = tableBodyLeftTop.Row;
            foreach (int protectIndex in Enumerable.Range(0, sheetModel.ProtectCount))
            {
                // Each register holds 16 protections, so protectIndex / 16 is the register offset;
                // for example, index 35 belongs to base + 2, whose address was written on the row
                // of index 32.
                if (protectIndex % 16 == 0)
                {
                    var modbusAddress =
                        sheetModel.ModBusAddrss + protectIndex / 16;
                    ExcelHelper.GetCell(worksheet, blockModbusAddressColumn, rowIndex).Value2 =
                        GetModBusAddress(modbusAddress);
                    ExcelHelper.GetCell(worksheet, blockPLCColumn, rowIndex).Value2 =
                        GetPLCAddress(modbusAddress);
                }

                ExcelHelper.GetCell(worksheet, signalNameColumn, rowIndex).Value2
                    = sheetModel.GetProtectSignalName(protectIndex);
                // The same protection name goes into both the full-name and short-name columns.
                ExcelHelper.GetCell(worksheet, signalShortNameColumn, rowIndex).Value2
                    = sheetModel.GetProtectSignalName(protectIndex);
                ExcelHelper.GetCell(worksheet, signalRegistrationColumn, rowIndex).Value2
                    = sheetModel.GetProtectSignalRegistration(protectIndex);
                rowIndex++;
            }

            // The OPC table uses the rounded count and the registrator group name from the model.
            tableBodyTemplate = ExcelHelper.GetRange(worksheet, "Protects_OpcTableBodyTemplate");
            GenerateOpcDataTable(worksheet, tableBodyTemplate, roundedUpProtectCustom, sheetModel.GetRegistratorGroupName);
        }
    }
}
