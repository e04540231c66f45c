/*
 * Lays out one Excel worksheet that describes analogue input signals as up to three side-by-side
 * tables: signal names, ModBus/RTU word addresses and OPC server tags. Generate is the entry
 * point. It draws the report header, then calls the table builders from left to right, each
 * starting at row 10 and taking its first column as a parameter. All tables share one row grid:
 * each signal takes _rowPerChainCount rows, with the upper _dataSize rows for the effective value
 * and the lower _dataSize rows for the angle, so the rows line up across the tables. The data
 * provider supplies the counts, names, data type and start address.
 */
namespace Melrevio.CzgServices.Reports
{
    #region Using directives.

    using System;
    using System.Drawing;
    using System.Globalization;

    using Melrevio.CZGLib.LZG;
    using Syrotec.AltFXtension;
    using Microsoft.Office.Interop.Excel;

    #endregion
    public class AnalogueInputsSheetGenerator : SignalsReportSheetGenerator
    {
        #region Private fields.

        /// <summary>
        /// Ячейка данных аналогового входа занимает данное количество слов.
        /// </summary>
        private readonly int _dataSize;

        /// <summary>
        /// Количество строк c  выбранным типам данных каждой цепи.
        /// </summary>
        private readonly int _rowPerChainCount;

        /// <summary>
        /// Text written into every data-type cell of the ModBus table; it is read once from the
        /// provider at construction.
        /// </summary>
        private readonly string _dataTypeName;

        #endregion

        #region Public properties

        /// <summary>
        /// Hides the base property with a typed view. The as-cast yields null for any other
        /// provider type, but the constructor accepts only this type.
        /// </summary>
        public new ModBusReportAnalogueInputsDataProvider DataProvider
        {
            get
            {
                return base.DataProvider as ModBusReportAnalogueInputsDataProvider;
            }

        }

        #endregion

        #region ctor

        public AnalogueInputsSheetGenerator(ModBusReportAnalogueInputsDataProvider dataProvider)
            : base(dataProvider)
        {
            this._dataSize = dataProvider.DataSizeInWords;
            // Two blocks per signal, value then angle, of _dataSize words each; a data size of 2
            // words gives 4 rows per signal in every table.
            this._rowPerChainCount = this._dataSize * 2;
            this._dataTypeName = dataProvider.DataTypeName;
        }

        #endregion

        #region Private Methods

