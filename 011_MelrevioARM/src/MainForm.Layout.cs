/*
 * Connects the main window's menu and toolbar commands to terminal operations. These include
 * queuing the terminal files a report needs, reading and writing firmware and logic files, opening
 * forms, and keeping the tab navigation menu in step with the open forms. Packets that arrive on
 * other threads are marshalled onto the UI thread and handed to ApplicationCore until the shutdown
 * sequence started by DestroyApp raises m_ExitFlag. Panel sizes, panel visibility and the toolbar
 * position are stored as attributes of one XML root element, and LoadSettings reads back the same
 * attribute names that SaveSettings writes. Most terminal commands act on the terminal selected in
 * the tree and return early when the selection is not a Terminal.
 */
using System;
using System.Data;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using WeifenLuo.WinFormsUI.Docking;
using DockContent = WeifenLuo.WinFormsUI.Docking.DockContent;
using AboutForm = LogicEditor.AboutForm;
using Melrevio.ARM.Forms2;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.Data;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.Licensing;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.ARMLib.Terminals;
using NLog;
using System.Reflection;
using Terminal = Melrevio.ARMLib.Terminals.TerminalE3.Terminal;


namespace Melrevio.ARM {
    public sealed partial class MainForm : Form, ISettingsSupport, ICommandSubscriber {

        #region Запускает формирование отчета

        /// <summary>
        /// Запускает формирование отчета
        /// </summary>
        /// <param name="terminal">Терминал</param>
        /// <param name="fileName">Имя файла</param>
        /// <param name="toPrint">Выводить ли на печать</param>
        /// <param name="isMailMaker">Признак активации Почтальона</param>
        private void BeginReportGenerating(Terminal terminal, String fileName, Boolean toPrint = false, Boolean isMailMaker = false) {
            // One wait object is passed to every task queued below and is also stored on the
            // terminal; the print and mail flags travel with it to the completion handler.
            var waitObject = new ReportWaitObject(terminal, fileName) { ToPrint = toPrint, IsMailMaker = isMailMaker };

            terminal.ReportWaitObject = waitObject;

            // The CZG version read here decides which files are queued and which completion
            // handler runs.
            CZGVersion version = terminal.Config.Versions[CZGVersionType.CZG];

            if (terminal.Config.Versions[CZGVersionType.CZG] < "4.1.0.0") {
                waitObject.WaitCompleteHandler += ReportWaitObject_WaitCompleteHandler;
            }
            else {
                waitObject.WaitCompleteHandler += ReportWaitObject_WaitCompleteHandler2;
            }

            if (terminal.FullCzgName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullCzgName, terminal.FullCzgName, waitObject);
            }

            //Начиная с версии 4.0.3.0 настройки вычисляются динамически
            if (terminal.FullDzgName != String.Empty && version < "4.0.3.0") {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullDzgName, terminal.FullDzgName, waitObject);
            }

