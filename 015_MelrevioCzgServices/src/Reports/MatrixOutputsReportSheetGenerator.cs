/*
 * Builds the output-circuits worksheet of a report. Generate lays out tables left to right from
 * row 10: a block table, the signal names table, an optional Modbus table and an optional spacer
 * column with an OPC table. PostGenerate then rewrites the cells of circuits that belong to the
 * soft's ErrorBit or SrabBits sets with formulas that point at the 'Диагностика шкафа' sheet. Both
 * passes share one grid: table rows start at row 12 and each output block owns 32 rows, so a
 * circuit's row is 12 + block index * 32 + circuit Index. PostGenerate hard-codes the columns that
 * Generate produces, so a width change in one needs the same change in the other.
 */
using System.Collections.Generic;
using System.Globalization;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Microsoft.Office.Interop.Excel;
using Range = Microsoft.Office.Interop.Excel.Range;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;
using System.Reflection;

namespace Melrevio.CzgServices.Reports
{
    public class MatrixOutputsReportSheetGenerator : SignalsReportSheetGenerator
    {
        #region Свойства
        /// <summary>
        /// Поставщик данных
        /// </summary>
        public ModBusReportMatrixOutputDataProvider DataProvider
        {
            // Narrows the base provider with an as-cast, so it is null when the base holds a
            // provider of any other type.
            get
            {
                return base.DataProvider as ModBusReportMatrixOutputDataProvider;
            }
        }
        #endregion

        #region Конструкторы

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="dataProvider"></param>
        public MatrixOutputsReportSheetGenerator(ModBusReportMatrixOutputDataProvider dataProvider) : base(dataProvider)
        {
        }

        #endregion

        #region Методы

        /// <summary>
        /// Метод, отвечающий за построение таблицы с номерами блоков и адресами
        /// </summary>
        /// <param name="sheet"></param>
        /// <param name="left"></param>
        /// <param name="top"></param>
        /// <param name="dataProvider"></param>
        protected void GenarateBlocksDataTable(Worksheet sheet, int left, int top, ModBusReportMatrixOutputDataProvider dataProvider)
        {
            // The header is 3 columns by 2 rows at (left, top), so the data table starts at top +
            // 2, which is row 12 when Generate passes top = 10.
            Range rngHeader = ExcelHelper.GetRange(sheet, left, top, 3, 2);
            ExcelHelper.SetSheetColsWidths(rngHeader, 1, 3, 6.2, 6);

            string[] header = new[] { "№", "Имя блока в ФС", "Адрес блока в конф." };
            int[] spans = new[] { 1, 1, 1 };
            GenerateTableHeader(sheet, rngHeader, 3, spans, header);

            IList<CZGBlock> allBlocks = dataProvider.OutputBlocks;
            int blocksCount = allBlocks.Count;
            // Rows are rounded up to whole 16-row words. SignalCount 40 gives 40 / 16 = 2, plus 1
            // for the remainder, so columnsCount is 3 and totalCount = 3 << 4 = 48 rows.
            int columnsCount = dataProvider.SignalCount / 16;
            if (dataProvider.SignalCount % 16 > 0) columnsCount++;
            
            

            int totalCount = columnsCount << 4;
            Range rngTable = ExcelHelper.GetRange(sheet, left, top + 2, 3, totalCount);
            rngTable.Borders.Weight = XlBorderWeight.xlThin;
            rngTable.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            rngTable.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            rngTable.VerticalAlignment = XlVAlign.xlVAlignCenter;
            rngTable.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            // The number column is right-aligned over the full height, overriding the centring set
            // just above for that column.
            Range rngVertical = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 1, totalCount);
            rngVertical.HorizontalAlignment = XlHAlign.xlHAlignRight;

