/*
 * Keeps the main form in step with terminal lifecycle events. When a terminal initializes it gets
 * a node in the terminal tree, subject to a license limit. When a terminal is deleted, its forms,
 * tree nodes and status entries are torn down and the terminal is disposed. File-transfer messages
 * drive the shared progress bar and status label. Several actions subscribe to a one-shot terminal
 * completion event just before starting the operation, and the handler unsubscribes itself when it
 * fires. Handlers share the terminal tree, `_forms`, `m_ConfigDependForms`,
 * `m_TerminalsStatusForm` and `CurrTreeSelTerminal`.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.ARM.ARMCZGForms;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Forms2;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMForms.Settings;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGWpfPresentation.Views;
using Melrevio.Common;
using Melrevio.Common.AntiFlickerControls;
using Melrevio.Common.Dialogs;
using static Melrevio.Common.Types;
using Melrevio.Licensing;
using Melrevio.UUtils;
using NLog;
using WeifenLuo.WinFormsUI.Docking;
using Crad;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, Common.Types.ISettingsSupport, ICommandSubscriber
    {
        private void UpdateTerminalsCountLabel()
        {
            // Only top-level nodes are counted, one per terminal, so the "loading" placeholder
            // children do not inflate the number.
            tsLabelTerminalsCount.Text = string.Format(Resources.TerminalsCount, treeViewTerminalMenu.Nodes.Count);
        }

        private void Terminals_AutonomicInitHandler(object sender, TerminalE3.InitEventHandlerArgs e)
        {
            Terminal term = e.terminal as Terminal;
            // The terminal is dropped without a node only when every condition holds: the count
            // exceeds the default allowance, no licensed entry matches its name, number and half
            // as strings, and the license version is below 2. For example, with an allowance of 2,
            // a third unlicensed terminal and license version 1, the method returns here; with
            // version 2 it is shown. Senders that are not `Terminal` are never filtered.
            if (term != null && ApplicationCore.Terminals.Count > _licenseInfo.CountDefaultTerms &&
                !_licenseInfo.LicenseTerms.Any(t =>
                                               t.Name == term.TerminalInfo.NAME_ &&
                                               t.Num == term.TerminalInfo.NUM_.ToString() &&
                                               t.Half == term.TerminalInfo.HALF_.ToString()) &&
                _licenseInfo.LicenseVersion < 2)
            {
                return;
            }

            // The tag holds the terminal itself, which is why the deletion code matches nodes by
            // either a raw terminal tag or an `ARMMenuInfo` tag.
            var node = new TreeNode(e.terminal.GetCaption()) {Tag = e.terminal};
            // A placeholder child gives the node an expand glyph, so expanding it reaches
            // `treeViewTerminalMenu_BeforeExpand`, which starts loading the terminal.
            var loadingNode = node.Nodes.Add(Resources.MainForm_Loading);
            loadingNode.ImageIndex = -1;
            loadingNode.SelectedImageIndex = -1;
            // The node is built outside and only the insertion goes through `InvokeControlAction`,
            // wrapped in Begin/EndUpdate.
            treeViewTerminalMenu.InvokeControlAction(tree =>
                                                        {
                                                            tree.BeginUpdate();
                                                            tree.Nodes.Add(node);
                                                            tree.EndUpdate();
                                                        });
            
            toolStripCountTerm.InvokeControlAction(ts => UpdateTerminalsCountLabel());
            // The status form gets the terminal unless it already lists it.
            if (m_TerminalsStatusForm != null && term != null && !m_TerminalsStatusForm.ContainsTerminal(term))
            {
                this.InvokeControlAction(() => m_TerminalsStatusForm.AddTerminal(term));
            }
        }

        private void TerminalState_OscStateChangeHandler(object sender, TerminalE3.OscStateEventArgs e)
        {
            // The `ARMMenuInfo` tag sits on the top-level node, so the selection is walked up to
            // its root before the terminal is read.
            TreeNode selectedNode = treeViewTerminalMenu.SelectedNode;
            while (selectedNode != null && selectedNode.Parent != null)
            {
                selectedNode = selectedNode.Parent;
            }
            BaseTerminal selectedTerminal =
                selectedNode != null && selectedNode.Tag is ARMMenuInfo ? ((ARMMenuInfo)selectedNode.Tag).Terminal : null;

            // Manual oscillogram start is enabled only when a read has just completed
            // successfully, the root of the selected node belongs to the current terminal, and the
            // host type is Control; any other state, including an error state, disables it.
            toolStripButtonHandStartOscill.Enabled =
                e.State == TerminalE3.OscillState.ReadingCompleteSuccess &&
                CurrTreeSelTerminal.Equals(selectedTerminal)
                && HostApplicationType == HostApplicationType.Control;

            // The menu item mirrors the toolbar button so both stay in the same state.
            toolStripMenuItemHandStartOscill.Enabled = toolStripButtonHandStartOscill.Enabled;
        }

        private void DayDspTime_ChangeHandler(object sender)
        {
            var term = sender as TerminalE3.Terminal;
            toolStripMenuItemOpenExplorer.Enabled = term != null && term.Config != null && term.WorkMode == TerminalE3.TerminalWorkMode.Online 
                && _licenseInfo.ActionTimeEnabled && (_licenseInfo.CheckDate(term.DSPTime) && term.DSPTime != new DateTime() || term.Config.CzgVersion < (CZGVersion)"4.1.0.0" && _licenseInfo.CheckDate(DateTime.Now));
        }

        private void InternalDeleteTerminalHandler(BaseTerminal terminal)
        {
            // The flag is cleared through `InvokeControlAction`, not directly.
            if (terminal.LoadingConfig)
                this.InvokeControlAction(() => terminal.LoadingConfig = false);
            // A transfer interrupted by deletion would otherwise leave the shared progress bar and
            // status text showing.
            if (terminal.fileManager.IsWorking)
            {
                Melrevio.Common.ProgressBar.SetProgress(0);
                Melrevio.Common.ProgressBar.SetVisible(false);
                StatusLabel.SetStatusText(string.Empty);
            }
            if (terminal is TerminalE3.Terminal)
            {
                var term = (TerminalE3.Terminal)terminal;
                // The matching forms are copied into an array first, because closing them changes
                // `_forms`. WPF-backed forms are mapped to their hosting form so that the host is
                // what gets closed.
                var forms = 0.UpTo(_forms.Count - 1).Select(i => _forms[i])
                    .OfType<ITerminalSupport>()
                    .Where(x => x.Term.Equals(term))
                    .Select(x => x is IWpfSupportForm ? ((IWpfSupportForm)x).Form : (BaseForm)x)
                    .ToArray();
                // Every logic-test form is flagged as closing before any form is closed.
                foreach (LogicTestForm2 logicTestForm2 in forms.OfType<LogicTestForm2>())
                {
                    logicTestForm2.IsFormClosing = true;
                }
                forms.Each(x =>
                               {
                                   // Each form is closed before it is disabled: Mono's Close
                                   // ignores a disabled form (no closing events), which left it
                                   // in _forms and made Exit loop on it.
                                   x.Close();
                                   x.Enabled = false;
                               });

                // Config-dependent forms are matched by reference. Their `Term` is cleared before
                // Close, so closing code sees no terminal, and `ToArray` takes the snapshot that
                // is then closed.
                m_ConfigDependForms.Where(f => f.Term == term).ToArray().Each(x =>
                    {
                        x.Term = null;
                        ((Form)x).Close();
                    });

                if (m_TerminalsStatusForm != null)
                {
                    // `LostTerminal` is called directly; only the list removal goes through
                    // `InvokeControlAction`.
                    m_TerminalsStatusForm.LostTerminal(term);
                    this.InvokeControlAction(() => m_TerminalsStatusForm.RemoveTerminal(term));
                }
                Log.Info(Common.Properties.Resources.Melrevio_ARM_StrLostTerm + " {0}", term.GetCaption());

                // After a removal the index steps back, so the node that shifted into slot i is
                // checked too.
                for (int i = 0; i < treeViewTerminalMenu.Nodes.Count; i++)
                {
                    if (((treeViewTerminalMenu.Nodes[i].Tag is ARMMenuInfo &&
                          ((ARMMenuInfo)treeViewTerminalMenu.Nodes[i].Tag).Terminal == term)
                         || treeViewTerminalMenu.Nodes[i].Tag == term))
                    {
                        treeViewTerminalMenu.Nodes.Remove(treeViewTerminalMenu.Nodes[i]);
                        i--;
                    }
                }

                // The terminal's state node lives outside the top-level loop above, so it is
                // removed on its own.
                if (term.TermStateNode != null)
                {
                    term.TermStateNode.Remove();
                }
                if (filesToSendArchMaker != null)
                {
                    filesToSendArchMaker.DisconnectTerminal(term);
                }
                // Dispose comes last, after forms, nodes, the status form and the archive maker
                // have released the terminal.
                term.Dispose();
            }
            else if (terminal is TerminalE1)
            {
                TerminalE1 term = (TerminalE1)terminal;
                // The index steps back after each Close because closing a form removes it from
                // `_forms`, shifting later forms down.
                for (int i = 0; i < _forms.Count; i++)
                {
                    if (_forms[i] is ITerminalE1Support && ((ITerminalE1Support)_forms[i]).TermE1 == term)
                    {
                        _forms[i].Close();
                        i--;
                    }
                }
  
                Log.Info(Common.Properties.Resources.Melrevio_ARM_StrLostTerm + " {0}", term.GetCaption());

                // Same top-level node removal as for E3 terminals, with the same index step-back.
                for (int i = 0; i < treeViewTerminalMenu.Nodes.Count; i++)
                {
                    if (((treeViewTerminalMenu.Nodes[i].Tag is ARMMenuInfo &&
                          ((ARMMenuInfo)treeViewTerminalMenu.Nodes[i].Tag).Terminal == term)
                         || treeViewTerminalMenu.Nodes[i].Tag == term))
                    {
                        treeViewTerminalMenu.Nodes.Remove(treeViewTerminalMenu.Nodes[i]);
                        i--;
                    }
                }
               
            }
            // The selection reference is cleared so later actions do not reach the removed
            // terminal.
            if (CurrTreeSelTerminal == terminal)
            {
                CurrTreeSelTerminal = null;
            }
            UpdateTerminalsCountLabel();
        }

        private void ApplicationCore_BeforeDeleteTerminalHandler(object sender, BaseTerminal terminal)
        {
            // Any open message window is closed first; the teardown itself then runs through
            // `InvokeControlAction` on the form.
            ArmMessage.CloseArmMessage();
            this.InvokeControlAction(f => f.InternalDeleteTerminalHandler(terminal));
        }

        private void ApplicationCore_BeforeInitializeTerminal(object sender, TerminalE3.InitEventHandlerArgs e)
        {
            var d = e.terminal as Terminal;
            if (d == null)
                return;
            // The config-update handlers and the menu refresh delegate are attached here, before
            // initialization runs, so the terminal is wired to the form from the start;
            // non-`Terminal` senders are left unwired.
            d.UpdateConfigHandler += MainForm_UpdateConfigHandler;
            d.BeginUpdateConfigHandler += TerminalBeginUpdateConfigHandler;
            d.RefreshMenuElements = RefreshMenuItems;
        }

        private void TerminalBeginUpdateConfigHandler(object sender, BeginUpdateConfigEventArgs e)
        {
            Terminal term = sender as Terminal;
            if (term == null)
                return;
            // Refresh and every report item are disabled for an update of any terminal, not only
            // the selected one.
            toolStripButtonRefreshSettings.Enabled = toolStripMenuItem103Report.Enabled = toolStripMenuItem104Report.Enabled = toolStripMenuItemSettingsReport.Enabled = toolStripMenuItemModbusReport.Enabled = toolStripMenuItemSettingsReportExcel.Enabled = toolStripMenuItemASUReport.Enabled =settingSheetToolStripMenuItem.Enabled= false;
            // Each open form tied to this terminal is told the update has begun and is marked
            // updating.
            for (int i = 0; i < _forms.Count; i++)
            {
                var si = _forms[i] as ITerminalSupport;
                if (si != null && si.Term.Equals(term))
                {
                    _forms[i].BeginUpdateConfig(term);
                    _forms[i].IsUpdating = true;
                }
            }
            Log.Info(Resources.BeginUpdateTerminalConfig, term.GetCaption());
        }

        private void ApplicationCore_DebugShModeHandler(object sender, EventArgs e)
        {
            // If the status form is already gone, the firmware and config items keep their current
            // state.
            if (m_TerminalsStatusForm == null)
                return;

            m_TerminalsStatusForm.Close();
            m_TerminalsStatusForm = null;
            this.toolStripMenuItemWriteFirmWare.Enabled = true;
            // The three items copy the write item's state, so all four end up enabled together.
            this.toolStripMenuItemReadFirmWare.Enabled = this.toolStripMenuItemWriteFirmWare.Enabled;
            this.toolStripMenuItemWriteConfig.Enabled = this.toolStripMenuItemWriteFirmWare.Enabled;
            this.toolStripMenuItemReadConfig.Enabled = this.toolStripMenuItemWriteFirmWare.Enabled;
        }

        private void ApplicationCore_EndOperationHandler(object sender, CoreEventArgs e)
        {
            FileOpEventArgs arg = (FileOpEventArgs)e;
            if (arg != null)
            {
                switch (e.Packet.Message)
                {
                    case Messages.TERM_RECV_FILE_PART:
                        Melrevio.Common.ProgressBar.SetVisible(true);
                        // The fraction becomes a percent clamped at 100. For example, 0.457 gives
                        // 45, and 1.02 gives 102, which is cut to 100.
                        Melrevio.Common.ProgressBar.SetProgress(Math.Min((int)(arg.Progress * 100), 100));
                        StatusLabel.SetStatusText(Common.Properties.Resources.Melrevio_ARM_FileCopyFromServerInProgress + arg.FileName);
                        break;
                    case Messages.SERV_RECV_FILE_PART:
                        Melrevio.Common.ProgressBar.SetVisible(true);
                        Melrevio.Common.ProgressBar.SetProgress(Math.Min((int)(arg.Progress * 100), 100));
                        StatusLabel.SetStatusText(Common.Properties.Resources.Melrevio_ARM_FileCopyToServerInProgress + arg.FileName);
                        break;
                    case Messages.TERM_SEND_FILE_PROGRESS:
                        Melrevio.Common.ProgressBar.SetVisible(true);
                        Melrevio.Common.ProgressBar.SetProgress(Math.Min((int)(arg.Progress * 100), 100));
                        StatusLabel.SetStatusText(Common.Properties.Resources.Melrevio_ARM_FileCopyInProgress + arg.FileName);
                        break;
                    case Messages.TERM_RECV_FILE_INFO:
                    case Messages.FileSystemFormatComplete:
                    case Messages.DirFileCopyCvComplete:
                    case Messages.DirFileCopyLcdComplete:
                    case Messages.TERM_DELETE_DIR:
                    case Messages.DirDeleteCompleteLcd:
                    case Messages.TERM_DELETE_FILE:
                    case Messages.TERM_CREATE_DIR:
                    case Messages.TERM_RENAME_FILE:
                    case Messages.SERV_CLIENT_TASK_STOPPED:
                        // Completion messages in this group hide and reset the bar and clear the
                        // status text.
                        Melrevio.Common.ProgressBar.SetProgress(0);
                        Melrevio.Common.ProgressBar.SetVisible(false);
                        StatusLabel.SetStatusText(string.Empty);
                        break;
                    case Messages.FileCopyToServerComplete:
                    case Messages.FileSendComplete:
                    case Messages.FileCopyFromServerComplete:
                    case Messages.FileCopyComplete:
                    case Messages.FileInformationComplete:
                    case Messages.SERV_RECV_FILE_ERROR:
                    case Messages.SERV_SEND_FILE_ERROR:
                    case Messages.SERV_COPY_FILE_ERROR:
                    case Messages.FileDeleteError:
                    case Messages.DirCreateError:
                    case Messages.DirDeleteError:
                    case Messages.FormatFileSystemError:
                        // This group resets the bar the same way and also writes an error line
                        // with the file name.
                        Melrevio.Common.ProgressBar.SetProgress(0);
                        Melrevio.Common.ProgressBar.SetVisible(false);
                        StatusLabel.SetStatusText(string.Empty);
                        Log.Error(Common.Properties.Resources.Melrevio_ARM_StrFileOperationError + arg.FileName);
                        break;
                }
            }
        }

        /// <summary>
        /// Begin events change nothing; the bar is driven only from end-operation messages.
        /// </summary>
        private void ApplicationCore_BeginOperationHandler(object sender, CoreEventArgs e)
        {
        }

        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e)
        {
            // Clipboard exceptions are ignored and the application keeps running.
            if (Common.Common.IsClipboardException(e.Exception))
            {
                return;
            }
            // Any other unhandled UI-thread exception opens the bug report dialog with the
            // selected terminal's config path, then shuts the application down once the dialog
            // closes.
            SendBugWindow sendBugWindow = new SendBugWindow(GetCurrentTeminalConfigPath());
            sendBugWindow.ShowDialog();
            Application.Exit();
        }

        private void actSendBug_Execute(object sender, EventArgs e)
        {
            SendBugWindow sendBugWindow = new SendBugWindow(GetCurrentTeminalConfigPath());
            sendBugWindow.ShowDialog();
        }

        private void treeViewTerminalMenu_ClearPreviousSelection(object sender, TreeViewCancelEventArgs e)
        {
            if (treeViewTerminalMenu.SelectedNode != null)
            {
                // Colors are reset on the selected node and on every top-level node; children of
                // unselected nodes keep their colors.
                treeViewTerminalMenu.SelectedNode.BackColor = Color.White;
                treeViewTerminalMenu.SelectedNode.ForeColor = Color.Black;
            }

            foreach (TreeNode node in treeViewTerminalMenu.Nodes.Cast<TreeNode>())
            {
                node.BackColor = Color.White;
                node.ForeColor = Color.Black;
            }
        }

        private void ResetSignalisation_Click(object sender, EventArgs e)
        {
            if (MessageBox.Show(Resources.MainForm_DoYouWantResetSignal, Resources.MainForm_ResetSignal,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                return;
            Terminal term = CurrTreeSelTerminal as Terminal;
            if (term == null)
                return;
            // The subscription is made before the reset is started so the completion event is not
            // missed; the handler removes it, so each confirmed click adds exactly one.
            term.LedResetCompleteHandler += TerminalOnLedResetCompleteHandler;
            term.ResetSignalisation();
        }

        private void TerminalOnLedResetCompleteHandler(object sender, TerminalE3.LedResetCompleteEventArgs args)
        {
            Terminal term = sender as Terminal;

            if (term == null)
                return;
            // Unsubscribing on the first completion makes the handler one-shot per reset request,
            // for both success and error.
            term.LedResetCompleteHandler -= TerminalOnLedResetCompleteHandler;

            if (args.IsError)
            {
                Log.Error(Resources.MainForm_TerminalOnLedResetCompleteHandler_Failed, term.GetCaption());
                return;
            }
            Log.Info(Resources.MainForm_TerminalOnLedResetCompleteHandler_Ok, term.GetCaption());
        }

        private void treeViewTerminalMenu_BeforeExpand(object sender, TreeViewCancelEventArgs e)
        {
            treeViewTerminalMenu_ClearPreviousSelection(sender, e);
            Terminal term = e.Node.Tag as Terminal;
            if (term != null)
            {
                // Only a node tagged with the terminal itself triggers loading. The `lcd_disp`
                // folder beside the terminal's local CZG file is then deleted recursively.
                ApplicationCore.Terminals.BeginLoading(term);
                var pathToSave = Path.Combine(Path.GetDirectoryName(term.FullLocalCzgName),"lcd_disp");
                Common.Common.DeleteRecursiveFolder(pathToSave,true);
            }
            if (e.Node.Tag is ARMMenuInfo && ((ARMMenuInfo)e.Node.Tag).Terminal is TerminalE1)
            {
                // Terminal E1 nodes switch to image index 1 on expand.
                e.Node.ImageIndex = e.Node.SelectedImageIndex = 1;

            }
        }

        private void toolStripMenuItemExportIcd_Click(object sender, EventArgs e)
        {
            Terminal terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null)
            {
                return;
            }
            // One-shot subscription; `terminal_FindIcdCompleteHandler` removes it when the lookup
            // ends.
            terminal.FindIcdCompleteHandler += terminal_FindIcdCompleteHandler;
            terminal.FindIcdCidFile();
        }

        private void terminal_FindIcdCompleteHandler(object sender, TerminalE3.FindIcdCompleteEventArgs e)
        {
            Terminal terminal = sender as Terminal;
            if (terminal == null)
            {
                // A sender that is not a `Terminal` raises an exception here instead of being
                // ignored.
                throw new NullReferenceException("terminal");
            }
            terminal.FindIcdCompleteHandler -= terminal_FindIcdCompleteHandler;
            if (e.IsError)
            {
                Common.Common.ShowError(string.Format("{0} {1}", Resources.MainForm_FileNotFound, e.FileName));
                return;
            }
            string oldFilter = saveFileDialog.Filter;
            saveFileDialog.Filter = terminal.Config91.CzgVersion >= (CZGVersion)"4.5.0.6"
                ? Resources.MainForm_CidFileFilter
                : Resources.MainForm_IcdFileFilter;
            saveFileDialog.InitialDirectory = terminal.DefaultSettingReportsDirectory;
            saveFileDialog.FileName = Path.GetFileName(e.FileName);
            // The file read and its completion handler are started only if the user confirms a
            // target path.
            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                terminal.FileReaderObject.SingleWaitCompleteHandler += FileReaderObject_ReadIcdSingleWaitCompleteHandler;
                terminal.FileReaderObject.AddFileToRead(
                    TerminalE3.WaitFiles.ReadIcd, e.FileName, saveFileDialog.FileName);
            }
            // The shared dialog's filter is restored whether the user confirmed or cancelled.
            saveFileDialog.Filter = oldFilter;
        }

        private void FileReaderObject_ReadIcdSingleWaitCompleteHandler(object sender)
        {
            // The terminal comes from the current tree selection, not from `sender`, and that
            // terminal is the one unsubscribed.
            Terminal terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null)
            {
                return;
            }
            terminal.FileReaderObject.SingleWaitCompleteHandler -= FileReaderObject_ReadIcdSingleWaitCompleteHandler;

            var format = terminal.Config91.CzgVersion >= (CZGVersion)"4.5.0.6"
                ? Resources.MainForm_CidExportSuccess
                : Resources.MainForm_IcdExportSuccess;
            Log.Info(format);
        }

        private void treeViewTerminalMenu_NodeMouseClick(object sender, TreeNodeMouseClickEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                // A right click selects the node first, so context-menu actions apply to the
                // clicked terminal.
                treeViewTerminalMenu.SelectedNode = e.Node;
            }
        }

        private void toolStripMenuItemMnemoLabels_Click(object sender, EventArgs e)
        {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null)
            {
                Common.Common.ShowInfo(Resources.MainForm_toolStripMenuItemADCParamMode_Click_TerminalNotSelected);
                return;
            }
            // The form is registered as config-dependent, so deleting the terminal closes it;
            // `using` disposes it after the modal dialog returns.
            using (MnemoschemeSettingsForm frm = new MnemoschemeSettingsForm { Term = terminal })
            {
                AppendToConfigDependForms(frm);
                frm.ShowDialog(this);
            }
            // Refresh is re-enabled only if the mnemonic-scheme dialog left the configuration
            // marked as changed.
            toolStripButtonRefreshSettings.Enabled = terminal.Config != null && terminal.Config.IsChanged;
        }

        private string GetCurrentTeminalConfigPath()
        {
            // An empty string is returned when nothing is selected or the root node's tag is
            // neither `ARMMenuInfo` nor a terminal.
            TreeNode node = treeViewTerminalMenu.SelectedNode;
            if (node == null)
            {
                return string.Empty;
            }
            // Child nodes carry no terminal, so the walk climbs to the top-level node.
            while (node.Parent != null)
            {
                node = node.Parent;
            }
            BaseTerminal terminal;

            if (node.Tag is ARMMenuInfo)
            {
                terminal = ((ARMMenuInfo)node.Tag).Terminal;

            }
            else if (node.Tag is BaseTerminal)
            {
                terminal = (BaseTerminal)node.Tag;

            }
            else
            {
                return string.Empty;
            }
            return terminal.FullLocalConfigName;
        }
    }
}
