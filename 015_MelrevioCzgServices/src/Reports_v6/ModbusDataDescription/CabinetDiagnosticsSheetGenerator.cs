using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Range=Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class CabinetDiagnosticsSheetGenerator : ExcelReportSheetGenerator<CabinetDiagnosticsSheetModel>
    {
        public override void Perform(Worksheet worksheet, CabinetDiagnosticsSheetModel sheetModel)
        {
            var leftTopCell = worksheet.GetCell("CabinetDiagnostics_TableBodyLeftTop");
            var templateRows = worksheet.GetCell("CabinetDiagnostics_TableBodyTemplate");
            int nameColumn = worksheet.GetCell("CabinetDiagnostics_SignalName").Column;
            int fsnameColumn = worksheet.GetCell("CabinetDiagnostics_SignalFSName").Column;
            int registrationColumn = worksheet.GetCell("CabinetDiagnostics_SignalRegistration").Column;
            int modBusAddressColumn = worksheet.GetCell("CabinetDiagnostics_SignalModBusAddress").Column;
            int plcColumn = worksheet.GetCell("CabinetDiagnostics_SignalPLC").Column;
            int modBusOpcAddressColumn = worksheet.GetCell("CabinetDiagnostics_SignalModBusAddressOpc").Column;
            int plcOpcColumn = worksheet.GetCell("CabinetDiagnostics_SignalPLCOpc").Column;

            // Older versions have no OPC area, so both OPC columns are removed from the sheet.
            if (sheetModel.CzgConfig.CzgVersion < (CZGLib.CZG.Version.CZGVersion)"4.5.0.8")
            {
                worksheet.GetRange("CabinetDiagnostics_SignalModBusAddressOpc").EntireColumn.Delete();
                worksheet.GetRange("CabinetDiagnostics_SignalPLCOpc").EntireColumn.Delete();
            }
            // Rounds up to a multiple of sixteen: 20 signals give 32 rows, 16 give 16 and 0 gives
            // 0.
            int l = sheetModel.SignalsCount;
            if (l%16 != 0)
                l += 16 - l%16;

            ApplyTemplateToRegion(worksheet, templateRows, leftTopCell, l);

            int n = leftTopCell.Row;

            foreach (var i in System.Linq.Enumerable.Where(System.Linq.Enumerable.Range(0, sheetModel.SignalsCount),
                                                           sheetModel.SignalEnabled))
            {
                // The row is n + i rather than a running counter, so disabled events leave blank
                // rows and every row stays aligned with its event index.
                worksheet.GetCell(nameColumn, n + i).Value2 = sheetModel.GetSignalName(i);
                worksheet.GetCell(fsnameColumn, n + i).Value2 = sheetModel.GetSignalName(i);
                worksheet.GetCell(registrationColumn, n + i).Value2 = sheetModel.GetSignalRegistration(i);
            }

            int j = 0;
            // Only rows 0, 16, 32 and so on get addresses, and j counts those blocks as the word
            // offset. For example, 32 rows put base+0 at row n and base+1 at row n+16.
            for (int k = 0; k < l; k++)
                if (k % 16 == 0)
                {
                    int w = sheetModel.ModBusAddress + j;
                    worksheet.GetCell(modBusAddressColumn, n + k).Value2 = GetModBusAddress(w);
                    worksheet.GetCell(plcColumn, n + k).Value2 = GetPLCAddress(w);

                    // The OPC pair is written only while j is below OpcServerPswSize shifted left
                    // by four, that is, times sixteen. The version test repeats the condition used
                    // for deleting the columns.
                    if (sheetModel.CzgConfig.CzgVersion >= (CZGLib.CZG.Version.CZGVersion)"4.5.0.8" && j < (sheetModel.OpcServerPswSize << 4))
                    {
                        int p = sheetModel.ModBusAddressOpc + j;
                        worksheet.GetCell(modBusOpcAddressColumn, n + k).Value2 = GetModBusAddress(p);
                        worksheet.GetCell(plcOpcColumn, n + k).Value2 = GetPLCAddress(p);
                    }
                    j++;
                }


            templateRows = worksheet.GetRange("CabinetDiagnostics_OpcTableBodyTemplate");
            GenerateOpcDataTable(worksheet, templateRows, l, sheetModel.GetRegistratorGroupName);
        }
    }
}
