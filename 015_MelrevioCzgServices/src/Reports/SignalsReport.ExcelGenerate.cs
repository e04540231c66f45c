/*
 * Builds the signals report worksheet through Excel interop: a shaded header band with object,
 * cabinet, terminal and group data, then side-by-side tables sharing a top row and a two-row
 * header. Generate derives the header width from the optional tables, then calls the names,
 * optional Modbus/RTU and optional OPC builders, advancing a running column by each table's width.
 * Every table body uses the same row count, signals rounded up to a multiple of 16, with a medium
 * line under each group, so a signal's row matches across tables. Cabinet and OPC tag texts are
 * formulas reading C1, D1, E1 and F1 of the sheet 'Сигналы защит и приемные цепи'.
 */
using System;
using System.Globalization;

using Excel = Microsoft.Office.Interop.Excel;
using System.Drawing;

using Melrevio.CZGLib.CZG;

using Words = Microsoft.Office.Interop.Word;
using System.Windows.Forms;

namespace Melrevio.CzgServices.Reports
{
    /// <summary>
    /// Класс автора отчета сигналов защит и приемных цепей
    /// </summary>
    public class SignalsReportSheetGenerator : ReportSheetGenerator
    {
        /// <summary>
        /// Начальная строка для таблиц документа
        /// </summary>
        protected const int TableFirstRow = 10;
        /// <summary>
        /// Количество строк для групповых заголовков таблиц
        /// </summary>
        protected const int TableHeaderHeight = 2;
        /// <summary>
        /// Начальная строка для вывода данных заголовка документа
        /// </summary>
        protected const int SheetHeaderTop = 3;
        /// <summary>
        /// Колонка в которой выводится первая таблица
        /// </summary>
        protected const int TableLeft = 2;
        /// <summary>
        /// Строка в которой выводится первая таблица
        /// </summary>
        protected const int TableTop = TableFirstRow;
        /// <summary>
        /// Первая строка данных таблиц
        /// </summary>
        protected const int TableFirstDataRow = TableFirstRow + TableHeaderHeight;

		/// <summary>
		/// Поставщик данных для автора генеарции Excel-отчета
		/// </summary>
		public SignalsReportSheetDataProvider DataProvider
		{
			// Re-typed view of the provider given to the constructor; the as-cast yields null if
			// the stored provider is of another type. The IMOS generator hides this property with
			// its own re-typed version.
			get { return base.DataProvider as SignalsReportSheetDataProvider; }
		}

		/// <summary>
		/// Конструктор класса автора отчета сигналов защит и приемных цепей
		/// </summary>
		/// <param name="dataProvider">Экземпляр класса SignalsReportSheetDataProvider</param>
		public SignalsReportSheetGenerator(SignalsReportSheetDataProvider dataProvider)
			: base(dataProvider)
		{
		}

