/*
 * Reads calculated measurings from the worksheet laid out by CalculatedMeasuringsSheetGenerator,
 * one row per measuring, starting under the name header. Each row becomes a CalculatedMeasuring
 * appended to calculatedMeasuringList. The unit is resolved by name against the LZG unit list of
 * czgConfig2, and that unit decides which optional fields are taken. Numeric cells read through
 * TryParse that fail, or that break a range rule, leave the matching property untouched.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    /// <summary>
    /// Из этого парсера мы читаем перечень настраеваемых расчётных физических величин, которые мы можем "посчитать"
    /// на БЦВ (так называемые CalcMeasuring). Это могут быть как измеренные аналоги, так и сложные формулы,
    /// заданные пользователем, либо выражения, которые к нам пришли с цепных схем.
    /// Крч, это разные сложные аналоговые сигналы.
    /// </summary>
    internal class CalculatedMeasuringsSheetParser : CZGImport.ExcelFunctionalSchemeSheetParser
    {
        /// <summary>
        /// Read appends here and never clears the list, so results accumulate across calls.
        /// </summary>
        public List<CalculatedMeasuring> calculatedMeasuringList = new List<CalculatedMeasuring>();

        public CalculatedMeasuringsSheetParser(CZGImport.SheetParserLog log)
            : base(log) { }

        public override void Read(Excel._Worksheet worksheet, CZGImport.MetadataTable metadata)
        {
            var column = new CalculatedMeasuringsColumnNames((Excel.Worksheet)worksheet);
            int row = column.Range_MeasuringName.RowIndex + 1;
            while (true)
            {
                var item = new CalculatedMeasuring();
                item.Name = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_MeasuringName.ColumnIndex, row));
                // There is no gap tolerance: the first blank name ends the sheet, and any rows
                // after it are ignored.
                if (string.IsNullOrEmpty(item.Name))
                    break;
                item.MeasuringUnitMode = ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_IsNominal.ColumnIndex, row)) ? Melrevio.CZGLib.LZG.Units.UnitMode.Nominal : Melrevio.CZGLib.LZG.Units.UnitMode.Absolute;
                // This is an exact name match; an unknown unit gives null, which then skips
                // PushToFP, range limits, smoothing, max value and dead band.
                item.MeasuringUnit = czgConfig2.LZGConfig.UnitList.FirstOrDefault(unit => unit.Name == ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_MeasuringUnit.ColumnIndex, row)));
                item.SmartFormula = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_MeasuringFormula.ColumnIndex, row));
                // Commas become dots before normalizing, so "0,00" is handled like "0.00".
                string outputFormat = CalcMeasServices.NormalizeOutputFormat(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_MeasuringFormat.ColumnIndex, row)).Replace(",", "."));
                item.OutputFormat = Melrevio.CzgServices.Utils.Formatter.OutputFormat(outputFormat, true);
                item.IsVisible = ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_IsVisible.ColumnIndex, row));
                // The FP flag is honoured only for logic units; the range-limit flag below is
                // honoured only for non-logic ones.
                if (item.MeasuringUnit != null && item.MeasuringUnit.Unit == Melrevio.CZGLib.LZG.Units.Unit.Logic && ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_FPResult.ColumnIndex, row)))
                    item.PushToFP = true;
                item.Oscillography = ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_Oscillography.ColumnIndex, row));
                item.EnableInFree = ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_EnableInFree.ColumnIndex, row));
                if (item.MeasuringUnit != null && item.MeasuringUnit.Unit != Melrevio.CZGLib.LZG.Units.Unit.Logic && ExcelHelper.GetBool(ExcelHelper.GetCell(worksheet, column.Range_RangeLimitsEnable.ColumnIndex, row)))
                    item.RangeLimitsEnabled = true;
                string rangeLimitsSeq = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_RangeLimits.ColumnIndex, row));
                if (!string.IsNullOrWhiteSpace(rangeLimitsSeq) && item.RangeLimitsEnabled)
                {
                    // Spaces are removed, the text is split on ';' and empty parts are dropped, so
                    // "1; 2; 3; 4; 5; 6; " yields six entries. Fewer than six leaves the limits
                    // untouched, and any extra values are ignored.
                    string[] rangeLimitsArr = rangeLimitsSeq.Replace(" ", "").Split(new[] { ';' }, StringSplitOptions.RemoveEmptyEntries);
                    if (rangeLimitsArr.Count() >= 6)
                    {
                        item.RangeLimit1 = Math.Round(Convert.ToDouble(rangeLimitsArr[0]), CZGLib.Features.FormatDoubleDigit);
                        item.RangeLimit2 = Math.Round(Convert.ToDouble(rangeLimitsArr[1]), CZGLib.Features.FormatDoubleDigit);
                        item.RangeLimit3 = Math.Round(Convert.ToDouble(rangeLimitsArr[2]), CZGLib.Features.FormatDoubleDigit);
                        item.RangeLimit4 = Math.Round(Convert.ToDouble(rangeLimitsArr[3]), CZGLib.Features.FormatDoubleDigit);
                        item.RangeLimit5 = Math.Round(Convert.ToDouble(rangeLimitsArr[4]), CZGLib.Features.FormatDoubleDigit);
                        item.RangeLimit6 = Math.Round(Convert.ToDouble(rangeLimitsArr[5]), CZGLib.Features.FormatDoubleDigit);
                    }
                }
                // The channel name is read only for RAS clients, matching the generator.
                if (czgConfig2.Client.IsRAS)
                    item.OscillChannelName = ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_OscillChannelName.ColumnIndex, row));
                if (item.MeasuringUnit != null && item.MeasuringUnit.Unit != Melrevio.CZGLib.LZG.Units.Unit.Logic)
                {
                    double tmpSmoothCoef;
                    if (Melrevio.CzgServices.Utils.Parser.TryParseDouble(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_SmoothCoeff.ColumnIndex, row)), out tmpSmoothCoef))
                        item.SmoothCoeff = tmpSmoothCoef;
                    float tmpMaxValue;
                    // A negative or unparsable max value leaves MaxValue unchanged.
                    if (Melrevio.CzgServices.Utils.Parser.TryParseFloat(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_MaxValue.ColumnIndex, row)), out tmpMaxValue) && tmpMaxValue >= 0)
                        item.MaxValue = tmpMaxValue;
                    float tmpDeadBand;
                    // The dead band must lie in [0, max): 1.0 with max 200 gives
                    // Round(1.0*100000/200) = 500. A parsed max of 0 admits no dead band, so this
                    // never divides by that zero.
                    if (Melrevio.CzgServices.Utils.Parser.TryParseFloat(ExcelHelper.GetTrimmedText(ExcelHelper.GetCell(worksheet, column.Range_DbAbsolute.ColumnIndex, row)), out tmpDeadBand) && tmpDeadBand >= 0 && tmpDeadBand < tmpMaxValue)
                        item.DeadBand = (int)Math.Round(tmpDeadBand * 100000.0 / item.MaxValue);
                }
                calculatedMeasuringList.Add(item);
                row++;
            }
        }
    }
}
