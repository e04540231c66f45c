/*
 * Builds an Excel workbook through COM interop that reports a CZG configuration on three sheets:
 * protect settings, time delays (DT) and the off matrix. GenerateReport drives the run: it starts
 * Excel, makes sure three sheets exist, fills them in a fixed order while raising progress events,
 * and then shows Excel to the user. The protect sheet splits setting rows into two side-by-side
 * tables, then stacks per-protect point-curve tables to their right. Before any table is drawn, it
 * rebuilds an instance map of version-dependent "individual" setting numbers, which the table code
 * then reads. The DT sheet holds live worksheet formulas that compare measured trip times with the
 * settings, and any failure closes Excel and rethrows.
 */
namespace Melrevio.CzgServices.Reports
{
    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Chains;
    using Melrevio.CZGLib.CZG.Logic;
    using Melrevio.CZGLib.CZG.Matrix;
    using Melrevio.CZGLib.CZG.Protects;
    using Melrevio.CZGLib.CZG.Version;
    using Melrevio.CZGLib.CZGConceptModel.Matrix;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG.Protects;

    using Excel = Microsoft.Office.Interop.Excel;

    /// <summary>
    /// _individualSettingsDict is instance state that is rebuilt for every protect sheet, so
    /// concurrent GenerateReport calls on one instance would share it.
    /// </summary>
    public class CzgConfigUstavkaXlsReportGenerator
    {
        #region ProgressChanged event

        public event System.ComponentModel.ProgressChangedEventHandler ProgressChanged;

        protected virtual void OnProgressChanged(int progressPersantage, string strState)
        {
            // Copying the delegate to a local first means a handler removed on another thread
            // between the null check and the call cannot cause a null invocation.
            var tmp = ProgressChanged;
            if (tmp != null)
            {
                tmp(this, new System.ComponentModel.ProgressChangedEventArgs(progressPersantage, strState));
            }
        }

        #endregion
        
        /// <summary>
        /// The three sheet index constants are zero-based, and GenerateReport adds 1 to each
        /// because the Excel Sheets collection is 1-based.
        /// </summary>
        private const int RptSheetsCount = 3;
        private const string RptSheetName_ProtectsSettings = "Уставки защит";
        private const string RptSheetName_DtsSettings = "Выдержки времени";
        private const string RptSheetName_OffMatrixSettings = "Матрица отключения";
        private const int RptSheetIndex_ProtectsSettings = 0;
        private const int RptSheetIndex_DtsSettings = 1;
        private const int RptSheetIndex_OffMatrixSettings = 2;

        private readonly Dictionary<CZGVersion, Dictionary<string, IList<int>>> _individualSettingsDict_All = new Dictionary<CZGVersion, Dictionary<string, IList<int>>>
        {
            {
                (CZGVersion)"0.0.0.0", new Dictionary<string, IList<int>>
                {
                    { "Pobr", new []{ 2 } },
                    { "Pakt", new []{ 2 } },
                    { "Pakt2", new []{ 2 } },
                    { "Qreak", new []{ 2 } },
                    { "Uo3", new []{ 2 } },
                    { "Re<(1)", new []{ 3, 4, 5, 6 } },
                    { "Re<(2)", new []{ 3, 4, 5, 6 } },
                    { "Un(100)", new []{ 4, 5 } }
                }
            },
            {
                (CZGVersion)"3.8.4.1", new Dictionary<string, IList<int>>
                {
                    { "Pobr", new []{ 3 } },
                    { "Pakt", new []{ 3 } },
                    { "Pakt2", new []{ 3 } },
                    { "Qreak", new []{ 3 } }
                }
            }
        };

        /// <summary>
        /// This is the effective map for the config being reported. It is filled at the start of
        /// GenerateProtectsSettingsRptSheet and read by GetIndividualSettingsIndexes, so it must be
        /// built before any settings table is generated.
        /// </summary>
        private readonly Dictionary<string, int[]> _individualSettingsDict = new Dictionary<string, int[]>(); 

