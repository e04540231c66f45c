/*
 * Fills one worksheet with a bordered table of current values from a
 * CurrentValuesReportSheetDataProvider. Generate lays out a merged title row, then a table whose
 * first row holds column captions and whose next rows hold one entry per value, asking the
 * provider for each field by index. Formatting is applied to whole blocks before the cells are
 * filled. Row heights are fitted last so they follow the wrapped text. The base class holds the
 * provider, and the typed DataProvider property narrows it.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports
{
    public class CurrentValuesReportSheetGenerator : ReportSheetGenerator
    {
        /// <summary>
        /// Captions in table column order: entry i goes to column i+1 and pairs with the width at
        /// the same index in TableColumnWidths.
        /// </summary>
        private readonly string[] TableColumnHeaders = new[]
                                                       {
                                                           "№", "Адрес данных", "Тип данных", "Использование",
                                                           "Наименование данных", "Категория данных", "Примечание"
                                                       };

        private readonly double[] TableColumnWidths = new[]
                                                      {
                                                          3.8, 10, 10, 16, 34, 21, 43
                                                      };

        private const int TableColumnCount = 7;

        /// <summary>
        /// Sheet rows and columns are 1-based. The title sits in row 3, and the table starts in
        /// column 2, row 5, leaving row 4 empty; column 1 is a narrow indent.
        /// </summary>
        private const int HeaderTop = 3;
        private const int TableLeft = 2;
        private const int TableTop = 5;
        private readonly double SheetHeaderHeight = 47.2;

        private readonly double LeftIndentWidth = 3;

        public CurrentValuesReportSheetDataProvider DataProvider
        {
            // The `as` cast yields null if the base provider is of another type; the constructor
            // only accepts the matching type.
            get { return base.DataProvider as CurrentValuesReportSheetDataProvider; }
        }

        public CurrentValuesReportSheetGenerator(CurrentValuesReportSheetDataProvider dataProvider)
            : base(dataProvider) { }

        public override void Generate(Worksheet sheet, ReportOptions rptOptions)
        {
            sheet.Name = "Текущие величины";

            // generate indentation...
            ExcelHelper.GetCell(sheet, 1, 1).EntireColumn.ColumnWidth = LeftIndentWidth;

            // Sheet name row...
            Range hdr = ExcelHelper.GetRange(sheet, TableLeft, HeaderTop, 7, 1);
            // The seven title cells are merged before text and formatting are set, so the title is
            // centred across the full table width.
            hdr.Merge();
            hdr.FormulaLocal = "Текущие величины( доступны по протоколу ModBus, через функцию №3 )";
            hdr.VerticalAlignment = XlVAlign.xlVAlignCenter;
            hdr.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            hdr.Borders.Weight = XlBorderWeight.xlThin;
            hdr.EntireRow.RowHeight = SheetHeaderHeight;
            hdr.Interior.Color = Color.FromArgb(204, 255, 204).ToArgb();
            hdr.Font.Bold = true;
            hdr.Font.Size = 16;

            // The table block is seven columns by one caption row plus CurrentValuesCount data
            // rows; with 3 values it covers sheet rows 5 to 8.
            Range table = ExcelHelper.GetRange(sheet, TableLeft, TableTop, 7, 1 + DataProvider.CurrentValuesCount);
            table.Borders.Weight = XlBorderWeight.xlMedium;
            table.WrapText = true;
            // Coordinates here are relative to the table: column 2 over all of its rows gets its
            // own fill.
            ExcelHelper.GetRange(sheet, table, 2, 1, 1, 1 + DataProvider.CurrentValuesCount)
                .Interior.Color =
                Color.FromArgb(192, 192, 192).ToArgb();
            table.VerticalAlignment = XlVAlign.xlVAlignCenter;

            //
            // Column headers...
            //
            Range tableHeaders = ExcelHelper.GetRange(sheet, table, 1, 1, 7, 1);
            tableHeaders.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            tableHeaders.Font.Bold = true;
            for (int hIdx = 0; hIdx < 7; ++hIdx)
            {
                ExcelHelper.GetCell(tableHeaders, hIdx + 1, 1).FormulaLocal = TableColumnHeaders[hIdx];
                ExcelHelper.GetCell(tableHeaders, hIdx + 1, 1).EntireColumn.ColumnWidth = TableColumnWidths[hIdx];
            }

            // These apply to data rows only, from table row 2: columns 5 to 7 are left aligned and
            // columns 1 to 4 centred.
            ExcelHelper.GetRange(sheet, table, 5, 2, 3, DataProvider.CurrentValuesCount).HorizontalAlignment =
                XlHAlign.xlHAlignLeft;
            ExcelHelper.GetRange(sheet, table, 1, 2, 4, DataProvider.CurrentValuesCount).HorizontalAlignment =
                XlHAlign.xlHAlignCenter;

            // Value idx goes to table row idx+2 because row 1 holds the captions. The address is
            // written as hex with at least four digits, so 10 becomes 0x000A.
            for (int idx = 0; idx < DataProvider.CurrentValuesCount; ++idx)
            {
                // Номер сигнала
                ExcelHelper.GetCell(table, 1, idx + 2).FormulaLocal = idx + 1;

                // Адрес сигнала
                ExcelHelper.GetCell(table, 2, idx + 2).FormulaLocal = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                    "0x{0:X4}", DataProvider.GetCurrentValueAddress(idx));

                // Тип данных
                ExcelHelper.GetCell(table, 3, idx + 2).FormulaLocal =
                    DataProvider.GetCurrentValueDataType(idx);

                // Использование
                ExcelHelper.GetCell(table, 4, idx + 2).FormulaLocal =
                    DataProvider.GetCurrentValueUsingType(idx);

                // Наименование данных
                ExcelHelper.GetCell(table, 5, idx + 2).FormulaLocal =
                    DataProvider.GetCurrentValueDataName(idx);

                // Категория данных
                ExcelHelper.GetCell(table, 6, idx + 2).FormulaLocal =
                    DataProvider.GetCurrentValueDataCategory(idx);

                // Примечание
                ExcelHelper.GetCell(table, 7, idx + 2).FormulaLocal =
                    DataProvider.GetCurrentValueDescription(idx);
            }

            // Rows are auto-fitted only after all text is written, since wrapped text makes height
            // depend on content. The loop covers the caption row plus every data row.
            for (int r = 0; r < DataProvider.CurrentValuesCount + 1; ++r)
                ExcelHelper.GetCell(table, 1, r + 1).EntireRow.AutoFit();
        }
    }
}