        /// <summary>
        /// Builds the six-column names table: a two-row header, then one row block per signal,
        /// grouped by chain. Column 1 is a merged blank strip, 2 the signal number, 3 the value and
        /// angle captions, 4 the chain name, 5 the phase name and 6 the frequency.
        /// </summary>
        protected void GenerateAnalogSignalsNamesTable(Worksheet sheet, int left, int top, ModBusReportAnalogueInputsDataProvider dataProvider)
        {
            Range tableRange = sheet.GetRange(left, top, 6, 2);
            // The widths of columns 3 and 4 set here are replaced by the AutoFit calls at the end
            // of the method.
            tableRange.SetSheetColsWidths(1, 2.5, 3.2, 50, 8.5, 4.8, 7.5);

            // The header spans 2+1+2+1 = 6 columns, matching the table width; the first caption
            // covers both the blank strip and the number column.
            GenerateTableHeader(
                sheet,
                tableRange,
                4,
                new[] { 2, 1, 2, 1 },
                new[] { "Адрес в ФС", "Наименование сигнала", "Обознач. на функц. схеме(ФС)", "Выделяемая частота" });

            // Assumes SignalCount equals the sum of phase counts over all chains, since the loop
            // below writes one block per phase; 3 signals of 2 words give 3 * 2 * 2 = 12 rows.
            int valuesRowCount = dataProvider.SignalCount * 2 * dataProvider.DataSizeInWords;
            Range tableValRange = sheet.GetRange(left, top + 2, 6, valuesRowCount);
            tableValRange.Borders.Weight = XlBorderWeight.xlThin;
            tableValRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            tableValRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            tableValRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            var sizeCells = sheet.GetRange(tableValRange, 3, 1, 1, valuesRowCount);
            sizeCells.HorizontalAlignment = XlHAlign.xlHAlignLeft;

            // Columns 1 and 6 each become one merged cell over all value rows, so column 6 shows
            // the frequency text once for the whole table.
            var cellTitle = sheet.GetRange(tableValRange, 1, 1, 1, valuesRowCount);
            cellTitle.Merge(Type.Missing);
            var cellAddFs = sheet.GetRange(tableValRange, 6, 1, 1, valuesRowCount);
            cellAddFs.Merge(Type.Missing);
            cellAddFs.FormulaR1C1 = "50 Гц";
            int currentSignalCount = 0;
            for (int chainNum = 0; chainNum < dataProvider.AnalogInputsCount; chainNum++)
            {
                // First relative row of this chain, counting the phases of all earlier chains; it
                // anchors the chain-name cell merged after the phase loop.
                var currentChainRowNumber = currentSignalCount * this._rowPerChainCount + 1;
                var currentChainPhaseCount = dataProvider.GetChainPhaseCount(chainNum);
                var currentChainName = dataProvider.GetChainName(chainNum);
                var signalTypeName = dataProvider.GetChainSensorType(chainNum) == SensorInputType.Current ? "Ток" : "Напряжение";
                for (var currentChainPhase = 0; currentChainPhase < currentChainPhaseCount; currentChainPhase++)
                {
                    // Signals are numbered continuously across chains: with chains of 3 and 1
                    // phases and 4 rows per signal, the second chain's only phase is signal 3,
                    // shown as 4, on rows 13 to 16.
                    int signalNumber = currentSignalCount + currentChainPhase;
                    var rowFirstIndex = 1 + signalNumber * this._rowPerChainCount;
                    // A medium bottom border on columns 2 to 5 marks where each signal block ends.
                    ExcelHelper.GetRange(sheet, tableValRange, 2, rowFirstIndex, 4, this._rowPerChainCount).Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;

                    var cellNumbersRange = sheet.GetRange(tableValRange, 2, rowFirstIndex, 1, this._rowPerChainCount);
                    cellNumbersRange.Merge(Type.Missing);
                    cellNumbersRange.FormulaR1C1 = signalNumber + 1;
                    // The value caption fills the upper _dataSize rows of column 3; the angle
                    // caption below fills the lower _dataSize rows.
                    var cellNameRange = sheet.GetRange(tableValRange, 3, rowFirstIndex, 1, this._dataSize);
                    cellNameRange.Merge(Type.Missing);

                    var chainPhaseName = dataProvider.GetChainPhaseName(chainNum, currentChainPhase);
                    var fs3Phi = sheet.GetRange(tableValRange, 3, rowFirstIndex + this._dataSize, 1, this._dataSize);
                    fs3Phi.Merge(Type.Missing);
                    // The phase name appears in the captions only when the chain has more than one
                    // phase.
                    if (currentChainPhaseCount > 1)
                    {
                        cellNameRange.FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "{0} {1}, фаза {2}, действующее значение",
                            signalTypeName, currentChainName, chainPhaseName);
                        fs3Phi.FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "{0} {1}, фаза {2}, угол", signalTypeName, currentChainName, chainPhaseName);
                    }
                    else
                    {
                        cellNameRange.FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "{0} {1}, действующее значение", signalTypeName, currentChainName);
                        fs3Phi.FormulaR1C1 = string.Format(CultureInfo.CurrentCulture,
                            "{0} {1}, угол", signalTypeName, currentChainName);
                    }

