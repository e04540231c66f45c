/*
 * Runs work behind a modal progress window and reports its failure afterwards. Execute,
 * ExecuteParallel and LoadFile each create a window and push it on a static stack. They start the
 * work on another thread and block in ShowDialog. The worker closes the window by setting
 * DialogResult through the dispatcher, and the finally block pops the stack. Exceptions are caught
 * on the worker into a captured variable and handled once the dialog returns. In autotest mode,
 * Execute and LoadFile run the work inline without any window.
 */
using System.Runtime.ExceptionServices;
using Arm4.Utilites;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using Arm4.Model;
using Cfg.Modbus;
using Cfg.Properties;

namespace Arm4.View
{
    /// <summary>
    /// Логика взаимодействия для ProgressView.xaml
    /// </summary>
    public partial class ProgressView
    {
        #region Fields

        /// <summary>
        /// Set only by the Cancel button; read by Execute's catch blocks and returned to the file
        /// client by LoadFile's progress handler.
        /// </summary>
        bool _cancel;
        /// <summary>
        /// Assigned only by Execute's worker, so in LoadFile and ExecuteParallel it stays null and
        /// Cancel just sets the flag.
        /// </summary>
        Thread _progressThread;
        public static bool IsAutotest { get; set; } = false;

        #endregion Fields

        #region Properties

        /// <summary>
        /// Push and pop are paired in try/finally, so the depth equals the number of progress
        /// dialogs currently open, including nested ones.
        /// </summary>
        static Stack<ProgressView> Instances { get; } = new Stack<ProgressView>();

        public static bool IsProcessing => Instances.Any();

        // возвращает наверх стека последний созданный ProgressView
        public static ProgressView TopExecuteInstance => Instances.Any() ? Instances.Peek() : null;

        #endregion Properties

        #region .ctors

        public ProgressView(Window owner = null)
        {
            InitializeComponent();

            try
            {
                // FindResource throws when the key is missing; the exception is swallowed and the
                // grid keeps its default style.
                if (FindResource("GridScaleStyle") is Style style)
                    MainGrid.Style = style;
            }
            catch (ResourceReferenceKeyNotFoundException)
            {
            }

            // Scales the XAML size, e.g. Width 400 with MainScale 1.5 becomes 600.
            Width *= BaseUserSettings.Instance.MainScale;
            Height *= BaseUserSettings.Instance.MainScale;
            Owner = owner ?? Application.Current?.MainWindow;
            Icon = Utility.CreateResourceBitmapImage("app.ico");
        }

        #endregion .ctors

        #region Event Processing

        private void WindowClosing(object sender, CancelEventArgs e)
        {
            // Blocks closing from the title bar or Alt+F4; only the worker's DialogResult = true
            // lets the window close.
            if (DialogResult != true)
                e.Cancel = true;
        }

        // action - выполняемое действие
        // hasСancel - присутствие кнопки отмены 
        // rethrow - повторно пробросить исключение
        public static bool Execute(string title, Action action, bool hasCancel = false, bool rethrow = false, Window ownerWindow = null)
        {
            // Written by the worker thread and read only after ShowDialog returns, once the worker
            // has finished.
            Exception ex = null;
            if (IsAutotest)
            {
                try
                {
                    action();
                }
                catch (AggregateException outer)
                {
                    // Unwraps to the first inner exception, so the reported error is the real
                    // cause.
                    ex = outer.InnerException ?? outer;
                }
                catch (Exception d)
                {
                    ex = d;
                }
            }
            else
            {
                var progressView = new ProgressView(ownerWindow) { Title = title };
                Instances.Push(progressView);
                try
                {
                    if (hasCancel)
                        progressView.CancelBtn.Visibility = Visibility.Visible;

                    // The action runs on a dedicated thread that keeps the caller's culture, while
                    // the UI thread pumps messages inside ShowDialog.
                    Model.Utility.CreateAndStartThreadWithSaveCulture(() =>
                    {
                        // Registers the thread so CancelClick can abort it.
                        progressView._progressThread = Thread.CurrentThread;
                        try
                        {
                            action();
                        }
                        catch (AggregateException outer)
                        {
                            // After a cancel, any failure is reported as an abort instead of the
                            // error it produced.
                            if (progressView._cancel)
                            {
                                ex = new ProgressAbortException();
                            }
                            else
                            {
                                ex = outer.InnerException ?? outer;
                            }
                        }
                        catch (Exception inner)
                        {
                            // A Thread.Abort from CancelClick surfaces here as
                            // ThreadAbortException; the runtime re-raises it after the catch, but
                            // the finally still runs and closes the window.
                            if (progressView._cancel || inner is ThreadAbortException)
                            {
                                ex = new ProgressAbortException();
                            }
                            else
                            {
                                ex = inner;
                            }
                        }
                        finally
                        {
                            // DialogResult must be set on the UI thread; setting it closes the
                            // dialog and makes ShowDialog below return.
                            progressView.Dispatcher.Invoke(new Action(() =>
                            {
                                progressView.DialogResult = true;
                            }));
                        }
                    });

                    // Blocks here until the worker's finally closes the window.
                    DialogService.ShowDialog(progressView);
                }
                finally
                {
                    progressView = null;
                    Instances.Pop();
                }
            }

            if (ex != null)
            {
                // ExceptionDispatchInfo rethrows with the original stack trace. When this happens,
                // no message is shown and nothing is sent.
                if (rethrow)
                    ExceptionDispatchInfo.Capture(ex).Throw();

                Message.Error(ex, (Window)null);

                // Exceptions marked INotSendServerException are shown but not sent to the server.
                if (!(ex is INotSendServerException))
                    SendServer.Send(ex);
            }

            return ex == null;
        }

