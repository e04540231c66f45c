/*
 * Runs the main window's lifecycle: startup after the form is shown, tracking of the active
 * document and view, guarded opening of views from the project tree, closing of views whose data
 * was removed, the options dialog, open and save-as commands, and shutdown. On startup the splash
 * screen is closed, the environment logged, tool windows docked, the autosave timer set from
 * settings and toolbar positions hooked into settings saving. The dock panel's active-document
 * changes, view activation and dock-state changes all pass through
 * dockPanel_ActiveDocumentChanged, which keeps the ActiveDocumentView and ActiveDocument
 * properties in step and raises the change notifications. Closing the form saves settings and then
 * closes each open document, stopping at the first that refuses.
 */
using System;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using System.Security.Principal;
using System.Threading;
using System.Windows;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Views;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.IEC61850Model;
using Melrevio.CzgServices;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.UUtils;
using WeifenLuo.WinFormsUI.Docking;
using Application = System.Windows.Forms.Application;
using Control = System.Windows.Forms.Control;
using Form = System.Windows.Forms.Form;
using Keys = System.Windows.Forms.Keys;
using Message = System.Windows.Forms.Message;
using MessageBox = System.Windows.Forms.MessageBox;
using Monitor = System.Threading.Monitor;
using ThreadState = System.Diagnostics.ThreadState;

namespace Melrevio.CZGGenerator
{
    public partial class MainForm : Form, ICzgDocumentHostApplication
    {
        /// <summary>
        /// Builds the owner name as machine name, directory separator and user name, e.g. machine
        /// "PC1" and user "operator" give "PC1\operator" on Windows.
        /// </summary>
        private static string GetCurrentUserName()
        {
            return Environment.MachineName + Path.DirectorySeparatorChar + Environment.UserName;
        }

        /// <summary>
        /// Stamps the config's owner with this application's name and version and the current
        /// machine and user, overwriting any earlier owner values.
        /// </summary>
        private static void SignConfig(CzgConfigBase czgConfig)
        {
            czgConfig.User.OwnerUser.AppName = Application.ProductName;
            czgConfig.User.OwnerUser.AppVersion = Application.ProductVersion;
            czgConfig.User.OwnerUser.UserName = GetCurrentUserName();
        }


        /// <summary>
        /// The progress display opens before the optional log entry, so it shows even when logging
        /// is off.
        /// </summary>
        private void ShkafInputsTableImportService_StartExecute(object sender, EventArgs e)
        {
            BeginProcessProgressShowing();
            if (_isLogging)
                Log.Info(Resources.MainForm_ShkafInputsTableImportService_StartExecute_Импортирование_таблицы_входов_шкафа___);
        }

        /// <summary>
        /// The progress text is cast from UserState, so the import service must report a string or
        /// null there.
        /// </summary>
        private void ShkafInputsTableImportService_ExecuteProgressChanged(object sender, System.ComponentModel.ProgressChangedEventArgs e)
        {
            UpdateProcessProgressShowing(e.ProgressPercentage, (string)e.UserState);
        }

        /// <summary>
        /// Completion handler of the inputs table import; a success is only logged, and only when
        /// logging is on.
        /// </summary>
        private void shkafInputsTableImportService_ExecuteCompleted(object sender, ShkafInputsTableImportCompletedEventArgs e)
        {
            if (e.Exception == null)
            {
                if (_isLogging) Log.Info(Resources.MainForm_shkafInputsTableImportService_ExecuteCompleted_Импортирование_таблицы_входов_шкафа_выполнено_успешно_);
            }
            else
                LogErrorAndNotifyUser(Log, Resources.MainForm_Application_ThreadException_Ошибка_в_приложении_, e.Exception);
            // The view is refreshed and the progress display closed whether or not the import
            // failed; a failure is logged and shown to the user.
            var activeDocument = ActiveDocument;
            activeDocument.UpdateView();
            EndProcessProgressShowing();
        }

        /// <summary>
        /// Clipboard exceptions are dropped silently; any other unhandled UI-thread exception is
        /// logged, shown, and then a modal bug-report window opens.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            if (Common.Common.IsClipboardException(e.Exception))
                return;
            LogErrorAndNotifyUser(Log, Resources.MainForm_Application_ThreadException_Ошибка_в_приложении_, e.Exception);