		/// <summary>
		/// Сгенерировать заголовок виртуальной таблицы
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="czgConfig"></param>
		/// <param name="reportGroupName"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="width"></param>
		protected void BuildReportHeader(Excel.Worksheet sheet, CZGConfig czgConfig, string reportGroupName, int left, int top, int width)
		{
			// отрисовка заголовка отчета
			Excel.Range rngSolid = ExcelHelper.GetRange(sheet, left, top, width, 4);

			// Light green fill for the four-row band, rows top to top + 3 (rows 3 to 6 with
			// SheetHeaderTop = 3). Each of its rows is merged across the full width below, so the
			// text centers over all tables.
			rngSolid.Interior.Color = Color.FromArgb(0xCC, 0xFF, 0xCC).ToArgb();
			rngSolid.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
			rngSolid.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

			// рамка
			rngSolid.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
			rngSolid.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
			rngSolid.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
			rngSolid.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;

			// название объекта из конфигурации
			Excel.Range rng = ExcelHelper.GetRange(sheet, rngSolid, 1, 1, width, 1);

			// Row 1 of the band shows the object name in bold, merged over the full width.
			rng.Merge();
			rng.Value2 = czgConfig.Client.DeliveryName;
			rng.Font.Bold = true;

			// шкаф
			rng = ExcelHelper.GetRange(sheet, rngSolid, 1, 2, width, 1);
			rng.Merge();
			// FormulaLocal parses the text in Excel's UI language, so the Russian ТЕКСТ function
			// and the ';' separators need a matching locale. The cell shows 'Шкаф:  ' followed by
			// C1, then D1 padded to four digits, '-', and E1 padded to two. For example, C1 = X,
			// D1 = 12 and E1 = 3 give 'Шкаф:  X0012-03'.
			rng.FormulaLocal = "=\"Шкаф:  \"&'Сигналы защит и приемные цепи'!$C$1&ТЕКСТ('Сигналы защит и приемные цепи'!$D$1;\"0000\")&\"-\"&ТЕКСТ('Сигналы защит и приемные цепи'!$E$1;\"00\")";

			// объект защиты из конфигурации
			rng = ExcelHelper.GetRange(sheet, rngSolid, 1, 3, width, 1);
			rng.Merge();
			rng.Value2 = "Защищаемый объект:  " + czgConfig.Client.ProtectObject;

			// адрес терминала
			int terminalAddress = (czgConfig.Soft.TerminalAddress % 2 != 0) ? czgConfig.Soft.TerminalAddress : (czgConfig.Soft.TerminalAddress - 1);

			// terminalAddress, computed above, is the odd member of a terminal pair: an odd
			// address is kept and an even one is lowered by one, so both 7 and 8 print as '7, 8'.
			rng = ExcelHelper.GetRange(sheet, rngSolid, 1, 4, width, 1);
			rng.Merge();
			rng.Value2 = string.Format(CultureInfo.CurrentCulture, "Адрес терминала(ов):  {0}, {1}", terminalAddress, terminalAddress + 1);

			// группа
			Excel.Range rngGroupName = ExcelHelper.GetRange(sheet, left, top + 5, width, 1);

            // The group name goes at top + 5 (row 8). This leaves one blank row under the band and
            // one above the tables at TableFirstRow (row 10).
            rngGroupName.Merge();
            rngGroupName.Interior.Color = Color.FromArgb(0xCC, 0xFF, 0xCC).ToArgb();
            rngGroupName.FormulaR1C1 = reportGroupName;
			rngGroupName.Font.Bold = true;

			rngGroupName.Borders[Excel.XlBordersIndex.xlEdgeTop].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
            rngGroupName.Borders[Excel.XlBordersIndex.xlEdgeLeft].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
            rngGroupName.Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
            rngGroupName.Borders[Excel.XlBordersIndex.xlEdgeBottom].LineStyle = (Excel.XlLineStyle)Excel.XlLineStyle.xlContinuous;
		}

		/// <summary>
		/// Paints rngTableHeader as a gray, bordered, wrapping header and merges one block per
		/// header column, left to right. Each block is tableHeaderColumnWidths[i] sheet columns
		/// wide and TableHeaderHeight rows tall. Both arrays need at least tableHeaderColumnCount
		/// entries, and the spans should add up to the range width. Example: spans {2, 1, 2} over
		/// five columns merge columns 1-2, 3 and 4-5.
		/// </summary>
		protected static void GenerateTableHeader(Excel.Worksheet sheet, Excel.Range rngTableHeader, int tableHeaderColumnCount, int[] tableHeaderColumnWidths, string[] tableHeaderColumnTexts)
		{
			rngTableHeader.Interior.Color = ExcelHelper.ColorToAbgr(Color.LightGray);
			rngTableHeader.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
			rngTableHeader.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

			// The thin grid is set first; the medium outline is set afterwards so the grid does
			// not overwrite it.
			rngTableHeader.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
			rngTableHeader.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableHeader.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableHeader.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableHeader.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableHeader.WrapText = true;

			int columnNumber = 1;
			for (int tableColumnNumber = 0; tableColumnNumber < tableHeaderColumnCount; tableColumnNumber++)
			{
				// Blocks are placed 1-based relative to rngTableHeader; columnNumber accumulates
				// the previous spans, so each block starts right after the one before it.
				Excel.Range rng = ExcelHelper.GetRange(sheet, rngTableHeader, columnNumber, 1, tableHeaderColumnWidths[tableColumnNumber], TableHeaderHeight);

				rng.Merge();
				rng.FormulaR1C1 = tableHeaderColumnTexts[tableColumnNumber];

				columnNumber += tableHeaderColumnWidths[tableColumnNumber];
			}
		}

