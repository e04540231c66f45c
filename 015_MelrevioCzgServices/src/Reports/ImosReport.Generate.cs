/*
 * Lays out the IMOS variant of the signals report on one worksheet. Generate first renames the
 * sheet, because the header and OPC tag formulas refer to the sheet by that name. It then sizes
 * the header band to the tables that will be present and places the tables left to right from a
 * running column, curleft, which it advances by each table's width. It reuses the inherited
 * header, names, Modbus/RTU and OPC builders, and puts its own two-column block between the
 * Modbus/RTU and OPC tables. That block has a two-row header with hidden help notes and a bordered
 * body sized to the signal count rounded up to whole groups of 16.
 */
using System;
using System.Windows;

using Excel = Microsoft.Office.Interop.Excel;

using Melrevio.CZGLib.CZG;


namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Класс автора отчета для ИМОС
    /// </summary>
    public class ImosReportSheetGenerator : SignalsReportSheetGenerator
    {
        /// <summary>
        /// Поставщик данных отчета об объекте ИМОС
        /// </summary>
        public ImosReportDataProvider DataProvider
        {
            // Re-typed view of the provider passed to the constructor; the as-cast yields null
            // when the stored provider is not an ImosReportDataProvider.
            get { return base.DataProvider as ImosReportDataProvider; }
        }

        /// <summary>
        /// Конструктор класса автора отчета для ИМОС
        /// </summary>
        /// <param name="dataProvider">Экземпляр класса ImosReportDataProvider</param>
        public ImosReportSheetGenerator(ImosReportDataProvider dataProvider)
            : base(dataProvider)
		{
        }

        /// <summary>
        /// Генерировать таблицу дополнительных данных ИМОС
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="dataProvider"></param>
        protected void GenarateAdditionalIMOSDataTable(Excel.Worksheet sheet, int left, int top, SignalsReportSheetDataProvider dataProvider)
        {
            // The header area is two columns by two rows at (left, top). Its height equals the
            // two-row header every table here uses, so the body can start at top + 2.
            Excel.Range rng = ExcelHelper.GetRange(sheet, left, top, 2, 2);

            // Widths 7.8 and 14.86 go to the block's first and second sheet columns; Generate
            // reserves exactly two columns for this block.
            ExcelHelper.SetSheetColsWidths(rng, 1, new double[] { 7.8, 14.86 });

            string[] headerTexts = new string[] { "Вид сигнализации", "Защищаемые подобъекты" };
            int[] headerColumnWidths = new int[] { 1, 1 };
            GenerateTableHeader(sheet, rng, 2, headerColumnWidths, headerTexts);

            // выводим сообщение-справку
            string[] messageBoxTexts = new string[] {
                "Примечание :\nВозможние виды сигнализации:\n- А – аварийная сигнализация\n- П – предупредительная сигнализация",
                "Примечание :\nЗащищаемые подобъекты :\n- Генератор\n- Трансформатор собственных нужд\nи т.д." };

            // Each note is attached to the first cell of its header column. cellColumn steps by
            // that column's span so it stays on GenerateTableHeader's merged cells: spans 1 and 1
            // give columns 1 and 2.
            int cellColumn = 1;
            for (int i = 0; i < 2; i++)
            {
                Excel.Range cell = ExcelHelper.GetCell(rng, cellColumn, 1);
                // The note is added hidden and auto-sized, so its multi-line text shows only on
                // hover and the note grows to fit it.
                cell.AddComment();
                cell.Comment.Visible = false;
                cell.Comment.Text(messageBoxTexts[i]);
                cell.Comment.Shape.TextFrame.AutoSize = true;

                cellColumn += headerColumnWidths[i];
            }


            // Rounds the signal count up to whole groups of 16 and sizes the body to that many
            // rows: 37 signals give 2 full groups plus a remainder, so 3 groups and 3 << 4 = 48
            // rows.
            int signalCount = dataProvider.SignalCount;
            int cellRow = signalCount / 16;
            if (signalCount % 16 > 0)
                cellRow++;
            int tableRowCount = cellRow << 4;


            Excel.Range rngTableContent = ExcelHelper.GetRange(sheet, left, top + 2, 2, tableRowCount);

            // Thin lines go on every cell first; the medium outline is set after them so it is not
            // overwritten.
            rngTableContent.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
            rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;

            rngTableContent.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rngTableContent.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;

            // Starts at 16 so the first medium line falls under body row 16, the last row of group
            // one, then under rows 32, 48 and so on, in line with the other tables' groups.
            int dataRow = 16;

            for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
            {
                Excel.Range groupRange = ExcelHelper.GetRange(sheet, rngTableContent, 1, dataRow, 2, 1);

                groupRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
                dataRow += 16;
            }
        }

        /// <summary>
		/// Перегружаемый метод формирования итогового отчета
		/// </summary>
        /// <param name="sheet">Страница отчета</param>
        /// <param name="rptOptions">Параметры отчета</param>
        public override void Generate(Excel.Worksheet sheet, ReportOptions rptOptions)
		{
            // переименовываем страницу
			sheet.Name = "Сигналы защит и приемные цепи";

            // 14 columns cover every table: names 5, Modbus/RTU 4, this block 2, spacer 1 and OPC
            // 2. Each missing optional table subtracts its share, so no OPC gives 14 - 3 = 11, and
            // the header band is drawn that wide.
            int rngTablesWidth = 14;
            if (!rptOptions.ModbusDataExist)
                rngTablesWidth -= 4;
            if (!rptOptions.OpcTagsExist)
                rngTablesWidth -= 3;

            // вывод заголовка отчета
            BuildReportHeader(sheet, DataProvider.Config, DataProvider.GroupName, 2, SheetHeaderTop, rngTablesWidth);

            // регулировка ширины и высоты ячеек группового заголовка таблиц
			ExcelHelper.GetCell(sheet, 1, TableFirstRow + 1).EntireRow.RowHeight = 47.3;
            // Row TableFirstRow + 1 (row 11), the second header row, is made tall for wrapped
            // header text; column 1 is narrowed to a margin because the tables start at TableLeft
            // = 2.
            ExcelHelper.GetCell(sheet, 1, 1).ColumnWidth = 1.3;

            // вывод списка сигналов защит и приемных цепей в виде таблицы
            int curleft = TableLeft;
            // All tables share this top row, so their 16-row groups line up row for row for the
            // same signals.
            int curtop = TableTop; 

            GenerateSignalsNamesTable(sheet, curleft, curtop, DataProvider);

            // Moves past the five columns of the names table. Each later table begins where the
            // previous one ends, so these increments must match the widths the builders use.
            curleft += 5;

            // данные таблицы ModBus/RTU
            if (rptOptions.ModbusDataExist)
            {
                // Optional table; when it is absent, the blocks to its right shift left by its
                // four columns, in step with the header width reduction.
                GenarateModbusRTUDataTable(sheet, curleft, curtop, DataProvider);
                curleft += 4;
            }

            // дополнительная таблица
            GenarateAdditionalIMOSDataTable(sheet, curleft, curtop, DataProvider);

            // Moves past this block's two columns.
            curleft += 2;

            // данные таблицы OPC
            if (rptOptions.OpcTagsExist)
            {
                // Narrow empty spacer column before the OPC table; it is the 1 counted for the
                // spacer in rngTablesWidth.
                ExcelHelper.GetCell(sheet, curleft, 1).ColumnWidth = 2.6;
                curleft++;

                GenarateOPCServerDataTable(sheet, curleft, TableTop, DataProvider);
            }
		}
    }
}