        private void GenerateProtectsSettingsRptSheet(Excel.Worksheet sheet, CZGConfig config)
        {
            sheet.Name = RptSheetName_ProtectsSettings;

            _individualSettingsDict.Clear();

            foreach (var versionSettings in _individualSettingsDict_All.OrderBy(item => item.Key))
            {
                if (config.LzgVersion >= versionSettings.Key)
                {
                    foreach (var individualSetting in versionSettings.Value)
                    {
                        if (!_individualSettingsDict.ContainsKey(individualSetting.Key)) _individualSettingsDict.Add(individualSetting.Key, null);
                        // Assigning over an existing key lets the list from the highest applicable
                        // version win.
                        _individualSettingsDict[individualSetting.Key] = individualSetting.Value.ToArray();
                    }
                }
            }

            var protectList = config.ProtectList;
            int settingsSum = protectList.Sum(protect => GetReportingSettings(protect).Count);
            // When no protect has any reportable setting, the sheet is renamed but otherwise left
            // empty, with no tables and no point tables.
            if (settingsSum == 0) return;
            // The ExcelHelper positions on this sheet are read as column, row, width and height,
            // so `row` actually advances across columns. The first table takes columns 1 to 5,
            // column 6 is a narrow spacer, and the second table starts at column 7.
            var row = 1;
            var firstTableProtects = new List<CZGProtect>();
            int strCount=0;
            // Protects are taken in order until their row count reaches half the total, using
            // integer division. For example, with rows 3, 2 and 4 the sum is 9 and the half is 4.
            // After the first protect the count is 3, which is below 4; after the second it is 5,
            // so i = 4 and j = 6, and the first table keeps two protects (5 rows) while the second
            // gets 4.
            foreach (var protect in protectList)
            {
                firstTableProtects.Add(protect);
                int settingsCount = GetReportingSettings(protect).Count; 
                strCount += settingsCount;
                if (strCount >= settingsSum / 2)
                {
                    int i = Math.Abs(settingsSum - strCount);
                    int j = Math.Abs(settingsSum - strCount + settingsCount);
                    if (j < i)
                    {
                        firstTableProtects.Remove(protect);
                    }
                    break;
                }
            }
            GenerateProtectSettingsRptTable(sheet, ExcelHelper.GetCell(sheet, row, 1), firstTableProtects);
            row += 5;
            ExcelHelper.GetCell(sheet, 6, 1).EntireColumn.ColumnWidth = 2;
            // The second table takes every protect after the first table's count, so the first
            // table must stay a leading run of protectList in its original order.
            var secondTableProtects = from i in Enumerable.Range(firstTableProtects.Count, protectList.Count - firstTableProtects.Count) 
                                      select protectList[i];
            if (secondTableProtects.Count() > 0)
            {
                row++;
                GenerateProtectSettingsRptTable(sheet, ExcelHelper.GetCell(sheet, row, 1), secondTableProtects);
                row += 5;
            }
            // Point tables start at column 13 when there are two settings tables, or at column 7
            // when there is only one. Here `col` counts rows: each point table uses four rows plus
            // a blank one, so the first starts at row 2 and the next at row 7.
            row++;
            var col = 1;
            foreach (var protect in protectList.Where(item => (item.ProtectType == CZGProtectType.Protect)))
            {
                var pointSettingsDesc = protect.LZGProtect.PointSettingsDescription;
                if (pointSettingsDesc != null)
                {
                    col++;
                    GenerateProtectPointSettingsTable(sheet, ExcelHelper.GetCell(sheet, row, col), protect, pointSettingsDesc);
                    col += 4;
                }
            }
        }

        /// <summary>
        /// Returns a .NET fixed-point format string for one setting value; both the settings tables
        /// and the point tables use it.
        /// </summary>
        private static string GetSettingValueFormat(CZGProtect protect, CZGProtectUstavka setting)
        {
            var visibleDecimalPlacesCount = 4;
            if (protect.ProtectType == CZGProtectType.Protect && setting.Step != 0)
            {
                // For point-curve settings, the number of decimals follows the step: 0.01 gives
                // log10 = -2, so "F2". A step of 5 or 100 gives a floor of 0 or more, so "F0". All
                // other protects, and a step of zero, always show 4 decimals.
                visibleDecimalPlacesCount = (int)Math.Floor(Math.Log10(setting.Step));
                if (visibleDecimalPlacesCount > 0) visibleDecimalPlacesCount = 0; else if (visibleDecimalPlacesCount < 0) visibleDecimalPlacesCount = -visibleDecimalPlacesCount;
            }
            // A step that is not a power of ten is rounded down: 0.25 gives log10 ≈ -0.6, which
            // floors to -1, so "F1" with a single decimal.
            return "F" + visibleDecimalPlacesCount;
        }

