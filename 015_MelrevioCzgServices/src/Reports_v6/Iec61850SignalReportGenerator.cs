/*
 * Builds a two-sheet Excel report of an IcdParser's discrete and analogue signals from a template
 * workbook in a ReportTemplates folder next to the running assembly. GenerateReport does this on
 * the calling thread. GenerateReportAsync runs CzgReport through the delegate's BeginInvoke,
 * reporting progress and completion through the base class's NotifyProgress and NotifyCompleted.
 * Both paths fill the sheets through GenerateSheets and handle Excel the same way: on success the
 * Excel instance is made visible and left open for the user, and on failure it is quit without
 * prompts and the exception is rethrown.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Linq;
using System.Reflection;
using Melrevio.CzgServices.Properties;
using Melrevio.CzgServices.Reports;
using Microsoft.Office.Interop.Excel;
using Melrevio.CZGLib.Export;
using Workbook = Microsoft.Office.Interop.Excel.Workbook;
using Worksheet = Microsoft.Office.Interop.Excel.Worksheet;

namespace Melrevio.CzgServices.Reports_v6
{
    public class Iec61850SignalReportGenerator : ExcelReportGenerator
    {
        /// <summary>
        /// The file name is combined with _templateFilesFolderPath to locate the template in both
        /// entry points.
        /// </summary>
        protected override string TemplateFileName
        {
            get { return Resources.ReportGeneratorTemplateFileName_Iec61850_8_1; }
        }

        public void GenerateReportAsync(IcdParser parser)
        {
            // Every exception is caught here so that it reaches NotifyCompleted rather than being
            // lost on the background thread; a null ex means the report finished.
            Action<IcdParser, AsyncOperation> worker = delegate(IcdParser prser, AsyncOperation asyncOp)
            {
                Exception ex = null;
                try
                {
                    CzgReport(prser, asyncOp);
                }
                catch (Exception e)
                {
                    ex = e;
                }
                NotifyCompleted(ex, asyncOp);


            };
            // The AsyncOperation is created on the caller's thread, with no user state, before the
            // worker starts, so progress and completion can be posted back to the caller's
            // context. The result is not kept, so completion is known only through
            // NotifyCompleted.
            var result = worker.BeginInvoke(parser, AsyncOperationManager.CreateOperation(null), null, null);
        }

        private void CzgReport(IcdParser parser, AsyncOperation async)
        {
            string filePath = Path.Combine(_templateFilesFolderPath, TemplateFileName);
            // The template is checked before Excel is started, so a missing file fails fast with
            // the resource message and the template name.
            if (!File.Exists(filePath))
                throw new FileNotFoundException(Resources.ExcelReportGenerator_GenerateReportCore_Template_file_not_found_, TemplateFileName);

            NotifyProgress(10, Resources.ExcelReportGenerator_GenerateReportCore_Connecting_to_Excel_COM_server___, async);
            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                NotifyProgress(40, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report___, async);
                // Adding a workbook from a path creates a new unsaved workbook based on the
                // template, so the template file itself is not modified.
                Workbook wb = excelApp.Workbooks.Add(filePath);
                GenerateSheets(wb, parser);

                NotifyProgress(100, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report_completed, async);
            }
            catch
            {
                // Alerts are turned off so Quit does not prompt to save the half-filled workbook.
                // Setting excelApp to null makes the finally block skip showing Excel.
                excelApp.DisplayAlerts = false;
                excelApp.Quit();
                excelApp = null;
                throw;
            }
            finally
            {
                // Only the success path reaches here with a live instance, so the finished
                // workbook is shown and Excel is left running for the user.
                if (excelApp != null)
                    excelApp.Visible = true;
            }
        }


        /// <summary>
        /// Runs on the calling thread, with no template existence check and no progress
        /// notifications; exceptions propagate straight to the caller.
        /// </summary>
        public void GenerateReport(IcdParser parser)
        {
            string filePath = Path.Combine(_templateFilesFolderPath, TemplateFileName);

            var excelApp = new Microsoft.Office.Interop.Excel.Application();
            try
            {
                var wb = excelApp.Workbooks.Add(filePath);
                GenerateSheets(wb, parser);                
            }
            catch (Exception)
            {
                excelApp.DisplayAlerts = false;
                excelApp.Quit();
                excelApp = null;
                throw;
            }
            finally
            {
                if (excelApp != null)
                    excelApp.Visible = true;
            }
        }

        private static void GenerateSheets(Microsoft.Office.Interop.Excel._Workbook wb, IcdParser parser)
        {
            // The list is zero-based, so index 1 is the workbook's second sheet and index 2 its
            // third; the template needs at least three sheets.
            var worksheets = wb.Worksheets.Cast<Worksheet>().ToList();

            var sheet = worksheets[1];
            sheet.Name = Resources.Iec61850SignalReportGenerator_GenerateSheets_Дискретные_сигналы;
            GenerateDiscreteSheet(sheet, parser);

            sheet = worksheets[2];
            sheet.Name = Resources.Iec61850SignalReportGenerator_GenerateSheets_Аналоговые_измерения;
            GenerateAnalogueSheet(sheet, parser);

        }

        private static void GenerateDiscreteSheet(Microsoft.Office.Interop.Excel._Worksheet sheet, IcdParser parser)
        {
            // The named range supplies the format and width of one data row. New rows are inserted
            // at A7, just below the column headings in row 5.
            var templateRow = ExcelHelper.GetRange(sheet, "Discrete_signals.Template_row");
            var insertionPointCell = ExcelHelper.GetRange(sheet, "A7");
            int index = 1;

            // GetCell takes the column before the row, as the loop below passes the row number
            // third. Rows 1 to 3 hold the config name, title and device name.
            ExcelHelper.GetCell(sheet, 1, 1).Value2 = parser.ConfigName;
            ExcelHelper.GetCell(sheet, 1, 2).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Дискретные_сигналы__доступные_по_протоколу_61850_8_1;
            ExcelHelper.GetCell(sheet, 1, 3).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Имя_устройства_ + parser.IedName;
            ExcelHelper.GetCell(sheet, 1, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_N;
            ExcelHelper.GetCell(sheet, 2, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Наименование_события;
            ExcelHelper.GetCell(sheet, 3, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Aдрес_объекта_информации;

            foreach (SignalData dSignal in parser.DiscreteSignals)
            {
                // Inserting at the insertion cell pushes it down one row, so Row - 1 is the blank
                // row just created. For example, the first signal moves A7 to A8 and is written to
                // row 7, the next to row 8.
                insertionPointCell.Insert(Type.Missing, Type.Missing);
                int iCell = insertionPointCell.Row - 1;
                Microsoft.Office.Interop.Excel.Range rRange =
                    ExcelHelper.GetRange(sheet, templateRow.Column, iCell, templateRow.Columns.Count, 1);
                // Copies the template row's contents and formatting onto the new row before the
                // values are written over it.
                templateRow.Copy(rRange);

                ExcelHelper.GetCell(sheet, 1, iCell).Value2 = index;
                if (!string.IsNullOrEmpty(dSignal.Name))
                {
                    // A leading apostrophe makes Excel store a name beginning with '=' as text
                    // instead of evaluating it as a formula. An empty or null name leaves whatever
                    // the template row put in the cell.
                    ExcelHelper.GetCell(sheet, 2, iCell).Value2 = (dSignal.Name[0] == '=' ? "'" + dSignal.Name : dSignal.Name);
                }
                ExcelHelper.GetCell(sheet, 3, iCell).Value2 = dSignal.Address;
                index++;
            }
        }

        private static void GenerateAnalogueSheet(Microsoft.Office.Interop.Excel._Worksheet sheet, IcdParser parser)
        {
            // Uses the same layout as the discrete sheet, but with its own template range name,
            // and writes names without the '=' guard.
            var templateRow = ExcelHelper.GetRange(sheet, "Analogue_signals.TemplateRow");
            var insertionPointCell = ExcelHelper.GetRange(sheet, "A7");
            int index = 1;

            ExcelHelper.GetCell(sheet, 1, 1).Value2 = parser.ConfigName;
            ExcelHelper.GetCell(sheet, 1, 2).Value2 = Resources.Iec61850SignalReportGenerator_GenerateAnalogueSheet_Аналоговые_измерения__доступные_по_протоколу_61850_8_1;
            ExcelHelper.GetCell(sheet, 1, 3).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Имя_устройства_ + parser.IedName;
            ExcelHelper.GetCell(sheet, 1, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_N;
            ExcelHelper.GetCell(sheet, 2, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateAnalogueSheet_Наименование_измерения;
            ExcelHelper.GetCell(sheet, 3, 5).Value2 = Resources.Iec61850SignalReportGenerator_GenerateDiscreteSheet_Aдрес_объекта_информации;

            foreach (SignalData aSignal in parser.AnalogueSignals)
            {
                insertionPointCell.Insert(Type.Missing, Type.Missing);
                int iCell = insertionPointCell.Row - 1;
                Microsoft.Office.Interop.Excel.Range rRange =
                    ExcelHelper.GetRange(sheet, templateRow.Column, iCell, templateRow.Columns.Count, 1);
                templateRow.Copy(rRange);

                ExcelHelper.GetCell(sheet, 1, iCell).Value2 = index;
                ExcelHelper.GetCell(sheet, 2, iCell).Value2 = aSignal.Name;
                ExcelHelper.GetCell(sheet, 3, iCell).Value2 = aSignal.Address;
                index++;
            }
        }

        /// <summary>
        /// Resolved once per instance from the executing assembly's location, so templates must sit
        /// in ReportTemplates beside that assembly.
        /// </summary>
        private readonly string _templateFilesFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ReportTemplates");
    }
}