            int rnum = 0;
            // Each block owns 32 rows. Relative row rnum + 32 is its last row and gets a medium
            // bottom border, and columns 2 and 3 over those rows are merged into one name cell and
            // one address cell. Block 1 covers relative rows 33–64.
            for (int i = 0; i < blocksCount; i++)
            {
                ExcelHelper.GetRange(sheet, rngTable, 1, rnum + 32, 3, 1).
                    Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                ExcelHelper.GetRange(sheet, rngTable, 2, rnum + 1, 1, 32).Merge(Missing.Value);
                ExcelHelper.GetRange(sheet, rngTable, 3, rnum + 1, 1, 32).Merge(Missing.Value);
                rnum += 32;
            }

            int itemIndex = 1;
            // Column 1 gets 1..32 again for every block, while itemIndex runs on down the whole
            // table. Name and address go into the first row of the block's merged cells, at y << 5
            // = y * 32 + 1, so block 2 writes at relative row 65.
            for (int y = 0; y < blocksCount; y++)
            {
                for (int z = 0; z < 32; z++)
                {
                    ExcelHelper.GetCell(rngTable, 1, itemIndex).FormulaR1C1 = (z + 1);
                    itemIndex++;
                }
                int step = y << 5;
                ExcelHelper.GetCell(rngTable, 2, step + 1).FormulaR1C1 = allBlocks[y].Name;
                ExcelHelper.GetCell(rngTable, 3, step + 1).FormulaR1C1 = allBlocks[y].Address;
            }
        }

        /// <summary>
        /// Splits the vertical merged area around rngCell into up to three pieces: the rows above
        /// re-merged, rngCell alone, and the rows below re-merged, each holding the old value. The
        /// value is read from the top-left cell before UnMerge, since an Excel merged area keeps
        /// its value there. Example: area rows 12–43 with the cell at row 20 gives rows 12–19 (8
        /// rows), row 20, and rows 21–43 (32 − 9 = 23 rows).
        /// </summary>
        private static void UnmergeWordRangeCell(Worksheet sheet, Range rngCell)
        {
            object value = ((Range)rngCell.MergeArea.Cells[1, 1]).FormulaR1C1;

            int rowCount = rngCell.MergeArea.Rows.Count;
            int row = rngCell.MergeArea.Row;
            int col = rngCell.MergeArea.Column;

            rngCell.MergeArea.UnMerge();

            if (row < rngCell.Row)
            {
                Range rngPart = ExcelHelper.GetRange(sheet, col, row, 1, rngCell.Row - row);
                rngPart.Merge(Missing.Value);
                rngPart.FormulaR1C1 = value;
                rngPart.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlThin;
            }

            rngCell.FormulaR1C1 = value;

            // A piece is made only if rows exist on that side, so a cell at the first or last row
            // of the area leaves just one re-merged piece. A thin border marks each new edge.
            if (row + rowCount - 1 > rngCell.Row)
            {
                Range rngPart = ExcelHelper.GetRange(sheet, col, rngCell.Row + 1, 1, rowCount - (rngCell.Row - row + 1));
                rngPart.Merge(Missing.Value);
                rngPart.FormulaR1C1 = value;
                rngPart.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlThin;
            }
        }

        #endregion

        #region Base Members

