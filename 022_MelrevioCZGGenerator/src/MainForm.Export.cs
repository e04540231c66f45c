/*
 * Menu, toolbar and timer handlers of the main window for saving, autosaving, report export, logic
 * import, drag-and-drop opening and connector debug display. Every report command follows one
 * path: it starts a generator's GenerateReportAsync, updates the progress display from
 * ProgressChanged, and in Completed ends the progress display and logs and shows any error. The
 * XML and IEC 61850 generators are kept in fields, so their handlers are attached only once.
 * Before a save, a pending grid edit is committed so that the written document holds it. The
 * autosave timer is stopped for each pass and restarted afterwards.
 */
using System;
using System.ComponentModel;
using System.Data;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Generator MainForm.
    /// </summary>
    public partial class MainForm : Form, ICzgDocumentHostApplication
    {
        /// <summary>
        /// Created on first use by its menu handler and then reused. Its event handlers are
        /// attached only when it is created, so repeated clicks do not stack duplicate progress or
        /// completion callbacks.
        /// </summary>
        private Melrevio.CzgServices.Reports_v6.CZGConfigSettingsXmlReportGenerator _czgConfigSettingsXmlReportGenerator;
        private Melrevio.CzgServices.Reports_v6.Protocol103DataXmlReportGenerator _protocol103DataXmlReportGenerator;
        private Melrevio.CzgServices.Reports_v6.Protocol104DataXmlReportGenerator _protocol104DataXmlReportGenerator;
        private Melrevio.CzgServices.Reports_v6.Iec61850SignalReportGenerator iec61850ReportGenerator;

        /// <summary>
        /// Asks for a target XML file, then generates the settings report asynchronously in the
        /// current UI language. The menu item stays disabled until Completed re-enables it, so a
        /// second run cannot start on the shared generator while one is still running.
        /// </summary>
        private void SettingsXmlReportFileToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var config = ActiveDocument.CzgConfig as CzgConfig2;
            // A config that is not a CzgConfig2 stops the command here, before any dialog is
            // shown.
            if (config == null)
                throw new ArgumentNullException("config");

            var fileName = String.Empty;

            using (var saveFileDialog = new SaveFileDialog
            {
                Filter = Melrevio.CZGLib.Features.StringXmlFilter,
                FileName = System.IO.Path.GetFileNameWithoutExtension(Properties.Resources.ReportSettingsNameXml)
            })
            {
                // If the dialog is cancelled, nothing is generated and the menu item keeps its
                // state.
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                fileName = saveFileDialog.FileName;
            }

            // The handlers are attached only inside this branch. If they were attached on every
            // click, each run would fire the completion handler once for every earlier click.
            if (_czgConfigSettingsXmlReportGenerator == null)
            {
                _czgConfigSettingsXmlReportGenerator = new CzgServices.Reports_v6.CZGConfigSettingsXmlReportGenerator();
                _czgConfigSettingsXmlReportGenerator.ProgressChanged += (_, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
                _czgConfigSettingsXmlReportGenerator.Completed += (_, ea) =>
                {
                    EndProcessProgressShowing();

                    if (ea.Error != null)
                    {
                        LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_actGenerateCzgConfigSettingsXmlReport, ea.Error);
                    }

                    SettingsReportToolStripMenuItem.Enabled = true;
                };
            }

            // The file name must be set before GenerateReportAsync, because the generator is
            // shared between runs and would otherwise keep the previous target.
            _czgConfigSettingsXmlReportGenerator.SetFileName(fileName);
            SettingsReportToolStripMenuItem.Enabled = false;

            BeginProcessProgressShowing();
            UpdateProcessProgressShowing(0, Properties.Resources.MainForm_actGenerateCzgConfigSettingsXlsReport_Execute_Генерация_отчёта_по_уставкам____);

            _czgConfigSettingsXmlReportGenerator.GenerateReportAsync(
                config, Melrevio.Common.ResourceHelper.GetParameter(Melrevio.Common.CommonParamType.Language).ToString());
        }

        private void ошибкиВКонфигурацииToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Shows the already-created verification result window inside the dock panel.
            _configVerificationResultForm.Show(dockPanel);
        }

        private void проверитьЦелостностьКонфигурацииToolStripMenuItem_Click(object sender, EventArgs e)
        {
            if (ActiveDocument == null)
                return;

            // Only success is reported here. When VerifyConfig returns false, this handler shows
            // nothing.
            if (VerifyConfig(ActiveDocument.CzgConfig))
            {
                MessageBox.Show(
                    Properties.Resources.MainForm_проверитьЦелостностьКонфигурацииToolStripMenuItem_Click_Проверка_прошла_успешно__ошибок_не_было_выявлено_,
                    Properties.Resources.MainForm_проверитьЦелостностьКонфигурацииToolStripMenuItem_Click_CZG_generator_Проверка_конфигурации_,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Asterisk);

                Log.Info(Properties.Resources.MainForm_проверитьЦелостностьКонфигурацииToolStripMenuItem_Click_Проверка_прошла_успешно__ошибок_не_выявлено_);
            }
        }

        #region Файл
        /// <summary>
        /// Commits any edit still open in the active view, saves the active document, and then puts
        /// the busy UI back into its idle state.
        /// </summary>
        private void actSaveCZGDocument_Execute(object sender, EventArgs e)
        {
            if (dockPanel.ActiveDocument == null) return;
            Log.Info(Properties.Resources.MainForm_actSaveCZGDocument_Execute_Введена_команда_сохранения_конфигурации);
            // Without this step, a value typed into a grid cell but not yet committed would be
            // left out of the saved configuration.
            ForceDeactivateControlInActiveDocument();
            SaveDocument(ActiveDocument);
            // Called with false even on this path, so the form is re-enabled and the progress bar
            // hidden however SaveDocument ended.
            InSaveUiUpdate(false);
        }

        /// <summary>
        /// Enables Save only when CheckProtectsVersions succeeds and there is something to save.
        /// That means the document is unnamed, the config has changed, or either logic scheme has
        /// changed. If the protects check fails, Save stays disabled even for a changed document.
        /// </summary>
        private void actSaveCZGDocument_Update(object sender, EventArgs e)
        {
            var act = (Crad.Windows.Forms.Actions.Action)sender;
            var cr = ActiveDocument;
            if (((cr?.CzgConfig as CzgConfig2)?.CheckProtectsVersions(out _) ?? false)
                && cr.Maybe(x =>
                    x.IsNoName
                    || x.CzgConfig.Maybe(c => c.IsChanged)
                    || x.LogicScheme.Maybe(l => l.SchemeChanged)
                    || x.LogicSchemeCP.Maybe(l => l.SchemeChanged)))
                act.Enabled = true;
            else
                act.Enabled = false;
        }

        /// <summary>
        /// UI при сохранении.
        /// </summary>
        /// <param name="saveLoading">True - сейчас сохраняем, false - сейчас завершится.</param>
        private void InSaveUiUpdate(bool saveLoading = true)
        {
            // With true, the whole form is disabled and shows a wait cursor, and the progress bar
            // starts at 10. With false, all of that is undone. Callers must pair the two calls, or
            // the window stays disabled.
            if (saveLoading)
            {
                UseWaitCursor = true;
                toolStripProgressBar.Value = 10;
                toolStripStatusLabel.Text = Properties.Resources.Saving;
                toolStripProgressBar.Visible = true;
                toolStripStatusLabel.Visible = true;
                Enabled = false;
            }
            else
            {
                UseWaitCursor = false;
                toolStripProgressBar.Value = 100;
                toolStripStatusLabel.Text = string.Empty;
                toolStripProgressBar.Visible = false;
                toolStripStatusLabel.Visible = false;
                Enabled = true;
            }
        }

        /// <summary>
        /// Деактивация окна ввода с его последующим завершением.
        /// </summary>
        private void ForceDeactivateControlInActiveDocument()
        {
            // Follows the nested ActiveControl chain down to the innermost focused control. For a
            // grid cell that is being edited, this is the editing control itself, not the grid.
            ContainerControl cc = dockPanel.ActiveDocument as ContainerControl;
            Control ctl = cc?.ActiveControl;
            while (ctl != null && ctl is ContainerControl && ((ContainerControl)ctl).ActiveControl != null)
            {
                ctl = ((ContainerControl)ctl).ActiveControl;
            }

            // An editing control is mapped back to its owning DataGridView, so EndEdit can commit
            // the cell value.
            DataGridView grid = ctl as DataGridView ?? (ctl is IDataGridViewEditingControl ? ((IDataGridViewEditingControl)ctl).EditingControlDataGridView : null);
            if (grid != null)
            {
                grid.EndEdit();
                ctl = grid;
                // Clearing CurrentCell leaves the grid with no cell in edit mode. Focus then moves
                // from the grid rather than from the editing control.
                grid.CurrentCell = null;
            }

            // Moving focus to the next control makes the focused control lose focus, which raises
            // its validation before the save reads the data.
            if (ctl != null)
                cc?.SelectNextControl(ctl, true, true, true, true);
        }
        #endregion

        #region Export
        /// <summary>
        /// Метод генерации отчёта.
        /// </summary>
        private void GenerateReportFunc(CzgServices.Reports_v6.ReportGenerator rptGen, ICzgConfig config)
        {
            // A new generator is passed in on each call, so these subscriptions are not shared
            // with earlier runs. The config is cast to CzgConfig2, and any other config type fails
            // with an InvalidCastException.
            rptGen.ProgressChanged += new ProgressChangedEventHandler((s, le) => UpdateProcessProgressShowing(le.ProgressPercentage, (string)le.UserState));
            rptGen.Completed += new AsyncCompletedEventHandler((s, le) =>
            {
                EndProcessProgressShowing();
                if (le.Error != null)
                {
                    LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_actGenerateProtocol103DataExcelReport_Execute_При_генерации_отчёта_в_Excel_произошла_ошибка_, le.Error);
                }
            });

            BeginProcessProgressShowing();
            rptGen.GenerateReportAsync(
                (CzgConfig2)config, Common.ResourceHelper.GetParameter(Common.CommonParamType.Language).ToString());
        }

        /// <summary>
        /// Enabled only for config types at or above v06_Cf_Target_FreqIndependent. The lifted
        /// comparison makes a null config yield false, so the action is disabled when the active
        /// document has no config.
        /// </summary>
        private void actGenerateProtocol103DataExcelReport_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            var cr = ActiveDocument;
            action.Enabled = cr != null && cr.CzgConfig?.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent;
        }

        private void actGenerateProtocol103DataExcelReport_Execute(object sender, EventArgs e)
        {
            if (ActiveDocument?.CzgConfig == null) return;
            GenerateReportFunc(new CzgServices.Reports_v6.Protocol103DataExcelReportGenerator(), ActiveDocument.CzgConfig);
            // The starting caption is set after GenerateReportFunc has already started the
            // asynchronous run.
            UpdateProcessProgressShowing(0, Properties.Resources.MainForm_actGenerateProtocol103DataExcelReport_Execute_Генерация_данных_по_протоколу_103____);
        }

        /// <summary>
        /// Follows the same steps as the settings XML report: ask for a file, cache the generator
        /// on first use, disable a menu item, then generate. The item that is disabled here and
        /// re-enabled in Completed is mnuItmOPCDataReportToolStripMenuItem.
        /// </summary>
        private void mnuItmMek60870_5_103XmlReport_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var config = ActiveDocument.CzgConfig as CzgConfig2;
            if (config == null)
                throw new ArgumentNullException("config");

            var fileName = string.Empty;

            using (var saveFileDialog = new SaveFileDialog
            {
                Filter = Melrevio.CZGLib.Features.StringXmlFilter,
                FileName = Path.GetFileNameWithoutExtension(CzgServices.Properties.Resources.ReportFileName_ProtocolData103),
            })
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                fileName = saveFileDialog.FileName;
            }

            if (_protocol103DataXmlReportGenerator == null)
            {
                _protocol103DataXmlReportGenerator = new CzgServices.Reports_v6.Protocol103DataXmlReportGenerator();
                _protocol103DataXmlReportGenerator.ProgressChanged += (i, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
                _protocol103DataXmlReportGenerator.Completed += (i, ea) =>
                {
                    EndProcessProgressShowing();
                    if (ea.Error != null)
                    {
                        LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_mnuItmOPCDataReport_v6_Click_При_генерации_отчёта_произошла_ошибка, ea.Error);
                    }
                    mnuItmOPCDataReportToolStripMenuItem.Enabled = true;
                };
            }

            // The shared generator writes to whatever name was set last, so this must come before
            // GenerateReportAsync.
            _protocol103DataXmlReportGenerator.SetFileName(fileName);
            mnuItmOPCDataReportToolStripMenuItem.Enabled = false;

            BeginProcessProgressShowing();
            UpdateProcessProgressShowing(0, Properties.Resources.MainForm_actGenerateProtocol103DataExcelReport_Execute_Генерация_данных_по_протоколу_103____);

            _protocol103DataXmlReportGenerator.GenerateReportAsync(
                config, Melrevio.Common.ResourceHelper.GetParameter(Melrevio.Common.CommonParamType.Language).ToString());
        }

        /// <summary>
        /// Repeats the config-type threshold of the Protocol 103 Excel action. If the document is
        /// missing or older than v06_Cf_Target_FreqIndependent, the command does nothing. A fresh
        /// generator is created on every click.
        /// </summary>
        private void mnuItem104_Click(object sender, EventArgs e)
        {
            if (ActiveDocument == null || ActiveDocument.CzgConfig.ConfigType < CzgConfigType.v06_Cf_Target_FreqIndependent) return;
            GenerateReportFunc(new CzgServices.Reports_v6.Protocol104DataReport.Protocol104ReportGenerator(), ActiveDocument.CzgConfig);
            UpdateProcessProgressShowing(0, Properties.Resources.MainForm_данныеПоПротоколу104ToolStripMenuItem_Click_Генерация_данных_по_протоколу_104____);
        }

        /// <summary>
        /// This is the Protocol 104 form of the 103 XML handler. It disables and re-enables the
        /// same mnuItmOPCDataReportToolStripMenuItem, so while one of the two reports runs, that
        /// item is unavailable to both.
        /// </summary>
        private void mnuItmMek60870_5_104XmlReport_ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var config = ActiveDocument.CzgConfig as CzgConfig2;
            if (config == null)
                throw new ArgumentNullException("config");
            var fileName = string.Empty;

            using (var saveFileDialog = new SaveFileDialog
            {
                Filter = Melrevio.CZGLib.Features.StringXmlFilter,
                FileName = Path.GetFileNameWithoutExtension(CzgServices.Properties.Resources.ReportFileName_ProtocolData104),
            })
            {
                if (saveFileDialog.ShowDialog() != DialogResult.OK)
                    return;

                fileName = saveFileDialog.FileName;
            }

            if (_protocol104DataXmlReportGenerator == null)
            {
                _protocol104DataXmlReportGenerator = new CzgServices.Reports_v6.Protocol104DataXmlReportGenerator();
                _protocol104DataXmlReportGenerator.ProgressChanged += (i, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
                _protocol104DataXmlReportGenerator.Completed += (i, ea) =>
                {
                    EndProcessProgressShowing();
                    if (ea.Error != null)
                    {
                        LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_mnuItmOPCDataReport_v6_Click_При_генерации_отчёта_произошла_ошибка, ea.Error);
                    }
                    mnuItmOPCDataReportToolStripMenuItem.Enabled = true;
                };
            }

            // The file chosen in this call replaces any name left on the cached generator from an
            // earlier run.
            _protocol104DataXmlReportGenerator.SetFileName(fileName);
            mnuItmOPCDataReportToolStripMenuItem.Enabled = false;

            BeginProcessProgressShowing();
            UpdateProcessProgressShowing(0, Properties.Resources.MainForm_данныеПоПротоколу104ToolStripMenuItem_Click_Генерация_данных_по_протоколу_104____);

            _protocol104DataXmlReportGenerator.GenerateReportAsync(
                config, Melrevio.Common.ResourceHelper.GetParameter(Melrevio.Common.CommonParamType.Language).ToString());
        }

        private void toolStripMenuItemSpecSymbolTable_Click(object sender, EventArgs e)
        {
            CZGForms.Views.SpecSymbolTable.Display(this);
        }
        #endregion
        #region CZG

        /// <summary>
        /// Errors from NewDocument are logged and shown to the user here, so they do not escape the
        /// menu event handler.
        /// </summary>
        private void actionNewProject_Execute(object sender, EventArgs e)
        {
            Log.Info(Properties.Resources.MainForm_actionNewProject_Execute_Введена_команда_создания_новой_конфигурации);

            try
            {
                NewDocument();
            }
            catch (Exception ex)
            {
                LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_actionNewProject_Execute_Ошибка_при_создании_конфигурации, ex);
            }
        }

        #endregion

        #region Диагностика
        private void actSendBug_Execute(object sender, EventArgs e)
        {
            // When the active document is not a CzgDocument2, the window receives an empty file
            // name instead of a config path.
            var cdoc = ActiveDocument as CzgDocument2;
            new CZGWpfPresentation.Views.SendBugWindow(cdoc != null ? cdoc.CzgConfig.FileName : String.Empty).ShowDialog();
        }
        #endregion
        #region Автосохранение

        /// <summary>
        /// Stops the timer for the whole pass, so a long save cannot overlap the next tick. The
        /// finally block restarts it even if a save throws.
        /// </summary>
        private void timer1_Tick(object sender, EventArgs e)
        {
            AutoSaveTimer.Stop();
            try
            {
                foreach (var openedDocument in _openedDocuments)
                {
                    // If a document has never been written to disk, its view is made active and
                    // the normal Save command is run for it first. Autosave can only overwrite a
                    // file that already exists.
                    if (!File.Exists(openedDocument.FileName))
                    {
                        //смотрим а есть ли конфиг
                        ActiveDocument = dockPanel.Documents.OfType<ICzgDocumentView>().Select(view => view.CzgDocument.As<ICzgDocument>()).FirstOrDefault(doc => doc != null && doc.CzgConfig.Equals(openedDocument.CzgConfig));
                        actSaveCZGDocument_Execute(new object(), new EventArgs());
                    }

                    // This is checked again because the save above may not have produced a file,
                    // for example when the user did not finish it. Such a document is skipped with
                    // an error message, and the loop goes on to the others.
                    if (!File.Exists(openedDocument.FileName))
                    {
                        MessageBox.Show(Properties.Resources.MainForm_timer1_Tick_AutosaveCnfigurationFailed, Application.ProductName, MessageBoxButtons.OK, MessageBoxIcon.Error);
                        continue;
                    }

                    // The form stays disabled only while the autosave writes. The finally block
                    // re-enables it even if AutoSaveAs throws.
                    InSaveUiUpdate(true);
                    try
                    {
                        openedDocument.AutoSaveAs(openedDocument.FileName, toolStripProgressBar);
                    }
                    finally
                    {
                        InSaveUiUpdate(false);
                    }
                    LogInfoFormat(Properties.Resources.MainForm_timer1_Tick_Автосохранение_конфигурации_выполнено_, Path.GetFileName(openedDocument.FileName));
                }
            }
            finally
            {
                AutoSaveTimer.Start();
            }
        }

        /// <summary>
        /// This is the off choice. It stops the timer, leaves only this item checked, and stores 0
        /// as the persisted autosave time.
        /// </summary>
        private void toolStripMenuItem10_Click(object sender, EventArgs e)
        {
            AutoSaveTimer.Stop();
            foreach (ToolStripMenuItem tag in toolStripSplitButton1.DropDownItems)
            {
                tag.Checked = false;
            }
            toolStripMenuItem10.Checked = true;
            Properties.Settings.Default.AutoSaveTime = 0;
            Properties.Settings.Default.Save();
        }

        /// <summary>
        /// Only the clicked item stays checked. The item's Tag is parsed as an integer interval.
        /// For example, a Tag of "300000" gives Interval 300000, which is started and saved to
        /// settings. A non-numeric Tag falls back to _defaultAutoSaveTime. A null Tag changes only
        /// the check marks and leaves the timer as it was.
        /// </summary>
        private void toolStripMenuTime_Click(object sender, EventArgs e)
        {
            foreach (ToolStripMenuItem toolStripItem in toolStripSplitButton1.DropDownItems)
            {
                toolStripItem.Checked = false;
            }

            var toolStripMenuItem = sender as ToolStripMenuItem;
            toolStripMenuItem.Checked = true;

            if (toolStripMenuItem.Tag != null)
            {
                int tag;
                if (int.TryParse(toolStripMenuItem.Tag.ToString(), out tag))
                {
                    AutoSaveTimer.Interval = tag;
                    AutoSaveTimer.Start();
                    Properties.Settings.Default.AutoSaveTime = AutoSaveTimer.Interval;
                    Properties.Settings.Default.Save();
                }
                else
                {
                    AutoSaveTimer.Interval = _defaultAutoSaveTime;
                    AutoSaveTimer.Start();
                    Properties.Settings.Default.AutoSaveTime = AutoSaveTimer.Interval;
                    Properties.Settings.Default.Save();
                }
            }
        }

        /// <summary>
        /// Clicking the button part opens the same drop-down as the arrow, so the interval list is
        /// reached either way.
        /// </summary>
        private void toolStripSplitButton1_ButtonClick(object sender, EventArgs e)
        {
            var toolStripSplitButton = (ToolStripSplitButton)sender;
            toolStripSplitButton.ShowDropDown();
        }
        #endregion

        #region Обработчики событий команд главного меню

        /// <summary>
        /// Runs only for a CzgDocument2, and only when the import form is confirmed. Each line of
        /// the import log is written to OutputForm.
        /// </summary>
        private void actImportLogic_Execute(object sender, EventArgs e)
        {
            if (ActiveDocument is CzgDocument2 doc)
                using (var form = new CZGForms.Utils.ImportLogicForm())
                    if (form.Execute())
                    {
                        (doc as CzgDocumentBase).SuspendCzgEventsObserving();
                        // Document event observing is switched off for the import and switched
                        // back on in finally. An import that throws therefore does not leave
                        // observing off.
                        try
                        {
                            LogInfoFormat(Properties.Resources.MainForm_actImportDataFromShkafInputTable_Execute_Выполняется_импорт_данных_из_таблицы_входов_шкафа__Файл___0__, form.FileName);
                            CZGForms.Utils.CZGLogicImporter.ImportLogic(form.FileName, doc, s => OutputForm.WriteLine(s));
                        }
                        finally
                        {
                            (doc as CzgDocumentBase).ResumeCzgEventsObserving();
                        }
                    }
        }

        /// <summary>
        /// Available only when a document is open and the host application type is CZPS.
        /// </summary>
        private void actImportLogic_Update(object sender, EventArgs e)
        {
            ((Crad.Windows.Forms.Actions.Action)sender).Enabled = ActiveDocument != null && HostApplicationType == Common.HostApplicationType.CZPS;
        }

        /// <summary>
        /// Opens the localization dialog modally and centered on this form, for the active
        /// CzgConfig2, its logic scheme and the view's license. It does nothing for other config
        /// types.
        /// </summary>
        private void toolStripButton1_Click(object sender, EventArgs e)
        {
            if (!(ActiveDocument?.CzgConfig is CzgConfig2 config)) return;
            var scheme = ActiveDocument.LogicScheme;
            using (var nameTab = new LocalizationForm(config, scheme, ActiveDocumentView.License))
            {
                nameTab.StartPosition = FormStartPosition.CenterParent;
                nameTab.ShowDialog(this);
            }
        }

        #endregion
        #region Файл
        private void MainForm_DragEnter(object sender, DragEventArgs e)
        {
            // Offers a copy effect only for file drops, so other dragged data is refused.
            e.Effect = e.Data.GetDataPresent(DataFormats.FileDrop) ? DragDropEffects.Copy : DragDropEffects.None;
        }

        /// <summary>
        /// Opens each dropped file that is a configuration and exists on disk.
        /// </summary>
        private void MainForm_DragDrop(object sender, DragEventArgs e)
        {
            if (!e.Data.GetDataPresent(DataFormats.FileDrop)) return;
            var data = ((string[])e.Data.GetData(DataFormats.FileDrop));

            // When the host is not CZPS, only files with the archive extension are kept. The
            // comparison uses the lower-cased extension, so ".ARH" and ".arh" are treated alike if
            // the constant is ".arh".
            if (HostApplicationType != Common.HostApplicationType.CZPS)
                data = data.Where(x => Path.GetExtension(x).ToLower() == Melrevio.CZGLib.Features.ArhFileExtension).ToArray();

            data.Where(Utils.FileIsConfig).Where(File.Exists).Each(ExecuteOpenDocumentCommand);
        }

        /// <summary>
        /// Refreshes the File menu items each time the menu is clicked. Save As follows the
        /// protects version check. Save keeps its current state but is switched off when there is
        /// no document. Close needs at least one open document.
        /// </summary>
        private void toolStripMenuItemFile_Click(object sender, EventArgs e)
        {
            tlStrpMnuItmSaveAs.Enabled = ((ActiveDocument?.CzgConfig as CzgConfig2)?.CheckProtectsVersions(out _) ?? false);
            // The previous Enabled value is kept in the result, so this line can switch Save off
            // but never switch it on.
            tlStrpMnuItmSaveConfig.Enabled = tlStrpMnuItmSaveConfig.Enabled && ActiveDocument != null;
            tlStrpMnuItmCloseCurrentDocument.Enabled = _openedDocuments.Count > 0;
        }

        private void tlStrpMnuItmCloseCurrentDocument_Click(object sender, EventArgs e)
        {
            Log.Info(Properties.Resources.MainForm_toolStripMenuItem1_Click_1_Введена_команда_закрытия_текущей_конфигурации);
            CloseCurrentDocument();
        }

        /// <summary>
        /// Reads signals from a chosen ICD file and builds the IEC 61850 report from the parser,
        /// not from the config itself. The config only supplies the name, as DeliveryName plus a
        /// space plus Name. For example, "D" and "N" give "D N".
        /// </summary>
        private void данныеПоПротоколу6185081ToolStripMenuItem_Click(object sender, EventArgs e)
        {
            var ofd = new OpenFileDialog { Filter = Properties.Resources.MainForm_icdfiles };
            if (ofd.ShowDialog() != DialogResult.OK) return;
            var icdp = new CZGLib.Export.IcdParser();
            var config = ActiveDocument.CzgConfig as CzgConfig2;
            if (config?.Client != null)
            {
                icdp.ConfigName = config.Client.DeliveryName + " " + config.Client.Name;
            }

            icdp.ParseSignals(ofd.FileName);

            // The generator is cached like the XML generators, but no menu item is disabled. A
            // second click can therefore start another run on the same instance.
            if (iec61850ReportGenerator == null)
            {
                iec61850ReportGenerator = new CzgServices.Reports_v6.Iec61850SignalReportGenerator();
                iec61850ReportGenerator.ProgressChanged += (i, ea) => UpdateProcessProgressShowing(ea.ProgressPercentage, (string)ea.UserState);
                iec61850ReportGenerator.Completed += (i, ea) =>
                {
                    EndProcessProgressShowing();
                    if (ea.Error != null)
                    {
                        LogErrorAndNotifyUser(Log, Properties.Resources.MainForm_mnuItmOPCDataReport_v6_Click_При_генерации_отчёта_произошла_ошибка, ea.Error);
                    }
                };
            }

            BeginProcessProgressShowing();
            iec61850ReportGenerator.GenerateReportAsync(icdp);
        }

        /// <summary>
        /// Keeps the drop-down open after an item is clicked, so several checkable items can be
        /// toggled in one visit.
        /// </summary>
        private void DropDown_Closing(object sender, ToolStripDropDownClosingEventArgs e)
        {
            if (e.CloseReason == ToolStripDropDownCloseReason.ItemClicked)
            {
                e.Cancel = true;
            }
        }

        /// <summary>
        /// Each time the menu opens, its check marks are synchronised with the static connector
        /// debug flags. The flags may have been changed elsewhere since the menu last opened.
        /// </summary>
        private void connectorsInfoToolStripMenuItem_DropDownOpening(object sender, EventArgs e)
        {
            showAdressToolStripMenuItem.Checked = LogicEditor.DebugInfo.ConnectorDebugInfo.ShowAdress;
            showMaskToolStripMenuItem.Checked = LogicEditor.DebugInfo.ConnectorDebugInfo.ShowMask;
            showBufferTypeToolStripMenuItem.Checked = LogicEditor.DebugInfo.ConnectorDebugInfo.ShowBuffer;
        }

        /// <summary>
        /// Copies the item's Checked state, as it stands when Click is raised, into the static
        /// ShowAdress flag.
        /// </summary>
        private void showAdressToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogicEditor.DebugInfo.ConnectorDebugInfo.ShowAdress = showAdressToolStripMenuItem.Checked;
        }

        private void showMaskToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogicEditor.DebugInfo.ConnectorDebugInfo.ShowMask = showMaskToolStripMenuItem.Checked;
        }

        private void showBufferTypeToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogicEditor.DebugInfo.ConnectorDebugInfo.ShowBuffer = showBufferTypeToolStripMenuItem.Checked;
        }
        #endregion
    }
}
