/*
 * Builds the discrete-inputs worksheet. Generate writes the header, a one-column numbering table
 * at column 2, the signal names table from column 3, then optional Modbus and OPC tables, each
 * placed after the previous one's width. Table data starts at row 12, under a two-row header at
 * row 10. The numbering table marks 16-row words with medium borders and restarts a 1–32 count for
 * each receiving block, and Generate labels the first five rows as service receiving circuits.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using System.Reflection;

namespace Melrevio.CzgServices.Reports
{
    public class PrcReportSheetGenerator : SignalsReportSheetGenerator
    {
        #region Свойства
        /// <summary>
        /// Поставщик данных
        /// </summary>
        public ModBusReportPrcDataProvider DataProvider 
        { 
            // The as-cast gives null when the base holds a provider of another type.
            get 
            {
                return base.DataProvider as ModBusReportPrcDataProvider;
            }
        }
        #endregion


        #region Конструкторы
        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataProvider"></param>
        public PrcReportSheetGenerator(ModBusReportPrcDataProvider dataProvider) : base(dataProvider)
        {
        }
        #endregion


        #region Методы

        /// <summary>
        /// Построение таблицы номеров ПРЦ и соответствующих им приемников
        /// </summary>
        /// <param name="sheet">Страница схемы в Экселе</param>
        /// <param name="left">Левая</param>
        /// <param name="top">Верхняя</param>
        /// <param name="dataProvider">Поставщик данных</param>
        protected void GeneratePrcNumberTable(Worksheet sheet, int left, int top, ModBusReportPrcDataProvider dataProvider)
        {
            Range rngHeader = ExcelHelper.GetRange(sheet, left, top, 1, 2);
            ExcelHelper.SetSheetColsWidths(rngHeader, 1, 2.6);

            string[] header = new[] { "№" };
            int[] spans = new[] { 1 };
            GenerateTableHeader(sheet, rngHeader, 1, spans, header);

            // The row count is SignalCount rounded up to a multiple of 16, so 20 signals gives 2
            // words and 32 rows.
            int columnsCount = dataProvider.SignalCount / 16;
            if (dataProvider.SignalCount % 16 > 0) columnsCount++;
            int totalCount = columnsCount << 4;
            Range rngTable = ExcelHelper.GetRange(sheet, left, top + 2, 1, totalCount);
            rngTable.Borders.Weight = XlBorderWeight.xlThin;
            rngTable.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            rngTable.VerticalAlignment = XlVAlign.xlVAlignCenter;
            rngTable.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            Range rngVertical = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 1, totalCount);
            rngVertical.HorizontalAlignment = XlHAlign.xlHAlignRight;

            // A medium bottom border closes every 16th row (relative rows 16, 32, …), one per
            // word.
            int rnum = 16;
            for (int i = 0; i < columnsCount; i++)
            {
                ExcelHelper.GetRange(sheet, rngTable, 1, rnum, 1, 1).
                    Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                rnum += 16;
            }


            // Numbers go to the fixed sheet column 2 from row 12, which matches left = 2 and top +
            // 2 for the arguments Generate passes. Each block gets 1–32, so block 1 starts at row
            // 12 + 32 = 44.
            int prcCount = dataProvider.Config.BlockList.ReceptBlocksCount;
            for (int ci =0; ci < prcCount; ci++)
            {
                int rrow = 12 + (ci << 5);
                for (int rr = 0; rr < 32; rr++) ExcelHelper.GetCell(sheet, 2, rrow + rr).FormulaR1C1 = (rr + 1);
            }
        }

        #endregion

        #region Base Members

        public override void Generate(Worksheet sheet, ReportOptions rptOptions)
        {
            sheet.Name = "Дискретные входы";
            // 13 columns = 1 number + 5 signal-name + 4 Modbus + 3 for the spacer and OPC. Each
            // missing option takes its columns off.
            int colspan = 13;
            if (!rptOptions.ModbusDataExist) colspan -= 4;
            if (!rptOptions.OpcTagsExist) colspan -= 3;
            BuildReportHeader(sheet, this.DataProvider.Config, DataProvider.GroupName, 2, 3, colspan);
            ExcelHelper.GetCell(sheet, 1, 11).EntireRow.RowHeight = 47.3;
            ExcelHelper.GetCell(sheet, 1, 1).ColumnWidth = 1.3;

            int y = 2;
            GeneratePrcNumberTable(sheet, y, 10, DataProvider);
            y++;
            GenerateSignalsNamesTable(sheet, y, 10, DataProvider);
            // Bolds columns 5–6 on rows 12–16, the five rows that the label below marks.
            ExcelHelper.GetRange(sheet, y + 2, 12, 2, 5).Font.Bold = true;
            
            // Column 7 over the first 16 table rows is unmerged, then re-merged as rows 12–16
            // holding the wrapped label and rows 17–27 left empty.
            ExcelHelper.GetRange(sheet, y + 4, 12, 1, 16).UnMerge();
            Range rngSvrc = ExcelHelper.GetRange(sheet, y + 4, 12, 1, 5);
            rngSvrc.Merge(Missing.Value);
            ExcelHelper.GetRange(sheet, y + 4, 17, 1, 11).Merge(Missing.Value);
            rngSvrc.ColumnWidth = 8.2;
            rngSvrc.WrapText = true;
            rngSvrc.FormulaR1C1 = "Служебные приёмные цепи";
            rngSvrc.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;

            // Modbus then starts at column 8, the spacer is column 12 and OPC starts at 13.
            y += 5;
            if (rptOptions.ModbusDataExist)
            {
                GenarateModbusRTUDataTable(sheet, y, 10, DataProvider);
                y += 4;
            }

            if (rptOptions.OpcTagsExist)
            {
                ExcelHelper.GetCell(sheet, y, 1).ColumnWidth = 2.6;
                y++;

                GenarateOPCServerDataTable(sheet, y, 10, DataProvider);
                y += 2;
            }           
        }

        #endregion
    }
}
