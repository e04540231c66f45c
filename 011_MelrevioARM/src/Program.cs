/*
 * Starts the desktop application. A single argument that starts and ends with '#' is passed to
 * WritePassToHiddenStorage, and the process then exits without any UI. Otherwise the stored value
 * is read, crash hooks are installed, a named mutex allows only one running instance, and MainForm
 * runs, with known startup failures turned into messages. The mutex is released in finally, and by
 * Restart before the process restarts.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using System.Threading;
using System.Globalization;
using System.Configuration;
using System.IO;
using Melrevio.ARM.Properties;
using Melrevio.ARMLib.Debug;
using Melrevio.Common;
using NLog;

namespace Melrevio.ARM
{
    static class Program
    {
        /// <summary>
        /// Named mutex held while this instance runs; ReleaseMutex sets it back to null.
        /// </summary>
        private static Mutex mutex
        {
            get;
            set;
        }
        
        [STAThread]
        static void Main()
        {

            var cmdLineParams = Environment.GetCommandLineArgs();
            if (cmdLineParams.Length == 2 && cmdLineParams[1].StartsWith("#") && cmdLineParams[1].EndsWith("#"))
            {
                Common.Common.WritePassToHiddenStorage(cmdLineParams[1]);
                return;
            }

            Common.Common.ReadPassFromHiddenStorage();
            // Both hooks show the bug-report window and then exit the application.
            AppDomain.CurrentDomain.UnhandledException += (sender, e) => HandleUnhandledException();
            Application.ThreadException += (sender, e) => HandleUnhandledException();

            bool createdNew;
            // createdNew is false when the named mutex already exists; ownership is granted only
            // when this call creates it.
            mutex = new Mutex(true, @"Melrevio.ARM.Mutex{94C628C9-A87B-4F3D-BC71-2C5153A1D8CF}", out createdNew);
  
            // The UI culture is set before any message box, so even the instance warning uses the
            // configured language.
            Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(ResourceHelper.GetParameter(CommonParamType.Language).ToString());

            if (!createdNew)
            {
                // Retries three times, one second apart, which gives a closing instance about
                // three seconds to free the name before the warning is shown.
                for (int i = 0; i < 3; i++)
                {
                    mutex.Dispose();
                    Thread.Sleep(1000);
                    mutex = new Mutex(true, @"Melrevio.ARM.Mutex{94C628C9-A87B-4F3D-BC71-2C5153A1D8CF}", out createdNew);
                    if (createdNew)
                    {
                        break;
                    }
                }

                if (!createdNew)
                {
                    MessageBox.Show(Resources.Program_Main_Another_instance_is_already_running_, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    return;
                }
            }
            


            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            try
            {
                Application.Run(new MainForm());
            }
            catch (ArmLogInitException ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MFMayBeARMLoaded);
                DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_MFLogFileCreateError, ex, DebugLevel.Critical);
            }
            catch (ConfigurationErrorsException ex)
            {
                Logger logger = LogManager.GetLogger("Melrevio.ARM");

                Common.Common.ShowError(ex.Message, ex.InnerException);
                var configExc = ex.InnerException as ConfigurationException;
                string filename = configExc == null ? String.Empty : configExc.Filename;

                // When the error names an existing file and the executable's own configuration
                // file exists, that file is deleted and the user is informed. A failed delete is
                // only logged, but the info message is still shown.
                if (File.Exists(filename) && !String.IsNullOrEmpty(filename) && File.Exists(ConfigurationManager.OpenExeConfiguration(ConfigurationUserLevel.None).FilePath))
                {
                    try
                    {
                        File.Delete(filename);
                    }
                    catch(Exception)
                    {
                        logger.Info(Common.Properties.Resources.GateFileManager_ExecuteCopy___6, null, filename);
                    }

                    Common.Common.ShowInfo(Common.Properties.Resources.Program_Main_Был_осуществлен_сброс_настроек__После_перезапуска_программа_будет_работать_в_штатном_режиме_);
                }
            }
            catch (LicenseException ex)
            {
                Common.Common.ShowError(ex.Message);
            }
            catch (Exception ex)
            {
                // An IOException that mentions debugarm.log gets the same MFMayBeARMLoaded message
                // as a log init failure; anything else shows the message and stack trace.
                if (ex.InnerException is IOException &&
                    ex.InnerException.Message.ToLower().Contains("debugarm.log"))
                {
                    Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MFMayBeARMLoaded, ex.InnerException);
                }
                else
                {
                    Common.Common.ShowError(Common.Properties.Resources.Program_Main_UnexpectedError +
                                            Environment.NewLine + ex.Message +
                                            Environment.NewLine + ex.StackTrace, ex);
                }
            }
            finally
            {
                ReleaseMutex();
            }
        }


        /// <summary>
        /// Releases the mutex first so that the restarted process can create it, then ends the
        /// message loop on this thread.
        /// </summary>
        public static void Restart()
        {
            ReleaseMutex();
            Application.Restart();
            Application.ExitThread();
        }

        /// <summary>
        /// The null check and reset let both Restart and the finally block in Main call this
        /// without releasing twice.
        /// </summary>
        private static void ReleaseMutex()
        {
            if (mutex != null)
            {
                mutex.ReleaseMutex();
                mutex.Dispose();
                mutex = null;
            }
        }


        private static void HandleUnhandledException()
        {
            var view = new Melrevio.CZGWpfPresentation.Views.SendBugWindow(string.Empty);
            view.ShowDialog();
            Application.Exit();
        }
    }
}
