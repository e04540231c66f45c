/*
 * Fills the matrix inputs sheet of the Modbus report from a MatrixInputsSheetModel that must
 * already be initialized. Perform first writes the cabinet header cells derived from the client
 * name, then finds the table columns through named cells and drops the two OPC columns for
 * configurations older than 4.5.0.8. It copies the body template over a row count padded to a
 * multiple of 16 and writes one row per matrix input. Word-level values (word number, Modbus and
 * PLC addresses) go only on the first row of each 16-input word. It ends with the shared OPC data
 * table and the column widths.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;

namespace Melrevio.CzgServices.Reports_v6.ModbusDataDescription
{
    internal class MatrixInputsSheetGenerator : ExcelReportSheetGenerator<MatrixInputsSheetModel>
    {
        public override void Perform(Worksheet worksheet, MatrixInputsSheetModel sheetModel)
        {
            // With no matrix inputs nothing is written, not even the header cells, and the
            // template rows stay as they are.
            if (sheetModel.MatrixInputCount == 0)
                return;

            var shkafCell = ExcelHelper.GetCell(worksheet, "Shkaf");
            var shkafModelNumberCell = ExcelHelper.GetCell(worksheet, "Shkaf_ModelNumber");
            var shkafNameCell = ExcelHelper.GetCell(worksheet, "Shkaf_ClientName");
            var shkafNumCell = ExcelHelper.GetCell(worksheet, "Shkaf_ClientNum");

            shkafCell.FormulaR1C1 = "ШЭ";
            // Greedy capture of the text between the literal prefix and the last hyphen, e.g. a
            // name of "ШЭ12-34-5" gives "12-34"; with no match the cell gets an empty string.
            var shkafModelNumber = Regex.Match(sheetModel.CzgConfig.Client.Name, @"ШЭ(?<shkafModelNumber>.*)-");
            shkafModelNumberCell.FormulaR1C1 = shkafModelNumber.Success ? shkafModelNumber.Groups["shkafModelNumber"].Value : string.Empty;
            // Everything after the first seven characters of the client name; a name of seven
            // characters or fewer gives an empty name.
            string shkafName = sheetModel.CzgConfig.Client.Name.Length > 7
                ? sheetModel.CzgConfig.Client.Name.Substring(7, sheetModel.CzgConfig.Client.Name.Length - 7)
                : string.Empty;

            // Checks for both the Latin and the Cyrillic letter, case-insensitively in the current
            // culture, and removes only one trailing character.
            if (shkafName.EndsWith("A", true, null) || shkafName.EndsWith("А", true, null))
            {
                shkafName = shkafName.Remove(shkafName.Length - 1);
            }

            shkafNameCell.FormulaR1C1 = shkafName;
            shkafNumCell.FormulaR1C1 = sheetModel.CzgConfig.Client.Num;

            var tableBodyLeftTopCell = ExcelHelper.GetCell(worksheet, "MatrixInputs_TableBodyLeftTop");
            // Only the column numbers of these named cells are used; each row's cells are
            // addressed by column plus a row offset from the body's top-left row.
            var numberColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputNumber").Column;
            var fSAddressColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputFSAddress").Column;
            var nameColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputName").Column;
            var fSNameColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputFSName").Column;
            var eventNumberColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputEventNumber").Column;
            var eventWordNumberColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputEventWordNumber").Column;
            var eventBitNumberInWordColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputEventBitNumberInWord").Column;
            var modBusAddressColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputModBusAddress").Column;
            var plcColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_PLC").Column;
            var registrationColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputRegistration").Column;
            var modBusAddressOpcColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_InputModBusAddressOpc").Column;
            var plcOpcColumnIndex = ExcelHelper.GetCell(worksheet, "MatrixInputs_PLCOpc").Column;

            if (sheetModel.CzgConfig.CzgVersion < "4.5.0.8")
            {
                ExcelHelper.GetRange(worksheet, "MatrixInputs_InputModBusAddressOpc").EntireColumn.Delete();
                ExcelHelper.GetRange(worksheet, "MatrixInputs_PLCOpc").EntireColumn.Delete();
            }

            // Rounds the row count up to whole 16-input words, e.g. 37 inputs give 37 % 16 = 5,
            // plus 11, so 48 rows; 32 stays 32.
            int matrixInputsTableSize = sheetModel.MatrixInputCount;
            if (matrixInputsTableSize % 16 != 0)
                matrixInputsTableSize += 16 - matrixInputsTableSize % 16;

            var bodyTemplateCell = ExcelHelper.GetRange(worksheet, "MatrixInputs_TableBodyTemplate");
            // Target range has the template's columns, starts at the body's top row and spans the
            // padded row count, so the filler rows of the last word are formatted too.
            var tableBodyRange = ExcelHelper.GetRange(worksheet,
                bodyTemplateCell.Column,
                tableBodyLeftTopCell.Row,
                bodyTemplateCell.Columns.Count,
                matrixInputsTableSize);

            bodyTemplateCell.Copy(tableBodyRange);

            var rowIndex = tableBodyLeftTopCell.Row;

            // The row for input i is the top row plus i, and inputs follow ImosList order.
            foreach (int matrixInputIndex in Enumerable.Range(0, sheetModel.MatrixInputCount))
            {
                ExcelHelper.GetCell(worksheet, numberColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputNumber(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, fSAddressColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputFSAddress(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, nameColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputName(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, fSNameColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputName(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, eventNumberColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputEventNumber(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, eventBitNumberInWordColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputEventBitNumberInWord(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, registrationColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputRegistration(matrixInputIndex);

                // Only inputs whose index is a multiple of 16 start a word, so rows 0, 16, 32 and
                // so on carry the word-level columns while the other rows leave them blank.
                if (matrixInputIndex % 16 != 0)
                    continue;

                ExcelHelper.GetCell(worksheet, eventWordNumberColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputEventWordNumber(matrixInputIndex);
                ExcelHelper.GetCell(worksheet, modBusAddressColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputModBusAddress(matrixInputIndex);

                ExcelHelper.GetCell(worksheet, plcColumnIndex, rowIndex + matrixInputIndex).Value2 = GetPLCAddress(sheetModel.GetMatrixInputModBusAddressToInt(matrixInputIndex));

                // OpcServerImosBlockSize << 4 turns a word count into an input count, e.g. a block
                // size of 3 covers inputs 0 to 47; later words get no OPC address.
                if (sheetModel.CzgConfig.CzgVersion >= "4.5.0.8" && matrixInputIndex < (sheetModel.OpcServerImosBlockSize << 4))
                {
                    ExcelHelper.GetCell(worksheet, modBusAddressOpcColumnIndex, rowIndex + matrixInputIndex).Value2 = sheetModel.GetMatrixInputModBusAddressOps(matrixInputIndex);
                    ExcelHelper.GetCell(worksheet, plcOpcColumnIndex, rowIndex + matrixInputIndex).Value2 = GetPLCAddress(sheetModel.GetMatrixInputModBusAddressToIntOps(matrixInputIndex));
                }
            }

            bodyTemplateCell = ExcelHelper.GetRange(worksheet, "MatrixInputs_OpcTableBodyTemplate");
            // The OPC table gets the padded size, not the raw input count, together with the IMOS
            // registrator group name.
            GenerateOpcDataTable(worksheet, bodyTemplateCell, matrixInputsTableSize, sheetModel.GetRegistratorGroupName);

            ExcelHelper.AdjustColumnWidth(worksheet, "MatrixInputs_InputNumber");
        }
    }
}
