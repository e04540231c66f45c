/*
 * Builds the registrator sheet: a merged title row, a summary line with the total size of all
 * groups, and a table with one row per group from a DataForRegistratorReportSheetDataProvider.
 * Generate formats the title and table blocks and writes captions and widths. It then walks the
 * groups once, writing each group's fields and adding its size to a running total. That total is
 * written twice after the loop, under the last table row and in the summary cell above the table,
 * so it must be complete before either is set.
 */
using System;
using System.Drawing;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports
{
    public class DataForRegistratorReportSheetGenerator : ReportSheetGenerator
    {
        private const int TableColumnCount = 5;

        /// <summary>
        /// Captions and widths are index-aligned with the five table columns counted by
        /// TableColumnCount.
        /// </summary>
        private readonly string[] TableColumnHeaders = new[]
                                                        {
            "№ Группы", "Размер группы упакованной в 16-разрядные слова", "Наименование группы", 
            "Категория данных", "Примечание" };

        private readonly double[] TableColumnWidths = new[]
                                                       {
            7.2, 14.6, 16.6, 19.5, 32.3 };

        /// <summary>
        /// Layout derives from the indents: the title is in row 3 and the table in column 2 from
        /// row 7. The summary sits in row 5 between them.
        /// </summary>
        private const int LeftIndent = 1;
        private const int TopIndent = 2;
        private const int LeftIndentWidth = 3;

        private const int HeaderTop = TopIndent + 1;
        private const int TableLeft = LeftIndent + 1;
        private const int TableTop = TopIndent + 5;
        private const double SheetHeaderHeight = 47.2;

        public DataForRegistratorReportSheetDataProvider DataProvider
        {
            get { return base.DataProvider as DataForRegistratorReportSheetDataProvider; }
        }

        public DataForRegistratorReportSheetGenerator(DataForRegistratorReportSheetDataProvider dataProvider)
            : base(dataProvider) { }

        public override void Generate(Worksheet sheet, ReportOptions rptOptions)
        {
            sheet.Name = "Информация для регистратора";

            ExcelHelper.GetCell(sheet, 1, 1).EntireColumn.ColumnWidth = LeftIndentWidth;

            // Sheet name row...
            Range hdr = ExcelHelper.GetRange(sheet, TableLeft, HeaderTop, TableColumnCount, 1);
            hdr.Merge();
            hdr.FormulaLocal = "Информация для регистратора";
            hdr.VerticalAlignment = XlVAlign.xlVAlignCenter;
            hdr.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            hdr.Borders.Weight = XlBorderWeight.xlThin;
            hdr.EntireRow.RowHeight = SheetHeaderHeight;
            hdr.Interior.Color = Color.FromArgb(204, 255, 204).ToArgb();
            hdr.Font.Bold = true;
            hdr.Font.Size = 16;

            // The table covers the caption row plus one row per group; the total written later
            // lies one row below and is outside this bordered block.
            Range table = ExcelHelper.GetRange(sheet, TableLeft, TableTop, TableColumnCount,
                                               1 + DataProvider.RegistratorGroupCount);
            table.Borders.Weight = XlBorderWeight.xlMedium;
            table.WrapText = true;
            // Relative to the table, column 2 over all rows receives the fill.
            ExcelHelper.GetRange(sheet, table, 2, 1, 1,
                                 1 + DataProvider.RegistratorGroupCount).Interior.Color =
                Color.FromArgb(192, 192, 192).ToArgb();
            table.VerticalAlignment = XlVAlign.xlVAlignCenter;

            //
            // Column headers...
            //
            Range tableHeaders = ExcelHelper.GetRange(sheet, table, 1, 1, TableColumnCount, 1);
            tableHeaders.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            tableHeaders.Font.Bold = true;
            for (int hIdx = 0; hIdx < TableColumnCount; ++hIdx)
            {
                ExcelHelper.GetCell(tableHeaders, hIdx + 1, 1).FormulaLocal = TableColumnHeaders[hIdx];
                ExcelHelper.GetCell(tableHeaders, hIdx + 1, 1).EntireColumn.ColumnWidth = TableColumnWidths[hIdx];
            }

            // On data rows, columns 3 to 5 are left aligned and columns 1 and 2 centred.
            ExcelHelper.GetRange(sheet, table, 3, 2, 3, DataProvider.RegistratorGroupCount).HorizontalAlignment =
                XlHAlign.xlHAlignLeft;
            ExcelHelper.GetRange(sheet, table, 1, 2, 2, DataProvider.RegistratorGroupCount).HorizontalAlignment =
                XlHAlign.xlHAlignCenter;

            // Running sum of group sizes; it stays 0 when there are no groups, and both total
            // cells then show 0.
            int overallSize = 0;
            for (int grpIdx = 0; grpIdx < DataProvider.RegistratorGroupCount; ++grpIdx)
            {
                // Номер группы
                ExcelHelper.GetCell(table, 1, grpIdx + 2).FormulaLocal = grpIdx + 1;

                // Размер группы
                ExcelHelper.GetCell(table, 2, grpIdx + 2).FormulaLocal = DataProvider.GetRegistratorGroupSize(grpIdx);
                overallSize += DataProvider.GetRegistratorGroupSize(grpIdx);

                // Наименование группы
                ExcelHelper.GetCell(table, 3, grpIdx + 2).FormulaLocal =
                    DataProvider.GetRegistratorGroupName(grpIdx);

                // Категория данных
                ExcelHelper.GetCell(table, 4, grpIdx + 2).FormulaLocal =
                    DataProvider.GetRegistratorGroupDataCategory(grpIdx);

                // Примечание
                ExcelHelper.GetCell(table, 5, grpIdx + 2).FormulaLocal =
                    DataProvider.GetRegistratorGroupDescription(grpIdx);
            }

            for (int r = 0; r < DataProvider.RegistratorGroupCount + 1; ++r)
                ExcelHelper.GetCell(table, 1, r + 1).EntireRow.AutoFit();

            // The total goes in column 2 just below the last group row; with group sizes 4 and 6
            // it reads "Итого: 10" in table row 4.
            ExcelHelper.GetCell(table, 2, 1 + DataProvider.RegistratorGroupCount + 1).FormulaLocal =
                "Итого: " + overallSize;

            // Offsets are relative to the title in sheet row 3, so row 3 here is sheet row 5.
            // Columns 1 to 4 of that row are merged for the summary label, and column 5 holds the
            // value.
            Range tableRemark = ExcelHelper.GetRange(sheet, hdr, 1, 3, 4, 1);
            tableRemark.Merge();
            tableRemark.Borders.Weight = XlBorderWeight.xlMedium;
            tableRemark.Font.Bold = true;
            tableRemark.VerticalAlignment = XlVAlign.xlVAlignCenter;
            tableRemark.HorizontalAlignment = XlHAlign.xlHAlignLeft;
            tableRemark.FormulaLocal = "Общий размер всех групп упакованных в 16-разрядные слова";

            // Reuses the variable for the last title column in that same row, which shows the
            // total followed by the unit word, e.g. "10 слов".
            tableRemark = ExcelHelper.GetCell(hdr, 5, 3);
            tableRemark.Borders.Weight = XlBorderWeight.xlMedium;
            tableRemark.VerticalAlignment = XlVAlign.xlVAlignCenter;
            tableRemark.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            tableRemark.FormulaLocal = string.Format(System.Globalization.CultureInfo.CurrentCulture,
                "{0} слов", overallSize);
        }
    }
}
