/*
 * Handlers on the main form for importing a cabinet input table, opening tool windows and
 * configuration editors, generating test protocols, undo and redo, and text or Excel settings
 * reports for the active document. The form works with two document kinds: CzgDocument holds a
 * CZGConfig and CzgDocument2 holds a CzgConfig2, so most handlers either branch on the document
 * type or cast to one of them. Each *_Update handler enables its action from the state of
 * ActiveDocument, and the matching *_Execute handler relies on that check. Long operations are
 * wrapped in BeginProcessProgressShowing and EndProcessProgressShowing. The report generators
 * disable SettingsReportToolStripMenuItem while they run and enable it again when they finish.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGGenerator.Properties;
using Melrevio.CzgServices;
using Melrevio.CzgServices.CZGImport;
using Melrevio.CzgServices.Protocols;
using Melrevio.CzgServices.Reports;
using Melrevio.CzgServices.Reports_v6;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2;
using LogicEditor;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGGenerator
{
    /// <summary>
    /// Представляет класс для панели с окном вывода и деревом элементов цгз-конфигурации
    /// </summary>
    public partial class MainForm
    {
        /// <summary>
        /// Imports a cabinet input table into the active document, with one path per document kind.
        /// A CzgDocument gets an asynchronous import that this method polls until it finishes, then
        /// a logic repair and relabelling of the matrix inputs. A CzgDocument2 gets a synchronous
        /// import with a status window, and its parser and builder messages are then written to the
        /// output window.
        /// </summary>
        [SuppressMessage("ReSharper", "ExceptionNotDocumented")]
        [SuppressMessage("ReSharper", "UnusedParameter.Local")]
        private void actImportDataFromShkafInputTable_Execute(object sender, EventArgs e)
        {
            // The as cast yields null for any other document type or for no document, so control
            // falls through to the CzgDocument2 check.
            var czgDocument = ActiveDocument as CzgDocument;
            if (czgDocument != null)
            {
                using (var frm = new ImportShkafInputTableOptionsForm())
                {
                    // When the user cancels the options dialog, nothing is imported.
                    if (frm.Execute())
                    {
                        // Event observing is paused while the configuration is rewritten, and the
                        // finally block turns it back on even if the import throws.
                        czgDocument.SuspendCzgEventsObserving();
                        try
                        {
                            LogInfoFormat(Resources.MainForm_actImportDataFromShkafInputTable_Execute_Выполняется_импорт_данных_из_таблицы_входов_шкафа__Файл___0__ , frm.FileName);
                            // The import runs asynchronously, but this handler stays on the UI
                            // thread. It checks IsCompleted every 500 ms and pumps window messages
                            // with DoEvents between checks, so the method returns only after the
                            // import has finished.
                            var ar = _cabinetInputsTableImportService.ExecuteAsync(frm, (CZGConfig)ActiveDocument.CzgConfig);
                            while (!ar.IsCompleted)
                            {
                                System.Windows.Forms.Application.DoEvents();
                                Thread.Sleep(500);         
                            }
                            // The import reports failure through the exception stored in its async
                            // state instead of throwing it, so a null Exception means success.
                            var asyncState = (ShkafInputsTableImportAsyncState)ar.AsyncState;
                            if (asyncState.Exception == null)
                            {
                                var logicView = czgDocument.LogicViewFP;
                                // The false argument is the afterLoading flag that the
                                // CzgDocument2 branch names explicitly.
                                logicView.RestoreCzgLogicIntegrity(false);
                                var matrixInputs = logicView.GetMatrixInputs();
                                // Each of the first ImosCount matrix inputs is labelled with the
                                // FSAddress of the matching matrix entry. For example, an
                                // ImosCount of 3 labels inputs 0, 1 and 2. The Inputs list must
                                // therefore hold at least ImosCount entries.
                                var imosCount = czgDocument.CzgConfig.Matrix.ImosCount;
                                if (matrixInputs != null)
                                {
                                    foreach (var i in Enumerable.Range(0, imosCount))
                                    {
                                        matrixInputs.Inputs[i].Label = czgDocument.CzgConfig.Matrix[i].FSAddress;
                                    }
                                    // Linking uses the labels set just above, so it has to run
                                    // after the loop.
                                    logicView.LogicScheme.LinkConnectorsOfElementByLabels(matrixInputs);
                                }
                            }
                            else
                            {
                                // Logs the failure and notifies the user. The message is the
                                // resource text followed by the exception's own message.
                                LogErrorAndNotifyUser(Log, string.Format(System.Globalization.CultureInfo.CurrentCulture,
                                Resources.MainForm_actImportDataFromShkafInputTable_Execute_При_импорте_данных_из_таблицы_входов_шкафа_произошла_ошибка__ + asyncState.Exception.Message, asyncState.Exception));
                            }
                        }
                        finally
                        {
                            // Runs whether the import succeeded or failed.
                            czgDocument.ResumeCzgEventsObserving();
                        }
                    }
                }
            }
            else if (ActiveDocument is CzgDocument2 czgDocument2)
            {
                // The CzgDocument2 path has its own options form and returns at once when the user
                // cancels it.
                using (var frm = new ImportOptionsForm2())
                {
                    if (!frm.Execute())
                        return;

                    czgDocument2.SuspendCzgEventsObserving();
                    // Declared outside the try so that the result of the import is still available
                    // after the finally block, where it is reported.
                    Exception exception;
                    try
                    {
                        LogInfoFormat(Resources.MainForm_actImportDataFromShkafInputTable_Execute_Выполняется_импорт_данных_из_таблицы_входов_шкафа__Файл___0__, frm.FileName); 
                        
                        // The status window is shown as a modal dialog on a separate thread, so
                        // the import can run on the UI thread while the window stays up. The new
                        // thread copies the current UI culture so that localized texts match the
                        // rest of the application.
                        var statForm = new ARMLib.StatusFormManager.StatusFormManager(null);
                        new Thread(() =>
                        {
                            statForm.CreateShowDialogForm(300, CzgServices.Properties.Resources.MainForm_actImportDataFSFileParsing);
                        })
                        { CurrentUICulture = Thread.CurrentThread.CurrentUICulture }.Start();             
                        // Removing the handler before adding it keeps this status window's
                        // ChangeStatus from being subscribed twice. The service passes its
                        // progress texts to the window through this handler.
                        _cabinetInputsTableImportService.StatusHandler -= statForm.ChangeStatus;
                        _cabinetInputsTableImportService.StatusHandler += statForm.ChangeStatus;
                        // This call blocks until the import is done. It returns the failure as an
                        // exception object, and null means success.
                        exception = _cabinetInputsTableImportService.ExecuteNotAsync(frm, (CzgConfig2)ActiveDocument.CzgConfig);
                        if (exception == null)
                        {
                            // The logic scheme is repaired only after a successful import, and the
                            // status text is switched to describe that step.
                            statForm.ChangeStatus(Resources.MainForm_actImportDataConfigurationSynchronizationLogic);
                            var logicView = czgDocument2.LogicViewFP;
                            logicView.RestoreCzgLogicIntegrity(afterLoading: false);
                        }

                        // Closes the status window and refreshes the document view on both success
                        // and failure.
                        statForm.CloseForm();
                        czgDocument2.UpdateView();
                    }
                    finally
                    {
                        czgDocument2.ResumeCzgEventsObserving();
                    }

                    // Parser messages are printed even when the import failed. They are placed
                    // between a header line and a closing line in the output window.
                    if (_cabinetInputsTableImportService.ParserMessages.Any())
                    {
                        OutputForm.WriteLine(Resources.MainForm_actImportDataFromShkafInputTable_Execute_Парсер_файла_функциональной_схемы);
                        foreach (var message in _cabinetInputsTableImportService.ParserMessages)
                        {
                            OutputForm.WriteLine(message.Text);
                        }
                        OutputForm.WriteLine(Resources.MainForm_actImportDataFromShkafInputTable_Execute);
                    }

                    // Messages from building the configuration are printed in the same framed way
                    // as the parser messages.
                    if (_cabinetInputsTableImportService.CzgConfigBuilderMessages.Any())
                    {
                        OutputForm.WriteLine(Resources.MainForm_actImportDataFromShkafInputTable_Execute_Построение_конфигурации_из_функциональной_схемы);
                        foreach (var message in _cabinetInputsTableImportService.CzgConfigBuilderMessages)
                        {
                            OutputForm.WriteLine(message.Text);
                        }
                        OutputForm.WriteLine(Resources.MainForm_actImportDataFromShkafInputTable_Execute);
                    }

                    if (exception == null)
                    {
                        // A successful run can still contain error-level messages. Union merges
                        // both lists without duplicates. If any message has the Error level, the
                        // user is notified and the output window is opened; otherwise success is
                        // only logged.
                        var allMessages = _cabinetInputsTableImportService.ParserMessages.Union(_cabinetInputsTableImportService.CzgConfigBuilderMessages);
                        var hasErrorMessages = allMessages.Any(item => item.Level == WorkerMessageLevel.Error);
                        if (hasErrorMessages)
                        {
                            LogErrorAndNotifyUser(Log, Resources.MainForm_actImportDataFromShkafInputTable_Execute_Импорт_данных_из_функциональной_схемы_выполнен_с_ошибками__Смотрите_подробности_);
                            OutputForm.Show();
                        }
                        else
                        {
                            LogInfoFormat(CzgServices.Properties.Resources.MainForm_actImportDataFromShkafInputTable_Execute_Импорт_данных_из_функциональной_схемы_выполнен_успешно_);
                        }
                    }
                    else
                    {
                        // Reports the exception returned by the import.
                        LogErrorAndNotifyUser(Log, string.Format(System.Globalization.CultureInfo.CurrentCulture,
                        Resources.MainForm_actImportDataFromShkafInputTable_Execute_При_импорте_данных_из_таблицы_входов_шкафа_произошла_ошибка__ + exception.Message, exception));
                    }
                }
            }
        }

        /// <summary>
        /// The action is enabled for any open document. The execute handler does nothing for a
        /// document that is neither kind.
        /// </summary>
        private void actImportDataFromShkafInputTable_Update(object sender, EventArgs e)
        {
            ((Crad.Windows.Forms.Actions.Action)sender).Enabled = ActiveDocument != null;
        }

        /// <summary>
        /// Обработка события выбора пункта меню "Окно вывода"
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Информация о событии</param>
        private void окноВыводаToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Brings the output window forward.
            _outputForm.Show();
        }

        /// <summary>
        /// Обработка события выбора пункта меню "Библиотека логики"
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Информация о событии</param>
        private void библиотекаЛогикиToolStripMenuItem_Click(object sender, EventArgs e)
        {
            LogicLibraryForm.Show();
        }

        /// <summary>
        /// Вызывает редактор битов диагностики
        /// </summary>
        private void actExecuteCzgConfigDiagnosticBitsEditor_Update(object sender, EventArgs e)
        {
            // Enabled only for a CzgDocument, which lets the execute handler cast ActiveDocument
            // directly.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = ActiveDocument is CzgDocument;
        }

        /// <summary>
        /// Вызывает редактор битов диагностики
        /// </summary>
        private void actExecuteCzgConfigDiagnosticBitsEditor_Execute(object sender, EventArgs e)
        {
            ((CzgDocument)ActiveDocument).ExecuteCzgConfigDiagnosticBitsEditor();
        }

        /// <summary>
        /// Открывает редактор вызовов программ поиска неисправностей ТЗ
        /// </summary>
        private void actExecuteCzgConfigCallIzmEditor_Update(object sender, EventArgs e)
        {
            // Same enabling rule as the diagnostic bits editor, because the execute handler also
            // casts to CzgDocument.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = ActiveDocument is CzgDocument;
        }

        /// <summary>
        /// Открывает редактор вызовов программ поиска неисправностей ТЗ
        /// </summary>
        private void actExecuteCzgConfigCallIzmEditor_Execute(object sender, EventArgs e)
        {
            ((CzgDocument)ActiveDocument).ExecuteCzgConfigCallIzmEditor();
        }

        /// <summary>
        /// Открывает редактор справочника токов и напряжений
        /// </summary>
        private void actExecuteCzgConfigImosListEditor_Update(object sender, EventArgs e)
        {
            // Same CzgDocument-only rule, which protects the cast in
            // actExecuteCzgConfigImosListEditor_Execute.
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = ActiveDocument is CzgDocument;
        }

        /// <summary>
        /// Обработка события выбора пункта меню "О программе"
        /// </summary>
        /// <param name="sender">Отправитель события</param>
        /// <param name="e">Информация о событии</param>
        private void оПрограммеToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Создаем диалог "О программе"
            using (AboutBox abox = new AboutBox())
            {
                // The dialog uses the form's logger, and InitLicense is called again once the
                // dialog has been closed.
                abox.Log = this.Log;
                // Показываем диалог "О программе"
                abox.ShowDialog();
                InitLicense(true, true);
            }
        }

        /// <summary>
        /// Открывает редактор справочника токов и напряжений
        /// </summary>
        private void actExecuteCzgConfigImosListEditor_Execute(object sender, EventArgs e)
        {
            ((CzgDocument)ActiveDocument).ExecuteCzgConfigImosListEditor();
        }

        /// <summary>
        /// Forwards the generator's percentage to the shared progress display.
        /// </summary>
        private void testProtecolGenerator_ProgressChanged(object sender, ProgressChangedEventArgs e)
        {
            UpdateProcessProgressShowing(e.ProgressPercentage);
        }

        private void actGenerateTestProtocols_Execute(object sender, EventArgs e)
        {
            if (ActiveDocument == null || ActiveDocument.CzgConfig.CzgVersion < "4.0.3.0")
                throw new InvalidOperationException();

            var dirForReport = default(string);

            // The folder browser opens in the directory of the configuration file. Cancelling
            // leaves dirForReport null, and the method then returns.
            using (var dialog = new FolderBrowserDialog())
            {
                dialog.Description = Resources.MainForm_actGenerateTestProtocols_Execute_Укажите_каталог_сохранения_протоколов_;
                dialog.SelectedPath = System.IO.Path.GetDirectoryName(ActiveDocument.CzgConfig.FileName);
                if (dialog.ShowDialog() == DialogResult.OK)
                {
                    dirForReport = dialog.SelectedPath;
                }
            }

            if (string.IsNullOrEmpty(dirForReport))
                return;

            var generator = new CabinetTestProtocolsGenerator();
            // If the chosen folder already holds protection test protocol files, the user must
            // answer Yes before generation continues. Any other answer stops the method.
            if (generator.DirectoryContainsProtectsTestProtocolFiles(dirForReport, (CZGConfig)ActiveDocument.CzgConfig))
            {
                var caption = Resources.MainForm_actGenerateTestProtocols_Execute_Генерация_протоклов_проверки;
                var message = Resources.MainForm_actGenerateTestProtocols_Execute_Выбранный_каталог_ + dirForReport +
                              Resources.MainForm_actGenerateTestProtocols_Execute_ +
                              Resources.MainForm_actGenerateTestProtocols_Execute_Продолжить_генерацию_протоклов__;
                var dialogResult = MessageBox.Show(message, caption, MessageBoxButtons.YesNo, MessageBoxIcon.Warning);
                if (dialogResult != DialogResult.Yes)
                    return;
            }

            // The progress display is opened before the run and closed in the finally block, even
            // when an unexpected exception leaves the method.
            BeginProcessProgressShowing();
            UpdateProcessProgressShowing(0, Resources.MainForm_actGenerateTestProtocols_Execute_Генерация_файла_протоколов_проверки____);
            try
            {
                // The progress handler is attached only for the duration of this run.
                generator.ProgressChanged += testProtecolGenerator_ProgressChanged;
                try
                {
                    generator.Run((CZGConfig)ActiveDocument.CzgConfig, dirForReport);
                }
                catch (CzgServiceException exception)
                {
                    // Only CzgServiceException is caught and shown to the user. Other exceptions
                    // pass through the outer finally.
                    LogErrorAndNotifyUser(Log, Resources.MainForm_actGenerateTestProtocols_Execute_ + exception.Message);
                }
                generator.ProgressChanged -= testProtecolGenerator_ProgressChanged;
            }
            finally
            {
                EndProcessProgressShowing();
            }
        }


        #region UndoRedo

        /// <summary>
        /// Rebuilds the undo drop-down from the command manager each time it opens. The item at
        /// list position index gets Tag index + 1, which is the number of steps passed to Undo. For
        /// example, clicking the third item (index 2) calls Undo(3).
        /// </summary>
        private void toolStripSplitBtnUndo_DropDownOpening(object sender, EventArgs e)
        {
            var toolStripSplitBtn = (ToolStripSplitButton)sender;
            toolStripSplitBtn.DropDownItems.Clear();
            var undoCommandsList = ActiveDocument.CzgCommandManager.GetUndoCommands();
            for (var index = 0; index < undoCommandsList.Count; index++)
            {
                var undoCommand = undoCommandsList[index];
                var undoCommandName = toolStripSplitBtn.DropDownItems.Add(undoCommand.Name);
                undoCommandName.Tag = index + 1; // Минимально допустимое значение для отмены - 1
                // The active document's editing control is deactivated before undoing.
                undoCommandName.Click += (lSender, __) =>
                {
                    var menuItem = (ToolStripItem)lSender;
                    var level = (int)menuItem.Tag;
                    ForceDeactivateControlInActiveDocument();
                    ActiveDocument.CzgCommandManager.Undo(level);
                };
                // On hover, every item whose Tag is less than or equal to the hovered item's index
                // is given highlight colours, and all other items get the button's own colours.
                // For example, hovering index 2 highlights the items tagged 1 and 2, and the
                // hovered item (Tag 3) gets the normal colours.
                undoCommandName.MouseMove += (o, __) =>
                {
                    if (o is ToolStripItem toolStripItem)
                    {
                        // The position is looked up in toolStripSplitBtnUndo, not in the sender.
                        // The (int) cast on each Tag works because every item in the list was
                        // added by this handler.
                        var selectedIndex = toolStripSplitBtnUndo.DropDownItems.IndexOf(toolStripItem);
                        foreach (ToolStripItem dropDownItem in toolStripSplitBtnUndo.DropDownItems)
                        {
                            if ((int)dropDownItem.Tag <= selectedIndex)
                            {
                                dropDownItem.ForeColor = SystemColors.HighlightText;
                                dropDownItem.BackColor = SystemColors.Highlight;
                            }
                            else
                            {
                                dropDownItem.ForeColor = toolStripSplitBtnUndo.ForeColor;
                                dropDownItem.BackColor = toolStripSplitBtnUndo.BackColor;
                            }
                        }
                    }
                };
            }
        }

        /// <summary>
        /// Undo is allowed only when a command manager exists, no commands are pending, at least
        /// one undo step is stored, the logic scheme is not in emulation, and undo/redo is switched
        /// on. The split button copies the action's enabled state.
        /// </summary>
        private void actDocumentUndo_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = ActiveDocument?.CzgCommandManager != null &&
                             !ActiveDocument.CzgCommandManager.PendingCommandsExist &&
                             ActiveDocument.CzgCommandManager.UndoCount > 0 &&
                             !ActiveDocument.LogicScheme.InEmulation &&
                             ActiveDocument.CzgCommandManager.UndoRedoEnabled;
            toolStripSplitBtnUndo.Enabled = action.Enabled;
        }

        /// <summary>
        /// Same conditions as undo, except that at least one redo step must be stored.
        /// </summary>
        private void actDocumentRedo_Update(object sender, EventArgs e)
        {
            var action = (Crad.Windows.Forms.Actions.Action)sender;
            action.Enabled = ActiveDocument?.CzgCommandManager != null &&
                             !ActiveDocument.CzgCommandManager.PendingCommandsExist &&
                             ActiveDocument.CzgCommandManager.RedoCount > 0 &&
                             !ActiveDocument.LogicScheme.InEmulation &&
                             ActiveDocument.CzgCommandManager.UndoRedoEnabled;
            toolStripSplitBtnRedo.Enabled = action.Enabled;
        }

        /// <summary>
        /// Does nothing for a configuration that is not a CzgConfig2. The flex logic button turns
        /// red when UseFlexLogic is on and light grey when it is off.
        /// </summary>
        private void UpdateFlexLogicControls()
        {

            if (!(ActiveDocument.CzgConfig is CzgConfig2 czgConfig2))
                return;
            toolStripButtonFlexLogicEnable.BackColor = czgConfig2.UseFlexLogic ? Color.Red : Color.LightGray;
            if (FlexLogicLibraryForm != null)
            {
                // The flex logic library is shown only when flex logic is on, the config type is
                // at least v06_Cf_Target_FreqIndependent, and the active view is either
                // LogicViewFP, a LogicViewForm that is not a LogicViewCP, or a subsystem view
                // whose parent element is flex. Because && binds tighter than ||, the LogicViewCP
                // exclusion applies only to the LogicViewForm case.
                var visible = czgConfig2.UseFlexLogic &&
                              czgConfig2.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent &&
                              (ActiveDocumentView is LogicViewFP ||
                              ActiveDocumentView is LogicViewForm && !(ActiveDocumentView is LogicViewCP) ||
                              ActiveDocumentView is SubSystemLogicViewForm subSystemForm && ((SubSystemLogicViewForm)subSystemForm).SchemeParentElement.IsFlex);
                SetDockContentVisibility(FlexLogicLibraryForm, visible);
            }
            // Command availability is refreshed every time a CzgConfig2 passes the check above.
            UpdateUserCommandsAvailability();
        }

        /// <summary>
        /// Keeps the two display-mode menu items mutually exclusive and swaps the toolbar image.
        /// The active view is redrawn only when its ViewName matches one of the two resource names.
        /// </summary>
        private void UpdateToolsSettingsDisplayMode(bool primaryDisplayMode)
        {
            SettingsMode_SecondValues.Checked = !primaryDisplayMode;
            SettingsMode_PrimaryValues.Checked = primaryDisplayMode;
            toolStripSettingDisplayMode.Image = primaryDisplayMode ? Resources.PrimaryValues : Resources.SecondValues;
            if (ActiveDocumentView != null && ActiveDocumentView.ViewName.In(Common.Properties.Resources.Melrevio_ARM_SettingsVect, Resources.CzgDocumentTreeBuilder_BuildDocumentTree_Защиты))
                ActiveDocumentView.UpdateView();
        }

        /// <summary>
        /// Undoes one step after deactivating the document's editing control. The flex logic
        /// controls are then updated so they match the restored configuration.
        /// </summary>
        private void actDocumentUndo_Execute(object sender, EventArgs e)
        {
            ForceDeactivateControlInActiveDocument();
            if (ActiveDocument.CzgCommandManager.UndoCount > 0)
            {
                ActiveDocument.CzgCommandManager.Undo(1);
                UpdateFlexLogicControls();
            }
        }

        /// <summary>
        /// Redoes one step in the same way as undo and also updates the flex logic controls
        /// afterwards.
        /// </summary>
        private void actDocumentRedo_Execute(object sender, EventArgs e)
        {
            ForceDeactivateControlInActiveDocument();
            if (ActiveDocument.CzgCommandManager.RedoCount > 0)
            {
                ActiveDocument.CzgCommandManager.Redo(1);
                UpdateFlexLogicControls();
            }
        }

        /// <summary>
        /// A click on the main part of the split button goes through the action, so the same
        /// handler runs as for the menu command.
        /// </summary>
        private void toolStripSplitBtnUndo_ButtonClick(object sender, EventArgs e)
        {
            actDocumentUndo.DoExecute();
        }

        private void toolStripSplitBtnRedo_ButtonClick(object sender, EventArgs e)
        {
            actDocumentRedo.DoExecute();
        }

        /// <summary>
        /// Mirrors the undo drop-down using the redo list. Tag index + 1 is the number of steps
        /// passed to Redo.
        /// </summary>
        private void toolStripSplitBtnRedo_DropDownOpening(object sender, EventArgs e)
        {
            var toolStripSplitBtn = (ToolStripSplitButton)sender;
            toolStripSplitBtn.DropDownItems.Clear();
            var undoCommandsList = ActiveDocument.CzgCommandManager.GetRedoCommands();
            for (var index = 0; index < undoCommandsList.Count; index++)
            {
                var undoCommand = undoCommandsList[index];
                var undoCommandName = toolStripSplitBtn.DropDownItems.Add(undoCommand.Name);
                undoCommandName.Tag = index + 1; // Минимально допустимое значение для отмены - 1
                undoCommandName.Click += (lSender, __) =>
                {
                    var menuItem = (ToolStripItem)lSender;
                    var level = (int)menuItem.Tag;
                    ActiveDocument.CzgCommandManager.Redo(level);
                };
                // Uses the same hover highlighting rule as the undo list, measured against
                // toolStripSplitBtnRedo.
                undoCommandName.MouseMove += (o, __) =>
                  {
                      if (o is ToolStripItem toolStripItem)
                      {
                          var selectedIndex = toolStripSplitBtnRedo.DropDownItems.IndexOf(toolStripItem);
                          foreach (ToolStripItem dropDownItem in toolStripSplitBtnRedo.DropDownItems)
                          {
                              if ((int)dropDownItem.Tag <= selectedIndex)
                              {
                                  dropDownItem.ForeColor = SystemColors.HighlightText;
                                  dropDownItem.BackColor = SystemColors.Highlight;
                              }
                              else
                              {
                                  dropDownItem.ForeColor = toolStripSplitBtnRedo.ForeColor;
                                  dropDownItem.BackColor = toolStripSplitBtnRedo.BackColor;
                              }
                          }
                      }
                  };
            }
        }
        #endregion

        private void toolStripButtonTxtReport_Click(object sender, EventArgs e)
        {
            generateTxtReport();
        }

        private void TxtReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            generateTxtReport();
        }

        /// <summary>
        /// Writes the settings text report to a file the user picks. The version of the
        /// configuration decides which generator method is used and whether one file is written per
        /// setting suite. The reports menu is disabled during the work and enabled again in the
        /// finally block.
        /// </summary>
        private void generateTxtReport()
        {
            var generator = new CzgConfigUstavkaTxtReportGenerator
            {
                ApplicationName = System.Windows.Forms.Application.ProductName,
                ApplicationVersion = System.Windows.Forms.Application.ProductVersion
            };

            using (var sfdNewCzg = new SaveFileDialog())
            {
                string pathReport = String.Empty;
                try
                {
                    SettingsReportToolStripMenuItem.Enabled = false;
                    // The save dialog opens in the document's directory. FilterIndex 2 selects the
                    // second filter pair in the resource string, which is 1-based in WinForms.
                    sfdNewCzg.InitialDirectory = System.IO.Path.GetDirectoryName(ActiveDocument.FileName);
                    sfdNewCzg.Filter = Resources.MainForm_actGenerateCzgConfigTxtReport_Execute_Все_файлы_Текстовые_файлы_txt_txt;
                    sfdNewCzg.FilterIndex = 2;
                    sfdNewCzg.DefaultExt = "txt";
                    if (sfdNewCzg.ShowDialog() == DialogResult.OK)
                    {
                        pathReport = sfdNewCzg.FileName;
                        if (ActiveDocument.CzgConfig.CzgVersion < "4.1.0.0")
                            generator.GenerateReport((CZGConfig)ActiveDocument.CzgConfig, pathReport, new UTF8Encoding());
                        else if (ActiveDocument.CzgConfig.CzgVersion >= "4.5.0.7")
                        {
                            var czgConfig2 = (CzgConfig2)ActiveDocument.CzgConfig;
                            if (czgConfig2.SettingSuiteList.Count == 1)
                                generator.GenerateReport2(czgConfig2, pathReport, 0);
                            else
                            {
                                var directory = System.IO.Path.GetDirectoryName(pathReport);
                                var fileName = System.IO.Path.GetFileNameWithoutExtension(pathReport);
                                var fileNameExtension = System.IO.Path.GetExtension(pathReport);
                                for (var i = 0; i < czgConfig2.SettingSuiteList.Count; i++)
                                {
                                    // The file name is built as base_suite followed by an
                                    // active-suite marker when the suite is the active one, then
                                    // the extension. Invalid characters are removed from the suite
                                    // name and it is trimmed; an empty result is replaced by the
                                    // index. For example, report.txt with suites "A" (active) and
                                    // "" gives report_A plus the marker .txt and report_1.txt.
                                    string settingName = Common.Common.RemoveInvalidFileNameChars(czgConfig2.SettingSuiteList[i].Name).Trim();
                                    settingName = !string.IsNullOrEmpty(settingName) ? settingName : i.ToString();
                                    generator.GenerateReport2(czgConfig2, System.IO.Path.Combine(directory, fileName + "_" + settingName +
                                        (i == czgConfig2.SettingSuiteList.ActiveSettingsIndex ? Resources.MainForm_generateTxtReport_Active : string.Empty) + fileNameExtension), i);
                                }
                            }
                        }
                        else
                            generator.GenerateReport2((CzgConfig2)ActiveDocument.CzgConfig, pathReport, 0);
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // pathReport is still empty if the error occurs before the dialog returns a
                    // file name.
                    MessageBox.Show(string.Format(Common.Properties.Resources.FileFolderAccessError, pathReport), Common.Properties.Resources.Error, MessageBoxButtons.OK,
                            MessageBoxIcon.Error);
                }
                catch (Exception err)
                {
                    // Any other failure is shown with the exception's message in a box displayed
                    // on the default desktop.
                    MessageBox.Show(string.Format(ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile, err.Message), Common.Properties.Resources.Error, MessageBoxButtons.OK,
                        MessageBoxIcon.Error, MessageBoxDefaultButton.Button1, MessageBoxOptions.DefaultDesktopOnly);
                }
                finally
                {
                    SettingsReportToolStripMenuItem.Enabled = true;
                }
            }
        }

        private void XlsReportToolStripMenuItem_Click(object sender, EventArgs e)
        {
            generateXlsReport();
        }

        private void toolStripButtonXlsReport_Click(object sender, EventArgs e)
        {
            generateXlsReport();
        }

        /// <summary>
        /// Throws ArgumentNullException when there is no active document. Configurations of type
        /// v06_Cf_Target_FreqIndependent or later use the asynchronous Excel generator, and older
        /// ones block on the synchronous generator.
        /// </summary>
        private void generateXlsReport()
        {
            var czgConfig = ActiveDocument?.CzgConfig ?? throw new ArgumentNullException("czgConfig");
            if (czgConfig.ConfigType >= CzgConfigType.v06_Cf_Target_FreqIndependent)
            {                
                var generator = new CZGConfigSettingsExcelReportGenerator();
                // The handlers are attached before GenerateReportAsync starts, so the first
                // progress event is not missed. UserState carries the status text.
                generator.ProgressChanged += (_, le) => UpdateProcessProgressShowing(le.ProgressPercentage, (string)le.UserState);
                // On the asynchronous path, the Completed handler is the only place where the
                // progress display is closed and the reports menu is enabled again, after any
                // error has been reported.
                generator.Completed += (_, le) =>
                {
                    EndProcessProgressShowing();
                    if (le.Error != null)
                    {
                        LogErrorAndNotifyUser(Log, Resources.MainForm_actGenerateCzgConfigSettingsXlsReport_Execute_При_генерации_отчёта_по_уставкам_в_Excel_произошла_ошибка_, le.Error);
                    }
                    SettingsReportToolStripMenuItem.Enabled = true;
                };
                SettingsReportToolStripMenuItem.Enabled = false;
                BeginProcessProgressShowing();
                UpdateProcessProgressShowing(0, Resources.MainForm_actGenerateCzgConfigSettingsXlsReport_Execute_Генерация_отчёта_по_уставкам____);
                // The report language comes from the application's language parameter.
                generator.GenerateReportAsync((CzgConfig2)czgConfig, ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            }
            else
            {
                // The older generator runs on the UI thread. Its finally block closes the progress
                // display and enables the menu again even if the report fails.
                var generator = new CzgConfigUstavkaXlsReportGenerator();
                generator.ProgressChanged += (_, le) => UpdateProcessProgressShowing(le.ProgressPercentage, (string)le.UserState);

                BeginProcessProgressShowing();
                UpdateProcessProgressShowing(0, Resources.MainForm_actGenerateCzgConfigSettingsXlsReport_Execute_Генерация_отчёта_по_уставкам____);
                SettingsReportToolStripMenuItem.Enabled = false;
                try
                {
                    generator.GenerateReport((CZGConfig)czgConfig);
                }
                finally
                {
                    EndProcessProgressShowing();
                    SettingsReportToolStripMenuItem.Enabled = true;
                }
            }

        }
    }

}