		/// <summary>
		/// Генерировать таблицу сигналов защит и приемных цепей
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="dataProvider"></param>
		protected void GenerateSignalsNamesTable(Excel.Worksheet sheet, int left, int top, SignalsReportSheetDataProvider dataProvider)
		{
			// Five sheet columns with widths 2.6, 3.2, 50, 8.6 and 4.8. The spans {2, 1, 2} put
			// the address caption over the prefix and address columns (1-2), the name over column
			// 3, and the designation over columns 4-5. Column 5 is later merged per group.
			Excel.Range rng = ExcelHelper.GetRange(sheet, left, top, 5, TableHeaderHeight);

			ExcelHelper.SetSheetColsWidths(rng, 1, new double[] { 2.6, 3.2, 50, 8.6, 4.8 });

			string[] headerTexts = new string[] { "Адрес в ФС", "Наименование сигнала", "Обознач. на функц. схеме(ФС)" };
			int[] headerColumnWidths = new int[] { 2, 1, 2 };
			GenerateTableHeader(sheet, rng, 3, headerColumnWidths, headerTexts);

			// Group count is the ceiling of SignalCount / 16 and the body gets 16 rows per group:
			// 37 signals give 3 groups and 48 rows.
			int signalCount = dataProvider.SignalCount;
			int cellRow = signalCount / 16;
			if (signalCount % 16 > 0)
				cellRow++;
			int tableRowCount = cellRow << 4;


			// The body starts right under the two header rows (row 12 when top is TableFirstRow).
			// Cells below are addressed 1-based relative to it.
			Excel.Range rngTableContent = ExcelHelper.GetRange(sheet, left, top + TableHeaderHeight, 5, tableRowCount);

			rngTableContent.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;

			rngTableContent.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			// The prefix column is right-aligned and the next three columns are left-aligned;
			// column 5 keeps the body's vertical centering only.
			Excel.Range col = ExcelHelper.GetRange(sheet, rngTableContent, 1, 1, 1, tableRowCount);
			col.HorizontalAlignment = Excel.XlHAlign.xlHAlignRight;
			col = ExcelHelper.GetRange(sheet, rngTableContent, 2, 1, 1, tableRowCount);
			col.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
			col = ExcelHelper.GetRange(sheet, rngTableContent, 3, 1, 1, tableRowCount);
			col.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
			col = ExcelHelper.GetRange(sheet, rngTableContent, 4, 1, 1, tableRowCount);
			col.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

			// First pass draws the group structure. For group g (dataRow = 16g) the medium line
			// goes under body row 16g + 16, and column 5 rows 16g + 1 to 16g + 16 merge into one
			// cell.
			int dataRow = 0;

			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				Excel.Range rngEventGroup = ExcelHelper.GetRange(sheet, rngTableContent, 1, dataRow + 16, 5, 1);

				rngEventGroup.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
				ExcelHelper.GetRange(sheet, rngTableContent, 5, dataRow + 1, 1, 16).Merge();

				dataRow += 16;
			}



			// Second pass writes the data: signal n goes to body row n + 1. Rows past SignalCount
			// in the last group stay empty, so 37 signals leave rows 38-48 blank.
			dataRow = 0;
			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				for (int eventNumberInGroup = 0; eventNumberInGroup < 16; eventNumberInGroup++)
				{
					int signalNumber = dataRow + eventNumberInGroup;
					if (signalNumber < dataProvider.SignalCount)
					{
						int signalRow = signalNumber + 1;

						ExcelHelper.GetCell(rngTableContent, 1, signalRow).FormulaR1C1 = dataProvider.GetSignalAddressPrefixInFS(signalNumber);
						ExcelHelper.GetCell(rngTableContent, 2, signalRow).FormulaR1C1 = dataProvider.GetSignalAddressInFS(signalNumber);
						// The text format is set before the value, so Excel keeps names as typed
						// instead of converting number-like or date-like text.
						ExcelHelper.GetCell(rngTableContent, 3, signalRow).NumberFormat = "@";
						ExcelHelper.GetCell(rngTableContent, 3, signalRow).FormulaR1C1 = dataProvider.GetSignalName(signalNumber);
						ExcelHelper.GetCell(rngTableContent, 4, signalRow).NumberFormat = "@";
						ExcelHelper.GetCell(rngTableContent, 4, signalRow).FormulaR1C1 = dataProvider.GetSignalNameInFS(signalNumber);
					}
				}

				dataRow += 16;
			}

