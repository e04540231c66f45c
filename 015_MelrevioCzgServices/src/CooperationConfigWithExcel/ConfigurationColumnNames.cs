/*
 * Exposes a worksheet's defined names as ExcelRange objects. Each ExcelRange carries the Excel
 * range and its row and column indexes. Subclasses add one property per name for a particular
 * configuration sheet. Every property read goes through GetRange and performs a fresh lookup on
 * the stored worksheet; nothing is cached, so repeated reads in a loop repeat the lookup.
 */
using System;
using Excel = Microsoft.Office.Interop.Excel;
using Melrevio.CzgServices.Reports;

namespace Melrevio.CzgServices.CooperationConfigWithExcel
{
    public class ConfigurationColumnNames
    {   
        /// <summary>
        /// Not null-checked in the constructor. A null worksheet only surfaces when a property is
        /// first read.
        /// </summary>
        protected Excel.Worksheet worksheet;
        
        public ConfigurationColumnNames(Excel.Worksheet _worksheet)
        {
            worksheet = _worksheet;
        }

        /// <summary>
        /// Returns a new wrapper on every call, so two reads of the same property give different
        /// objects over the same range.
        /// </summary>
        protected ExcelRange GetRange(string columnName)
        {
            return new ExcelRange(worksheet, columnName);
        }
    }

    public class ExcelRange
    {
        public string Name { get; private set; }
        public Excel.Range Range { get; private set; }

        /// <summary>
        /// The range is resolved through the worksheet's GetRange extension using the defined name
        /// passed in.
        /// </summary>
        public ExcelRange(Excel.Worksheet worksheet, string columnName)
        {
            Range = worksheet.GetRange(columnName);
        }


        /// <summary>
        /// Excel's 1-based index of the range's first column. Code that writes into the sheet uses
        /// it to locate that column's cells.
        /// </summary>
        public int ColumnIndex
        {
            get { return Range.Column; }
        }

        /// <summary>
        /// Excel's 1-based index of the range's first row, for example 3 for a name defined on
        /// C3:C100.
        /// </summary>
        public int RowIndex
        {
            get { return Range.Row; }
        }
        
    }

    /// <summary>
    /// One defined name per column of the calculated measurings sheet, each with the
    /// "CalculatedMeasurings_clmn" prefix. Renaming a column's defined name in the template
    /// requires the matching string here to change too.
    /// </summary>
    public class CalculatedMeasuringsColumnNames : ConfigurationColumnNames
    {
        public CalculatedMeasuringsColumnNames(Excel.Worksheet _worksheet) : base(_worksheet) { }

        public ExcelRange Range_MeasuringName { get { return GetRange("CalculatedMeasurings_clmnMeasuringName"); } }
        public ExcelRange Range_IsNominal { get { return GetRange("CalculatedMeasurings_clmnIsNominal"); } }
        public ExcelRange Range_MeasuringUnit { get { return GetRange("CalculatedMeasurings_clmnMeasuringUnit"); } }
        public ExcelRange Range_MeasuringFormula { get { return GetRange("CalculatedMeasurings_clmnMeasuringFormula"); } }
        public ExcelRange Range_MeasuringFormat { get { return GetRange("CalculatedMeasurings_clmnMeasuringFormat"); } }
        public ExcelRange Range_IsVisible { get { return GetRange("CalculatedMeasurings_clmnIsVisible"); } }
        public ExcelRange Range_FPResult { get { return GetRange("CalculatedMeasurings_clmnFPResult"); } }
        public ExcelRange Range_Oscillography { get { return GetRange("CalculatedMeasurings_clmnOscillography"); } }
        public ExcelRange Range_EnableInFree { get { return GetRange("CalculatedMeasurings_clmnEnableInFree"); } }
        public ExcelRange Range_RangeLimitsEnable { get { return GetRange("CalculatedMeasurings_clmnRangeLimitsEnable"); } }
        public ExcelRange Range_RangeLimits { get { return GetRange("CalculatedMeasurings_clmnRangeLimits"); } }
        public ExcelRange Range_OscillChannelName { get { return GetRange("CalculatedMeasurings_clmnOscillChannelName"); } }
        public ExcelRange Range_SmoothCoeff { get { return GetRange("CalculatedMeasurings_clmnSmoothCoeff"); } }
        public ExcelRange Range_MaxValue { get { return GetRange("CalculatedMeasurings_clmnMaxValue"); } }
        public ExcelRange Range_DeadBand { get { return GetRange("CalculatedMeasurings_clmnDeadBand"); } }
        public ExcelRange Range_DbAbsolute { get { return GetRange("CalculatedMeasurings_clmnDbAbsolute"); } }
    }

    /// <summary>
    /// Its single range is looked up on whichever worksheet is passed in, even though the name
    /// carries the CalculatedMeasurings_ prefix.
    /// </summary>
    public class CommonColumnNames : ConfigurationColumnNames
    {
        public CommonColumnNames(Excel.Worksheet _worksheet) : base(_worksheet) { }

        public ExcelRange UnitList { get { return GetRange("CalculatedMeasurings_AllUnit"); } }
    }
    
    /// <summary>
    /// Defined names for the two columns of circuit names: recept circuits and output circuits.
    /// </summary>
    public class ChainsNamesColumnNames : ConfigurationColumnNames
    {
        public ChainsNamesColumnNames(Excel.Worksheet _worksheet) : base(_worksheet) { }

        public ExcelRange ChainsReceptNames { get { return GetRange("ChainsNames_Recept"); } }
        public ExcelRange ChainsOutputNames { get { return GetRange("ChainsNames_Output"); } }

    }

}
