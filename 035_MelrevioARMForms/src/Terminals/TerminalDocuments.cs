/*
 * Lists the documents stored on a terminal in two groups, the factory folder and the user storage
 * folder, and lets the user open, download, upload and delete them. A thread timer and each full
 * refresh ask the terminal's memory reader for memory block 117. The memory callback reads the
 * free-space count from that block and, when the count changed or a full refresh was asked for,
 * queues directory listings through the terminal's file manager. Each listing result queues one
 * file-info request per entry, and each file-info result adds a row. Uploads zip each picked file
 * into its own temporary folder before a Send task, and received archives are unpacked back to the
 * plain document. The sizeUpdateFlag field gates the memory callback: once a delete or upload sets
 * it, free-space results are ignored until UpdateAll clears it.
 */
namespace Melrevio.ARMForms.Terminals
{
    #region Usings

    using System;
    using System.Collections;
    using System.Collections.Generic;
    using System.Diagnostics;
    using System.Drawing;
    using System.IO;
    using System.Linq;
    using System.Threading;
    using System.Windows.Forms;

    using Melrevio.ARMLib;
    using Melrevio.ARMLib.Terminals.TerminalE3;
    using Melrevio.Common;
    using static Melrevio.Common.Types;
    using Melrevio.CZGLib;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.LZG.Memory;

    using Ionic.Zip;

    using NLog;

    #endregion

    /// <summary>
    /// Класс формы документов 
    /// </summary>
    public partial class TerminalDocuments : BaseForm, ITerminalSupport, ARMLib.MemoryMap.ISubscriber, IFontSupport, IFileWaitObject
    {
        /// <summary>
        /// Логгер
        /// </summary>
        private static readonly Logger Log = LogManager.GetLogger("Melrevio.ARM");

        /// <summary>
        /// Папка документов завода
        /// </summary>
        private const string FactoryDir = @"C:\Doc\factory\";

        /// <summary>
        /// Папка документов пользователя
        /// </summary>
        private const string StorageDir = @"C:\Doc\storage\";

        /// <summary>
        /// Папка документов завода
        /// </summary>
        private const string FactoryGroup = "Factory";

        /// <summary>
        /// Папка документов пользоватея
        /// </summary>
        private const string StorageGroup = "Storage";

        /// <summary>
        /// Текущие временные пути архивации файлов для закачки
        /// </summary>
        private List<String> tempDir;

        /// <summary>
        /// Занято памяти в хранилище
        /// </summary>
        private int _storageSizeOccuped;

        /// <summary>
        /// Свободно памяти в хранилище
        /// </summary>
        private long _storageSizeFree;

        /// <summary>
        /// Таймер обновления списка документов
        /// </summary>
        private System.Threading.Timer updateSizeTimer = null;

        /// <summary>
        /// Свободно памяти в хранилище полученное в прошлый раз
        /// </summary>
        private long oldStorageSizeFree;
        
        /// <summary>
        /// Идентификатор удаления с терминала 
        /// </summary>
        private const int deleteId = 1;
        
        /// <summary>
        /// Идентификатор удаления перед отправкой на терминал
        /// </summary>
        private const int deleteBeforeSendId = 2;
        
        /// <summary>
        /// Идентификатор обновления таймера
        /// </summary>
        private const int updateTimerId = 0;
        
        /// <summary>
        /// Идентификатор обновления всей информации
        /// </summary>
        private const int updateAllId = 1;

        /// <summary>
        /// Номер последней сортируемой колонки
        /// </summary>
        private int indexClickColumn = -1;

        /// <summary>
        /// Признак обновления свободной памяти 
        /// </summary>
        private bool sizeUpdateFlag = false;

        /// <summary>
        /// Терминал 
        /// </summary>
        private ARMLib.Terminals.TerminalE3.Terminal _term;

        /// <summary>
        /// User-ский шрифт
        /// </summary>
        private Font _userFont;

        /// <summary>
        /// Initializes a new instance of the <see cref="TerminalDocuments"/> class.
        /// </summary>
        public TerminalDocuments()
        {
            // Must run first, because every following line uses the list view and buttons created
            // there.
            this.InitializeComponent();

            this.Text = this.TabText;
            this.listViewDocuments.Items.Clear();
            this.listViewDocuments.Groups.Clear();
            // Groups are added factory first, then storage, so Groups[0] is the factory group and
            // Groups[1] the storage group; the file-info handler and SearchDuplicateFileName
            // depend on these indices.
            this.listViewDocuments.Groups.Add(FactoryGroup, Melrevio.ARMForms.Properties.Resources.TerminalDocuments_TerminalDocuments_FactoryDocs);
            this.listViewDocuments.Groups.Add(StorageGroup, Melrevio.ARMForms.Properties.Resources.TerminalDocuments_TerminalDocuments_UserDocs);
            
            // With nothing selected yet, this leaves Open, Download and Delete disabled.
            this.UpdateButtons();

            // Sizes the list to its preferred size; TerminalDocuments_Load later resets the width
            // on each resize and paint.
            this.listViewDocuments.Size = this.listViewDocuments.PreferredSize;

            // The first tick comes after 3.5 seconds and then every 3.5 seconds on a thread-pool
            // thread; the timer is disposed in TerminalDocuments_FormClosed.
            this.updateSizeTimer = new System.Threading.Timer(this.TimerEvent, null, 3500, 3500);
            
        }