        public override void Generate(Worksheet sheet, ReportOptions rptOptions)
        {
            sheet.Name = "Выходные цепи";
            // 15 columns = 3 block + 5 signal-name + 4 Modbus + 3 for the spacer column and OPC
            // table. Each missing option takes its columns off the header width.
            int columnSpan = 15;
            if (!rptOptions.ModbusDataExist) columnSpan -= 4;
            if (!rptOptions.OpcTagsExist) columnSpan -= 3;
            BuildReportHeader(sheet, this.DataProvider.Config, DataProvider.GroupName, 2, 3, columnSpan);
            ExcelHelper.GetCell(sheet, 1, 11).EntireRow.RowHeight = 47.3;
            ExcelHelper.GetCell(sheet, 1, 1).ColumnWidth = 1.3;

            // y is the next free column and grows by each table's width. With both options, Modbus
            // starts at column 10, the spacer is column 14 and OPC starts at 15.
            int y = 2;
            GenarateBlocksDataTable(sheet, y, 10, DataProvider);
            y += 3;
            GenerateSignalsNamesTable(sheet, y, 10, DataProvider);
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
            }
        }

        public override void PostGenerate(Microsoft.Office.Interop.Excel.Worksheet sheet, ReportOptions rptOptions)
        {
            // Nothing changes unless ErrorBit or SrabBits has a block and a nonzero
            // CircuitSetMask.
            CZGSoft soft = DataProvider.Config.Soft;
            if (soft.ErrorBit.Block != null && soft.ErrorBit.CircuitSetMask != 0 ||
                DataProvider.Config.Soft.SrabBits.Block != null && DataProvider.Config.Soft.SrabBits.CircuitSetMask != 0)
            {
                IList<CZGBlock> list = DataProvider.OutputBlocks;

                for (int bi = 0; bi < list.Count; bi++)
                {
                    CZGBlock block = list[bi];

                    foreach (CZGBlockCircuit circ in block.Circuits)
                    {
                        // ErrorBit wins when a circuit is in both sets: the source row is 42 for
                        // ErrorBit and 43 otherwise.
                        if (soft.ErrorBit.Contains(circ) || soft.SrabBits.Contains(circ))
                        {
                            // srow ends as column 10, the first Modbus column, and scol is the
                            // circuit's row. Block 1, circuit Index 5 gives row 12 + 32 + 5 = 49.
                            // s2col is the matching source column on the diagnostics sheet,
                            // starting at 7, and it advances in step with srow.
                            int srow = 7;
                            int scol = 12 + (bi << 5) + circ.Index;
                            srow += 3;

                            int s2col = 7;
                            int ycell = soft.ErrorBit.Contains(circ) ? 42 : 43;

                            if (rptOptions.ModbusDataExist)
                            {
                                ExcelHelper.GetCell(sheet, srow, scol).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "='Диагностика шкафа'!R{0}C{1}",
                                               ycell, s2col);
                                srow++;

                                s2col++;
                                // The second and fourth Modbus columns hold merged word cells, so
                                // the circuit's cell is split out first. Its formula points at the
                                // word's first source row, ycell − (ycell − 12) % 16, which gives
                                // 42 − 14 = 28 and 43 − 15 = 28.
                                UnmergeWordRangeCell(sheet, ExcelHelper.GetCell(sheet, srow, scol));
                                ExcelHelper.GetCell(sheet, srow, scol).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "='Диагностика шкафа'!R{0}C{1}",
                                               ycell - (ycell - 12) % 16, s2col);
                                srow++;

                                s2col++;
                                ExcelHelper.GetCell(sheet, srow, scol).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "='Диагностика шкафа'!R{0}C{1}",
                                               ycell, s2col);
                                srow++;

                                s2col++;
                                UnmergeWordRangeCell(sheet, ExcelHelper.GetCell(sheet, srow, scol));
                                // The number format is copied from two columns left, the second
                                // Modbus column, before the formula is written.
                                ExcelHelper.GetCell(sheet, srow, scol).NumberFormat = ExcelHelper.GetCell(sheet, srow - 2, scol).NumberFormat;
                                ExcelHelper.GetCell(sheet, srow, scol).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "='Диагностика шкафа'!R{0}C{1}",
                                               ycell - (ycell - 12) % 16, s2col);
                                srow++;
                                s2col++;
                            }
                            // One column is skipped for the spacer, then two OPC columns get the
                            // same source row. With Modbus these are columns 15–16 reading source
                            // columns 12–13; without it they are columns 11–12 reading 8–9.
                            if (rptOptions.OpcTagsExist)
                            {
                                srow++;
                                s2col++;
                                for (int zit = 0; zit < 2; zit++)
                                {
                                    ExcelHelper.GetCell(sheet, srow, scol).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "='Диагностика шкафа'!R{0}C{1}",
                                                ycell, s2col);
                                    srow++;
                                    s2col++;
                                }
                            }
                        }
                    }
                }
            }
        }
        #endregion
    }
}