        /// <summary>
        /// Always shows a window, with no autotest branch. Parallel.Invoke may run the two actions
        /// concurrently and returns only after both finish.
        /// </summary>
        public static bool ExecuteParallel(string title, Action action1, Action action2)
        {
            Exception ex = null;

            var progressView = new ProgressView { Title = title };
            Instances.Push(progressView);
            try
            {
                Utility.StartNewTaskWithSaveCulture(() =>
                {
                    try
                    {
                        Parallel.Invoke(action1, action2);
                    }
                    catch (AggregateException outer)
                    {
                        // Parallel.Invoke wraps failures in an AggregateException; only the first
                        // inner exception is kept and logged.
                        if (outer.InnerException != null)
                        {
                            Logging.Error(outer.InnerException.ToString());
                            ex = outer.InnerException;
                        }
                    }
                    catch (Exception inner)
                    {
                        if (inner.InnerException != null)
                        {
                            Logging.Error(inner.InnerException.ToString());
                            ex = inner.InnerException;
                        }
                    }
                    finally
                    {
                        progressView.Dispatcher.Invoke(new Action(() =>
                        {
                            progressView.DialogResult = true;
                        }));
                    }
                });

                DialogService.ShowDialog(progressView);
                // Unlike Execute, failures are only logged here, with no error message or server
                // report; the caller just gets false.
                return ex == null;
            }
            finally
            {
                progressView = null;
                Instances.Pop();
            }
        }

        /// <summary>
        /// Выполняет загрузку файла с отображением прогресса
        /// <para/>Если конечный файл существует, то он перезаписывается.
        /// </summary>
        /// <param name="conn">COM-соединение</param>
        /// <param name="srcPath">Путь к исходному файлу</param>
        /// <param name="dstPath">Путь к конечному файлу</param>
        /// <param name="isUpload">true - заргузка с компьютера в терминал, false - загрузка из терминала на компьютер</param>
        /// <returns>true - если файл загружен</returns>
        internal static bool LoadFile(TermConnection conn, string srcPath, string dstPath, bool isUpload = false, bool hasErrorMsg = true)
        {
            bool result = false;

            // With an upload, a failed transfer leaves a partial target that is deleted if it
            // exists on the terminal.
            if (IsAutotest)
            {
                result = isUpload 
                    ? conn.UploadFile(srcPath, dstPath)
                    : conn.DownloadFile(srcPath, dstPath, isInAdm: true);
                
                if(isUpload && !result && conn.IsFileExist(dstPath))
                    conn.Client.DeleteFile(dstPath);
                
                if (hasErrorMsg && !result)
                    Message.Error(string.Format(Cfg.Properties.Resources.FileUploadError, srcPath), (Window)null);
            }
            else
            {
                // The whole dialog runs through the application dispatcher, so LoadFile can be
                // called from a worker thread. Invoke blocks the caller until the dialog closes,
                // which ensures result is final at the return.
                Application.Current.Dispatcher.Invoke(new Action(() =>
                {
                    // Shows a determinate bar fed with percentages and always offers Cancel.
                    var progressView = new ProgressView
                    {
                        Title = Cfg.Properties.Resources.ProgressViewLoadFile + Path.GetFileName(srcPath),
                        ProgressBar = { IsIndeterminate = false },
                        CancelBtn = { Visibility = Visibility.Visible }
                    };
                    Instances.Push(progressView);
                    try
                    {
                        Utility.StartNewTaskWithSaveCulture(() =>
                        {
                            // Called by the client with a percentage: it updates the bar on the UI
                            // thread and hands the cancel flag back to the transfer.
                            ModbusClient.ProgressHandler handler = (percent) =>
                            {
                                progressView.Dispatcher.Invoke(new Action(() => { progressView.ProgressBar.Value = percent; }));
                                return progressView._cancel;
                            };

                            try
                            {
                                result = isUpload
                                    ? conn.UploadFile(srcPath, dstPath, handler)
                                    : conn.DownloadFile(srcPath, dstPath, isInAdm: true, progressHandler: handler);

                                if (isUpload && !result && conn.IsFileExist(dstPath))
                                    conn.Client.DeleteFile(dstPath);
                            }
                            catch (Exception inner)
                            {
                                result = false;
                                Logging.Error(inner.ToString());
                            }

                            // The error message is shown and the window closed on the UI thread,
                            // after the transfer and any cleanup.
                            progressView.Dispatcher.Invoke(new Action(() =>
                            {
                                if (hasErrorMsg && !result)
                                    Message.Error(isUpload 
                                        ? string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.FileUploadTerminalError, srcPath, Path.GetDirectoryName(dstPath)) 
                                        : string.Format(CultureInfo.CurrentCulture, Cfg.Properties.Resources.FileUploadError, srcPath), (Window)null);
                                progressView.DialogResult = true;
                            }));
                        });

                        DialogService.ShowDialog(progressView);
                    }
                    finally
                    {
                        progressView = null;
                        Instances.Pop();
                    }
                }));
            }
            return result;
        }

        /// <summary>
        /// The flag makes the worker report an abort. The abort stops Execute's action thread at
        /// once, while a file transfer stops only through the handler's return value.
        /// </summary>
        private void CancelClick(object sender, RoutedEventArgs e)
        {
            _cancel = true;
            _progressThread?.Abort();
        }

        #endregion Event Processing
    }
}