        /// <summary>
        /// Обработчик таймера обновления размера памяти
        /// </summary>
        /// <param name="state">Состояние</param>
        private void TimerEvent(object state)
        {
            // Timer requests carry updateTimerId, so their reply reloads the list only when the
            // free-space count differs from the previous reading.
            this.UpdateSize(updateTimerId);
        }

        #region ITerminalSupport Members

        /// <summary>
        /// Объект терминала
        /// </summary>
        public ARMLib.Terminals.TerminalE3.Terminal Term
        {
            get
            {
                return this._term;
            }

            set
            {
                // Assigning the terminal that is already set does nothing, so no extra refresh is
                // queued.
                if (this._term == value)
                {
                    return;
                }

                if (this._term != null)
                {
                    // Detaches this form from the previous terminal's memory reader before the
                    // field is switched.
                    this._term.MemoryReader.ExplicitRemove(this);
                }

                this._term = value;

                if (this._term != null)
                {
                    // A non-null terminal starts a full refresh; assigning null only clears the
                    // field and leaves the list as it is.
                    this.UpdateConfig(this._term, this._term.Config91);
                }
            }
        }

        /// <summary>
        /// Обновить представление
        /// </summary>
        public void UpdateView()
        {
            // Requires Term to be set, since _term.Config91 is read before anything else.
            this.UpdateConfig(this._term, this._term.Config91);
        }

        /// <summary>
        /// Устанавливает или получает пользовательский шрифт
        /// </summary>
        public Font UserFont
        {
            get
            {
                return this._userFont;
            }

            set
            {
                // The font is also applied to the form, and TerminalDocuments_Load reads Font.Size
                // to choose the list width.
                this._userFont = value;
                this.Font = value;
            }
        }

        /// <summary>
        /// Обновление представления по данным конфигурации
        /// </summary>
        /// <param name="terminal">Версия терминала</param>
        /// <param name="newconfig">Конфигурация</param>
        public void UpdateConfig(ARMLib.Terminals.TerminalE3.Terminal terminal, CzgConfigBase newconfig)
        {
            // Both arguments go unused; any configuration change simply leads to a full refresh.
            this.UpdateAll();
        }

        #endregion

        /// <summary>
        /// Обновление информации о директории документов с терминала
        /// </summary>
        public void UpdateAll()
        {
            // Clearing the flag lets the memory callback act again after a delete or upload set
            // it; updateAllId makes the reply reload the list even if free space did not change.
            this.sizeUpdateFlag = false;
            this.UpdateSize(updateAllId);
        }

        /// <summary>
        /// Обновление размера свободной памяти
        /// </summary>
        /// <param name="id">Идентификатор источника обновления</param>
        private void UpdateSize(int id)
        {
            var term = this._term;
            // Block 117 only exists when there are at least 118 blocks; with fewer, or with no
            // terminal, nothing is requested and the labels keep their last values.
            if (term == null || term.MemMapManager.CountBlocks < 118)
            {
                return;
            }

            // The whole block is read, and the id is passed as the client id that comes back to
            // ISubscriber.Handle as clientid.
            LZGMemoryBlock block = term.MemMapManager[117];
            if (block == null)
            {
                return;
            }

            // Читаем блок состояния системы
            term.MemoryReader.Add(new ARMLib.MemoryMap.MemReaderInfo(block.Address, block.Size, 0, null), this, id);
        }

        /// <summary>
        /// Обновление списка документов
        /// </summary>
        private void UpdateDocumentsList()
        {
            // Rows and the occupied total are cleared first; the rows are rebuilt later, one by
            // one, as the queued file-manager results reach IFileWaitObject.Handle.
            this.listViewDocuments.Items.Clear();
            this._storageSizeOccuped = 0;
            // The second argument is carried back in the task's FormID; for listings it is this
            // form's FormID.
            this.Term.fileManager.AddTask(1016, FormID, ARMLib.FileManager.FileOperationType.DirEntry, FactoryDir, string.Empty, this, null, true);
            // The storage folder is listed after the factory folder; its file sizes are the ones
            // added to the occupied total.
            this.Term.fileManager.AddTask(1016, FormID, ARMLib.FileManager.FileOperationType.DirEntry, StorageDir, string.Empty, this, null, true);
        }

        /// <summary>
        /// Обновление состояния кнопок
        /// </summary>
        private void UpdateButtons()
        {
            bool state;
            // A selected row that has no group is deselected, and Open, Download and Delete are
            // all disabled.
            if (this.listViewDocuments.SelectedItems.Count > 0 && this.listViewDocuments.SelectedItems[0].Group == null)
            {
                this.listViewDocuments.SelectedItems[0].Selected = false;
                // Chained assignment: Download and Delete become false, and so does state.
                state = this.buttonDownload.Enabled = this.buttonDelete.Enabled = false;
                this.buttonOpen.Enabled = state;
            }
            else
            {
                // Delete is allowed only for rows in the storage group, so factory documents can
                // be opened or downloaded but not deleted.
                this.buttonDelete.Enabled = this.listViewDocuments.SelectedItems.Count > 0 && this.listViewDocuments.SelectedItems[0].Group != null && this.listViewDocuments.SelectedItems[0].Group.Name == StorageGroup;
                // Download and Open are enabled whenever any grouped row is selected.
                state = this.buttonDownload.Enabled = this.listViewDocuments.SelectedItems.Count > 0;
                this.buttonOpen.Enabled = state;
            }
        }

