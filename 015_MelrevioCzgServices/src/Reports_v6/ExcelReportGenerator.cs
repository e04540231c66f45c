/*
 * Produces an Excel report by opening a new workbook from a template in a fresh Excel instance and
 * filling it sheet by sheet. GenerateReportCore checks the template, starts Excel, reports
 * progress and hands the workbook to GenerateExcelReport. That method asks the subclass, through
 * DefineReportSheetGenerations, to register pairs of sheet model and sheet generator. It then runs
 * them in registration order against the same workbook and configuration. On success Excel is left
 * open and visible; on failure it is closed before the exception propagates.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.Reflection;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.Properties;
using Excel = Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports_v6
{
    public abstract class ExcelReportGenerator : ReportGenerator
    {
        protected abstract string TemplateFileName { get; }

        public static bool HasExcelApplication
        {
            // Checks only whether the ProgID is registered, so no Excel process is started.
            get { return Type.GetTypeFromProgID("Excel.Application") != null; }
        }

        protected sealed override void GenerateReportCore(CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            // Check for Template file existance
            string templateFilePath = Path.Combine(_templateFilesFolderPath, TemplateFileName);
            // The template is checked before Excel is launched, so a missing file fails without
            // starting a COM server.
            if (!File.Exists(templateFilePath))
                throw new FileNotFoundException(Resources.ExcelReportGenerator_GenerateReportCore_Template_file_not_found_, TemplateFileName);

            // Start excel
            NotifyProgress(10, Resources.ExcelReportGenerator_GenerateReportCore_Connecting_to_Excel_COM_server___, asyncOperation);
            var application = new Excel.Application();
            try
            {
                NotifyProgress(40, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report___, asyncOperation);

                // generate the report
                Excel.Workbook workbook = application.Workbooks.Add(templateFilePath);
                GenerateExcelReport(workbook, czgConfig, asyncOperation);

                NotifyProgress(100, Resources.ExcelReportGenerator_GenerateReportCore_Generating_Report_completed, asyncOperation);
            }
            catch
            {
                // Alerts are turned off so Quit does not stop on a save prompt for the unsaved
                // workbook. Nulling the reference keeps the finally block from trying to show an
                // instance that has been closed.
                application.DisplayAlerts = false;
                application.Quit();
                application = null;
                throw;
            }
            finally
            {
                // report gerenation is completed. show excel application in this case.
                if (application != null)
                    application.Visible = true;
            }
        }

        protected virtual void GenerateExcelReport(Excel.Workbook workbook, CzgConfig2 czgConfig, AsyncOperation asyncOperation)
        {
            var model = new SheetGenerationsDefinition();
            DefineReportSheetGenerations(model);

            // With the default, empty DefineReportSheetGenerations, nothing is registered and the
            // workbook stays exactly as the template produced it.
            foreach (var sheetGenerationMethod in model.Actions)
                sheetGenerationMethod(workbook, czgConfig);
        }

        protected virtual void DefineReportSheetGenerations(IDefineSheetGeneration defineSheetGeneration)
        {
        }

        /// <summary>
        /// Resolves to a ReportTemplates folder next to the executing assembly.
        /// </summary>
        private readonly string _templateFilesFolderPath = Path.Combine(Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location), "ReportTemplates");

        private class SheetGenerationsDefinition : IDefineSheetGeneration
        {
            void IDefineSheetGeneration.Using<TSheetModel, TSheetGenerator>()
            {
                // Only a deferred action is stored here. The model and generator are created anew
                // each time the action runs. The model is initialized from the configuration
                // first, and then the generator writes into the workbook.
                _actions.Add((workbook, czgConfig) =>
                {
                    TSheetModel sheetModel = new TSheetModel();
                    sheetModel.Initialize(czgConfig);
                    TSheetGenerator sheetGenerator = new TSheetGenerator();
                    sheetGenerator.Perform(workbook, sheetModel);
                });
            }

            private readonly System.Collections.Generic.List<Action<Excel.Workbook, CzgConfig2>> _actions = new System.Collections.Generic.List<Action<Excel.Workbook, CzgConfig2>>();
            public System.Collections.Generic.IEnumerable<Action<Excel.Workbook, CzgConfig2>> Actions { get { return _actions; } }
        }

        protected interface IDefineSheetGeneration
        {
            void Using<TSheetModel, TSheetGenerator>()
                where TSheetModel : ExcelReportSheetModel, new()
                where TSheetGenerator : ExcelReportSheetGenerator<TSheetModel>, new();
        }
    }
}