            if (terminal.FullLzgName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLzgName, terminal.FullLzgName, waitObject);
            }

            if (version < "4.1.0.0") {

                if (terminal.FullMainRunName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullMainRunName, terminal.FullMainRunName, waitObject);
                }

                if (terminal.FullMainMapName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullMainMapName, terminal.FullMainMapName, waitObject);
                }

                if (terminal.FullMnuName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullMnuName, terminal.FullMnuName, waitObject);
                }

                if (terminal.FullMvnName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullMvnName, terminal.FullMvnName, waitObject);
                }

                // Sh has a tighter bound than the rest of this group: like DZG, it is read only
                // below 4.0.3.0.
                if (terminal.FullShName != String.Empty && terminal.Config.Versions[CZGVersionType.CZG] < "4.0.3.0") {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullShName, terminal.FullShName, waitObject);
                }

                if (terminal.FullAdcBnmName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullAdcBnmName, terminal.FullAdcBnmName, waitObject);
                }

                if (terminal.FullLoadAdcRunName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLoadAdcRunName, terminal.FullLoadAdcRunName, waitObject);
                }

                if (terminal.FullStartlcdName != String.Empty) {
                    terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullStartlcdName, terminal.FullStartlcdName, waitObject);
                }
            }

            if (terminal.FullShRtbName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullShRtbName, terminal.FullShRtbName, waitObject);
            }

            if (terminal.FullLsfName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLsfName, terminal.FullLsfName, waitObject);
            }

            if (terminal.FullLogName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLogName, terminal.FullLogName, waitObject);
            }


            if (terminal.FullLsfName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLsfName, terminal.FullLsfName, waitObject);
            }

            if (terminal.FullLsfName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLsfName, terminal.FullLsfName, waitObject);
            }

            if (terminal.FullXmlName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullXmlName, terminal.FullXmlName, waitObject);
            }

            if (terminal.FullMainPrjName != String.Empty) {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullMainPrjName, terminal.FullMainPrjName, waitObject);
            }

            if (version >= "4.1.0.0") {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullCoreArhName, terminal.FullCoreArhName, waitObject);
            }

            if (version >= "4.5.0.9" && version != "5.0.0.0" && version != "5.0.0.1") {
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullRsxXmlName, terminal.FullRsxXmlName, waitObject);
                terminal.fileManager.AddTask((Int32)AskFileTasks.ReadTerminalFile, 0, FileOperationType.File2Database, terminal.FullLzgXmlName, terminal.FullLzgXmlName, waitObject);
            }
        }

        #endregion BeginReportGenerating

        #region Управление закладкой окна навигации по формам

        /// <summary>
        /// Добавление пункта меню перехода в окне навигации соответствующее открытой закладке
        /// </summary>
        /// <param name="form">Форма в окне адрес которой записывается в Tag пункта меню</param>
        private void AddFormToNavigate(BaseForm form)
        {
            // Only forms that implement ITerminalSupport and have a non-null terminal get an
            // entry. Other forms get no navigation item, so RemoveFormFromNavigate finds nothing
            // to remove for them.
            if (!(form is ITerminalSupport) || ((ITerminalSupport)form).Term == null) {
                return;
            }

            // The label pairs the terminal id, zero-padded to three digits, with the tab text:
            // terminal 7 on tab "Log" gives "[007][Log]", and longer ids are not cut. Term is cast
            // to BaseTerminal, so a terminal of another type throws here.
            var item = contextMenuStripNavigate.Items.Add(
                "[" + ((BaseTerminal)((ITerminalSupport)form).Term).TerminalId.ToString().PadLeft(3, '0') + "]["
                + form.TabText + "]"
                );
            // The Tag holds the form reference; RemoveFormFromNavigate and menuItemNavigate_Click
            // both find the form through it.
            item.Tag = form;
            ((ToolStripMenuItem)item).CheckOnClick = true;
            item.Click += menuItemNavigate_Click;
            // Every tracked form shows this same shared menu on its tab, so right-clicking any tab
            // lists all registered terminal forms.
            form.TabPageContextMenuStrip = contextMenuStripNavigate;
        }

        /// <summary>
        /// Удаление пункта меню перехода из окна навигации, пункт выбирается по Tag
        /// </summary>
        /// <param name="form">Форма, адрес которой записан в Tag пункта меню</param>
        private void RemoveFormFromNavigate(BaseForm form)
        {
            // Tags are compared by reference, and only the first matching item is removed. A form
            // that was never added leaves the menu unchanged.
            for (var itemIndex = 0; itemIndex < contextMenuStripNavigate.Items.Count; itemIndex++) {
                if (contextMenuStripNavigate.Items[itemIndex].Tag == form) {
                    contextMenuStripNavigate.Items.RemoveAt(itemIndex);
                    return;
                }
            }
        }

        /// <summary>
        /// Активация формы по выбору пункта из окна навигации
        /// Адрес формы считывается из Tag пункта окна навигации
        /// </summary>
        /// <param name="sender">Подписчик</param>
        /// <param name="e">Данные события</param>
        private void menuItemNavigate_Click(object sender, EventArgs e) {
            // The Tag is cast straight to BaseForm, so every item that reaches this point must
            // have been created by AddFormToNavigate.
            if (!(sender is ToolStripItem)) {
                return;
            }

            ((BaseForm)((ToolStripItem)sender).Tag).Activate();
        }
        #endregion Управление закладкой окна навигации по формам

        #region Обработчик события нажатия на кнопку в дереве меню/панели инструментов

        /// <summary>
        /// Обработчик события нажатия на кнопку в дереве меню/панели инструментов
        /// </summary>
        /// <param name="sender">Объект,вызвавший обработчик</param>
        /// <param name="e">Аргументы</param>
        private void navigatorButtonItem_Click(object sender, EventArgs e) {
            var menuInfo = ((ToolStripItem)sender).Tag as ARMMenuInfo;
            // If the Tag is not an ARMMenuInfo, both values are null and nothing happens.
            // Otherwise ClassName must name a TerminalForm member, because the check below parses
            // it with Enum.Parse, which throws on an unknown name. A current form of a different
            // kind is closed before the new one opens.
            var xmlForm = menuInfo?.XmlData as XmlForm;

            // если открывается форма другого типа, текущая форма закрывается
            if (CurrentForm != null && xmlForm != null && ((TerminalForm)Enum.Parse(typeof(TerminalForm), xmlForm.ClassName)) != CurrentForm.TerminalForm) {
                ((Form)CurrentForm).Close();
            }

            // A form is opened only for E3 Terminal instances, and the same ARMMenuInfo from the
            // Tag is passed on.
            if (menuInfo != null && menuInfo.Terminal is Terminal) {
                OpenForm((Terminal)menuInfo.Terminal, ((ToolStripItem)sender).Tag as ARMMenuInfo);
            }
        }//endmethod

        #endregion Обработчик события нажатия на кнопку в дереве меню/панели инструментов

        #region Обработчик входных данных

        /// <summary>
        /// Обработчик входных данных
        /// </summary>
        private void ThisHandleMethod(object sender, PacketHandleEventArgs e) {
            // When called off the UI thread, Invoke re-enters this method on the UI thread and
            // blocks the caller until the packet has been handled there.
            if (InvokeRequired) {
                var d = new EventHandler<PacketHandleEventArgs>(ThisHandleMethod);

                // Disposing is checked first, but the form can still be disposed before Invoke
                // runs. That ObjectDisposedException is logged as a warning and the packet is
                // dropped.
                if (!Disposing) {
                    try
                    {
                        Invoke(d, new object[] { sender, e });
                    }
                    catch (ObjectDisposedException )
                    {
                        Log.Warn(ARMForms.Properties.Resources.ADCServiceFormNew_Handle_OperationFailed);
                    }
                }
            } else if (!m_ExitFlag) {
                // A packet still queued when the exit flag is up is dropped: pumping messages then
                // would take the quit message of the closing main form (Mono's DoEvents keeps it).
                if (ApplicationCore != null) {
                    // With no ApplicationCore the packet is dropped, but window messages are still
                    // pumped below.
                    ApplicationCore.HandleData(sender, e);
                }
                // DoEvents processes pending window messages after each packet, so the window
                // keeps repainting while a stream of packets is handled.
                Application.DoEvents();
            }
        }//endmethod

        #endregion Обработчик входных данных

        #region Загрузка и сохранение состояния панелей

        void ISettingsSupport.LoadSettings(string fileName) {
            // If the file does not exist, the current layout stays as it is.
            if (!File.Exists(fileName)) {
                return;
            }

            var xmlDoc = new XmlDocument();
            // With no resolver, external DTDs and entities referenced by the file are not fetched.
            xmlDoc.XmlResolver = null;
            // Any parse or conversion error stops loading at that point and is shown to the user;
            // for example, a width of "abc" makes Convert.ToInt32 throw. Values applied before the
            // error remain in effect.
            try {
                xmlDoc.Load(fileName);
                var rootElement = xmlDoc.DocumentElement;
                if (rootElement == null) {
                    return;
                }

                // Each attribute is optional, and an absent one keeps the panel's current value.
                if (rootElement.Attributes[TermPanelWidthAttributeName] != null) {
                    panelLeft.Width = Convert.ToInt32(rootElement.Attributes[TermPanelWidthAttributeName].Value);
                }

                if (rootElement.Attributes[StatePanelWidthAttributeName] != null) {
                    panelRight.Width = Convert.ToInt32(rootElement.Attributes[StatePanelWidthAttributeName].Value);
                }

                if (rootElement.Attributes[LogPanelHeightAttributeName] != null) {
                    panelBottom.Height = Convert.ToInt32(rootElement.Attributes[LogPanelHeightAttributeName].Value);
                }

                if (rootElement.Attributes[TermPanelVisibleAttributeName] != null)
                {
                    var res = Convert.ToBoolean(rootElement.Attributes[TermPanelVisibleAttributeName].Value);
                    // A false value closes the panel by calling the toolbar button's own click
                    // handler. A true value does nothing, so loading never reopens a panel.
                    if (!res) {
                        toolStripButtonCloseLeftPanel_Click(toolStripButtonCloseLeftPanel, EventArgs.Empty);
                    }
                }

                if (rootElement.Attributes[StatePanelVisibleAttributeName] != null)
                {
                    var res = Convert.ToBoolean(rootElement.Attributes[StatePanelVisibleAttributeName].Value);
                    if (!res)
                    {
                        toolStripButtonCloseRightPanel_Click(toolStripButtonCloseRightPanel, EventArgs.Empty);
                    }
                }

                if (rootElement.Attributes[LogPanelVisibleAttributeName] != null)
                {
                    var res = Convert.ToBoolean(rootElement.Attributes[LogPanelVisibleAttributeName].Value);
                    if (!res)
                    {
                        toolStripButtonCloseBottomPanel_Click(toolStripButtonCloseBottomPanel, EventArgs.Empty);
                    }
                }

                // Загрузка координат панели инструментов для горизонтальной панели инструментов
                Point point = toolStrip.Location;
                // The position starts from the toolbar's current location, so a missing X or Y
                // keeps its present value.
                if (rootElement.Attributes[ToolStripXAttributeName] != null)
                {
                    point.X = Convert.ToInt32(rootElement.Attributes[ToolStripXAttributeName].Value);
                }

                if (rootElement.Attributes[ToolStripYAttributeName] != null)
                {
                    point.Y = Convert.ToInt32(rootElement.Attributes[ToolStripYAttributeName].Value);
                }
                
                // Установка местоположения панелей управления
                if (Properties.Settings.Default.ToolStripMode == 0)
                {
                    // ToolStripMode 0 ignores the saved position: the main toolbar goes to the
                    // top-left corner and the add-on toolbar sits directly below it.
                    toolStrip.Location = new Point(0, 0);
                    toolStripMainAddon.Location = new Point(0, toolStrip.Height);
                }
                else
                {
                    // In any other mode the add-on bar sits at (3,0), and a saved position on row
                    // 0 that would overlap it is pushed right. With an add-on width of 120, a
                    // saved (50,0) becomes (123,0), while (50,25) is kept.
                    toolStripMainAddon.Location = new Point(3, 0);
                    if (point.X < toolStripMainAddon.Width + 3 && point.Y == 0)
                    {
                        // Подвигаем панель, чтобы не закрывать дополнительную панель инструментов
                        point.X = toolStripMainAddon.Width + 3;
                    }
                    toolStrip.Location = new Point(point.X, point.Y);
                }
            }
            catch (Exception ex) {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantLoadFormSettings, ex);
            }
        }//endmethod

        /// <summary>
        /// Each value is written as an attribute of one root element, using the attribute names
        /// that LoadSettings reads.
        /// </summary>
        void ISettingsSupport.SaveSettings(string fileName) {
            var xmlDoc = new XmlDocument();
            try {
                // The declaration is appended first so that it comes before the root element.
                xmlDoc.AppendChild(xmlDoc.CreateXmlDeclaration("1.0", "UTF-8", null));
                var rootElement = xmlDoc.CreateElement(RootTagName);
                xmlDoc.AppendChild(rootElement);

                var termPanelWidthAttribute = xmlDoc.CreateAttribute(TermPanelWidthAttributeName);
                termPanelWidthAttribute.Value = panelLeft.Width.ToString();
                rootElement.Attributes.Append(termPanelWidthAttribute);

                var statePanelWidthAttribute = xmlDoc.CreateAttribute(StatePanelWidthAttributeName);
                statePanelWidthAttribute.Value = panelRight.Width.ToString();
                rootElement.Attributes.Append(statePanelWidthAttribute);

                var logPanelHeightAttribute = xmlDoc.CreateAttribute(LogPanelHeightAttributeName);
                logPanelHeightAttribute.Value = panelBottom.Height.ToString();
                rootElement.Attributes.Append(logPanelHeightAttribute);

                var termPanelVisibleAttr = xmlDoc.CreateAttribute(TermPanelVisibleAttributeName);
                // Visible.ToString yields "True" or "False", which Convert.ToBoolean in
                // LoadSettings parses back.
                termPanelVisibleAttr.Value = panelLeft.Visible.ToString();
                rootElement.Attributes.Append(termPanelVisibleAttr);

                var statePanelVisibleAttr = xmlDoc.CreateAttribute(StatePanelVisibleAttributeName);
                statePanelVisibleAttr.Value = panelRight.Visible.ToString();
                rootElement.Attributes.Append(statePanelVisibleAttr);

                var logPanelVisibleAttr = xmlDoc.CreateAttribute(LogPanelVisibleAttributeName);
                logPanelVisibleAttr.Value = panelBottom.Visible.ToString();
                rootElement.Attributes.Append(logPanelVisibleAttr);

                var resAtribute = xmlDoc.CreateAttribute(ResolutionAttributeName);
                // The primary screen size is written as width x height, for example "1920x1080".
                resAtribute.Value = Screen.PrimaryScreen.Bounds.Width + "x" + Screen.PrimaryScreen.Bounds.Height;
                rootElement.Attributes.Append(resAtribute);

                var toolStripXAttribute = xmlDoc.CreateAttribute(ToolStripXAttributeName);
                toolStripXAttribute.Value = toolStrip.Location.X.ToString();
                rootElement.Attributes.Append(toolStripXAttribute);

                var toolStripYAttribute = xmlDoc.CreateAttribute(ToolStripYAttributeName);
                toolStripYAttribute.Value = toolStrip.Location.Y.ToString();
                rootElement.Attributes.Append(toolStripYAttribute);
                // Save overwrites the file. Any failure while building or saving, such as an
                // unwritable path, is reported through ShowError rather than thrown.
                xmlDoc.Save(fileName);
            }
            catch (Exception ex) {
                Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_CantSaveFormSettings, ex);
            }
        }//endmethod

        #endregion Загрузка и сохранение состояния панелей

        #region Спец-распорядитель по выгрузке ресурсов

        /// <summary>
        /// Спец-распорядитель по выгрузке
        /// внутренних ресурсов системы
        /// </summary>
        private void DestroyApp() {
            // Any earlier destroyer is disposed before a new one is built over _forms and started.
            if (destroyer != null) {
                destroyer.Dispose();
            }
            destroyer = new AppDestroyer(_forms);
            destroyer.DestroyedHandler += destroyer_DestroyedHandler;
            destroyer.Start();
        }//endmethod

        /// <summary>
        /// Runs when the destroyer reports completion. The user is logged out first, and then
        /// m_ExitFlag is raised, after which ThisHandleMethod drops incoming packets.
        /// </summary>
        private void destroyer_DestroyedHandler(object sender, EventArgs e) {
            ExitUserFromSystem();
            m_ExitFlag = true;
        }//endmethod

        #endregion Спец-распорядитель

        #region Записать/прочитать прошивку в терминал

        /// <summary>
        /// записывает прошивку в терминал
        /// </summary>
        private void toolStripMenuItemWriteFirmWare_Click(object sender, EventArgs e) {
            // Works only on the terminal selected in the tree; any other kind of selection does
            // nothing.
            var terminal = m_CurrTreeSelTerminal as Terminal;

            if (terminal == null) {
                return;
            }

            // The menu item's Tag carries the file type. CoreHex selects a whole-image write
            // (ArhType.Entire) limited to the terminal's CZG file name; any other value selects a
            // core write of CoreArhFile.
            var fileType = Convert.ToInt32(((ToolStripItem)sender).Tag);

            if (fileType == ((Int32)FileType.CoreHex))
            {
                // The filter pattern is a bare file name, so the dialog lists only files with
                // exactly that name.
                openFileDialog.Filter = string.Format("{0}|{1}", Path.GetFileName(terminal.TerminalInfo.CZG_NAME_), Path.GetFileName(terminal.TerminalInfo.CZG_NAME_));
            } else {
                openFileDialog.Filter = $"{CoreArhFile}|{CoreArhFile}";
            }

            if (openFileDialog.ShowDialog() == DialogResult.OK) {

                // Nothing is written if the dialog is cancelled. Otherwise Write receives the
                // archive type, the chosen path and the current user name.
                terminal.ArhControlObject.Write(fileType == ((Int32)FileType.CoreHex) ? ArhType.Entire : ArhType.Core, openFileDialog.FileName, userName);
            }
        }//endmethod

        /// <summary>
        /// читает прошивку из терминала
        /// </summary>
        private void toolStripMenuItemReadFirmWare_Click(object sender, EventArgs e) {
            var terminal = m_CurrTreeSelTerminal as Terminal;

            if (terminal == null) {
                return;
            }

            // FilterIndex counts from 1, so the fifth filter of the save dialog is preselected.
            saveFileDialog.FilterIndex = 5;
            if (saveFileDialog.ShowDialog() != DialogResult.OK) {
                return;
            }

            // The Tag is read only after the user confirms a path, and it maps CoreHex to Entire
            // exactly as the write command does.
            var fileType = Convert.ToInt32(((ToolStripItem)sender).Tag);

            terminal.ArhControlObject.Read(((Int32)FileType.CoreHex) == fileType ? ArhType.Entire : ArhType.Core, saveFileDialog.FileName);
        }//endmethod

        #endregion Записать/прочитать прошивку в терминал


        private void toolStripMenuItem1_Click(object sender, EventArgs e) {
            // Writes every public property of ResourceHelper to a text file, one per line: the
            // name padded to 50 characters, then " = " and the value. The file is overwritten on
            // each run.
            using (TextWriter writer = new StreamWriter(@"d:\ToTranslate.txt", false, Encoding.Default)) {
                Type type = typeof(ResourceHelper);
                var prop = type.GetProperties();
                object rh = null; // ResourceHelper is static: its properties are read without an instance
                foreach (var p in prop) {
                    writer.WriteLine("{0} = {1}", p.Name.PadRight(50, ' '), p.GetValue(rh, null));
                }

            }
        }

        /// <summary>
        /// Просмотр руководства по использованию программы
        /// </summary>
        private void toolStripMenuItemHelpContent_Click(object sender, EventArgs e)
        {

            // Mobile hosts open the bundled PDF through the shell's default handler and return
            // before the help-file branch. A missing PDF is reported along with its full path.
            if (HostApplicationType == HostApplicationType.Mobile)
            {
                # region Показывает pdf-файл руководства пользователя
            
                string reportName = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, @"HELP\Lapnu.PDF");
            
                if (File.Exists(reportName)) {
                    Process.Start(reportName);
                } else {
                    Common.Common.ShowError(Common.Properties.Resources.Melrevio_Main_FileNotFound, reportName);
                }
                return;

                #endregion
            }

            // Other hosts take the help file name from the resources, and a blank name shows
            // nothing.
            string manName = ResourceHelper.GetParameter(CommonParamType.HelpFile).ToString();
            if (manName.Trim() != string.Empty)
            {
                Help.ShowHelp(this, manName);
            }
        }

        /// <summary>
        /// Просмотр "О программе"
        /// </summary>
        private void toolStripMenuItemAbout_Click(object sender, EventArgs e)
        {
            var aboutForm = new AboutForm();
            // Close runs in finally whether or not ShowDialog throws.
            try
            {
                aboutForm.ShowDialog();
            }
            finally
            {
                aboutForm.Close();
            }
        }

        /// <summary>
        /// Запуск проводника
        /// </summary>
        private void toolStripMenuItemOpenExplorer_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;

            //недоступность функции для демо-режима
            if (_licenseInfo.ActionTimeEnabled) {
                // The explorer opens only for a Terminal that is in Online mode.
                if (terminal == null || terminal.WorkMode != TerminalWorkMode.Online) {
                    return;
                }

                // The ARMMenuInfo is built by hand with ExplorerForm as its class name, giving
                // OpenForm the same kind of argument that navigatorButtonItem_Click passes from a
                // menu entry.
                OpenForm(terminal, new ARMMenuInfo(new XmlForm(string.Empty, TerminalForm.ExplorerForm.ToString()), FormMode.All, CurrTreeSelTerminal));
            }
        }

        /// <summary>
        /// Выбор для считывания файла логики
        /// </summary>
        private void toolStripMenuItemReadLogic_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;

            if (terminal == null) {
                return;
            }

            // The handler is subscribed before the read is queued and unsubscribes itself on
            // completion, so each read writes one log message.
            terminal.FileReaderObject.SingleWaitCompleteHandler += FileReaderObject_LogicCompleteHandler;
            // The source is the path on the terminal, and the local copy goes to FullTerminalDir
            // followed by the file name.
            terminal.FileReaderObject.AddFileToRead(WaitFiles.Xml, terminal.FullXmlName, terminal.FullTerminalDir + Path.GetFileName(terminal.FullXmlName));
        }

        /// <summary>
        /// Запись сообщения о загрузке логики в протокол работы
        /// </summary>
        private void FileReaderObject_LogicCompleteHandler(object sender) {
            // The terminal is looked up again from the current tree selection when the read
            // completes. If no Terminal is selected at that moment, the handler neither
            // unsubscribes nor logs.
            var terminal = CurrTreeSelTerminal as Terminal;

            if (terminal == null) {
                return;
            }
            terminal.FileReaderObject.SingleWaitCompleteHandler -= FileReaderObject_LogicCompleteHandler;

            Log.Info(Common.Properties.Resources.Melrevio_ARM_LogicLoaded);
        }

        /// <summary>
        /// Выбор для Записи файла логики
        /// </summary>
        private void toolStripMenuItemWriteLogic_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;

            if (terminal == null) {
                return;
            }

            // The dialog preselects the logic file's name, and the file the user picks is written
            // to the terminal's FullXmlName.
            openFileDialog.FileName = Path.GetFileName(terminal.FullXmlName);

            if (openFileDialog.ShowDialog() == DialogResult.OK) {

                terminal.FileWriterObject.SingleWaitCompleteHandler += FileWriterObject_WriteCompleteHandler;
                // The message is queued together with the subscription above, to which
                // FileWriterObject_WriteCompleteHandler is attached.
                _fileWriteHandlerMessageQueue.Enqueue(Common.Properties.Resources.Melrevio_ARM_LogicWritten);

                terminal.FileWriterObject.AddFileToWrite(WaitFiles.Xml, openFileDialog.FileName, terminal.FullXmlName);
            }
        }

        /// <summary>
        /// Ограничивает ширину панели терминалов половиной ширины формы
        /// </summary>
        private void panelLeft_Resize(object sender, EventArgs e) {
            // For example, with a form width of 1000 and the panel dragged to 600, the panel is
            // set back to 500. The limit is not applied while the window is minimized.
            if (WindowState != FormWindowState.Minimized && panelLeft.Width > Width / 2) {
                panelLeft.Width = Width / 2;
            }
        }//endmethod

        /// <summary>
        /// Открытие формы для создания набора настроек терминала
        /// </summary>
        private void toolStripMenuItemWriteSet_Click(object sender, EventArgs e) {
            var terminal = CurrTreeSelTerminal as Terminal;
            if (terminal == null) {
                return;
            }

            // The write happens only if the dialog returns OK, the selected index changed and the
            // user confirms; on any other path the terminal is left untouched.
            using (var setSettingForm = new SettingSetForm { Term = terminal }) {
                if (setSettingForm.ShowDialog() == DialogResult.OK && setSettingForm.IndexIsChanged()) {
                    if (Common.Common.ShowInfoYesNo(Common.Properties.Resources.RequestContinue) == DialogResult.Yes) {
                        try {
                            // The write menu items and the refresh button are disabled and
                            // CanWriteUIFlag is cleared before writing. They are not re-enabled in
                            // this method, even when WriteSettingSet throws.
                            toolStripMenuItemWriteSet.Enabled = toolStripMenuItemWriteProgram.Enabled = toolStripButtonRefreshSettings.Enabled = false;
                            terminal.CanWriteUIFlag = false;
                            terminal.ShConfigFile.WriteSettingSet(setSettingForm.ActiveIndex);
                        }
                        catch (Exception ex) {
                            Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_MFWriteSettingsError, ex);
                        }
                    }
                }
            }
        }

        /// <summary>
        /// When the ADC service form closes, SetEnableMainMenuItems is called with false for the
        /// terminal selected in the tree.
        /// </summary>
        public void ADCServiceFormClosed(object sender, FormClosedEventArgs e) {
            SetEnableMainMenuItems(CurrTreeSelTerminal, false);
        }
    }//endclass
}//endnamespace
