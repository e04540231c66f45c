/*
 * Writes each calculated measuring of the configuration into one row of the calculated-measurings
 * worksheet, locating columns by their header cells through CalculatedMeasuringsColumnNames. Rows
 * follow CalculatedMeasuringList order in the same layout that CalculatedMeasuringsSheetParser
 * reads back. Some cells are conditional: the oscillograph channel is written only for RAS
 * clients, and the smoothing, max value and dead band cells only for non-logic units.
 */
using System;
using System.Linq;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.LZG.Units;
using Microsoft.Office.Interop.Excel;
using App = Melrevio.CzgServices.Utils.Formatter;

namespace Melrevio.CzgServices.CooperationConfigWithExcel.ConfigSections
{
    internal class CalculatedMeasuringsSheetGenerator : ExcelReportSheetGenerator<CalculatedMeasuringsSheetModel>
    {
        public override void Perform(Worksheet worksheet, CalculatedMeasuringsSheetModel sheetModel)
        {
            var columns = new CalculatedMeasuringsColumnNames(worksheet);
            // The first data row sits directly under the name header; every other column is
            // addressed by its column index on that same row.
            int rowIndex = columns.Range_MeasuringName.RowIndex + 1;

            foreach(var calcMeasuring in sheetModel.CzgConfig.CalculatedMeasuringList)
            {
                
                ExcelHelper.GetCell(worksheet, columns.Range_MeasuringName.ColumnIndex, rowIndex).Value2 = calcMeasuring.Name;
                ExcelHelper.GetCell(worksheet, columns.Range_IsNominal.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.MeasuringUnitMode == UnitMode.Nominal);
                // MeasuringUnit is dereferenced here and in the unit check below, so every
                // measuring needs a unit assigned.
                ExcelHelper.GetCell(worksheet, columns.Range_MeasuringUnit.ColumnIndex, rowIndex).Value2 = calcMeasuring.MeasuringUnit.Name;
                ExcelHelper.GetCell(worksheet, columns.Range_MeasuringFormula.ColumnIndex, rowIndex).Value2 = calcMeasuring.SmartFormula;
                ExcelHelper.GetCell(worksheet, columns.Range_MeasuringFormat.ColumnIndex, rowIndex).Value2 = App.OutputFormat(calcMeasuring.OutputFormat, false);
                ExcelHelper.GetCell(worksheet, columns.Range_IsVisible.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.IsVisible);
                ExcelHelper.GetCell(worksheet, columns.Range_FPResult.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.PushToFP);
                ExcelHelper.GetCell(worksheet, columns.Range_Oscillography.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.Oscillography);
                ExcelHelper.GetCell(worksheet, columns.Range_EnableInFree.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.EnableInFree);
                ExcelHelper.GetCell(worksheet, columns.Range_RangeLimitsEnable.ColumnIndex, rowIndex).Value2 = GetBoolean(calcMeasuring.RangeLimitsEnabled);
                string rangeLimits = String.Empty;
                //Хардкод, контролим в электронной таблице, пока что можно
                Enumerable.Range(0, 6).ToList().ForEach(x=> { rangeLimits += calcMeasuring.RangeLimits_Params[x].Value + "; "; });
                ExcelHelper.GetCell(worksheet, columns.Range_RangeLimits.ColumnIndex, rowIndex).Value2 = rangeLimits;

                if(sheetModel.CzgConfig.Client.IsRAS)
                {
                    ExcelHelper.GetCell(worksheet, columns.Range_OscillChannelName.ColumnIndex, rowIndex).Value2 = calcMeasuring.OscillChannelName;
                }

                if(calcMeasuring.MeasuringUnit.Unit!=Unit.Logic)
                {
                    ExcelHelper.GetCell(worksheet, columns.Range_SmoothCoeff.ColumnIndex, rowIndex).Value2 = calcMeasuring.SmoothCoeff;
                    ExcelHelper.GetCell(worksheet, columns.Range_MaxValue.ColumnIndex, rowIndex).Value2 = calcMeasuring.MaxValue;
                    // DeadBand is kept in hundred-thousandths of MaxValue: DeadBand 500 with
                    // MaxValue 200 writes 500*200/100000 = 1.0, and the parser turns 1.0 back into
                    // 500.
                    ExcelHelper.GetCell(worksheet, columns.Range_DbAbsolute.ColumnIndex, rowIndex).Value2 = (float)((double)calcMeasuring.DeadBand * calcMeasuring.MaxValue / 100000.0);
                }

                rowIndex++;
            }                       
        }
    }
}
