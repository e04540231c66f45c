/*
 * Reads the two name columns written by ChainsNamesSheetGenerator into chainsReceptNamesList and
 * chainsOutputNamesList, each scan starting under its header. A blank cell ends a column only when
 * CheckEndOfList finds the whole following run blank, so short gaps are kept as empty strings.
 */
using System.Collections.Generic;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.Reports;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    internal class ChainsNamesSheetParser : ExcelFunctionalSchemeSheetParser
    {
        /// <summary>
        /// Read appends to both lists and never clears them.
        /// </summary>
        public List<string> chainsReceptNamesList = new List<string>();
        public List<string> chainsOutputNamesList = new List<string>();

        public ChainsNamesSheetParser(SheetParserLog log) : base(log) { }

        public override void Read(Excel._Worksheet worksheet, MetadataTable metadata)
        {
            var columns = new ChainsNamesColumnNames((Excel.Worksheet)worksheet);
            int rowIndex = columns.ChainsReceptNames.RowIndex + 1;

            while(true)
            {
                var chainName = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, columns.ChainsReceptNames.ColumnIndex, rowIndex));
                // For example, names in rows 5, 6 and 8 with row 7 blank give "a", "b", "", "c",
                // and the scan stops at row 9.
                if(string.IsNullOrEmpty(chainName) && CheckEndOfList(worksheet, columns.ChainsReceptNames.ColumnIndex, rowIndex))
                    break;
                chainsReceptNamesList.Add(chainName);
                rowIndex++;
            }

            rowIndex = columns.ChainsOutputNames.RowIndex + 1;
            while(true)
            {
                var chainName = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, columns.ChainsOutputNames.ColumnIndex, rowIndex));
                if(string.IsNullOrEmpty(chainName) && CheckEndOfList(worksheet, columns.ChainsOutputNames.ColumnIndex, rowIndex))
                    break;
                chainsOutputNamesList.Add(chainName);
                rowIndex++;
            }
        }

        /// <summary>
        /// 200 ячеек пустых подряд может быть только в конце документа. Таким образом мы проверяем, дошли ли мы до конца документа
        /// </summary>
        private bool CheckEndOfList(Excel._Worksheet worksheet, int columnIndex, int rowIndex)
        {
            // Checks rows rowIndex through rowIndex+199, the current row included, so 200
            // consecutive blanks mark the end; any text in that window lets the scan continue.
            for(int i = rowIndex; i < rowIndex + 200; i++)
                if(!string.IsNullOrEmpty(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, columnIndex, i))))
                    return false;
            return true;
        }
    }
}
