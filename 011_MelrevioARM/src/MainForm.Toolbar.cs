/*
 * Handles the main window's toolbar and menu commands that act on the terminal selected in the
 * tree or on the application as a whole. These commands switch users, build an archive of files to
 * send, write files and settings to a terminal, start the oscillograph by hand, take screenshots,
 * re-read settings, save the registrator and change the user font. Most terminal handlers first
 * cast m_CurrTreeSelTerminal to the E3 terminal type and return quietly when the selection is of
 * another kind or empty. Long operations are started here and finished in event handlers: the
 * oscillograph start ends in TermOscillographyOnOscStartCompleteHandler and settings writing ends
 * in SettingsWriterObject_OnWaitComplete, and both of these detach themselves. Toolbar buttons
 * mostly forward to the matching menu item handlers, so both paths run the same code.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Imaging;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGWpfPresentation.ViewModels;
using WeifenLuo.WinFormsUI.Docking;
using Convert = System.Convert;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : ISettingsSupport, ICommandSubscriber
    {
        /// <summary>
        /// Выход и вход без закрытия основной формы по смене пользователя
        /// </summary>
        private void toolStripMenuItemUserChange_Click(object sender, EventArgs e)
        {
            try
            {
                // IsChangingUser stays true for the whole switch and is cleared in the finally
                // block, even when Login or the re-entry throws.
                IsChangingUser = true;
                // The old credentials are kept here so they can be restored in the else branch
                // when Login returns false.
                string oldUser = userName;
                string oldPassword = userPassword;
                // _exitUserName keeps the departing user's name after userName is cleared on the
                // next line.
                _exitUserName = userName;
                userName = string.Empty;
                userPassword = "";
                // Login is called with the name and password fields already emptied.
                if (Login())
                {
                    Text = Caption;
                    // Connections are blocked before the old user leaves and are unblocked only
                    // after the try/finally, so the exit and the re-entry both run while they are
                    // blocked.
                    ApplicationCore.tcpConnections.ForEach(conn => conn.Blocked = true);
                    ExitUserFromSystem();
                    // With gate authorization, EnterToSystem is called once for each TCP
                    // connection; otherwise it is called once with the flags true and false.
                    if (GateAuthorization)
                        ApplicationCore.tcpConnections.ForEach(EnterToSystem);
                    else
                        EnterToSystem(true, false);
                }
                else
                {
                    // A cancelled or refused login puts the previous user back and performs no
                    // exit or re-entry.
                    userName = oldUser;
                    userPassword = oldPassword;
                }
            }
            catch (Exception ex)
            {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_UserChangeError, ex);
            }
            finally
            {
                IsChangingUser = false;
                // The archive maker is discarded after every switch attempt, so the next
                // file-to-send request creates a new one.
                if (filesToSendArchMaker != null)
                    filesToSendArchMaker = null;
            }

            // This also runs after the catch block has shown an error, so connections are
            // unblocked on every path that returns normally.
            ApplicationCore.tcpConnections.ForEach(conn => conn.Blocked = false);
        }

        /// <summary>
        /// Формирование архива файлов для отправки
        /// </summary>
        private void toolStripMenuItemFileToSend_Click(object sender, EventArgs e)
        {
            // Only E3 terminals are handled; any other selection, or none, does nothing.
            var currentTerm = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            if (currentTerm == null)
                return;

            // A new request is refused with a message while the previous archive is still being
            // built.
            if (filesToSendArchMaker != null && filesToSendArchMaker.InProcess)
            {
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_ReportStr55);
                return;
            }

            // For an online terminal, the user picks the terminals to include, and logs and
            // settings files are staged with reports. For any other work mode, only the selected
            // terminal is passed to the archive maker, with no staging and no reports.
            if (currentTerm.WorkMode == TerminalE3.TerminalWorkMode.Online)
            {
                IEnumerable<string> files;

                using (var form = new FilesToSendTerminalFilterForm())
                {
                    form.CurrentTerm = currentTerm;
                    // The dialog is offered only online E3 terminals whose Config is loaded.
                    form.TerminalList = ApplicationCore
                        .Terminals.E3TerminalsArray()
                        .Where(term => term.WorkMode == TerminalE3.TerminalWorkMode.Online && term.Config != null).ToList();

                    // Cancelling or selecting no terminals returns before the archive maker is
                    // created or changed.
                    if (form.ShowDialog() != DialogResult.OK || form.SelectedTerminals.Count == 0)
                        return;

                    // The maker is created on first use and then reused; its terminal list and
                    // offline flag are overwritten on each run.
                    if (filesToSendArchMaker == null)
                        filesToSendArchMaker = new FilesToSendArchMaker();

                    filesToSendArchMaker.TerminalList = form.SelectedTerminals;
                    filesToSendArchMaker.WithOfflineTerms = form.ForOffline;
                }
                Log.Info(Resources.FilesToSendStarted);

                // The temp mail directory is cleared if it exists, or created if it does not, so
                // files left from an earlier run are not archived again.
                if (Directory.Exists(currentTerm.FullTerminalTempMailDir))
                    Common.Common.DeleteRecursiveFolder(currentTerm.FullTerminalTempMailDir, false);
                else
                    Directory.CreateDirectory(currentTerm.FullTerminalTempMailDir);

                // Every *.log file in the common path is copied with overwrite. Target paths are
                // built by plain concatenation, so FullTerminalTempMailDir must already end with a
                // directory separator.
                files = Directory.EnumerateFiles(Common.Common.GetCommonPath(), "*.log");
                foreach (string file in files)
                {
                    System.IO.File.Copy(file, currentTerm.FullTerminalTempMailDir + Path.GetFileName(file), true);
                }

                // The application config file, named as the executable path plus the config
                // extension, is copied only if it exists.
                if (System.IO.File.Exists(Application.ExecutablePath + Features.ConfigFileExtension))
                {
                    System.IO.File.Copy(Application.ExecutablePath + Features.ConfigFileExtension, currentTerm.FullTerminalTempMailDir + Path.GetFileName(Application.ExecutablePath + Features.ConfigFileExtension), true);
                }

                // The common parameters file is also copied only if present, under its own file
                // name.
                if (System.IO.File.Exists(ResourceHelper.CommonParamsFileName()))
                {
                    System.IO.File.Copy(ResourceHelper.CommonParamsFileName(), currentTerm.FullTerminalTempMailDir + Path.GetFileName(ResourceHelper.CommonParamsFileName()), true);
                }

                // Removing the handler before adding it keeps exactly one subscription, even
                // though the maker object is reused across runs.
                filesToSendArchMaker.ArchProgressHandler -= OnArchProgressHandler;
                filesToSendArchMaker.ArchProgressHandler += OnArchProgressHandler;
                // A report is started for each chosen terminal before the archive maker starts.
                filesToSendArchMaker.TerminalList.ForEach(term => BeginReportGenerating(term, GetReportSettingsFileName(term), false, true));
                filesToSendArchMaker.Start();
            }
            else
            {
                if (filesToSendArchMaker == null)
                    filesToSendArchMaker = new FilesToSendArchMaker();

                // In the non-online branch the list is replaced by the current terminal alone, and
                // the offline flag keeps whatever value an earlier run set.
                filesToSendArchMaker.TerminalList = new List<TerminalE3.Terminal>() { currentTerm };
                filesToSendArchMaker.ArchProgressHandler -= OnArchProgressHandler;
                filesToSendArchMaker.ArchProgressHandler += OnArchProgressHandler;
                filesToSendArchMaker.Start();
            }
        }

        private void toolStripMenuItemWriteToTerm_Click(object sender, EventArgs e)
        {
            var term = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            if (term == null)
                return;

            // Confirmation is asked before the file dialog, so declining never opens the dialog.
            if (Common.Common.ShowInfoYesNo(Common.Properties.Resources.RequestContinue) != DialogResult.Yes)
                return;

            try
            {
                openFileDialog.Filter = Common.Properties.Resources.Melrevio_ARM_CzgXmlDialogFilter;
                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    // The file is only queued on the terminal's writer under WaitFiles.Unsorted.
                    // Its target is HDD[0] joined with the source file name; for example, choosing
                    // C:\a\set.xml queues it to HDD[0]\set.xml.
                    term.FileWriterObject.AddFileToWrite(WaitFiles.Unsorted, openFileDialog.FileName,
                        Path.Combine(term.HDD[0], Path.GetFileName(openFileDialog.FileName)));
                }
            }
            catch (Exception exception)
            {
                // Any exception from the dialog or from queueing is shown to the user and not
                // rethrown.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_FileWriteToTermError, exception);
            }
        }

        /// <summary>
        /// Панель состояния терминалов
        /// </summary>
        private void toolStripMenuItemTermStatesPanel_Click(object sender, EventArgs e)
        {
            // The status form follows the menu item's Checked state; if the form was never
            // created, the click has no effect.
            if (m_TerminalsStatusForm != null)
            {
                if (toolStripMenuItemTermStatesPanel.Checked)
                    m_TerminalsStatusForm.Show();
                else
                    m_TerminalsStatusForm.Hide();
            }
        }

        // SortTerminalTree: the fuller version in MainForm.MenuState.cs (every TerminalSortType, as the
        // callers in MainForm.MenuState and MainForm.TerminalNames need); the one here took TerminalID only.

        private void toolStripMenuItemSortByTermID_Click(object sender, EventArgs e)
        {
            // Sorting is delegated to SortTerminalTree with the terminal ID key.
            SortTerminalTree(TerminalSortType.TerminalID);
        }

        private void toolStripMenuItemEnableOscillLoad_Click(object sender, EventArgs e)
        {
            var term = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            if (term == null)
                return;

            // The oscillogram load flag is set from the menu item only when a manager exists and
            // reports itself available; otherwise a message is shown and the manager is untouched.
            if (term.OscillManager != null && term.OscillManager.Available)
                term.OscillManager.Enabled = toolStripMenuItemEnableOscillLoad.Checked;
            else
                Common.Common.ShowInfo(Resources.ModbusOscillLoadNotAvailable);
        }

        /// <summary>
        /// Проставление напротив "Рабочего стола" "галочки", если открыта форма в центре 
        /// </summary>
        private void ControlMenuCheckedDependingOnForm(Control control, bool isChecked)
        {
            // A control that is not a MenuStrip returns at once, so the recursion at the end
            // descends only into children of menu strips.
            if (!(control is MenuStrip))
                return;

            string name = ((MenuStrip) control).Name;

            // menuStrip and menuStripFileToolbar are shown whenever they are hidden, whatever
            // isChecked is.
            if (name.Equals("menuStrip"))
            {
                if (control.Visible != true)
                {
                    control.Show();
                    ((MenuStrip)control).Refresh();
                }
            }

            // menuStrip111 is hidden when isChecked is true. Otherwise it is shown if hidden or if
            // CurrentForm is the main form, and hidden in the remaining case; for example, when it
            // is visible and another form is current, it is hidden.
            if (name.Equals("menuStrip111"))
            {
                if (isChecked)
                {
                    if (control.Visible != false) control.Hide();
                }
                else
                {
                    if (control.Visible != true || CurrentForm is MainForm)
                        control.Show();
                    else
                        control.Hide();
                }

                ((MenuStrip)control).Refresh();
            }

            if (name.Equals("menuStripFileToolbar"))
            {
                if (control.Visible != true)
                {
                    control.Show();
                    ((MenuStrip)control).Refresh();
                }
            }

            // menuStripForView follows the same rules as menuStrip111 but is not refreshed
            // afterwards.
            if (name.Equals("menuStripForView"))
            {
                if (isChecked)
                {
                    if (control.Visible != false) control.Hide();
                }
                else
                {
                    if (control.Visible != true || CurrentForm is MainForm)
                        control.Show();
                    else
                        control.Hide();
                }
            }

            foreach (Control child in control.Controls)
                ControlMenuCheckedDependingOnForm(child, isChecked);
        }

        private void toolStripButtonCloseLeftPanel_Click(object sender, EventArgs e)
        {
            // The close button flips the menu item's check state and then calls the menu handler
            // directly, so panel visibility is decided in one place.
            toolStripMenuItemLeftPanelView.Checked = !toolStripMenuItemLeftPanelView.Checked;
            toolStripMenuItemLeftPanelView_Click(toolStripMenuItemLeftPanelView, e);
        }

        private void toolStripButtonCloseRightPanel_Click(object sender, EventArgs e)
        {
            toolStripMenuItemRightPanelView.Checked = !toolStripMenuItemRightPanelView.Checked;
            toolStripMenuItemRightPanelView_Click(toolStripMenuItemRightPanelView, e);
        }

        private void toolStripButtonCloseBottomPanel_Click(object sender, EventArgs e)
        {
            toolStripMenuItemBottomPanelView.Checked = !toolStripMenuItemBottomPanelView.Checked;
            toolStripMenuItemBottomPanelView_Click(toolStripMenuItemBottomPanelView, e);
        }

        private void toolStripButtonUserAdminCenter_Click(object sender, EventArgs e)
        {
            // The toolbar button passes the menu item as the sender, so the menu handler sees the
            // same sender as for a menu click.
            toolStripMenuItemAdminCenter_Click(toolStripMenuItemAdminCenter, EventArgs.Empty);
        }

        private void toolStripButtonMenuEditor_Click(object sender, EventArgs e)
        {
            toolStripMenuItemMenuEditor_Click(toolStripMenuItemMenuEditor, EventArgs.Empty);
        }

        private void toolStripButtonUserChange_Click(object sender, EventArgs e)
        {
            toolStripMenuItemUserChange_Click(toolStripMenuItemUserChange, EventArgs.Empty);
        }

        private void toolStripButtonCollapseTree_Click(object sender, EventArgs e)
        {
            // Repainting is suspended while every node collapses and resumed afterwards.
            treeViewTerminalMenu.BeginUpdate();
            treeViewTerminalMenu.CollapseAll();
            treeViewTerminalMenu.EndUpdate();
        }

        private void toolStripButtonExpandTree_Click(object sender, EventArgs e)
        {
            // Only top-level nodes tagged with ARMMenuInfo are expanded, each with all its
            // descendants. Loading of all terminals then starts with this form passed in.
            treeViewTerminalMenu.Nodes.OfType<TreeNode>().Where(x => x.Tag is ARMMenuInfo).ToList().ForEach(x => x.ExpandAll());
            ApplicationCore.Terminals.BeginLoadingAllTerminals(this);
        }

        private void toolStripButtonHandStartOscill_Click(object sender, EventArgs e)
        {
            // Nothing happens unless the user answers Yes.
            if (MessageBox.Show(Resources.MainForm_toolStripButtonHandStartOscill_Click_Вы_действительно_хотите_запустить_осциллограф_,
                    Resources.MainForm_toolStripButtonHandStartOscill_Click_Ручной_пуск_осциллографа, MessageBoxButtons.YesNo, MessageBoxIcon.Question) !=
                DialogResult.Yes)
                return;

            var term = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            if (term != null)
            {
                // Only online terminals are started; for any other work mode the click does
                // nothing, without a message.
                if (term.WorkMode == TerminalE3.TerminalWorkMode.Online)
                {
                    // The completion handler is attached before the start call, and it detaches
                    // itself when it runs.
                    term.TermOscillography.OscStartCompleteHandler += TermOscillographyOnOscStartCompleteHandler;
                    term.TermOscillography.StartOscillography();
                    // The button and the menu item are disabled together, so a second start cannot
                    // be requested from either one.
                    toolStripButtonHandStartOscill.Enabled = false;
                    toolStripMenuItemHandStartOscill.Enabled = toolStripButtonHandStartOscill.Enabled;
                }
            }
        }

        private void TermOscillographyOnOscStartCompleteHandler(object sender, OscStartCompleteEventArgs eventArgs)
        {
            // The terminal is taken from the sender and not from the tree selection, which may
            // have changed by the time the start completes.
            var to = sender as TermOscillography;
            if (to == null)
                return;
            var term = to.Terminal;
            if (term == null)
                return;
            // Detaching here pairs with the subscription made before StartOscillography. The
            // outcome is only logged.
            term.TermOscillography.OscStartCompleteHandler -= TermOscillographyOnOscStartCompleteHandler;
            if (eventArgs.IsError)
                Log.Error(Resources.MainForm_TermOscillographyOnOscStartCompleteHandler_Не_удалось_осуществить_пуск_осциллографа_для_терминала__0__, term.GetCaption());
            else
                Log.Info(Resources.MainForm_TermOscillographyOnOscStartCompleteHandler_Осциллограф_успешно_запущен_для_терминала__0_, term.GetCaption());
        }

        private void toolStripButtonPrntScrn_Click(object sender, EventArgs e)
        {
            // fileName stays empty unless one of the three branches below matches.
            string fileName = string.Empty;
            BaseForm currentContainer = CurrentForm;
            // For a WPF host, the container becomes the first form in _forms with the same
            // TerminalForm. If none matches, CurrentForm remains the container.
            if (CurrentForm is WpfViewHost)
            {
                for (int i = 0; i < _forms.Count; i++)
                {
                    if (CurrentForm.TerminalForm != _forms[i].TerminalForm)
                        continue;

                    currentContainer = _forms[i];
                    break;
                }
            }
            // With no current form but a selected terminal, the image is named after the terminal
            // caption and placed beside its local config file.
            if (currentContainer == null && CurrTreeSelTerminal != null)
            {
                BaseTerminal term = CurrTreeSelTerminal;
                // The timestamp format goes down to milliseconds, so captures taken in quick
                // succession get distinct names.
                fileName = term.GetCaption() + DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss-fff");
                fileName = Path.GetDirectoryName(term.FullLocalConfigName) + Path.DirectorySeparatorChar + fileName +
                           Features.PngFileExtension;
            }
            else if (currentContainer is ITerminalSupport)
            {
                // For E3 containers, the name joins the tab text, client name, number and
                // protected object with the timestamp. Each character invalid in file names is
                // replaced with an underscore, because these client fields are free text.
                char[] invalidChars = Path.GetInvalidFileNameChars();
                TerminalE3.Terminal e3 = ((ITerminalSupport)currentContainer).Term;
                StringBuilder imagefileName =
                    new StringBuilder(CurrentForm.TabText + "_" + e3.Config.Client.Name + "_" + e3.Config.Client.Num + "_" +
                                      e3.Config.Client.ProtectObject + "_" +
                                      DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss-fff"));
                foreach (char c in invalidChars)
                {
                    imagefileName.Replace(c, '_');
                }

                // If GetDirectoryName returns null, the empty fallback leaves a bare file name,
                // which is resolved against the working directory.
                fileName = Path.Combine(Path.GetDirectoryName(e3.FullLocalCzgName) ?? string.Empty,
                                        imagefileName +
                                        Features.PngFileExtension);
            }
            else if (currentContainer is ITerminalE1Support)
            {
                // For E1 containers the name is the tab text plus the timestamp, placed beside the
                // E1 local config file, with no character replacement.
                TerminalE1 e1 = ((ITerminalE1Support)currentContainer).TermE1;
                fileName = CurrentForm.TabText + DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss-fff");
                fileName = Path.GetDirectoryName(e1.FullLocalConfigName) + Path.DirectorySeparatorChar + fileName +
                           Features.PngFileExtension;
            }

            // The clipboard contents are read after the capture. The save below works only on
            // that object, so the order of these three steps decides which image ends up in the
            // file.
            // Shift+PrintScreen is sent to the foreground window, so focus must still be on this
            // form when the keystroke lands. SendWait only waits for the keystroke to be
            // processed. It does not wait for the clipboard to be filled, so the fixed pause gives
            // the capture time to arrive before the image is read.
            SendKeys.SendWait("+{PRTSC}");
            Thread.Sleep(2000);
            var tempC = Clipboard.GetDataObject();

            // The bitmap is taken from the data object read after the pause. If the clipboard
            // held no bitmap then, nothing is saved. If fileName stayed empty because no branch
            // above matched, the capture is also dropped without a message.
            if (tempC != null && tempC.GetDataPresent(DataFormats.Bitmap))
            {
                if (fileName != string.Empty)
                {
                    // The clipboard bitmap is always written as PNG, and the full path is logged.
                    var bt = (Bitmap)tempC.GetData(DataFormats.Bitmap);
                    bt.Save(fileName, ImageFormat.Png);
                    Log.Info(Common.Properties.Resources.Melrevio_ARM_ScreenShotSaved + fileName);
                }
            }
        }

        private void toolStripButtonReportsCompare_Click(object sender, EventArgs e)
        {
            // A new compare form is created and shown modally on each click.
            var compareForm = new ReportsCompareForm();
            compareForm.ShowDialog();
        }

        private void WriteSettings(BaseTerminal terminal)
        {
            // The password form is created up front and disposed in the finally block, whichever
            // branch returns.
            var pass = new ARMForms.User.UserForm { Style = ARMForms.User.FormStyle.Pass };
            try
            {
                bool isE1 = terminal is TerminalE1;
                // The password is read after the dialog is closed. For E1 terminals the value must
                // parse as a 16-bit unsigned number, 0 to 65535, or the write is refused.
                string password = null;
                pass.BringToFront();
                // E1 terminals ask for a password; all other terminal types are asked for a yes/no
                // confirmation instead.
                if (isE1)
                {
                    if (pass.ShowDialog() != DialogResult.OK)
                        return;
                    password = pass.SimplePassword;
                    ushort flasherPass;
                    // For example, "1234" passes, while "70000" or "abc" fails the parse and
                    // nothing is written.
                    if (!ushort.TryParse(password, out flasherPass))
                    {
                        Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_MFSettingsNotWrited);
                        return;
                    }
                }
                else if (Common.Common.ShowInfoYesNo(Common.Properties.Resources.RequestContinue) != DialogResult.Yes)
                    return;

                // These three items are disabled before writing starts. Within this method they
                // are re-enabled only when CreateSettingFile returns nothing.
                actWriteSettings.Enabled = importSettingsToolStripMenuItem.Enabled = importFromXmlToolStripMenuItem.Enabled = false;

                if (terminal is TerminalE3.Terminal)
                {
                    // A null or empty result from CreateSettingFile means there is no settings
                    // file to write.
                    var settingFile = ((TerminalE3.Terminal)terminal).CreateSettingFile(CurrentUser, "ARM", true);
                    if (string.IsNullOrEmpty(settingFile))
                    {
                        actWriteSettings.Enabled = importSettingsToolStripMenuItem.Enabled = importFromXmlToolStripMenuItem.Enabled = true;
                        return;
                    }

                    var t1 = (TerminalE3.Terminal)terminal;
                    // The completion handler is attached before writing starts, and it removes
                    // itself when it runs.
                    t1.SettingsWriterObject.WaitCompleteHandler += SettingsWriterObject_OnWaitComplete;
                    toolStripButtonRefreshSettings.Enabled = toolStripMenuItemADCParamMode.Enabled = false;
                    // Принудительно раскрывается панель с прогрессбаром
                    this.Enabled = false;
                    // The status form receives WriteSettingsActionEndedByTimer as its callback,
                    // which reports a write error to the user.
                    terminal.StatusFormManager.CreateForm(900,
                        string.Format(Resources.WriteSettings_Wait, Environment.NewLine, terminal.GetCaption()), this,
                        WriteSettingsActionEndedByTimer);
                    // Hiding the exit button leaves the user no way to close the progress form
                    // while writing runs.
                    terminal.StatusFormManager.DisplayExitButton = false;

                    // Writing starts only after the handler, the disabled controls and the status
                    // form are in place.
                    t1.SettingsWriterObject.StartSettingsWriting(settingFile, userName);
                }
                else if (terminal is TerminalE1)
                {
                    ((TerminalE1)terminal).WriteSettings(Convert.ToUInt16(password));
                }
            }
            catch (Exception ex)
            {
                // Errors from either terminal type are shown to the user here and not rethrown.
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MFWriteSettingsError, ex);
            }
            finally
            {
                pass.Dispose();
            }
        }

        /// <summary>
        /// Была запущена операция записи уставок и по окончанию времени, отведённого на её рассчёт,
        /// когда сбора информации о записи уставок не было случилась ошибка, то необходимо о ней уведомить
        /// пользователя.
        /// </summary>
        private void WriteSettingsActionEndedByTimer()
        {
            // The generic write-settings error is shown with no exception details, since this path
            // has no exception.
            Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MFWriteSettingsError);
        }

        private void SettingsWriterObject_OnWaitComplete(object sender, SettingsWriterOperationEventArgs e)
        {
            toolStripButtonRefreshSettings.Enabled = true;
            // The sender is cast directly, so this handler expects to be raised by a
            // SettingsWriterObject.
            var termSW = (SettingsWriterObject)sender;
            // Detaching here matters because WriteSettings attaches the handler again on every
            // write.
            termSW.WaitCompleteHandler -= SettingsWriterObject_OnWaitComplete;
            var term = termSW.Term;
            term.ConfigFilesWaitObject.ReInit();
            // Main menu items are updated only if the finished terminal is still the one selected
            // in the tree.
            if (CurrTreeSelTerminal is TerminalE3.Terminal && CurrTreeSelTerminal.Equals(term))
                SetEnableMainMenuItems(term, false);

            // The progress form is closed for both successful and failed writes.
            term.StatusFormManager.CloseForm();

            // Уставки применены если была загружена информация -> анализ окна загрузки
            if (!termSW.WriteErrorFlag)
            {
                Common.Common.ShowInfo(Resources.SettingsApplied);
                if (term.Config91 != null)
                {
                    // When the ADC calibration flag is set, it is cleared and the user is told
                    // that a restart and calibration are needed.
                    if (term.Config91.ADCCalibrationAfterUpdateConfigFlag)
                    {
                        {
                            term.Config91.ADCCalibrationAfterUpdateConfigFlag = false;
                            Common.Common.ShowInfo(Resources.MainForm_SettingsWriterObject_OnWaitComplete_RestartAndADCCalibration_Required);
                        }
                    }
                    // The restart flag is cleared after every successful write where Config91
                    // exists.
                    term.Config91.TermRestartAfterUpdateConfigFlag = false;
                }
            }
        }

        private void toolStripButtonRefreshSettings_Click(object sender, EventArgs e)
        {
            var term = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            // The handler does nothing for non-E3 selections or while an update is already
            // running.
            if (term == null || term.SettingsUpdating)
                return;

            toolStripButtonRefreshSettings.Enabled = toolStripMenuItemWriteProgram.Enabled = false;

            string fileToHomeDir = term.Config.Versions[CZGVersionType.CZG] <= "4.0.2.0"
                ? term.FullLocalDzgName
                : term.FullLocalCzgName; // fileToHomeDir - файл, что лежит в домашней папке с терминала

            // The backup name is the home file name with the backup extension appended.
            string fileBak = fileToHomeDir + Features.BakFileExtension;
            try
            {
                // An existing home copy is moved to the backup name, replacing any older backup.
                // If the home file is missing, nothing is moved.
                if (File.Exists(fileToHomeDir))
                {
                    if (File.Exists(fileBak))
                    {
                        new FileInfo(fileBak).Attributes &= ~FileAttributes.ReadOnly; // Аттрибут только для чтения снимается
                        File.Delete(fileBak);
                    }

                    File.Move(fileToHomeDir, fileBak);
                }
            }
            catch (Exception)
            {
                // A failure here is only logged with the backup name, and the update continues.
                Log.Error(string.Format(ARMLib.Properties.Resources.FileCopyingError, fileBak));
            }

            // These flags mark the start of a settings update, and the guard at the top of this
            // method checks SettingsUpdating.
            term.SettingsUpdating = true;
            term.SettingsUpdateComplete = false;

            // Forms bound to this terminal are marked as updating, and every CZG document view is
            // refreshed, whatever terminal it shows.
            for (int i = 0; i < _forms.Count; i++)
            {
                if (_forms[i] is ITerminalSupport && ((ITerminalSupport)_forms[i]).Term == term)
                    _forms[i].IsUpdating = true;

                if (_forms[i] is ICzgDocumentView)
                    ((ICzgDocumentView)_forms[i]).UpdateView();
            }
            term.ConfigFilesWaitObject.ReInit();

            // All report and print items are disabled while the settings are being re-read.
            toolStripButtonSettingsReport.Enabled =
                toolStripButtonPrintSettings.Enabled =
                    toolStripMenuItem103Report.Enabled =
                        toolStripMenuItem104Report.Enabled =
                            toolStripMenuItemASUReport.Enabled =
                                toolStripMenuItemModbusReport.Enabled =
                                    toolStripMenuItemPrintSettings.Enabled =
                                        toolStripMenuItemSettingsReport.Enabled =
                                            toolStripMenuItemSettingsReportExcel.Enabled =
                                                settingSheetToolStripMenuItem.Enabled = false;
        }

        private void toolStripButtonRegSave_Click(object sender, EventArgs e)
        {
            // The registrator report uses the first E3 terminal in the application, not the one
            // selected in the tree.
            var term = ApplicationCore.FirstTerminalE3;
            if (term == null) return;

            // Only Filter is restored at the end; the other dialog properties set below keep their
            // new values.
            var tmpFilter = saveFileDialog.Filter;

            saveFileDialog.Filter = Resources.MainForm_toolStripButtonRegSave_Click_Текстовый_отчёт___txt____txt;
            saveFileDialog.FilterIndex = 2;
            saveFileDialog.InitialDirectory = Path.GetDirectoryName(term.FullLocalCzgName);
            // Invalid file-name characters are removed from a name built from the report prefix,
            // delivery name, client name and a timestamp to the second.
            saveFileDialog.FileName = Common.Common.RemoveInvalidFileNameChars(
                Common.Properties.Resources.Melrevio_ARM_RegReportName + term.Config.Client.DeliveryName + "_" +
                term.Config.Client.Name + DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss") + Features.TxtFileExtension);
            saveFileDialog.CheckFileExists = saveFileDialog.CheckPathExists = false;
            // Removing the handler before adding it keeps a single FileOk subscription on the
            // shared dialog.
            saveFileDialog.FileOk -= Common.Common.OpenSaveDialogFileOk;
            saveFileDialog.FileOk += Common.Common.OpenSaveDialogFileOk;
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                string tmpFile = saveFileDialog.FileName;
                try
                {
                    ApplicationCore.SaveRegistratorToFile(saveFileDialog.FileName);
                }
                catch (UnauthorizedAccessException)
                {
                    // An access error leaves any written file in place. Other errors below also
                    // try to delete the partly written file.
                    Common.Common.ShowError(Resources.AccessDeniedError);
                }
                catch (Exception ex)
                {
                    Common.Common.ShowError(string.Format(ARMLib.Properties.Resources.ADCServiceForm_ErrorSavingFile, ex.Message));
                    try
                    {
                        if (File.Exists(tmpFile))
                            File.Delete(tmpFile);
                    }
                    catch (IOException)
                    {
                        // The file stays when another program still holds it.
                    }
                }
            }
            saveFileDialog.Filter = tmpFilter;
        }

        /// <summary>
        /// Выбор пользователем шрифта для использования в программе
        /// </summary>
        private void toolStripMenuItemFont_Click(object sender, EventArgs e)
        {
            // The dialog opens with the main form's current font.
            fontDialog.Font = Font;
            if (fontDialog.ShowDialog() != DialogResult.OK)
                return;

            // The chosen font is saved to user settings before it is applied, so it persists
            // across runs.
            Settings.Default.UserFont = fontDialog.Font;
            Font = fontDialog.Font;
            Settings.Default.Save();
            // Only forms that implement IFontSupport get the new font, both through the interface
            // and through a recursive update of their controls.
            for (var i = 0; i < _forms.Count; i++)
                if (_forms[i] is IFontSupport)
                {
                    ((IFontSupport)_forms[i]).UserFont = Font;
                    ChangeControlFont(_forms[i], Font);
                }

            // Scale is the ratio of the new font size to the default size; for example, 12 pt over
            // an 8 pt default gives 1.5.
            ScaleFromSizeFont.Instance.Scale = Font.Size / DefaultFont.Size;
            UserFont.Instance.UserFontForm = Font;
            // The WPF GOOSE settings view is refreshed through its static command only when that
            // command is set.
            if (Iec61850InGooseSettingsViewModel.UpdateDelegate != null)
                Iec61850InGooseSettingsViewModel.UpdateDelegate.Execute(null);
        }

        private void ChangeControlFont(Control control, Font font)
        {
            if (control == null || font == null)
                return;

            // Children are updated first, and then the control itself.
            foreach (Control c in control.Controls)
                ChangeControlFont(c, font);

            // The main form is skipped because its Font was already set directly by the caller.
            if (control == this)
                return;

            var f = control.Font;
            // Each control takes only the size from the chosen font and keeps its own family and
            // style; for example, a bold 9 pt control becomes bold 12 pt when 12 pt is chosen.
            control.Font = new Font(f.Name, font.Size, f.Style);
        }

        private void treeViewTerminalMenu_DoubleClick(object sender, EventArgs e)
        {
            // The flag is set before OpenFormBySelectedNode runs, so it is already true during
            // that call.
            DoubleClicked = true;
            OpenFormBySelectedNode();
        }
    }
}
