/*
 * Keeps user-assigned terminal names in an XML file of `terminal` elements under a `terminals`
 * root, and lets the user rename a terminal from the tree after checking that the new name is not
 * already used. It also imports terminal settings from an XML file. Before writing settings to the
 * terminal, it shows a warning picked from the changed parts of the configuration and the firmware
 * version. It switches between primary and secondary value display, and routes log output to the
 * event list box, which draws error lines in red.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Threading;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARM.Forms;
using Melrevio.ARM.Forms2;
using Melrevio.ARMForms;
using Melrevio.CZGForms;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Common.AntiFlickerControls;
using NLog;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.Classes;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARM.ARMCZGForms;
using Melrevio.ARM.Properties;
using System.Windows.Interop;
using Melrevio.CZGLib.Export;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        private List<UserTerminalName> LoadUserTerminalNamesSettings(string filePath)
        {
            // Declared outside the try, so a missing file gives an empty list and an exception
            // part-way through returns whatever entries were already added.
            List<UserTerminalName> userTerminalNames = new List<UserTerminalName>();
            try
            {
                if (File.Exists(filePath))
                {
                    XmlDocument document = new XmlDocument();
                    // With no resolver, `Load` does not fetch external resources such as DTDs that
                    // the file refers to.
                    document.XmlResolver = null;
                    document.Load(filePath);
                    // The path is relative to the document, so the root element must be named
                    // `terminals`; any other root yields an empty list.
                    var applicationNode = document.SelectSingleNode(@"terminals");
                    if (applicationNode != null)
                    {
                        foreach (XmlNode xElements in applicationNode.ChildNodes)
                        {
                            // Only direct children named `terminal` are read; other child nodes
                            // are ignored without error.
                            if (xElements.Name == @"terminal")
                            {
                                UserTerminalName userTerminalName = new UserTerminalName();
                                // An element missing any one of the four attributes is skipped as
                                // a whole.
                                if ((xElements.Attributes != null)
                                    && (xElements.Attributes[@"UserName"] != null)
                                    && (xElements.Attributes[@"NUM_"] != null)
                                    && (xElements.Attributes[@"NAME_"] != null)
                                    && (xElements.Attributes[@"HALF_"] != null))
                                {
                                    string userName = xElements.Attributes[@"UserName"].Value;
                                    if (!string.IsNullOrWhiteSpace(userName))
                                    {
                                        // A whitespace-only user name drops the entry; longer
                                        // names are cut to their first 70 characters, e.g. a
                                        // 100-character name keeps characters 0 to 69.
                                        userTerminalName.UserName = userName.Substring(0, Math.Min(userName.Length, 70));
                                        string num = xElements.Attributes[@"NUM_"].Value;
                                        // Parses straight into the struct field; values outside
                                        // 0..65535 such as "-1" or "70000" fail and the entry is
                                        // dropped.
                                        if (ushort.TryParse(num, out userTerminalName.NUM_))
                                        {
                                            string name_ = xElements.Attributes[@"NAME_"].Value;
                                            // Only an empty `NAME_` is rejected here, so a
                                            // whitespace value is accepted, unlike the user-name
                                            // check above.
                                            if (!string.IsNullOrEmpty(name_))
                                            {
                                                userTerminalName.NAME_ = name_;
                                                string half_ = xElements.Attributes[@"HALF_"].Value;
                                                // `HALF_` must fit a byte (0..255) or the entry is
                                                // dropped.
                                                if (byte.TryParse(half_, out userTerminalName.HALF_))
                                                {
                                                    // Reached only after every check passes; duplicate
                                                    // numbers or names are not filtered.
                                                    userTerminalNames.Add(userTerminalName);
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            catch (Exception e)
            {
                // The failure is only logged and not rethrown, so the caller always gets a list
                // back.
                this.Log.Error(Melrevio.ARM.Properties.Resources.MainForm_LoadUserTerminalNamesFromXml_ErrorLoadingTerminalNames + e.Message);               
            }
            return userTerminalNames;
        }

        private void SaveUserTerminalNamesSettings(List<UserTerminalName> userTerminalNames, string fileName)
        {
            // A null list writes nothing, leaving any existing file as it was.
            if (null == userTerminalNames)
            {
                return;
            }
            try
            {
                XmlDocument document = new XmlDocument();

                var node = document.CreateXmlDeclaration(@"1.0", "UTF-8", null);
                document.AppendChild(node);

                var root = document.CreateElement("terminals");
                foreach (var userTerminalName in userTerminalNames)
                {
                    // Entries without a user name are left out, so saving drops them from the
                    // file.
                    if (!string.IsNullOrEmpty(userTerminalName.UserName))
                    {
                        var subRoot = document.CreateElement("terminal");
                        var attribute = document.CreateAttribute("NUM_");
                        // Attribute order does not matter to the loader, which looks each
                        // attribute up by name.
                        attribute.Value = userTerminalName.NUM_.ToString();
                        subRoot.Attributes?.Append(attribute);

                        attribute = document.CreateAttribute("NAME_");
                        // An empty `NAME_` is still written here, but the loader rejects such an
                        // entry when reading it back.
                        attribute.Value = userTerminalName.NAME_;
                        subRoot.Attributes?.Append(attribute);

                        attribute = document.CreateAttribute("HALF_");
                        attribute.Value = userTerminalName.HALF_.ToString();
                        subRoot.Attributes?.Append(attribute);

                        attribute = document.CreateAttribute("UserName");
                        // Written in full; a name longer than 70 characters comes back truncated
                        // on the next load.
                        attribute.Value = userTerminalName.UserName;
                        subRoot.Attributes?.Append(attribute);

                        root.AppendChild(subRoot);
                    }
                }
                document.AppendChild(root);
                // Overwrites the file; any I/O or XML error is caught and logged below.
                document.Save(fileName);
            }
            catch (Exception e)
            {
                this.Log.Error(Melrevio.ARM.Properties.Resources.MainForm_SaveUserTerminalNamesToXml_ErrorLoadingTerminalNameSettings + e.Message);
            }
        }

        private void ToolStripMenuItemSetTerminalName_Click(object sender, EventArgs e)
        {
            TreeNode terminalNode = this.treeViewTerminalMenu.SelectedNode;
            if (terminalNode == null)
            {
                return;
            }
            // Climbs to the top-level node, so choosing a child item still renames the terminal
            // that owns it.
            while (terminalNode.Parent != null)
            {
                terminalNode = terminalNode.Parent;
            }

            Terminal terminal = null; 
            // Top-level tags are either menu info wrapping a terminal or the terminal itself; only
            // `Terminal` instances can be renamed, others leave `terminal` null and return.
            if (terminalNode.Tag is ARMMenuInfo)
            {
                terminal = ((ARMMenuInfo)terminalNode.Tag).Terminal as Terminal;
            }

            if (terminalNode.Tag is BaseTerminal)
            {
                terminal = terminalNode.Tag as Terminal;
            }

            if (terminal == null)
            {
                return;
            }

            using (EditUserTerminalNameForm editTerminalNameForm = new EditUserTerminalNameForm(terminal))
            {
                if (editTerminalNameForm.ShowDialog() != DialogResult.OK)
                {
                    return;
                }
                string name = editTerminalNameForm.EnteredName;
                
                // A cancelled, empty or unchanged name ends here without saving anything.
                if (string.IsNullOrEmpty(name) || name == terminal.GetCaption())
                {
                    return;
                }
                // The default caption is exempt from the duplicate check, so a terminal can always
                // be set back to its default name.
                if (name != terminal.GetDefaultCaption())
                {
                    // Checks the stored user names and the names known to the terminal collection;
                    // a match shows an error and keeps the old name.
                    if(Core.UserTerminalNames.Any(x => x.UserName == name) || this.ApplicationCore.Terminals.ExistsTerminalName(name) )
                    {
                        Common.Common.ShowError(Melrevio.ARM.Properties.Resources.MainForm_ToolStripMenuItemSetTerminalName_Click_A_terminal_with_the_same_name_already_exists, name);
                        return;
                    }
                }

                terminal.UserTerminalName = name;
                // Both the terminal tree node and, if present, the state-view node show the new
                // name.
                terminalNode.Text = name;
                if(terminal.TermStateNode != null)
                {
                    terminal.TermStateNode.Text = name;
                }

                // Persisted only after all checks and UI updates have succeeded.
                Core.SaveUserTerminalName(terminal);
            }
        }

        private void importFromXmlToolStripMenuItem_Click(object sender, EventArgs e)
        {
            // Import applies only to a selected `Terminal`; other selections do nothing.
            if (!(CurrTreeSelTerminal is Terminal currTerminal))
            {
                return;
            }

            var fileDialog = new OpenFileDialog { Filter = @"XML|*.xml" };
            if (fileDialog.ShowDialog() != DialogResult.OK)
            {
                return;
            }
            var isImportError = false;

            try
            {
                // A terminal with `Config91` uses `ImportXml`; otherwise the 100 importer runs on
                // `Config81`. Each returns a list of problem messages.
                var logMessages = currTerminal.Config91 != null
                    ? ImportXml.Import(currTerminal.Config91, fileDialog.FileName)
                    : Melrevio.CZGLib.Export.ImportXml100.Import(currTerminal.Config81, fileDialog.FileName);
                foreach (var logMessage in logMessages)
                {
                    Log.Error(CultureInfo.CurrentCulture, logMessage);
                }
                // Any returned message counts as a failed import, even if no exception was thrown.
                if (logMessages.Any())
                {
                    MessageBox.Show(Resources.MainForm_importFromXmlToolStripMenuItem_Click_Ошибка_импорта,
                        Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    isImportError = true;
                }
            }
            catch (Exception ex)
            {
                Log.Error(CultureInfo.CurrentCulture, ex.Message);
                MessageBox.Show(
                        Resources.MainForm_importFromXmlToolStripMenuItem_Click_Ошибка_импорта,
                        Resources.ADCSettingUC_ValidateCoefValues_Ошибка, MessageBoxButtons.OK, MessageBoxIcon.Error);
                isImportError = true;
            }

            // The open document view is refreshed in both the success and failure cases.
            var currDocumentView = CurrentForm as CzgDocumentViewBase;
            currDocumentView?.UpdateView();

            if (!isImportError)
            {
                // A clean import is written to the terminal right away; on error, the
                // refresh-settings handler runs instead of a write.
                WriteSettings(CurrTreeSelTerminal);
            }
            else
            {
                toolStripButtonRefreshSettings_Click(sender, e);
            }
        }

        private void UpdateToolsSettingDisplayMode(bool primaryMode)
        {
            // The two menu items are kept mutually exclusive, and the toolbar image follows the
            // chosen mode.
            SettingsMode_SecondValues.Checked = !primaryMode;
            SettingsMode_PrimaryValues.Checked = primaryMode;
            toolStripSettingDisplayMode.Image =
                (Image)(primaryMode ? Resources.PrimaryValues : Resources.SecondValues);

            // Only these three view types are refreshed; other open forms keep showing the old
            // mode until they redraw.
            if (CurrentForm is ARMCZGChainsView2)
            {
                ((ARMCZGChainsView2)CurrentForm).propViewAsuParams.Refresh();
            }
            else if (CurrentForm is ARMCZGProtectsForm2)
            {
                ((ICzgDocumentView)CurrentForm).UpdateView();
            }
            else if (CurrentForm is ProtectsForm2)
            {
                ((ProtectsForm2)CurrentForm).UpdateSettingsView();
            }
        }

        private void SettingsMode_Values_Click(object sender, EventArgs e)
        {
            // A menu item tagged "1" selects primary values; any other tag value selects secondary
            // values.
            bool primaryMode = ((ToolStripMenuItem)sender).Tag.Equals("1");
            // The chosen mode is stored as a common parameter first, then the toolbar and current
            // view are updated.
            ResourceHelper.SetParameter(CommonParamType.PrimaryDisplayMode, primaryMode, false);
            UpdateToolsSettingDisplayMode(primaryMode);
        }

        /// <summary>
        /// Clicking the button part opens the same drop-down, so the mode is always chosen from the
        /// menu.
        /// </summary>
        private void toolStripSettingDisplayMode_ButtonClick(object sender, EventArgs e)
        {
            ((ToolStripSplitButton)sender).ShowDropDown();
        }

        private void toolStripMenuItemByCaption_Click(object sender, EventArgs e)
        {
            SortTerminalTree(TerminalSortType.Caption);
        }
        private void actWriteSettings_Update(object sender, System.EventArgs e)
        {
            // Forwards the enable-state update to the shared handler if one is subscribed; with
            // none, nothing happens.
            Common.Common.ArmButtonWriteSettingsEnableChangedHandler?.Invoke(sender, e);
        }
        private void actWriteSettings_Execute(object sender, System.EventArgs e)
        {
            if (CurrTreeSelTerminal == null)
            {
                return;
            }

            // The open form can veto the write, for example while its own input is not acceptable.
            if (CurrentForm != null && !CurrentForm.CanWriteSettings)
            {
                return;
            }

            // Focusing the dock panel makes the editing control lose focus first, so its leave and
            // validation handlers run before the write.
            dockPanelMain.Focus();

            // Non-`Terminal` selections skip these checks and go straight to `WriteSettings`
            // below.
            if (CurrTreeSelTerminal is Terminal currTerminal)
            {
                var czgConfig = currTerminal.Config91;
                

                if (!currTerminal.Config.IsChanged)
                {
                    Common.Common.ShowInfo(Resources.SettingsIsNotChanged);
                    return;
                }

                // The interface flags are refreshed before `IsCurrentInterfaceDisabled` is read on
                // the next check.
                currTerminal.UpdateIsCurrentInterfaceDisabledAndWriteEnable();

                // Only a warning: the write still goes ahead even though the connection will be
                // lost.
                if (czgConfig != null && currTerminal.IsCurrentInterfaceDisabled)
                {
                    Common.Common.ShowInfo(Resources.MainForm_toolStripButtonWriteSettings_Click_Будет_отключен_протокол_по_которому_установлено_соединение__Связь_с_терминалом_будет_потеряна_);
                }
                
                if (czgConfig != null)
                {
                    var isOldImplementationFirmware = czgConfig.VerCore < (Melrevio.CZGLib.CZG.Version.CZGVersion)"7.1.0.7";
                    var isProtectionChanged = czgConfig.ProtectList.Any(p => p.InternalCircuits.IsChanged);

                    // This else-if chain shows at most one message and the first match wins, e.g.
                    // changed indication measurements on old firmware hide a digital-block change.
                    if (czgConfig.IndicationMeasurings.IsChanged && isOldImplementationFirmware)
                    {
                        Common.Common.ShowInfo(Resources.MainForm_toolStripButtonWriteSettings_Click_Были_изменения_в_пункте__Измерения_на_индикацию___Уставки_применяются_после_записи_уставок_и_перезагрузки_терминала_);
                    }
                    else if (czgConfig.BlockList.IsDigitalBlocksParamsChanged)
                    {
                        // Digital block changes always show a message; its text depends on the
                        // firmware age.
                        Common.Common.ShowInfo(isOldImplementationFirmware ? 
                            Resources.BlocksParamsChangedNeedRestartDevice 
                            : Resources.BlocksParamsChangedTerminalOutputFromWork);
                    }
                    else if (czgConfig.LogicElements.IsNeedRestartAfterUpdateConfig && isOldImplementationFirmware)
                    {
                        Common.Common.ShowInfo(Resources.NeedRestartAfterUpdate);
                    }
                    else if (czgConfig.SwitchControls.IsNeedRestartAfterUpdateConfig && isOldImplementationFirmware)
                    {
                        Common.Common.ShowInfo(Resources.NeedRestartAfterUpdateSwitchControl);
                    }
                    else if (czgConfig.Soft.IsTimeCorrectionChanged && isOldImplementationFirmware)
                    {
                        Common.Common.ShowInfo(Resources.NeedRestartAfterUpdate);
                    }
                    else if (czgConfig.Iec61850Settings.DataSets.Any(dataSet => dataSet.IsAnalogInputsChanged) || czgConfig.TermRestartAfterUpdateConfigFlag)
                    {
                        Common.Common.ShowInfo(Melrevio.Common.Properties.Resources.NeedRestartAfterDataSetUpdate);
                    }

                    // Checked outside the chain, so a protection change can add a second message
                    // after one from above.
                    if (isProtectionChanged)
                    {
                        Common.Common.ShowInfo(Resources.NeedRestartAfterUpdate);
                    }
                }
            }

            // Also reached for terminal types that are not `Terminal`, which skip all of the
            // checks above.
            WriteSettings(CurrTreeSelTerminal);
        }

        private void ConfigureOutputWindow()
        {
            // Sends the log messages at Info level and above to the event log list box.
            OutputWindowTarget target = new OutputWindowTarget(listBoxEventLog)
                                            {
                                                Name = "ArmOutputWindow",
                                                Layout =
                                                    "${date:format=dd.MM.yyyy HH\\:mm\\:ss} [${level:uppercase=true}] ${message}${newline}"
                                            };

            // The target name must match the one given to `AddTarget`, so the rule below can refer
            // to it.
            LogManager.Configuration.AddTarget("ArmOutputWindow", target);
            var rule = new NLog.Config.LoggingRule("*", LogLevel.Info, target);
            LogManager.Configuration.LoggingRules.Add(rule);
            // Without this, loggers created before now would not pick up the new rule.
            LogManager.ReconfigExistingLoggers();
        }

        private void listBoxEventLog_DrawItem(object sender, DrawItemEventArgs e)
        {
            // Index is -1 when the list is drawn with no item, so there is nothing to paint.
            if (e.Index < 0)
            {
                return;
            }

            string itemText = listBoxEventLog.Items[e.Index].ToString();
            // Matches the level text produced by the uppercase level in the output-window layout.
            bool isRedText = itemText.Contains("[ERROR]");

            var brush = isRedText ? Brushes.Red : Brushes.Black;
            e.DrawBackground();
            e.Graphics.DrawString(itemText, e.Font, brush, e.Bounds);

            // For a selected line the highlight is painted over the first text, and the text is
            // drawn again on top of it; error lines stay red instead of using the highlight text
            // colour.
            if ((e.State & DrawItemState.Selected) == DrawItemState.Selected)
            {
                e.Graphics.FillRectangle(SystemBrushes.Highlight, e.Bounds);
                e.Graphics.DrawString(itemText, e.Font, isRedText ? brush : SystemBrushes.HighlightText, e.Bounds);
            }

            e.DrawFocusRectangle();
        }
        protected override void Dispose(bool disposing)
        {
            // Releases the designer-created components before the base form disposes its own
            // resources.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
