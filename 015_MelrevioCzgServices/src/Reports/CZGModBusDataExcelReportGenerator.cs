/*
 * Builds an Excel workbook through COM interop, one sheet per report section, either synchronously
 * or on a thread-pool thread with progress and completion reported through an AsyncOperation.
 * GenerateReportAsync resets the cancel flag, creates the AsyncOperation and starts
 * GenerateReportWorker through the delegate's BeginInvoke. The worker calls GenerateReport,
 * catches any exception and posts a single completion. GenerateReport posts progress after each
 * sheet and checks the volatile cancel flag before each sheet. On failure it quits Excel and
 * rethrows, while on success it leaves the workbook open and visible. ReportOptions carries the
 * flags handed to every sheet generator.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Reflection;
using System.Text.RegularExpressions;
using Melrevio.CzgServices.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Microsoft.Office.Interop.Excel;

namespace Melrevio.CzgServices.Reports
{
    public class CZGModBusDataExcelReportGenerator
    {
        // Делегат, который вызывает асинхронную операцию.
        private delegate void WorkerEventHandler(
            CZGConfig czgConfig, ReportOptions rptOptions, AsyncOperation asyncOp);

        private const int MaxSheetCount = 9;

        private AsyncOperation _asyncOp;
        /// <summary>
        /// Written by GenerateReportCancelAsync on the caller's thread and read by the worker
        /// thread; volatile so the worker sees the change without locking.
        /// </summary>
        private volatile bool _cancelRequested;
        /// <summary>
        /// Excel instance from the latest GenerateReport call; set to null after a failure and left
        /// running and visible after success.
        /// </summary>
        private Application _appl;

        // Этот делегат вызывает делегат завершения, ассоциированный с AsyncOperation.
        private readonly WorkerEventHandler workerDelegate;

        public CZGModBusDataExcelReportGenerator()
        {
            // Binding the method group here lets GenerateReportAsync run GenerateReportWorker on
            // the thread pool through BeginInvoke.
            workerDelegate = GenerateReportWorker;
        }

        /// <summary>
        /// Runs on the calling thread; with a null asyncOp no progress is posted and the cancel
        /// flag is not checked.
        /// </summary>
        public void GenerateReport(CZGConfig czgConfig, ReportOptions rptOptions, AsyncOperation asyncOp)
        {
            _appl = new ApplicationClass();
            try
            {
                
                if (asyncOp != null)
                    asyncOp.Post(ProgressChangedCallback,
                        new ProgressChangedEventArgs(0, asyncOp.UserSuppliedState));
                var wb = _appl.Workbooks.Add();
                // The float analogue-input sheet is produced only when the code library map
                // reports analog inputs in a float block; otherwise the loops below use only the
                // first eight generators and titles.
                var maxSheetCount = czgConfig.LZGConfig.CodeLibMap.ContainsAnalogInputInFloatBlock() ? 9 : 8;
                if (wb.Worksheets.Count < maxSheetCount)
                {
                    // Adds all missing sheets after the last existing one in a single call; a
                    // workbook that opens with 3 sheets and needs 9 gets 6 more. If it already has
                    // enough, nothing is added.
                    wb.Worksheets.Add(Type.Missing, wb.Worksheets[wb.Worksheets.Count], maxSheetCount - wb.Worksheets.Count, XlSheetType.xlWorksheet);
                }

                // Заполнение информацинной страницы
                var wsInfo = (Worksheet) wb.Worksheets[3];
                // The info cells go onto the third sheet, which the loops below also rename and
                // pass to the third generator.
                wsInfo.GetCell(3, 1).FormulaR1C1 = "ШЭ";
                // The greedy .* runs to the last hyphen, so a client name "ШЭ2607-01-A" yields
                // "2607-01"; with no match the cell is left empty.
                var modelNumberRegex = Regex.Match(czgConfig.Client.Name, @"ШЭ(?<shkafModelNumber>.*)-");
                wsInfo.GetCell(4, 1).FormulaR1C1 = modelNumberRegex.Success
                    ? modelNumberRegex.Groups["shkafModelNumber"].Value
                    : string.Empty;
                // Takes the text after the first seven characters; names of seven characters or
                // fewer give an empty string, so Substring never gets an out-of-range start.
                wsInfo.GetCell(5, 1).FormulaR1C1 = czgConfig.Client.Name.Length > 7 ? czgConfig.Client.Name.Substring(7, czgConfig.Client.Name.Length - 7) : string.Empty;
                wsInfo.GetCell(6, 1).FormulaR1C1 = czgConfig.Client.Num;
                wsInfo.GetRange(4, 1, 3, 1).Interior.Color = Color.Yellow.ToArgb();
                wsInfo.GetCell(1, 1).EntireRow.Hidden = true;

                // Generators, sheetTitles and workbook sheets must stay in the same order, because
                // index i selects all three (sheet i + 1, since Excel sheet indexes start at 1).
                ReportSheetGenerator[] generators =
                    {
                        // 1
                        new CurrentValuesReportSheetGenerator(new CurrentValuesReportSheetDataProvider(czgConfig)),
                        // 2
                        new DataForRegistratorReportSheetGenerator(new DataForRegistratorReportSheetDataProvider(czgConfig)),
                        // 3
                        new ImosReportSheetGenerator(new ImosReportDataProvider(czgConfig)),
                        // 4
                        new MatrixOutputsReportSheetGenerator(new ModBusReportMatrixOutputDataProvider(czgConfig, rptOptions)),
                        // 5
                        new PrcReportSheetGenerator(new ModBusReportPrcDataProvider(czgConfig)),
                        // 6
                        new SignalsReportSheetGenerator(new ModBusReportSsfDataProvider(czgConfig)),
                        // 7
                        new SignalsReportSheetGenerator(new ProtectInOutReportDataProvider(czgConfig)),
						// 8
                        new AnalogueInputsSheetGenerator(new ModBusReportAnalogueInputsDataProvider(czgConfig, ModBusReportAnalogueInputDataType.Double)),
						// 9
                        new AnalogueInputsSheetGenerator(new ModBusReportAnalogueInputsDataProvider(czgConfig, ModBusReportAnalogueInputDataType.Float))
                    
                    };
                string[]
                    sheetTitles =
                        {
                            /*1*/ "Текущие величины",
                            /*2*/ "Информация для регистратора",
                            /*3*/ "Сигналы защит и приемные цепи",
                            /*4*/ "Выходные цепи",
                            /*5*/ "Дискретные входы",
                            /*6*/ "Диагностика шкафа",
                            /*7*/ "Ввод-вывод защит",
                            /*8*/ "Аналоговые входы (double)",
                            /*9*/ "Аналоговые входы (float)",
                        };

                for (var i = 0; i < maxSheetCount; i++)
                    ((Worksheet)wb.Sheets[i + 1]).Name = sheetTitles[i];

                for (int i = 0; i < maxSheetCount; i++)
                {
                    // Cancellation is only seen between sheets, so a sheet in progress always
                    // finishes; the exception passes through the catch below, which closes Excel,
                    // and the worker reports it as a cancellation.
                    if (asyncOp != null && _cancelRequested)
                        throw new OperationCanceledException();
                    generators[i].Generate((Worksheet)wb.Sheets[i + 1], rptOptions);
                    if (asyncOp != null)
                        asyncOp.Post(ProgressChangedCallback,
                            new ProgressChangedEventArgs((i + 1) * 100 / maxSheetCount, asyncOp.UserSuppliedState));
                }

                // PostGenerate runs in a second pass after every sheet has been generated; this
                // pass neither checks cancellation nor posts progress.
                for (int i = 0; i < maxSheetCount; i++)
                {
                    generators[i].PostGenerate((Worksheet)wb.Sheets[i + 1], rptOptions);
                }
                ((Worksheet)wb.Sheets[1]).Activate();
                _appl.Visible = true;
                
            }
            catch
            {
                // Turning off alerts keeps Quit from prompting to save the unsaved workbook; the
                // bare throw keeps the original stack trace.
                _appl.DisplayAlerts = false;
                _appl.Quit();
                _appl = null;
                throw;
            }
        }

        /// <summary>
        /// Returns immediately; the operation is created with null user state, so UserSuppliedState
        /// in both events is null.
        /// </summary>
        public void GenerateReportAsync(CZGConfig czgConfig, ReportOptions rptOptions)
        {
            // Создание AsyncOperation для отслеживания текущего состояния.
            _cancelRequested = false;
            // CreateOperation captures the current SynchronizationContext, so posted progress and
            // completion callbacks run on the thread that called this method, such as the UI
            // thread.
            _asyncOp = AsyncOperationManager.CreateOperation(null);

            // Построение отчета на пуле потоков.
            workerDelegate.BeginInvoke(czgConfig, rptOptions, _asyncOp, null, null);
        }

        // Отмена отчета.
        public void GenerateReportCancelAsync()
        {
            // Requests cancellation; the worker stops before the next sheet and reports
            // completion once on the AsyncOperation.
            _cancelRequested = true;
        }

        // Переход события ProgressChanged в поток пользовательского интерфейса.
        public event ProgressChangedEventHandler ProgressChanged;
        private void OnProgressChanged(ProgressChangedEventArgs e)
        {
            // Raised with a null sender.
            if (ProgressChanged != null)
                ProgressChanged(null, e);
        }

        // Переход события ReportGenerationCompleted в поток пользовательского интерфейса.
        public event AsyncCompletedEventHandler ReportGenerationCompleted;
        private void OnReportGenerationCompleted(AsyncCompletedEventArgs e)
        {
            if (ReportGenerationCompleted != null)
                ReportGenerationCompleted(null, e);
        }

        /// <summary>
        /// Runs on a thread-pool thread. Cancellation gives Cancelled = true with a null Error, any
        /// other exception goes into Error, and success clears both.
        /// </summary>
        private void GenerateReportWorker(CZGConfig czgConfig, ReportOptions rptOptions, AsyncOperation asyncOp)
        {
            Exception e = null;

            try
            {
                GenerateReport(czgConfig, rptOptions, asyncOp);
            }
            catch (Exception ex)
            {
                e = ex;
            }

            bool cancelled = e is OperationCanceledException;
            AsyncCompletedEventArgs completedArgs = new AsyncCompletedEventArgs(cancelled ? null : e, cancelled, asyncOp.UserSuppliedState);

            // End the task. The asyncOp object is responsible 
            // for marshaling the call.
            asyncOp.PostOperationCompleted(ReportGenerationCompletedCallback, completedArgs);
        }

        /// <summary>
        /// Runs on the context captured by the AsyncOperation, not on the worker thread.
        /// </summary>
        private void ReportGenerationCompletedCallback(object state)
        {
            OnReportGenerationCompleted((AsyncCompletedEventArgs)state);
        }

        private void ProgressChangedCallback(object state)
        {
            OnProgressChanged((ProgressChangedEventArgs)state);
        }
    }

    /// <summary>
    /// One instance goes to every generator's Generate and PostGenerate, and to the matrix-outputs
    /// data provider; each flag defaults to true.
    /// </summary>
    public class ReportOptions
    {
        public bool ModbusDataExist = true;
        public bool OpcTagsExist = true;
        public bool ShowOutputCircuitsWithRelayOnly = true;
    }
}