			// AutoFit runs after filling, so columns 3 and 4 fit the longest name and designation
			// written; it replaces the widths 50 and 8.6 set at the start.
			ExcelHelper.GetRange(sheet, rngTableContent, 3, 1, 1, tableRowCount).EntireColumn.AutoFit();
			ExcelHelper.GetRange(sheet, rngTableContent, 4, 1, 1, tableRowCount).EntireColumn.AutoFit();
		}

		/// <summary>
		/// Сгенерировать таблицу данных ModBus/RTU
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="dataProvider"></param>
		protected void GenarateModbusRTUDataTable(Excel.Worksheet sheet, int left, int top, SignalsReportSheetDataProvider dataProvider)
		{
			// Four single-column headers: event number in group, word number, bit number in word,
			// and Modbus/RTU address.
			Excel.Range rng = ExcelHelper.GetRange(sheet, left, top, 4, TableHeaderHeight);

			ExcelHelper.SetSheetColsWidths(rng, 1, new double[] { 7.8, 6.2, 7.6, 7.6 });

			int[] headerColumnWidths = new int[] { 1, 1, 1, 1 };
			string[] headerTexts = new string[] { "№ coбытия в группе", "№ слова", "Номер бита в слове", "Адрес в ModBus/RTU" };
			GenerateTableHeader(sheet, rng, 4, headerColumnWidths, headerTexts);

			// выводим сообщение-справку
			Excel.Range cell = ExcelHelper.GetCell(rng, 4, 1);
			// Attaches an auto-sized help note to the fourth header cell, above the address
			// column.
			cell.AddComment("Данные адреса необходимо использовать при чтении состояния текущих величин");
			cell.Comment.Shape.TextFrame.AutoSize = true;

			// Uses the same 16-row grouping as the names table, so each word's rows sit beside the
			// same signals.
			int signalCount = dataProvider.SignalCount;
			int cellRow = signalCount / 16;
			if (signalCount % 16 > 0)
				cellRow++;
			int tableRowCount = cellRow << 4;


			Excel.Range rngTableContent = ExcelHelper.GetRange(sheet, left, top + TableHeaderHeight, 4, tableRowCount);

			rngTableContent.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;

			rngTableContent.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			rngTableContent.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;

			int dataRow = 0;

			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				// For each group, a medium line goes under its 16th row. The word-number cells
				// (column 2) and address cells (column 4) are merged over all 16 rows, since each
				// group of 16 bits maps to one word.
				Excel.Range groupRange = ExcelHelper.GetRange(sheet, rngTableContent, 1, dataRow + 16, 4, 1);

				groupRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
				ExcelHelper.GetRange(sheet, rngTableContent, 2, dataRow + 1, 1, 16).Merge();
                ExcelHelper.GetRange(sheet, rngTableContent, 4, dataRow + 1, 1, 16).Merge();

				dataRow += 16;
			}



			dataRow = 0;
			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				// dataRow = 16g is always below SignalCount because the group count is rounded up,
				// so the group's first signal exists. Its event number divided by 16 gives the
				// word index: first event number 35 gives word 2.
				int eventNumberInGroupStep = dataProvider.GetEventNumberInGroup(dataRow) / 16; // номер при выводе укручивается в 16

				ExcelHelper.GetCell(rngTableContent, 2, dataRow + 1).FormulaR1C1 = eventNumberInGroupStep;


				// The address is ModBusStartAddress plus the word index, written as four uppercase
				// hex digits. For example, start 0x0100 and word 2 give '0102'; the '@' format
				// keeps the leading zero.
				int modbusAddress = dataProvider.ModBusStartAddress + eventNumberInGroupStep;

				ExcelHelper.GetCell(rngTableContent, 4, dataRow + 1).NumberFormat = "@";
				ExcelHelper.GetCell(rngTableContent, 4, dataRow + 1).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "{0:X4}", modbusAddress);
				for (int eventNumberInGroup = 0; eventNumberInGroup < 16; eventNumberInGroup++)
				{
					int signalNumber = dataRow + eventNumberInGroup;
					int signalRow = signalNumber + 1;

					// Bit numbers 0-15 are written on every row of every group, padding rows
					// included; the event number in column 1 is written only for existing signals.
					ExcelHelper.GetCell(rngTableContent, 3, signalRow).FormulaR1C1 = eventNumberInGroup;

					if (signalNumber < dataProvider.SignalCount)
					{
						ExcelHelper.GetCell(rngTableContent, 1, signalRow).FormulaR1C1 = dataProvider.GetEventNumberInGroup(signalNumber);
					}
				}

				dataRow += 16;
			}
		}

		/// <summary>
		/// Сгенерировать таблицу данных для OPC-сервера
		/// </summary>
		/// <param name="sheet"></param>
		/// <param name="left"></param>
		/// <param name="top"></param>
		/// <param name="dataProvider"></param>
		protected static void GenarateOPCServerDataTable(Excel.Worksheet sheet, int left, int top, SignalsReportSheetDataProvider dataProvider)
		{
            // Builds its own two-level header instead of calling GenerateTableHeader: row 1 merges
            // the OPC address caption across both columns, and row 2 labels system A and system B,
            // with the same gray fill, grid and outline.
            Excel.Range rng = ExcelHelper.GetRange(sheet, left, top, 2, TableHeaderHeight);

            ExcelHelper.SetSheetColsWidths(rng, 1, new double[] { 23.2, 23.2 });


            rng.Interior.Color = ExcelHelper.ColorToAbgr(Color.LightGray);
            rng.HorizontalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rng.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;

            rng.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
            rng.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rng.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rng.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rng.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
            rng.WrapText = true;

            Excel.Range stepRng = ExcelHelper.GetRange(sheet, rng, 1, 1, 2, 1);
            
            stepRng.Merge();
            stepRng.FormulaR1C1 = "Адрес в OPC-сервере";

            ExcelHelper.GetCell(rng, 1, 2).FormulaR1C1 = "Система A";
            ExcelHelper.GetCell(rng, 2, 2).FormulaR1C1 = "Система B";


			int signalCount = dataProvider.SignalCount;
			int cellRow = signalCount / 16;
			if (signalCount % 16 > 0)
				cellRow++;
			int tableRowCount = cellRow << 4;


			Excel.Range rngTableContent = ExcelHelper.GetRange(sheet, left, top + TableHeaderHeight, 2, tableRowCount);

			rngTableContent.Borders.Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlThin;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeLeft].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeTop].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;
			rngTableContent.Borders[Excel.XlBordersIndex.xlEdgeRight].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;

			rngTableContent.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
			rngTableContent.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;

			// Starts at 16, so medium lines fall under body rows 16, 32, 48 and so on, the same
			// rows as the dataRow + 16 lines in the other tables.
			int dataRow = 16;

			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				Excel.Range groupRange = ExcelHelper.GetRange(sheet, rngTableContent, 1, dataRow, 2, 1);

				groupRange.Borders[Excel.XlBordersIndex.xlEdgeBottom].Weight = (Excel.XlBorderWeight)Excel.XlBorderWeight.xlMedium;

				dataRow += 16;
			}


            // string.Format template holding a Russian-locale Excel formula. {0} is the lowercase
            // system letter, {1} an offset added to F1, {2} the uppercase letter, and {3} the
            // event number plus one in three digits. The result is 'Sh' + D1 (4 digits) + '_' + E1
            // (2 digits). If D1 is one of the two listed values, '_' + F1 (2 digits) + {0}
            // follows; otherwise {2} + '_' + (F1 + {1}) follows. Then come '.', the registrator
            // group name and '.B' + {3}.
            string tagFormula = "=\"Sh\"" +
                                     "&ТЕКСТ('Сигналы защит и приемные цепи'!$D$1;\"0000\")" +
                                     "&\"_\"" +
                                     "&ТЕКСТ('Сигналы защит и приемные цепи'!$E$1;\"00\")" +
                                     "&ЕСЛИ( " + "ИЛИ('Сигналы защит и приемные цепи'!$D$1 = 1110; " +
                                     "'Сигналы защит и приемные цепи'!$D$1 = 1113)" +
                                     ";\"_\"&" + "ТЕКСТ('Сигналы защит и приемные цепи'!$F$1;\"00\")&\"{0}\";" +
                                     "\"{2}\"" +
                                     "&\"_\"" +
                                     "&ТЕКСТ('Сигналы защит и приемные цепи'!$F$1+{1};\"00\") )&\"." + dataProvider.RegistratorGroupName + ".B{3:D3}\"";

			// RegistratorGroupName is pasted into the template itself. A '{' or '}' in it would be
			// read by string.Format as part of a placeholder, and a double quote would end the
			// Excel string literal.
			dataRow = 0;
			for (int groupNumber = 0; groupNumber < cellRow; groupNumber++)
			{
				for (int eventNumberInGroup = 0; eventNumberInGroup < 16; eventNumberInGroup++)
				{
					// Every row of every group gets a pair of tags, padding rows included, since
					// signalNumber is not compared with SignalCount here.
					int signalNumber = dataRow + eventNumberInGroup;

                    // Column 1 is system A (letter a/A, offset 0) and column 2 is system B (letter
                    // b/B, offset 1). With D1 = 1234, E1 = 5, F1 = 7 and event number 4, A gives
                    // Sh1234_05A_07.<group>.B005 and B gives Sh1234_05B_08.<group>.B005. With D1 =
                    // 1110, A gives Sh1110_05_07a.<group>.B005.
                    ExcelHelper.GetCell(rngTableContent, 1, signalNumber + 1).FormulaLocal = string.Format(CultureInfo.CurrentCulture, tagFormula, "a", 0, "A", dataProvider.GetEventNumberInGroup(signalNumber) + 1);
                    ExcelHelper.GetCell(rngTableContent, 2, signalNumber + 1).FormulaLocal = string.Format(tagFormula, "b", 1, "B", dataProvider.GetEventNumberInGroup(signalNumber) + 1);
				}

				dataRow += 16;
			}

			// AutoFit runs after the tags are written, so both columns fit the computed text; it
			// replaces the 23.2 widths set with the header.
			ExcelHelper.GetRange(sheet, rngTableContent, 1, 1, 1, tableRowCount).EntireColumn.AutoFit();
			ExcelHelper.GetRange(sheet, rngTableContent, 2, 1, 1, tableRowCount).EntireColumn.AutoFit();
		}

        /// <summary>
		/// Метод формирования итогового отчета
		/// </summary>
        /// <param name="sheet">Страница отчета</param>
        /// <param name="rptOptions">Параметры отчета</param>
        public override void Generate(Excel.Worksheet sheet, ReportOptions rptOptions)
		{
			int tableTop = TableTop;
			// tableWidth starts at TableFirstDataRow = 12, which equals the full width of all
			// tables: names 5, Modbus/RTU 4, spacer 1 and OPC 2. Each missing optional table
			// removes its columns; without Modbus/RTU it is 12 - 4 = 8, and the header band is
			// drawn that wide.
			int tableWidth = TableFirstDataRow;

			// если нет блока данных ModBus/RTU
			if (!rptOptions.ModbusDataExist)
				tableWidth -= 4;

			// если нет блока данных для тэгов OPC-сервера
			if (!rptOptions.OpcTagsExist)
				tableWidth -= 3;


            // вывод заголовка отчета
            BuildReportHeader(sheet, DataProvider.Config, DataProvider.GroupName, 2, SheetHeaderTop, tableWidth);


			// регулировка ширины и высоты ячеек группового заголовка таблиц
			ExcelHelper.GetCell(sheet, 1, tableTop + 1).EntireRow.RowHeight = 47.3;
			// Row tableTop + 1 (row 11), the second header row, gets extra height for wrapped
			// header text; column 1 becomes a narrow margin before the tables at TableLeft = 2.
			ExcelHelper.GetCell(sheet, 1, 1).ColumnWidth = 1.3;

			// вывод списка сигналов защит и приемных цепей в виде таблицы
			int curleft = TableLeft;

			// The names table is always drawn and is five columns wide, so curleft moves by 5
			// after it.
			GenerateSignalsNamesTable(sheet, curleft, tableTop, DataProvider);

			curleft += 5;

			// данные таблицы ModBus/RTU
			if (rptOptions.ModbusDataExist)
			{
				// When present, the Modbus/RTU table takes the next four columns; when absent, the
				// OPC table shifts left into its place, matching the header width reduction.
				GenarateModbusRTUDataTable(sheet, curleft, tableTop, DataProvider);
				curleft += 4;
			}

			// данные таблицы OPC
			if (rptOptions.OpcTagsExist)
			{
				// Narrow empty spacer column before the OPC table; it is the 1 counted for the
				// spacer in tableWidth.
				ExcelHelper.GetCell(sheet, curleft, 1).ColumnWidth = 2.5;
				curleft++;

				GenarateOPCServerDataTable(sheet, curleft, tableTop, DataProvider);

				curleft += 2;
			}
		}
	}
}