        /// <summary>
        /// Получить форматированную строку, представляющую текущую единицу измерения уставки.
        /// </summary>
        private static string GetFormattedSettingMeasureUnit(CZGProtect protect, CZGProtectUstavka setting)
        {
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                // For ordinary protects the unit name depends on whether the setting is absolute
                // or relative to a nominal value.
                return setting.UnitType == ProtectUstavkaUnitType.Absolute ? setting.Unit.Name : setting.Unit.NominalName;
            }
            if (protect.ProtectType == CZGProtectType.ReactingBody)
            {
                var rb = (CZGReactingBody)protect;
                // Only the first setting of a reacting body gets a unit. It comes from the
                // measurand of the first input's binding and is chosen by USrabUstavka's unit
                // type, not the setting's own. An unbound input, or any other setting, falls
                // through to an empty string, which callers treat as having no unit.
                if (setting.Index == 0 && rb.InputList[0].Binding != null)
                {
                    return rb.USrabUstavka.UnitType == ProtectUstavkaUnitType.Absolute
                               ? rb.InputList[0].Binding.MeasurandUnit.Name
                               : rb.InputList[0].Binding.MeasurandUnit.NominalName;
                }
            }
            return string.Empty;
        }

        private List<int> GetIndividualSettingsIndexes(CZGProtect protect)
        {
            // Converts the 1-based numbers in _individualSettingsDict to 0-based values for
            // comparison with setting.Index. It returns null for non-Protect types and for names
            // missing from the map, and the table treats null as merging both columns.
            return (protect.ProtectType == CZGProtectType.Protect && _individualSettingsDict.ContainsKey(protect.LZGProtect.Name))
                    ? _individualSettingsDict[protect.LZGProtect.Name].Select(i => i - 1).ToList()
                    : null;
        }

