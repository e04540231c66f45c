/*
 * Two-pane file manager: the left pane lists local drives and folders through System.IO, and the
 * right pane lists a terminal's folders and files, so files can be copied, deleted and renamed in
 * either direction. Terminal folders come from a local tree file. InitializeConfig parses it into
 * TreeDirList, a flat pre-order list of TermTreeNode items whose ID equals their index, and
 * EnterToItem walks that list to show subfolders. Folder listings, uploads, downloads, deletes and
 * renames on the terminal are all sent to the terminal's fileManager under ExplorerTaskID, with
 * this form as the reply object, and IFileWaitObject.Handle applies each finished FileTask to the
 * panes. A terminal listing runs as ChangeDir, then one GetFileInfo per entry; answers are counted
 * in currentTermDirFileCount against currentDirFileCount and buffered in fileList until
 * GetFileFromList shows them. Column widths and the last local folder are read from an XML file in
 * the constructor and written back on FormClosing.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Resources;
using System.Text;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMLib;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.Archiver;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.Common.Properties;
using static Melrevio.Common.Types;
using Melrevio.CZGLib.CZG;
using NLog;
using Melrevio.UUtils;
using Melrevio.ARMLib.Terminals;
using System.Globalization;


namespace Melrevio.ARM
{
    using Common = Melrevio.Common.Common;

    /// <summary>
    /// The ListView rows carry meaning of their own: ImageIndex tells a file, folder, '..' or drive
    /// row apart, and Tag holds a DriveInfo, DirectoryInfo, FileInfo or TermTreeNode that the
    /// navigation handlers act on.
    /// </summary>
    public class ExplorerForm : BaseForm, IFileWaitObject, ISettingsSupport, ITerminalSupport, IFontSupport, ICommandSubscriber
    {
        /// <summary>
        /// Carries the target terminal folder into OnChangeDir. That method reads only DirName and
        /// sends the form's own FormID with the request.
        /// </summary>
        public class ChangeDirEventArgs
        {
            public int FormID;
            public string DirName = string.Empty;

            public ChangeDirEventArgs(string dirname, int formid)
            {
                DirName = dirname;
                FormID = formid;
            }
        }

        public delegate void ChangeDirEventHandler(object sender, ChangeDirEventArgs e);
        /// <summary>
        /// Receives info entries for names skipped because of bad characters or long paths, and for
        /// a finished terminal listing.
        /// </summary>
        private readonly NLog.Logger Log = NLog.LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Terminal folder now listed, kept with a trailing separator as EnterToItem sets it, for
        /// example 'C:\DATA\'. Handle tests answers against it in both forms because
        /// Path.GetDirectoryName('C:\DATA\A.TXT') gives 'C:\DATA' without the separator. Paths for
        /// new terminal requests are built as CurrentTermDir plus a file name.
        /// </summary>
        public string CurrentTermDir = string.Empty;

        /// <summary>
        /// Number of GetFileInfo answers the current terminal listing waits for. It is set from the
        /// ChangeDir answer or HandleResponse and lowered for each name with invalid characters and
        /// for each task reported in error. The listing ends when currentTermDirFileCount reaches
        /// it.
        /// </summary>
        public int currentDirFileCount = 0; // == 0 - Нету загрузки, столько, сколько затрагивает файлов(не папок)

        // идентификатор задачи файлового менеджера
        private const int ExplorerTaskID = 1016;

        /// <summary>
        /// Divisor for the drive space column: 10737418240 free bytes divided by 1048576 gives
        /// 10240.00Mb.
        /// </summary>
        private const int ByteInMByte = 1048576;
        /// <summary>
        /// Image list positions. InitializeComponent registers the bitmaps in this same order, and
        /// the code uses ImageIndex as the row's kind, so changing an index here without changing
        /// the image list breaks both the icons and every kind test.
        /// </summary>
        private const int FileImageIndex = 0;
        private const int FolderImageIndex = 1;
        private const int PrevFolderImageIndex = 2;
        private const int FDDImageIndex = 3;
        private const int HDDImageIndex = 4;
        private const int CDImageIndex = 5;
        private const int RamDiskImageIndex = 6;
        private const int NetWorkDiskImageIndex = 7;

        /// <summary>
        /// Column positions. Rows are built with the name as item text and three sub-items for
        /// extension, size and date in this order, and SubItems is indexed with these values.
        /// </summary>
        private const int NameColumnIndex = 0;
        private const int ExtColumnIndex = 1;
        private const int SizeColumnIndex = 2;
        private const int DateColumnIndex = 3;

        // Список всех подкаталогов терминала в виде иерархии дерева
        private readonly List<TermTreeNode> TreeDirList = new List<TermTreeNode>();
        /// <summary>
        /// Terminal file rows built from GetFileInfo answers for the current listing. They stay
        /// here until every expected answer is counted and GetFileFromList appends them; the
        /// ChangeDir answer clears the list for a new folder.
        /// </summary>
        private readonly List<ListViewItem> fileList = new List<ListViewItem>();


        /// <summary>
        /// Joined to the settings profile folder in the constructor to form FormSettingsFileName.
        /// </summary>
        private const string SettingsFileName = "ExplorerForm.xml";

        private const string RootTagName = "ExplorerForm";

        private const string LocalHDDBoxWidthName = "LocalHDDBoxWidth";

        /// <summary>
        /// Attribute names on the LocalHDDSettings element: four local column widths and the last
        /// local folder, next to LocalHDDBoxWidthName above. TermHDDSettings holds only the four
        /// terminal column widths.
        /// </summary>
        private const string LocalHDDSettingsNodeName = "LocalHDDSettings";
        private const string LocalHDDNameColWidthAttributeName = "LocalHDDNameColWidth";
        private const string LocalHDDExtColWidthAttributeName = "LocalHDDExtColWidth";
        private const string LocalHDDSizeColWidthAttributeName = "LocalHDDSizeColWidth";
        private const string LocalHDDDateColWidthAttributeName = "LocalHDDDateColWidth";
        private const string LocalHDDLastPathAttributeName = "LocalHDDLastPath";

        private const string TermHDDSettingsNodeName = "TermHDDSettings";
        private const string TermHDDNameColWidthAttributeName = "TermHDDNameColWidth";
        private const string TermHDDExtColWidthAttributeName = "TermHDDExtColWidth";
        private const string TermHDDSizeColWidthAttributeName = "TermHDDSizeColWidth";
        private const string TermHDDDateColWidthAttributeName = "TermHDDDateColWidth";

        /// <summary>
        /// Local folder shown in the left pane, as a full path such as 'C:\DATA', or as a drive
        /// root with its separator, 'C:\', after a drive is opened. Downloads, folder creation,
        /// local renames and deletes are built from it, and it is saved as the last path. Returning
        /// to the drive list leaves it unchanged.
        /// </summary>
        private string currentLocalDir = string.Empty;
        private int maxPath = 250; // максимальная длина пути в терминале
        /// <summary>
        /// Upload paths compare it with the row text, which has no extension, so 'REPORT.TXT'
        /// counts as 6 characters.
        /// </summary>
        private int maxFileName = 64; // Максимальное число символов в имени файла в терминале

        /// <summary>
        /// Appended to log messages about skipped names as the list of forbidden characters; it is
        /// used only as message text.
        /// </summary>
        private const string inCorrectChars = "\\/?:*<>|\"";

        private string m_FormSettingsFileName = string.Empty;

        // Используется для вывода списка выделения
        private int listcount;
        /// <summary>
        /// ind and listcount are captured from the terminal pane when a ChangeDir answer starts a
        /// listing. GetFileInfo answers become rows only if the pane had rows and its first row was
        /// not a drive, so a listing at drive level adds no files.
        /// </summary>
        private int ind;

        // количество полученных файлов из текущего каталога(НЕ поддиректории)
        private int currentTermDirFileCount;

        /// <summary>
        /// Drag direction flags. MouseDown sets one when the press lands on a file row while F5 is
        /// enabled, and MouseMove starts DoDragDrop while it is set. Each pane's DragOver reads
        /// both flags to choose the effect, and MouseUp and DragDrop clear them.
        /// </summary>
        private bool dragFromLocal;
        private bool dragFromTerm;

        // Последний активный ListView среди клиентских ListView
        private ListView lastListView;

        // В процессе загрузки списка файлов выбранной папки из терминала
        private bool inProgressDownloadFileDir;

        /// <summary>
        /// Terminal served by the form, set through Term. Most handlers dereference it without a
        /// null test, so the terminal side needs Term assigned first.
        /// </summary>
        private Terminal _Term;

        private Font m_UserFont;

        #region Properties

        /// <summary>
        /// Setting it also assigns Form.Font, so controls that inherit the form font follow the
        /// user's choice.
        /// </summary>
        public Font UserFont
        {
            get
            {
                return m_UserFont;
            }
            set
            {
                m_UserFont = value;
                Font = value;
            }
        }

        public string FormSettingsFileName
        {
            get { return m_FormSettingsFileName; }
            set { m_FormSettingsFileName = value; }
        }

        /// <summary>
        /// The setter ignores the same reference. A new non-null terminal rebuilds the tree and the
        /// terminal pane through InitializeConfig with its Config81; null only clears the reference
        /// and leaves the pane as it was.
        /// </summary>
        public Terminal Term
        {
            get
            {
                return _Term;
            }
            set
            {
                if (_Term != value)
                {
                    _Term = value;
                    if (_Term != null)
                        InitializeConfig(_Term, _Term.Config81);
                }
            }
        }


        #endregion

        #region Construction

        /// <summary>
        /// Order matters. The controls must exist before LoadSettings sets their widths, and
        /// LoadSettings may restore currentLocalDir, but only if that folder still exists.
        /// InitializeForm then fills the drive list, and a restored path replaces that list with
        /// the folder's contents. The terminal pane keeps its placeholder until Term is set.
        /// </summary>
        public ExplorerForm(string settingsprofile)
        {
            InitializeComponent();

            // With profile 'Profiles\Default' on Windows this gives
            // 'Profiles\Default\ExplorerForm.xml'.
            FormSettingsFileName = String.Format("{0}{1}{2}", settingsprofile, Path.DirectorySeparatorChar, SettingsFileName);
            ((ISettingsSupport)this).LoadSettings(FormSettingsFileName);

            labelPathTerminalHDD.Text = Properties.Resources.ExplorerForm_listViewTerm_MouseDoubleClick____;
            InitializeForm();

            if (currentLocalDir != string.Empty)
            {
                // GetDirectoryEntry sets currentLocalDir to the full path. The label is written
                // separately because that method does not touch it.
                GetDirectoryEntry(new DirectoryInfo(currentLocalDir));
                labelPathLocalHDD.Text = String.Format(@"{0}\*.*", currentLocalDir);
            }

            TabText = Properties.Resources.ExplorerForm_ExplorerForm_Файловый_менеджер;
        }

        /// <summary>
        /// FormMode is a flag set. Without the Write flag, F5 works only from the terminal pane
        /// (download) and F8 only in the local pane, so nothing can be uploaded to the terminal or
        /// deleted on it. With Write set, F5 and F8 keep the state SetDeleteEnabled gave them, and
        /// the three menu items follow from those buttons and the selection.
        /// </summary>
        private void SetAccessRights(FormMode mode)
        {
            if ((mode & FormMode.Write) != FormMode.Write)
            {
                buttonF5.Enabled = (lastListView == listViewTerm);
                buttonF8.Enabled = (lastListView == listViewLocalHDD);
            }

            // Rename needs F8 enabled and a selected file row, because only files may be renamed.
            toolStripMenuItemRenameFile.Enabled = (buttonF8.Enabled && lastListView != null && lastListView.SelectedItems.Count > 0 && lastListView.SelectedItems[0].ImageIndex == FileImageIndex);
            // New folder is offered only in the local pane and only while it shows a folder, which
            // is when its first row is '..'. In the drive list there is no folder to create it in.
            toolStripMenuItemCreateFolder.Enabled = (lastListView == listViewLocalHDD && listViewLocalHDD.Items.Count > 0 && listViewLocalHDD.Items[0].ImageIndex == PrevFolderImageIndex);
            // Delete uses GetSelectedItems, so rows marked with Insert count as well as the plain
            // selection.
            toolStripMenuItemDelete.Enabled = (buttonF8.Enabled && lastListView != null && GetSelectedItems(lastListView).Count > 0);
        }
        #endregion

        #region Methods

        /// <summary>
        /// Replaces the local pane with one row per drive. Each row's Tag is its DriveInfo, which
        /// listView1_MouseDoubleClick uses to open the drive root. A drive that is not ready gets
        /// no size sub-item and shows no space.
        /// </summary>
        private void InitializeForm()
        {
            // Находим доступные диски компьютера
            listViewLocalHDD.Items.Clear();
            DriveInfo[] allDrives = DriveInfo.GetDrives();

            foreach (DriveInfo d in allDrives)
            {
                // 'C:\' becomes 'C:'. The same text is the row Name that Items.Find looks up when
                // returning from a folder.
                string driveLetter = d.Name.Substring(0, d.Name.Length - 1);

                ListViewItem item = listViewLocalHDD.Items.Add(driveLetter);

                item.Name = driveLetter;
                item.Tag = d;
                item.SubItems.Add(string.Empty);
                if (d.IsReady)
                {
                    // Free and total space in megabytes with two decimals: 10737418240 and
                    // 21474836480 bytes give '10240.00Mb/20480.00Mb'. The decimal separator
                    // follows the current culture.
                    item.SubItems.Add(string.Format("{0:F2}Mb/{1:F2}Mb",
                        d.AvailableFreeSpace * 1.0 / ByteInMByte,
                        d.TotalSize * 1.0 / ByteInMByte));
                }

                // Drive types not listed here keep ImageIndex -1 and show no icon.
                switch (d.DriveType)
                {
                    case DriveType.Removable:
                        // Removable drives other than A and B get the RAM-disk icon, and so do A
                        // and B when they are ready with a FAT or NTFS format; an A or B drive
                        // that is not ready or has another format gets the floppy icon.
                        // DriveFormat is read only on ready drives because the test short-circuits
                        // on IsReady.
                        if ((d.Name.Substring(0, 1) != "A" && d.Name.Substring(0, 1) != "B")
                            || (d.IsReady && (d.DriveFormat.IndexOf("FAT") >= 0 || d.DriveFormat.IndexOf("NTFS") >= 0)))
                            item.ImageIndex = RamDiskImageIndex;
                        else
                            item.ImageIndex = FDDImageIndex;

                        break;
                    case DriveType.Fixed:
                        item.ImageIndex = HDDImageIndex;
                        break;
                    case DriveType.CDRom:
                        item.ImageIndex = CDImageIndex;
                        break;
                    case DriveType.Network:
                        item.ImageIndex = NetWorkDiskImageIndex;
                        break;
                    case DriveType.Ram:
                        item.ImageIndex = RamDiskImageIndex;
                        break;
                }
            }

            // currentLocalDir is not cleared here, so the Tag == null branch of the double-click
            // handler can still focus the drive that was just left.
            labelPathLocalHDD.Text = Properties.Resources.ExplorerForm_listViewTerm_MouseDoubleClick____;

        }

        /// <summary>
        /// TreeDirList is in pre-order: each folder is followed by its descendants, each with a
        /// higher Level. The method finds the first node with the given level and name, then takes
        /// the following nodes one level deeper until it reaches the next node at the same level.
        /// With [C:(0), DATA(1), A(2), B(2), LOG(1)], GetSubNodes(1, 'DATA') returns A and B and
        /// stops at LOG. The search is by level and name, so it takes the children of the first
        /// such node.
        /// </summary>
        private List<TermTreeNode> GetSubNodes(int level, string parentnodename)
        {
            var SubNodes = new List<TermTreeNode>();

            int id = -1;
            int i;

            for (i = 0; i < TreeDirList.Count; i++)
            {
                if (TreeDirList[i].Level == level && TreeDirList[i].Name == parentnodename)
                {
                    id = i;
                    break;
                }
            }

            // A match in the last position has no following nodes, so the result stays empty, as
            // it does when nothing matches.
            if (id >= 0 && id < TreeDirList.Count - 1)
            {
                for (i = id + 1; i < TreeDirList.Count; i++)
                {
                    if (TreeDirList[i].Level == level + 1)
                        SubNodes.Add(TreeDirList[i]);
                    else if (TreeDirList[i].Level == level)
                        break;
                }
            }

            return SubNodes;
        }

        /// <summary>
        /// Asks the terminal's fileManager for the contents of e.DirName under ExplorerTaskID, with
        /// this form as the reply object. The answer is handled in the ChangeDir case of
        /// IFileWaitObject.Handle.
        /// </summary>
        private void OnChangeDir(ChangeDirEventArgs e)
        {
            _Term.fileManager.AddTask(
                ExplorerTaskID,                // идентификатор задачи
                FormID,                 // идентификатор формы
                FileOperationType.ChangeDir,          // тип файловой операции
                e.DirName,                        // имя каталога
                string.Empty,                  // второй файл не нужен
                this,                    // ответ формы (передаем интерфейсную ссылку на эту форму)
                null,
                true);
        }


        /// <summary>
        /// Возвращает родительский узел для выбранного
        /// </summary>
        /// <param name="child">Дочерный узел для которого осуществляется поиск родителя</param>
        /// <returns>Родительский узел</returns>
        private TermTreeNode GetParentNode(TermTreeNode child)
        {
            if (child != null)
            {
                for (int i = child.ID - 1; i >= 0; i--)
                {
                    if (child.Level - 1 == TreeDirList[i].Level)
                        return TreeDirList[i];
                }
            }

            return null;
        }

        /// <summary>
        /// Returns the nodes that share the child's parent, the child included; this is what the
        /// pane shows after leaving the child's folder through '..'. For LOG (Level 1) under C: it
        /// returns DATA and LOG. For a drive node, which has no parent, it returns every level-0
        /// node; null gives null.
        /// </summary>
        private List<TermTreeNode> GetParentNodes(TermTreeNode child)
        {
            if (child != null)
            {
                TermTreeNode parent = GetParentNode(child);

                if (parent == null)
                {
                    return TreeDirList.Where(t => t.Level == 0).ToList();
                }
                else
                {
                    return GetSubNodes(parent.Level, parent.Name);
                }
            }

            return null;
        }

        /// <summary>
        /// Получить полное имя директории
        /// </summary>
        /// <param name="node">Узел представляющий директорию, для которой осуществляется поиск полного имени</param>
        /// <returns>Возвращает полное имя директории</returns>
        private string GetFullDirectoryPath(TermTreeNode node)
        {
            if (node == null)
                throw new ArgumentNullException("private string GetFullDirectoryPath(TermTreeNode node). Node is null!");

            string fullpath = node.Name;
            int level = node.Level;
            int id = node.ID;

            while (level > 0)
            {
                while (id >= 0 && TreeDirList[id].Level >= level)
                    id--;

                --level;

                if (id >= 0)
                    fullpath = TreeDirList[id].Name + Path.DirectorySeparatorChar + fullpath;
            }

            return fullpath;
        }

        /// <summary>
        /// Проверяет наличие файла с таким же именем
        /// </summary>
        /// <param name="listView">В каком списке будет производиться поиск</param>
        /// <param name="fileName">Имя файла для поиска</param>
        /// <returns>Возвращает истину, если файл в указанном списке уже есть</returns>
        private bool ExistsFileName(ListView listView, string fileName)
        {
            string name = Path.GetFileName(fileName);

            if (name != null)
            {
                string itemtext = string.Empty;
                foreach (ListViewItem item in listView.Items)
                {
                    if (item.ImageIndex == FileImageIndex)
                    {
                        itemtext = item.Text;
                        if (item.SubItems[ExtColumnIndex].Text != string.Empty)
                        {
                            itemtext = itemtext + "." + item.SubItems[ExtColumnIndex].Text;
                        }

                        if (name.Equals(itemtext, StringComparison.OrdinalIgnoreCase))
                        {
                            return true;
                        }
                    }
                }
            }

            return false;
        }

        /// <summary>
        /// Проверяется длина пути, чтобы не превысил допустимую.
        /// </summary>
        /// <param name="tmpPath">Путь для хранения временного файла (локальная директория)</param>
        /// <param name="currentTermDir">Конечный путь на терминале</param>
        /// <param name="fileName">Имя загружаемого файла</param>
        /// <returns>Возвращает истину, если длина пути допустима</returns>
        private bool СheckPathLength(string tmpPath, string currentTermDir, string fileName)
        {
            int length = EncodingHelper.GetLengthDosByteArrayOfString(Path.Combine(tmpPath, fileName), _Term.Encoding) + 1;
            length += EncodingHelper.GetLengthDosByteArrayOfString(Path.Combine(currentTermDir, fileName), _Term.Encoding) + 1;

            return length <= (maxPath) ? true : false;
        }

        /// <summary>
        /// Ends a terminal listing. It appends the buffered file rows after the folder rows
        /// EnterToItem added, re-enables the controls that were locked, hides the progress bar,
        /// sorts, and gives the terminal pane focus.
        /// </summary>
        private void GetFileFromList()
        {
            // Reached from both the success path and the error path of Handle once the last
            // expected answer is counted. The bar is filled first so it shows completion before it
            // is hidden.
            progressBar.Value = progressBar.Maximum;

            for (int i = 0; i < fileList.Count; i++)
            {
                ListViewItem si = listViewTerm.Items.Add(fileList[i]);
                si.SubItems.Add(fileList[i].SubItems[0]);
            }

            Log.Info(Resources.LogManager_file);

            progressBar.Visible = false;
            listViewLocalHDD.Enabled = true;
            listViewLocalHDD.TabStop = true;
            listViewLocalHDD.AllowDrop = true;

            listViewTerm.Enabled = true;

            // Both buttons are switched on here whatever is selected; the next selection or focus
            // event recomputes them through SetDeleteEnabled.
            buttonF5.Enabled = true;
            buttonF8.Enabled = true;

            // The sorter is always a ListViewItemTermComparer, which keeps '..' first and files
            // after folders.
            listViewTerm.Sort();


            listViewTerm.Focus();
        }

        /// <summary>
        /// Renames the first terminal row whose text equals old_val and does nothing when no row
        /// matches. HandleError uses it to undo a rename the ListView already shows: after renaming
        /// 'A.TXT' to 'B.TXT' fails with FileExists, the row text 'B' goes back to 'A'.
        /// </summary>
        private void ChangeItemFileNameValue(string old_val, string new_val)
        {
            int itemIndex = -1;
            foreach (ListViewItem item in listViewTerm.Items)
            {
                if (item.SubItems[0].Text == old_val)
                {
                    itemIndex = item.Index;
                    break;
                }
            }

            if (itemIndex == -1)
            {
                return;
            }

            listViewTerm.Items[itemIndex].SubItems[0].Text = new_val;
        }

        /// <summary>
        /// Locks or unlocks both panes and the F5 and F8 buttons around a terminal listing. Focus
        /// goes to the terminal pane in both cases.
        /// </summary>
        private void SetEnabledElements(bool action)
        {
            listViewTerm.Enabled = action;
            listViewTerm.Focus();
            listViewLocalHDD.Enabled = action;
            buttonF5.Enabled = action;
            buttonF8.Enabled = action;
        }

        #endregion

        #region IFileWaitObject

        /// <summary>
        /// Acts only on a RenameFile that failed with FileExists. It passes the destination and
        /// source names without extension so the row reverts; other errors are not handled here.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            FileTask filetask = filetask_ as FileTask;
            if (filetask == null) return;
            //если уточнение имени файла при переименовании в терминале
            if (filetask.State == FileState.Error &&
                filetask.ErrorCode == FileErrorCode.FileExists &&
                filetask.FileOperation == FileOperationType.RenameFile)
            {
                this.ChangeItemFileNameValue(Path.GetFileNameWithoutExtension(filetask.DestFileName),
                    Path.GetFileNameWithoutExtension(filetask.SourceFileName));
                return;
            }
        }


        /// <summary>
        /// Receives finished tasks from the fileManager, dispatches on FileOperation, and returns
        /// from every branch. Listing answers are counted here. The other cases change rows only in
        /// a pane whose shown folder holds the affected file, so answers for folders already left
        /// change no rows.
        /// </summary>
        void IFileWaitObject.Handle(object filetask_)
        {
            FileTask filetask = filetask_ as FileTask;
            if (filetask == null) return;

            // A task in error counts as one fewer expected answer. If 5 answers were expected, 4
            // arrived and the fifth fails, the expected count becomes 4 and the listing completes.
            // This is done for an error of any operation type.
            if (filetask.State == FileState.Error)
            {
                --currentDirFileCount;

                if (currentDirFileCount == currentTermDirFileCount)
                {
                    GetFileFromList();
                    inProgressDownloadFileDir = false;
                }

                return;
            }

            switch (filetask.FileOperation)
            {
                case FileOperationType.GetFileInfo:

                    // сведения о файле каталога, из которого уже ушли, в загрузку текущего не входят
                    if (Path.GetDirectoryName(filetask.SourceFileName) != CurrentTermDir &&
                        Path.GetDirectoryName(filetask.SourceFileName) + Path.DirectorySeparatorChar != CurrentTermDir)
                        return;

                    // Only entries without the SubDir attribute become rows, because EnterToItem
                    // already lists subfolders from the tree file. Every answer still counts
                    // toward progress below.
                    if (filetask.ParamForWaitObject != null &&
                        filetask.ParamForWaitObject is FileInfoObject)
                    {
                        FileInfoObject str = filetask.ParamForWaitObject as FileInfoObject;

                        if ((str.Attributes & FileArttribyte.SubDir) != FileArttribyte.SubDir)
                        {
                            if (Path.GetDirectoryName(filetask.SourceFileName) == CurrentTermDir ||
                                Path.GetDirectoryName(filetask.SourceFileName) + Path.DirectorySeparatorChar == CurrentTermDir)
                            {
                                if (listcount > 0 && ind != HDDImageIndex)
                                {
                                    // The row layout matches the local pane: the name without
                                    // extension as text, then the extension without its dot, the
                                    // size, and the date as 'dd.MM.yyyy HH:mm:ss', which
                                    // ListViewItemTermComparer parses back when sorting.
                                    ListViewItem item = new ListViewItem(Path.GetFileNameWithoutExtension(filetask.SourceFileName));

                                    item.StateImageIndex = item.ImageIndex = FileImageIndex;

                                    string extension = Path.GetExtension(filetask.SourceFileName);
                                    if (extension != null)
                                    {
                                        // 'LOG.TXT' gives 'TXT'; a name without an extension gives
                                        // an empty column.
                                        item.SubItems.Add(extension != string.Empty ? extension.Substring(1) : string.Empty);
                                    }
                                    
                                    item.SubItems.Add(str.Size.ToString());
                                    item.SubItems.Add(str.Date.ToString("dd.MM.yyyy HH:mm:ss"));

                                    fileList.Add(item);
                                }
                            }
                        }
                    }


                    ++currentTermDirFileCount;
                    // The bar is updated only on the UI thread and is clamped to Maximum; the
                    // count advances either way.
                    if (!progressBar.InvokeRequired)
                        progressBar.Value = (currentTermDirFileCount <= progressBar.Maximum) ? currentTermDirFileCount : progressBar.Maximum;

                    // When every expected answer is in, the buffered rows are shown and the
                    // listing flag is released, so Enter works again.
                    if (currentDirFileCount == currentTermDirFileCount)
                    {
                        GetFileFromList();
                        inProgressDownloadFileDir = false;
                    }
                    return;

                // Removes rows of the current terminal folder whose 'text.extension' equals the
                // deleted file's name; this comparison is case-sensitive. At drive level, where
                // the first row is a drive, nothing is removed.
                case FileOperationType.FileDelete:

                    if (Path.GetDirectoryName(filetask.SourceFileName) == CurrentTermDir
                        || Path.GetDirectoryName(filetask.SourceFileName) + Path.DirectorySeparatorChar == CurrentTermDir)
                    {
                        if (listViewTerm.Items.Count > 0 && listViewTerm.Items[0].ImageIndex != HDDImageIndex)
                        {
                            string fileName = Path.GetFileName(filetask.SourceFileName);

                            for (int i = 0; i < listViewTerm.Items.Count; i++)
                            {
                                if (listViewTerm.Items[i].ImageIndex == FileImageIndex)
                                {
                                    string needfilename = listViewTerm.Items[i].SubItems[ExtColumnIndex].Text == string.Empty ? listViewTerm.Items[i].Text : listViewTerm.Items[i].Text + "." + listViewTerm.Items[i].SubItems[1].Text;

                                    if (needfilename == fileName)
                                        listViewTerm.Items[i].Remove();
                                }
                            }
                        }
                    }
                    return;

                // A finished download refreshes the local pane only when the file landed in the
                // folder shown there. A row with the same name, ignoring case, is reused;
                // otherwise a row with three empty sub-items is added. Extension, size and date
                // are then filled in from the file on disk.
                case FileOperationType.DownloadFile:

                    if (Path.GetDirectoryName(filetask.DestFileName) == currentLocalDir
                        || Path.GetDirectoryName(filetask.DestFileName) + Path.DirectorySeparatorChar == currentLocalDir)
                    {
                        if (listViewLocalHDD.Items.Count > 0 && listViewLocalHDD.Items[0].ImageIndex != HDDImageIndex)
                        {
                            ListViewItem item = null;
                            string fileName = Path.GetFileName(filetask.DestFileName);

                            foreach (ListViewItem item_ in listViewLocalHDD.Items)
                            {
                                if (item_.ImageIndex == FileImageIndex)
                                {
                                    string item_Text = item_.Text;
                                    if (item_.SubItems.Count > ExtColumnIndex && item_.SubItems[ExtColumnIndex].Text.Trim() != string.Empty)
                                    {
                                        item_Text = item_Text + "." + item_.SubItems[ExtColumnIndex].Text;
                                    }

                                    if (String.Equals(item_Text, fileName, StringComparison.OrdinalIgnoreCase))
                                    {
                                        item = item_;
                                        break;
                                    }
                                }
                            }

                            if (item == null)
                            {
                                item = listViewLocalHDD.Items.Add(Path.GetFileNameWithoutExtension(filetask.DestFileName));
                                item.SubItems.Add(string.Empty);
                                item.SubItems.Add(string.Empty);
                                item.SubItems.Add(string.Empty);
                            }


                            FileInfo sourceInfo = new FileInfo(filetask.DestFileName);
                            item.StateImageIndex = item.ImageIndex = FileImageIndex;
                            // 'A.TXT' gives 'TXT'. With no extension, FileInfo.Extension is empty
                            // and is kept as it is.
                            item.SubItems[ExtColumnIndex].Text = (sourceInfo.Extension.Length > 1 ? sourceInfo.Extension.Substring(1) : sourceInfo.Extension);
                            item.SubItems[SizeColumnIndex].Text = sourceInfo.Length.ToString();
                            item.SubItems[DateColumnIndex].Text = sourceInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss");
                            // The FileInfo tag lets ListViewItemComparer sort this row by date,
                            // and lets the double-click handler treat it as a file.
                            item.Tag = sourceInfo;

                            //Если файл скачан то сразу убирать выделение из его названия
                            List<ListViewItem> newselecteditems = GetSelectedItems(listViewTerm);
                            // GetSelectedItems returns rows marked red with Insert before the
                            // plain selection. The mark is cleared from the terminal row whose
                            // name equals the downloaded source, so a finished copy no longer
                            // counts as marked.
                            foreach (ListViewItem item_ in newselecteditems)
                            {
                                string itemtext = item_.Text;
                                if (item_.SubItems.Count > ExtColumnIndex && item_.SubItems[ExtColumnIndex].Text.Trim() != string.Empty)
                                {
                                    itemtext = itemtext + "." + item_.SubItems[ExtColumnIndex].Text;
                                }
                                if (item_.ForeColor == Color.Red && itemtext == Path.GetFileName(filetask.SourceFileName))
                                {
                                    item_.ForeColor = Color.Black;
                                }
                            }
                        }
                    }

                    // Удаляем временно сохраненный файл
                    if (File.Exists(filetask.TmpFileName))
                    {
                        // This runs whether or not the destination folder is shown.
                        File.Delete(filetask.TmpFileName);
                    }


                    listViewLocalHDD.Sort();
                    return;



                // DragDrop
                case FileOperationType.UploadFile:
                // Uploads refresh the terminal pane the same way when the destination is the
                // terminal folder on show: the row is found by 'text.extension', ignoring case, or
                // added. For UploadFile, size and date come from the local source file. For
                // RenameAndUploadFile, the FileInfo built from TmpFileName supplies the extension,
                // and size and date come from TmpFileNameFileInfoObject.
                case FileOperationType.RenameAndUploadFile:

                    if (Path.GetDirectoryName(filetask.DestFileName) == CurrentTermDir
                        || Path.GetDirectoryName(filetask.DestFileName) + Path.DirectorySeparatorChar == CurrentTermDir)
                    {
                        if (listViewTerm.Items.Count > 0 && listViewTerm.Items[0].ImageIndex != HDDImageIndex)
                        {
                            ListViewItem item = null;
                            string fileName = Path.GetFileName(filetask.DestFileName);

                            StringComparison sc = StringComparison.OrdinalIgnoreCase;

                            foreach (ListViewItem item_term in listViewTerm.Items)
                            {
                                if (item_term.ImageIndex == FileImageIndex)
                                {
                                    string item_text = string.Empty;

                                    if (item_term.SubItems.Count > ExtColumnIndex && item_term.SubItems[ExtColumnIndex].Text.Trim() != string.Empty)
                                    {
                                        item_text = "." + item_term.SubItems[ExtColumnIndex].Text;
                                    }

                                    item_text = item_term.Text + item_text;

                                    if (String.Equals(item_text, fileName, sc))
                                    {
                                        item = item_term;
                                        break;
                                    }
                                }
                            }

                            if (item == null)
                            {
                                item = listViewTerm.Items.Add(Path.GetFileNameWithoutExtension(filetask.DestFileName));
                                item.SubItems.Add(string.Empty);
                                item.SubItems.Add(string.Empty);
                                item.SubItems.Add(string.Empty);
                            }


                            FileInfo sourceInfo = new FileInfo((filetask.FileOperation == FileOperationType.RenameAndUploadFile) ? filetask.TmpFileName : filetask.SourceFileName);
                            item.StateImageIndex = item.ImageIndex = FileImageIndex;
                            item.SubItems[ExtColumnIndex].Text = ((sourceInfo.Extension.Length > 1) ? sourceInfo.Extension.Substring(1) : sourceInfo.Extension);

                            if (filetask.FileOperation == FileOperationType.RenameAndUploadFile)
                            {
                                item.SubItems[SizeColumnIndex].Text = filetask.TmpFileNameFileInfoObject.Size.ToString();
                                item.SubItems[DateColumnIndex].Text = filetask.TmpFileNameFileInfoObject.Date.ToString("dd.MM.yyyy HH:mm:ss");
                            }
                            else
                            {
                                item.SubItems[SizeColumnIndex].Text = sourceInfo.Length.ToString();
                                item.SubItems[DateColumnIndex].Text = sourceInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss");
                            }

                            //Если файл скачан то сразу убирать выделение из его названия
                            List<ListViewItem> newselecteditems = GetSelectedItems(listViewLocalHDD);
                            // Clears the Insert mark from local rows whose full name equals the
                            // uploaded source's file name.
                            foreach (ListViewItem item_term in newselecteditems)
                            {
                                string item_text = string.Empty;
                                if (item_term.SubItems.Count > ExtColumnIndex && item_term.SubItems[ExtColumnIndex].Text.Trim() != string.Empty)
                                {
                                    item_text = "." + item_term.SubItems[ExtColumnIndex].Text;
                                }

                                item_text = item_term.Text + item_text;

                                if (item_term.ForeColor == Color.Red && item_text == Path.GetFileName(filetask.SourceFileName))
                                {
                                    item_term.ForeColor = Color.Black;
                                }
                            }
                        }
                    }

                    listViewTerm.Sort();
                    return;

                // если получен список файлов запрошенного каталога (список каталога, из которого уже ушли, не нужен)
                case FileOperationType.ChangeDir:

                    // The answer carries the folder's entry names in ParamForWaitObject. It is
                    // used only when its folder equals CurrentTermDir exactly, trailing separator
                    // included, as EnterToItem sent it, so a late answer for a folder already left
                    // is dropped.
                    List<string> dirs = filetask.ParamForWaitObject as List<string>;
                    if (dirs != null && filetask.SourceFileName == CurrentTermDir)
                    {
                        // Duplicates, empty names, '.' and '..' are dropped: ['', '.', '..',
                        // 'A.TXT', 'A.TXT', 'LOG'] leaves 'A.TXT' and 'LOG', so 2 answers are
                        // expected. The query is lazy and is evaluated again by Count, by the loop
                        // and by Any.
                        IEnumerable<string> filesTerm = dirs.Distinct().Where(fname => fname != string.Empty && fname != "." && fname != "..");

                        currentDirFileCount = filesTerm.Count();
                        string incorrectSymbols = string.Empty;

                        // Для каждого корректного файла каталога запрашиваем информацию о файле
                        foreach (string filerecord in filesTerm)
                        {
                            string fullTermFileName = Path.Combine(CurrentTermDir, filerecord);

                            // Names that pass the character check get a GetFileInfo request with
                            // form ID 0. Each rejected name is logged and taken off the expected
                            // count.
                            if (Melrevio.Common.Common.CheckFileOrFolderNameForInvalidChars(filerecord))
                            {
                                _Term.fileManager.AddTask(
                                   ExplorerTaskID,                          // идентификатор задачи
                                   0,
                                   FileOperationType.GetFileInfo,           // тип файловой операции
                                   Path.Combine(CurrentTermDir, filerecord),         // имя файла
                                   string.Empty,                            // второй файл не нужен
                                   this,                                    // ответ формы (передаем интерфейсную ссылку на эту форму)
                                   null,
                                   true);
                            }
                            else
                            {
                                Log.Info(Properties.Resources.IncorrectSymbolsInFilePath, fullTermFileName, incorrectSymbols + inCorrectChars);
                                --currentDirFileCount;
                            }
                        }

                        fileList.Clear();

                        // While answers are pending, the received counter is reset and both panes
                        // are locked. ind and listcount are taken from the rows EnterToItem
                        // already added, and the bar runs from 0 to the expected count. With
                        // nothing to wait for, the panes are unlocked at once.
                        if (currentDirFileCount > 0)
                        {
                            currentTermDirFileCount = 0;

                            // Временно отключаем компоненты от восприятия действий пользователя, чтобы он случайно не ломанул обработку процесса загрузки
                            SetEnabledElements(false);

                            listcount = listViewTerm.Items.Count;

                            ind = listViewTerm.Items[0].ImageIndex;

                            progressBar.Visible = true;
                            progressBar.BringToFront();

                            // Отображаем реальный прогресс загрузки
                            progressBar.Value = 0;
                            progressBar.Maximum = (currentDirFileCount);
                        }
                        else
                        {
                            SetEnabledElements(true);
                        }

                        // есть файлы для выполнения работы над ними внутри метода IFileWaitObject.Handle
                        inProgressDownloadFileDir = filesTerm.Any();
                    }

                    // Sorting here orders the folder rows before any file information arrives.
                    listViewTerm.Sort();

                    progressBar.Focus();
                    return;
            }
        }

        #endregion

        #region Supported Methods

        /// <summary>
        /// Rows marked red with Insert take priority over the selection: if any exist, only they
        /// are returned; otherwise the selected rows are. Either way only file and folder rows
        /// qualify, never '..' or drive rows. A null list gives an empty result.
        /// </summary>
        private List<ListViewItem> GetSelectedItems(ListView listview)
        {
            List<ListViewItem> itemlist = new List<ListViewItem>();

            if (listview == null)
            {
                return itemlist;
            }

            for (int i = 0; i < listview.Items.Count; i++)
            {
                if (listview.Items[i].ForeColor == Color.Red)
                {
                    if (listview.Items[i].ImageIndex == FileImageIndex || listview.Items[i].ImageIndex == FolderImageIndex)
                    {
                        itemlist.Add(listview.Items[i]);
                    }
                }
            }

            if (itemlist.Count == 0)
            {
                for (int i = 0; i < listview.Items.Count; i++)
                {
                    if (listview.Items[i].Selected)
                    {
                        if (listview.Items[i].ImageIndex == FileImageIndex || listview.Items[i].ImageIndex == FolderImageIndex)
                        {
                            itemlist.Add(listview.Items[i]);
                        }
                    }
                }
            }

            return itemlist;
        }

        /// <summary>
        /// A missing file keeps the widths set in InitializeComponent. Each attribute is optional.
        /// Any exception, such as malformed XML or a width that is not an integer, shows one error
        /// and skips the remaining values, while values already applied stay. The last local folder
        /// is used only if it still exists.
        /// </summary>
        void ISettingsSupport.LoadSettings(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            if (!File.Exists(fileName))
                return;

            try
            {
                doc.Load(fileName);
                XmlElement elem = doc.DocumentElement;

                if (elem != null)
                {
                    // Читаем из файла настроек размеры колонок PCListView и BoxWidth
                    XmlNode node = elem.GetElementsByTagName(LocalHDDSettingsNodeName).Item(0);
                    if (node != null && node.Attributes != null)
                    {
                        if (node.Attributes[LocalHDDBoxWidthName] != null)
                            groupBoxLocalHDD.Width = Convert.ToInt32(node.Attributes[LocalHDDBoxWidthName].Value);

                        if (node.Attributes[LocalHDDNameColWidthAttributeName] != null)
                            listViewLocalHDD.Columns[NameColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[LocalHDDNameColWidthAttributeName].Value);

                        if (node.Attributes[LocalHDDExtColWidthAttributeName] != null)
                            listViewLocalHDD.Columns[ExtColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[LocalHDDExtColWidthAttributeName].Value);

                        if (node.Attributes[LocalHDDSizeColWidthAttributeName] != null)
                            listViewLocalHDD.Columns[SizeColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[LocalHDDSizeColWidthAttributeName].Value);

                        if (node.Attributes[LocalHDDDateColWidthAttributeName] != null)
                            listViewLocalHDD.Columns[DateColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[LocalHDDDateColWidthAttributeName].Value);

                        if (node.Attributes[LocalHDDLastPathAttributeName] != null)
                        {
                            string attributeValue = node.Attributes[LocalHDDLastPathAttributeName].Value;
                            if (Directory.Exists(attributeValue))
                            {
                                currentLocalDir = attributeValue;
                            }
                        }

                    }

                    node = elem.GetElementsByTagName(TermHDDSettingsNodeName).Item(0);
                    if (node != null && node.Attributes != null)
                    {
                        if (node.Attributes[TermHDDNameColWidthAttributeName] != null)
                            listViewTerm.Columns[NameColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[TermHDDNameColWidthAttributeName].Value);

                        if (node.Attributes[TermHDDExtColWidthAttributeName] != null)
                            listViewTerm.Columns[ExtColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[TermHDDExtColWidthAttributeName].Value);

                        if (node.Attributes[TermHDDSizeColWidthAttributeName] != null)
                            listViewTerm.Columns[SizeColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[TermHDDSizeColWidthAttributeName].Value);

                        if (node.Attributes[TermHDDDateColWidthAttributeName] != null)
                            listViewTerm.Columns[DateColumnIndex].Width =
                                Convert.ToInt32(node.Attributes[TermHDDDateColWidthAttributeName].Value);
                    }
                }
            }
            catch (Exception e)
            {
                Common.ShowError(Resources.Melrevio_ARM_CantLoadFormSettings, e);
            }

        }

        /// <summary>
        /// Rebuilds the whole document on each call and overwrites the file. The document has an
        /// ExplorerForm root holding a LocalHDDSettings element (box width, four column widths and
        /// the last local folder) and a TermHDDSettings element (four column widths). Failures are
        /// shown to the user, not thrown.
        /// </summary>
        void ISettingsSupport.SaveSettings(String fileName)
        {
            XmlDocument doc = new XmlDocument();
            try
            {
                // пишем в xml
                doc.AppendChild(doc.CreateXmlDeclaration("1.0", "UTF-8", null));

                // пишем корневой узел
                XmlElement elem = doc.CreateElement(RootTagName);
                doc.AppendChild(elem);

                // Пишем размеры колонок PCListView
                XmlNode node = doc.CreateElement(LocalHDDSettingsNodeName);
                XmlAttribute attr = doc.CreateAttribute(LocalHDDBoxWidthName);
                attr.Value = groupBoxLocalHDD.Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(LocalHDDNameColWidthAttributeName);
                attr.Value = listViewLocalHDD.Columns[NameColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(LocalHDDExtColWidthAttributeName);
                attr.Value = listViewLocalHDD.Columns[ExtColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(LocalHDDSizeColWidthAttributeName);
                attr.Value = listViewLocalHDD.Columns[SizeColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(LocalHDDDateColWidthAttributeName);
                attr.Value = listViewLocalHDD.Columns[DateColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(LocalHDDLastPathAttributeName);
                attr.Value = currentLocalDir;
                if (node.Attributes != null) node.Attributes.Append(attr);

                elem.AppendChild(node);

                node = doc.CreateElement(TermHDDSettingsNodeName);

                attr = doc.CreateAttribute(TermHDDNameColWidthAttributeName);
                attr.Value = listViewTerm.Columns[NameColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(TermHDDExtColWidthAttributeName);
                attr.Value = listViewTerm.Columns[ExtColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(TermHDDSizeColWidthAttributeName);
                attr.Value = listViewTerm.Columns[SizeColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                attr = doc.CreateAttribute(TermHDDDateColWidthAttributeName);
                attr.Value = listViewTerm.Columns[DateColumnIndex].Width.ToString();
                if (node.Attributes != null) node.Attributes.Append(attr);

                elem.AppendChild(node);

                // записываем файл с разметкой
                doc.Save(fileName);

            }
            catch (Exception e)
            {
                Common.ShowError(Resources.Melrevio_ARM_CantSaveFormSettings, e);
            }
        }

        /// <summary>
        /// Local-pane navigation, also called with null arguments by the Enter and Backspace keys
        /// and by ExitFromDirIfNotExist. It acts on the first selected row rather than the pointer
        /// position, so e is never read. The row's Tag decides the action: DriveInfo opens the
        /// drive root, DirectoryInfo opens that folder, and null returns to the drive list. A
        /// FileInfo or string only keeps focus, and the plain object put on a folder whose path was
        /// too long shows an error.
        /// </summary>
        private void listView1_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            if (listViewLocalHDD.SelectedItems.Count > 0)
            {
                ListViewItem item = listViewLocalHDD.SelectedItems[0];
                try
                {
                    ListViewItem needForFocus = null;
                    bool normalBoot = true;

                    // Folder rows show this resource text in the size column.
                    string FileImageDescr = Properties.Resources.DirName;

                    if (item.Tag is DriveInfo)
                    {
                        DriveInfo di = item.Tag as DriveInfo;
                        if (di.IsReady)
                        {
                            // Folders are listed before files, under a '..' row whose null Tag
                            // leads back to the drive list. currentLocalDir becomes the root with
                            // its separator, for example 'C:\', which is why the label format here
                            // adds no backslash.
                            string[] dirs = Directory.GetDirectories(di.Name);

                            listViewLocalHDD.Items.Clear();
                            ListViewItem addItem = listViewLocalHDD.Items.Add("..");
                            listViewLocalHDD.BeginUpdate();

                            addItem.StateImageIndex = PrevFolderImageIndex;
                            addItem.ImageIndex = PrevFolderImageIndex;
                            addItem.Tag = null; // Пустой тэг означает - выход на уровень вверх

                            foreach (string dir in dirs)
                            {
                                DirectoryInfo directoryInfo = new DirectoryInfo(dir);

                                ListViewItem addedItem = listViewLocalHDD.Items.Add(directoryInfo.Name);

                                addedItem.StateImageIndex = FolderImageIndex;
                                addedItem.ImageIndex = FolderImageIndex;
                                addedItem.Tag = directoryInfo;

                                addedItem.SubItems.Add(string.Empty);
                                addedItem.SubItems.Add(FileImageDescr);
                                addedItem.SubItems.Add(directoryInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss"));

                            }

                            string[] files = Directory.GetFiles(di.Name);

                            foreach (string file in files)
                            {
                                FileInfo fileInfo = new FileInfo(file);

                                ListViewItem fileItem = listViewLocalHDD.Items.Add(Path.GetFileNameWithoutExtension(fileInfo.Name));
                                fileItem.StateImageIndex = FileImageIndex;
                                fileItem.ImageIndex = FileImageIndex;

                                fileItem.SubItems.Add((fileInfo.Extension.Length > 1 ? fileInfo.Extension.Substring(1) : fileInfo.Extension));
                                fileItem.SubItems.Add(fileInfo.Length.ToString());
                                fileItem.SubItems.Add(fileInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss"));
                                fileItem.Tag = fileInfo;
                            }

                            listViewLocalHDD.EndUpdate();

                            currentLocalDir = di.Name;
                        }
                        else
                        {
                            // A drive that is not ready leaves the list unchanged; only its own
                            // row stays focused.
                            needForFocus = item;
                        }

                        labelPathLocalHDD.Text = String.Format(@"{0}*.*", di.Name);
                    }
                    else if (item.Tag is DirectoryInfo)
                    {
                        DirectoryInfo di = item.Tag as DirectoryInfo;

                        string[] dirs = null;

                        bool decr = false;
                        // If the folder cannot be read (IOException), the stale row is removed and
                        // the method returns, provided the row is not the first and its parent
                        // still exists. Otherwise di climbs to its parent and the read is retried,
                        // so a '..' row pointing at a deleted folder ends in the nearest readable
                        // ancestor. After the first failure decr is true, so later failures keep
                        // climbing instead of removing rows.
                        do
                        {
                            try
                            {
                                di = di ?? new DirectoryInfo(_Term.HDD[0]);
                                dirs = Directory.GetDirectories(di.FullName);
                                decr = false;
                            }
                            catch (IOException)
                            {
                                if (!decr && listViewLocalHDD.Items.IndexOf(item) > 0 && di.Parent != null && Directory.Exists(di.Parent.FullName))
                                {
                                    listViewLocalHDD.Items.Remove(item);
                                    return;
                                }
                                di = di.Parent;
                                decr = true;
                            }
                        } while (decr);

                        listViewLocalHDD.Items.Clear();
                        ListViewItem addItem = listViewLocalHDD.Items.Add("..");
                        listViewLocalHDD.BeginUpdate();

                        addItem.StateImageIndex = PrevFolderImageIndex;
                        addItem.ImageIndex = PrevFolderImageIndex;
                        // At a root the '..' row gets a null Tag, which leads back to the drive
                        // list.
                        addItem.Tag = (di.Parent != null ? new DirectoryInfo(di.Parent.FullName) : null);

                        foreach (string dir in dirs)
                        {
                            DirectoryInfo directoryInfo;

                            // A path too long for DirectoryInfo still gets a row, named with
                            // Path.GetFileName and tagged with a plain object; double-clicking
                            // that row reaches the error branch.
                            try
                            {
                                directoryInfo = new DirectoryInfo(dir);
                            }
                            catch (PathTooLongException)
                            {
                                directoryInfo = null;
                            }

                            var fileInBrowserName = (directoryInfo != null) ? directoryInfo.Name : Path.GetFileName(dir);

                            ListViewItem addedItem = listViewLocalHDD.Items.Add(fileInBrowserName);
                            // Name is set so that Items.Find can locate this folder after coming
                            // back up from it.
                            addedItem.Name = fileInBrowserName;
                            addedItem.StateImageIndex = FolderImageIndex;
                            addedItem.ImageIndex = FolderImageIndex;

                            addedItem.Tag = (directoryInfo ?? new object());
                            addedItem.SubItems.Add(string.Empty);
                            addedItem.SubItems.Add(FileImageDescr);
                            addedItem.SubItems.Add((directoryInfo != null ? directoryInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss") : string.Empty));
                        }

                        string[] files = Directory.GetFiles(di.FullName);

                        foreach (string file in files)
                        {
                            // Files whose full path is longer than 259 characters are logged and
                            // left out of the list.
                            if (file.Length > 259)
                            {
                                Log.Info(Properties.Resources.LongNameInFilePath, file);
                                continue;
                            }

                            FileInfo fileInfo = new FileInfo(file);

                            ListViewItem fileItem = listViewLocalHDD.Items.Add(Path.GetFileNameWithoutExtension(fileInfo.Name));
                            fileItem.StateImageIndex = FileImageIndex;
                            fileItem.ImageIndex = FileImageIndex;

                            fileItem.SubItems.Add((fileInfo.Extension.Length > 1 ? fileInfo.Extension.Substring(1) : fileInfo.Extension));
                            fileItem.SubItems.Add(fileInfo.Length.ToString());
                            fileItem.SubItems.Add(fileInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss"));
                            fileItem.Tag = fileInfo;
                        }

                        listViewLocalHDD.EndUpdate();

                        // This runs before currentLocalDir is updated, so it finds the row of the
                        // folder just left: going up from 'C:\DATA\LOGS' to 'C:\DATA' focuses
                        // 'LOGS'. When a subfolder is entered, normally no row matches and the
                        // first row gets focus below.
                        ListViewItem[] tarray = listViewLocalHDD.Items.Find(Path.GetFileName(currentLocalDir), false);
                        if (tarray.Length > 0)
                        {
                            needForFocus = tarray[0];
                        }

                        currentLocalDir = di.FullName;
                        labelPathLocalHDD.Text = String.Format(@"{0}\*.*", di.FullName);
                    }
                    else if (item.Tag == null)
                    {
                        InitializeForm();
                        // 'C:\DATA' gives the root 'C:\' and then 'C:', the Name of that drive's
                        // row, so the drive just left gets focus.
                        string rootDir = Path.GetPathRoot(currentLocalDir).Replace(@"\", String.Empty);
                        if (rootDir != String.Empty)
                        {
                            ListViewItem[] tarray = listViewLocalHDD.Items.Find(rootDir, false);
                            if (tarray.Length > 0)
                            {
                                needForFocus = tarray[0];
                            }
                        }
                    }
                    else if (item.Tag is string || item.Tag is FileSystemInfo)
                    {
                        needForFocus = item;
                    }
                    else
                    {
                        Common.ShowError(Resources.ExplorerDirPathTooLong);
                        normalBoot = false;
                    }

                    if (normalBoot)
                    {
                        // Without a specific target, the first row is selected and focused so
                        // keyboard navigation can continue.
                        needForFocus = needForFocus ?? (listViewLocalHDD.Items.Count > 0 ? listViewLocalHDD.Items[0] : null);
                        if (needForFocus != null)
                        {
                            needForFocus.Selected = true;
                            needForFocus.Focused = true;
                        }
                    }
                }
                catch (UnauthorizedAccessException)
                {
                    // item.Tag is formatted into the message; for a DriveInfo or DirectoryInfo
                    // that is its path text.
                    Common.ShowError(string.Format(Resources.FileFolderAccessError, item.Tag));
                }
            }
        }

        /// <summary>
        /// Lists a folder into the local pane the same way as the DirectoryInfo branch of the
        /// double-click handler, and sets currentLocalDir. It does so without the IOException
        /// retry, the long-path filter or BeginUpdate, and exceptions from reading the folder go to
        /// the caller.
        /// </summary>
        private void GetDirectoryEntry(DirectoryInfo dirInfo)
        {
            string[] dirs = Directory.GetDirectories(dirInfo.FullName);

            listViewLocalHDD.Items.Clear();
            ListViewItem addItem = listViewLocalHDD.Items.Add("..");

            addItem.StateImageIndex = PrevFolderImageIndex;
            addItem.ImageIndex = PrevFolderImageIndex;
            addItem.Tag = (dirInfo.Parent != null ? new DirectoryInfo(dirInfo.Parent.FullName) : null);

            string FileImageDescr = Properties.Resources.DirName;

            foreach (string dir in dirs)
            {
                DirectoryInfo directoryInfo;

                try
                {
                    directoryInfo = new DirectoryInfo(dir);
                }
                catch (PathTooLongException)
                {
                    directoryInfo = null;
                }
                var fileInBrowserName = (directoryInfo != null) ? directoryInfo.Name : Path.GetFileName(dir);

                ListViewItem addedItem = listViewLocalHDD.Items.Add(fileInBrowserName);
                addedItem.Name = fileInBrowserName;
                addedItem.StateImageIndex = FolderImageIndex;
                addedItem.ImageIndex = FolderImageIndex;

                addedItem.Tag = (directoryInfo ?? new object());
                addedItem.SubItems.Add(string.Empty);
                addedItem.SubItems.Add(FileImageDescr);
                addedItem.SubItems.Add((directoryInfo != null ? directoryInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss") : string.Empty));
            }

            string[] files = Directory.GetFiles(dirInfo.FullName);

            foreach (string file in files)
            {
                FileInfo fileInfo = new FileInfo(file);

                ListViewItem fileItem = listViewLocalHDD.Items.Add(Path.GetFileNameWithoutExtension(fileInfo.Name));
                fileItem.StateImageIndex = FileImageIndex;
                fileItem.ImageIndex = FileImageIndex;

                fileItem.SubItems.Add((fileInfo.Extension.Length > 1 ? fileInfo.Extension.Substring(1) : fileInfo.Extension));
                fileItem.SubItems.Add(fileInfo.Length.ToString());
                fileItem.SubItems.Add(fileInfo.LastWriteTime.ToString("dd.MM.yyyy HH:mm:ss"));
                fileItem.Tag = fileInfo;
            }

            currentLocalDir = dirInfo.FullName;
        }

        /// <summary>
        /// Splits panel1 in half for the two buttons, keeping a 4-pixel margin, and sizes the local
        /// box so the splitter sits in the middle. An 804-pixel panel gives F5 400 pixels and, with
        /// a 4-pixel splitter, a 398-pixel box. Shown calls this once, so this layout replaces the
        /// box width loaded from settings.
        /// </summary>
        private void ExplorerUC_Resize(object sender, EventArgs e)
        {
            buttonF5.Width = (panel1.Width - 4) / 2;
            groupBoxLocalHDD.Width = buttonF5.Width - splitter1.Width / 2;
        }

        /// <summary>
        /// Enters the row under the pointer. A click on empty space passes null, which only clears
        /// the listing flag.
        /// </summary>
        private void listViewTerm_MouseDoubleClick(object sender, MouseEventArgs e)
        {
            ListViewItem item = listViewTerm.GetItemAt(e.X, e.Y);

            EnterToItem(item);
        }

        /// <summary>
        /// Переход в выбранный элемент списка терминала
        /// </summary>
        /// <param name="item">Элемент списка терминала</param>
        private void EnterToItem(ListViewItem item)
        {
            // File rows and null are not entered and only clear the listing flag the Enter key
            // set; a row without a TermTreeNode tag returns at once.
            if (item != null && item.ImageIndex != FileImageIndex)
            {
                TermTreeNode node = item.Tag as TermTreeNode;
                if (node == null)
                    return;

                listViewTerm.Items.Clear();

                ListViewItem needForFocus = null;
                string incorrectSymbols = string.Empty;
                string FileImageDescr = Properties.Resources.DirName;

                listViewTerm.BeginUpdate();

                // Если выделенный item является этой приставкой - заходим
                if (item.ImageIndex == HDDImageIndex || item.ImageIndex == FolderImageIndex)
                {
                    // Изменяем свойства item.Tag идентифицирующих директории
                    ListViewItem addItem = listViewTerm.Items.Add("..");
                    addItem.StateImageIndex = PrevFolderImageIndex;
                    addItem.ImageIndex = PrevFolderImageIndex;
                    // The '..' row keeps the entered node, so going up later lists that node's
                    // siblings.
                    addItem.Tag = item.Tag;

                    // The row text equals the node name for drive and folder rows, so the text and
                    // the node's level together serve as the lookup key.
                    List<TermTreeNode> nodes = GetSubNodes(node.Level, item.Text);
                    foreach (TermTreeNode currentNode in nodes)
                    {
                        if (ArhHelper.CheckFilePathCorrectSymbols(currentNode.Name, out incorrectSymbols) && Melrevio.Common.Common.CheckFileOrFolderNameForInvalidChars(currentNode.Name))
                        {
                            ListViewItem addedItem = listViewTerm.Items.Add(currentNode.Name);
                            addedItem.Name = currentNode.Name;
                            addedItem.ImageIndex = FolderImageIndex;
                            addedItem.StateImageIndex = FolderImageIndex;
                            addedItem.Tag = currentNode;
                            addedItem.SubItems.Add(string.Empty);
                            addedItem.SubItems.Add(FileImageDescr);
                            addedItem.SubItems.Add(string.Empty);
                        }
                        else
                        {
                            Log.Info(Properties.Resources.IncorrectSymbolsInDirectoryPath, currentNode.Name, incorrectSymbols + inCorrectChars);
                        }
                    }
                    addItem.Selected = true;
                }
                else if (item.ImageIndex == PrevFolderImageIndex)
                {
                    // Inside C:\DATA\LOGS the carried node is LOGS, so this yields the children of
                    // DATA. Their Level of 2 is above 0, so a new '..' tagged with DATA is added
                    // first.
                    var t = GetParentNodes(node);
                    if (t.Count > 0 && t[0].Level > 0)
                    {
                        ListViewItem attachedItem = listViewTerm.Items.Add("..");
                        attachedItem.StateImageIndex = PrevFolderImageIndex;
                        attachedItem.ImageIndex = PrevFolderImageIndex;
                        attachedItem.Tag = GetParentNode(node);
                    }

                    foreach (TermTreeNode currentNode in t)
                    {
                        if (ArhHelper.CheckFilePathCorrectSymbols(currentNode.Name, out incorrectSymbols) && Melrevio.Common.Common.CheckFileOrFolderNameForInvalidChars(currentNode.Name))
                        {
                            ListViewItem addedItem = listViewTerm.Items.Add(currentNode.Name);
                            addedItem.Name = currentNode.Name;
                            // Level-0 nodes get the drive icon, which DragOver and the listing
                            // code treat as drive level.
                            if (currentNode.Level == 0)
                            {
                                addedItem.ImageIndex = HDDImageIndex;
                                addedItem.StateImageIndex = HDDImageIndex;
                            }
                            else
                            {
                                addedItem.ImageIndex = FolderImageIndex;
                                addedItem.StateImageIndex = FolderImageIndex;
                            }
                            addedItem.Tag = currentNode;
                            addedItem.SubItems.Add(string.Empty);
                            addedItem.SubItems.Add(FileImageDescr);
                            addedItem.SubItems.Add(string.Empty);
                        }
                        else
                        {
                            Log.Info(Properties.Resources.IncorrectSymbolsInDirectoryPath, currentNode.Name, incorrectSymbols + inCorrectChars);
                        }
                    }
                }

                listViewTerm.EndUpdate();

                string fullDirectoryNameForTerm = string.Empty;

                // For '..' the folder to request is the parent of the carried node: leaving
                // 'C:\DATA\LOGS' requests 'C:\DATA'. A drive node has no parent, so the pane is at
                // drive level and no request is made.
                if (item.ImageIndex == PrevFolderImageIndex)
                {
                    TermTreeNode term_node = GetParentNode(node);

                    if (term_node != null)
                    {
                        fullDirectoryNameForTerm = GetFullDirectoryPath(term_node);
                    }
                    else
                    {
                        inProgressDownloadFileDir = false;
                    }
                }
                else
                {
                    fullDirectoryNameForTerm = GetFullDirectoryPath(node);
                }

                // если ранее была загрузка данных о папке
                if ( CurrentTermDir.Trim() != string.Empty )
                {
                    var pat = Path.GetDirectoryName(CurrentTermDir);
                    var listViewItems = listViewTerm.Items.Find(Path.GetFileName(pat), false);
                    if (listViewItems.Length > 0)
                    {
                        needForFocus = listViewItems[0];
                    }
                }


                if (fullDirectoryNameForTerm != String.Empty)
                {
                    // The trailing separator matters. Handle matches answers against this exact
                    // text, and request paths are built as CurrentTermDir plus a name, for example
                    // 'C:\DATA\' + 'A.TXT'.
                    CurrentTermDir = fullDirectoryNameForTerm + Path.DirectorySeparatorChar;

                    // The panes stay locked until the ChangeDir answer unlocks them at once or,
                    // when files are pending, until GetFileFromList does.
                    SetEnabledElements(false);

                    OnChangeDir(new ExplorerForm.ChangeDirEventArgs(CurrentTermDir, this.FormID));
                    labelPathTerminalHDD.Text = String.Format(@"{0}\*.*", fullDirectoryNameForTerm);
                }
                else
                {
                    labelPathTerminalHDD.Text = Properties.Resources.ExplorerForm_listViewTerm_MouseDoubleClick____;
                }

                needForFocus = needForFocus ?? (listViewTerm.Items.Count > 0 ? listViewTerm.Items[0] : null);

                if (needForFocus != null)
                {
                    needForFocus.Selected = true;
                    needForFocus.Focused = true;
                }

            }
            else
            {
                inProgressDownloadFileDir = false;
            }
        }

        #region Drag & Drop

        /// <summary>
        /// Drop of terminal rows onto the local pane; only a Copy drag whose data is the terminal
        /// ListView itself is accepted. If the local folder has vanished, the pane moves up and
        /// nothing is copied. Otherwise each selected or marked terminal file is downloaded into
        /// the local folder. When a row of the same name exists the user is asked first, and any
        /// answer but No goes ahead, followed by a write test.
        /// </summary>
        private void listViewLocalHDD_DragDrop(object sender, DragEventArgs e)
        {
            dragFromTerm = dragFromLocal = false;

            if (e.Data.GetData(typeof(ListView)) == listViewTerm && e.Effect == DragDropEffects.Copy)
            {
                if (ExitFromDirIfNotExist(currentLocalDir))
                {
                    return;
                }

                var ListView = GetSelectedItems(listViewTerm);
                foreach (var al in ListView)
                {
                    if (_Term != null)
                    {
                        string extension = string.Empty;
                        if (al.SubItems[ExtColumnIndex].Text != string.Empty)
                        {
                            extension = @"." + al.SubItems[ExtColumnIndex].Text;
                        }

                        // Terminal source path, for example 'C:\DATA\' + 'A' + '.TXT';
                        // Path.GetFileName then gives 'A.TXT' as the local name.
                        string fullTermFileName = CurrentTermDir + al.Text + extension;
                        string fileName = Path.GetFileName(fullTermFileName);

                        if (!ExistsFile(fileName, listViewLocalHDD)
                            || Common.ShowInfoYesNoWarning(string.Format(Resources.Melrevio_ARM_FileAlreadyExistDoYouWantReplace + ":{0}", fileName))
                            != DialogResult.No)
                        {
                            // HasAccessToWrite creates the target file for a moment. A false
                            // result means the folder or file cannot be written, and the error
                            // names both.
                            if (HasAccessToWrite(currentLocalDir, fileName))
                            {
                                _Term.fileManager.AddTask(
                                                  ExplorerTaskID,       // идентификатор задачи
                                                  FormID,       // идентификатор формы
                                                  FileOperationType.DownloadFile,    // тип файловой операции
                                                  fullTermFileName,
                                                  currentLocalDir + Path.DirectorySeparatorChar + fileName,                   // имя файла
                                                  this,
                                                  null,
                                                  true);
                            }
                            else
                            {
                                Common.ShowError(String.Format(Properties.Resources.ExplorerForm_CopyError, fileName, currentLocalDir));
                            }
                        }
                    }
                }
            }
        }


        private void listViewLocalHDD_MouseDown(object sender, MouseEventArgs e)
        {
            // This pane becomes the target of F5, F8, Insert and the context menu.
            lastListView = listViewLocalHDD;

            dragFromTerm = false;
            dragFromLocal = false;
            var itm = listViewLocalHDD.GetItemAt(e.X, e.Y);
            // A click on a selected row starts its label edit; Mono's ListView fails when BeforeLabelEdit cancels it, so only a file's row starts one
            listViewLocalHDD.LabelEdit = itm != null && itm.ImageIndex == FileImageIndex;
            // A drag can start only from a file row, and only while F5 is enabled.
            if (itm != null && itm.ImageIndex == FileImageIndex && buttonF5.Enabled) dragFromLocal = true;
        }

        private void listViewLocalHDD_MouseUp(object sender, MouseEventArgs e)
        {
            // Releasing the button cancels any pending drag start, restores LabelEdit, and
            // recomputes the buttons from the selection.
            dragFromLocal = false;
            listViewLocalHDD.LabelEdit = true;
            SetDeleteEnabled(listViewLocalHDD);
        }

        private void listViewLocalHDD_MouseMove(object sender, MouseEventArgs e)
        {
            // DoDragDrop passes the ListView as the data, which the drop handlers compare with the
            // opposite pane.
            if (dragFromLocal) listViewLocalHDD.DoDragDrop(sender, DragDropEffects.Copy);
        }

        /// <summary>
        /// Drop of local rows onto the terminal pane, refused with a message when the terminal does
        /// not allow writing. Each selected or marked local file is uploaded to CurrentTermDir
        /// after checks on name length, on file size for the terminal and on path length. When a
        /// row of that name exists, the upload goes ahead only on Yes.
        /// </summary>
        private void listViewTerm_DragDrop(object sender, DragEventArgs e)
        {
            if (!_Term.WriteEnabled)
            {
                ShowWriteError();
                return;
            }
            dragFromTerm = dragFromLocal = false;
            if (e.Data.GetData(typeof(ListView)) == listViewLocalHDD && e.Effect == DragDropEffects.Copy)
            {
                var ListView = GetSelectedItems(listViewLocalHDD);

                // The folder of the first dropped item is checked; if it no longer exists, the
                // local pane climbs up and the drop is abandoned.
                FileSystemInfo firstSelected = ListView.FirstOrDefault() == null ? null : ListView.FirstOrDefault().Tag as FileSystemInfo; 
                if (firstSelected != null && ExitFromDirIfNotExist(Path.GetDirectoryName(firstSelected.FullName)))
                {
                    return;
                }

                string currentLocalDirNew = String.Format("{0}{1}", currentLocalDir, Path.DirectorySeparatorChar);

                foreach (var al in ListView)
                {
                    if (_Term != null)
                    {
                        string extension = string.Empty;
                        if (al.SubItems[ExtColumnIndex].Text != string.Empty)
                        {
                            extension = "." + al.SubItems[ExtColumnIndex].Text;
                        }

                        string fullTermFileName = currentLocalDirNew + al.Text + extension;
                        string fileName = Path.GetFileName(fullTermFileName);

                        // maxFileName is checked against the name without its extension. With
                        // maxFileName 64, a 65-character name is reported and skipped, and the
                        // other files still go through.
                        if (al.Text.Length > maxFileName)
                        {
                           Common.ShowError(string.Format(Properties.Resources.ExplorerForm_MaximumLengthOfFile, fileName, maxFileName));
                           continue;
                        }

                        if (!Melrevio.Common.Common.CheckSizeOfFileForTerminal(fullTermFileName))
                            continue;

                        // An empty tmpPath means only the file name and the terminal path are
                        // measured.
                        if (СheckPathLength("", CurrentTermDir, fileName))
                        {
                            if (!ExistsFileName(listViewTerm, fullTermFileName)
                                || Common.ShowInfoYesNoWarning(string.Format(Resources.Melrevio_ARM_FileAlreadyExistDoYouWantReplace + ":{0}", fileName)) == DialogResult.Yes)
                            {
                                _Term.fileManager.AddTask(
                                            ExplorerTaskID,          // идентификатор задачи
                                            FormID,          // идентификатор формы
                                            FileOperationType.UploadFile,      // тип файловой операции
                                            fullTermFileName,
                                            CurrentTermDir + fileName,                  // имя файла для передачи и имя под которым он хранится в терминале
                                            this,                           // ответ формы (передаем интерфейсную ссылку на эту форму)
                                            null,
                                            true);
                            }
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Matches 'name.extension' of file rows, both parts trimmed, against fileName, ignoring
        /// case. Download drops use it for the overwrite question.
        /// </summary>
        private bool ExistsFile(string fileName, ListView listView)
        {
            return listView.Items.Cast<ListViewItem>().Any(item => item != null
                                                             && item.ImageIndex == FileImageIndex
                                                             && item.SubItems.Count > ExtColumnIndex
                                                             && (item.SubItems[NameColumnIndex].Text.Trim() + "." + item.SubItems[ExtColumnIndex].Text.Trim()).
                                                             Equals(fileName, StringComparison.OrdinalIgnoreCase));
        }

        /// <summary>
        /// A drop within the local pane is refused. A drag from the terminal is refused while F5 is
        /// disabled or while any row is a drive, which means the pane shows the drive list instead
        /// of a folder.
        /// </summary>
        private void listViewLocalHDD_DragOver(object sender, DragEventArgs e)
        {
            if (dragFromLocal) e.Effect = DragDropEffects.None;
            else if (dragFromTerm)
            {
                for (int i = 0; i < listViewLocalHDD.Items.Count; i++)
                {
                    if (!buttonF5.Enabled || listViewLocalHDD.Items[i].ImageIndex == HDDImageIndex
                    || listViewLocalHDD.Items[i].ImageIndex == FDDImageIndex || listViewLocalHDD.Items[i].ImageIndex == CDImageIndex
                    || listViewLocalHDD.Items[i].ImageIndex == RamDiskImageIndex || listViewLocalHDD.Items[i].ImageIndex == NetWorkDiskImageIndex)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
        }

        /// <summary>
        /// Mirror of the local rule: a drag from the local pane is accepted only while F5 is
        /// enabled and the terminal pane shows a folder, and a drag within the terminal pane is
        /// refused.
        /// </summary>
        private void listViewTerm_DragOver(object sender, DragEventArgs e)
        {
            if (dragFromLocal)
            {
                for (int i = 0; i < listViewTerm.Items.Count; i++)
                {
                    if (!buttonF5.Enabled || listViewTerm.Items[i].ImageIndex == HDDImageIndex
                    || listViewTerm.Items[i].ImageIndex == FDDImageIndex || listViewTerm.Items[i].ImageIndex == CDImageIndex
                    || listViewTerm.Items[i].ImageIndex == RamDiskImageIndex || listViewTerm.Items[i].ImageIndex == NetWorkDiskImageIndex)
                    {
                        e.Effect = DragDropEffects.None;
                        return;
                    }
                }
                e.Effect = DragDropEffects.Copy;
            }
            else if (dragFromTerm) e.Effect = DragDropEffects.None;
        }

        /// <summary>
        /// Same as the local MouseDown: marks this pane as last active and arms a drag only on a
        /// file row while F5 is enabled.
        /// </summary>
        private void listViewTerm_MouseDown(object sender, MouseEventArgs e)
        {
            dragFromTerm = dragFromLocal = false;
            lastListView = listViewTerm;
            var itm = listViewTerm.GetItemAt(e.X, e.Y);
            listViewTerm.LabelEdit = itm != null && itm.ImageIndex == FileImageIndex;
            if (itm != null && itm.ImageIndex == FileImageIndex && buttonF5.Enabled) dragFromTerm = true;
        }

        /// <summary>
        /// Cancels any pending drag start, restores LabelEdit, and recomputes the buttons for this
        /// pane.
        /// </summary>
        private void listViewTerm_MouseUp(object sender, MouseEventArgs e)
        {
            dragFromTerm = false;
            listViewTerm.LabelEdit = true;
            SetDeleteEnabled(listViewTerm);
        }

        private void listViewTerm_MouseMove(object sender, MouseEventArgs e)
        {
            if (dragFromTerm) listViewTerm.DoDragDrop(sender, DragDropEffects.Copy);
        }

        #endregion

        #region Addition

        /// <summary>
        /// Tests write access by clearing the attributes of an existing target and then creating
        /// the file with DeleteOnClose, so the handle closes at once and the file is deleted. An
        /// existing file of that name is therefore gone after a true result. Any exception gives
        /// false.
        /// </summary>
        private bool HasAccessToWrite(string path, string fileName)
        {
            try
            {
                string tempFileName = Path.Combine(path, fileName);

                if (File.Exists(tempFileName))
                {
                    File.SetAttributes(tempFileName, FileAttributes.Normal);
                }

                using (File.Create(tempFileName, 1, FileOptions.DeleteOnClose))
                { }
                return true;
            }
            catch
            {

            }

            return false;
        }

        /// <summary>
        /// Проверка наличия текущей директории
        /// </summary>
        /// <param name="path">Проверяемая директория</param>
        /// <returns>Возвращает истину в случае выхода из директории</returns>
        private bool ExitFromDirIfNotExist(string path)
        {
            if (!Directory.Exists(path))
            {
                listViewLocalHDD.Items[0].Selected = true;
                listView1_MouseDoubleClick(listViewLocalHDD, null);
                return true;
            }
            else
            {
                return false;
            }
        }

        /// <summary>
        /// Copies in the direction of the last active pane; the F5 key leads here too. From the
        /// local pane it uploads to CurrentTermDir when the terminal allows writing, with the same
        /// checks as a drop. From the terminal pane it downloads into currentLocalDir.
        /// </summary>
        private void buttonF5_Click(object sender, EventArgs e)
        {
            // The F5 key calls this even when the button is disabled, so the rights message is
            // shown instead.
            if (!buttonF5.Enabled)
            {
                Common.ShowInfo(Resources.Melrevio_ARM_NoRights);
                return;
            }

            if (lastListView == listViewLocalHDD)
            {
                if (_Term.WriteEnabled)
                {

                    var ListView = GetSelectedItems(listViewLocalHDD);

                    FileSystemInfo firstSelected = ListView.FirstOrDefault() == null ? null : ListView.FirstOrDefault().Tag as FileSystemInfo;
                    if (firstSelected != null && ExitFromDirIfNotExist(Path.GetDirectoryName(firstSelected.FullName)))
                    {
                        return;
                    }

                    string currentLocalDirNew = String.Format(@"{0}{1}", currentLocalDir, Path.DirectorySeparatorChar);


                    foreach (var al in ListView)
                    {

                        string extension = String.Empty;
                        if (al.SubItems[ExtColumnIndex].Text != String.Empty)
                        {
                            extension = @"." + al.SubItems[ExtColumnIndex].Text;
                        }

                        string fullTermFileName = currentLocalDirNew + al.Text + extension;
                        string fileName = Path.GetFileName(fullTermFileName);
                        if (al.Text.Length > maxFileName)
                        {
                            Common.ShowError(string.Format(Properties.Resources.ExplorerForm_MaximumLengthOfFile, fileName, maxFileName));
                            continue;
                        }

                        if (!Melrevio.Common.Common.CheckSizeOfFileForTerminal(fullTermFileName))
                            continue;

                        if (СheckPathLength("", CurrentTermDir, fileName))
                        {
                            if (!ExistsFileName(listViewTerm, fullTermFileName)
                                || Common.ShowInfoYesNoWarning(string.Format(Resources.Melrevio_ARM_FileAlreadyExistDoYouWantReplace + ":{0}", fileName))
                                                            == DialogResult.Yes)
                            {
                                _Term.fileManager.AddTask(
                                     ExplorerTaskID,          // идентификатор задачи
                                     FormID,          // идентификатор формы
                                     FileOperationType.UploadFile,      // тип файловой операции
                                     fullTermFileName,
                                     CurrentTermDir + fileName,                  // имя файла для передачи и имя под которым он хранится в терминале
                                     this,                           // ответ формы (передаем интерфейсную ссылку на эту форму)
                                     null,
                                     true);
                            }
                        }
                    }
                }
                else
                {
                    ShowWriteError();
                }
            }
            else if (lastListView == listViewTerm)
            {
                if (ExitFromDirIfNotExist(currentLocalDir))
                {
                    return;
                }

                var ListView = GetSelectedItems(listViewTerm);

                // Получаем список имен каталогов и файлов
                List<string> filelist = Directory.GetDirectories(currentLocalDir).Union(Directory.GetFiles(currentLocalDir)).Select(Path.GetFileName).Select(a => a.ToLower()).ToList();

                foreach (var al in ListView)
                {
                    string extension = string.Empty;
                    if (al.SubItems[ExtColumnIndex].Text != string.Empty)
                    {
                        extension = @"." + al.SubItems[ExtColumnIndex].Text;
                    }

                    string fullTermFileName = CurrentTermDir + al.Text + extension;
                    string fileName = Path.GetFileName(fullTermFileName);

                    // Any answer but No goes on to the write test and the download.
                    if (!filelist.Any() || !filelist.Contains((Path.GetFileName(fullTermFileName.ToLower())))
                        || Common.ShowInfoYesNoWarning(string.Format(Resources.Melrevio_ARM_FileAlreadyExistDoYouWantReplace + ":{0}", fileName))
                                                    != DialogResult.No)
                    {
                        if (HasAccessToWrite(currentLocalDir, fileName))
                        {
                            _Term.fileManager.AddTask(
                             ExplorerTaskID,       // идентификатор задачи
                             FormID,       // идентификатор формы
                             FileOperationType.DownloadFile,    // тип файловой операции
                             fullTermFileName,
                             currentLocalDir + Path.DirectorySeparatorChar + fileName,                   // имя файла для передачи и имя под которым он хранится в терминале
                             this,  // ответ формы (передаем интерфейсную ссылку на эту форму)
                             null,
                             true);
                        }
                        else
                        {
                            Common.ShowError(String.Format(Properties.Resources.ExplorerForm_CopyError, fileName, currentLocalDir));
                        }
                    }
                }
            }
        }

        /// <summary>
        /// Deletes in the last active pane; F8 and the context menu lead here too. Local rows are
        /// confirmed once and removed from disk at once. Terminal files are confirmed once and a
        /// FileDelete task is sent for each; each row is removed only when Handle receives the
        /// result.
        /// </summary>
        private void buttonF8_Click(object sender, EventArgs e)
        {
            // In the local pane a disabled F8 does nothing and shows no message.
            if (!buttonF8.Enabled && lastListView == listViewTerm)
            {
                Common.ShowInfo(Resources.Melrevio_ARM_NoRights);
                return;
            }

            if (lastListView == listViewLocalHDD && buttonF8.Enabled)
            {
                var ListView = GetSelectedItems(listViewLocalHDD);

                if (Common.ShowInfoYesNoWarning(String.Format(CultureInfo.CurrentCulture, Resources.Melrevio_ARM_DoYouWantRemoveFiles, ListView.Count))
                        == DialogResult.Yes)
                {
                    // The first element is handled and then dropped each time, so the loop ends
                    // even when a delete fails. A failed item keeps its row, and an error names
                    // it.
                    while (0 < ListView.Count)
                    {
                        string fileName = string.Empty;
                        if (ListView[0].SubItems[ExtColumnIndex].Text != string.Empty)
                        {
                            fileName = @"." + ListView[0].SubItems[ExtColumnIndex].Text;
                        }

                        // Full local path such as 'C:\DATA' + 'A' + '.TXT'. Folder rows have an
                        // empty extension column, so their path is the folder itself, and
                        // Directory.Delete removes it with its contents.
                        fileName = @Path.Combine(currentLocalDir, ListView[0].Text) + fileName;

                        try
                        {
                            if (File.Exists(fileName))
                            {
                                File.SetAttributes(fileName, FileAttributes.Normal);
                            }

                            if (ListView[0].ImageIndex == FileImageIndex)
                            {
                                File.Delete(fileName);
                            }
                            else
                            {
                                Directory.Delete(fileName, true);
                            }

                            listViewLocalHDD.Items.Remove(ListView[0]);
                        }
                        catch (Exception ex)
                        {
                            Common.ShowError(String.Format(Melrevio.ARM.Properties.Resources.FileDeletingErrorMessage, fileName, ex.Message));
                        }

                        ListView.RemoveAt(0);

                    }
                }
            }
            else if (lastListView == listViewTerm)
            {
                if (_Term.WriteEnabled)
                {
                    var ListView = GetSelectedItems(listViewTerm);
                    if (Common.ShowInfoYesNoWarning(String.Format(CultureInfo.CurrentCulture, Resources.Melrevio_ARM_DoYouWantRemoveFiles, ListView.Count))
                            == DialogResult.Yes)
                    {

                        string currentLocalDirNew = String.Format("{0}{1}", currentLocalDir, Path.DirectorySeparatorChar);

                        // Requests go from the last selected row back to the first. The second
                        // path passed is the local folder plus the file name.
                        for (int i = ListView.Count - 1; i >= 0; i--)
                        {
                            string extExtFile = string.Empty;
                            if (ListView[i].SubItems[ExtColumnIndex].Text != string.Empty)
                            {
                                extExtFile = "." + ListView[i].SubItems[ExtColumnIndex].Text;
                            }


                            string nameExtFile = CurrentTermDir + ListView[i].Text + extExtFile;

                            _Term.fileManager.AddTask(
                                ExplorerTaskID,          // идентификатор задачи
                                FormID,          // идентификатор формы
                                FileOperationType.FileDelete,      // тип файловой операции
                                nameExtFile,
                                currentLocalDirNew + Path.GetFileName(nameExtFile),                 // имя файла
                                this,                           // ответ формы (передаем интерфейсную ссылку на эту форму)
                                null,
                                true);
                        }
                    }
                }
                else
                {
                    ShowWriteError();
                }
            }

            // The buttons and menu are recomputed because the marks and rows may have changed.
            SetDeleteEnabled(lastListView);
        }

        /// <summary>
        /// Shared by both panes: only file rows may be renamed.
        /// </summary>
        private void listViewLocalHDD_BeforeLabelEdit(object sender, LabelEditEventArgs e)
        {
            if (e.Item >= 0)
            {
                if (((ListView)sender).Items[e.Item].ImageIndex != FileImageIndex)
                    e.CancelEdit = true;
            }
        }


        /// <summary>
        /// Shared by both panes. The user edits only the name, and the row's extension is added to
        /// both the old and the new name: renaming 'A' with extension 'TXT' to 'B' means 'A.TXT' to
        /// 'B.TXT'. A null label or unchanged text cancels the edit, and so does a case-sensitive
        /// clash with another file row. Local renames happen at once through File.Move. Terminal
        /// renames send a RenameFile task while the row already shows the new name, and HandleError
        /// reverts the row on FileExists.
        /// </summary>
        private void listViewLocalHDD_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            ListView changeobject = sender as ListView;
            if (e.Label == null)
            {
                e.CancelEdit = true;
                return;
            }
            if (changeobject != null)
            {
                string filename = e.Label;
                string oldfilename = string.Empty;
                if (e.Item >= 0)
                {
                    // Если старое имя файла совпадает с новым, изменений не было, ничего делать не надо
                    if (changeobject.Items[e.Item].Text.Equals(e.Label.Trim()))
                    {
                        e.CancelEdit = true;
                        return;
                    }

                    oldfilename = changeobject.Items[e.Item].Text;
                    string itemext = changeobject.Items[e.Item].SubItems[ExtColumnIndex].Text;
                    if (itemext != string.Empty)
                    {
                        filename = filename + "." + itemext;
                        oldfilename = oldfilename + "." + itemext;
                    }
                }

                foreach (ListViewItem item in changeobject.Items)
                {
                    if (item.ImageIndex == FileImageIndex && item.Index != e.Item)
                    {
                        string itemtext = item.Text;
                        if (item.SubItems[ExtColumnIndex].Text != string.Empty)
                        {
                            itemtext = itemtext + "." + item.SubItems[ExtColumnIndex].Text;
                        }
                        if (filename.Equals(itemtext))
                        {
                            e.CancelEdit = true;
                            return;
                        }
                    }
                }

                // Выбираем режим обработки списка, для локального списка мы меняем имена файлов непосредственно через программные интерфейсы OS...
                if (changeobject == listViewLocalHDD)
                {
                    try
                    {
                        string currentLocalDirNew = String.Format(@"{0}{1}", currentLocalDir, Path.DirectorySeparatorChar);

                        File.Move(currentLocalDirNew + oldfilename, currentLocalDirNew + filename);
                    }
                    catch (System.IO.FileNotFoundException)
                    {
                        MessageBox.Show(Properties.Resources.ExplorerForm_listViewLocalHDD_AfterLabelEdit_Неудалось_найти_файл__Возможно__файл_был_уже_удален,
                            Properties.Resources.MainForm_FileNotFound,
                            MessageBoxButtons.OK,
                            MessageBoxIcon.Warning);

                        e.CancelEdit = true;
                        // The file is gone, so its row is removed as well.
                        changeobject.Items.RemoveAt(e.Item);
                    }
                    catch (PathTooLongException)
                    {
                        Common.ShowError(Resources.ExplorerDirPathTooLong);
                        e.CancelEdit = true;
                    }
                    catch (Exception)
                    {
                        Common.ShowError(Properties.Resources.CanNotRenameFile);
                        e.CancelEdit = true;
                    }
                }
                // А для терминального списка мы должны зазвать нужную задачу на операцию с файлами
                else if (changeobject == listViewTerm)
                {
                    string ext = Path.GetExtension(filename);

                    // A second clash test on the terminal pane compares the name and the extension
                    // column (columnHeader6 is that column) ordinally with the new name split by
                    // Path.GetExtension.
                    if (changeobject.Items.Cast<ListViewItem>().ToList()
                        .Any(a => ext != null && this.columnHeader6 != null && string.CompareOrdinal(a.Text, Path.GetFileNameWithoutExtension(filename)) == 0
                        && string.CompareOrdinal(a.SubItems[this.columnHeader6.Index].Text, ext.Replace(".", string.Empty)) == 0))
                    {
                        Common.ShowError(Properties.Resources.CanNotRenameFile);
                        e.CancelEdit = true;
                    }
                    else
                    {
                        // Without write permission the edit is cancelled, so the row keeps its old
                        // name.
                        if (_Term.WriteEnabled)
                        {
                            _Term.fileManager.AddTask(
                                        ExplorerTaskID,              // идентификатор задачи
                                        FormID,              // идентификатор формы
                                        FileOperationType.RenameFile,        // тип файловой операции
                                        CurrentTermDir + oldfilename,
                                        CurrentTermDir + filename,                    // имя файла
                                        this,                 // ответ форме (передаем интерфейсную ссылку на эту форму)
                                        null,
                                        true);
                        }
                        else
                        {
                            ShowWriteError();
                            e.CancelEdit = true;
                        }
                    }
                }
            }
        }

        #endregion

        #region KeyDown

        /// <summary>
        /// KeyPreview is on, so these keys reach the form before the focused control, and they are
        /// ignored while the local pane's TabStop is off. F5 and F8 run the buttons, and Insert
        /// toggles the red mark on the focused file and moves down one row. Return opens the
        /// focused row, and Backspace opens the first row when it is '..'.
        /// </summary>
        private void ExplorerForm_KeyDown(object sender, KeyEventArgs e)
        {
            if (!listViewLocalHDD.TabStop)
                return;

            if (e.KeyCode == Keys.F5)
            {
                buttonF5_Click(buttonF5, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.F8)
            {
                buttonF8_Click(buttonF8, EventArgs.Empty);
            }
            else if (e.KeyCode == Keys.Insert)
            {
                // Only file rows can be marked, and the mark color is what GetSelectedItems looks
                // for.
                if (lastListView != null && lastListView.FocusedItem != null && lastListView.FocusedItem.ImageIndex == FileImageIndex)
                {
                    if (lastListView.FocusedItem.ForeColor != Color.Red)
                    {
                        lastListView.FocusedItem.ForeColor = Color.Red;
                    }
                    else
                    {
                        lastListView.FocusedItem.ForeColor = Color.Black;
                    }

                    // On the last row the mark still toggles, but focus stays where it is.
                    if (lastListView.FocusedItem.Index < (lastListView.Items.Count - 1))
                    {
                        lastListView.FocusedItem = lastListView.Items[lastListView.FocusedItem.Index + 1];
                        lastListView.SelectedItems.Clear();
                        lastListView.FocusedItem.Selected = true;
                        lastListView.EnsureVisible(lastListView.FocusedItem.Index);
                    }
                }
            }
            else if (e.KeyCode == Keys.Return)
            {
                if (lastListView != null && lastListView.FocusedItem != null)
                {
                    if (lastListView == listViewLocalHDD)
                    {
                        listView1_MouseDoubleClick(lastListView, null);
                    }
                    else if (lastListView == listViewTerm && !inProgressDownloadFileDir)
                    {
                        // The flag is set before EnterToItem so a second Return cannot start
                        // another listing. EnterToItem clears it when it requests nothing, and
                        // Handle clears it when the listing completes. A double-click does not set
                        // it.
                        inProgressDownloadFileDir = !inProgressDownloadFileDir;
                        EnterToItem(listViewTerm.FocusedItem);
                    }
                }
            }
            else if (e.KeyCode == Keys.Back)
            {
                // Backspace means going up, which both panes express as opening the '..' row in
                // first place.
                if (lastListView != null && lastListView.Items.Count > 0 && lastListView.Items[0].ImageIndex == PrevFolderImageIndex)
                {
                    lastListView.SelectedItems.Clear();
                    lastListView.Items[0].Selected = true;

                    if (lastListView == listViewLocalHDD)
                    {
                        listView1_MouseDoubleClick(lastListView, null);
                    }
                    else if (lastListView == listViewTerm && listViewTerm.Items.Count > 0)
                    {
                        EnterToItem((listViewTerm.Items[0]));
                    }
                }
            }
        }

        #endregion

        #endregion

        #region ChangeParamListView

        /// <summary>
        /// Sorter for the local pane, set on a column click; it always sorts ascending. For the
        /// name and extension columns it compares text with String.Compare but keeps '..' first and
        /// file rows after all other rows. For the date column, file and folder rows are ordered by
        /// the LastWriteTime in their Tag, with ties counting as smaller, and files go after
        /// folders.
        /// </summary>
        private class ListViewItemComparer : IComparer
        {
            private readonly int col;
            public ListViewItemComparer()
            {
                col = 0;
            }
            public ListViewItemComparer(int column)
            {
                col = column;
            }

            public int Compare(Object x, Object y)
            {
                ListViewItem itemX = (ListViewItem)x;
                ListViewItem itemY = (ListViewItem)y;

                // Rows with fewer sub-items than the column index, such as drive rows that are not
                // ready, compare as equal.
                if (itemX.SubItems.Count > col && itemY.SubItems.Count > col)
                {
                    int returnVal = 0;

                    if (col == 0 || col == 1)
                    {
                        returnVal = String.Compare(itemX.SubItems[col].Text,
                            itemY.SubItems[col].Text);

                        if (itemX.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                        {
                            returnVal = 1;
                        }
                        else if (itemY.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                        {
                            returnVal = -1;
                        }
                        else if (itemX.ImageIndex == PrevFolderImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                        {
                            returnVal = -1;
                        }
                        else if (itemY.ImageIndex == PrevFolderImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                        {
                            returnVal = 1;
                        }
                    }
                    else if (col == 2)
                    {
                        if (itemX.ImageIndex == PrevFolderImageIndex || itemX.ImageIndex == FolderImageIndex
                           || itemX.ImageIndex == FileImageIndex)
                        {
                            returnVal = String.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text);

                            FileInfo firstSelected = itemX.Tag as FileInfo;
                            FileInfo secondSelected = itemY.Tag as FileInfo;

                            if (itemX.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = -1;
                            }
                            else if (itemY.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = -1;
                            }
                            else if (itemX.ImageIndex == FileImageIndex && itemY.ImageIndex == FileImageIndex
                                && firstSelected != null && secondSelected != null)
                            {
                                returnVal = (int)(firstSelected.Length - secondSelected.Length);
                            }
                        }
                    }
                    else if (col == 3)
                    {
                        if (itemX.ImageIndex == PrevFolderImageIndex || itemX.ImageIndex == FolderImageIndex
                           || itemX.ImageIndex == FileImageIndex)
                        {
                            returnVal = String.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text);

                            DateTime firstDate = new DateTime(0);
                            DateTime secondDate = new DateTime(0);


                            if (itemX.Tag is FileInfo)
                            {
                                firstDate = (itemX.Tag as FileInfo).LastWriteTime;
                            }
                            else if (itemX.Tag is DirectoryInfo)
                            {
                                firstDate = (itemX.Tag as DirectoryInfo).LastWriteTime;
                            }

                            if (itemY.Tag is FileInfo)
                            {
                                secondDate = (itemY.Tag as FileInfo).LastWriteTime;
                            }
                            else if (itemY.Tag is DirectoryInfo)
                            {
                                secondDate = (itemY.Tag as DirectoryInfo).LastWriteTime;
                            }

                            if (itemX.ImageIndex == FileImageIndex || itemX.ImageIndex == FolderImageIndex)
                            {
                                if (itemY.ImageIndex == FileImageIndex || itemY.ImageIndex == FolderImageIndex)
                                {
                                    returnVal = firstDate <= secondDate ? -1 : 1;
                                }
                            }

                            if (itemX.ImageIndex == FileImageIndex && itemY.ImageIndex == FolderImageIndex)
                            {
                                returnVal = 1;
                            }
                            else if (itemY.ImageIndex == FileImageIndex && itemX.ImageIndex == FolderImageIndex)
                            {
                                returnVal = -1;
                            }
                        }
                    }

                    return returnVal;
                }

                return 0;
            }
        }

        /// <summary>
        /// Sorter for the terminal pane, set when the form is shown and on a column click; it sorts
        /// ascending only. Name and extension follow the local grouping rule when both rows have an
        /// image. For size, two file rows compare their size text as integers; for date, two file
        /// rows compare their date text parsed back into DateTime. Other pairs keep the text
        /// comparison.
        /// </summary>
        private class ListViewItemTermComparer : IComparer
        {
            private readonly int col;
            public ListViewItemTermComparer()
            {
                col = 0;
            }
            public ListViewItemTermComparer(int column)
            {
                col = column;
            }

            public int Compare(Object x, Object y)
            {
                ListViewItem itemX = (ListViewItem)x;
                ListViewItem itemY = (ListViewItem)y;

                if (itemX.SubItems.Count > col && itemY.SubItems.Count > col)
                {
                    int returnVal = 0;

                    if (col == 0 || col == 1)
                    {
                        returnVal = String.Compare(itemX.SubItems[col].Text,
                         itemY.SubItems[col].Text);

                        // Rows with ImageIndex -1, which have no icon, keep the plain text order.
                        if (itemX.ImageIndex != -1 && itemY.ImageIndex != -1)
                        {
                            if (itemX.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = 1;
                            }
                            else if (itemY.ImageIndex == FileImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = -1;
                            }
                            else if (itemX.ImageIndex == PrevFolderImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = -1;
                            }
                            else if (itemY.ImageIndex == PrevFolderImageIndex && itemX.ImageIndex != itemY.ImageIndex)
                            {
                                returnVal = 1;
                            }

                        }

                    }
                    else if (col == 2)
                    {
                        if (itemX.ImageIndex == PrevFolderImageIndex || itemX.ImageIndex == FolderImageIndex
                           || itemX.ImageIndex == FileImageIndex)
                        {
                            returnVal = String.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text);

                            if (itemX.ImageIndex == FileImageIndex && itemY.ImageIndex == FileImageIndex)
                            {
                                returnVal = int.Parse(itemX.SubItems[col].Text.Trim()) - int.Parse(itemY.SubItems[col].Text.Trim());
                            }
                        }
                    }
                    else if (col == 3)
                    {
                        if (itemX.ImageIndex == PrevFolderImageIndex || itemX.ImageIndex == FolderImageIndex
                           || itemX.ImageIndex == FileImageIndex)
                        {
                            returnVal = String.Compare(itemX.SubItems[col].Text, itemY.SubItems[col].Text);

                            DateTime firstDate = new DateTime(0);
                            DateTime secondDate = new DateTime(0);

                            if (itemX.ImageIndex == FileImageIndex)
                            {
                                firstDate = DateTime.Parse(itemX.SubItems[col].Text);
                            }
                            if (itemY.ImageIndex == FileImageIndex)
                            {
                                secondDate = DateTime.Parse(itemY.SubItems[col].Text);
                            }

                            if (itemX.ImageIndex == FileImageIndex && itemY.ImageIndex == FileImageIndex)
                            {
                                returnVal = firstDate <= secondDate ? -1 : 1;
                            }
                        }
                    }

                    return returnVal;
                }

                return 0;
            }
        }

        private void listViewLocalHDD_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            // Assigning ListViewItemSorter sorts the list at once with the new comparer.
            listViewLocalHDD.ListViewItemSorter = new ListViewItemComparer(e.Column);
        }

        private void listViewTerm_ColumnClick(object sender, ColumnClickEventArgs e)
        {
            listViewTerm.ListViewItemSorter = new ListViewItemTermComparer(e.Column);
        }

        #endregion

        #region ExitFormHandler

        /// <summary>
        /// Settings are saved on every close, including column widths the user dragged and the
        /// local folder last shown.
        /// </summary>
        private void ExplorerForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            ((ISettingsSupport)this).SaveSettings(FormSettingsFileName);
        }

        #endregion

        #region ContextMenu

        private void toolStripMenuItemRenameFile_Click(object sender, EventArgs e)
        {
            // Only the first selected row is edited, and AfterLabelEdit performs the rename. The
            // menu item is enabled only when SetAccessRights finds lastListView set with a
            // selected file.
            if (lastListView.SelectedItems.Count > 0)
            {
                lastListView.SelectedItems[0].BeginEdit();
            }
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            buttonF8_Click(buttonF8, EventArgs.Empty);
        }

        private void contextMenuStrip_Opening(object sender, CancelEventArgs e)
        {
            // Each time the menu opens, the items are enabled from the current rights and
            // selection.
            SetAccessRights(FormMode);
        }

        #endregion

        #region Configuration

        /// <summary>
        /// A new configuration rebuilds the terminal tree and pane, just as assigning Term does.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            InitializeConfig(terminal, newconfig as CZGConfig);
        }

        /// <summary>
        /// Rebuilds the terminal side. The root node (ID 0, Level 0) is the first HDD entry up to
        /// its first backslash, so 'C:\' gives 'C:'. Each line of the local tree file then becomes
        /// a node with IDs 1, 2, 3 in file order, which keeps ID equal to the list index that
        /// GetParentNode and GetFullDirectoryPath need. A drive row tagged with the root is then
        /// entered at once, which lists the root's folders and requests 'C:\'. Without the tree
        /// file only the root exists.
        /// </summary>
        private void InitializeConfig(Terminal terminal, CZGConfig config)
        {
            listViewTerm.Items.Clear();
            TreeDirList.Clear();

            TreeDirList.Add(new TermTreeNode(0, 0, _Term.HDD[0].Split(new char[] { '\\' })[0]));


            if (File.Exists(_Term.FullLocalTreeDirName))
            {
                using (TextReader tr = new StreamReader(terminal.FullLocalTreeDirName))
                {
                    String TreeDirLine = String.Empty;
                    int id = 1;

                    while ((TreeDirLine = tr.ReadLine()) != null)
                    {
                        TermTreeNode TermTreeNode = TermTreeNode.ParseString(TreeDirLine);
                        TermTreeNode.ID = id;
                        TreeDirList.Add(TermTreeNode);
                        id++;
                    }

                    tr.Close();
                }
            }

            for (int i = 0; i < _Term.HDD.Length; i++)
            {
                ListViewItem HDDItem = listViewTerm.Items.Add(terminal.HDD[0].Split(new char[] { '\\' })[0]);
                // 4 is HDDImageIndex, which marks the row as drive level.
                HDDItem.StateImageIndex = 4;
                HDDItem.ImageIndex = 4;
                HDDItem.Tag = TreeDirList[0];

                EnterToItem(HDDItem);
            }


            SetAccessRights(FormMode);
        }

        #endregion

        /// <summary>
        /// Keyboard use marks the pane as last active, since F5, F8, Insert and Return act on
        /// lastListView.
        /// </summary>
        private void listViewLocalHDD_KeyDown(object sender, KeyEventArgs e)
        {
            lastListView = listViewLocalHDD;
        }

        private void listViewTerm_KeyDown(object sender, KeyEventArgs e)
        {
            lastListView = listViewTerm;
        }

        /// <summary>
        /// Asks for a folder name until a folder is created or the dialog is cancelled. A blank
        /// name or an existing folder shows an error and reopens the dialog, and success re-lists
        /// the current folder through GetDirectoryEntry. The menu item is enabled only while the
        /// local pane shows a folder.
        /// </summary>
        private void toolStripMenuItemCreateFolder_Click(object sender, EventArgs e)
        {
            using (ValueEditorForm form = new ValueEditorForm(null, null, null, null))
            {
                string fullPath = string.Empty;
                try
                {
                    form.Type = ValueEditorForm.ValueType.NoNullString;
                    form.Value = Properties.Resources.NewFolder;
                    while (form.ShowDialog() == DialogResult.OK)
                    {
                        if (form.Value == null || String.IsNullOrEmpty(form.Value.ToString().Trim().ToString()))
                        {
                            Common.ShowError(Properties.Resources.EmptyFolderNameError);
                        }
                        else
                        {
                            string dirPath = currentLocalDir;
                            fullPath = dirPath;
                            // A separator is added only when missing: 'C:\' is used as it is, and
                            // 'C:\DATA' becomes 'C:\DATA\'.
                            if (currentLocalDir[currentLocalDir.Length - 1] != Path.DirectorySeparatorChar)
                            {
                                dirPath += Path.DirectorySeparatorChar;
                            }
                            if (!Directory.Exists(dirPath + form.Value))
                            {
                                Directory.CreateDirectory(dirPath + form.Value);
                                GetDirectoryEntry(new DirectoryInfo(currentLocalDir));
                                break;
                            }
                            else
                            {
                                Common.ShowError(Properties.Resources.FolderCreatingError);
                            }
                        }
                    }

                }
                catch (PathTooLongException)
                {
                    Common.ShowError(Resources.ExplorerDirPathTooLong);
                }
                catch (UnauthorizedAccessException)
                {
                    // fullPath holds the folder the new one was to be created in.
                    Common.ShowError(String.Format(Resources.FileFolderAccessError, fullPath));
                }
                catch (DirectoryNotFoundException)
                {
                    Common.ShowError(String.Format(Resources.FileFolderAccessError, fullPath));
                }
                catch (NotSupportedException notSupported)
                {
                    Common.ShowError(String.Format(notSupported.Message, fullPath));
                }
                catch (ArgumentException argumentException)
                {
                    Common.ShowError(String.Format(argumentException.Message, fullPath));
                }
                catch (Exception except)
                {
                    Common.ShowError(String.Format(Properties.Resources.ErrorCreatingDirectory, except.Message));
                }
                finally
                {
                    form.Dispose();
                }
            }
        }

        // Обработчик ответов терминала: по полученному списку файлов каталога запрашивает информацию о каждом файле
        public void HandleResponse(TCPConnection connection, ARMTask task, GetModBusPacket packet)
        {
            if (packet.Message == Messages.TERM_DIR_INFO && task != null && task.SysTaskID == ExplorerTaskID)
            {
                List<String> filearray = new List<String>();

                int start = 0;
                while (start < packet.Data.Count)
                {
                    string filename = EncodingHelper.GetStringFromZeroBasedDosByteArray(packet.Data, start, task.Terminal.FileOperationEncoding);
                    start += EncodingHelper.GetLengthDosByteArrayOfString(filename, task.Terminal.FileOperationEncoding) + 1;
                    filearray.Add(filename);

                    task.Term.fileManager.AddTask(
                        (SysTasks)ExplorerTaskID,                // идентификатор задачи
                        task.FormID,                             // идентификатор формы
                        FileOperationType.GetFileInfo,           // тип файловой операции
                        CurrentTermDir + filename,               // имя файла
                        string.Empty,                            // второй файл не нужен
                        this,                                    // ответ формы (передаем интерфейсную ссылку на эту форму)
                        null);
                }

                // для того чтобы отображать прогрессбар
                currentDirFileCount = filearray.Count(fname => fname != "." && fname != "..");
            }
        }

        /// <summary>
        /// When focus enters a pane, it becomes the target of the buttons and their state is
        /// refreshed.
        /// </summary>
        private void listViewLocalHDD_Enter(object sender, EventArgs e)
        {
            lastListView = listViewLocalHDD;
            SetDeleteEnabled(listViewLocalHDD);
        }

        /// <summary>
        /// Same as the local Enter handler, for the terminal pane.
        /// </summary>
        private void listViewTerm_Enter(object sender, EventArgs e)
        {
            lastListView = listViewTerm;
            SetDeleteEnabled(listViewTerm);
        }

        private void ShowWriteError()
        {
            MessageBox.Show(Properties.Resources.ExplorerForm_ShowWriteError_Ошибка_записи_в_терминал_Запись_по_текущему_интерфейсу_или_протоколо_запрещена_,
                    Properties.Resources.ExplorerForm_ShowWriteError_Ошибка_записи,
                    MessageBoxButtons.OK,
                    MessageBoxIcon.Error);
        }

        private void ExplorerForm_Shown(object sender, EventArgs e)
        {
            // Иначе не работает сортировка по дате
            listViewTerm.ListViewItemSorter = new ListViewItemTermComparer();
            // The resize call lays out the panes once the form has its real size.
            ExplorerUC_Resize(null, EventArgs.Empty);
        }

        private void listViewTerm_MouseClick(object sender, MouseEventArgs e)
        {
            SetDeleteEnabled(listViewTerm);
        }

        private void listViewLocalHDD_MouseClick(object sender, MouseEventArgs e)
        {
            SetDeleteEnabled(listViewLocalHDD);
        }

        /// <summary>
        /// The buttons follow the first selected or marked row. With none, rename, delete, F5 and
        /// F8 all turn off. Otherwise F8 is on in the local pane or for a terminal file, and F5
        /// only for a file, so folders are neither copied nor deleted on the terminal; a selected
        /// local folder, for example, gives F8 on and F5 off. SetAccessRights then narrows this by
        /// FormMode.
        /// </summary>
        private void SetDeleteEnabled(ListView listView)
        {
            List<ListViewItem> ListView = GetSelectedItems(listView);
            if (ListView.Count == 0)
            {
                toolStripMenuItemRenameFile.Enabled = toolStripMenuItemDelete.Enabled = buttonF5.Enabled = buttonF8.Enabled = false;
            }
            else
            {
                buttonF8.Enabled = (listView == listViewLocalHDD || ListView[0].ImageIndex == FileImageIndex);
                buttonF5.Enabled = (ListView[0].ImageIndex == FileImageIndex);
                SetAccessRights(FormMode);
            }
        }

        private void listViewTerm_SelectedIndexChanged(object sender, EventArgs e)
        {
            SetDeleteEnabled((ListView)sender);
        }

        /// <summary>
        /// Wired to KeyUp of both panes, so moving with the arrow keys updates the buttons.
        /// </summary>
        private void listViewLocalHDD_KeyUp(object sender, KeyEventArgs e)
        {
            SetDeleteEnabled((ListView)sender);
        }

        /// <summary>
        /// One folder of the terminal tree. ID is its position in TreeDirList, Level is its depth
        /// with 0 for the drive, and Name is the folder name without a path.
        /// </summary>
        private class TermTreeNode
        {
            public int ID;
            public int Level;
            public string Name = string.Empty;

            public TermTreeNode()
            {
            }

            public TermTreeNode(int id, int level, string name)
            {
                ID = id;
                Level = level;
                Name = name;
            }

            /// <summary>
            /// Разбирает строку файла дерева каталогов, уровень определяется числом ведущих табуляций
            /// </summary>
            public static TermTreeNode ParseString(string s)
            {
                TermTreeNode node = new TermTreeNode();
                int level = 1;
                while (s[level - 1] == '\t')
                    level++;

                node.Level = level;
                node.Name = s.Trim();
                return node;
            }
        }

        #region Windows Form Designer generated code

        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.GroupBox groupBoxLocalHDD;
        private System.Windows.Forms.ListView listViewLocalHDD;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.Splitter splitter1;
        private System.Windows.Forms.GroupBox groupBoxTerm;
        private System.Windows.Forms.ListView listViewTerm;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        private System.Windows.Forms.ColumnHeader columnHeader8;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonF8;
        private System.Windows.Forms.Button buttonF5;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemRenameFile;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelete;
        private System.Windows.Forms.Label labelPathLocalHDD;
        private System.Windows.Forms.Label labelPathTerminalHDD;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCreateFolder;
        private System.Windows.Forms.ProgressBar progressBar;

        /// <summary>
        /// Disposes the components container, which owns the image list and the context menu.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds both panes with matching columns and handlers. Both share the label-edit and
        /// KeyUp handlers named after the local pane, and both accept drops. The form has
        /// KeyPreview on for the F5, F8, Insert, Return and Backspace keys. The terminal pane
        /// starts with one item from the resources until InitializeConfig clears it.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ExplorerForm));
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.groupBoxLocalHDD = new System.Windows.Forms.GroupBox();
            this.listViewLocalHDD = new System.Windows.Forms.ListView();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemRenameFile = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelete = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemCreateFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.labelPathLocalHDD = new System.Windows.Forms.Label();
            this.splitter1 = new System.Windows.Forms.Splitter();
            this.groupBoxTerm = new System.Windows.Forms.GroupBox();
            this.listViewTerm = new System.Windows.Forms.ListView();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader8 = new System.Windows.Forms.ColumnHeader();
            this.labelPathTerminalHDD = new System.Windows.Forms.Label();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonF8 = new System.Windows.Forms.Button();
            this.buttonF5 = new System.Windows.Forms.Button();
            this.progressBar = new System.Windows.Forms.ProgressBar();
            this.groupBoxLocalHDD.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.groupBoxTerm.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList.Images.SetKeyName(0, "NewFileImage.bmp");
            this.imageList.Images.SetKeyName(1, "NewFolderImage.bmp");
            this.imageList.Images.SetKeyName(2, "PrevFolderImage.bmp");
            this.imageList.Images.SetKeyName(3, "FDDImage.bmp");
            this.imageList.Images.SetKeyName(4, "HDDImage.bmp");
            this.imageList.Images.SetKeyName(5, "CDImage.bmp");
            this.imageList.Images.SetKeyName(6, "RamDiskImage.bmp");
            this.imageList.Images.SetKeyName(7, "NetWorkImage.bmp");
            // 
            // groupBoxLocalHDD
            // 
            this.groupBoxLocalHDD.Controls.Add(this.listViewLocalHDD);
            this.groupBoxLocalHDD.Controls.Add(this.labelPathLocalHDD);
            resources.ApplyResources(this.groupBoxLocalHDD, "groupBoxLocalHDD");
            this.groupBoxLocalHDD.Name = "groupBoxLocalHDD";
            this.groupBoxLocalHDD.TabStop = false;
            // 
            // listViewLocalHDD
            // 
            this.listViewLocalHDD.AllowDrop = true;
            this.listViewLocalHDD.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader1,
            this.columnHeader2,
            this.columnHeader3,
            this.columnHeader4});
            this.listViewLocalHDD.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listViewLocalHDD, "listViewLocalHDD");
            this.listViewLocalHDD.FullRowSelect = true;
            this.listViewLocalHDD.HideSelection = false;
            this.listViewLocalHDD.LabelEdit = true;
            this.listViewLocalHDD.Name = "listViewLocalHDD";
            this.listViewLocalHDD.SmallImageList = this.imageList;
            this.listViewLocalHDD.UseCompatibleStateImageBehavior = false;
            this.listViewLocalHDD.View = System.Windows.Forms.View.Details;
            this.listViewLocalHDD.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewLocalHDD_AfterLabelEdit);
            this.listViewLocalHDD.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewLocalHDD_BeforeLabelEdit);
            this.listViewLocalHDD.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewLocalHDD_ColumnClick);
            this.listViewLocalHDD.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewLocalHDD_DragDrop);
            this.listViewLocalHDD.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewLocalHDD_DragOver);
            this.listViewLocalHDD.Enter += new System.EventHandler(this.listViewLocalHDD_Enter);
            this.listViewLocalHDD.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewLocalHDD_KeyDown);
            this.listViewLocalHDD.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewLocalHDD_KeyUp);
            this.listViewLocalHDD.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewLocalHDD_MouseClick);
            this.listViewLocalHDD.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listView1_MouseDoubleClick);
            this.listViewLocalHDD.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewLocalHDD_MouseDown);
            this.listViewLocalHDD.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewLocalHDD_MouseMove);
            this.listViewLocalHDD.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewLocalHDD_MouseUp);
            // 
            // columnHeader1
            // 
            resources.ApplyResources(this.columnHeader1, "columnHeader1");
            // 
            // columnHeader2
            // 
            resources.ApplyResources(this.columnHeader2, "columnHeader2");
            // 
            // columnHeader3
            // 
            resources.ApplyResources(this.columnHeader3, "columnHeader3");
            // 
            // columnHeader4
            // 
            resources.ApplyResources(this.columnHeader4, "columnHeader4");
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemRenameFile,
            this.toolStripMenuItemDelete,
            this.toolStripMenuItemCreateFolder});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStrip_Opening);
            // 
            // toolStripMenuItemRenameFile
            // 
            this.toolStripMenuItemRenameFile.Name = "toolStripMenuItemRenameFile";
            resources.ApplyResources(this.toolStripMenuItemRenameFile, "toolStripMenuItemRenameFile");
            this.toolStripMenuItemRenameFile.Click += new System.EventHandler(this.toolStripMenuItemRenameFile_Click);
            // 
            // toolStripMenuItemDelete
            // 
            this.toolStripMenuItemDelete.Name = "toolStripMenuItemDelete";
            resources.ApplyResources(this.toolStripMenuItemDelete, "toolStripMenuItemDelete");
            this.toolStripMenuItemDelete.Click += new System.EventHandler(this.toolStripMenuItemDelete_Click);
            // 
            // toolStripMenuItemCreateFolder
            // 
            this.toolStripMenuItemCreateFolder.Name = "toolStripMenuItemCreateFolder";
            resources.ApplyResources(this.toolStripMenuItemCreateFolder, "toolStripMenuItemCreateFolder");
            this.toolStripMenuItemCreateFolder.Click += new System.EventHandler(this.toolStripMenuItemCreateFolder_Click);
            // 
            // labelPathLocalHDD
            // 
            resources.ApplyResources(this.labelPathLocalHDD, "labelPathLocalHDD");
            this.labelPathLocalHDD.Name = "labelPathLocalHDD";
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // groupBoxTerm
            // 
            this.groupBoxTerm.Controls.Add(this.listViewTerm);
            this.groupBoxTerm.Controls.Add(this.labelPathTerminalHDD);
            resources.ApplyResources(this.groupBoxTerm, "groupBoxTerm");
            this.groupBoxTerm.Name = "groupBoxTerm";
            this.groupBoxTerm.TabStop = false;
            // 
            // listViewTerm
            // 
            this.listViewTerm.AllowDrop = true;
            this.listViewTerm.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] {
            this.columnHeader5,
            this.columnHeader6,
            this.columnHeader7,
            this.columnHeader8});
            this.listViewTerm.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.listViewTerm, "listViewTerm");
            this.listViewTerm.FullRowSelect = true;
            this.listViewTerm.HideSelection = false;
            this.listViewTerm.Items.AddRange(new System.Windows.Forms.ListViewItem[] {
            ((System.Windows.Forms.ListViewItem)(resources.GetObject("listViewTerm.Items")))});
            this.listViewTerm.LabelEdit = true;
            this.listViewTerm.Name = "listViewTerm";
            this.listViewTerm.SmallImageList = this.imageList;
            this.listViewTerm.UseCompatibleStateImageBehavior = false;
            this.listViewTerm.View = System.Windows.Forms.View.Details;
            this.listViewTerm.AfterLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewLocalHDD_AfterLabelEdit);
            this.listViewTerm.BeforeLabelEdit += new System.Windows.Forms.LabelEditEventHandler(this.listViewLocalHDD_BeforeLabelEdit);
            this.listViewTerm.ColumnClick += new System.Windows.Forms.ColumnClickEventHandler(this.listViewTerm_ColumnClick);
            this.listViewTerm.SelectedIndexChanged += new System.EventHandler(this.listViewTerm_SelectedIndexChanged);
            this.listViewTerm.DragDrop += new System.Windows.Forms.DragEventHandler(this.listViewTerm_DragDrop);
            this.listViewTerm.DragOver += new System.Windows.Forms.DragEventHandler(this.listViewTerm_DragOver);
            this.listViewTerm.Enter += new System.EventHandler(this.listViewTerm_Enter);
            this.listViewTerm.KeyDown += new System.Windows.Forms.KeyEventHandler(this.listViewTerm_KeyDown);
            this.listViewTerm.KeyUp += new System.Windows.Forms.KeyEventHandler(this.listViewLocalHDD_KeyUp);
            this.listViewTerm.MouseClick += new System.Windows.Forms.MouseEventHandler(this.listViewTerm_MouseClick);
            this.listViewTerm.MouseDoubleClick += new System.Windows.Forms.MouseEventHandler(this.listViewTerm_MouseDoubleClick);
            this.listViewTerm.MouseDown += new System.Windows.Forms.MouseEventHandler(this.listViewTerm_MouseDown);
            this.listViewTerm.MouseMove += new System.Windows.Forms.MouseEventHandler(this.listViewTerm_MouseMove);
            this.listViewTerm.MouseUp += new System.Windows.Forms.MouseEventHandler(this.listViewTerm_MouseUp);
            // 
            // columnHeader5
            // 
            resources.ApplyResources(this.columnHeader5, "columnHeader5");
            // 
            // columnHeader6
            // 
            resources.ApplyResources(this.columnHeader6, "columnHeader6");
            // 
            // columnHeader7
            // 
            resources.ApplyResources(this.columnHeader7, "columnHeader7");
            // 
            // columnHeader8
            // 
            resources.ApplyResources(this.columnHeader8, "columnHeader8");
            // 
            // labelPathTerminalHDD
            // 
            resources.ApplyResources(this.labelPathTerminalHDD, "labelPathTerminalHDD");
            this.labelPathTerminalHDD.Name = "labelPathTerminalHDD";
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.buttonF8);
            this.panel1.Controls.Add(this.buttonF5);
            this.panel1.Controls.Add(this.progressBar);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // buttonF8
            // 
            resources.ApplyResources(this.buttonF8, "buttonF8");
            this.buttonF8.Name = "buttonF8";
            this.buttonF8.TabStop = false;
            this.buttonF8.UseVisualStyleBackColor = true;
            this.buttonF8.Click += new System.EventHandler(this.buttonF8_Click);
            // 
            // buttonF5
            // 
            resources.ApplyResources(this.buttonF5, "buttonF5");
            this.buttonF5.Name = "buttonF5";
            this.buttonF5.TabStop = false;
            this.buttonF5.UseVisualStyleBackColor = true;
            this.buttonF5.Click += new System.EventHandler(this.buttonF5_Click);
            // 
            // progressBar
            // 
            this.progressBar.BackColor = System.Drawing.Color.Orange;
            resources.ApplyResources(this.progressBar, "progressBar");
            this.progressBar.Name = "progressBar";
            // 
            // ExplorerForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxTerm);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.groupBoxLocalHDD);
            this.Controls.Add(this.panel1);
            this.KeyPreview = true;
            this.Name = "ExplorerForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ExplorerForm_FormClosing);
            this.Shown += new System.EventHandler(this.ExplorerForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ExplorerForm_KeyDown);
            this.Resize += new System.EventHandler(this.ExplorerUC_Resize);
            this.groupBoxLocalHDD.ResumeLayout(false);
            this.contextMenuStrip.ResumeLayout(false);
            this.groupBoxTerm.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion
    }
}