        #region ISubscriber Members

        /// <summary>
        /// Обработчик данных 
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="memreaderinfo">Информация для чтения памяти</param>
        /// <param name="clientid">Идентификатор</param>
        void ARMLib.MemoryMap.ISubscriber.Handle(List<byte> data, ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
            // An empty reply, or one arriving while a delete or upload has set sizeUpdateFlag,
            // changes nothing on the form.
            if (data.Any() && !this.sizeUpdateFlag)
            {
                // The free byte count is the 32-bit integer at byte offset 8 of the block, so the
                // reply must hold at least 12 bytes.
                this._storageSizeFree = BitConverter.ToInt32(data.ToArray(), 8);
                // Example: a timer reply showing the same free count as last time only refreshes
                // the labels below; a full-refresh reply always reloads the list.
                if ((clientid == updateTimerId && this.oldStorageSizeFree != this._storageSizeFree) || clientid == updateAllId)
                {
                    this._storageSizeOccuped = 0;
                    // The occupied label restarts at 0 KB because the rebuilt list adds storage
                    // sizes back as file-info results arrive.
                    this.labelMemoryOccuped.Text = string.Format(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_OccupiedSpace, 0);
                    this.UpdateDocumentsList();
                    // Remembered so the next timer reply can be compared with this one.
                    this.oldStorageSizeFree = this._storageSizeFree;
                }

                // Integer division by 1024, so 5,000 free bytes show as 4 KB.
                this.labelMemoryFree.Text = string.Format(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_FreeSpace, this._storageSizeFree / 1024);
                // Total is occupied plus free, e.g. 20,480 + 10,240 = 30,720 bytes, shown as 30
                // KB; while listings are still arriving, the occupied part may be incomplete.
                this.labelMemoryTotal.Text = string.Format(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_AllSpace, (this._storageSizeOccuped + this._storageSizeFree) / 1024);
            }
        }

        /// <summary>
        /// Обработчик ошибок
        /// </summary>
        /// <param name="data">Данные</param>
        /// <param name="memreaderinfo">Информация для чтения памяти</param>
        /// <param name="clientid">Идентификатор</param>
        void ARMLib.MemoryMap.ISubscriber.HandleError(List<byte> data, ARMLib.MemoryMap.MemReaderInfo memreaderinfo, int clientid)
        {
        }

        #endregion

