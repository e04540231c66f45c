using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.Reports;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    /// <summary>
    /// Класс для генерации регистрации состояния DSP
    /// </summary>
    internal class RegStateDSPSheetGenerator : ExcelReportSheetGenerator<RegStateDSPSheetModel>
    {
        #region Overrides of ExcelReportSheetGenerator<RegStateDSPSheetModel>
        
        /// <summary>
        /// Выполнить генерацию листа.
        /// </summary>
        /// <param name="worksheet">Вычислительная книга, с которой предполагается работать.</param>
        /// <param name="sheetModel">Модель генерации листа.</param>
        public override void Perform(Excel.Worksheet worksheet, RegStateDSPSheetModel sheetModel)
        {
            var leftTopBodyCell = ExcelHelper.GetCell(worksheet, "CabinetDiagnostics_TableBodyLeftTop");
            Excel.Range bodyTemplateCell = ExcelHelper.GetCell(worksheet, "CabinetDiagnostics_TableBodyTemplate");
            int signalNameColumn =
                ExcelHelper.GetCell(worksheet, "CabinetDiagnostics_SignalName").Column;

            int signalFsNameColumn =
                ExcelHelper.GetCell(worksheet, "CabinetDiagnostics_SignalFSName").Column;

            int signalRegistrationColumn =
                ExcelHelper.GetCell(worksheet, "CabinetDiagnostics_SignalRegistration").Column;


            int modBusAddressColumn =
                ExcelHelper.GetCell(worksheet, "RegStateDSP_ModBusAddress").Column;

            int plcAddressColumn =
                ExcelHelper.GetCell(worksheet, "RegStateDSP_PLC").Column;

            int modBusAddressOpcColumn =
                ExcelHelper.GetCell(worksheet, "RegStateDSP_ModBusAddressOpc").Column;

            int plcAddressOpcColumn =
                ExcelHelper.GetCell(worksheet, "RegStateDSP_PLCOpc").Column;

            if (sheetModel.CzgConfig.CzgVersion < "4.5.0.8")
            {
                // The column numbers above are read before these two columns are removed.
                ExcelHelper.GetRange(worksheet, "RegStateDSP_ModBusAddressOpc").EntireColumn.Delete();
                ExcelHelper.GetRange(worksheet, "RegStateDSP_PLCOpc").EntireColumn.Delete();
            }

            var count = sheetModel.SignalsCount;
            // Pads the row count up to whole 16-flag blocks: 37 signals gives 37 % 16 = 5, so 11
            // is added for 48 rows; exact multiples and zero are unchanged.
            if (count % 16 != 0)
                count += (16 - count % 16);

            ApplyTemplateToRegion(worksheet, bodyTemplateCell, leftTopBodyCell, count);

            // A signal with index i always goes to row hightIndex + i, so a disabled signal leaves
            // its row empty instead of shifting later signals up.
            var hightIndex = leftTopBodyCell.Row;

            // Only signals whose model entry is marked to be shown in ARM are written.
            foreach (var signalIndex in Enumerable.Range(0, sheetModel.SignalsCount).Where(sheetModel.SignalEnabled))
            {

                ExcelHelper.GetCell(worksheet, signalNameColumn, hightIndex + signalIndex).Value2 =
                    sheetModel.GetSignalName(signalIndex);

                // The FS name column receives the same signal name as the name column.
                ExcelHelper.GetCell(worksheet, signalFsNameColumn, hightIndex + signalIndex).Value2 =
                    sheetModel.GetSignalName(signalIndex);

                ExcelHelper.GetCell(worksheet, signalRegistrationColumn, hightIndex + signalIndex).Value2 =
                    sheetModel.GetSignalRegistration(signalIndex);

            }

            var shift = 0;
            for (int i = 0; i < count; i++)
            {
                // Each 16-row block shares one address and shift counts the blocks: with 48 rows,
                // rows 0, 16 and 32 get ModBusAddress, +1 and +2.
                if (i % 16 == 0)
                {
                    int modbusAddress = sheetModel.ModBusAddress + shift;

                    ExcelHelper.GetCell(worksheet, modBusAddressColumn, hightIndex + i).Value2 =
                        GetModBusAddress(modbusAddress);

                    ExcelHelper.GetCell(worksheet, plcAddressColumn, hightIndex + i).Value2 =
                        GetPLCAddress(modbusAddress);


                    // OPC addresses are limited to OpcServerDspStateFlagsSize blocks, because size
                    // << 4 is size * 16 rows: a size of 2 fills rows 0 and 16 only.
                    if ((sheetModel.CzgConfig.CzgVersion >= "4.5.0.8") && (i < sheetModel.OpcServerDspStateFlagsSize << 4))
                    {
                        int modbusAddressOpc = sheetModel.ModBusAddressOpc + shift;

                        ExcelHelper.GetCell(worksheet, modBusAddressOpcColumn, hightIndex + i).Value2 =
                            GetModBusAddress(modbusAddressOpc);

                        ExcelHelper.GetCell(worksheet, plcAddressOpcColumn, hightIndex + i).Value2 =
                            GetPLCAddress(modbusAddressOpc);
                    }
                    shift++;
                }
            }



            //OPC
            bodyTemplateCell = ExcelHelper.GetRange(worksheet, "CabinetDiagnostics_OpcTableBodyTemplate");
            // The OPC table uses the padded row count, not the raw signal count, together with the
            // StateDSP group name.
            GenerateOpcDataTable(worksheet, bodyTemplateCell, count, sheetModel.GetRegistratorGroupName);
        }
        #endregion
    }
}
