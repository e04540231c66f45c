/*
 * Fills the sheets of an Excel report template with a configuration's protection settings and its
 * tripping (off) matrix. GenerateExcelReport reports progress and then fills two sheets, each
 * looked up by a resource name. On the settings sheet, protects are split between two side-by-side
 * tables of general settings so that each table gets about half of the setting rows. Below that,
 * every protect that has point settings gets its own point table. All positions come from named
 * ranges and cells in the template, so the template must define every name used here.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Microsoft.Office.Interop.Excel;
using System.Text.RegularExpressions;
using Range = Microsoft.Office.Interop.Excel.Range;

namespace Melrevio.CzgServices.Reports_v6
{
    public class CZGConfigSettingsExcelReportGenerator : ExcelReportGenerator
    {
        #region Overrides of ExcelReportGenerator

        protected override string TemplateFileName
        {
            get { return Properties.Resources.ReportFileName_ReportOnSettings; }
        }

        /// <summary>
        /// Progress is reported as 60 before the settings sheet and 80 before the matrix sheet,
        /// which is written last.
        /// </summary>
        protected override void GenerateExcelReport(Workbook workbook, CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            NotifyProgress(60, Properties.Resources.BeginProtectSetpointsGeneration, asyncOperation);

            GenerateProtectSettingsSheet((Worksheet)workbook.Worksheets[Properties.Resources.ReportOnSettingsSheetName_ProtectionSettings], czgConfig);

            NotifyProgress(80, Properties.Resources.GenerateOffMatrix, asyncOperation);

            GenerateOffMatrixSheet((Worksheet)workbook.Worksheets[Properties.Resources.ReportOnSettingsSheetName_TrippingMatrix], czgConfig);
        }

        #endregion

        private static void GenerateProtectSettingsSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            if(worksheet == null) throw new ArgumentNullException("worksheet");
            if(czgConfig == null) throw new ArgumentNullException("czgConfig");

            GenerateGeneralProtectSettingsTable(worksheet, czgConfig);

            GeneratePointProtectSettingsTables(worksheet, czgConfig);
        }

        private static void GenerateGeneralProtectSettingsTable(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            Range rowTemplateRange = worksheet.GetRange("RowTemplate1");
            int protectNumberColumn = worksheet.GetCell("StartColumn1").Column;
            int protectNumberColumn2 = worksheet.GetCell("StartColumn2").Column;
            // Each Dx is a 1-based offset from StartColumn1, so GetCell(dx, 1) on a row range hits
            // that column; for example, ProtectName1 in column 5 with StartColumn1 in column 3
            // gives dx = 3.
            int protectNumberColumnRangeDx = worksheet.GetCell("ProtectNumber1").Column - protectNumberColumn + 1;
            int protectNameColumnRangeDx = worksheet.GetCell("ProtectName1").Column - protectNumberColumn + 1;
            int protectSettingNameColumnRangeDx = worksheet.GetCell("ProtectSettingName1").Column -
                                                  protectNumberColumn + 1;
            int protectSettingValueColumnRangeDx = worksheet.GetCell("ProtectSettingValueA1").Column -
                                                  protectNumberColumn + 1;
            int startRow = worksheet.GetCell("StartRow").Row;

            IList<IEnumerable<CzgProtect2>> protectParts = DivideProtectsIntoTwoParts(czgConfig.ProtectList);

            // The second table starts at StartColumn2 but reuses the offsets measured from
            // StartColumn1, so both tables must have the same column layout.
            foreach(int i in Enumerable.Range(0, 2)){ // 2 - потому что 2 таблицы на одной странице
                IEnumerable<CzgProtect2> protects = protectParts[i];

                int protectNumberColumnThis = i == 0 ? protectNumberColumn : protectNumberColumn2;
                Range currentTableRange = worksheet.GetCell(protectNumberColumnThis, startRow);

                // rowIndex counts rows from the table's top-left cell at startRow and keeps
                // growing across all protects of this table.
                int rowIndex = 1;
                foreach(CzgProtect2 protect in protects){
                    int beginProtectRowIndex = rowIndex;

                    foreach(CzgProtectSetting2 setting in GetProtectGeneralSettings(protect)){
                        // Each setting gets a fresh copy of the template row, with its formatting,
                        // before its name and value are written into it.
                        Range newRowRange = worksheet.GetRange(currentTableRange, 1, rowIndex, rowTemplateRange.Columns.Count, 1);
                        rowTemplateRange.Copy(newRowRange);
                        newRowRange.GetCell(protectSettingNameColumnRangeDx, 1).FormulaR1C1 = setting.Name;
                        // For absolute units the value is followed by the unit name, otherwise by
                        // the unit's nominal name.
                        newRowRange.GetCell(protectSettingValueColumnRangeDx,1).FormulaR1C1 = string.Format(CultureInfo.CurrentCulture, "{0} {1}", setting.Value,
                                                                                             setting.UnitMode == UnitMode.Absolute ? setting.Unit.Name : setting.Unit.NominalName);
                        rowIndex++;
                    }

                    // Merge ячейки слева
                    Range protectNumberRange = worksheet.GetRange(currentTableRange, protectNumberColumnRangeDx, beginProtectRowIndex, 1, rowIndex - beginProtectRowIndex);
                    protectNumberRange.ClearContents();
                    protectNumberRange.Merge(Type.Missing);
                    // Protect numbers are shown 1-based.
                    protectNumberRange.FormulaR1C1 = protect.Index + 1;

                    Range protectNameRange = worksheet.GetRange(currentTableRange, protectNameColumnRangeDx, beginProtectRowIndex, 1, rowIndex - beginProtectRowIndex);
                    protectNameRange.ClearContents();
                    protectNameRange.Merge(Type.Missing);
                    protectNameRange.FormulaR1C1 = protect.Name;
                }

                Range protectNameColumnRange = worksheet.GetRange(currentTableRange, protectNameColumnRangeDx, startRow, 1, rowIndex - startRow);
                // EntireColumn makes AutoFit work on the whole sheet column, not just the rows of
                // this table.
                protectNameColumnRange.EntireColumn.AutoFit();
                Range protectSettingNameColumnRange = worksheet.GetRange(currentTableRange, protectSettingNameColumnRangeDx,
                                                                         startRow,
                                                                         1, rowIndex - startRow);
                protectSettingNameColumnRange.EntireColumn.AutoFit();
            }
        }

        /// <summary>
        /// Point tables are stacked downwards from PointsStartColumn at StartRow, one for each
        /// protect that has a PointSettingsDescription. GetCell takes the column before the row, as
        /// its other uses here show, so column 1 holds the labels and each point fills its own
        /// column.
        /// </summary>
        private static void GeneratePointProtectSettingsTables(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            Range pointValuesRowTemplateRange = worksheet.GetRange("PointSettingsTableTemplate");
            Range pointValueCellTemplateRange = worksheet.GetRange("ProtectPointValue");
            int leftColumn = worksheet.GetCell("PointsStartColumn").Column;
            int leftRow = worksheet.GetCell("StartRow").Row;
            Range pointIndexCell = pointValueCellTemplateRange.GetCell(1, 1);
            Range pointSettingValueCell = pointValueCellTemplateRange.GetCell(1, 2);

            foreach (CzgProtect2 protect in czgConfig.ProtectList)
            {
                ProtectPointSettingsDescription ppsd = protect.LzgProtect.PointSettingsDescription;
                if (ppsd == null)
                    continue;

                Range newPintValueTable = worksheet.GetRange(leftColumn, leftRow,
                                                             pointValuesRowTemplateRange.Columns.Count,
                                                             pointValuesRowTemplateRange.Rows.Count);
                // Column 1 gets the protect name in row 1, the index heading in row 2 and one
                // label per point dimension in rows 3 to 2 + w.
                pointValuesRowTemplateRange.GetCell(1, 1).Copy(newPintValueTable.GetCell(1, 1));
                newPintValueTable.GetCell(1, 1).FormulaR1C1 = protect.Name;
                pointValuesRowTemplateRange.GetCell(1, 2).Copy(newPintValueTable.GetCell(1, 2));

                int w = ppsd.PointDimension;

                foreach(int i in Enumerable.Range(0, w)){
                    pointValuesRowTemplateRange.GetCell(1, 3).Copy(newPintValueTable.GetCell(1, 3 + i));
                    // A trailing "1" is stripped from the first point's setting name and "i" is
                    // added; for example, "X1" with unit "Ohm" becomes "Xi, Ohm". A name that does
                    // not end in 1 leaves only "i".
                    string pointValueName = Regex.Match(protect.Settings[ppsd.FirstPointSettingIndex + i].Name, @"^(.*)1$").Groups[1].Value;
                    pointValueName += "i"; // уставка в комплексной плоскости. На самом деле уставки одинаковы и на вход подается обычный СК/ ЗЧЗЦ и т.п.

                    if (!string.IsNullOrEmpty(protect.Settings[ppsd.FirstPointSettingIndex + i].UnitName))
                        pointValueName += ", " + protect.Settings[ppsd.FirstPointSettingIndex + i].UnitName;
                    newPintValueTable.GetCell(1, 3 + i).FormulaR1C1 = pointValueName;
                }

                int pointSettingIndex = ppsd.FirstPointSettingIndex;
                // The point count is stored as a setting value and is truncated to int here.
                int pointCount = (int)protect.Settings[ppsd.PointsCountSettingIndex].Value;
                int rowIndex = 2;

                // Point i goes in sheet column i + 1 of the table: its index in row 2 and its w
                // values below. The values are read one after another from FirstPointSettingIndex;
                // for example, with w = 2 and a first index of 10, point 2 uses settings 12 and
                // 13.
                foreach(int i in Enumerable.Range(1, pointCount)){
                    // Writing stops early once the settings run out, so a point count larger than
                    // the stored values leaves later columns empty or partly filled.
                    if(pointSettingIndex >= protect.Settings.Count)
                        break;

                    Range newRange = newPintValueTable.GetCell(rowIndex, 2);
                    Range pointIndexRange = newRange.GetCell(1,1);
                    pointIndexRange.ClearContents();
                    pointIndexCell.Copy(pointIndexRange);
                    pointIndexRange.FormulaR1C1 = i;

                    Range pointValuesRange = worksheet.GetRange(newRange, 1, 2, 1, w);
                    pointValuesRange.ClearContents();
                    pointSettingValueCell.Copy(pointValuesRange);

                    foreach(int j in Enumerable.Range(0, w))
                    {
                        if (pointSettingIndex >= protect.Settings.Count)
                            break;

                        pointValuesRange.GetCell(1, j + 1).FormulaR1C1 = protect.Settings[pointSettingIndex++].Value;
                    }

                    rowIndex++;
                }

                // The next table starts w + 3 rows lower; for example, w = 2 moves it down 5 rows.
                leftRow += 2 /* Наименование заголовка + Заголовок столбцов */ + w + 1/* Пустая строка между таблицами */;
            }
        }

        /// <summary>
        /// Takes protects in order until their general-setting rows reach half of the total, then
        /// drops the last one if the total without it is closer to that half. For example, counts
        /// 4, 5, 3 give a half of 6: 4 + 5 = 9 is 3 away and 4 is 2 away, so part one holds only
        /// the first protect. The second part is the rest, found by Except, so it relies on how
        /// CzgProtect2 defines equality. An empty list gives two empty parts.
        /// </summary>
        private static IList<IEnumerable<CzgProtect2>> DivideProtectsIntoTwoParts(IEnumerable<CzgProtect2> protects)
        {
            int settingsCount = protects.SelectMany(item => GetProtectGeneralSettings(item)).Count();
            int halfSettingsCount = settingsCount / 2;

            var protectPart = new List<CzgProtect2>();

            int addedSettingsCount = 0;
            foreach (CzgProtect2 protect in protects) {
                protectPart.Add(protect);

                int settCount = GetProtectGeneralSettings(protect).Count;
                addedSettingsCount += settCount;

                if (addedSettingsCount >= halfSettingsCount) {
                    int abs = Math.Abs(halfSettingsCount - addedSettingsCount);
                    int abs2 = Math.Abs(halfSettingsCount - (addedSettingsCount - settCount));

                    if (abs2 < abs) {
                        // Переносим последнюю защиту на вторую часть
                        protectPart.Remove(protect);
                    }
                    break;
                }
            }

            IList<IEnumerable<CzgProtect2>> result = new[]{protectPart, protects.Except(protectPart)};
            return result;
        }

        /// <summary>
        /// With point settings, every setting except the point-count setting and the inclusive
        /// First..Last point range is kept, in list order, whatever its Visible flag. Without them,
        /// only visible settings are kept, sorted by DisplayIndex.
        /// </summary>
        public static IList<CzgProtectSetting2> GetProtectGeneralSettings(CzgProtect2 protect)
        {
            ProtectPointSettingsDescription pointSettingsDesc = protect.LzgProtect.PointSettingsDescription;
            if (pointSettingsDesc != null)
            {
                return
                    protect.Settings.Where<CzgProtectSetting2>(setting => setting.Index != pointSettingsDesc.PointsCountSettingIndex && (setting.Index < pointSettingsDesc.FirstPointSettingIndex || setting.Index > pointSettingsDesc.LastPointSettingIndex)).ToArray();
            }
            return protect.Settings.Where(a=>a.Visible).OrderBy(a=>a.DisplayIndex).ToArray();
        }

        /// <summary>
        /// Each matrix output gets a copy of the template column placed to the right of it. Each
        /// IMOS used by the matrix gets a copy of the template row placed below it.
        /// </summary>
        private void GenerateOffMatrixSheet(Worksheet worksheet, CzgConfig2 czgConfig)
        {
            Range row1ofTemplate = worksheet.GetRange("OffCircuitColumn");
            int column = row1ofTemplate.Column + 1;
            foreach (CZGOffMatrixOutput outCirtIntemplate in czgConfig.OffMatrix)
            {
                Range newColumnRange = worksheet.GetColumns(column, 1);
                row1ofTemplate.Copy(newColumnRange);
                // Narrowing to the top cell of the column makes GetCell(1, 3) address row 3 of
                // that column.
                newColumnRange = worksheet.GetCell(column, 1);
                newColumnRange.GetCell(1, 1).FormulaR1C1 = outCirtIntemplate.ShortName;
                newColumnRange.GetCell(1, 3).FormulaR1C1 = outCirtIntemplate.Name;

                column++;
            }

            Range row1ofIMOsTemplate = worksheet.GetRange("ImosRow");
            int row = row1ofIMOsTemplate.Row + 1;
            foreach(CZGLib.CZG2.Matrix.CzgImos2 imos in czgConfig.Matrix.ImosList.Where(item => item.UsedByOffMatrix))
            {
                Range newRowRange = worksheet.GetRows(row, 1);
                row1ofIMOsTemplate.Copy(newRowRange);
                // The range is narrowed to column 1 of the new row, so GetCell(2, 1) is sheet
                // column 2.
                newRowRange = worksheet.GetCell(1, row);

                newRowRange.GetCell(2,1).FormulaR1C1 = imos.Index +1;
                newRowRange.GetCell(3,1).FormulaR1C1 = imos.Name;

                row++;

                // Value cells start at the fixed column 6, while the output headers start one
                // column right of the template column. The two line up only when the template
                // column is column 5; both follow the OffMatrix enumeration order.
                int c = 6;
                foreach(CZGOffMatrixOutput item in czgConfig.OffMatrix)
                {
                    CZGOffMatrixValue value = czgConfig.OffMatrix.GetValue(imos, item);
                    // Values other than True and ThirdState write nothing, so the cell keeps
                    // whatever the template row held.
                    if(value == CZGOffMatrixValue.True)
                    {
                        newRowRange.GetCell(c, 1).FormulaR1C1 = "+";
                    }
                    else if(value == CZGOffMatrixValue.ThirdState)
                    {
                        newRowRange.GetCell(c, 1).FormulaR1C1 = "?";
                    }
                    c++;
                }
            }

            // The template column and row are hidden only after all copies are made, so only the
            // generated columns and rows stay visible.
            row1ofTemplate.EntireColumn.Hidden = true;
            row1ofIMOsTemplate.EntireRow.Hidden = true;
        }
    }
}