        /// <summary>
        /// Обработчик объекта ожидания
        /// </summary>
        /// <param name="filetask_">Объект ожидания</param>
        void Melrevio.Common.Types.IFileWaitObject.Handle(object filetask_)
        {
            // Objects that are not file tasks are ignored.
            var filetask = filetask_ as ARMLib.FileManager.FileTask;
            if (filetask == null)
            {
                return;
            }

            // Failed tasks stop here, except delete, send and upload, which fall through so their
            // branches can remove temporary folders and refresh.
            if (filetask.State == ARMLib.FileManager.FileState.Error && filetask.FileOperation != ARMLib.FileManager.FileOperationType.DeleteFile && filetask.FileOperation != ARMLib.FileManager.FileOperationType.Send && filetask.FileOperation != ARMLib.FileManager.FileOperationType.UploadFile)
            {
                return;
            }
            
            switch (filetask.FileOperation)
            {
                case ARMLib.FileManager.FileOperationType.DirEntry:
                    // For a listing, ParamForWaitObject carries the entry names of the folder.
                    var fileList = filetask.ParamForWaitObject as List<string>;
                    if (fileList == null)
                    {
                        return;
                    }
                    
                    foreach (var item in fileList)
                    {
                        // Each entry gets its own file-info task on the folder path plus the name,
                        // e.g. the storage folder joined with a.txt.zip.
                        this.Term.fileManager.AddTask(1016, FormID, ARMLib.FileManager.FileOperationType.GetFileInfo, Path.Combine(filetask.SourceFileName, item), string.Empty, this, null, true);
                    }

                    break;
                case ARMLib.FileManager.FileOperationType.GetFileInfo:
                    // Results of any other type add nothing.
                    if (filetask.ParamForWaitObject is ARMLib.FileManager.FileInfoObject)
                    {
                        ARMLib.FileManager.FileInfoObject fileInfo = filetask.ParamForWaitObject as ARMLib.FileManager.FileInfoObject;
                        // Entries with attribute bit 0x10 set are skipped and never shown.
                        if ((fileInfo.Attributes & 0x10) == 0x10)
                        {
                            return;
                        }

                        string name = Path.GetFileName(filetask.SourceFileName);
                        
                        // Если это zip-файл с расширением вида "ZIP", убираем его из имени при показе
                        // Стоит отметить что пока это затычка для показа zip-файлов созданных не муниципальным редактором, т.к. в нем расширение не ограничено тремя буквами.
                        if (name.ToLower().EndsWith(ARMForms.Properties.Resources.ZipExt, StringComparison.CurrentCultureIgnoreCase))
                        {
                            // Drops the last four characters, so a stored name with the archive
                            // suffix is shown without it.
                            name = name.Substring(0, name.Length - 4);
                        }

                        // Looks for an existing row whose shown name matches, in either group.
                        ListViewItem lvi = this.listViewDocuments.Items.Cast<ListViewItem>().FirstOrDefault(x => x.Text == name);

                        // True when the terminal path lies under the factory folder, which selects
                        // group index 0; otherwise the row goes to group 1.
                        bool state = filetask.SourceFileName.StartsWith(FactoryDir, StringComparison.CurrentCultureIgnoreCase);
                        // A row is added only when no row has this name or the match sits in the
                        // other group, so a repeated result for the same group is not listed
                        // twice.
                        if (lvi == null || lvi.Group != this.listViewDocuments.Groups[state ? 0 : 1])
                        {
                            ListViewItem foo = this.listViewDocuments.Items.Add(name);
                            foo.Group = this.listViewDocuments.Groups[state ? 0 : 1];
                            // The size column shows whole kilobytes, e.g. 3,500 bytes as 3 plus
                            // the unit text.
                            foo.SubItems.Add((fileInfo.Size / 1024) + ARMForms.Properties.Resources.TerminalDocuments_Handle__кб);
                            // buttonUpload_Click reads this exact byte count from SubItems[1].Tag
                            // when a file is replaced.
                            foo.SubItems[foo.SubItems.Count - 1].Tag = fileInfo.Size; // Полный размер в байтах
                            foo.SubItems.Add(fileInfo.Date.ToString("dd.MM.yyyy HH:mm:ss"));
                            // The extension column is the shown name's extension without the dot,
                            // e.g. report.docx gives docx, or empty when there is none.
                            foo.SubItems.Add(Path.GetExtension(name) != string.Empty ? Path.GetExtension(name).Substring(1) : string.Empty);
                            // The full terminal path is kept in the row's Tag; open, download,
                            // delete and the duplicate search all read it.
                            foo.Tag = filetask.SourceFileName;

                            // Если храним сами документы - учитываем их размер
                            if (!state)
                            {
                                // Only storage documents count toward occupied space; factory
                                // documents are left out of the total.
                                this._storageSizeOccuped += fileInfo.Size;
                            }

                            // Both labels are redrawn for each added row, so the totals grow as
                            // results arrive.
                            this.labelMemoryOccuped.Text = string.Format(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_OccupiedSpace, this._storageSizeOccuped / 1024);
                            this.labelMemoryTotal.Text = string.Format(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_AllSpace, (this._storageSizeOccuped + this._storageSizeFree) / 1024);
                        }
                    }

                    break;
                case ARMLib.FileManager.FileOperationType.Recieve:
                    // For an open this is a path in the system temp folder; for a download it is
                    // the user's chosen path, with the archive suffix added when the terminal file
                    // is an archive.
                    string destFileName = filetask.DestFileName;

                    // Если получен zip-архив - распаковываем документ и убираем расширение архива из имени
                    if (destFileName.ToLower().EndsWith(ARMForms.Properties.Resources.ZipExt, StringComparison.CurrentCultureIgnoreCase))
                    {
                        // The archive is unpacked into a new GUID-named folder beside the
                        // downloaded file.
                        string destDir = Path.GetDirectoryName(destFileName);
                        string extractDir = Path.Combine(destDir, Guid.NewGuid().ToString());
                        // Any leftover .tmp file named after the download is deleted first.
                        string tmpFileName = Path.Combine(destDir, Path.GetFileNameWithoutExtension(destFileName) + ".tmp");
                        if (File.Exists(tmpFileName))
                        {
                            File.Delete(tmpFileName);
                        }

                        // The archive is expected to hold, at its root, a file named like the
                        // terminal file without its last extension, e.g. a.txt.zip gives a.txt.
                        string extractedFileName = Path.Combine(extractDir, Path.GetFileNameWithoutExtension(filetask.SourceFileName));
                        // The trailing separator makes the prefix test require a path inside the
                        // folder, so a sibling folder whose name starts with the same GUID does
                        // not match.
                        string extractRoot = Path.GetFullPath(extractDir).TrimEnd(Path.DirectorySeparatorChar, Path.AltDirectorySeparatorChar) + Path.DirectorySeparatorChar;
                        using (ZipFile zip = new ZipFile(destFileName, this.Term.FileOperationEncoding))
                        {
                            foreach (ZipEntry entry in zip)
                            {
                                // Распаковываем только элементы, остающиеся внутри папки распаковки
                                string entryPath = Path.GetFullPath(Path.Combine(extractDir, entry.FileName));
                                // Entries whose full path falls outside the extraction folder, for
                                // example through ..\ segments, are skipped rather than extracted.
                                if (!entryPath.StartsWith(extractRoot, StringComparison.OrdinalIgnoreCase))
                                {
                                    continue;
                                }

                                entry.Extract(extractDir, ExtractExistingFileAction.OverwriteSilently);
                            }
                        }

                        // After extraction the archive is deleted and the last four characters are
                        // dropped from the local name, giving the path the document is moved to.
                        File.Delete(destFileName);
                        destFileName = destFileName.Substring(0, destFileName.Length - 4);
                        try
                        {
                            // The extraction folder is removed even when the move fails.
                            Common.MoveFile(extractedFileName, destFileName);
                        }
                        finally
                        {
                            Common.DeleteRecursiveFolder(extractDir, true);
                        }
                    }

                    // FormID 1 comes from buttonOpen_Click, so the file is launched with its
                    // default program; downloads from buttonDownload_Click use 2 and get a
                    // confirmation message.
                    if (filetask.FormID == 1)
                    {
                        Process.Start(destFileName);
                    }
                    else
                    {
                        MessageBox.Show(Melrevio.ARMForms.Properties.Resources.TerminalDocuments_Handle_Файл_успешно_сохранен__ + destFileName, this.TabText, MessageBoxButtons.OK, MessageBoxIcon.Information);
                    }

                    break;
                case ARMLib.FileManager.FileOperationType.DeleteFile:
                    // Deletes queued by an upload to replace a file carry deleteBeforeSendId and
                    // skip the refresh, since the following Send refreshes when it completes; user
                    // deletes carry deleteId and refresh.
                    if (filetask.FormID != deleteBeforeSendId)
                    {
                        this.UpdateAll();
                    }

                    break;
                case ARMLib.FileManager.FileOperationType.Send:
                case ARMLib.FileManager.FileOperationType.UploadFile:
                    // The temporary archive is matched by file name alone against the list built
                    // in the last buttonUpload_Click.
                    int index = this.tempDir.FindIndex(file => string.Equals(Path.GetFileName(file), Path.GetFileName(filetask.SourceFileName)));
                    if (index != -1)
                    {
                        // Removes the GUID folder that held the archive, on success and on a
                        // failed task alike.
                        Common.DeleteRecursiveFolder(Path.GetDirectoryName(this.tempDir[index]));
                    }

                    // После закачки документа нужно еще раз обновить размер памяти или содержимое папки. Иначе будут возникать проблемы при попытка закачать документ, когда по логике обновления эта вовзможность уже закрыта
                    this.UpdateAll();
                    // Reached for failed sends and uploads as well, because the error filter above
                    // lets them through.
                    break;
            }
        }

