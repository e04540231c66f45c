/*
 * Main MDI window of the logic editor: it hosts scheme editor child windows next to a docked
 * library panel and routes menu, toolbar and action commands to them. The constructor loads the
 * element library and opens any files passed in; OpenFile picks a loader by extension, creates a
 * LogicSchemeEditor child and records the path in a most-recent list that survives restarts
 * through application settings. Activating a scheme child merges its toolbar into the main one and
 * syncs the library view with that scheme. Printing tiles the active scheme across pages using the
 * _printX/_printY cursor that BeginPrint resets and PrintPage advances. Closing saves the recent
 * list and offers to save a changed library.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.IO;
using System.Xml;
using Melrevio.Licensing;
using Melrevio.CZGLib;
using LogicEditor.Graph;
using System.Drawing.Printing;
using NLog;
using LogicEditor.Graph.LogicElements;

namespace LogicEditor
{
    public partial class MainForm : Form
    {        
        #region Поля

        /// <summary>
        /// Expected root element name of a scheme XML file; CheckSchemeFormat compares it
        /// case-insensitively after trimming.
        /// </summary>
        private const string XmlTagNameElement = "Element";

        /// <summary>
        /// Image indices that mark a library tree node as a group or an element; they match the
        /// order of imageListLibrary, where key 0 is ImgGroup.bmp and key 1 is ImgElement.bmp, so
        /// changing either side alone breaks SetGUIEnableds.
        /// </summary>
        public static int ImageIndexGroup = 0;
        public static int ImageIndexElement = 1;

        /// <summary>
        /// Library file name used beside the executable when the LibraryPath setting is empty.
        /// </summary>
        private const string DefaultLibraryName = "Library.xml";

        /// <summary>
        /// Relative name, so the existence check and Help.ShowHelp resolve it against the current
        /// working directory, not the executable folder.
        /// </summary>
        private const string HelpFileName = "LogicEditor.hlp";

        /// <summary>
        /// FilterIndex is 1-based, so this selects the first filter of each dialog, the XML entry.
        /// </summary>
        private const int FilterIndexXmlFiles = 1;

        /// <summary>
        /// Joins recent paths into one settings string; a path containing this sequence would be
        /// split in two on the next load.
        /// </summary>
        private const string file_item_separator = ";!;";

        private const int MaxOpenedFileList = 10;   //Ограничение на ко-во файлов в списке открытых

        //Текущие координаты вывода картинки при печати
        private int _printX;
        private int _printY;
        /// <summary>
        /// Area occupied by the active scheme's elements, captured once per print job so every
        /// PrintPage call tiles against the same limits.
        /// </summary>
        private Rectangle _schemeBoundsForPrint;

        #endregion

        #region Конструктор

        /// <summary>
        /// Конструктор
        /// </summary>        
        public MainForm(IEnumerable<string> args)
        {
            // Must run first, since everything below touches designer-created controls such as
            // logicLibraryControl.
            InitializeComponent();            
            
            // In User mode SetGUIEnableds hides and disables the library save items and their
            // separator.
            LogicEditor.Graph.Commons.AppFormMode = FormRightsMode.User;

            // Replaces the title set by the designer.
            this.Text = "LogicSim";

            //Загрузка самой библиотеки
            FileInfo fInfo = new FileInfo(System.Windows.Forms.Application.ExecutablePath);
            string libraryPath = Properties.Settings.Default.LibraryPath;

            // An empty setting falls back to the default library file in the executable's folder.
            if (libraryPath.Equals(string.Empty))
                libraryPath = Path.Combine(fInfo.DirectoryName, DefaultLibraryName);

            // Without the file the control gets no library; SetGUIEnableds and the closing prompt
            // both test for a null library.
            if (File.Exists(libraryPath))
            {
                LogicLibrary library2 = new LogicLibrary();
                library2.Load(libraryPath);

                this.logicLibraryControl.SetLogicLibrary(library2, "4.5.0.1");
            }

            logicLibraryControl.ReadOnly = false;
            // Sets menu states once the library is in place; the context menu refreshes them again
            // each time it opens.
            SetGUIEnableds();

            // Files open in argument order and each is inserted at the top of the recent list, so
            // the last argument ends up first; MainForm_Load later appends the saved list below
            // these entries.
            foreach (string item in args)
            {
                OpenFile(item);
            }
        }
        /// <summary>
        /// Starts with no files to open.
        /// </summary>
        public MainForm() : this(new string[] { }) { }
        /// <summary>
        /// Открытие файла
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        private void OpenFile(string fileName)
        {
            // A missing file shows an error message and nothing is opened.
            if (fileName == null)
                throw new ArgumentNullException("filename");
            // The null check above throws rather than showing a message; only a path that does not
            // exist reaches this error box.
            if (!File.Exists(fileName))
            {
                MessageHelper.ShowError(null, "Файл " + fileName + " не найден.");
                return;
            }

            FileInfo fInfo = new FileInfo(fileName);
            // Extension comparisons below ignore case, so ".LSF" and ".lsf" take the same path; an
            // extension matching none of the three constants opens nothing and shows no message.
            string extension = fInfo.Extension.Trim();

            if (string.Equals(extension, Features.LsfFileExtension, StringComparison.InvariantCultureIgnoreCase))
            {
                LoadLSFFile(fileName);
            }
            else if (string.Equals(extension, Features.XmlFileExtension, StringComparison.InvariantCultureIgnoreCase) || (string.Equals(extension, Features.ArhFileExtension, StringComparison.InvariantCultureIgnoreCase)))
            {
                // Only XML files are checked for a scheme root element; archive files go straight
                // to the loader.
                if (string.Equals(extension, Features.XmlFileExtension, StringComparison.InvariantCultureIgnoreCase) && !CheckSchemeFormat(fileName))
                {
                    MessageHelper.ShowError(null, "Файл " + fileName + " не является файлом схемы.");
                }
                else
                {
                    LogicSchemeEditor editor = new LogicSchemeEditor();

                    try
                    {
                        // The library tree and MDI parent are attached before loading, so the load
                        // already sees the library.
                        editor.LibraryTreeView = logicLibraryControl.LogicLibraryTreeView;
                        editor.MdiParent = this;

                        if (string.Equals(extension, Features.XmlFileExtension, StringComparison.InvariantCultureIgnoreCase))
                        {
                            editor.LoadSchemeFromFile(fileName);
                        }
                        else
                        {
                            editor.LoadFPSchemeFromArh(fileName);
                        }

                        // The path enters the recent list only after a successful load and show; a
                        // load that throws skips it.
                        editor.Show();
                        AddFileNameToOpenedList(fileName);
                        // The cast and the version prompt run after the file is already listed, so
                        // a failure here still leaves it in the recent list and is reported
                        // through the catch below.
                        MainLogicScheme mainScheme = (MainLogicScheme)editor.LogicScheme;
                        if (mainScheme.LogicSchemeVersion != LogicSchemeVersion.LS_DEFAULT)
                        {
                            editor.SelectSchemeVersionByAskingUser();
                        }
                    }
                    catch (Exception exc)
                    {
                        MessageHelper.ShowError(exc, "Файл " + fileName + " не удалось открыть.");
                    }
                }
            }
        }

        /// <summary>
        /// Добавление имени файла в список последних
        /// </summary>
        private void AddFileNameToOpenedList(string fileName)
        {
            // Exact, case-sensitive text match; the break is needed because removing from the
            // collection while still enumerating it would make the foreach throw.
            foreach (ToolStripMenuItem item in toolStripDropDownButtonOpens.DropDownItems)
            {
                if (item.Text.Equals(fileName))
                {
                    toolStripDropDownButtonOpens.DropDownItems.Remove(item);
                    break;
                }
            }
            ToolStripMenuItem menuItem = new ToolStripMenuItem(fileName);
            menuItem.Click += toolStripMenuItemOpenedFileOpen_Click;
            // Newest first; reopening a listed file moves it to the top instead of duplicating it.
            toolStripDropDownButtonOpens.DropDownItems.Insert(0, menuItem);

            // Trims only the oldest entry: with 10 items and a new name, the count reaches 11 and
            // the bottom item is dropped, back to 10.
            if (toolStripDropDownButtonOpens.DropDownItems.Count > MaxOpenedFileList)
                toolStripDropDownButtonOpens.DropDownItems.RemoveAt(toolStripDropDownButtonOpens.DropDownItems.Count - 1);
        }

        /// <summary>
        /// Проверка файла на соответствие схеме
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        /// <returns></returns>
        private static bool CheckSchemeFormat(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("filename");
            if (!File.Exists(fileName))
                throw new FileNotFoundException();
            
            XmlDocument xmlDoc = new XmlDocument();
            // No resolver, so the document's DTD and external entities are not fetched while
            // probing the file.
            xmlDoc.XmlResolver = null;
            try
            {
                xmlDoc.Load(fileName);
                // Accepts any well-formed document whose root is named Element in any case, for
                // example <ELEMENT>.
                return xmlDoc.DocumentElement != null && xmlDoc.DocumentElement.Name.Trim().ToUpper().Equals(XmlTagNameElement.ToUpper());
            }
            catch (System.Xml.XmlException)
            {
                // Malformed XML counts as not a scheme; file access errors are not caught and
                // reach the caller.
                return false;
            }
        }

        /// <summary>
        /// Установка состояния пунктов меню и контексного меню библиотеки
        /// </summary>
        private void SetGUIEnableds()
        {
            // Delete-group is enabled only for a node showing the group image; the next line does
            // the same for elements.
            toolStripMenuItemDelGroup.Enabled =
                ((logicLibraryControl.SelectedNode != null) && (logicLibraryControl.SelectedNode.ImageIndex == ImageIndexGroup));
            toolStripMenuItemDelElement.Enabled =
                ((logicLibraryControl.SelectedNode != null) && (logicLibraryControl.SelectedNode.ImageIndex == ImageIndexElement));
            // Saving is offered only for a loaded library with unsaved changes.
            toolStripMenuItemSaveLibrary.Enabled = ((logicLibraryControl.LogicLibrary != null) && logicLibraryControl.LogicLibrary.Changed);

            if (LogicEditor.Graph.Commons.AppFormMode == FormRightsMode.User)
            {
                // Overrides the line above, so in User mode both save items stay hidden whatever
                // the library state.
                toolStripMenuItemSaveLibraryAs.Visible = toolStripMenuItemSaveLibrary.Visible = toolStripMenuItemSaveLibrary.Enabled = toolStripMenuItemSaveLibraryAs.Enabled = toolStripSeparator1.Visible = false;
            }
        }

        /// <summary>
        /// Открытие файла схемы старого формата
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        private void LoadLSFFile(string fileName)
        {
            if (fileName == null)
                throw new ArgumentNullException("filename");
            if (!File.Exists(fileName))
                throw new FileNotFoundException();

            // Status text and a marquee bar are shown for the conversion and always reset in the
            // finally block.
            toolStripStatusLabelStatusText.Text = "Подождите, идет конвертация схемы...";

            toolStripProgressBarMain.Style = ProgressBarStyle.Marquee;
            toolStripProgressBarMain.Value = 50;
            toolStripProgressBarMain.Visible = true;

            LogicSchemeEditor editor = new LogicSchemeEditor();
            List<string> logList = new List<string>();
            try
            {
                editor.LibraryTreeView = logicLibraryControl.LogicLibraryTreeView;
                editor.MdiParent = this;
                // The loader fills logList with conversion messages rather than failing on them.
                editor.LoadLSFScheme(fileName, logList);
                editor.Show();

                if (logList.Count > 0)
                {
                    // Messages are joined one per line into a single info box, e.g. ["a","b"]
                    // becomes "a" newline "b".
                    string fullMessage = logList[0];
                    for (int i = 1; i < logList.Count; i++)
                        fullMessage = fullMessage + Environment.NewLine + logList[i];
                    
                    MessageHelper.ShowInfo(fullMessage);
                }
            }
            catch (Exception exception)
            {
                // Failures here show only the exception text, unlike OpenFile, which uses
                // MessageHelper.ShowError.
                MessageBox.Show(exception.Message);
            }
            finally
            {
                logList.Clear();

                toolStripStatusLabelStatusText.Text = string.Empty;

                toolStripProgressBarMain.Style = ProgressBarStyle.Blocks;
                toolStripProgressBarMain.Value = 0;
                toolStripProgressBarMain.Visible = false;
            }
        }

        #endregion

        #region Обработчики событий

        /// <summary>
        /// Нажатие на пунке меню "Выход"
        /// </summary>
        private void toolStripMenuItemExit_Click(object sender, EventArgs e)
        {
            // Raises FormClosing, where the recent list is saved and library changes may be saved.
            Close();
        }

        /// <summary>
        /// Нажатие на пунке меню "Создать схему"
        /// </summary>
        private void toolStripMenuItemCreate_Click(object sender, EventArgs e)
        {
            LogicSchemeEditor editor = new LogicSchemeEditor();
            editor.LibraryTreeView = logicLibraryControl.LogicLibraryTreeView;
            editor.MdiParent = this;
            // The editor is shown before the version prompt so the question appears over the new
            // window.
            editor.Show();
            editor.SelectSchemeVersionByAskingUser();
        }

        /// <summary>
        /// Нажатие на пунке меню "Сохранить"
        /// </summary>
        private void toolStripMenuItemSave_Click(object sender, EventArgs e)
        {
            this.logicLibraryControl.LogicLibrary.Save();
        }

        /// <summary>
        /// Нажатие на пунке меню "Добавить группу"
        /// </summary>
        private void toolStripMenuItemAddGroup_Click(object sender, EventArgs e)
        {
            logicLibraryControl.AddGroup();
        }

        /// <summary>
        /// Нажатие на пунке меню "Удалить группу"
        /// </summary>
        private void toolStripMenuItemDelGroup_Click(object sender, EventArgs e)
        {
            // Also wired to the "delete element" context item, so both items call
            // DeleteSelectedGroup on the selected node.
            logicLibraryControl.DeleteSelectedGroup();
        }

        /// <summary>
        /// Нажатие на пунке меню "Параметры"
        /// </summary>
        private void toolStripMenuItemOptions_Click(object sender, EventArgs e)
        {
            using (OptionsForm frm = new OptionsForm())
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // After settings change, each open scheme editor re-applies all scheme
                    // properties; other child window types are skipped.
                    foreach (LogicSchemeEditor editor in this.MdiChildren.OfType<LogicSchemeEditor>())
                    {
                        editor.SetSchemeProperties(SchemeProperties.All);
                    }
                }
            }             
        }

        /// <summary>
        /// Нажатие на пункте меню свойств элемента из библиотеки
        /// </summary>
        private void toolStripMenuItemElementProperties_Click(object sender, EventArgs e)
        {
            logicLibraryControl.ShowSelectedElementProperties();
        }
        
        /// <summary>
        /// Нажатие на пункте меню Сохранить библиотеку как...
        /// </summary>
        private void toolStripMenuItemSaveLibraryAs_Click(object sender, EventArgs e)
        {
            saveFileDialog1.FilterIndex = FilterIndexXmlFiles;
            // Pre-fills the dialog with the library's current path; Cancel leaves the library
            // untouched.
            saveFileDialog1.FileName = this.logicLibraryControl.LogicLibrary.FileName;
            if (saveFileDialog1.ShowDialog() == DialogResult.OK)
                this.logicLibraryControl.LogicLibrary.Save(saveFileDialog1.FileName);
        }
        
        /// <summary>
        /// Нажатие на пункте меню Открыть
        /// </summary>
        private void toolStripMenuItemOpen_Click(object sender, EventArgs e)
        {
            // Clears the placeholder name the designer assigns to the dialog.
            openFileDialog1.FileName = "";
            openFileDialog1.FilterIndex = FilterIndexXmlFiles;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
            {
                OpenFile(openFileDialog1.FileName);
            }
        }

        /// <summary>
        /// Окна каскадом
        /// </summary>
        private void toolStripMenuItemCascade_Click(object sender, EventArgs e)
        {
            // This and the tile handlers below are shared by the Windows menu and the toolbar
            // buttons.
            LayoutMdi(MdiLayout.Cascade);
        }

        /// <summary>
        /// Окна упорядоченно по вертикали
        /// </summary>
        private void toolStripMenuItemTileVert_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileVertical);
        }

        /// <summary>
        /// Окна упорядоченно по горизонтали
        /// </summary>
        private void toolStripMenuItemTileHoriz_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.TileHorizontal);
        }

        /// <summary>
        /// Упорядочить иконки открытых окон
        /// </summary>
        private void toolStripMenuItemArrangeIcons_Click(object sender, EventArgs e)
        {
            LayoutMdi(MdiLayout.ArrangeIcons);
        }

        /// <summary>
        /// Свернуть все открытые окна
        /// </summary>
        private void toolStripMenuItemMinimizeAll_Click(object sender, EventArgs e)
        {
            foreach (Form child in this.MdiChildren)
            {
                child.WindowState = FormWindowState.Minimized;
            }
        }

        /// <summary>
        /// Показать или скрыть библиотеку элементов
        /// </summary>
        
        private void toolStripMenuItemLibraryView_Click(object sender, EventArgs e)
        {
            // Only the panel is toggled; pnlLogicLibrary_VisibleChanged updates the menu check
            // mark.
            pnlLogicLibrary.Visible = !pnlLogicLibrary.Visible;
        }

        private void toolStripMenuItemOpenedFileOpen_Click(object sender, EventArgs e)
        {
            ToolStripMenuItem item = sender as ToolStripMenuItem;
            if (item != null)
            {
                // Recent items carry the full path as their text, so the text is reopened
                // directly.
                OpenFile(item.Text);
            }
        }

        /// <summary>
        /// Закрытие формы
        /// </summary>
        private void MainForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // Every dropdown item is a ToolStripMenuItem created by this form, so the cast holds;
            // the list is saved before the library prompt.
            Properties.Settings.Default.OpenedFiles = string.Join(file_item_separator, toolStripDropDownButtonOpens.DropDownItems.Cast<ToolStripMenuItem>().Select(item => item.Text).ToArray());
            Properties.Settings.Default.Save();

            if (this.logicLibraryControl.LogicLibrary != null && this.logicLibraryControl.LogicLibrary.Changed)
            {
                // Yes/No only, so this prompt cannot cancel the close; No discards library
                // changes.
                if (MessageBox.Show("Библиотека была изменена. Сохранить изменения?", "Внимание!", MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
                    this.logicLibraryControl.LogicLibrary.Save();
            }
        }

        /// <summary>
        /// Загрузка списка открывавшихся файлов
        /// </summary>
        private void MainForm_Load(object sender, EventArgs e)
        {
            // Empty entries are dropped, so an empty setting adds nothing and "a;!;b" yields two
            // items; these are appended and not trimmed to MaxOpenedFileList.
            string[] files = Properties.Settings.Default.OpenedFiles.Split(new string[] { file_item_separator }, StringSplitOptions.RemoveEmptyEntries);
            foreach (string item in files)
            {
                ToolStripMenuItem menuItem = new ToolStripMenuItem(item);
                menuItem.Click += toolStripMenuItemOpenedFileOpen_Click;
                toolStripDropDownButtonOpens.DropDownItems.Add(menuItem);
            }
        }

        /// <summary>
        /// Отркрытие контекстного меню библиотеки
        /// </summary>
        private void contextMenuStripLibrary_Opening(object sender, CancelEventArgs e)
        {
            // Refreshes enabled states for the node selected at the moment the menu opens.
            SetGUIEnableds();
        }

        /// <summary>
        /// Обработчик активации дочернего окна Logic Editor (схемы)
        /// </summary>
        private void MainForm_MdiChildActivate(object sender, EventArgs e)
        {
            if (this.ActiveMdiChild is LogicSchemeEditor)
            {
                // The child's MergeIndex values place its toolbar items among the main ones; the
                // window buttons carry indexes 16–19 for this.
                ToolStripManager.Merge((this.ActiveMdiChild as LogicSchemeEditor).toolStripElementEditor, toolStripMain);
                // the library lists the elements the active scheme's kind may use
                logicLibraryControl.SetUsageInScheme((this.ActiveMdiChild as LogicSchemeEditor).LogicType);
                // and the scheme takes the elements of the configuration version the library shows
                (this.ActiveMdiChild as LogicSchemeEditor).ConfigVersion = logicLibraryControl.ConfigVersion;
            }
        }

        /// <summary>
        /// Обработчик пунка меню "О программе"
        /// </summary>
        private void toolStripMenuItemHelpAbout_Click(object sender, EventArgs e)
        {
            using (AboutForm frm = new AboutForm())
            {
                frm.ShowDialog();    
            }            
        }

        /// <summary>
        /// Обработчик пунка меню "Помощь по программе"
        /// </summary>
        private void toolStripMenuItemAppHelp_Click(object sender, EventArgs e)
        {
            if (System.IO.File.Exists(HelpFileName))
                Help.ShowHelp(this, HelpFileName);
            else
                MessageBox.Show("Не найден файл справки.",System.Windows.Forms.Application.ProductName,MessageBoxButtons.OK,MessageBoxIcon.Error);
        }

        /// <summary>
        /// Обработчик нажатия на Предварительный просмотр
        /// </summary>
        private void actPrintPreview_Execute(object sender, EventArgs e)
        {
            printPreviewDialog1.Document = printDocument1;
            printPreviewDialog1.ShowDialog();
        }

        /// <summary>
        /// Обработка вывода графики в принтер
        /// </summary>
        private void printDocument1_PrintPage(object sender, System.Drawing.Printing.PrintPageEventArgs e)
        {
            // Without an active scheme editor nothing is drawn and HasMorePages stays false,
            // ending the job after this page.
            LogicSchemeEditor activeEditor = this.ActiveMdiChild as LogicSchemeEditor;
            if (activeEditor == null) return;

            Graphics g = e.Graphics;
            g.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.AntiAlias;

            //Масштабирование отображаемой схемы
            System.Drawing.Drawing2D.Matrix initMatrix = g.Transform;

            // Scaling makes the page draw scheme coordinates directly; the transform is saved
            // above and restored at the end.
            g.ScaleTransform(activeEditor.SchemeScaleFactor, activeEditor.SchemeScaleFactor);

            // Page size in scheme units: margins of 700×1000 at scale 0.5 cover 1400×2000 of the
            // scheme.
            Rectangle printArea = new Rectangle(_printX, _printY,
                (int)Math.Round(e.MarginBounds.Size.Width / activeEditor.SchemeScaleFactor),
                (int)Math.Round(e.MarginBounds.Size.Height / activeEditor.SchemeScaleFactor));

            //Выводим фрагмент схемы на принтер
            activeEditor.DrawSchemeOnPrinter(g, printArea, e.MarginBounds.Location);            

            //Работа с координатами
            e.HasMorePages = true;
            // Tiles go left to right, then down. With bounds Right 3000, Bottom 2500 and 1400×2000
            // tiles, pages start at x 0, 1400, 2800 in rows y 0 and 2000, giving six pages.
            _printX += printArea.Width;
            // Tiling always starts at the origin, not at the bounds' left or top edge.
            if (_printX >= _schemeBoundsForPrint.Right)
            {
                _printX = 0;
                _printY += printArea.Height;

                if (_printY >= _schemeBoundsForPrint.Bottom)
                {
                    e.HasMorePages = false;
                }
            }                

            //Восстановление масштаба
            g.Transform = initMatrix;
        }

        /// <summary>
        /// Событие начала печати
        /// </summary>
        private void printDocument1_BeginPrint(object sender, PrintEventArgs e)
        {
            LogicSchemeEditor activeEditor = this.ActiveMdiChild as LogicSchemeEditor;
            if (activeEditor == null) return;

            // Resetting here lets each preview or print run start again from the first tile.
            _printX = 0;
            _printY = 0;

            // Fixes the limits for the whole job; edits during printing are not picked up.
            _schemeBoundsForPrint = activeEditor.LogicScheme.GetBoundsUsedByElements();
        }

        /// <summary>
        /// Обработка нажатия кнопки "Параметры страниц"
        /// </summary>
        private void actPrintPageSetup_Execute(object sender, EventArgs e)
        {            
            pageSetupDialog1.Document = printDocument1;
            if (pageSetupDialog1.ShowDialog() == DialogResult.OK)
            {                
                // Later previews and prints use these settings.
                printDocument1.DefaultPageSettings = pageSetupDialog1.PageSettings;
            }  
        }

        /// <summary>
        /// Обработка нажатия кнопки "Печать"
        /// </summary>
        private void actPrintDocument_Execute(object sender, EventArgs e)
        {
            printDialog1.AllowSomePages = true;
            printDialog1.Document = printDocument1;
            if (printDialog1.ShowDialog() == DialogResult.OK)
            {
                // Print raises BeginPrint and then PrintPage until HasMorePages is false.
                printDocument1.Print();   
            }  
        }

        /// <summary>
        /// Обновление состояния действия печати
        /// </summary>
        private void actPrintPageSetup_Update(object sender, EventArgs e)
        {
            (sender as Crad.Windows.Forms.Actions.Action).Enabled = this.ActiveMdiChild is LogicSchemeEditor;
        }

        /// <summary>
        /// Обновление состояния действия печати
        /// </summary>
        private void actPrintDocument_Update(object sender, EventArgs e)
        {
            (sender as Crad.Windows.Forms.Actions.Action).Enabled = this.ActiveMdiChild is LogicSchemeEditor;
        }

        /// <summary>
        /// Обновление состояния действия просмотра
        /// </summary>
        private void actPrintPreview_Update(object sender, EventArgs e)
        {
            (sender as Crad.Windows.Forms.Actions.Action).Enabled = this.ActiveMdiChild is LogicSchemeEditor;
        }

        /// <summary>
        /// Отображение формы
        /// </summary>
        private void MainForm_Shown(object sender, EventArgs e)
        {
            // Without run permission the user is told, given the options dialog to set the licence
            // path, and the form closes whatever that dialog returns.
            if (!Program.PermissionsToRunProgramExist)
            {
                MessageBox.Show("У вас нет прав для запуска данной программы. Приложение будет закрыто. Укажите путь к файлу лицензии в настройках.",
                    System.Windows.Forms.Application.ProductName + " [Ошибка при запуске приложения]",
                    MessageBoxButtons.OK, MessageBoxIcon.Error);

                using (OptionsForm frm = new OptionsForm())
                {
                    if (frm.ShowDialog() == DialogResult.OK)
                    {

                    }
                }

                MessageBox.Show("У вас нет прав для запуска данной программы. Приложение будет закрыто.",
                    System.Windows.Forms.Application.ProductName + " [Ошибка при запуске приложения]", MessageBoxButtons.OK, MessageBoxIcon.Error);
                // Closing runs FormClosing, so the recent list is still saved.
                Close();
            }
       
        }

        private void toolStripButtonCloseLibraryPanel_Click(object sender, EventArgs e)
        {
            // VisibleChanged clears the menu check mark.
            this.pnlLogicLibrary.Visible = false;
        }

        private void pnlLogicLibrary_VisibleChanged(object sender, EventArgs e)
        {
            // Keeps the check mark in step whether the panel was hidden by the menu or by the
            // close button.
            toolStripMenuItemLibraryView.Checked = this.pnlLogicLibrary.Visible;
        }

        private void pnlLogicLibrary_Enter(object sender, EventArgs e)
        {
            // Header colours mimic an active caption while focus is inside the panel; the designer
            // starts it inactive.
            tlStrpLogicLibraryHeader.BackColor = SystemColors.ActiveCaption;
            tlStrpLogicLibraryHeader.ForeColor = SystemColors.ActiveCaptionText;
        }

        private void pnlLogicLibrary_Leave(object sender, EventArgs e)
        {
            tlStrpLogicLibraryHeader.BackColor = SystemColors.InactiveCaption;
            tlStrpLogicLibraryHeader.ForeColor = SystemColors.InactiveCaptionText;
        }

        private void actSaveLogicScheme_Execute(object sender, EventArgs e)
        {
            // Shared by the Save menu item and toolbar button through the same action, including
            // Ctrl+S.
            LogicSchemeEditor editor = this.ActiveMdiChild as LogicSchemeEditor;

            if (editor == null)
                return;

            editor.SaveScheme();
        }

        private void actSaveLogicScheme_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action actionSender = (Crad.Windows.Forms.Actions.Action)sender;

            // Enabled only while the active child is a scheme editor, which is the same condition
            // the print actions use.
            actionSender.Enabled = (this.ActiveMdiChild is LogicSchemeEditor);
        }
        #endregion
    }
}
