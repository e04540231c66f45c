/*
 * Fills the analog-inputs sheet. It first copies a block of template rows once per visible input,
 * then walks every input in the configuration and writes the visible ones into consecutive rows.
 * Each visible input takes six rows: three signals of two Modbus words each. The running word
 * index also advances by six for hidden inputs, so word numbers follow an input's position among
 * all inputs, not among the visible ones. Model getters supply the names and addresses, and
 * GetPLCAddress from the base generator formats the PLC column.
 */
using System.Linq;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Range=Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class AnalogInputsSheetGenertor : ExcelReportSheetGenerator<AnalogInputsSheetModel>
    {
        public override void Perform(Worksheet worksheet, AnalogInputsSheetModel sheetModel)
        {
            // With no visible input there is nothing to lay out, so the template rows stay as they
            // are.
            if (sheetModel.AnalogInputVisibleCount == 0)
                return;

            var leftTopCell = worksheet.GetRange("AnalogInputs_TableBodyLeftTop");
            var templateRows = worksheet.GetRange("AnalogInputs_TableBodyTemplateRows");
            int fsAddressColumn = worksheet.GetRange("AnalogInputs_AnalogInputFSAddress").Column;
            int fsNameColumn = worksheet.GetRange("AnalogInputs_AnalogInputFSName").Column;
            int phasenameNameColumn = worksheet.GetRange("AnalogInputs_AnalogInputPhaseFSName").Column;
            int signalNameNameColumn = worksheet.GetRange("AnalogInputs_SignalName").Column;
            int signalModBusAddressColumn = worksheet.GetRange("AnalogInputs_SignalWordNumber").Column;
            int signalModBusAddressNameColumn = worksheet.GetRange("AnalogInputs_SignalModBusAddress").Column;
            int signalPlcAddressNameColumn = worksheet.GetRange("AnalogInputs_SignalPLCAddress").Column;

            // The target block starts at the body's top row and spans the visible count times the
            // template height. For example, 3 visible inputs with a 6-row template give 18 rows.
            var visibleAnalogsTemlateRows = worksheet.GetRange(templateRows.Column, leftTopCell.Row,
                templateRows.Columns.Count, sheetModel.AnalogInputVisibleCount * templateRows.Rows.Count);
            templateRows.Copy(visibleAnalogsTemlateRows);

            int n = leftTopCell.Row;
            int signalIndex = 0;
            int visibleSignalIndex = 0;
            foreach (var i in Enumerable.Range(0, sheetModel.AnalogInputAllCount))
            {
                if (!sheetModel.GetAnalogInputVisible(i))
                {
                    // A hidden input still owns its six words, so later inputs keep the addresses
                    // they would have if every input were shown. For example, if input 0 is
                    // hidden, visible input 1 starts at word 6.
                    signalIndex += 6;
                }
                else
                {
                    // This number counts only visible inputs, starting from 1.
                    worksheet.GetCell(fsAddressColumn, n).Value2 = ++visibleSignalIndex;
                    worksheet.GetCell(fsNameColumn, n).Value2 = sheetModel.GetAnalogInputFSName(i);
                    worksheet.GetCell(phasenameNameColumn, n).Value2 = sheetModel.GetAnalogInputPhaseFSName(i);

                    foreach (var s in Enumerable.Range(0, 3))
                    {
                        // The signal name is written only on the first of the signal's two rows;
                        // the second row keeps whatever the template copy left in that column.
                        worksheet.GetCell(signalNameNameColumn, n).Value2 = sheetModel.GetAnalogInputSignalName(i, s);

                        for (int j = 0; j < 2; j++)
                        {
                            // Each word gets its own row, and the word number, hex Modbus address
                            // and PLC address on that row all come from the same signalIndex.
                            worksheet.GetCell(signalModBusAddressColumn, n).Value2 = signalIndex;
                            worksheet.GetCell(signalModBusAddressNameColumn, n).Value2 =
                                sheetModel.GetAnalogInputSignalModBusAddress(signalIndex);
                            worksheet.GetCell(signalPlcAddressNameColumn, n).Value2 =
                                GetPLCAddress(sheetModel.GetAnalogInputSignalPlcAddress(signalIndex));

                            signalIndex++;
                            n++;
                        }
                    }
                }
            }
        }
    }
}