        /// <summary>
        /// Обработчик ошибки
        /// </summary>
        /// <param name="filetask_">Объект ожидания</param>
        void Melrevio.Common.Types.IFileWaitObject.HandleError(object filetask_)
        {
            var filetask = filetask_ as ARMLib.FileManager.FileTask;
            if (filetask == null)
            {
                return;
            }

            // Only failed deletes, sends and uploads lead to any action; other failures are
            // ignored here.
            switch (filetask.FileOperation)
            {
                case ARMLib.FileManager.FileOperationType.DeleteFile:
                    if (filetask.FormID != deleteBeforeSendId)
                    {
                        // Same rule as on success: a delete made before an upload leaves the
                        // refresh to the upload.
                        this.UpdateAll();
                    }

                    break;
                case ARMLib.FileManager.FileOperationType.Send:
                case ARMLib.FileManager.FileOperationType.UploadFile:
                    // После закачки документа нужно еще раз обновить размер памяти или содержимое папки. Иначе будут возникать проблемы при попытка закачать документ, когда по логике обновления эта вовзможность уже закрыта
                    this.UpdateAll();
                    // Temporary folders are not removed on this path.
                    break;
            }
        }

        /// <summary>
        /// Обработчик события изменения выбранных элементов списка
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void listViewDocuments_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Button states follow the current selection.
            this.UpdateButtons();
        }

        // Ищет документ пользователя с указанным именем и возвращает его индекс в списке (-1, если не найден)
        private int SearchDuplicateFileName(string searchFileName)
        {
            // Compares the file names of the rows' terminal paths case-insensitively and excludes
            // the factory group, so only user documents count as duplicates.
            ListViewItem result = this.listViewDocuments.Items.OfType<ListViewItem>().FirstOrDefault(item => Path.GetFileName(item.Tag.ToString()).ToLower() == searchFileName.ToLower() && item.Group != this.listViewDocuments.Groups[0]);
            // When nothing matches, result is null and IndexOf returns -1; otherwise the index is
            // the row's position in Items.
            return this.listViewDocuments.Items.OfType<ListViewItem>().ToList().IndexOf(result);
        }

