/*
 * Abstract base for worksheet builders: it holds a required data provider and leaves Generate to
 * each subclass. PostGenerate is an optional second pass that does nothing by default.
 */
using System;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports
{
    public abstract class ReportSheetGenerator
    {
        private readonly ReportSheetDataProvider m_DataProvider;
        public ReportSheetDataProvider DataProvider
        {
            get { return m_DataProvider; }
        }

        protected ReportSheetGenerator(ReportSheetDataProvider dataProvider)
        {
            // A null provider is rejected at once, so DataProvider is never null.
            if (dataProvider == null) throw new ArgumentNullException("dataProvider");

            m_DataProvider = dataProvider;
        }

        public abstract void Generate(Worksheet sheet, ReportOptions rptOptions);

        // Can be overriden by non-abstract method in inheritors...
        public virtual void PostGenerate(Worksheet sheet, ReportOptions rptOptions)
        {
        }
    }
}
