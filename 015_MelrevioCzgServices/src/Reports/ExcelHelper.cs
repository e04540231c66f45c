using System;
using System.Globalization;
using System.Text;
using System.Drawing;
using Melrevio.CzgServices.Properties;
using Excel = Microsoft.Office.Interop.Excel;
using System.Linq;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Вспомогательные функции для работы с Excel.
    /// </summary>
    public static class ExcelHelper
    {
        /// <summary>
        /// Задает ширину ячеек в строку 1 листа.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="startCol">Столбец с которого задаем ширину.</param>
        /// <param name="colsWidths">Значения ширины.</param>
        public static void SetSheetColsWidths(this Excel._Worksheet sheet, int startCol, params double[] colsWidths)
        {
            // Cells are 1-based, row first. With startCol 3, widths {10, 20} set columns C and D.
            for (int i = 0; i < colsWidths.Length; i++)
                ((Excel.Range) sheet.Cells[1, startCol + i]).ColumnWidth = colsWidths[i];
        }

        /// <summary>
        /// Задает ширину ячеек в строку 1 диапазона.
        /// </summary>
        /// <param name="range">Диапазон.</param>
        /// <param name="startCol">Столбец с которого задаем ширину.</param>
        /// <param name="colsWidths">Значения ширины.</param>
        public static void SetSheetColsWidths(this Excel.Range range, int startCol, params double[] colsWidths)
        {
            // GetCell takes column, then row, relative to the range. Setting ColumnWidth on one
            // cell resizes its whole column.
            for (int i = 0; i < colsWidths.Length; i++)
                range.GetCell(startCol + i, 1).ColumnWidth = colsWidths[i];
        }


        /// <summary>
        /// Позволяет получить герометрический регион в указанной области.
        /// </summary>
        /// <param name="sheet">Лист</param>
        /// <param name="left">Левый столбец.</param>
        /// <param name="top">Верхней строчка</param>
        /// <param name="width">Количество столбцов в регионе.</param>
        /// <param name="heigth">Количество строк в регионе.</param>
        public static Excel.Range GetRange(this Excel._Worksheet sheet, int left, int top, int width, int heigth = 1)
        {
            // Cells takes row first, while this method takes column first. Width and height count
            // cells inclusively: left 2, top 3, width 4, height 2 covers B3:E4.
            return sheet.get_Range(sheet.Cells[top, left], sheet.Cells[top + heigth - 1, left + width - 1]);
        }

        /// <summary>
        /// Позволяет получить герометрический регион в указанной области.
        /// </summary>
        /// <param name="sheet">Excel-лист.</param>
        /// <param name="range">Диапазон с клеток, которые требуется получить.</param>
        /// <param name="left">Левый столбец.</param>
        /// <param name="top">Верхняя строчка.</param>
        /// <param name="width">Количество столбцов в регионе.</param>
        /// <param name="heigth">Количество строк в регионе.</param>
        public static Excel.Range GetRange(this Excel._Worksheet sheet, Excel.Range range, int left, int top, int width, int heigth) {
            // Coordinates count from the top-left cell of range, not of the sheet. For a range
            // starting at C5, left 1 and top 1 give C5.
            return sheet.get_Range(range.Cells[top, left], range.Cells[top + heigth - 1, left + width - 1]);
        }

        /// <summary>
        /// Возвращает именованный диапазон.
        /// </summary>
        /// <param name="sheet">Excel-лист.</param>
        /// <param name="rangeName">Имя диапазона.</param>
        public static Excel.Range GetRange(this Excel._Worksheet sheet, string rangeName)
        {
            try
            {
                // An unknown name makes get_Range throw. The error is rethrown with the sheet and
                // range names, and the original is kept as the inner exception.
                return sheet.get_Range(rangeName, Type.Missing);
            }
            catch (Exception ex)
            {                
                throw new ExcelHelperException(string.Format(CultureInfo.CurrentCulture, Resources.ExcelCooperation_TheNamedRegionCanNotFoundSheet, sheet.Name, rangeName), ex);
            }
        }

        /// <summary>
        /// Позволяет получить одну ячейку.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="left">Колонка.</param>
        /// <param name="top">Строка.</param>
        public static Excel.Range GetCell(this Excel._Worksheet sheet, int left, int top)
        {
            return sheet.Cells[top, left] as Excel.Range;
        }

        /// <summary>
        /// Позволяет получить одну ячейку.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="cellName">Имя диапазона, которое соответствует ячейке.</param>
        public static Excel.Range GetCell(this Excel._Worksheet sheet, string cellName)
        {
            return GetRange(sheet, cellName);
        }

        /// <summary>
        /// Позволяет получить одну ячейку.
        /// </summary>
        /// <param name="range">Диапазон ячеек.</param>
        /// <param name="left">Колонка.</param>
        /// <param name="top">Строка.</param>
        public static Excel.Range GetCell(this Excel.Range range, int left, int top)
        {
            return range[top, left] as Excel.Range;
        }

        /// <summary>
        /// Позволяет получить группу строк.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="firstRow">Первая строка диапазона.</param>
        /// <param name="rowCount">Количество строк.</param>
        public static Excel.Range GetRows(this Excel._Worksheet sheet, int firstRow, int rowCount)
        {
            // Covers rowCount rows starting at firstRow, so rowCount 1 gives a single row.
            return sheet.get_Range(sheet.Rows[firstRow], sheet.Rows[firstRow + rowCount - 1]);
        }

        /// <summary>
        /// Позволяет получить группу столбцов.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="firstColumn">Первый столбец диапазона.</param>
        /// <param name="columnCount">Количество столбцов.</param>
        public static Excel.Range GetColumns(this Excel._Worksheet sheet, int firstColumn, int columnCount)
        {
            return sheet.get_Range(sheet.Columns[firstColumn], sheet.Columns[firstColumn + columnCount - 1]);
        }

        /// <summary>
        /// Позволяет получить группу столбцов.
        /// </summary>
        /// <param name="sheet">Лист.</param>
        /// <param name="rangeName">Имя диапазона ячеек, которое соответствуте столбцам.</param>
        public static Excel.Range GetColumns(this Excel._Worksheet sheet, string rangeName)
        {
            return sheet.Columns[rangeName];
        }

        /// <summary>
        /// Возвращает текст, сохраненный в ячейке.
        /// </summary>
        public static string GetText(this Excel.Range range) {
            // Text is the value as Excel displays it with formatting, not the underlying value.
            return range.Text.ToString();
        }

        /// <summary> Возвращает текст, сохраненный в ячейке, без пробелов 
        /// в начале и конце строки.
        /// </summary>
        public static string GetTrimmedText(this Excel.Range range) {
            return range.Text.ToString().Trim();
        }

        /// <summary>
        /// Возвращает логическое значение, сохраненное в ячейке.
        /// </summary>
        public static bool GetBool(this Excel.Range range) {
            // Only text that is exactly "1" after trimming counts as true. "TRUE", "1.0" or an
            // empty cell give false.
            return range.Text.ToString().Trim() == "1";
        }

        /// <summary>
        /// Возвращает текст, сохраненный в ячейке,
        /// возводя числа в нижнии индекс и переводя строки в нижний регистр,
        /// если на данный знак наложено это оформление
        /// </summary>
        public static string GetTextWithLowSubscript(this Excel.Range range) {
            StringBuilder result = new StringBuilder();
            var txt = range.Text.ToString();
            for (int i = 0; i < txt.Length; i++) {
                // Excel character positions start at 1, hence i + 1. Subscript characters are
                // lowercased with the current culture and others are kept. This makes one COM call
                // per character.
                result.Append((bool)range.get_Characters(i + 1, 1).Font.Subscript
                                  ? txt[i].ToString(CultureInfo.CurrentCulture).ToLower(CultureInfo.CurrentCulture)
                                  : txt[i].ToString(CultureInfo.CurrentCulture));
            }
            return result.ToString();
        }

        /// <summary>
        /// Выполняет конвертацию цвета из формата ARGB в ABGR.
        /// </summary>
        /// <param name="argb">Цвет в формате ARGB.</param>
        /// <returns>Цвет в формате ABGR.</returns>
        public static int ArgbToAbgr(int argb) {
            // BitConverter follows machine byte order; on little-endian, bytes 0 to 3 are blue,
            // green, red and alpha. Swapping bytes 0 and 2 exchanges red and blue and keeps alpha,
            // so 0xFF112233 becomes 0xFF332211, the order Excel colour values use.
            byte[] bytes = BitConverter.GetBytes(argb);
            byte[] invertedBytes = {bytes[2], bytes[1], bytes[0], bytes[3]};
            return BitConverter.ToInt32(invertedBytes, 0);
        }

        /// <summary>
        /// Возвращает значение цвета с сохранением изменений формата ARGB в ABGR в Excel.
        /// </summary>
        /// <param name="color">Цвет в типа Color.</param>
        public static int ColorToAbgr(Color color) {
            return ArgbToAbgr(color.ToArgb());
        }

        /// <summary>
        /// Возвращает количество страниц, необходимое для формирования отчета.
        /// </summary>
        public static int GetPrintingPagesCount(this Excel._Worksheet sheet) {
            // Counts pages only from page breaks: 2 horizontal and 1 vertical breaks give 3 × 2 =
            // 6 pages. A sheet with no breaks counts as one page.
            return (sheet.HPageBreaks.Count + 1) * (sheet.VPageBreaks.Count + 1);
        }

        /// <summary>
        /// Возвращает страницу по ее имени.
        /// </summary>
        public static Excel.Worksheet GetWorksheetByName(this Excel._Workbook workbook, string name) {
            // The comparison is ordinal and case-sensitive. A missing name returns null, whereas
            // GetSheet indexes Sheets directly and throws.
            return workbook.Worksheets.Cast<Excel.Worksheet>().FirstOrDefault(sheet => string.CompareOrdinal(sheet.Name, name) == 0);
        }

        /// <summary>
        /// Устанавливает необходимую ширину колонки.
        /// </summary>
        /// <param name="sheet">Excel-лист.</param>
        /// <param name="columnName">Имя колонки.</param>
        public static void AdjustColumnWidth(this Excel._Worksheet sheet, string columnName) {
            // Uses only the column of the named cell and autofits the whole column. An unknown
            // name raises ExcelHelperException from GetRange.
            GetColumns(sheet, GetCell(sheet, columnName).Column, 1).AutoFit();
        }

        /// <summary>
        /// Открывает файл с помощью Excel.
        /// </summary>
        /// <param name="workbooks">Коллекция открытых файлов.</param>
        /// <param name="fileName">Имя файла.</param>
        /// <param name="readOnly">Только для чтения.</param>
        public static Excel.Workbook Open(this Excel.Workbooks workbooks, string fileName, bool readOnly) {
            // Type.Missing lets Excel use its defaults for every optional argument. readOnly is
            // the third argument of Open.
            return workbooks.Open(fileName, Type.Missing, readOnly, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing, Type.Missing);
        }

        public static Excel.Worksheet GetSheet(this Excel.Workbook workbook, string sheetName) {
            // Sheets can also hold chart sheets, and a chart sheet with this name makes the cast
            // throw InvalidCastException.
            return (Excel.Worksheet)workbook.Sheets[sheetName];
        }

    }
}
