/*
 * Starts the gateway application. A lone argument enclosed in '#' is written to hidden storage and
 * the process exits; otherwise the stored value is read and start-up continues. A named mutex
 * allows one running instance, and a second instance tells the first to activate its window and
 * quits. Unhandled exceptions from any thread and from the UI thread go to one handler. It either
 * logs a known serial-port exception and carries on, or logs a fatal error, shows a bug report
 * window and exits.
 */
using System;
using System.Globalization;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.ARM;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.Common;
using Melrevio.Gate.Properties;
using NLog;
using Application = System.Windows.Forms.Application;
using CommonResources = Melrevio.Common.Properties.Resources;

namespace Melrevio.Gate
{
    static class Program
    {
        /// <summary>
        /// The main entry point for the application.
        /// </summary>
        [STAThread]
        private static void Main(string[] args)
        {
            // шифровка пароля-начало
            if (args.Length == 1)
            {
                // An argument such as "#value#" is written to slot 0, and the process ends before
                // any UI or mutex is created.
                if (args[0].StartsWith("#") && args[0].EndsWith("#"))
                {
                    Melrevio.Common.Common.WritePassToHiddenStorage(args[0], 0);
                    return;
                }
            } 
            Melrevio.Common.Common.ReadPassFromHiddenStorage(0);
            // шифровка пароля-конец
            
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => HandleUnhandledException((Exception)e.ExceptionObject);
            Application.ThreadException += (sender, e) => HandleUnhandledException(e.Exception);
            bool firstInst;
            // firstInst is false when another process already holds a mutex of this name.
            var mutex = new Mutex(false, "Modbus_server_generator_protection_sybenor_2005", out firstInst);
            // The UI culture comes from the stored language parameter and is set before any window
            // is built.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            try
            {
                if (!firstInst)
                {
                    WindowsMessager.SendActivateSingletonWindow();
                    mutex.Dispose(); 
                    return;
                }

                Application.EnableVisualStyles();
                Application.SetCompatibleTextRenderingDefault(false);
                
                using (var gate = new Gate())
                {
                    // The message loop runs only if Run reports success. It has no main form, so
                    // it lasts until Application.Exit is called, after which the gate is disposed.
                    if (gate.Run(args))
                        Application.Run();
                }
            }
            catch (Exception ex)
            {
                // Start-up exceptions are logged here rather than rethrown.
                LogManager.GetLogger("Melrevio.Gate").Error(ex.Message);
            }
            finally
            {
                mutex.Dispose(); 
            }
        }

        private static void HandleUnhandledException(Exception exception)
        {
            //!!!Workaround для NLog, известный баг .NET 4.0. В попытке уничтожить Async поток читающий данные из влч, будет сгенерировано исключение IndexOutOfRangeException, т.к. производится вызов за границей массива - [0]
            if (exception.StackTrace.Contains("System.IO.Ports.SerialStream.EventLoopRunner.WaitForCommEvent()"))
            {
                Gate.Log.InfoException(String.Format(CultureInfo.InvariantCulture, CommonResources.Melrevio_ARM_Error, "System.IO.SerialPort (workaround #1)"), exception);
            }
            else
            {
                Gate.Log.FatalException(String.Format(CultureInfo.InvariantCulture, CommonResources.Melrevio_ARM_Error, String.Format(CultureInfo.InvariantCulture, CommonResources.Core_ModuleMethod, "Program.cs.", "HandleUnhandledException()")), exception);
                var window = new SendBugWindow(String.Empty);
                window.ShowDialog();
                // After the bug report window closes, the application exits.
                Application.Exit();
            }
        }
    }
}
