/*
 * Fills the first sheet of an Excel template with client details and a numbered table of discrete
 * signals, and reports progress at 60 and 90. GenerateExcelReport passes the sheet to
 * GenerateShkafSignalsSheet, which writes the client header cells and then builds the table. The
 * table has a protect section, grouped by protect object, then by seriousness, then by protect,
 * followed by a reception-circuit section. Each row is made by copying a styled template row from
 * the sheet and then writing values into it. The row cursor and the running order number are
 * passed by ref through both sections, so rows and numbering continue without gaps between them.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Text.RegularExpressions;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6
{
    public class OPCDataReportGenerator : ExcelReportGenerator
    {
        /// <summary>
        /// Gives the base class the template name from the resource entry below.
        /// </summary>
        protected override string TemplateFileName
        {
            get { return Properties.Resources.ModbusSheetName_ListOfPCSSignals; }
        }

        /// <summary>
        /// Entry point called by the base class; only sheet 1 of the workbook is filled.
        /// </summary>
        protected override void GenerateExcelReport(Workbook workbook, CzgConfig2 czgConfig,
            AsyncOperation asyncOperation)
        {
            GenerateShkafSignalsSheet((Worksheet) workbook.Sheets[1], czgConfig, asyncOperation);
        }

        /// <summary>
        /// Titles for the seriousness subheaders; only Abnormal and Warning have entries, and these
        /// are the only two values the loops below look up, so the lookup always finds its key.
        /// </summary>
        private readonly Dictionary<ImosSignalSeriousness, string> _signalTypeTitles =
            new Dictionary<ImosSignalSeriousness, string>
                {
                    {ImosSignalSeriousness.Abnormal, Properties.Resources.Modbus_ListOfPCSSignalsField_AlarmSignals},
                    {
                        ImosSignalSeriousness.Warning,
                        Properties.Resources.Modbus_ListOfPCSSignalsField_WarningSignals
                        }
                    };

        private void GenerateShkafSignalsSheet(Worksheet sheet, CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            // Client cells are written first; the progress values 60 and 90 mark the end of each
            // of the two stages.
            GenerateClientData(sheet, czgConfig);
            NotifyProgress(60, Properties.Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report___, asyncOperation);

            GenerateSignalsTable(sheet, czgConfig);
            NotifyProgress(90, Properties.Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report___, asyncOperation);
        }

        private static void GenerateClientData(Worksheet sheet, CzgConfig2 czgConfig)
        {
            ExcelHelper.GetCell(sheet, "ShkafName").FormulaR1C1 = czgConfig.Client.Name;

            // The match is greedy, so the split is made at the last '-' or '.' in the name. For
            // "ШЭ2607.01-2", ShkafModel gets "2607.01" and ShkafConfiguration gets "2". A name
            // that does not match gets question-mark placeholders.
            var match = Regex.Match(czgConfig.Client.Name, "ШЭ(.*)[-.](.*)");
            ExcelHelper.GetCell(sheet, "ShkafModel").FormulaR1C1 = match.Success ? match.Groups[1].Value : "??????";
            ExcelHelper.GetCell(sheet, "ShkafConfiguration").FormulaR1C1 = match.Success ? match.Groups[2].Value : "???";

            ExcelHelper.GetCell(sheet, "ShkafNum").FormulaR1C1 = czgConfig.Client.Num;
        }

        private void GenerateSignalsTable(Worksheet sheet, CzgConfig2 czgConfig)
        {
            // Output starts at the row of the SignalsTableBody cell; orderNumber starts at 1 and
            // is shared by both sections.
            int current_row = ExcelHelper.GetCell(sheet, "SignalsTableBody").Row;
            int order_number = 1;

            GenerateProtectSignals(sheet, czgConfig, ref current_row, ref order_number);

            // Moves the cursor down one row, so the reception-circuit header starts one row below
            // the last protect row.
            current_row++;
            
            GenerateReceptCircuitSignals(sheet, czgConfig, ref current_row, ref order_number);
         
            // Column widths are adjusted only after all rows have been written, so they fit the
            // final contents.
            ExcelHelper.AdjustColumnWidth(sheet, "ProtectOutputName");
            ExcelHelper.AdjustColumnWidth(sheet, "SignalCodeA");
            ExcelHelper.AdjustColumnWidth(sheet, "SignalCodeB");
        }

        private void GenerateProtectSignals(Worksheet sheet, CzgConfig2 czgConfig, ref int currentRow, ref int orderNumber)
        {
            
            // Collects the protect object of every protect. Distinct keeps each object once, and
            // OrderBy lists the objects by ascending Index.
            var protect_objects = from item in czgConfig.ProtectList
                                  select item.LzgProtect.ProtectObject;
            foreach (var protect_object in protect_objects.Distinct().OrderBy(item => item.Index))
                GenerateSignalsOfProtectObject(sheet, czgConfig, protect_object, ref currentRow, ref orderNumber);
         
        }

        private void GenerateSignalsOfProtectObject(Worksheet sheet, CzgConfig2 czgConfig, LzgProtectObject protectObject, ref int currentRow, ref int orderNumber)
        {
            // Every copied template row spans the columns of the sheet's used range, measured
            // again on each call.
            int columnsCount = sheet.UsedRange.Columns.Count;

            int order_column = ExcelHelper.GetCell(sheet, "OrderNumber").Column;
            int imos_column = ExcelHelper.GetCell(sheet, "ImosNumber").Column;
            int protect_object_column = ExcelHelper.GetCell(sheet, "ProtectObject").Column;
            int signal_type_column = ExcelHelper.GetCell(sheet, "SignalType").Column;
            int name_column = ExcelHelper.GetCell(sheet, "ProtectOutputName").Column;
            int protect_title_column = ExcelHelper.GetCell(sheet, "ProtectTitle").Column;
            int protect_name_column = ExcelHelper.GetCell(sheet, "ProtectName").Column;

            // Groups the matrix signals that come from a protect, keyed by that protect. Signals
            // of other kinds are left out here, so the cast in the GroupBy cannot fail.
            var imos_by_protect = (from item in czgConfig.Matrix.ImosList
                                   where item.DiscreteSignal is CzgProtectDiscreteSignal
                                   select item)
                .GroupBy(item => ((CzgProtectDiscreteSignal)item.DiscreteSignal).Protect)
                .ToDictionary(item => item.Key);

            // Template rows: the ProtectObject row for the object header, the SignalType row for
            // the seriousness subheader, and the row just below SignalType for a single signal.
            Range protectObjectRange = ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "ProtectObject").Row, columnsCount);
            Range protectSignalTypeRange = ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "SignalType").Row, columnsCount);
            Range signalRange =
                ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "SignalType").Row + 1, columnsCount);

            // Writes the object header even when the object has no signals of either seriousness.
            protectObjectRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow, columnsCount));
            ExcelHelper.GetCell(sheet, protect_object_column, currentRow).FormulaR1C1 = protectObject.Name;
            currentRow++;

            var protect_of_protect_object = (from protect in czgConfig.ProtectList
                                             where protect.LzgProtect.ProtectObject == protectObject
                                             select protect).ToList();

            // Flattens the groups of this object's protects into one sequence of signals.
            var imosAll = (from item in imos_by_protect
                           where protect_of_protect_object.Contains(item.Key)
                           select item).SelectMany(item => item.Value);
            // Abnormal signals are listed before Warning signals.
            var types = new[] {ImosSignalSeriousness.Abnormal, ImosSignalSeriousness.Warning};
            foreach (ImosSignalSeriousness signalType in types)
            {
                List<CzgImos2> imos_of_signal_type = (from item in imosAll
                                                     where item.ImosSignalSeriousness == signalType
                                                     select item).ToList();
                // A seriousness with no signals gets no subheader row.
                if (imos_of_signal_type.Count == 0)
                    continue;
                protectSignalTypeRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow, columnsCount));
                ExcelHelper.GetCell(sheet, signal_type_column, currentRow).FormulaR1C1 = _signalTypeTitles[signalType];
                currentRow++;
                foreach (CzgProtect2 protect in protect_of_protect_object)
                {
                    List<CzgImos2> imos_of_protect = (from item in imos_of_signal_type
                                                     where ((CzgProtectDiscreteSignal) item.DiscreteSignal).Protect ==
                                                           protect
                                                     select item).ToList();
                    // A protect with no signal of this seriousness writes no rows.
                    if(imos_of_protect.Count ==0)
                        continue;
                    int protect_start_row = currentRow;
                    foreach(var imos  in imos_of_protect)
                    {
                        signalRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow, columnsCount));
                        // orderNumber++ writes the current value and then advances it, so the
                        // numbering runs on across objects and sections.
                        ExcelHelper.GetCell(sheet, order_column, currentRow).FormulaR1C1 = orderNumber++;
                        // Index is shown plus one, so Index 0 appears as 1.
                        ExcelHelper.GetCell(sheet, imos_column, currentRow).FormulaR1C1 = imos.Index+1;
                        // Takes the text that follows the protect name. For protect "P1" and
                        // signal "P1 trip", the row shows "trip". Without a match, the full signal
                        // name is used.
                        var match = Regex.Match(imos.Name, string.Format("{0}(.*)$", Regex.Escape(protect.Name)));
                        Range nameCell = ExcelHelper.GetCell(sheet, name_column, currentRow);
                        // The text format "@" keeps Excel from converting the name into a number
                        // or a date.
                        nameCell.NumberFormat = "@";
                        nameCell.FormulaR1C1 = match.Success ? match.Groups[1].Value.Trim() : imos.Name;
                        currentRow++;
                    }
                    // For a protect with several rows, the copied title and name cells below the
                    // first are cleared and then merged with the first. For 3 rows starting at row
                    // 10, rows 11–12 are cleared and rows 10–12 are merged.
                    if(imos_of_protect.Count>1)
                    {
                        ExcelHelper.GetRange(sheet, protect_title_column, protect_start_row + 1, 1, imos_of_protect.Count - 1).ClearContents();
                         ExcelHelper.GetRange(sheet,protect_title_column, protect_start_row, 1, imos_of_protect.Count).Merge(Type.Missing);
                        ExcelHelper.GetRange(sheet, protect_name_column, protect_start_row + 1, 1, imos_of_protect.Count - 1).ClearContents();
                        ExcelHelper.GetRange(sheet, protect_name_column, protect_start_row, 1, imos_of_protect.Count).Merge(Type.Missing);
                    }
                    Range protect_title = ExcelHelper.GetCell(sheet, protect_title_column, protect_start_row);
                    Range protect_name = ExcelHelper.GetCell(sheet, protect_name_column, protect_start_row);
                    protect_name.NumberFormat = protect_title.NumberFormat = "@";
                    // Writing through MergeArea fills the whole merged block. With a single row,
                    // MergeArea is just that cell.
                    protect_title.MergeArea.FormulaR1C1 =
                        protect.LzgProtect.FullName;
                    protect_name.MergeArea.FormulaR1C1 =
                        protect.Name;
                }
            }
        }

        private void GenerateReceptCircuitSignals(Worksheet sheet, CzgConfig2 czgConfig, ref int currentRow, ref int orderNumber)
        {
            int columnsCount = sheet.UsedRange.Columns.Count;

            int order_column = ExcelHelper.GetCell(sheet, "OrderNumber").Column;
            int imos_column = ExcelHelper.GetCell(sheet, "ImosNumber").Column;
  
            // The same template layout as the protect section, taken from the reception-circuit
            // rows: a section header, a seriousness subheader, and the signal row below it.
            Range protectObjectRange = ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "ReceptCircuitsHeader").Row, columnsCount);
            Range protectSignalTypeRange = ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "ReceptCircuitSignalType").Row, columnsCount);
            Range signalRange =
                ExcelHelper.GetRange(sheet, 1, ExcelHelper.GetCell(sheet, "ReceptCircuitSignalType").Row + 1, columnsCount);

            // Copies the section header into the current row and then advances. The header is
            // written even when there are no reception-circuit signals.
            protectObjectRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow++, columnsCount));

            // Only signals whose discrete signal comes from a reception circuit are listed here;
            // there is no per-protect grouping.
            var imos_of_recept_circles = (from item in czgConfig.Matrix.ImosList
                                        where item.DiscreteSignal is CzgReceptCircuitDiscreteSignal
                                        select item).ToList();

            int name_column = ExcelHelper.GetCell(sheet, "ReceptCircuitName").Column;
            int signal_type_column = ExcelHelper.GetCell(sheet, "ReceptCircuitSignalType").Column;
            var types = new[] { ImosSignalSeriousness.Abnormal, ImosSignalSeriousness.Warning };
            foreach (ImosSignalSeriousness signalType in types)
            {
                List<CzgImos2> imos_of_signal_type = (from item in imos_of_recept_circles
                                                     where item.ImosSignalSeriousness == signalType
                                                     select item).ToList();
                if (imos_of_signal_type.Count == 0)
                    continue;
                protectSignalTypeRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow, columnsCount));
                ExcelHelper.GetCell(sheet, signal_type_column, currentRow).FormulaR1C1 = _signalTypeTitles[signalType];
                currentRow++;
                    foreach (var imos in imos_of_signal_type)
                    {
                        signalRange.Copy(ExcelHelper.GetRange(sheet, 1, currentRow, columnsCount));
                        ExcelHelper.GetCell(sheet, order_column, currentRow).FormulaR1C1 = orderNumber++;
                        ExcelHelper.GetCell(sheet, imos_column, currentRow).FormulaR1C1 = imos.Index+1;
                        // The full signal name is written as is, with no prefix stripping and no
                        // text format.
                        ExcelHelper.GetCell(sheet, name_column, currentRow).FormulaR1C1 = imos.Name;
                        currentRow++;
                    }
             }

        }


    }
}
