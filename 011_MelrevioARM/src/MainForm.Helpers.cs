/*
 * Partial class of the main window holding the glue between terminals, child forms and the menus.
 * When a terminal reports a new configuration, it passes that configuration to the open forms that
 * depend on it, adds the terminal's state node and turns the write and report commands back on. It
 * also keeps the terminal menu tree in order: it finds a terminal's root node and removes form
 * nodes and empty groups. It tracks child forms through the shared _forms registry, CurrentForm
 * and the m_LastForms history, and cleans up their toolbars and tasks when they close. The rest
 * passes memory-map subscriptions to the terminal's memory reader, builds settings-report file
 * names and guards the refresh button while a report is being generated.
 */
using System;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using NLog;
using WeifenLuo.WinFormsUI.Docking;

using Syrotec.AltFXtension;

using Melrevio.ARM.Forms;
using Melrevio.ARM.Forms2;
using Melrevio.ARM.Properties;
using Melrevio.ARMForms;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.ShIni;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.CZGForms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.UUtils;

using Clipboard = System.Windows.Forms.Clipboard;
using Guid = System.Guid;
using TerminalE3 = Melrevio.ARMLib.Terminals.TerminalE3;
using MemoryMap = Melrevio.ARMLib.MemoryMap;

namespace Melrevio.ARM
{
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber
    {
        #region Helpers

        /// <summary>
        /// Handler for Terminal.OnUpdateConfigComplete/on delegate
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void MainForm_UpdateConfigHandler(object sender, TerminalE3.UpdateConfigEventHandlerArgs e)
        {
            // Only configuration events raised by a TerminalE3 terminal are handled; any other
            // sender is ignored.
            var terminal = sender as TerminalE3.Terminal;
            if (terminal == null)
                return;

            // This can only keep or clear WriteEnabled, never set it: if the main form's allowed
            // modes forbid writing, the terminal becomes read-only whatever it reported.
            terminal.WriteEnabled = terminal.WriteEnabled && FormAllowsModes.WriteEnabled;

            //Обновляем отображенные формы
            for (int i = 0; i < _forms.Count; i++)
            {
                //Отправка обновленной конфигурации
                if (_forms[i] != null && _forms[i] is ITerminalSupport)
                {
                    // The tab title is saved before UpdateConfig and restored afterwards, so any
                    // tab-text change the form makes while applying the new configuration or
                    // leaving the updating state is undone.
                    var title = _forms[i].TabText;
                    //Если форма принадлежит данному терминалу, обновляем её
                    if (((ITerminalSupport) _forms[i]).Term == sender)
                    {
                        //Передача конфигурации форме, которая зависит от конфигурации ее терминала
                        ((ITerminalSupport) _forms[i]).UpdateConfig((TerminalE3.Terminal) sender, e.NewConfig);
                        // Clearing IsUpdating here tells the form the configuration has been
                        // delivered.
                        _forms[i].IsUpdating = false;
                        _forms[i].TabText = title;
                    }
                }
            }

            //Обновление отображаемой редактируемой схемы
            if (CurrentForm is ICzgDocumentView)
                ((ICzgDocumentView) CurrentForm).UpdateView();

            //Обновление открытых форм, зависящих от конфигурации
            foreach (var configDependForm in m_ConfigDependForms)
            {
                // Unlike the loop above, there is no terminal check here, so every entry in
                // m_ConfigDependForms receives this terminal's configuration.
                configDependForm.UpdateConfig((TerminalE3.Terminal) sender, e.NewConfig);
                // Only entries that are BaseForm have an updating flag to clear.
                if (configDependForm is BaseForm)
                    (configDependForm as BaseForm).IsUpdating = false;
            }

            // The success handler runs the same three steps as RefreshMenuItems: it ends the
            // updating state, marks the update complete and refreshes the main menu for this
            // terminal.
            terminal.UpdateConfigCompleteHandler += (o, args) =>
                                                        {
                                                            terminal.SettingsUpdating = false;
                                                            terminal.SettingsUpdateComplete = true;
                                                            SetEnableMainMenuItems(terminal, false);
                                                        };
            // On failure the refresh button is turned back on so the user can retry, and
            // SettingsUpdateComplete is left untouched.
            terminal.ErrorUpdateConfigCompleteHandler += (o, args) =>
                                                            {
                                                                toolStripButtonRefreshSettings.Enabled = true;
                                                                terminal.SettingsUpdating = false; 
                                                            };

            // The state node is added only if no root node with the same text exists, which
            // prevents duplicates across repeated updates; nothing is added while offline.
            if (((TerminalE3.Terminal) sender).TermStateNode != null && !(ExistRootTreeNodeByText(treeViewTermStates, ((TerminalE3.Terminal) sender).TermStateNode.Text)) && !IsOffline)
                treeViewTermStates.Nodes.Add(((TerminalE3.Terminal) sender).TermStateNode);

            if (e.NewConfig.Versions.GetVersion(CZGVersionType.CZG) >= (CZGVersion)"4.0.2.0")
                SetTerminalWriteEnabled(terminal);

            // The status form shown during the update is closed before the completion is logged.
            terminal.StatusFormManager.CloseForm();
            Log.Info(Common.Properties.Resources.Melrevio_ARM_StrConfigUpdating, terminal.GetCaption());

            // This chained assignment sets every listed menu item, toolbar button and the
            // terminal's CanWriteUIFlag to true in one statement; emulForm_EmulFlagChangeHandler
            // later reads CanWriteUIFlag.
            toolStripMenuItemWriteProgram.Enabled = terminal.CanWriteUIFlag =
                        toolStripMenuItem103Report.Enabled = toolStripMenuItem104Report.Enabled =
                        toolStripMenuItemASUReport.Enabled = toolStripMenuItemModbusReport.Enabled =
                        toolStripButtonSettingsReport.Enabled = toolStripButtonPrintSettings.Enabled =
                        toolStripMenuItemPrintSettings.Enabled = toolStripMenuItemSettingsReport.Enabled =
                        toolStripMenuItemSettingsReportExcel.Enabled = settingSheetToolStripMenuItem.Enabled = true;
        }
        /// <summary>
        /// Performs the same completion steps as the success handler in
        /// MainForm_UpdateConfigHandler, for callers that have a sender in hand; senders that are
        /// not TerminalE3 terminals are ignored.
        /// </summary>
        private void RefreshMenuItems(object sender)
        {
            TerminalE3.Terminal terminal;
            if ((terminal = sender as TerminalE3.Terminal) == null)
                return;
            terminal.SettingsUpdating = false;
            terminal.SettingsUpdateComplete = true;
            SetEnableMainMenuItems(terminal, false);
        }

        /// <summary>
        /// Проверяет наличие корневого элемента в дереве терминалов по заданному тексту
        /// </summary>
        /// <param name="treeView">Дерево</param>
        /// <param name="nodeText">Текст</param>
        /// <returns>Наличие</returns>
        private bool ExistRootTreeNodeByText(TreeView treeView, string nodeText)
        {
            // Only root-level nodes are compared, using an exact ordinal string match; child nodes
            // with the same text do not count.
            return treeView.Nodes.Cast<TreeNode>().Any(node => node.Text.Equals(nodeText));
        }

        /// <summary>
        /// Удаляет узлы с формами от терминала mDebugSh
        /// </summary>
        /// <param name="terminal">Терминал</param>
        private void DeleteNodesForDebugSh(TerminalE3.Terminal terminal)
        {
            // The terminal's root node is kept, and all of its children are removed one at a time
            // from the front until none remain.
            var node = GetTerminalNode(terminal);
            if (node == null)
                return;
            while (node.Nodes.Count > 0)
                node.Nodes.RemoveAt(0);
        }

        /// <summary>
        /// Удаление форм, в содержании которых присутствует ошибка
        /// </summary>
        /// <param name="terminal"></param>
        private void DeleteNodesForIncorrectConfiguration(TerminalE3.Terminal terminal)
        {
            // Class names of the forms that are kept when the configuration is wrong; at present
            // this is only the settings form.
            var form2Format = new[]
            {
                TerminalForm.frmSetting
            };
            var node = GetTerminalNode(terminal);
            if (node == null)
                return;
            // The children are copied to a list first, because nodes are removed from the same
            // collection while it is being walked.
            var formsChilds = node.Nodes.OfType<TreeNode>().ToList();
            foreach (var child in formsChilds)
            {
                var ixlMenuChild = child.Tag as ARMMenuInfo;
                // A child is kept only if its tag is ARMMenuInfo carrying an XmlForm whose
                // ClassName equals one of the names above; every other child is removed, including
                // groups and untagged nodes.
                if (ixlMenuChild != null && ixlMenuChild.XmlData is XmlForm && form2Format.Any(x => ixlMenuChild != null && x.ToString().Equals((ixlMenuChild.XmlData as XmlForm)?.ClassName)))
                    continue;
                // A local copy is captured so that the delegate removes this iteration's node.
                var child1 = child;
                this.InvokeControlAction(() => node.Nodes.Remove(child1));
            }
        }

        /// <summary>
        /// Возвращает дочерний элемент, указывающую на терминал (Element).
        /// </summary>
        /// <param name="terminal">Указатель на терминал</param>
        /// <returns>Корневой элемент TreeNode, что представляет собой выбранный терминал</returns>
        private TreeNode GetTerminalNode(BaseTerminal terminal)
        {
            // Only root-level nodes are searched, and the first one whose menu info refers to the
            // same terminal instance is returned; null means the terminal has no node in the tree.
            for (int i = 0; i < treeViewTerminalMenu.Nodes.Count; i++)
                if (treeViewTerminalMenu.Nodes[i].Tag is ARMMenuInfo &&
                    ((ARMMenuInfo) treeViewTerminalMenu.Nodes[i].Tag).Terminal == terminal)
                    return treeViewTerminalMenu.Nodes[i];
            return null;
        }

        /// <summary>
        /// Удаляет форму только из дерева меню
        /// </summary>
        /// <param name="treeNode">Корневой узел</param>
        /// <param name="terminalForm">Узел, который нужно удалить</param>
        private void RemoveFormFromTreeNode(TreeNode treeNode, Melrevio.Common.Types.TerminalForm terminalForm)
        {
            // Matches form entries that carry no terminal and whose XmlForm class name equals the
            // enum name; a matched node is removed without its subtree being searched.
            if (treeNode.Tag is ARMMenuInfo &&
                ((ARMMenuInfo) treeNode.Tag).Terminal == null &&
                ((ARMMenuInfo) treeNode.Tag).XmlData is XmlForm &&
                ((XmlForm)((ARMMenuInfo) treeNode.Tag).XmlData).ClassName.Equals(terminalForm.ToString()))
            {
                treeNode.TreeView.InvokeControlAction(tree => tree.Nodes.Remove(treeNode));
                return;
            }
            // Otherwise the search goes depth-first into every child.
            for (int i = 0; i < treeNode.Nodes.Count; i++)
                RemoveFormFromTreeNode(treeNode.Nodes[i], terminalForm);
        }

        /// <summary>
        /// Удаление пустых групп из дерева элементов
        /// </summary>
        /// <param name="treeNode">Корневой элемент</param>
        private void RemoveEmptyGroupsFromTreeNode(TreeNode treeNode)
        {
            // A group node with no children removes itself through Invoke on the form, so the tree
            // is changed on the UI thread.
            if (treeNode.Tag is XmlGroup && treeNode.Nodes.Count == 0)
            {
                this.Invoke((Action) treeNode.Remove);
                return;
            }
            // The children are copied first, because a child may remove itself during the
            // recursion.
            var childs = treeNode.Nodes.Cast<TreeNode>().ToList();
            foreach (var child in childs)
                RemoveEmptyGroupsFromTreeNode(child);
        }

        /// <summary>
        /// Добавление формы в список последних активных
        /// </summary>
        /// <param name="form">Форма</param>
        private void AppendLastActiveForm(BaseForm form)
        {
            // Forms not registered in _forms are never recorded in the history.
            if (form == null || _forms.GetForm(form.FormID) == null)
                return;

            // The form is moved to the end, so the list stays free of duplicates, ordered from
            // oldest to most recently activated, and capped at five. For example, [A,B,C,D,E]
            // becomes [A,C,D,E,B] when B is activated; activating F then gives six entries, and A
            // is dropped.
            m_LastForms.RemoveAll(f => f == form);
            m_LastForms.Add(form);

            if (m_LastForms.Count > 5)
                m_LastForms.RemoveAt(0);
        }

        /// <summary>
        /// Applies one display style and text-image layout to every item of every ToolStrip in the
        /// top panel.
        /// </summary>
        private void SetToolStripButtonDisplayStyles(ToolStripItemDisplayStyle style, TextImageRelation textimagerelation)
        {
            for (int i = 0; i < toolStripContainer.TopToolStripPanel.Controls.Count; i++)
            {
                Control c = toolStripContainer.TopToolStripPanel.Controls[i];
                ToolStrip ts = c as ToolStrip;
                if (ts != null)
                {
                    for (int j = 0; j < ts.Items.Count; j++)
                    {
                        // Non-label items give null from the as-cast, so they always differ from
                        // toolStripActiveSettingGroup and are styled; only that one label keeps
                        // its own style.
                        if (ts.Items[j] as ToolStripLabel != toolStripActiveSettingGroup)
                        {
                            ts.Items[j].DisplayStyle = style;
                            ts.Items[j].TextImageRelation = textimagerelation;
                        }
                    }
                }
            }
        }

        private void SetTerminalWriteEnabled(TerminalE3.Terminal terminal)
        {
            // Gathers the menu entries of the terminal's forms from its subtree; a terminal with
            // no tree node is left unchanged.
            var termForm = new List<ARMMenuInfo>();
            var node = GetTerminalNode(terminal);
            if (node == null)
                return;

            GetTerminalFormsFromTree(ref termForm, node);
            foreach (ARMMenuInfo menuInfo in termForm)
            {
                if (menuInfo.XmlData is XmlForm)
                {
                    // Only the settings form entry is affected.
                    if (((XmlForm) (menuInfo.XmlData)).ClassName == TerminalForm.frmSetting.ToString())
                    {
                        if (!terminal.WriteEnabled)
                        {
                            Log.Info(terminal.GetCaption() + ": " + Common.Properties.Resources.Melrevio_ARM_ReportStr56);
                            // Only the Write bit is cleared from the entry's mode, and the other
                            // FormMode flags are kept.
                            menuInfo.TermFormMode &= ~FormMode.Write;
                        }
                        // These flags depend on the terminal selected in the tree, not on the
                        // terminal passed in. Writing requires that the selected terminal is
                        // write-enabled, not in emulation, online, and that no ADC form is open.
                        actWriteSettings.Enabled = m_CurrTreeSelTerminal != null &&
                                                   m_CurrTreeSelTerminal.WriteEnabled &&
                                                   !m_CurrTreeSelTerminal.Emulation &&
                                                   m_CurrTreeSelTerminal.WorkMode ==
                                                   TerminalE3.TerminalWorkMode.Online &&
            !BaseTerminal.FormADCOpened;
                        importSettingsToolStripMenuItem.Enabled = importFromXmlToolStripMenuItem.Enabled = actWriteSettings.Enabled;
                        toolStripMenuItemADCParamMode.Enabled =m_CurrTreeSelTerminal != null && 
                                                    m_CurrTreeSelTerminal.WorkMode == TerminalE3.TerminalWorkMode.Online &&
                                                    m_CurrTreeSelTerminal is TerminalE3.Terminal &&
            ((TerminalE3.Terminal)m_CurrTreeSelTerminal).Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.1.0.0" && ((TerminalE3.Terminal)m_CurrTreeSelTerminal).Config91.BlockList.OfType<CzgSensorBlock2>().Any() && !m_CurrTreeSelTerminal.Emulation && !BaseTerminal.FormADCOpened;
                    }
                }
            }
        }

        /// <summary>
        /// Возвращает очередную форму эмуляции
        /// </summary>
        /// <returns>Форма эмуляции</returns>
        private BaseForm GetEmulationForm()
        {
            // Returns the first form, in _forms order, that is any of the four emulation form
            // types, or null if none is open.
            for (int i = 0; i < _forms.Count; i++)
            {
                if (_forms[i] is EmulIMOSForm)
                    return _forms[i];
                if (_forms[i] is EmulIMOSForm2)
                    return _forms[i];
                if (_forms[i] is EmulLogicForm)
                    return _forms[i];
                if (_forms[i] is EmulLogicForm2)
                    return _forms[i];
            }
            return null;
        }

        /// <summary>
        /// Handler on form change emul flag
        /// </summary>
        /// <param name="sender">Instance</param>
        /// <param name="e">Args</param>
        private void emulForm_EmulFlagChangeHandler(object sender, EventArgs e)
        {
            //Устанавливаем доступность основных функций
            actWriteSettings.Enabled = m_CurrTreeSelTerminal != null
                                       && m_CurrTreeSelTerminal.WriteEnabled
                                       && !m_CurrTreeSelTerminal.Emulation
                                       && m_CurrTreeSelTerminal.WorkMode == TerminalE3.TerminalWorkMode.Online &&
                                        !BaseTerminal.FormADCOpened;
            // A selected terminal of another type gives null here, as does no selection.
            var terminal = m_CurrTreeSelTerminal as TerminalE3.Terminal;
            // Comparing with true turns a null terminal or a null ShConfigFile into false; setting
            // sets can be written only if any exist and the terminal's CanWriteUIFlag is set.
            toolStripMenuItemWriteSet.Enabled = actWriteSettings.Enabled && terminal?.ShConfigFile?.SettingSetList.Any() == true &&
                                                terminal.CanWriteUIFlag && !terminal.Emulation;
            importSettingsToolStripMenuItem.Enabled = importFromXmlToolStripMenuItem.Enabled = actWriteSettings.Enabled;
            // Same conditions as in SetTerminalWriteEnabled, except that an open ADC form is not
            // checked here.
            toolStripMenuItemADCParamMode.Enabled = terminal!=null && terminal.WorkMode == TerminalE3.TerminalWorkMode.Online && terminal.Config.Versions[CZGVersionType.CZG] >= (CZGVersion)"4.1.0.0" && terminal.Config91.BlockList.OfType<CzgSensorBlock2>().Any() && !terminal.Emulation;
        }

        /// <summary>
        /// Handler child form command
        /// </summary>
        /// <param name="sender">Instance</param>
        /// <param name="e">Args</param>
        private void childForm_FormToolStateChangeHandler(object sender, FormToolStateChangeEventArgs e)
        {
            // Notifications from unknown forms, or from the form that is already current, change
            // nothing.
            BaseForm form = _forms.GetForm(e.FormID);
            if (form == null || CurrentForm == form)
                return;

            //Если текущая форма имеет панель инструментов - скрываем её
            if (CurrentForm is IToolStripMenuSupport &&
                e.ToolState == FormToolState.Active)
                ((IToolStripMenuSupport)CurrentForm).FormToolStrip.Visible = false;

            //Setting/hiding form toolstrip menu
            if (form is IToolStripMenuSupport)
                switch (e.ToolState)
                {
                    // Enabled leaves the toolbar's visibility as it is.
                    case FormToolState.Enabled:
                        break;
                    case FormToolState.Active:
                        ((IToolStripMenuSupport)form).FormToolStrip.Visible = true;
                        break;
                    case FormToolState.Disabled:
                        ((IToolStripMenuSupport)form).FormToolStrip.Visible = false;
                        break;
                }

            // Only Active changes CurrentForm; Disabled only hides the toolbar.
            if (e.ToolState == FormToolState.Active)
                CurrentForm = form;
        }

        /// <summary>
        /// Handler on child form destroying
        /// </summary>
        /// <param name="sender">Instance</param>
        /// <param name="e">Args</param>
        private void childForm_BeforeDestroyHandler(object sender, BeforeDestroyEventArgs e)
        {
            //Поиск окна по ID
            BaseForm form = _forms.GetForm(e.FormID);
            if (form != null)
            {
                // The form leaves the registry first, so later lookups by its ID return null.
                _forms.Remove(form);

                //If form contains some tasks - remove them
                if (form is ICommandSubscriber)
                {
                    // Tasks are checked against the file manager of the terminal selected in the
                    // tree; a task that file manager still tracks is kept even if it belongs to
                    // the closing form.
                    TerminalE3.Terminal terminal = m_CurrTreeSelTerminal as TerminalE3.Terminal;
                    // The task list is copied because tasks are removed from it inside the loop.
                    foreach (ARMTask task in ApplicationCore.TaskList.ToArray())
                    {
                        bool TaskInFileMan = terminal != null &&
                                             terminal.fileManager.FindTaskByARMTask(task.ID) != null;
                        if (task.FormID == form.FormID && !TaskInFileMan)
                            ApplicationCore.TaskList.Remove(task.ID);
                    }
                }

                //Удаление панели инструментов
                if (form is IToolStripMenuSupport)
                {
                    IToolStripMenuSupport tsms = form as IToolStripMenuSupport;
                    // Items are hidden and disposed over a copied array, since disposing a
                    // ToolStripItem detaches it from its owner's Items collection.
                    tsms.FormToolStrip.Items.OfType<ToolStripItem>().ToArray()
                        .Each(x =>
                                  {
                                      x.Visible = false;
                                      x.Dispose();
                                  });
                    // The toolbar may be docked on any of the four panels, so each panel is
                    // checked before the strip itself is disposed.
                    if (toolStripContainer.TopToolStripPanel.Controls.Contains(tsms.FormToolStrip))
                        toolStripContainer.TopToolStripPanel.Controls.Remove(tsms.FormToolStrip);
                    if (toolStripContainer.LeftToolStripPanel.Controls.Contains(tsms.FormToolStrip))
                        toolStripContainer.LeftToolStripPanel.Controls.Remove(tsms.FormToolStrip);
                    if (toolStripContainer.RightToolStripPanel.Controls.Contains(tsms.FormToolStrip))
                        toolStripContainer.RightToolStripPanel.Controls.Remove(tsms.FormToolStrip);
                    if (toolStripContainer.BottomToolStripPanel.Controls.Contains(tsms.FormToolStrip))
                        toolStripContainer.BottomToolStripPanel.Controls.Remove(tsms.FormToolStrip);
                    tsms.FormToolStrip.Dispose();
                }

                //Удаление его из истории последних закрытых форм
                m_LastForms.RemoveAll(f => f == form);
                // If the closing form was the active document, the most recently used remaining
                // form is activated; with an empty history, nothing is activated.
                if (m_LastForms.Count > 0)
                {
                    //и переключение на него
                    DockContent lastForm = m_LastForms.Last();
                    if (dockPanelMain.ActiveDocument == form)
                        lastForm.Activate();
                }
                RemoveFormFromNavigate(form);
            }

            //Установка доступа к функциям оконного меню
            toolStripMenuItemScreenShot.Enabled = toolStripButtonPrntScr.Enabled =
                (dockPanelMain.DocumentsCount > 0) && CurrTreeSelTerminal != null;
        }
        #endregion // Helpers

        #region Memory Map

        private void memMapForm_ActionMemMapHandler(object sender, MemMapForm.ActionMemInfoEventArgs e)
        {
            // The sender is also the memory subscriber, so only MemMapForm senders are accepted.
            if (!(sender is MemMapForm))
                return;

            //Если конфигурация не пришла, то выполняться ничего не должно
            CzgConfigBase config = e.Terminal.Config;
            // Without a configuration, no memory read is registered or removed.
            if (config == null)
                return;
            switch (e.ActionMemInfo)
            {
                case MemMapForm.ActionMemInfo.Add:
                    // A read is described by address, count and period and is registered under the
                    // subscriber and the entry ID; Del passes the same values to remove it.
                    e.Terminal.MemoryReader.Add(new MemoryMap.MemReaderInfo(e.MemInfo.Adress, e.MemInfo.Count, e.MemInfo.Period),
                                                (MemoryMap.ISubscriber) sender, e.MemInfo.ID);
                    break;
                case MemMapForm.ActionMemInfo.Del:
                    e.Terminal.MemoryReader.Remove(new MemoryMap.MemReaderInfo(e.MemInfo.Adress, e.MemInfo.Count,
                                                                     e.MemInfo.Period), (MemoryMap.ISubscriber) sender,
                                                   e.MemInfo.ID);
                    break;
                // Modify requests are accepted but do nothing.
                case MemMapForm.ActionMemInfo.Mod:
                    break;
            }
        }
        #endregion //Memory Map

        #region Reports

        /// <summary>
        /// Создание отчета об уставках по параметрам из диалогу.
        /// </summary>
        /// <param name="sender">The object that is responsible for the event</param>
        private void ReportWaitObject_WaitCompleteHandler(object sender)
        {
            // The wait object carries every report parameter; both handlers forward them to
            // GenerateSettingsReport in the same way.
            ReportWaitObject rwo = (ReportWaitObject) sender;

            GenerateSettingsReport(rwo.Terminal, rwo.ReportFileName, rwo.ToPrint, rwo.IsMailMaker);
        }

        private void ReportWaitObject_WaitCompleteHandler2(object sender)
        {
            ReportWaitObject rwo = (ReportWaitObject)sender;

            GenerateSettingsReport(rwo.Terminal, rwo.ReportFileName, rwo.ToPrint, rwo.IsMailMaker);
        }

        /// <summary>
        /// Возвращает имя файла для сохранения отчета об уставках
        /// </summary>
        /// <param name="terminal">Терминал, для которого генерируется отчет</param>
        /// <returns>Имя файла для сохранения</returns>
        private string GetReportSettingsFileName(TerminalE3.Terminal terminal)
        {
            CZGClient client = terminal.Config.CzgVersion < (CZGVersion)"4.1.0.0" ? 
                ((CzgConfigBase) terminal.Config81)?.Client :
                terminal.Config is CzgConfig2 ? 
                    ((CzgConfig2)terminal.Config).Client :
                    null;
            if (client == null)
                return null;
            string terminalSystem = string.Empty;
            // A terminal that is not Unique gets a system suffix with the Half value as two
            // digits, so a value of 1 appears as "01".
            if (client.Half != EHalf.Unique)
                terminalSystem = string.Format(Common.Properties.Resources.Melrevio_ARM_TerminalSystem__0_, ((int)client.Half).ToString("00"));
            // The name is the report prefix, the delivery name, an underscore, the client name,
            // the optional system suffix and a timestamp in the format _yyyy.MM.dd_HH-mm-ss.
            // Slashes become hyphens before the whole name passes through
            // RemoveInvalidFileNameChars, and no extension is added here.
            return Path.Combine(
                terminal.DefaultSettingReportsDirectory,
                Common.Common.RemoveInvalidFileNameChars(
                        Common.Properties.Resources.Melrevio_ARM_ReportStr1 +
                            client.DeliveryName.Replace("/", "-") + "_" +
                            client.Name.Replace("/", "-") +
                            terminalSystem +
                            DateTime.Now.ToString("_yyyy.MM.dd_HH-mm-ss")
                    )
                );
        }

        /// <summary>
        /// Запускает формирование отчета
        /// </summary>
        /// <param name="terminal">Терминал</param>
        private void ReportGeneratingStart(TerminalE3.Terminal terminal)
        {
            // Paired with ReportGeneratingEnd: refreshing the settings is blocked while the
            // terminal generates a report.
            toolStripButtonRefreshSettings.Enabled = false;
            terminal.ReportGenerating = true;
        }

        /// <summary>
        /// Обрабатывает окончание формирования отчета
        /// </summary>
        /// <param name="sender">Отправитель</param>
        /// <param name="e">Аргументы события</param>
        private void reportGenerator_Completed(object sender, AsyncCompletedEventArgs e)
        {
            // The outcome is only logged; an error does not stop the cleanup below.
            if (e.Error != null)
                Log.Error(Resources.MainForm_reportGenerator_CompletedWithErrorMsg, e.Error.Message);
            else
                Log.Info(Resources.MainForm_reportGenerator_CompletedMsg);

            // Cleanup uses the terminal selected now, which may differ from the one that started
            // the report; while offline, the button and the flag are not reset here.
            var terminal = CurrTreeSelTerminal as TerminalE3.Terminal;
            if (!IsOffline)
                ReportGeneratingEnd(terminal);
        }

        /// <summary>
        /// Завершает формирование отчета об уставках
        /// </summary>
        /// <param name="terminal">Терминал</param>
        private void ReportGeneratingEnd(TerminalE3.Terminal terminal)
        {
            toolStripButtonRefreshSettings.Enabled = true;
            // With a null terminal only the refresh button is turned back on.
            if (terminal != null)
                terminal.ReportGenerating = false;
        }
        #endregion //Reports

    }
}