        /// <summary>
        /// Обработчик нажатия кнопки удаления документа
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void buttonDelete_Click(object sender, EventArgs e)
        {
            // Without a selected row there is nothing to delete.
            if (this.listViewDocuments.SelectedItems.Count == 0)
            {
                return;
            }

            // The Tag holds the full terminal path set when the row was added.
            string destDocPathFileName = (string)this.listViewDocuments.SelectedItems[0].Tag;
            string name = Path.GetFileName(destDocPathFileName);

            // Если это zip-файл с расширением вида "ZIP", убираем его из имени при показе
            if (name.ToLower().EndsWith(ARMForms.Properties.Resources.ZipExt, StringComparison.CurrentCultureIgnoreCase))
            {
                // The confirmation shows the name without the archive suffix, as in the list.
                name = name.Substring(0, name.Length - 4);
            }

            if (MessageBox.Show(ARMForms.Properties.Resources.TerminalDocuments_buttonDelete_Click_DeleteConfirmation + name + "?", this.TabText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                // deleteId is passed as the form id so the completion handler refreshes the list;
                // the same path is given as source and destination.
                this.Term.fileManager.AddTask(1016, deleteId, ARMLib.FileManager.FileOperationType.DeleteFile, destDocPathFileName, destDocPathFileName, this, null, true);
                // Set only after the user confirms; free-space replies are then ignored until the
                // delete completes and UpdateAll clears the flag.
                this.sizeUpdateFlag = true;
            }
        }

        /// <summary>
        /// Sorts the rows by the clicked column, reversing direction on repeated clicks of the same
        /// column.
        /// </summary>
        private void listViewDocuments_ColumnClick_1(object sender, ColumnClickEventArgs e)
        {
            // Column tags start as the string "true" from the designer, which Convert.ToBoolean
            // turns into a bool.
            ColumnHeader currentHeader = listViewDocuments.Columns[e.Column];

            // Пока колдую с сортировкой
            currentHeader.Tag = !Convert.ToBoolean(currentHeader.Tag);

            // Backup of listViewDocuments
            int countItems = listViewDocuments.Items.Count;
            // Suspends redrawing while the list is emptied and refilled.
            listViewDocuments.BeginUpdate();

            // Each row is stored with its group, tag and selection, because clearing Items drops
            // them.
            ArrayList sortArray = new ArrayList();
            for (int i = 0; i < countItems; i++)
            {
                sortArray.Add(new ListViewSortWrapper(listViewDocuments.Items[i], listViewDocuments.Items[i].Group, listViewDocuments.Items[i].Tag, listViewDocuments.Items[i].Selected, e.Column));
            }
            
            // A different column than last time resets the direction to false, e.g. the first
            // click on any column sorts with false, the second with true, the third with false.
            if (this.indexClickColumn != e.Column)
            {
                this.indexClickColumn = e.Column;
                currentHeader.Tag = false;
            }

            sortArray.Sort(0, sortArray.Count, new ListViewSortWrapper.SortComparer(Convert.ToBoolean(currentHeader.Tag), 1));

            // The selection is cleared before the items are removed.
            if (listViewDocuments.SelectedItems.Count != 0)
            {
                listViewDocuments.SelectedItems[0].Selected = false;
            }
            
            listViewDocuments.Items.Clear();
            for (int i = 0; i < countItems; i++)
            {
                var tmpLwi = ((ListViewSortWrapper)sortArray[i]);
                // Each stored item is added back in sorted order, and its group, tag and selection
                // are restored.
                var tmpLvi = listViewDocuments.Items.Add(tmpLwi.SortItem);
                tmpLvi.Group = tmpLwi.NumGroupItem;
                tmpLvi.Tag = tmpLwi.TagItem;
                tmpLvi.Selected = tmpLwi.SelectedItem;
            }

            // Pairs with BeginUpdate; redrawing resumes once all rows are back.
            this.listViewDocuments.EndUpdate();
        }

        /// <summary>
        /// Обработчик события загрузки формы 
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void TerminalDocuments_Load(object sender, EventArgs e)
        {
            // Wired to SizeChanged and Paint rather than Load; above 16 points the list takes the
            // width left of the button panel minus 5 pixels, otherwise a fixed 626 pixels.
            if (Font.Size > 16)
            {
                this.listViewDocuments.Width = Width - this.buttonBox.Width - 5;
            }
            else
            {
                this.listViewDocuments.Width = 626;
            }
        }

        /// <summary>
        /// Обработчик события закрытия формы
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры события</param>
        private void TerminalDocuments_FormClosed(object sender, FormClosedEventArgs e)
        {
            if (this.updateSizeTimer != null)
            {
                // The timer is disposed when the form closes.
                this.updateSizeTimer.Dispose();
            }
        }

        #region Buttons

        /// <summary>
        /// Обработчик кнопки открытия документа на терминале
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void buttonOpen_Click(object sender, EventArgs e)
        {
            if (this.listViewDocuments.SelectedItems.Count == 0)
            {
                return;
            }

            // The Tag holds the full terminal path of the selected document.
            string sourceDocPathFileName = (string)this.listViewDocuments.SelectedItems[0].Tag;

            // Путь и имя временного файла на ЛЕ
            string destDocPathFileName = Path.Combine(Path.GetTempPath(), Path.GetFileName(sourceDocPathFileName));
            // A file left in the temp folder under the same name is deleted first, so the received
            // copy replaces it.
            if (File.Exists(destDocPathFileName))
            {
                File.Delete(destDocPathFileName);
            }

            // Form id 1 tells the Recieve handler to launch the file; an archive keeps its suffix
            // here so the handler unpacks it before launching.
            this.Term.fileManager.AddTask(1016, 1, ARMLib.FileManager.FileOperationType.Recieve, sourceDocPathFileName, destDocPathFileName, this, null, true);
        }

        /// <summary>
        /// Обработчик кнопки скачимания документа с терминала
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void buttonDownload_Click(object sender, EventArgs e)
        {
            if (this.listViewDocuments.SelectedItems.Count == 0)
            {
                return;
            }

            // The document's terminal path, read before the dialog opens.
            string sourceDocPathFileName = (string)this.listViewDocuments.SelectedItems[0].Tag;
            SaveFileDialog saveFileDialog = new SaveFileDialog();

            // Костыль избавленный от zip-расширения для проверки расширения в диалоге сохранения файла в проводнике,
            // для файлов созданных не в муниципальном редакторе, где расширения не ограничены
            saveFileDialog.FileName = this.listViewDocuments.SelectedItems[0].Text;
            // The shown name's extension, e.g. .docx for report.docx, is remembered in case the
            // user removes it in the dialog.
            string ext = Path.GetExtension(saveFileDialog.FileName);

            // Shared handler run when the user confirms the dialog.
            saveFileDialog.FileOk += Common.OpenSaveDialogFileOk;

            if (saveFileDialog.ShowDialog() == DialogResult.OK)
            {
                // В случае, если для файла забыли указать расширения при сохранении на ПК - AddExtension добавит расширение .ZIP или ранее используемый файл
                var path = !string.IsNullOrEmpty(Path.GetExtension(saveFileDialog.FileName)) || string.IsNullOrEmpty(ext) ? saveFileDialog.FileName : Path.ChangeExtension(saveFileDialog.FileName, ext);

                // The dialog already confirmed the typed name; a second question is asked only
                // when the extension was re-added and that file exists, e.g. typing report gives
                // report.docx.
                if (path != saveFileDialog.FileName && File.Exists(path) && MessageBox.Show(string.Format(ARMForms.Properties.Resources.TerminalDocuments_FileAlreadyExistDoYouWantReplace, Path.GetFileName(path)), Melrevio.Common.Properties.Resources.Melrevio_Common_WarningText, MessageBoxButtons.YesNo, MessageBoxIcon.Question) != DialogResult.Yes)
                {
                    // Declining leaves the existing file untouched and queues nothing.
                    return;
                }
                
                // Если скачиваем zip-файл, добавляем расширение для дальнейшего распознования файла, как файла созданного в муниципале
                var tempDestDocPathFileName = sourceDocPathFileName.ToLower().EndsWith(ARMForms.Properties.Resources.ZipExt, StringComparison.CurrentCultureIgnoreCase) ? path + ARMForms.Properties.Resources.ZipExt : path;

                // Built only for the length check below.
                var tempFileName = Path.Combine(_term.FullTerminalTempConfigFilesDir, Path.GetFileName(tempDestDocPathFileName));
                // Paths longer than 259 characters are refused with an error instead of queuing
                // the transfer.
                if (Math.Max(tempFileName.Length, tempDestDocPathFileName.Length) > 259)
                {
                    Common.ShowError(Melrevio.Common.Properties.Resources.ExplorerDirPathTooLong + " {0} ", new[] { tempDestDocPathFileName });
                }
                else
                {
                    // Form id 2 makes the Recieve handler show a saved message; the appended
                    // archive suffix makes it unpack the archive to the chosen path.
                    this.Term.fileManager.AddTask(1016, 2, ARMLib.FileManager.FileOperationType.Recieve, sourceDocPathFileName, tempDestDocPathFileName, this, null, true);
                }
            }
        }

        /// <summary>
        /// Обработчик нажатия кнопки закачки документа на терминал
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Параметры</param>
        private void buttonUpload_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFile = new OpenFileDialog();
            // Existence is not checked in the dialog; missing files are skipped inside the loop.
            openFile.CheckFileExists = openFile.CheckPathExists = false;
            openFile.Multiselect = true;
            openFile.FileOk += Common.OpenSaveDialogFileOk;
            // A new list on each click; Send completions look up the temporary folders to remove
            // in it.
            this.tempDir = new List<string>();
            if (openFile.ShowDialog() == DialogResult.OK)
            {
                // Обратный отсчет оставшегося места (постоянно обновляем)
                long sizeLeft = this._storageSizeFree;

                // Files are processed in dialog order, each with its own archive and Send task.
                foreach (string openFileName in openFile.FileNames)
                {
                    // Пропускаем не существующие файлы
                    if (!File.Exists(openFileName))
                    {
                        continue;
                    }

                    // Проверяем размер файла на валидность
                    if (!Common.CheckSizeOfFileForTerminal(openFileName))
                    {
                        // Files failing the terminal size check are skipped without sending.
                        continue;
                    }

                    // Генерим временные имена
                    string tempDirName = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    if (!Directory.Exists(tempDirName))
                    {
                        Directory.CreateDirectory(tempDirName);
                    }

                    // Each archive gets its own GUID folder, so two picked files with the same
                    // name cannot collide.
                    var tempFileName = Path.Combine(tempDirName, Path.GetFileName(openFileName) + ARMForms.Properties.Resources.ZipExt);
                    // Registered so the Send completion can find and remove its folder.
                    tempDir.Add(tempFileName);
                    // The terminal destination in the storage folder keeps the archive suffix.
                    var destDocPathFileName = Path.Combine(StorageDir, Path.GetFileName(tempFileName));

                    //Очищаем под старым именем
                    DeleteFile(tempFileName);

                    // Проверка на длину путей - иначе будет неумирающий файл
                    if (Math.Max(tempFileName.Length, destDocPathFileName.Length) > 259)
                    {
                        // An over-long path ends the whole loop; the remaining files are not sent.
                        Common.ShowError(Melrevio.Common.Properties.Resources.ExplorerDirPathTooLong + " {0} ", new[] { tempFileName });
                        break;
                    }

                    // Заархивируем
                    try
                    {
                        // The archive is written with the terminal's file encoding, the same one
                        // used when unpacking received archives.
                        using (ZipFile zip = new ZipFile(tempFileName, this.Term.FileOperationEncoding))
                        {
                            // The empty directory path puts the file at the archive root, where
                            // the Recieve handler looks for it.
                            zip.AddFile(openFileName, string.Empty);
                            zip.Save();
                        }
                    }
                    catch (Exception)
                    {
                        // A file that cannot be archived is reported and skipped; the next file is
                        // still processed.
                        Common.ShowError(string.Format(Melrevio.Common.Properties.Resources.FileFolderAccessError, openFileName));
                        continue;
                    }

                    // The archive size, not the original file size, is what counts against free
                    // space.
                    long archiveLength = new FileInfo(tempFileName).Length;
                    // Looks for an existing user document with the same archive name.
                    int index = this.SearchDuplicateFileName(Path.GetFileName(tempFileName));
                    if (index != -1)
                    {
                        // Terminal path and exact byte size of the document that would be
                        // replaced.
                        var tag = (string)this.listViewDocuments.Items[index].Tag;
                        long length = Convert.ToInt64(this.listViewDocuments.Items[index].SubItems[1].Tag);
                        // Replacement is offered only if free space plus the old size exceeds the
                        // new archive, e.g. 1,000 + 4,000 > 4,500 asks; with an old size of 400
                        // the question is skipped and the space check below rejects the file.
                        if (sizeLeft + length > archiveLength)
                        {
                            DialogResult result = MessageBox.Show(string.Format(ARMForms.Properties.Resources.TerminalDocuments_FileAlreadyExistDoYouWantReplace, Path.GetFileName(openFileName)), Melrevio.Common.Properties.Resources.Melrevio_Common_WarningText, MessageBoxButtons.YesNo, MessageBoxIcon.Question);
                            if (result == DialogResult.Yes)
                            {
                                // Если в процессе закачки переходим в раздел для обновления его размера, то закачанный файл не обновляется
                                this.sizeUpdateFlag = true;
                                // deleteBeforeSendId keeps the delete completion from refreshing
                                // before the new file is sent.
                                this.Term.fileManager.AddTask(1016, deleteBeforeSendId, ARMLib.FileManager.FileOperationType.DeleteFile, tag, tag, this, null, true);

                                // The old document's bytes count as free for this and later files.
                                sizeLeft += length;
                            }
                            else
                            {
                                // Declining removes this file's temporary folder and moves on to
                                // the next file.
                                Common.DeleteRecursiveFolder(tempDirName);
                                continue;
                            }
                        }
                    }

                    // Проверяем возможность добавления
                    if (archiveLength > sizeLeft)
                    {
                        // Collects the names of this file and every file after it, e.g. failing at
                        // b of a, b, c gives " b, c" after the last comma is trimmed.
                        string fileNames = string.Empty;
                        int i = openFile.FileNames.ToList().IndexOf(openFileName);
                        while (i < openFile.FileNames.Count())
                        {
                            fileNames += " " + Path.GetFileName(openFile.FileNames[i++]) + ",";
                        }

                        fileNames = fileNames.Substring(0, fileNames.Length - 1);

                        MessageBox.Show(string.Format(ARMForms.Properties.Resources.TerminalDocuments_buttonUpload_Click_NoFreeSpace, fileNames), this.TabText, MessageBoxButtons.OK, MessageBoxIcon.Exclamation);
                        // This file's temporary folder is removed and the loop ends, so none of
                        // the listed files are sent.
                        Common.DeleteRecursiveFolder(tempDirName);
                        break;
                    }

                    // Later files are checked against the reduced count, so a batch cannot exceed
                    // the free space read before it started.
                    sizeLeft -= archiveLength;

                    // Если в процессе закачки переходим в раздел для обновления его размера, то закачанный файл не обновляется
                    this.sizeUpdateFlag = true;
                    // The form's FormID is passed for the Send; its completion removes the
                    // temporary folder and refreshes.
                    this.Term.fileManager.AddTask(1016, FormID, ARMLib.FileManager.FileOperationType.Send, tempFileName, destDocPathFileName, this, null, true);
                }
            }
        }
        #endregion

        /// <summary>
        /// Привильно удаляет указанный файл, реагирует на блокировку
        /// </summary>
        /// <param name="fileName">Имя файла</param>
        private static void DeleteFile(string fileName)
        {
            // Exceptions from the delete are caught and logged, so a locked file does not stop the
            // upload loop.
            try
            {
                if (File.Exists(fileName))
                {
                    File.Delete(fileName);
                }
            }
            catch (Exception)
            {
                // Only the file name is logged; the caller carries on as if the file had been
                // removed.
                Log.Info(Melrevio.Common.Properties.Resources.GateFileManager_ExecuteCopy___6, null, fileName);
            }
        }
    }
}