        /// <summary>
        /// Draws one settings table at rngTable: a two-row header, then one row per reportable
        /// setting, with each protect's rows grouped under merged № and Защита cells. The header is
        /// written before the row-count check, so a table with no rows still shows its header.
        /// </summary>
        private void GenerateProtectSettingsRptTable(Excel.Worksheet sheet, Excel.Range rngTable, IEnumerable<CZGProtect> protects)
        {
            var rngHeader1 = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 5, 2);
            rngHeader1.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            rngHeader1.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rngHeader1.Borders.Weight = Excel.XlBorderWeight.xlThin;
            var rng1 = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 1, 2);
            rng1.Merge();
            rng1.Formula = "№";
            var rng2 = ExcelHelper.GetRange(sheet, rngTable, 2, 1, 1, 2);
            rng2.Merge();
            rng2.Formula = "Защита";
            var rng3 = ExcelHelper.GetRange(sheet, rngTable, 3, 1, 1, 2);
            rng3.Merge();
            rng3.Formula = "Уставка";
            var rng4 = ExcelHelper.GetRange(sheet, rngTable, 4, 1, 2, 2);
            ExcelHelper.GetRange(sheet, rng4, 1, 1, 2, 1).Merge();
            ExcelHelper.GetRange(sheet, rng4, 1, 1, 2, 1).Formula = "Величина";
            ExcelHelper.GetCell(rng4, 1, 2).Formula = "Комплект A";
            ExcelHelper.GetCell(rng4, 2, 2).Formula = "Комплект B";
            
            int rowCount = protects.Sum(protect => GetReportingSettings(protect).Count);
            if (rowCount == 0) return;

            var rngData = ExcelHelper.GetRange(sheet, rngTable, 1, 3, 5, rowCount);
            rngData.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rngData.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            rngData.Borders.Weight = Excel.XlBorderWeight.xlThin;
            // Text format on the data columns keeps the pre-formatted strings, units included,
            // from being reparsed by Excel as numbers or dates.
            ExcelHelper.GetRange(sheet, rngData, 2, 1, 1, rowCount).NumberFormat = "@";
            ExcelHelper.GetRange(sheet, rngData, 3, 1, 1, rowCount).NumberFormat = "@";
            ExcelHelper.GetRange(sheet, rngData, 4, 1, 2, rowCount).NumberFormat = "@";

            var curRow = 1;
            foreach (var protect in protects)
            {
                var reportingSettings = GetReportingSettings(protect);
                var individualSettingsIndexes = GetIndividualSettingsIndexes(protect);
                var settingsCount = reportingSettings.Count;
                ExcelHelper.GetRange(sheet, rngData, 1, curRow, 1, settingsCount).Merge();
                ExcelHelper.GetCell(rngData, 1, curRow).Formula = protect.Index + 1;
                ExcelHelper.GetRange(sheet, rngData, 2, curRow, 1, settingsCount).Merge();
                ExcelHelper.GetCell(rngData, 2, curRow).Formula = protect.Name;
                foreach (var setting in reportingSettings)
                {
                    var settingName = setting.Name;
                    // Reacting bodies get fixed labels: setting 0 is shown as Uср when its first
                    // input is bound to a voltage measurand and as Iср otherwise, and setting 1 is
                    // shown as Квоз.
                    if (protect.ProtectType == CZGProtectType.ReactingBody)
                    {
                        switch (setting.Index)
                        {
                            case 0: settingName = protect.InputList[0].Binding != null && protect.InputList[0].Binding.MeasurandType == VectorMeasurandType.Voltage ? "Uср" : "Iср"; break;
                            case 1: settingName = "Квоз"; break;
                        }
                    }
                    ExcelHelper.GetCell(rngData, 3, curRow).Formula = settingName;
                    var mu = GetFormattedSettingMeasureUnit(protect, setting);
                    // Current culture is used, so the decimal separator follows the machine that
                    // runs the report.
                    var value = setting.Value.ToString(GetSettingValueFormat(protect, setting), System.Globalization.CultureInfo.CurrentCulture);
                    if (!string.IsNullOrEmpty(mu)) value += " " + mu;
                    ExcelHelper.GetCell(rngData, 4, curRow).Formula = value;
                    // An individual setting writes the same value into both the A and B cells so
                    // the two can differ later. Any other setting's value spans both columns
                    // through a merge.
                    if (individualSettingsIndexes == null || !individualSettingsIndexes.Contains(setting.Index))
                    {
                        ExcelHelper.GetRange(sheet, rngData, 4, curRow, 2, 1).Merge();
                    }
                    else
                    {
                        ExcelHelper.GetCell(rngData, 5, curRow).Formula = value;
                    }
                    curRow++;
                }
            }
            // Each of the five table columns is autofitted after filling, so widths follow the
            // longest text, including the header.
            ExcelHelper.GetRange(sheet, rngTable, 1, 1, 1, rowCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, rngTable, 2, 1, 1, rowCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, rngTable, 3, 1, 1, rowCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, rngTable, 4, 1, 1, rowCount).EntireColumn.AutoFit();
            ExcelHelper.GetRange(sheet, rngTable, 5, 1, 1, rowCount).EntireColumn.AutoFit();
        }

        /// <summary>
        /// Returns a new list on every call. For a Protect with a point-curve description, it drops
        /// the points-count setting and every setting from FirstPointSettingIndex to
        /// LastPointSettingIndex inclusive, because those appear in
        /// GenerateProtectPointSettingsTable instead.
        /// </summary>
        private static IList<CZGProtectUstavka> GetReportingSettings(CZGProtect protect)
        {
            if (protect.ProtectType == CZGProtectType.Protect)
            {
                var pointSettingsDesc = protect.LZGProtect.PointSettingsDescription;
                if (pointSettingsDesc != null)
                {
                    return protect.UstavkaList.Where(setting => setting.Index != pointSettingsDesc.PointsCountSettingIndex
                                                                && ( setting.Index < pointSettingsDesc.FirstPointSettingIndex 
                                                                    || setting.Index > pointSettingsDesc.LastPointSettingIndex)).ToList();
                }
            }
            return protect.UstavkaList.ToList();
        }

        /// <summary>
        /// Lays out a curve horizontally: row 1 holds the protect name merged over pointsCount + 1
        /// columns. Rows 2 to 4 hold the labels i, first value and second value in column 1,
        /// followed by one column per point.
        /// </summary>
        private static void GenerateProtectPointSettingsTable(Excel.Worksheet sheet, Excel.Range rngTable, CZGProtect protect, ProtectPointSettingsDescription pointSettingsDesc)
        {
            var pointsCount = 0;
            if (protect.UstavkaList != null)
            {
                pointsCount = (int)protect.UstavkaList[pointSettingsDesc.PointsCountSettingIndex].Value;
                if (protect.Owner.Owner.LzgVersion == (CZGVersion)"3.8.4.2" && protect.Name == "Re<")
                {
                    var ustavka = protect.UstavkaList.FirstOrDefault(u => string.Equals(u.Name, "Кол.тчк."));
                    if (ustavka != null) pointsCount = (int)ustavka.Value;
                }
            }

            var rngHeader1 = ExcelHelper.GetRange(sheet, rngTable, 1, 1, pointsCount + 1, 1);
            rngHeader1.Merge();
            // A leading space keeps a name that begins with "=" from being entered as a formula.
            rngHeader1.Formula = protect.Name.StartsWith("=") ? " " + protect.Name : protect.Name;
            rngHeader1.HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            rngHeader1.Font.Bold = true;

            var rngData = ExcelHelper.GetRange(sheet, rngTable, 1, 2, 1 + pointsCount, 3);
            rngData.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            rngData.Borders.Weight = Excel.XlBorderWeight.xlThin;
            var setting1 = protect.UstavkaList[pointSettingsDesc.FirstPointSettingIndex];
            var setting2 = protect.UstavkaList[pointSettingsDesc.FirstPointSettingIndex + 1];
            ExcelHelper.GetCell(rngTable, 1, 2).Formula = "i";
            var name = setting1.Name;
            // Each label drops the last character of the setting name and appends "i", so a name
            // like "X1" becomes "Xi, " followed by its unit.
            name = name.Substring(0, name.Length - 1);
            ExcelHelper.GetCell(rngTable, 1, 3).Formula = name + "i, " + GetFormattedSettingMeasureUnit(protect, setting1);
            var name2 = setting2.Name;
            name2 = name2.Substring(0, name2.Length - 1);
            ExcelHelper.GetCell(rngTable, 1, 4).Formula = name2 + "i, " + GetFormattedSettingMeasureUnit(protect, setting2);

            var format1 = GetSettingValueFormat(protect, setting1);
            var format2 = GetSettingValueFormat(protect, setting2);

            // Points read settings in consecutive pairs starting at FirstPointSettingIndex. With 3
            // points and a first index of 5, the pairs are 5/6, 7/8 and 9/10.
            var curSettingIndex = pointSettingsDesc.FirstPointSettingIndex;
            for (int curRow = 0; curRow < pointsCount; curRow++)
            {
                ExcelHelper.GetCell(rngTable, 2 + curRow, 2).Formula = curRow + 1;
                ExcelHelper.GetCell(rngTable, 2 + curRow, 3).Formula = protect.UstavkaList[curSettingIndex].Value.ToString(format1, System.Globalization.CultureInfo.CurrentCulture);
                curSettingIndex++;
                ExcelHelper.GetCell(rngTable, 2 + curRow, 4).Formula = protect.UstavkaList[curSettingIndex].Value.ToString(format2, System.Globalization.CultureInfo.CurrentCulture);
                curSettingIndex++;
            }
        }

        /// <summary>
        /// Builds the time-delay sheet with one row per DT below two header rows. Column 1 is the
        /// DT label and column 2 its setting, columns 3 and 4 take measured times for sets 1 and 2,
        /// and columns 5 to 8 show the error as a value and unit for each set.
        /// </summary>
        private static void GenerateDtsSettingsRptSheet(Excel.Worksheet sheet, CZGConfig config)
        {
            sheet.Name = RptSheetName_DtsSettings;
            var rngTable = ExcelHelper.GetRange(sheet, 1, 1, 8, 2 + config.DTList.Count);
            var rngHeader = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 8, 2);
            var rngCurrentRow = ExcelHelper.GetCell(rngTable, 1, 1);
            var rngRowOfDataEntry = ExcelHelper.GetCell(rngTable, 1, 1);
            var rngRowOfIndicatedDelay = ExcelHelper.GetCell(rngTable, 3, 1);
            var rngErrorPercentageRow = ExcelHelper.GetCell(rngTable, 5, 1);

            rngTable.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rngTable.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            rngTable.Borders.Weight = Excel.XlBorderWeight.xlThin;
            // Sets widths for the eight table columns starting at column 1.
            ExcelHelper.SetSheetColsWidths(rngTable, 1, new double[] {6.6, 6.6, 8, 8, 5, 3, 5, 3});
            ExcelHelper.GetCell(rngTable, 1, 1).EntireRow.RowHeight = 42.7;
            ExcelHelper.GetCell(rngTable, 1, 2).EntireRow.RowHeight = 26;
            // Removing the right borders of columns 5 and 7 in the data rows makes each error
            // value and its unit cell read as one box.
            ExcelHelper.GetRange(sheet, rngErrorPercentageRow, 1, 3, 1, config.DTList.Count).Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
            ExcelHelper.GetRange(sheet, rngErrorPercentageRow, 3, 3, 1, config.DTList.Count).Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
            
            // Columns 9 and 10 hold helper percentage formulas, and text colored like the cell
            // background keeps them out of sight.
            var rngUnderline = ExcelHelper.GetRange(sheet, rngTable, 9, 1, 2, 2 + config.DTList.Count);
            rngUnderline.Font.Color = rngUnderline.Interior.Color;
            
            rngHeader.WrapText = true;
            //Уставка
            ExcelHelper.GetRange(sheet, rngCurrentRow, 1, 1, 2, 2).Merge();
            ExcelHelper.GetCell(rngCurrentRow, 1, 1).Formula = "Уставка выдержки времени (по ФС), сек.";
            //Измеренное время срабатывания, сек.
            ExcelHelper.GetRange(sheet, rngRowOfIndicatedDelay, 1, 1, 2, 1).Merge();
            ExcelHelper.GetCell(rngRowOfIndicatedDelay, 1, 1).Formula = "Измеренное время срабатывания, сек.";
            ExcelHelper.GetCell(rngRowOfIndicatedDelay, 1, 2).Formula = "1компл.";
            ExcelHelper.GetCell(rngRowOfIndicatedDelay, 2, 2).Formula = "2компл.";
            //Погрешность измерений
            ExcelHelper.GetRange(sheet, rngErrorPercentageRow, 1, 1, 4, 1).Merge();
            ExcelHelper.GetRange(sheet, rngErrorPercentageRow, 1, 2, 2, 1).Merge();
            ExcelHelper.GetRange(sheet, rngErrorPercentageRow, 3, 2, 2, 1).Merge();
            ExcelHelper.GetCell(rngErrorPercentageRow, 1, 1).Formula = "Погрешность измерений";
            ExcelHelper.GetCell(rngErrorPercentageRow, 1, 2).Formula = "1компл.";
            ExcelHelper.GetCell(rngErrorPercentageRow, 3, 2).Formula = "2компл.";

            // Despite its name, `col` is the row of each DT, starting at row 3 below the header.
            var col = 3; //столбец
            foreach (var t in config.DTList)
            {
                ExcelHelper.GetCell(rngCurrentRow, 1, col).Formula = string.Format(System.Globalization.CultureInfo.CurrentCulture, "DT{0}", t.Index + 1);
                ExcelHelper.GetCell(rngRowOfDataEntry, 2, col).Formula = t.DTValue;
                // The four error formulas show nothing until the setting is at least 0 and a
                // measured time is above 0. If the hidden percentage in column 9 (set 1) or column
                // 10 (set 2) is 10 or more, they show the difference in milliseconds with "mс";
                // otherwise they show the percentage with "%". For example, a setting of 0.5 and a
                // measurement of 0.56 give 12 %, so the cell shows 60 mс; a measurement of 0.52
                // gives 4 %.
                ExcelHelper.GetCell(rngErrorPercentageRow, 1, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-3]>=0;RC[-2]>0);ЕСЛИ(RC[4]>=10;(RC[-2]-RC[-3])*1000;RC[4]);\" \")";
                ExcelHelper.GetCell(rngErrorPercentageRow, 2, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-4]>=0;RC[-3]>0);ЕСЛИ(RC[3]>=10;\"mс\";\"%\");\" \")";
                ExcelHelper.GetCell(rngErrorPercentageRow, 3, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-5]>=0;RC[-3]>0);ЕСЛИ(RC[3]>=10;(RC[-3]-RC[-5])*1000;RC[3]);\" \")";
                ExcelHelper.GetCell(rngErrorPercentageRow, 4, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-6]>=0;RC[-4]>0);ЕСЛИ(RC[2]>=10;\"mс\";\"%\");\" \")";
                // Both helpers compute (measured - setting) / setting * 100. Column 9 adds 0.00001
                // to its divisor, while column 10 relies on its setting > 0 check.
                ExcelHelper.GetCell(rngErrorPercentageRow, 5, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-7]>0;RC[-6]>0);(RC[-6]-RC[-7])/(RC[-7]+0,00001)*100;\" \")";
                ExcelHelper.GetCell(rngErrorPercentageRow, 6, col).FormulaR1C1Local = "=ЕСЛИ(И(RC[-8]>0;RC[-6]>0);(RC[-6]-RC[-8])/RC[-8]*100;\" \")";
                col++;
            }
        }

        /// <summary>
        /// Builds the off matrix as a grid. Rows list the IMOs used by the matrix, starting at row
        /// 4, and columns list the off-matrix outputs, starting at column 5. Each cell where the
        /// matrix value is True gets a "+".
        /// </summary>
        private static void GenerateOffMatrixRptSheet(Excel.Worksheet sheet, CZGConfig config)
        {
            sheet.Name = RptSheetName_OffMatrixSettings;
            var imosList = config.Matrix.GetImosUsedByOffMatrix();
            var rowCount = imosList.Count();
            var columnCount = config.OffMatrix.Count;
            var rngTable = ExcelHelper.GetRange(sheet, 1, 1, 4 + columnCount, 3 + rowCount);
            rngTable.VerticalAlignment = Excel.XlVAlign.xlVAlignCenter;
            rngTable.HorizontalAlignment = Excel.XlHAlign.xlHAlignCenter;
            var rngHeader = ExcelHelper.GetRange(sheet, rngTable, 1, 1, 4 + columnCount, 3);
            var rng1 = ExcelHelper.GetRange(sheet, rngHeader, 1, 1, 2, 3);
            rng1.Merge();
            rng1.Orientation = 90;
            rng1.Formula = "Входы матрицы (I)";
            ExcelHelper.GetCell(rngHeader, 3, 1).ColumnWidth = 16;
            var rng2 = ExcelHelper.GetRange(sheet, rngHeader, 3, 1, 2, 2);
            rng2.Merge();
            rng2.Formula = "Выход матрицы (М)";
            var rng3 = ExcelHelper.GetRange(sheet, rngHeader, 3, 3, 2, 1);
            rng3.Merge();
            rng3.Borders[Excel.XlBordersIndex.xlDiagonalDown].Weight = Excel.XlBorderWeight.xlThin;
            var rngOffMatrixOutputs = ExcelHelper.GetRange(sheet, rngHeader, 5, 1, columnCount, 3);
            rngOffMatrixOutputs.Orientation = 90;
            ExcelHelper.GetRange(sheet, rngHeader, 5, 3, columnCount, 1).VerticalAlignment = Excel.XlVAlign.xlVAlignBottom;
            for (var i = 0; i < config.OffMatrix.Count; i++)
            {
                var col = 5 + i;
                var offMatrixOutput = config.OffMatrix[i];
                ExcelHelper.GetRange(sheet, rngHeader, col, 1, 1, 2).Merge();
                ExcelHelper.GetCell(rngHeader, col, 1).Formula = offMatrixOutput.ShortName;
                ExcelHelper.GetCell(rngHeader, col, 3).Formula = offMatrixOutput.Name;
            }
           
            var rngData = ExcelHelper.GetRange(sheet, rngTable, 1, 4, 4 + columnCount, rowCount);
            // Text format is applied to the whole table, so numbers and "+" marks stay as entered.
            rngTable.NumberFormat = "@";
            rngTable.Borders.Weight = Excel.XlBorderWeight.xlThin;
            ExcelHelper.GetRange(sheet, rngData, 1, 1, 1, rowCount).Borders[Excel.XlBordersIndex.xlEdgeRight].LineStyle = Excel.XlLineStyle.xlLineStyleNone;
            ExcelHelper.GetRange(sheet, rngData, 2, 1, 1, rowCount).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            ExcelHelper.GetRange(sheet, rngData, 3, 1, 2, rowCount).HorizontalAlignment = Excel.XlHAlign.xlHAlignLeft;
            ExcelHelper.GetCell(rngData, 1, 1).ColumnWidth = 0.75;
            ExcelHelper.GetCell(rngData, 2, 1).ColumnWidth = 4;
            ExcelHelper.GetRange(sheet, rngData, 5, 1, columnCount, 1).ColumnWidth = 1.8;
            var curRow = 4;
            foreach (var imos in imosList)
            {
                ExcelHelper.GetCell(rngTable, 1, curRow).Formula = "I";
                ExcelHelper.GetCell(rngTable, 2, curRow).Formula = imos.Index + 1;
                ExcelHelper.GetCell(rngTable, 3, curRow).Formula = imos.Name;
                // Columns 3 and 4 of each row are merged for the IMO name, matching the merged
                // header above them.
                ExcelHelper.GetRange(sheet, rngTable, 3, curRow, 2, 1).Merge();
                for (var i = 0; i < config.OffMatrix.Count; i++)
                {
                    var offMatrixOutput = config.OffMatrix[i];
                    if (config.OffMatrix.GetValue(imos, offMatrixOutput) == CZGOffMatrixValue.True) ExcelHelper.GetCell(rngTable, 5 + i, curRow).Formula = "+";
                }
                curRow++;
            }
            // The two labels are first moved to the top-left of the diagonally split header cell,
            // then nudged by fixed offsets to either side of the diagonal, so the initial
            // coordinates passed to AddLabel are overwritten.
            var rightLabel = sheet.Shapes.AddLabel(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 100.5f, 77.75f, 0, 0);
            // The interop Top and Left properties return object, so each value is unboxed to
            // double before narrowing to float.
            rightLabel.Top = (float)(double)ExcelHelper.GetCell(rngHeader, 3, 3).Top;
            rightLabel.Left = (float)(double)ExcelHelper.GetCell(rngHeader, 3, 3).Left;
            rightLabel.TextFrame.Characters().Text = "Входы защит";
            rightLabel.TextFrame.AutoSize = true;
            rightLabel.IncrementLeft(7.5f);
            rightLabel.IncrementTop(66.75f);
            var downLabel = sheet.Shapes.AddLabel(Microsoft.Office.Core.MsoTextOrientation.msoTextOrientationHorizontal, 100.5f, 42.75f, 0, 0);
            downLabel.Top = (float)(double)ExcelHelper.GetCell(rngHeader, 3, 3).Top;
            downLabel.Left = (float)(double)ExcelHelper.GetCell(rngHeader, 3, 3).Left;
            downLabel.TextFrame.Characters().Text = "Цепи отключения";
            downLabel.TextFrame.AutoSize = true;
            downLabel.IncrementLeft(45.75f);
            downLabel.IncrementTop(10.5f);
        }

        /// <summary>
        /// Runs the whole report and reports progress at 10, 40, 60, 80 and 100 percent. The sheets
        /// must be filled in this order, because the protect sheet rebuilds the instance map that
        /// its own tables read.
        /// </summary>
        public void GenerateReport(CZGConfig config)
        {
            OnProgressChanged(10, Properties.Resources.CzgConfigUstavkaXlsReportGenerator_ConnectionToExcelCOMServer);
            Excel.Application xl_app = new Excel.ApplicationClass();

            try
            {
                Excel.Workbook workbook = xl_app.Workbooks.Add(System.Reflection.Missing.Value);

                // Any missing sheets are added after the last existing one, so there are always at
                // least the three that the index constants address.
                if (workbook.Worksheets.Count < RptSheetsCount) workbook.Worksheets.Add(System.Reflection.Missing.Value, workbook.Worksheets[workbook.Worksheets.Count], RptSheetsCount - workbook.Worksheets.Count);

                OnProgressChanged(40, Properties.Resources.CzgConfigUstavkaXlsReportGenerator_ProtectionSettingsReportGeneration);
                var protectsSettingsSheet = (Excel.Worksheet)workbook.Sheets[RptSheetIndex_ProtectsSettings + 1];
                GenerateProtectsSettingsRptSheet(protectsSettingsSheet, config);

                OnProgressChanged(60, Properties.Resources.CzgConfigUstavkaXlsReportGenerator_ReportGenerationAccordingSettingsTimeDelays);
                var dtsSettingsSheet = (Excel.Worksheet)workbook.Sheets[RptSheetIndex_DtsSettings + 1];
                GenerateDtsSettingsRptSheet(dtsSettingsSheet, config);

                OnProgressChanged(80, Properties.Resources.CzgConfigUstavkaXlsReportGenerator_GeneratingReportShutdownMatrix);
                var offMatrixSettingsSheet = (Excel.Worksheet)workbook.Sheets[RptSheetIndex_OffMatrixSettings + 1];
                GenerateOffMatrixRptSheet(offMatrixSettingsSheet, config);

                // On success Excel is left running and visible with the unsaved workbook, and this
                // code holds no further control over it.
                xl_app.Visible = true;
                OnProgressChanged(100, Properties.Resources.CzgConfigUstavkaXlsReportGenerator_ReportGenerationCompletedSuccessfully);
                }
            catch
            {
                // On any failure, alerts are turned off so Quit does not prompt to save, Excel is
                // closed, and the original exception is rethrown.
                xl_app.DisplayAlerts = false;
                xl_app.Quit();
                throw;
            }
        }
    }
}