            var currentDocument = ActiveDocument as CzgDocument2;
            // The bug window gets the active config's file name, or an empty string when the
            // active document is not a CzgDocument2.
            var bugWindow = new SendBugWindow(currentDocument?.CzgConfig.FileName ?? string.Empty);
            bugWindow.ShowDialog();
        }

        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            Close();
        }

        private void toolStripMenuItemOptions_Click(object sender, EventArgs e)
        {
            // Settings are applied only on OK; the dialog starts from the stored language and
            // compression flag.
            using (var frm = new OptionsForm())
            {
                frm.Language = Settings.Default.Language;
                frm.SaveCzgCompressed = Settings.Default.SaveCzgCompressed;

                if (Equals(DialogResult.OK, frm.ShowDialog()))
                {
                    // isChange records whether any setting differs, so the final save and the log
                    // entry happen only when something changed.
                    bool isChange = false;
                    if (Settings.Default.Language != frm.Language)
                    {
                        isChange = true;

                        Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.Melrevio_Main_OnLanguageChange);

                        Settings.Default.Language = frm.Language;
                        Settings.Default.Save();
                        // A new language is saved at once, passed to ResourceHelper and set as the
                        // current thread's UI culture; the user is told about the change
                        // beforehand.
                        ResourceHelper.SetParameter(CommonParamType.Language, frm.Language, true);
                        Thread.CurrentThread.CurrentUICulture = CultureInfo.GetCultureInfo(Settings.Default.Language);
                    }

                    if (Settings.Default.SaveCzgCompressed != frm.SaveCzgCompressed)
                    {
                        isChange = true;
                        Settings.Default.SaveCzgCompressed = frm.SaveCzgCompressed;
                        ResourceHelper.SetParameter(CommonParamType.SaveCzgCompressed, frm.SaveCzgCompressed, true);
                    }

                    if (isChange)
                    {
                        Settings.Default.Save();
                        if (_isLogging)
                            Log.Info(Resources.MainForm_toolStripMenuItemOptions_Click_Изменены_настройки_программы);
                    }
                }
            }
        }

        private void CloseSplashScreen()
        {
            // Clearing the field after disposing makes repeated calls harmless.
            if (splashScreenForm == null)
                return;

            splashScreenForm.Close();
            splashScreenForm.Dispose();
            splashScreenForm = null;
        }

        /// <summary>
        ///     Обновляет заголовок формы
        /// </summary>
        private void UpdateFormCaption()
        {
            // The caption format gets product name, version and a license name: Svtp5d in New
            // configurator mode, otherwise the active view's license, or an empty string when no
            // view is active.
            Text =
                string.Format(CultureInfo.CurrentCulture,
                    Melrevio.ARMLib.Properties.Resources.MainForm_MainForm_Shown_license, Application.ProductName,
                    Application.ProductVersion,
                    _configuratorMode ==
                    Common.Common.ConfiguratorMode.New
                        ? EnumHelper.GeneratorLicenseNames[CzgGeneratorLicense.Svtp5d]
                        : ActiveDocumentView != null
                            ? EnumHelper.GeneratorLicenseNames[ActiveDocumentView.License]
                            : string.Empty);
        }


        /// <summary>
        /// A Base host only closes the splash screen and returns, so it gets no environment log,
        /// dock layout, autosave timer or toolbar-position hook.
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            CloseSplashScreen();

            if (this.HostApplicationType == HostApplicationType.Base)
                return;

            Log.Info(Resources.MainForm_MainForm_Shown_);

            Log.Info(Resources.MainForm_MainForm_Shown_Среда_исполнения);
            Log.Info(Resources.MainForm_MainForm_Shown_Название_программы___0__, Application.ProductName);
            Log.Info(Resources.MainForm_MainForm_Shown_Версия_программы___0__, Application.ProductVersion);
            Log.Info(Resources.MainForm_MainForm_Shown_OSVersion___0__, Environment.OSVersion);
            Log.Info(Resources.MainForm_MainForm_Shown_Is64BitOperatingSystem___0__, Environment.Is64BitOperatingSystem);
            Log.Info(Resources.MainForm_MainForm_Shown_Is64BitProcess___0__, Environment.Is64BitProcess);
            Log.Info(Resources.MainForm_MainForm_Shown_CLR_Version___0__, Environment.Version);
            Log.Info(Resources.MainForm_MainForm_Shown_UserName___0__, Environment.UserName);
            Log.Info(Resources.MainForm_MainForm_Shown_UserDomainName___0__, Environment.UserDomainName);
            Log.Info(Resources.MainForm_MainForm_Shown_MachineName___0__, Environment.MachineName);
            Log.Info(Resources.MainForm_MainForm_Shown_CurrentDirectory___0__, Environment.CurrentDirectory);
            Log.Info(Resources.MainForm_MainForm_Shown_Application_ExecutablePath___0__, Application.ExecutablePath);

            Log.Info(Resources.MainForm_MainForm_Shown);

            UpdateFormCaption();

            // Library, logic library and SCL file windows start hidden with left auto-hide as
            // their state when shown again; the flex logic library uses bottom auto-hide.
            _libraryForm.IsHidden = true;
            _libraryForm.VisibleState = DockState.DockLeftAutoHide;
            _logicLibraryForm.IsHidden = true;
            _logicLibraryForm.VisibleState = DockState.DockLeftAutoHide;
            _sclFileForm.IsHidden = true;
            _sclFileForm.VisibleState = DockState.DockLeftAutoHide;
            _flexLogicLibraryForm.IsHidden = true;
            _flexLogicLibraryForm.VisibleState = DockState.DockBottomAutoHide;

            // The project tree is docked right and the output window starts auto-hidden at the
            // bottom.
            _projectTreeFrom.DockState = DockState.DockRight;
            _outputForm.DockState = DockState.DockBottomAutoHide;

            _configVerificationResultForm.IsHidden = true;
            _configVerificationResultForm.VisibleState = DockState.DockBottomAutoHide;
            Select();


            // An AutoSaveTime of zero disables autosave: the timer is stopped and
            // toolStripMenuItem10 is checked.
            if (Settings.Default.AutoSaveTime == 0)
            {
                AutoSaveTimer.Stop();
                toolStripMenuItem10.Checked = true;
            }
            else
            {
                // Finds the first drop-down item whose Tag parses to an integer equal to the
                // setting; items with a null or non-numeric Tag are skipped. E.g. a setting of
                // 300000 matches an item tagged "300000".
                ToolStripMenuItem autoSaveTimeIte =
                    toolStripSplitButton1.DropDownItems.OfType<ToolStripMenuItem>()
                        .FirstOrDefault(
                            a =>
                                a.Tag != null && int.TryParse(a.Tag.ToString(), out var parsed) &&
                                Settings.Default.AutoSaveTime == parsed);

                // A matching item is checked and the timer uses the stored value as its interval.
                if (autoSaveTimeIte != null)
                {
                    autoSaveTimeIte.Checked = true;
                    AutoSaveTimer.Interval = Settings.Default.AutoSaveTime;
                    AutoSaveTimer.Start();
                }
                else
                {
                    // With no matching item, the timer falls back to _defaultAutoSaveTime and
                    // toolStripMenuItem14 is checked; the stored setting itself is left unchanged.
                    toolStripMenuItem14.Checked = true; 
                    AutoSaveTimer.Interval = _defaultAutoSaveTime;
                    AutoSaveTimer.Start();
                }
            }

            // сохраняем положение панелей инструментов в настройки
            Settings.Default.SettingsSaving += Default_SettingsSaving;
        }

        /// <summary>
        /// Runs just before settings are written and copies the toolbar positions into them, so the
        /// layout is saved on every Settings.Default.Save.
        /// </summary>
        private void Default_SettingsSaving(object sender, System.ComponentModel.CancelEventArgs e)
        {
            Settings.Default.MainForm_toolStripFile_Location = toolStripFile.Location;
            Settings.Default.MainForm_toolStripLogic_Location = toolStripLogic.Location;
            Settings.Default.MainForm_toolStripCzgConfig_Location = toolStripCzgConfig.Location;
            Settings.Default.MainForm_toolStripReports_Location = toolStripReports.Location;
            // The flex logic toolbar's position is stored only while it is visible, so a hidden
            // strip leaves the last saved position in place.
            if (toolStripFlexLogic.Visible)
                Settings.Default.MainForm_toolStripFlexLogic_Location = toolStripFlexLogic.Location;
        }

        /// <summary>
        /// The sender here is the requested ViewType, not a control. For CzgConfig2 documents each
        /// guard shows a message and opens nothing when the block the view needs is absent.
        /// </summary>
        private void prjTreeFrm_DocumentViewSelected(object sender, EventArgs e)
        {
            var selectedDocument = (CzgDocumentBase)_projectTreeFrom.SelectedCZGDocument;
            if (selectedDocument == null)
                return;
            if (selectedDocument.CzgConfig is CzgConfig2 cfg)
            {
                // Mnemo views need an indication block with a display; this check is skipped when
                // BlockList is null, while the three checks below treat a null BlockList as a
                // missing block.
                if (((ViewType)sender == CzgDocumentViewTypes2.MnemoSchemeView ||
                     (ViewType)sender == CzgDocumentViewTypes2.MnemoDialogsView) &&
                    cfg.BlockList != null && (cfg.BlockList.IndicationBlock == null || !cfg.BlockList.IndicationBlock.HasDisplay))
                {
                    Common.Common.ShowInfo(Resources.IndicationBlockHasNoDisplay);
                    return;
                }
                if ((ViewType) sender == CzgDocumentViewTypes2.UpaskSettingsForm &&
                    cfg.BlockList?.TransceiverBlock == null)
                {
                    Common.Common.ShowInfo(Resources.TrancieverBlockIsAbsend);
                    return;
                }
                if ((ViewType) sender == CzgDocumentViewTypes2.DigitalProcessSettingsForm &&
                    cfg.BlockList?.DigitalProcessBlock == null)
                {
                    Common.Common.ShowInfo(Resources.DigitalProcessBlockIsAbsend);
                    return;
                }
                if ((ViewType) sender == CzgDocumentViewTypes2.LineInterfaceForm &&
                    cfg.BlockList?.LineInterfaceBlock == null)
                {
                    Common.Common.ShowInfo(Resources.TrancieverBlockCsIsAbsend);
                    return;
                }
            }

            // Whatever view is returned, new or already open, gets its handlers re-attached below.
            var documentView = selectedDocument.OpenDocumentView((ViewType)sender, true, true);
            if (documentView is Form form)
            {
                // Removing before adding keeps exactly one subscription when the same view is
                // opened again, so each activation runs the handler once.
                form.Activated -= FocusActiveDocumentChanged;
                form.Activated += FocusActiveDocumentChanged;
                if (documentView is BaseForm currentForm)
                {
                    currentForm.DockStateChanged -= MainForm_DockStateChanged;
                    currentForm.DockStateChanged += MainForm_DockStateChanged;
                }
            }

            // Block and protocol editors report removals here, so views that depend on removed
            // data can be closed.
            switch (documentView)
            {
                case BlocksView2 blocksView3:
                    blocksView3.BlockRemoveHandler -= OnBlockRemoveHandler;
                    blocksView3.BlockRemoveHandler += OnBlockRemoveHandler;
                    break;
                case TerminalSettingsView2 terminalSettingsView:
                    terminalSettingsView.EthernetProtocolRemoveHandler -= OnEthernetProtocolsRemoveHandler;
                    terminalSettingsView.EthernetProtocolRemoveHandler += OnEthernetProtocolsRemoveHandler;
                    terminalSettingsView.GooseAdditionalParameterChangedHandler -= OnGooseAdditionalParameterChanged;
                    terminalSettingsView.GooseAdditionalParameterChangedHandler += OnGooseAdditionalParameterChanged;
                    break;
            }
        }

        private void MainForm_DockStateChanged(object sender, EventArgs e)
        {
            // Runs only when a view's dock state becomes Hidden or Unknown while documents are
            // open.
            if (sender is BaseForm baseForm && _openedDocuments.Any() && baseForm.DockState.In(DockState.Hidden, DockState.Unknown))
            {
                // The view is cleared before dockPanel_ActiveDocumentChanged runs, so that call
                // sees no previous view and does not deactivate it a second time; the dock panel's
                // current document then becomes active.
                ActiveDocument = null;
                if(ActiveDocumentView!= null)
                    OnDocumentViewDeactivated(ActiveDocumentView);
                ActiveDocumentView = null;
                dockPanel_ActiveDocumentChanged(dockPanel.ActiveDocument, EventArgs.Empty);
            }
        }

        /// <summary>
        /// Mirrors the guards in prjTreeFrm_DocumentViewSelected after a block removal: each open
        /// view whose required block is now gone is closed.
        /// </summary>
        public void OnBlockRemoveHandler(object sender, EventArgs e)
        {
            if (!(ActiveDocument.CzgConfig is CzgConfig2 cfg && cfg.BlockList != null)) return;
            var document = ActiveDocument as CzgDocument2;
            if (document == null) return;
            // Without an indication block with a display, both mnemo views and the electronic keys
            // controls view are closed.
            if (cfg.BlockList.IndicationBlock == null || !cfg.BlockList.IndicationBlock.HasDisplay)
            {
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.MnemoDialogsView)?.Close();
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.MnemoSchemeView)?.Close();
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.ElectronicKeysControlsView)?.Close();
            }

            if (cfg.BlockList.TransceiverBlock == null)
            {
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.UpaskSettingsForm)?.Close();
            }

            if (cfg.BlockList.DigitalProcessBlock == null)
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.DigitalProcessSettingsForm)?.Close();

            // The ESwitchKeys view closes only when both the indicated and non-indicated key block
            // lists are empty.
            if (cfg.BlockList.ESwitchKeysBlocksInd.IsEmpty() && cfg.BlockList.ESwitchKeysBlocksNotInd.IsEmpty())
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.ESwitchKeys)?.Close();

            if (cfg.BlockList.LineInterfaceBlock == null)
                document.GetOpenedDocumentView(CzgDocumentViewTypes2.LineInterfaceForm)?.Close();
        }

        public void OnEthernetProtocolsRemoveHandler(object sender, EventArgs e)
        {
            if (!(ActiveDocument?.CzgConfig is CzgConfig2 cfg && cfg.EthernetProtocols != null))
                return;

            // IEC 61850 views stay open while any remaining protocol still has IsIec61850; e.g.
            // removing one of two such protocols changes nothing here.
            if (!(ActiveDocument is CzgDocument2 document) || cfg.EthernetProtocols.Any(p => p.IsIec61850)) return;

            // The MMS client is dropped together with the protocol unless
            // MustHaveMMSClientAnd61850DataModel reports it must be kept.
            if (!cfg.MustHaveMMSClientAnd61850DataModel())
                cfg.MmsClientSettings.MMSClient = null;

            // Each IEC 61850 editor, the CID model editor and the MMS client settings view are
            // closed when open.
            ICzgDocumentView subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850OutGooseSettingsView);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850InGooseSettingsView);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850ReportBlockView);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850DataSetView);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.Iec61850NodesView);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.CidModelEditorForm);
            subView?.Close();
            subView = document.GetOpenedDocumentView(CzgDocumentViewTypes2.MMSClientSettingsFormType);
            subView?.Close();
        }

        public void OnGooseAdditionalParameterChanged(object sender, EventArgs e)
        {
            // The sender must be a CzgConfig2; that config's tree is rebuilt so changed GOOSE
            // parameters show up.
            _projectTreeFrom.UpdateDocumentTree((CzgConfig2)sender);
        }

        public void FocusActiveDocumentChanged(object sender, EventArgs e)
        {
            // The activated form itself is passed as sender, so dockPanel_ActiveDocumentChanged
            // uses it directly instead of dockPanel.ActiveDocument.
            dockPanel_ActiveDocumentChanged(sender, new EventArgs());
        }

        private void dockPanel_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // A dockPanel sender means its active document is used, any other sender is used
            // itself; a non-view result becomes null.
            var activeDocumentView = (sender == dockPanel ? dockPanel.ActiveDocument : sender) as ICzgDocumentView;
            ICzgDocumentView previousDocumentView = ActiveDocumentView;

            // A pending grid edit in the previous view is cancelled before the switch.
            Common.Common.DataGridViewCancelEdit((Control)previousDocumentView);
            if (activeDocumentView == null)
            {
                // Without a resolvable view the first docked document is used; with none docked,
                // both active properties become null.
                activeDocumentView = dockPanel.Documents.FirstOrDefault() as ICzgDocumentView;
            }

            ICzgDocument docActiveDocument = activeDocumentView?.CzgDocument;
            ActiveDocumentView = activeDocumentView;
            ActiveDocument = docActiveDocument;
            // Order matters: the properties are set and the document change raised before the
            // previous view is deactivated and the new one activated. Re-activating the same view
            // deactivates and activates it again, but the view-changed notification fires only for
            // a different instance.
            OnActiveDocumentChanged();

            if (previousDocumentView != null)
            {
                OnDocumentViewDeactivated(previousDocumentView);
            }
            if (activeDocumentView != null)
            {
                OnDocumentViewActivated(activeDocumentView);
            }

            if (!ReferenceEquals(activeDocumentView, previousDocumentView))
            {
                OnActiveDocumentViewChanged();
            }
        }

        private void tlStrpMnuItmSaveAs_Click(object sender, EventArgs e)
        {
            toolStripFile.Focus(); // перевод фокуса с грида настроек на тулбар
            // This checks the dock panel but saves ActiveDocument; dockPanel_ActiveDocumentChanged
            // keeps the two in step.
            if (dockPanel.ActiveDocument == null)
                return;
            if (_isLogging)
                Log.Info(Resources.MainForm_tlStrpMnuItmSaveAs_Click_Введена_команда_сохранения_конфигурации_как___);
            try
            {
                //работа с кнопками интерфейса
                InSaveUiUpdate(true);

                SaveDocumentAs(ActiveDocument);
            }
            catch (Exception ex)
            {
                LogErrorAndNotifyUser(Log, Resources.MainForm_tlStrpMnuItmSaveAs_Click_Ошибка_при_сохранении_конфигурации, ex);
            }
            finally
            {
                InSaveUiUpdate(false);
            }
        }

        private void tlStrpBtnOpen_ButtonClick(object sender, EventArgs e)
        {
            // Hosts other than Desktop drop the "*.czg;" pattern from the filter; the change
            // persists, and repeating it has no effect once the pattern is gone.
            if (!(this.HostApplicationType==HostApplicationType.Desktop))
                openFileDialog.Filter = openFileDialog.Filter.Replace("*.czg;", "");
            if(openFileDialog.ShowDialog() != DialogResult.OK) return;
            // Repaints the form after the dialog closes and before the open, which may take a
            // while.
            Update();
            // Such hosts also reject any file whose lowercased extension differs from
            // Features.ArhFileExtension, even if it was typed into the dialog.
            if ((HostApplicationType != HostApplicationType.Desktop) && Path.GetExtension(openFileDialog.FileName).ToLower() != Features.ArhFileExtension)
                return;
            ExecuteOpenDocumentCommand(openFileDialog.FileName);
        }

        private void окноБиблиотекиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            _libraryForm.Show(dockPanel);
        }

        private void MainForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            // The recent files list is saved and the exit logged before NLog is shut down, since
            // log entries made after the shutdown are not written.
            SaveRecentFilesList();

            Log.Info(Resources.MainForm_MainForm_FormClosed_);
            NLog.LogManager.Shutdown();
            isClosing = true;
        }

        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Settings are saved first, which also stores toolbar positions, even if closing is
            // cancelled below.
            Settings.Default.Save();

            e.Cancel = false;

            // Always closes the first remaining document, so the loop ends only because each
            // successful CloseDocument removes it from _openedDocuments.
            while (_openedDocuments.Count > 0)
            {
                ICzgDocument doc = _openedDocuments[0];

                // The first document that refuses to close cancels the form close; documents
                // closed before it stay closed.
                if (!CloseDocument(doc))
                {
                    e.Cancel = true;
                    return;
                }
            }
        }
    }
}
