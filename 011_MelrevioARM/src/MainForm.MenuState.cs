/*
 * Keeps the main window's menus, toolbar buttons and terminal tree in step with the active
 * document and the selected terminal. When the docked document changes,
 * dockPanelMain_ActiveDocumentChanged swaps the form-specific tool strips, refreshes the view,
 * checks the matching navigate entry and selects the tree node for the form's terminal. It sets
 * m_ProgramChangedNode around that selection so treeViewTerminalMenu_AfterSelect can tell a
 * programmatic selection from a user one. SetEnableMainMenuItems derives the enabled and visible
 * state of many commands from the terminal's configuration, work mode, firmware version and host
 * type. A timer started after a user picks a leaf reopens that leaf's form unless a double click
 * intervenes.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.ARMForms;
using Melrevio.ARMForms.Terminals;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.ShIni;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Archiver;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.Licensing;
using Melrevio.UUtils;
using LogicEditor;
using Melrevio.ARM.Properties;
using WeifenLuo.WinFormsUI.Docking;
using File = System.IO.File;
using Task = System.Threading.Tasks.Task;
using CZGVersion = Melrevio.CZGLib.CZG.Version.CZGVersion;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3.Terminal;
using Melrevio.CzgServices;
using Melrevio.CZGLib;

namespace Melrevio.ARM
{
    public sealed partial class MainForm :
        Form, ISettingsSupport,
        ICommandSubscriber
    {
        private void dockPanelMain_ActiveDocumentChanged(object sender, EventArgs e)
        {
            // Only changes raised by the main dock panel are handled; events from any other sender
            // leave the menus untouched.
            if (sender != dockPanelMain)
            {
                return;
            }

            // BaseForm documents carry a FormID and a TerminalForm, which the tree lookup below
            // needs; other documents only clear CurrentForm in the else branch.
            if (dockPanelMain.ActiveDocument is BaseForm)
            {
                var activeForm = dockPanelMain.ActiveDocument as BaseForm;
                if (CurrentForm != activeForm)
                {
                    // The previous form's strip is hidden only when that form has lost focus and
                    // is not floating, so a floating window keeps its own strip visible.
                    if (CurrentForm is IToolStripMenuSupport && !CurrentForm.Focused &&
                        CurrentForm.DockState != DockState.Float)
                    {
                        ((IToolStripMenuSupport)CurrentForm).FormToolStrip.Visible = false;
                    }

                    var iToolStripMenuForm = activeForm as IToolStripMenuSupport;
                    if (iToolStripMenuForm != null)
                    {
                        iToolStripMenuForm.FormToolStrip.Visible = true;
                        // If the strip's top lies within its parent, the parent is first grown by
                        // the strip height, then snapped to PreferredSize. Example: a parent 25
                        // high with a 25-high strip at top 0 grows to 50, then takes whatever size
                        // its layout prefers.
                        if (iToolStripMenuForm.FormToolStrip.Top <= iToolStripMenuForm.FormToolStrip.Parent.Height)
                        {
                            iToolStripMenuForm.FormToolStrip.Parent.Height += iToolStripMenuForm.FormToolStrip.Height;
                        }

                        iToolStripMenuForm.FormToolStrip.Parent.Size = iToolStripMenuForm.FormToolStrip.Parent.PreferredSize;
                    }

                    // Only these two view kinds are refreshed on activation; other BaseForms are
                    // shown as they are.
                    if (activeForm is ICzgDocumentView) {
                        ((ICzgDocumentView)activeForm).UpdateView();
                    }
                    else if (activeForm is TerminalDocuments) {
                        ((TerminalDocuments)activeForm).UpdateView();
                    }

                    // CurrentForm is replaced only after the old form's strip is handled, because
                    // that step reads the previous value.
                    CurrentForm = activeForm;
                }

                // Every navigate item is cast to ToolStripMenuItem, so the menu must hold only
                // menu items. An item is checked when its Tag is the active form, which leaves at
                // most that form's entry checked.
                for (int i = 0; i < contextMenuStripNavigate.Items.Count; i++)
                {
                    ((ToolStripMenuItem)contextMenuStripNavigate.Items[i]).Checked =
                        contextMenuStripNavigate.Items[i].Tag == activeForm;
                }

                // The terminal is resolved in three steps: from the form itself, then from the
                // form with the same FormID in _forms, and finally from the current tree
                // selection.
                TerminalE3 terminal = null;
                var tsForm = activeForm as ITerminalSupport;

                //если окно поддерживает ITerminalSupport
                if (tsForm != null)
                {
                    terminal = tsForm.Term;
                }
                else
                {
                    //не поддерживает (как, например, RejectionLogForm) то пытаемся найти 
                    //форму с этим же FormID в дереве и достать Terminal из дерева
                    var form = _forms.GetForm(activeForm.FormID);
                    var tsForm2 = form as ITerminalSupport;
                    if (tsForm2 != null)
                    {
                        terminal = tsForm2.Term;
                    }
                    //или по крайней мере попытаться взять из текущего нод дерева
                    else
                    {
                        terminal = CurrTreeSelTerminal as TerminalE3;
                    }
                }

                TreeNode terminalNode = null;
                if (terminal != null)
                {
                    // Without a terminal there is no subtree to search, so FindNodeByTermForm gets
                    // null and returns null, and the tree selection stays unchanged.
                    terminalNode = GetTerminalNode(terminal);
                }

                var destNode = FindNodeByTermForm(terminalNode, activeForm.TerminalForm);
                if (destNode != null)
                {
                    // The flag marks this selection as coming from code, so AfterSelect does not
                    // start the reopen timer. It is cleared again here because AfterSelect may not
                    // run if the node is already selected.
                    m_ProgramChangedNode = true;
                    treeViewTerminalMenu.SelectedNode = destNode;
                    m_ProgramChangedNode = false;
                }
            }
            else // не BaseForm (пример: ReportForm, PreviewFormView)
            { 
                // For documents that are not BaseForm (report or preview views), the previous
                // form's strip is hidden under the same focus and float rule, and CurrentForm is
                // cleared.
                if (CurrentForm != null)
                {
                    if (CurrentForm is IToolStripMenuSupport && !CurrentForm.Focused && CurrentForm.DockState != DockState.Float)
                    {
                        ((IToolStripMenuSupport)CurrentForm).FormToolStrip.Visible = false;
                    }
                    CurrentForm = null;
                }
            }

            // Screenshot needs at least one open document and a terminal selected in the tree.
            toolStripMenuItemScreenShot.Enabled = toolStripButtonPrntScr.Enabled =
                dockPanelMain.DocumentsCount > 0 && CurrTreeSelTerminal != null;
        }

        /// <summary>
        /// Depth-first, pre-order search of the subtree. A node matches when its ARMMenuInfo holds
        /// an XmlForm whose ClassName equals the TerminalForm value's text. The first match wins,
        /// so a parent is found before its children; null is returned when nothing matches or the
        /// root is null.
        /// </summary>
        private TreeNode FindNodeByTermForm(TreeNode treeNode, TerminalForm terminalForm)
        {
            if (treeNode == null)
            {
                return null;
            }

            var armInfo = treeNode.Tag as ARMMenuInfo;
            if (armInfo != null && armInfo.XmlData is XmlForm)
            {
                if (((XmlForm)armInfo.XmlData).ClassName == terminalForm.ToString())
                {
                    return treeNode;
                }
            }
            for (int i = 0; i < treeNode.Nodes.Count; i++)
            {
                var found = FindNodeByTermForm(treeNode.Nodes[i], terminalForm);
                if (found != null)
                {
                    return found;
                }
            }

            return null;
        }

        /// <summary>
        /// Set while code changes the tree selection and cleared by AfterSelect, so a programmatic
        /// selection does not start the double-click timer.
        /// </summary>
        private bool m_ProgramChangedNode;

        /// <summary>
        /// The offline-archive and filter items are always refreshed. The rest is skipped when the
        /// terminal passed in is not the current tree selection, unless updateEnable is set.
        /// AfterSelect calls this with (null, true) so every terminal-bound item falls back to its
        /// null-terminal state.
        /// </summary>
        void SetEnableMainMenuItems(BaseTerminal baseTerminal, bool updateEnable = false)
        {
            ToolStripMenuItemOpenOfflineArchiv.Enabled =
                IsOffline && !IsLoadingConfig;

            
            toolStripButtonFilter.Enabled = !BaseTerminal.FormADCOpened;
            var basTerms = baseTerminal as TerminalE3;
            if (!updateEnable && !Equals(m_CurrTreeSelTerminal, basTerms))
            {
                return;
            }
            var t = basTerms;
            // Every flag below starts from this null check, so with no terminal all of them are
            // false and the dependent commands are disabled.
            bool NotNull(TerminalE3 terminal)
            {
                return terminal != null;
            }
            bool hasConfig = NotNull(t) && t.Config != null;
            bool hasTerminal = NotNull(t);
            bool isOnlineMode = hasTerminal && t.WorkMode == TerminalWorkMode.Online;
            // Hand mode and hardware access both require the Sybenor host type; hand mode also
            // needs the terminal online.
            bool isHandMode = isOnlineMode && HostApplicationType == HostApplicationType.Sybenor;
            bool hasHardware = hasTerminal && HostApplicationType == HostApplicationType.Sybenor;
            // This flag is true for any existing terminal whose work mode is not Presentation.
            bool hasPresentation = hasTerminal && t.WorkMode != TerminalWorkMode.Presentation;
            bool connected = hasConfig && t.WorkMode == TerminalWorkMode.Online;
            bool oscillAvailable = isOnlineMode && t.Config.CzgVersion >= (CZGVersion)"4.5.0.9";

            toolStripMenuItemHandStartOscill.Enabled = 
                toolStripButtonHandStartOscill.Enabled =
                hasHardware && t.TerminalState.CanHandStartOscill;

            // This reads m_CurrTreeSelTerminal directly, which equals t after the early-return
            // check unless updateEnable forced the update.
            toolStripButtonRefreshSettings.Enabled = m_CurrTreeSelTerminal != null &&
                !m_CurrTreeSelTerminal.Emulation &&
                m_CurrTreeSelTerminal.WorkMode == TerminalWorkMode.Online &&
                !ARMLib.Terminals.BaseTerminal.FormADCOpened && hasTerminal && t.CanWriteUIFlag &&
                !t.SettingsUpdating && !t.ReportGenerating && !t.IsUpdateConfigState;

            // Writing settings is also blocked when the config's core version is newer than
            // Features.LastSupportedCoreVersion.
            actWriteSettings.Enabled = hasTerminal &&
                                       t.CanWriteSettings &&
                                       !t.SettingsUpdating &&
                                       t.Config.VerCore <= Features.LastSupportedCoreVersion;

            importSettingsToolStripMenuItem.Enabled = 
                importFromXmlToolStripMenuItem.Enabled = hasConfig && t.CanWriteSettings &&
                HostApplicationType == HostApplicationType.Sybenor;

            toolStripMenuItemTestMode.Enabled =
                hasConfig && t.CanWriteSettings &&
                t.Config.CzgVersion >= (CZGVersion)"4.1.0.0" &&
                HostApplicationType == HostApplicationType.Sybenor;

            toolStripDropDownButtonForms.Enabled = hasTerminal &&
                                                   t.WorkMode != TerminalWorkMode.Backup;

            toolStripButtonRegSave.Enabled = 
            toolStripMenuItemMainFilesToSend.Enabled =
            ToolStripMenuItemMakeOfflineArchiv.Enabled =
            tsButtonFilesToSend.Enabled = isOnlineMode;

            toolStripMenuItemSaveFirmware.Enabled = 
            toolStripMenuItemSaveConfig.Enabled = 
                isHandMode;

            // Firmware writing is allowed only in Backup mode on the Sybenor host; the
            // read-firmware and config read/write items below copy this state.
            toolStripMenuItemWriteFirmWare.Enabled = hasHardware && t.WorkMode == TerminalWorkMode.Backup;
            
            toolStripMenuItemReadFirmWare.Enabled = 
            toolStripMenuItemWriteConfig.Enabled = 
            toolStripMenuItemReadConfig.Enabled = 
                toolStripMenuItemWriteFirmWare.Enabled;

            toolStripMenuItemWriteToTerm.Enabled = connected &&
                                                   (t.Config.CzgVersion < (CZGVersion)"4.1.0.0") &&
                                                   (t.Config81 != null) &&
                                                   (((t.TerminalInfo.PORT_TYPE == TerminalPortType.ptNone) &&
                                                     ((t.Config81.InterfaceList == null) ||
                                                      (t.Config81.InterfaceList.EnabledInterfaces.Count <= 2))) ||
                                                    ((t.Config81.InterfaceList != null) &&
                                                     (t.Config81.InterfaceList.EnabledInterfaces.Count > 2) &&
                                                     t.Config81.InterfaceList[2].Enable &&
                                                     t.TerminalInfo.PORT_TYPE == TerminalPortType.ptNetwork));

            toolStripMenuItemCreateConf.Enabled = hasHardware && t.IsArchiveConfig && t.WorkMode != TerminalWorkMode.Presentation;

            // Modbus XML export follows the create-configuration state exactly.
            MenuItemExportModbusXml.Enabled = toolStripMenuItemCreateConf.Enabled;

            // Program writing needs an archive config, no file write in progress, and either
            // online mode with writing allowed or Presentation mode. It also needs no ADC form
            // open, no settings update running, and a supported core version.
            toolStripMenuItemWriteProgram.Enabled = hasHardware && !IsOffline &&
                                                    t.IsArchiveConfig && !t.FileWriterObject.InProcess &&
                                                    ((t.WorkMode == TerminalWorkMode.Online && t.WriteEnabled) ||
                                                     (t.WorkMode == TerminalWorkMode.Presentation)) &&
                                                    !BaseTerminal.FormADCOpened && !t.SettingsUpdating &&
                                                    t.Config.VerCore <= Features.LastSupportedCoreVersion;


            toolStripMenuItemReadLogic.Enabled = _licenseInfo.AllowLogicEditor &&
                                                 connected &&
                                                 (t.Config.CzgVersion <= (CZGVersion)"4.0.3.0");
            toolStripMenuItemWriteLogic.Enabled = toolStripMenuItemReadLogic.Enabled;


            toolStripMenuItemADCParamMode.Enabled = connected &&
                                                    t.WriteEnabled &&
                                                    HostApplicationType == HostApplicationType.Sybenor &&
                                                    t.Config.CzgVersion >= (CZGVersion)"4.1.0.0" &&
                                                    t.Config91 != null &&
                                                    t.Config91.BlockList.OfType<CzgSensorBlock2>().Any() &&
                                                    !t.Emulation &&
                                                    !t.SettingsWriterObject.InProcess &&
                                                    !BaseTerminal.FormADCOpened;

            // The mnemonic labels item is always hidden and disabled, whatever the terminal state.
            toolStripMenuItemMnemoLabels.Enabled = toolStripMenuItemMnemoLabels.Visible = false;
            toolStripMenuItemUserControl.Enabled = connected && t.Config.CzgVersion >= (CZGVersion)"4.4.0.0";

            terminalFilesToolStripButton.Enabled =
            terminalFilesToolStripMenuItem.Visible =
              hasPresentation;

            toolStripButtonSettingsReport.Visible =
            toolStripMenuItemSettingsReport.Visible =
            toolStripButtonSettingsReport.Enabled =
            toolStripMenuItemSettingsReport.Enabled =
            toolStripMenuItemPrintSettings.Enabled =
            toolStripButtonPrintSettings.Enabled =
            (oscillAvailable ? hasPresentation && t.SettingsUpdateComplete : hasPresentation) ;


            // The null-conditional compared with true treats a missing ShConfigFile the same as an
            // empty set list, which disables the item.
            toolStripMenuItemWriteSet.Enabled = isOnlineMode &&
                                                t.ShConfigFile?.SettingSetList.Any() == true &&
                                                t.WriteEnabled && !BaseTerminal.FormADCOpened &&
                                                t.CanWriteUIFlag &&
                                                !t.Emulation;

            toolStripMenuItemWriteSet.Visible = hasConfig &&
                                                t.Config.CzgVersion < (CZGVersion)"4.5.0.7";

            toolStripMenuItemEnableOscillLoad.Visible =
                terminalFilesToolStripMenuItem.Visible &&
                isOnlineMode;

            toolStripActiveSettingGroup.Visible = hasConfig && t.Config.CzgVersion >= (CZGVersion)"4.5.0.7" && t.Config91 != null &&
                                                                t.Config91.SettingSuiteList.Count > 1;

            ResetSignalisation.Enabled = isHandMode &&
                   ((t.Config91 != null && (t.Config91.Soft.AsuSettings.RemoteResetEnabled ||
                    t.Config.CzgVersion >= (CZGVersion)"4.5.0.5")) ||
                    (t.Config81 != null && t.Config81.Soft.RemoteResetFromASUEnable));

            toolStripMenuItemResetSignalisation.Enabled = ResetSignalisation.Enabled;

            // ICD export needs hardware access, a Config91 with IEC 61850 present and a work mode
            // other than Manual; visibility follows enablement.
            toolStripMenuItemExportIcd.Enabled = hasHardware && t.Config91 != null && t.Config91.EthernetProtocols.Iec61850IsPresent &&
                                      t.WorkMode != TerminalWorkMode.Manual;

            toolStripMenuItemExportIcd.Visible = toolStripMenuItemExportIcd.Enabled;

            exportToXmlToolStripMenuItem.Enabled =
            exportSettingsToolStripMenuItem.Enabled = hasPresentation;

            toolStripMenuItemOpenExplorer.Enabled = connected && _licenseInfo.ActionTimeEnabled && 
            (_licenseInfo.CheckDate(t.DSPTime) && t.DSPTime != DateTime.MinValue || 
             t.Config.CzgVersion < (CZGVersion)"4.1.0.0" && _licenseInfo.CheckDate(DateTime.Now));

            toolStripMenuItemReports.Enabled = HostApplicationType == HostApplicationType.Sybenor;
            toolStripMenuItemIEC61850Report.Enabled = connected && 
                (t.Config.CzgVersion >= (CZGVersion)"4.5.0.1" ||
                 t.Config.CzgVersion >= (CZGVersion)"4.5.0.6" && t.FullIEDSignalXML != string.Empty);
            toolStripMenuItemIEC61850Report.Visible =
                hasConfig && t.Config.CzgVersion >= (CZGVersion)"4.1.0.0";

            settingSheetToolStripMenuItem.Visible =
            toolStripMenuItem103Report.Visible =
            toolStripMenuItem104Report.Visible =
            toolStripMenuItemASUReport.Visible =
            settingSheetToolStripMenuItem.Enabled =
            toolStripMenuItem103Report.Enabled =

            toolStripMenuItem104Report.Enabled = toolStripMenuItemASUReport.Enabled =
                oscillAvailable ? hasConfig && t.Config.Versions != null &&
                                t.Config.CzgVersion >= (CZGVersion)"4.1.0.0" && t.SettingsUpdateComplete :
                                hasConfig && t.Config.Versions != null &&
                                t.Config.CzgVersion >= (CZGVersion)"4.1.0.0";

            toolStripMenuItemModbusReport.Enabled =
            toolStripMenuItemSettingsReportExcel.Enabled = oscillAvailable ? hasConfig && t.WorkMode != TerminalWorkMode.Presentation && t.SettingsUpdateComplete :  hasConfig && t.WorkMode != TerminalWorkMode.Presentation;

            // Same screenshot rule as in ActiveDocumentChanged, but checked against the terminal
            // being evaluated here.
            toolStripMenuItemScreenShot.Enabled = toolStripButtonPrntScr.Enabled = dockPanelMain.DocumentsCount > 0 && t != null;

            // The status label and the menu check both mirror the terminal's AutoTestMode, so both
            // clear when no terminal is selected.
            toolStripStatusLabelAutoTestMode.Visible =
            toolStripMenuItemTestMode.Checked = t != null && t.AutoTestMode;

            // The count check runs before the indexer, so block 117 is read only when it is in
            // range. Example: with 117 blocks, CountBlocks > 117 fails and the indexer is never
            // used.
            toolStripMenuItemDocuments.Enabled =
            toolStripMenuItemDocuments.Visible = isOnlineMode && t.MemMapManager.CountBlocks > 117 && t.MemMapManager[117] != null;

            // The icon shows primary values only when the display-mode control is enabled and the
            // primary option is checked; otherwise it falls back to the secondary icon.
            toolStripSettingDisplayMode.Enabled = hasConfig && t.Config.CzgVersion >= (CZGVersion)"4.5.0.8";
            toolStripSettingDisplayMode.Image = toolStripSettingDisplayMode.Enabled && SettingsMode_PrimaryValues.Checked
                ? Resources.PrimaryValues
                : Resources.SecondValues;
        }

        private void treeViewTerminalMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            if (e.Node != null)
            {
                var baseNode = e.Node;

                // Highlight colours are applied to the selected node here.
                baseNode.BackColor = SystemColors.Highlight;
                baseNode.ForeColor = Color.White;
                // The empty loop walks up to the root node, because the terminal is stored on the
                // root's ARMMenuInfo.
                for (; baseNode.Parent != null; baseNode = baseNode.Parent)
                {
                }

                //только на объекте или файле конфигурации
                if ((baseNode.Tag is ARMMenuInfo) && (baseNode.GetNodeCount(true) > 0))
                {
                    // A root counts as a terminal only when it carries ARMMenuInfo and has at
                    // least one descendant; otherwise the terminal-bound items are reset through
                    // SetEnableMainMenuItems.
                    CurrTreeSelTerminal = ((ARMMenuInfo)baseNode.Tag).Terminal;
                }
                else
                {
                    SetEnableMainMenuItems(null, true);
                }

                var terminal = CurrTreeSelTerminal as TerminalE3;
                // Block 31 is read only after checking CountBlocks > 31, which keeps index 31 in
                // range.
                if (terminal != null && terminal.MemMapManager != null && terminal.MemMapManager.CountBlocks > 31)
                {
                    toolStripButtonHandStartOscill.Enabled =
                        terminal.WorkMode == TerminalWorkMode.Online && terminal.MemMapManager[31] != null
                        && (baseNode.Tag is ARMMenuInfo) && HostApplicationType == HostApplicationType.Sybenor;

                    toolStripMenuItemHandStartOscill.Enabled = toolStripButtonHandStartOscill.Enabled;
                }
                
                // These assignments come after the terminal is set, so on this path they decide
                // the final state of the settings report and group selector.
                toolStripButtonSettingsReport.Enabled =
                toolStripMenuItemSettingsReport.Enabled = m_CurrTreeSelTerminal != null && baseNode.Tag is ARMMenuInfo
                                                          && terminal != null && terminal.WorkMode != TerminalWorkMode.Presentation;

                toolStripActiveSettingGroup.Visible = baseNode.Tag is ARMMenuInfo && terminal != null 
                                                      && terminal.Config != null && terminal.Config.CzgVersion >= (CZGVersion)"4.5.0.7" 
                                                      && terminal.Config91 != null && terminal.Config91.SettingSuiteList.Count > 1;
            }
            else
            {
                CurrTreeSelTerminal = null;
            }

            // Each selection clears DoubleClicked; the timer is started only for a leaf the user
            // picked, not for one chosen by code.
            DoubleClicked = false;

            if (e.Node != null && e.Node.Nodes.Count == 0 && !m_ProgramChangedNode)
            {
                timerDoubleClicked.Enabled = true;
            }

            if (m_ProgramChangedNode)
            {
                m_ProgramChangedNode = false;
            }
        }

        /// <summary>
        /// One-shot handler: the timer is switched off at the end. If no double click happened and
        /// a form is open, the current form is closed and the form for the selected leaf is opened.
        /// </summary>
        void timerDoubleClicked_Tick(object sender, EventArgs e)
        {
            if (!DoubleClicked && CurrentForm != null)
            {
                if (treeViewTerminalMenu.SelectedNode != null && treeViewTerminalMenu.SelectedNode.Nodes.Count == 0)
                {
                    // The node is saved before closing because closing the form changes the active
                    // document and can move the tree selection.
                    var node = treeViewTerminalMenu.SelectedNode;
                    CurrentForm.Close();
                    treeViewTerminalMenu.SelectedNode = node;
                    OpenFormBySelectedNode();
                }
            }

            timerDoubleClicked.Enabled = false;
        }

        private void timerDateTime_Tick(object sender, EventArgs e)
        {
            // Builds "day month year" from _month indexed by Month - 1, followed by the Year
            // resource suffix and then the long time. Example: day 5 of month 3 reads _month[2].
            var now = DateTime.Now;
            var date = now.Day + " " + _month[now.Month - 1] + " " + now.Year + Melrevio.Common.Properties.Resources.Year;
            toolStripStatusLabelDateTime.Text = string.Concat(Melrevio.Common.Properties.Resources.Melrevio_ARM_MFCurrentTime,
                date, now.ToLongTimeString());
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // With nothing selected the menu is not shown at all.
            if (treeViewTerminalMenu.SelectedNode == null)
            {
                e.Cancel = true;
                return;
            }

            var terminal = CurrTreeSelTerminal as TerminalE3;
            var armMenu = treeViewTerminalMenu.SelectedNode.Tag as ARMMenuInfo;

            // Files-to-send is offered only when the selected node belongs to the current online
            // terminal.
            toolStripMenuItemFileToSend.Visible = toolStripMenuItemFileToSend.Enabled =
                terminal != null && terminal.WorkMode == TerminalWorkMode.Online &&
                armMenu != null && terminal == armMenu.Terminal;

            toolStripMenuItemEnableOscillLoad.Visible = toolStripMenuItemEnableOscillLoad.Enabled =
                terminal != null && terminal.WorkMode == TerminalWorkMode.Online &&
                terminal.Config.CzgVersion >= (CZGVersion)"4.0.1.3" &&
                terminal.Config.CzgVersion < (CZGVersion)"4.1.0.0";

            // Sorting is offered based on how many root nodes are tagged with ARMMenuInfo,
            // compared against 1.
            toolStripMenuItemSort.Visible = toolStripMenuItemSort.Enabled =
                treeViewTerminalMenu.Nodes.Cast<TreeNode>().Where(x => x.Tag is ARMMenuInfo).CountGreater(1);

            tsStripMenuDeleteTerminal.Visible =
            tsStripMenuDeleteTerminal.Enabled =
            terminal != null && IsOffline;

            // Renaming applies to root nodes whose tag is a TerminalE3 or an ARMMenuInfo holding
            // one.
            ToolStripMenuItemSetTerminalName.Visible = ToolStripMenuItemSetTerminalName.Enabled = 
                treeViewTerminalMenu.SelectedNode.Parent == null &&
                ((armMenu != null && armMenu.Terminal is TerminalE3) ||
                treeViewTerminalMenu.SelectedNode.Tag is TerminalE3);

            // The menu is cancelled when every item ended up disabled, so an empty menu never pops
            // up.
            e.Cancel = contextMenuStrip.Items.Cast<ToolStripItem>().All(x => !x.Enabled);
        }

        private void toolStripMenuItemByObject_Click(object sender, EventArgs e)
        {
            SortTerminalTree(TerminalSortType.ObjectName);
        }
		/// <summary>
		/// Assigning TreeViewNodeSorter makes the TreeView re-sort its nodes. Begin/EndUpdate
		/// suppresses redraw during the sort, and the saved node is reselected afterwards.
		/// </summary>
		private void SortTerminalTree(TerminalSortType terminalSortType)
        {
            var temp = treeViewTerminalMenu.SelectedNode;
            treeViewTerminalMenu.BeginUpdate();
            treeViewTerminalMenu.TreeViewNodeSorter = new TerminalsSorterByTermID(terminalSortType);
            treeViewTerminalMenu.EndUpdate();
            treeViewTerminalMenu.SelectedNode = temp;
        }

        /// <summary>
        /// F2 runs write settings when the action is enabled and still passes the key to the base
        /// handler. Ctrl+F is consumed only when the current form is the logic editor, which opens
        /// its find dialog.
        /// </summary>
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            switch (keyData)
            {
                case Keys.F2:
                    if (actWriteSettings.Enabled)
                    {
                        actWriteSettings_Execute(null, null);
                    }
                    break;
                case Keys.F | Keys.Control:
                    if (CurrentForm is LogicSchemeEditor)
                    {
                        ((LogicSchemeEditor)CurrentForm).OpenFindElementForm();
                        return true;
                    }
                    break;
            }
            return base.ProcessCmdKey(ref msg, keyData);
        }
    }
}
