using System;
using System.Data.OleDb;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.ARMLib;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.CZGLib;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        #region Forms. Окна для терминала

        #region ADC

        private void toolStripMenuItemADCParamMode_Click(object sender, EventArgs e)
        {
            ARMLib.Terminals.TerminalE3.Terminal term = CurrTreeSelTerminal as ARMLib.Terminals.TerminalE3.Terminal;
            if (term == null)
            {
                Common.Common.ShowInfo(Properties.Resources.MainForm_toolStripMenuItemADCParamMode_Click_TerminalNotSelected);
                return; // Терминал не выбран 
            }
            // FormADCOpened is a static flag on BaseTerminal, shared by all terminals. While it is
            // true this handler returns without opening anything. It is set before any window
            // appears, so a second click during the mode dialog is ignored too.
            if (ARMLib.Terminals.BaseTerminal.FormADCOpened) return;
            ARMLib.Terminals.BaseTerminal.FormADCOpened = true;
            if (term.Config.CzgVersion >= "4.5.0.7")
            {
                // диалоговое окно "калибровка / обнуление смещений
                var selectModeWindow = new ADCServices.SelectModeWindow();
                // WPF ShowDialog returns a nullable bool. Null and false both count as a cancel,
                // which clears the flag again so the menu item works next time.
                var result = selectModeWindow.ShowDialog();
                if (!result.HasValue || result.Value != true)
                {
                    ARMLib.Terminals.BaseTerminal.FormADCOpened = false;
                    SetEnableMainMenuItems(CurrTreeSelTerminal, false);
                    return;
                }
                // Калибровка АЦП
                System.Windows.Window adc;
                // A nonzero Btn from the mode dialog selects zeroing of offsets. Zero selects the
                // coefficient (calibration) window.
                if (selectModeWindow.Btn != 0)
                {
                    adc = new ADCServices.ZeroOffsetsWindow();
                }
                else
                {
                    adc = new ADCServices.CoeffsWindow();
                }
                
                // The WPF window's font grows by the amount the main form's font exceeds the
                // default 8.25. For example, with Font.Size 9.75 the window's FontSize goes up by
                // 1.5. Smaller main-form fonts leave it unchanged.
                if (Font.Size > 8.25f)
                    adc.FontSize += Font.Size - 8.25f;
                // A modeless WPF window hosted from a WinForms message loop needs this call, or it
                // does not receive keyboard input such as typed characters.
                System.Windows.Forms.Integration.ElementHost.EnableModelessKeyboardInterop(adc);
                // When the window closes, the main menu's enabled state is recomputed for whatever
                // terminal is selected at that moment.
                adc.Closed += (a, b) =>
                {
                    SetEnableMainMenuItems(CurrTreeSelTerminal, false);
                };
                SetEnableMainMenuItems(CurrTreeSelTerminal, false);
                // Term is assigned after Show. The cast requires both WPF windows to implement
                // ITerminalSupport, or it throws InvalidCastException.
                adc.Show();
                ((ARMLib.ITerminalSupport)adc).Term = term;
            }
            else if (term.Config.CzgVersion >= "4.5.0.5")
            {
                // The form is shown owned by the main window and is registered as
                // config-dependent, so DoExit detaches its terminal on shutdown.
                Form adcForm = new ARMForms.ADCServices.ADCServiceFormNew { Term = term };
                adcForm.FormClosed += ADCServiceFormClosed;
                SetEnableMainMenuItems(CurrTreeSelTerminal, false);
                adcForm.Show(this);
                AppendToConfigDependForms(adcForm);
            }
            else
            {
                Form adcForm = new ARMForms.ADCServices.ADCServiceForm(CurrentUser) { Term = term };
                // Only the older form subscribes to ApplicationCore's before-delete-terminal
                // event, with its own handler.
                ApplicationCore.BeforeDeleteTerminalHandler +=
                    ((ARMForms.ADCServices.ADCServiceForm)adcForm).ApplicationCore_BeforeDeleteTerminalHandler;
                adcForm.FormClosed += ADCServiceFormClosed;
                SetEnableMainMenuItems(CurrTreeSelTerminal, false);
                adcForm.Show(this);
                AppendToConfigDependForms(adcForm);
            }
        }
        /// <summary>
        /// Keeps a list of open forms that are bound to a terminal configuration. The cast means
        /// every form passed here must implement ITerminalSupport. The FormClosed hook removes the
        /// form again, so the list holds only forms that are still open.
        /// </summary>
        private void AppendToConfigDependForms(Form termSupport)
        {
            termSupport.FormClosed += DependConfigForm_FormClosed;
            m_ConfigDependForms.Add((ARMLib.ITerminalSupport)termSupport);
        }

        private void DependConfigForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // A sender that does not implement ITerminalSupport is ignored rather than causing an
            // error.
            var form = sender as ARMLib.ITerminalSupport;
            if (form != null)
                m_ConfigDependForms.Remove(form);
        }
        #endregion

        #region Confuguration

        /// <summary>
        /// Builds a settings archive for the selected E3 terminal and copies it to a path the user
        /// picks. The dialog starts in the folder of the terminal's local CZG file and suggests
        /// that file's base name. saveFileDialog is a shared component, so its filter is saved
        /// first and restored in finally whatever happens.
        /// </summary>
        private void toolStripMenuItemCreateConf_Click(object sender, EventArgs e)
        {
            ARMLib.Terminals.TerminalE3.Terminal term = CurrTreeSelTerminal as ARMLib.Terminals.TerminalE3.Terminal;
            if (term == null)
                return;
            string oldFilter = saveFileDialog.Filter;
            try
            {
                saveFileDialog.Filter = Properties.Resources.MainForm_toolStripMenuItemCreateConf_Click_Файлы_архивов____arh____arh;
                saveFileDialog.FilterIndex = 1;
                saveFileDialog.InitialDirectory = Path.GetDirectoryName(term.FullLocalCzgName);
                saveFileDialog.FileName = Path.GetFileNameWithoutExtension(term.FullLocalCzgName);
                if (saveFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The archive is created only after the user confirms a destination. A null or
                    // empty path from CreateSettingFile ends the command silently; the finally
                    // block still restores the filter.
                    string confFile = term.CreateSettingFile(CurrentUser, "ARM", false);
                    if (string.IsNullOrEmpty(confFile))
                        return;
                    // Overwrite is allowed because the user has already confirmed the target in
                    // the save dialog.
                    File.Copy(confFile, saveFileDialog.FileName, true);
                    Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_ConfigCreateSucc);
                }
            }
            catch (Exception ex)
            {
                // Any failure, from creating the archive or from copying it, is reported as one
                // error whose text ends with the exception message.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CanntCreateConfig + ex.Message);
            }
            finally
            {
                saveFileDialog.Filter = oldFilter;
            }
        }

        #endregion

        #region Программное обеспечение

        /// <summary>
        /// Opens the software updater for the selected E3 terminal and registers it as
        /// config-dependent. The main window is natively disabled while the updater is open and
        /// re-enabled when it closes.
        /// </summary>
        private void toolStripMenuItemWriteProgram_Click(object sender, EventArgs e)
        {
            ARMLib.Terminals.TerminalE3.Terminal term = CurrTreeSelTerminal as ARMLib.Terminals.TerminalE3.Terminal;
            if (term == null)
                return;
            var form = new ARMForms.TerminalSoftwareUpdater(term, CurrentUser);
            AppendToConfigDependForms(form);
            // The core revision is read only for a signed-in user who is not an adjuster. A null
            // user skips the read, as adjusters do. The result reaches the form only if the reader
            // reports completion without an error; otherwise TermCoreRevision is left untouched.
            if (CurrentUser != null && !CurrentUser.IsAdjuster)
            {
                var crr = new ARMLib.MemoryMap.TerminalConfRevisionReader(term);
                crr.CompleteHandler += delegate(object o, EventArgs args)
                {
                    var reader = args as ARMLib.MemoryMap.CoreRevisionReaderEventArgs;
                    if (reader != null && !reader.HasError)
                        form.TermCoreRevision = reader.Revision;
                };
                crr.ReadCoreRevision();
            }

            // SetNativeEnabled disables the window handle itself rather than setting the Enabled
            // property. The Closed handler below is the only place in this code that re-enables
            // it.
            Common.Common.SetNativeEnabled(Handle, false);
            ((Form)form).Closed += delegate
            {
                Common.Common.SetNativeEnabled(Handle, true);
            };
            ((Form)form).Show(this);
        }

        /// <summary>
        /// Runs when the selected terminal's file writer finishes a wait. It unsubscribes itself,
        /// so each subscription fires once. Only the last queued message is shown, then the queue
        /// is emptied. If the selected terminal is not an E3 terminal, it returns before
        /// unsubscribing or clearing the queue.
        /// </summary>
        private void FileWriterObject_WriteCompleteHandler(object sender)
        {
            ARMLib.Terminals.TerminalE3.Terminal term = CurrTreeSelTerminal as ARMLib.Terminals.TerminalE3.Terminal;
            if (term == null) 
                return;
            term.FileWriterObject.SingleWaitCompleteHandler -= FileWriterObject_WriteCompleteHandler;
            if (_fileWriteHandlerMessageQueue.Count > 0)
                Common.Common.ShowInfo(_fileWriteHandlerMessageQueue.Last());
            _fileWriteHandlerMessageQueue.Clear();
        }

        #endregion

        #region Openned Files

        private void toolStripMenuItemSpecSymbolTable_Click(object sender, EventArgs e)
        {
            CZGForms.Views.SpecSymbolTable.Display(this);
        }

        /// <summary>
        /// Copies the selected E3 terminal's working settings file to a path the user chooses. A
        /// missing source file is both logged and shown before anything else happens. The dialog's
        /// existence checks are off, so the user can type a new folder; it is created before the
        /// copy.
        /// </summary>
        private void exportSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (CurrTreeSelTerminal is ARMLib.Terminals.TerminalE3.Terminal)
            {
                string terminalConfigPath = CurrTreeSelTerminal.FullLocalConfigName;
                if (!File.Exists(terminalConfigPath))
                {
                    ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(
                        Properties.Resources.
                            MainForm_exportSettingsToolStripMenuItem_Click_Ошибка_экспорта_конфигурации__Не_удается_найти_файл_уставок,
                        ARMLib.Debug.DebugLevel.LogicControl);
                    MessageBox.Show(
                        Properties.Resources.
                            MainForm_exportSettingsToolStripMenuItem_Click_Ошибка_экспорта_конфигурации__Не_удается_найти_файл_уставок);
                    return;
                }
                var saveDialog = new SaveFileDialog
                                     {
                                         AddExtension = true,
                                         DefaultExt = @"arh",
                                         FileName = Path.GetFileName(terminalConfigPath),
                                         Filter =
                                             Properties.Resources.
                                             MainForm_exportSettingsToolStripMenuItem_Click_Файлы_конфигурации____arh____arh,
                                         CheckFileExists = false,
                                         CheckPathExists = false
                                     };
                // Common's FileOk handler runs its own checks on the chosen name before the dialog
                // accepts it.
                saveDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
                if (saveDialog.ShowDialog() == DialogResult.OK)
                {
                    // The working file must not be its own export target. The test is a plain
                    // string comparison of the two paths.
                    if (terminalConfigPath.Equals(saveDialog.FileName))
                    {
                        MessageBox.Show(
                            Properties.Resources.
                                MainForm_exportSettingsToolStripMenuItem_Click_Нельзя_перезаписать_рабочий_файл_конфигурации_);
                        return;
                    }
                    string exportDir = Path.GetDirectoryName(saveDialog.FileName);
                    if (!Directory.Exists(exportDir))
                        Directory.CreateDirectory(exportDir);
                    try
                    {
                        File.Copy(terminalConfigPath, saveDialog.FileName, true);
                        MessageBox.Show(
                            Properties.Resources.
                                MainForm_exportSettingsToolStripMenuItem_Click_Уставки_успешно_экспортированы);
                    }
                    catch (Exception ex)
                    {
                        // Trailing newline characters are trimmed from the exception message so
                        // the formatted error text does not end in a blank line.
                        Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture,
                                                       Properties.Resources.SettingsExportError,
                                                       ex.Message.TrimEnd(Environment.NewLine.ToCharArray())));
                    }
                }
            }
        }
        /// <summary>
        /// The import/export form does the actual work. Only when it returns OK is the current
        /// document view refreshed, if it is a CZG document view, and the settings written back
        /// through WriteSettings for the selected terminal.
        /// </summary>
        private void importSettingsToolStripMenuItem_Click(object sender, EventArgs e)
        {
            ARMLib.Terminals.TerminalE3.Terminal terminal = CurrTreeSelTerminal as ARMLib.Terminals.TerminalE3.Terminal;
            if (terminal != null)
            {
                E3SettingImpExp.E3ImpExpForm f = new E3SettingImpExp.E3ImpExpForm() { Terminal = terminal };
                if (f.ShowDialog() == DialogResult.OK)
                {
                    if (CurrentForm is CzgDocumentViewBase)
                        ((CzgDocumentViewBase)CurrentForm).UpdateView();
                    WriteSettings(CurrTreeSelTerminal);
                }
            }
        }

        /// <summary>
        /// The filter dialog gets the live TCP connections, the current filter terminals and the
        /// saved selection. On OK the selection is persisted to user settings first and then
        /// applied, so the saved value and the active filter match. The using block disposes the
        /// modal form.
        /// </summary>
        private void toolStripButtonFilter_Click(object sender, EventArgs e)
        {
            using (var form = new ARMForms.E3.TerminalFilter.TerminalFilterForm(ApplicationCore.tcpConnections))
            {
                form.Terminals = ApplicationCore.TermFilter;
                form.SelectedTerminals = ARM.Properties.Settings.Default.SelectedTerminals;
                if (form.ShowDialog() == DialogResult.OK)
                {
                    ARM.Properties.Settings.Default.SelectedTerminals = form.SelectedTerminals;
                    ARM.Properties.Settings.Default.Save();
                    ApplicationCore.ApplyFilter(ARM.Properties.Settings.Default.SelectedTerminals);
                }
            }
        }

        private void terminalFilesViewOpeningToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // This uses the selection field directly and accepts any terminal type, not only E3
            // terminals.
            if (m_CurrTreeSelTerminal == null) return;
            using (var dlg = new ARMForms.Terminals.TerminalFilesView())
            {
                dlg.TerminalObject = m_CurrTreeSelTerminal;
                dlg.ShowDialog();
            }      
        }
        #endregion

        #endregion

        #region Connect to server

        /// <summary>
        /// Starts the first connection pass on a background thread unless a pass is already
        /// running. connectToServersThread is shared with the timer handler, so at most one pass
        /// started by these two methods runs at a time. As a background thread it does not keep the
        /// process alive on exit. Its UI culture is taken from the stored Language parameter.
        /// </summary>
        private void ConnectToServer()
        {
            if (connectToServersThread == null || !connectToServersThread.IsAlive)
            {
                connectToServersThread = new Thread(firstConnect) 
                {
                    IsBackground = true,
                    CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString())
                };
                connectToServersThread.Start();
            }
        }

        /// <summary>
        /// Runs on the worker thread, so every control change goes through Invoke. With no server
        /// connections it switches to offline mode: it shows the off icon and offers a login if
        /// nobody is signed in. It then loads terminal files from the common path with the filter
        /// button disabled during loading.
        /// </summary>
        private void firstConnect()
        {
            EnterToSystem(false, true);
            ApplicationCore.ConnectToServers();
            if (ApplicationCore.tcpConnections.Count == 0)
            {
                Invoke(new Action(() => toolStripStatusLabelConnectStatus.Image = Properties.Resources.ServerOffImage));
                if (CurrentUser == null) EnterToSystem(false, false);
                // The chained assignment sets both IsLoadingConfig and IsOffline to true.
                IsLoadingConfig = IsOffline = true;
                // Returning here also skips enabling timerConnectServers, so with no user and no
                // servers no periodic reconnect starts.
                if (CurrentUser == null)
                    return;
                Invoke(new Action(() => toolStripButtonFilter.Enabled = false));
				// false перезагружать конфиги или нет
				ApplicationCore.LoadOffline(Path.Combine(Common.Common.GetCommonPath(), ARMLib.Terminals.BaseTerminal.TerminalFilesDir), false, true);
                IsLoadingConfig = false;
                Invoke(new Action(() => SetEnableMainMenuItems(null, false)));
                Invoke(new Action(() => toolStripButtonFilter.Enabled = true));
            }
            else Invoke(new Action(() => toolStripStatusLabelConnectStatus.Image = Properties.Resources.ServerOnImage));
            // The timer is enabled only after the first pass ends, so periodic passes never start
            // before it.
            Invoke(new Action(() => timerConnectServers.Enabled = true));
        }

        /// <summary>
        /// Each tick starts cyclicConnectServers on a new background thread unless a pass is still
        /// alive or the user is being changed. Unlike the first pass, both CurrentCulture and
        /// CurrentUICulture are set from the Language parameter.
        /// </summary>
        private void timerConnectServers_Tick(object sender, EventArgs e)
        {
            if (IsChangingUser) return;
            if (connectToServersThread == null || !connectToServersThread.IsAlive)
            {
                connectToServersThread = new Thread(cyclicConnectServers)
                {
                    IsBackground = true,
                    CurrentCulture =
                        System.Globalization.CultureInfo.GetCultureInfo(
                            Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString()),
                    CurrentUICulture =
                        System.Globalization.CultureInfo.GetCultureInfo(
                            Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString())
                };
                connectToServersThread.Start();
            }
        }

        /// <summary>
        /// Reconnects to the servers and updates the status icon. When at least one connection
        /// exists, offline terminals are removed. Exceptions are logged rather than rethrown,
        /// because an unhandled exception on this background thread would end the process.
        /// </summary>
        private void cyclicConnectServers()
        {
            try
            {
                ApplicationCore.ConnectToServers();
                if (ApplicationCore.tcpConnections.Count == 0)
                    Invoke(
                        new Action(() => toolStripStatusLabelConnectStatus.Image = Properties.Resources.ServerOffImage));
                else
                {
                    ApplicationCore.RemoveOfflineTerminals();
                    Invoke(
                        new Action(() => toolStripStatusLabelConnectStatus.Image = Properties.Resources.ServerOnImage));
                }
                Invoke(new Action(() => SetEnableMainMenuItems(null, false)));
            }
            catch (Exception exp)
            {
                // The log line holds the message, the exception's Source and the method that
                // threw.
                Log.Error(exp.Message + @"trace " + exp.Source + @" " + exp.TargetSite);
            }
        }
        #endregion

        #region Exit.

        /// <summary>
        /// Shuts the application down in a fixed order. The forms are detached from their
        /// terminals, the timers are stopped so no new connection pass starts, and the core is torn
        /// down. Only after that are user data and form settings saved, and logging is shut down
        /// last.
        /// </summary>
        private void DoExit()
        {
            // The loop runs over a snapshot array, so handlers that change m_ConfigDependForms
            // during the loop do not break the enumeration.
            m_ConfigDependForms.ToArray()
                .Each(x => x.Term = null);
            timerConnectServers.Stop();
            timerDateTime.Stop();
            _exitUserName = userName;
            DestroyApp();
            // Messages keep being pumped so that pending UI work, including calls marshalled with
            // Invoke, can still run. The loop returns only once m_ExitFlag becomes true.
            while (!m_ExitFlag)
            {
                Application.DoEvents();
            }
            
            SaveUserTerminalNamesSettings(ARMLib.Classes.Core.UserTerminalNames, UserTerminalNamesFile);
            if (ApplicationCore != null)
                ApplicationCore.Dispose();
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
            ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Common.Properties.Resources.Melrevio_ARM_Debug_AppExit , ARMLib.Debug.DebugLevel.LogicControl);
            // NLog is shut down after the exit message is logged, so that message is flushed with
            // the rest.
            NLog.LogManager.Shutdown();
        }

        /// <summary>
        /// While an oscillogram conversion thread is alive, the user is asked whether to close
        /// anyway. An answer other than Yes cancels the close. Yes runs DoExit and ends the process
        /// at once.
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (ARM.Forms2.OscRecordsForm2.OscConvertThread != null && ARM.Forms2.OscRecordsForm2.OscConvertThread.IsAlive)
            {
                if (MessageBox.Show(ARM.Properties.Resources.ConvertToComtradeNotCompleted, Common.Properties.Resources.Melrevio_Common_ErrorText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    e.Cancel = true;
                    return;
                }
                DoExit();
                // Environment.Exit does not return, so the DoExit call below is not reached a
                // second time.
                Environment.Exit(0);
            }
            // The normal path runs DoExit, then aborts the archive thread if one exists.
            DoExit();
            if (Common.Common.ZipThread != null)
                Common.Common.ZipThread.Abort();
        }
        #endregion

        #region Loading
        private string Caption
        {
            // The caption is "ARM " followed by the product version.
            get { return string.Format("ARM {0}", Application.ProductVersion); }
        }
        /// <summary>
        /// If the form has been flagged to close, or the user cancels the login, it stops before
        /// connecting; a cancelled login is only logged. Otherwise leftover DotNetZip temporary
        /// files in the terminal mail folder are deleted, top level only, and the first connection
        /// pass starts.
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            Text = Caption;
            if (needToClose)
            {
                Close();
                return;
            }
            if (!Login())
            {
                ARMLib.Debug.DebugManager.AppendDebugMessageWithLevel(Properties.Resources.MainForm_LoginCancelledByUser, ARMLib.Debug.DebugLevel.LogicControl);
				return;
			}

			var tempZipPath = Path.Combine(Common.Common.GetCommonPath(), ARMLib.Terminals.BaseTerminal.TerminalMailDir);
			Common.Common.DeleteFilesFromDir(tempZipPath, "DotNetZip*.tmp", SearchOption.TopDirectoryOnly);
            ConnectToServer();
        }

        #endregion

        #region ToolStripMenuItem

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripMenuItemLeftPanelView_Click(object sender, EventArgs e)
        {
            // The splitter's visibility always mirrors the panel's, which follows the menu item's
            // check state.
            panelLeft.Visible = toolStripMenuItemLeftPanelView.Checked;
            splitterLeftPanel.Visible = panelLeft.Visible;
        }

        private void toolStripMenuItemRightPanelView_Click(object sender, EventArgs e)
        {
            // The splitter is docked Left while the visibility changes and docked back to Right
            // afterward. Panel and splitter visibility both follow the menu item's check state.
            splitterRightPanel.Dock = DockStyle.Left;
            splitterRightPanel.Visible = toolStripMenuItemRightPanelView.Checked;
            panelRight.Visible = splitterRightPanel.Visible;
            splitterRightPanel.Dock = DockStyle.Right;
        }

        private void toolStripMenuItemBottomPanelView_Click(object sender, EventArgs e)
        {
            // The splitter's visibility always mirrors the bottom panel's, which follows the menu
            // item's check state.
            panelBottom.Visible = toolStripMenuItemBottomPanelView.Checked;
            splitterBottomPanel.Visible = panelBottom.Visible;
        }
        #endregion
        #region Options Menu
        /// <summary>
        /// Applies the Options dialog's values. It runs after OK, via the SaveDelegate the dialog
        /// holds, and in the read-only retry. Changes are detected by comparing stored values with
        /// the form before they are overwritten. Settings are saved before the restart prompt, so
        /// they are kept even if the application restarts.
        /// </summary>
        private void SaveSettings(OptionsForm optionsForm)
        {
            bool languageChanged = Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString() != optionsForm.Language;
            if (languageChanged)
            {
                // On a language change the help file name becomes "Help" plus ChmNameRu for "ru",
                // or ChmNameEn for any other language. This name replaces the help path the user
                // entered.
                chmHelpFile = @"Help" + (optionsForm.Language == @"ru" ? ChmNameRu : ChmNameEn);
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_Main_OnLanguageChange);
                optionsForm.HelpFilePath = chmHelpFile;
            }
            // The flag order and the value order must match: Language, License, ProfilesDir,
            // Profile, HelpFile, Database.
            Common.ResourceHelper.SetParameters(
                Common.CommonParamType.Language | Common.CommonParamType.License |
                Common.CommonParamType.ProfilesDir | Common.CommonParamType.Profile |
                Common.CommonParamType.HelpFile | Common.CommonParamType.Database,
                optionsForm.Language, optionsForm.LicenseFilePath, optionsForm.ProfilesDir, optionsForm.Profile, optionsForm.HelpFilePath, optionsForm.DBPath);
            // The two values are joined without a separator. For example, "C:\Profiles\" and
            // "Default" give "C:\Profiles\Default", so ProfilesDir is expected to end with a
            // separator.
            CurrentSettingsProfile = optionsForm.ProfilesDir + optionsForm.Profile;
            if (!Directory.Exists(CurrentSettingsProfile))
                Directory.CreateDirectory(CurrentSettingsProfile);
            Properties.Settings.Default.ServerList = optionsForm.Servers;
            Properties.Settings.Default.MeasurePeriod = optionsForm.MeasurePeriod;
            Properties.Settings.Default.ConfigUpdatesPeriod = optionsForm.ConfigUpdatesPeriod;
            Properties.Settings.Default.LocalWork = optionsForm.LocalWork;
            Properties.Settings.Default.RecViewerPath = optionsForm.RecViewerPath;
            Properties.Settings.Default.LogicEditorPath = optionsForm.LogicEditorPath;
            // This is computed before the stored styles are overwritten two lines below. Otherwise
            // it would always be false.
            bool buttonPropertiesChanged =
                !Properties.Settings.Default.ToolStripButtonStyle.Equals(optionsForm.ToolButtonStyle.ToString()) ||
                !Properties.Settings.Default.ToolStripButtonTextRelation.Equals(optionsForm.ToolButtonTextRelation.ToString());
            Properties.Settings.Default.ToolStripButtonStyle = optionsForm.ToolButtonStyle.ToString();
            Properties.Settings.Default.ToolStripButtonTextRelation = optionsForm.ToolButtonTextRelation.ToString();
            Properties.Settings.Default.Menu = optionsForm.Menu;
            Properties.Settings.Default.LogEnabled = optionsForm.LogEnabled;
            Features.CRC = Properties.Settings.Default.CRCEnabled = optionsForm.CRCEnabled;
            Properties.Settings.Default.ToolStripMode = optionsForm.ToolStripMode;
            Properties.Settings.Default.ServersListenPeriod = optionsForm.ServersListenPeriod;
            Properties.Settings.Default.Save();
            // A restart is offered when online with no servers in use, or offline with servers
            // configured, or online with the active-server set changed. For example, offline with
            // UsingServerCount 2 takes the second branch.
            if ((IsOffline == false && optionsForm.UsingServerCount == 0) || ((IsOffline == true && optionsForm.UsingServerCount != 0) || ((IsOffline == false && optionsForm.FlagChangeSettingsActiveServers == true))))
            {
                DialogResult dr = Common.Common.ShowInfoYesNo(Common.Properties.Resources.Melrevio_Main_OnNetworkChange);
                if (dr == DialogResult.Yes)
                {
                    ExitUserFromSystem();
                    Close();
                    // Close raises FormClosing, which runs DoExit and disposes the core. The field
                    // is then nulled before the restart.
                    ApplicationCore = null;
                    Program.Restart();
                    return;
                }
            }
            timerConnectServers.Interval = Properties.Settings.Default.ServersListenPeriod;
            if (languageChanged)
            {
                // Only the calling UI thread changes culture here. Connection threads read the
                // Language parameter each time one is created.
                Thread.CurrentThread.CurrentUICulture = System.Globalization.CultureInfo.GetCultureInfo(optionsForm.Language);
                if (ApplicationCore != null)
                    ApplicationCore.LanguageChanged();
            }
            if (buttonPropertiesChanged)
                SetToolStripButtonDisplayStyles(optionsForm.ToolButtonStyle, optionsForm.ToolButtonTextRelation);
            // NLog counts its enable and disable calls, so each is made only when the current
            // state differs from the setting.
            if (Properties.Settings.Default.LogEnabled && !NLog.LogManager.IsLoggingEnabled())
                NLog.LogManager.EnableLogging();
            if (!Properties.Settings.Default.LogEnabled && NLog.LogManager.IsLoggingEnabled())
                NLog.LogManager.DisableLogging();
            // The new periods and server list reach the running core only if one exists.
            // ExcludeNotUsableServers then runs against the list just assigned.
            if (ApplicationCore != null)
            {
                ApplicationCore.UpdateConfigUpdatePeriod(Properties.Settings.Default.ConfigUpdatesPeriod);
                ApplicationCore.UpdateMeasurePeriod(Properties.Settings.Default.MeasurePeriod);
                ApplicationCore.CoreVariable.ServerList = Properties.Settings.Default.ServerList;
                ApplicationCore.ExcludeNotUsableServers();
            }
        }
        /// <summary>
        /// Fills the Options dialog from the stored parameters and user settings. On OK it applies
        /// them; otherwise it reloads the settings, discarding in-memory changes that were not
        /// saved. The two stored tool-button strings must parse as enum names, or Enum.Parse
        /// throws.
        /// </summary>
        private void toolStripMenuItemOptions_Click(object sender, EventArgs e)
        {
            OptionsForm optionsForm = new OptionsForm();
            try
            {
                optionsForm.Language = Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString();
                optionsForm.LicenseFilePath = Common.ResourceHelper.GetParameter(Common.CommonParamType.License).ToString();
                optionsForm.ProfilesDir = Common.ResourceHelper.GetParameter(Common.CommonParamType.ProfilesDir).ToString();
                optionsForm.Profile = Common.ResourceHelper.GetParameter(Common.CommonParamType.Profile).ToString();
                optionsForm.HelpFilePath = Common.ResourceHelper.GetParameter(Common.CommonParamType.HelpFile).ToString();
                optionsForm.DBPath = Common.ResourceHelper.GetParameter(Common.CommonParamType.Database).ToString();
                optionsForm.Servers = Properties.Settings.Default.ServerList;
                optionsForm.MeasurePeriod = Properties.Settings.Default.MeasurePeriod;
                optionsForm.ConfigUpdatesPeriod = Properties.Settings.Default.ConfigUpdatesPeriod;
                optionsForm.LocalWork = Properties.Settings.Default.LocalWork;
                optionsForm.RecViewerPath = Properties.Settings.Default.RecViewerPath;
                optionsForm.LogicEditorPath = Properties.Settings.Default.LogicEditorPath;
                optionsForm.LogEnabled = Properties.Settings.Default.LogEnabled;
                optionsForm.CRCEnabled = Properties.Settings.Default.CRCEnabled;
                optionsForm.ToolButtonStyle = (ToolStripItemDisplayStyle)Enum.Parse(typeof(ToolStripItemDisplayStyle), Properties.Settings.Default.ToolStripButtonStyle);
                optionsForm.ToolButtonTextRelation = (TextImageRelation)Enum.Parse(typeof(TextImageRelation), Properties.Settings.Default.ToolStripButtonTextRelation);
                // Without FormAllowsModes the menu list offers only the default profile.
                optionsForm.Menus = ReferenceEquals(FormAllowsModes, null) ? new object[] { DefaultProfile } : FormAllowsModes.MenuList;
                optionsForm.Menu = Properties.Settings.Default.Menu;
                optionsForm.ToolStripMode = Properties.Settings.Default.ToolStripMode;
                optionsForm.ServersListenPeriod = Properties.Settings.Default.ServersListenPeriod;
                optionsForm.SaveDelegate = new OptionsForm.Save(SaveSettings);
                if (optionsForm.ShowDialog() == DialogResult.OK)
                {
                    SaveSettings(optionsForm);
                }
                else
                {
                    Properties.Settings.Default.Reload();
                }
            }
            catch (OleDbException ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_DBOpenError, ex);
            }
            catch (System.Configuration.ConfigurationErrorsException ex)
            {
                // When the settings file cannot be written, its read-only and hidden attributes
                // are cleared if the inner exception names an existing file. SaveSettings is then
                // retried once; an empty or missing file name skips the retry.
                var innerException = ex.InnerException as System.Configuration.ConfigurationException;
                var fileName = innerException != null ? innerException.Filename : string.Empty;
                if (File.Exists(fileName) && !string.IsNullOrEmpty(fileName))
                {
                    // Remove the read-only and hidden attributes ...
                    new FileInfo(fileName).Attributes &= ~(FileAttributes.ReadOnly | FileAttributes.Hidden);
                    SaveSettings(optionsForm);
                }
            }
            finally
            {
                // A form shown with ShowDialog is not disposed when it closes, so it is disposed
                // here on every path.
                optionsForm.Dispose();
            }
        }
        #endregion
        #region UsersMenu
        private void toolStripMenuItemAdminCenter_Click(object sender, EventArgs e)
        {
            // The user manager lists all user layers and gets the current user. Its work modes
            // come from FormAllowsModes, which this code dereferences without a null check.
            var userMng = new ARMForms.User.UserManagerForm(ConnectionString, ARMLib.Data.ListLayer.All, CurrentUser);
            try
            {
                userMng.WorkMode = FormAllowsModes.UserAdminMode;
                userMng.UserFormWorkMode = FormAllowsModes.UserEditFormMode;
                userMng.ShowDialog(this);
            }
            finally
            {
                userMng.Dispose();
            }
        }
        private void toolStripMenuItemMenuEditor_Click(object sender, EventArgs e)
        {
            // The menu editor receives the main image list and the database connection string. It
            // runs modally and is disposed in finally.
            var menuEditor = new ARMForms.MenuEditor.MenuEditorForm(imageList, ConnectionString);
            try
            {
                menuEditor.ShowDialog();
            }
            finally
            {
                menuEditor.Dispose();
            }
        }
        #endregion
    }
}