                    var cellRangeBuesFs = sheet.GetRange(tableValRange, 5, rowFirstIndex, 1, this._rowPerChainCount);
                    cellRangeBuesFs.Merge(Type.Missing);
                    cellRangeBuesFs.FormulaR1C1 = dataProvider.GetChainPhaseName(chainNum, currentChainPhase);
                }
                // The chain name is merged over the blocks of all phases of the chain, starting at
                // the row saved before the phase loop.
                var cellTableChainNames = ExcelHelper.GetRange(sheet, tableValRange, 4, currentChainRowNumber, 1, dataProvider.GetChainPhaseCount(chainNum) * this._rowPerChainCount);
                cellTableChainNames.Merge(Type.Missing);
                cellTableChainNames.FormulaR1C1 = currentChainName;
                currentSignalCount += currentChainPhaseCount;
            }
            ExcelHelper.GetRange(sheet, tableValRange, 3, 1, 1, valuesRowCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, tableValRange, 4, 1, 1, valuesRowCount).EntireColumn.AutoFit();
        }

        /// <summary>
        /// Builds the three-column ModBus table: word number, hexadecimal register address and data
        /// type. It first shapes the cells for every signal, then fills in the values.
        /// </summary>
        protected void GenarateAnalogModbusRTUDataTable(Worksheet sheet, int left, int top, ModBusReportAnalogueInputsDataProvider dataProvider)
        {
            Range tableRange = sheet.GetRange(left, top, 3, 2);
            tableRange.SetSheetColsWidths(1, 6.2, 7.6, 7.6);

            var withs = new[] { 1, 1, 1 };
            var texts = new[] { "№ слова", "Адрес в ModBus/RTU", "Тип данных" };
            GenerateTableHeader(sheet, tableRange, 3, withs, texts);

            // Same row count as the names table, so the word rows sit beside the signal blocks.
            int valuesRowCount = dataProvider.SignalCount * this._rowPerChainCount;
            Range tableValRange = sheet.GetRange(left, top + 2, 3, valuesRowCount);
            tableValRange.Borders.Weight = XlBorderWeight.xlThin;
            tableValRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            tableValRange.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            tableValRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            tableValRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;

            int currentSignalCount = 0;
            // This first pass only shapes cells. Each signal block gets a medium bottom border on
            // its last row and two merged data-type cells, one for each half.
            for (var chainNum = 0; chainNum < dataProvider.SignalCount; chainNum++)
            {
                ExcelHelper.GetRange(sheet, tableValRange, 1, currentSignalCount + this._rowPerChainCount, 3, 1).Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                ExcelHelper.GetRange(sheet, tableValRange, 3, currentSignalCount + 1, 1, this._dataSize).Merge(Type.Missing);
                ExcelHelper.GetRange(sheet, tableValRange, 3, currentSignalCount + 1 + this._dataSize, 1, this._dataSize).Merge(Type.Missing);
                currentSignalCount += this._rowPerChainCount;
            }

            // Text format keeps hexadecimal addresses such as "0100" as text with their leading
            // zeros, so it must be applied before the values are written.
            ExcelHelper.GetRange(sheet, tableValRange, 2, 1, 1, valuesRowCount).NumberFormat = "@";

            int rowIndex = 0;
            int chainNumber = 0;
            // This second pass fills the values; rowIndex runs over the word rows of all signals
            // without restarting, so word numbers count from 0 across the whole table.
            for (int chainNum = 0; chainNum < dataProvider.AnalogInputsCount; chainNum++)
            {
                int chainPhaseCount = dataProvider.GetChainPhaseCount(chainNum);

                for (int currentChainPhase = 0; currentChainPhase < chainPhaseCount; currentChainPhase++)
                {
                    // This is the first relative row of the current signal block, not an address:
                    // chainNumber counts signals across all chains. The merged data-type cells
                    // start at this row.
                    var modbusAddress = this._rowPerChainCount * chainNumber + 1;
                    for (int wordIndex = 0; wordIndex < this._rowPerChainCount; wordIndex++)
                    {
                        tableValRange.GetCell(1, rowIndex + 1).FormulaR1C1 = rowIndex;
                        // The address is ModBusStartAddress plus the word number, as four hex
                        // digits; a start of 256 and word 5 give "0105".
                        tableValRange.GetCell(2, rowIndex + 1).FormulaR1C1 = string.Format("{0:X4}", dataProvider.ModBusStartAddress + rowIndex);
                        rowIndex++;
                    }

                    var modbusDataType = ExcelHelper.GetRange(sheet, tableValRange, 3, modbusAddress, 1, this._dataSize);
                    modbusDataType.FormulaR1C1 = this._dataTypeName;
                    var modbusDataTypePhase = ExcelHelper.GetRange(sheet, tableValRange, 3, modbusAddress + this._dataSize, 1, this._dataSize);
                    modbusDataTypePhase.FormulaR1C1 = this._dataTypeName;
                    chainNumber++;
                }
            }
        }

        /// <summary>
        /// Builds the two-column OPC table, one column for each system, A and B. Each half-block
        /// holds an Excel formula that assembles the tag name from cells on another sheet.
        /// </summary>
        protected void GenarateAnalogOpcServerDataTable(Worksheet sheet, int left, int top, ModBusReportAnalogueInputsDataProvider dataProvider)
        {
            Range opcTableRange = sheet.GetRange(left, top, 2, 2);
            opcTableRange.SetSheetColsWidths(1, 23.2, 23.2);
            opcTableRange.Interior.Color = ExcelHelper.ColorToAbgr(Color.LightGray);
            opcTableRange.HorizontalAlignment = XlHAlign.xlHAlignCenter;
            opcTableRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            opcTableRange.Borders.Weight = XlBorderWeight.xlThin;
            opcTableRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            opcTableRange.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            opcTableRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            opcTableRange.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            opcTableRange.WrapText = true;

            // The first header row is one merged caption over both columns; the second row names
            // the systems.
            ExcelHelper.GetRange(sheet, opcTableRange, 1, 1, 2, 1).Doing(range =>
            {
                range.Merge(Type.Missing);
                range.FormulaR1C1 = "Адрес в OPC-сервере";
            });
            ExcelHelper.GetCell(opcTableRange, 1, 2).FormulaR1C1 = "Система A";
            ExcelHelper.GetCell(opcTableRange, 2, 2).FormulaR1C1 = "Система B";

            int opcChainCount = dataProvider.SignalCount * this._rowPerChainCount;
            Range opcTableValuesRange = sheet.GetRange(left, top + 2, 2, opcChainCount);
            opcTableValuesRange.Borders.Weight = XlBorderWeight.xlThin;
            opcTableValuesRange.Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
            opcTableValuesRange.Borders[XlBordersIndex.xlEdgeLeft].Weight = XlBorderWeight.xlMedium;
            opcTableValuesRange.Borders[XlBordersIndex.xlEdgeTop].Weight = XlBorderWeight.xlMedium;
            opcTableValuesRange.Borders[XlBordersIndex.xlEdgeRight].Weight = XlBorderWeight.xlMedium;
            opcTableValuesRange.VerticalAlignment = XlVAlign.xlVAlignCenter;
            opcTableValuesRange.HorizontalAlignment = XlHAlign.xlHAlignLeft;

            int currentSignal = 0;
            // Merges each half-block in both columns and draws a medium border under each signal
            // block, matching the row grid of the other tables.
            for (int chainNum = 0; chainNum < dataProvider.SignalCount; chainNum++)
            {
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, currentSignal + 1, 1, this._dataSize).Merge(Type.Missing);
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, currentSignal + 1 + this._dataSize, 1, this._dataSize).Merge(Type.Missing);
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 2, currentSignal + 1, 1, this._dataSize).Merge(Type.Missing);
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 2, currentSignal + 1 + this._dataSize, 1, this._dataSize).Merge(Type.Missing);
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, currentSignal + this._rowPerChainCount, 2, 1).Borders[XlBordersIndex.xlEdgeBottom].Weight = XlBorderWeight.xlMedium;
                currentSignal += this._rowPerChainCount;
            }

            // Formula template that reads D1, E1 and F1 of the sheet 'Сигналы защит и приемные
            // цепи'. It builds "Sh", then D1 as four digits, "_", then E1 as two digits. When D1
            // equals one of the two listed values, it adds "_", F1 as two digits and the lowercase
            // letter {0}. Otherwise it adds the uppercase letter {2}, "_" and F1 plus offset {1}
            // as two digits. It ends with ".", the group name, ".an" and signal number {3} padded
            // to three digits. The function names and semicolons are in local syntax, hence
            // FormulaLocal.
            string opcFormula = "=\"Sh\"&ТЕКСТ('Сигналы защит и приемные цепи'!$D$1;\"0000\")&\"_\"&ТЕКСТ('Сигналы защит и приемные цепи'!$E$1;\"00\")&ЕСЛИ( ИЛИ('Сигналы защит и приемные цепи'!$D$1 = 1110; 'Сигналы защит и приемные цепи'!$D$1 = 1113);\"_\"&ТЕКСТ('Сигналы защит и приемные цепи'!$F$1;\"00\")&\"{0}\";\"{2}\"&\"_\"&ТЕКСТ('Сигналы защит и приемные цепи'!$F$1+{1};\"00\") )&\"." + dataProvider.RegistratorGroupName + ".an{3:D3}\"";

            //// Каждая цепь занимает две строки. Первая - амплитуда. Вторая - угол.
            for (int signalNum = 0, j = 1; signalNum < dataProvider.SignalCount; signalNum++)
            {
                // For signal index 4, system A, the formula ends in ".an005" followed by "_Amp".
                // System B passes offset 1, so its F1-based part is one higher when D1 is not one
                // of the listed values.
                ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, j, 1, this._dataSize).FormulaLocal =
                    string.Format(opcFormula, "a", 0, "A", signalNum + 1) + "&\"_Amp\"";

                ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, j + this._dataSize, 1, this._dataSize).FormulaLocal =
                    string.Format(opcFormula, "a", 0, "A", signalNum + 1) + "&\"_Param_Angle\"";

                ExcelHelper.GetRange(sheet, opcTableValuesRange, 2, j, 1, this._dataSize).FormulaLocal =
                    string.Format(opcFormula, "b", 1, "B", signalNum + 1) + "&\"_Amp\"";

                ExcelHelper.GetRange(sheet, opcTableValuesRange, 2, j + this._dataSize, 1, this._dataSize).FormulaLocal =
                    string.Format(opcFormula, "b", 1, "B", signalNum + 1) + "&\"_Param_Angle\"";
                // Moves to the next signal block, rows j to j + _rowPerChainCount - 1.
                j += this._rowPerChainCount;
            }
            ExcelHelper.GetRange(sheet, opcTableValuesRange, 1, 1, 1, opcChainCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, opcTableValuesRange, 2, 1, 1, opcChainCount).EntireColumn.AutoFit();
        }
     
        #endregion

        #region Public Methods

        /// <summary>
        /// mergeCount of 12 equals 6 name columns, plus 3 ModBus columns, plus 1 spacer and 2 OPC
        /// columns. Each optional table that is absent removes 3.
        /// </summary>
        public override void Generate(Worksheet sheet, ReportOptions rptOptions)
        {
            int mergeCount = 12;
            if (!rptOptions.ModbusDataExist) mergeCount = mergeCount - 3;
            if (!rptOptions.OpcTagsExist) mergeCount = mergeCount - 3;
            this.BuildReportHeader(sheet, DataProvider.Config, DataProvider.GroupName, 2, 3, mergeCount);
            sheet.SetSheetColsWidths(1, 3.5);

            // Row 11 is the second header row of every table placed at row 10; the extra height
            // leaves room for the wrapped captions.
            ExcelHelper.GetCell(sheet, 1, 11).RowHeight = 36;

            // This tracks the next free column, not a height: the names table takes columns 2 to
            // 7, the ModBus table 8 to 10, and the spacer and OPC table 11 to 13 when all are
            // present.
            var currentHeight = 2;
            this.GenerateAnalogSignalsNamesTable(sheet, currentHeight, 10, this.DataProvider);
            currentHeight += 6;
            if (rptOptions.ModbusDataExist)
            {
                GenarateAnalogModbusRTUDataTable(sheet, currentHeight, 10, this.DataProvider);
                currentHeight += 3;
            }

            if (rptOptions.OpcTagsExist)
            {
                // A narrow empty column separates the OPC table from the table before it.
                sheet.SetSheetColsWidths(currentHeight, 2.5);
                currentHeight += 1;
                GenarateAnalogOpcServerDataTable(sheet, currentHeight, 10, this.DataProvider);
            }
        }

        #endregion
    }
}
