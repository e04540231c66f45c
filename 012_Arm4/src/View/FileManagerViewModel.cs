/*
 * Manages files on the connected terminal. OnUpdate builds a directory tree, which for a T200
 * comes from a downloaded tab-indented tree.dir listing, and then selects the root. SelectedDir
 * decides which folder's file list is loaded and filtered. The menu actions download, upload,
 * rename, delete and move files through the terminal connection's client and then refresh
 * SelectedDir. Search text is filtered on a background task by a similarity score compared against
 * OverlapCofficient. _term and Dirs are set only in OnUpdate, so every instance action depends on
 * OnUpdate having run; the static SaveFiles does not.
 */
#region

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using System.Windows;
using System.Windows.Forms;
using System.Windows.Input;
using Arm4.Model;
using Arm4.View.Classes;
using Cfg.Modbus;
using Melrevio.CZGLib;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;
using ToolsAndServices;
using static System.Globalization.CultureInfo;
using static System.IO.Directory;
using static System.IO.Path;
using static Melrevio.CZGLib.Features;

#endregion

namespace Arm4.View
{
    /// <summary>
    /// модель для работы с файлами на терминале
    /// </summary>
    internal class FileManagerViewModel : PageViewModelBase
    {
        /// <summary>
        /// A file stays in the search results only if CalculateSimilarity between its lower-cased
        /// name and the query is at least 0.4.
        /// </summary>
        private const double OverlapCofficient = 0.4;    //коэффициент близости
        /// <summary>
        /// Set by ClickDeleteTextTree so that the next search task skips its 700 ms wait; the task
        /// then resets the flag.
        /// </summary>
        private bool _clickDeleteText;
        /// <summary>
        /// A new search task starts only when none is running. A task reads the query after its
        /// wait, so text typed before that point is picked up, while later edits wait for the next
        /// setter call.
        /// </summary>
        private Task _searchTask;
        #region Поля/Свойства

        /// <summary>
        /// текущий терминал
        /// </summary>
        protected TerminalBase _term;

        /// <summary>
        /// выбранная папки или null если работаем с корнем
        /// </summary>
        public FileViewModel SelectedDir
        {
            get => _selectedDir;
            set
            {
                // Cancels the previous folder's work even when the new value is null. A null value
                // is then ignored and the old folder stays selected.
                _selectedDir?.Cancel();

                if (value == null) return;

                _selectedDir = value;
                OnPropertyChanged(() => SelectedDir);
                // Selecting a folder starts loading its file list straight away.
                _selectedDir?.UpdateFileList();
            }
        }

        private FileViewModel _selectedDir;

        /// <summary>
        /// Список папок первого уровня
        /// </summary>
        public List<FileViewModel> Dirs { get; private set; }

        private string _searchTreeTextBox;

        /// <summary>
        /// Строка поиска файлов в выбранной папке
        /// </summary>
        public string SearchTreeTextBox
        {
            get => _searchTreeTextBox;
            set
            {
                // Trims and lower-cases the text, matching the lower-cased file names it is
                // compared with; a null value would throw here.
                _searchTreeTextBox = value.Trim().ToLower();
                OnPropertyChanged("SearchTreeTextBox");
                if (_searchTask == null || _searchTask.IsCompleted)
                    _searchTask = Task.Factory.StartNew((() =>
                    {
                        // Waits 700 ms so the user can finish typing. After the clear button is
                        // used, the wait is skipped once and the flag is reset.
                        if (!_clickDeleteText)
                            Thread.Sleep(700);
                        else
                            _clickDeleteText = !_clickDeleteText;

                        if (SelectedDir == null) return;
                        if (string.IsNullOrEmpty(_searchTreeTextBox))

                        {
                            // An empty query restores the folder's full, unfiltered list.
                            SelectedDir.RecoveryFiles();
                        }
                        else
                        {
                            // Stops the folder's current loading and waits briefly before taking a
                            // snapshot of the query that will be used.
                            SelectedDir.Cancel();
                            Thread.Sleep(100);
                            string query = _searchTreeTextBox;

                            // Keeps names that score at or above the threshold and sorts them best
                            // first. For example, scores of 0.35, 0.6 and 0.5 give the order 0.6
                            // then 0.5, and the 0.35 name is dropped.
                            ObservableCollection<FileViewModel> fileViewModels =
                                new ObservableCollection<FileViewModel>(SelectedDir.AllFiles.Where(x =>
                                {
                                    string mm = x.FileName.ToLower();
                                    return FuncHelper.CalculateSimilarity(mm, query) >=
                                           OverlapCofficient;
                                })
                                        .OrderByDescending((y) =>
                                            FuncHelper.CalculateSimilarity(y.FileName.ToLower(),
                                                query)));
                            SelectedDir.Files = fileViewModels;
                            SelectedDir.EmptyDirectory = !fileViewModels.Any();
                            // If loading had not finished (the progress bar value is below its
                            // maximum), the update restarts with the query passed in, so files not
                            // yet loaded are also searched.
                            if (SelectedDir.MaxValueProgressBar != SelectedDir.ValueProgressBar)
                                SelectedDir.UpdateFileList(null, true, _searchTreeTextBox);
                        }
                    }));
            }
        }

        #endregion

        public override void LoadPage()
        {
            if (SelectedDir == null) return;
            // When the page is shown, hides the progress bar if loading has finished and otherwise
            // resumes loading.
            if (SelectedDir.MaxValueProgressBar == SelectedDir.ValueProgressBar)
                SelectedDir.VisibilityProgressBar = Visibility.Collapsed;
            else SelectedDir.UpdateFileList(null, true);
        }

        #region Менюшки

        /// <summary>
        /// Возможность открыть документ в ожна контекстном меню
        /// </summary>
        public bool OpenMenuItemEnabled { get; set; }

        /// <summary>
        /// Событие контекстного меню при изменении выбора файлов
        /// </summary>
        public DelegateCommand SelectionChangedFileChangedCommand { get; private set; }

        /// <summary>
        /// Возможность скрыть папки
        /// </summary>
        public virtual bool DirsVisible => true;

        /// <summary>
        /// Возможность скрыть кнопку удаления файлов в контекстном меню
        /// </summary>
        public virtual bool DeleteMenuVisible => true;

        /// <summary>
        /// Возможность скрыть кнопку загрузки файлов в контекстном меню
        /// </summary>
        public virtual bool UploadMenuVisible => true;

        /// <summary>
        /// Возможность скрыть кнопку переименования файлов в контекстном меню
        /// </summary>
        public virtual bool RenameMenuVisible => true;

        #endregion

        public FileManagerViewModel()
        {
            // The command gets the grid as its parameter; see SelectionChangedFile.
            SelectionChangedFileChangedCommand = new DelegateCommand(SelectionChangedFile);
        }

        #region Методы

        protected override void OnUpdate()
        {
            _term = MainViewModel.Instance.TerminalBase;

            // The tree has a single expanded root named "C:\"; every other folder hangs below it.
            var root = new FileViewModel(null, "C:\\") { IsExpanded = true };
            Dirs = new List<FileViewModel> { root };

            //!Загружаем файл с деревом каталогов на терминале (только для T200)
            if (_term is T200) //T200
            {
                // The listing sits in the root folder and is downloaded into the terminal's local
                // data path.
                var remote = Combine(root.Name, "tree.dir");
                string localPath = _term.GetDataPath("tree.dir");

                var parent = root;
                // If the download fails, the tree keeps only the root.
                if (_term.Connection.DownloadFile(remote, localPath, null))
                    foreach (string line in System.IO.File.ReadAllLines(localPath, Encoding.UTF8))
                    {
                        // The number of leading tabs gives a line's depth. The loop climbs Owner
                        // links while that depth is below the current parent's Level, inserts the
                        // new node under that parent, and makes the new node the parent for the
                        // next line.
                        int nLevel = line.TakeWhile((char c) => c == '\t').Count();
                        while (nLevel < parent.Level)
                            parent = parent.Owner;
                        var name = line.Substring(nLevel);
                        // Inserts in sorted position with a case-insensitive ordinal comparison:
                        // for existing siblings "a" and "c", "B" goes to index 1.
                        int pos = parent.Dirs.TakeWhile(d =>
                            string.Compare(d.Name, name, StringComparison.OrdinalIgnoreCase) < 0).Count();
                        parent.Dirs.Insert(pos, parent = new FileViewModel(parent, name));
                    }
            }
            // Going through the setter cancels any earlier selection and starts loading the root's
            // files.
            SelectedDir = root;
        }

        /// <summary>
        /// Метод, скачивающий файл с терминала и открывающий его на компьютере
        /// </summary>
        /// <param name="file">Открываемый файл</param>
        public void OpenFile(FileViewModel file)
        {
            // Downloads into a "Files" folder under the terminal's data path and creates that
            // folder if it is missing.
            string localDir = _term.GetDataPath("Files");
            if (!Exists(localDir))
                CreateDirectory(localDir);

            // Uses only the last segment of the remote name and rejects an empty name, ".", or
            // "..".
            string localName = GetFileName(file.FileName);
            if (string.IsNullOrEmpty(localName) || localName == "." || localName == "..")
                return;

            string localPath = Combine(localDir, localName);
            // Files from a folder named "log" get ".txt" appended, so Process.Start opens them
            // with the program associated with text files.
            if (file.Owner.Name.Equals("log", StringComparison.OrdinalIgnoreCase))
                localPath += ".txt";

            // In this code the last argument selects the direction: false downloads from the
            // terminal and true uploads to it. Nothing opens if the transfer fails.
            if (!ProgressView.LoadFile(_term.Connection, file.FilePath, localPath, false))
                return;

            try
            {
                Process.Start(localPath);
            }
            catch (Exception ex)
            {
                Message.Error(ex);
            }
        }

        /// <summary>
        /// метод сохраняющий выбранные файлы с терминала
        /// </summary>
        /// <param name="fileList">путь выбранных файлов</param>
        public static void SaveFiles(List<string> fileList)
        {
            // Static, so it uses the connection from MainViewModel.Instance rather than _term. One
            // file gets a save-as dialog; several files get a folder picker.
            if (!fileList.Any()) return;
            if (fileList.Count == 1)
            {
                string selectedFile = fileList.First();

                string fileName = GetFileName(selectedFile);
                if (fileName == null) return;
                string fileExtension = GetExtension(selectedFile);
                // The filter allows only the remote file's extension; for ".log" it becomes
                // "*.log|*.log".
                var dialog = new SaveFileDialog
                {
                    FileName = fileName,
                    Filter = $"*{fileExtension}|*{fileExtension}"
                };
                using (dialog)
                {
                    dialog.FileOk += ExtendedPath.OpenSaveDialogFileOk;
                    if (DialogService.ShowDialog(dialog) != DialogResult.OK)
                        return;

                    ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection,
                        selectedFile, dialog.FileName, false);
                }
            }
            else
            {
                using (var path = new FolderBrowserDialog())
                {
                    if (DialogService.ShowDialog(path) != DialogResult.OK)
                        return;

                    foreach (string file in fileList)
                    {
                        string fileName = GetFileName(file);
                        // GetFileName returns null only for null input, and in that case the whole
                        // loop ends.
                        if (fileName == null) return;
                        // Re-reads the target folder for each file, so files saved earlier in this
                        // loop count as existing names.
                        List<string> fNames = GetFiles(path.SelectedPath)
                            .Select(f => GetFileName(f)).ToList();

                        // If a file with the same name exists and the user declines to replace it,
                        // only that file is skipped.
                        if (fNames.Contains(fileName) &&
                            !Message.Question(string.Format(Cfg.Properties.Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace,
                                fileName)))
                            continue;

                        var destination = Combine(path.SelectedPath, fileName);
                        var progress =
                            ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection,
                                file, destination, false);
                        // The first failed download stops the remaining files.
                        if (progress != true)
                            break;
                    }
                }
            }
        }


        /// <summary>
        /// Метод, закачиавающий файлы на терминал
        /// </summary>
        public void Upload()
        {
            if (SelectedDir == null) return;
            using (var ofd = new OpenFileDialog { Multiselect = true })
            {
                ofd.FileOk += ExtendedPath.OpenSaveDialogFileOk;

                if (DialogService.ShowDialog(ofd) != DialogResult.OK)
                    return;

                //получаем список файлов в выбранной папке для проверки наличия файлов с совпадающими именами
                List<string> filesList = MainViewModel.Instance.TerminalBase.Connection.Client.GetFilesList(SelectedDir.Path);
                if (filesList == null)
                {
                    Message.Error(Cfg.Properties.Resources.GetFilesError);
                    return;
                }
                //закачиваем все файлы, которые нашлись в диалоге выбора файлов
                foreach (string fName in ofd.FileNames)
                {
                    string fileName = GetFileName(fName);
                    // Joins the names by plain concatenation, so SelectedDir.Path must end with a
                    // separator.
                    var remote = SelectedDir.Path + fileName;
                    //проверяем наличие файла с таким именем в выбранном каталоге терминала
                    bool isFoundFileWithSameName = filesList.Contains(fileName);

                    // Skips a file that fails the size check, or one whose name already exists
                    // when the user declines to replace it.
                    if (!Utility.CheckSizeOfFileForTerminal(fileName) ||
                        isFoundFileWithSameName && !Message.Question(
                            string.Format(Cfg.Properties.Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace,
                                fileName)))
                        continue;

                    //если файла с таким именем не нашлось, заливаем файл
                    if (!isFoundFileWithSameName && ProgressView.LoadFile(_term.Connection, fName, remote, true))
                        continue;

                    //заливаем файл поверх существующего
                    if (!IsTxtOrIniFile(fileName) && ProgressView.LoadFile(_term.Connection, fName, remote, true))
                        continue;

                    //переименовываем существующий файл во временный, заливаем новый и удаляем временный
                    var tempName = SelectedDir.Path + "temp_" + fileName;
                    // Existing .txt or .ini files, and existing files whose direct upload failed,
                    // take this route: the old file is renamed to "temp_" plus its name, the new
                    // one is uploaded, and the temporary file is deleted. If the upload or the
                    // delete fails, the old name is put back.
                    if (_term.Connection.Client.RenameFile(remote, tempName))
                    {
                        if (ProgressView.LoadFile(_term.Connection, fName, remote, true) &&
                            _term.Connection.Client.DeleteFile(tempName))
                            continue;

                        _term.Connection.Client.RenameFile(tempName, remote);
                    }
                    else
                        Message.Error(string.Format(CurrentCulture, Cfg.Properties.Resources.FileUploadError, fileName));
                }
            }

            // Refreshes the list once after all uploads, including when the file dialog was
            // cancelled.
            SelectedDir.UpdateFileList();
        }

        /// <summary>
        /// Атрибуты для работы переименования файла
        /// </summary>
        public void Rename(FileViewModel selectedItem, string value)
        {
            // Shows one error if the name is blank, 248 characters or longer, or already used in
            // SelectedDir, or if the rename fails. Thanks to short-circuit evaluation, the rename
            // is attempted only after every check passes.
            if (string.IsNullOrWhiteSpace(value) || value.Length >= 248 ||
                _term.Connection.Client.GetFileInfo(SelectedDir.Path + value) != null ||
                !_term.Connection.Client.RenameFile(selectedItem.FilePath,
                    SelectedDir.Path + value))
                Message.Error(Cfg.Properties.Resources.RenameFileError);

            // The new name is placed in SelectedDir, not in the item's own Owner folder. The list
            // is refreshed whether or not the rename succeeded.
            SelectedDir.UpdateFileList();
        }

        /// <summary>
        /// Метод удаления выбранных файлов.
        /// </summary>
        public void DeleteFiles(List<string> fileList)
        {
            if (!fileList.Any()) return;

            // The question shows the number of files when there are several and the file's name
            // when there is only one.
            string questionText = fileList.Count > 1
                ? string.Format(Cfg.Properties.Resources.AreYouSureYouWantToDeleteTheFiles, fileList.Count)
                : string.Format(Cfg.Properties.Resources.AreYouSureYouWantToDeleteTheFile, GetFileName(fileList[0]));
            if (!Message.Question(questionText)) return;
            // The result of each delete is ignored; the refresh then shows what actually remains.
            foreach (string file in fileList)
                _term.Connection.Client.DeleteFile(file);

            SelectedDir.UpdateFileList();
        }
        /// <summary>
        /// Метод перемещения файлов.
        /// </summary>
        /// <param name="files">Перемещаемые файлы.</param>
        public void Move(List<FileViewModel> files, FileViewModel dstDir)
        {
            // Only the first file's Owner is compared, by reference, with the target, which
            // assumes every dragged file comes from the same folder.
            if (files.First().Owner == dstDir)
                return;
            string question = string.Format(Cfg.Properties.Resources.RequestMoveFileTo, files.Count, dstDir.Path);
            if (!Message.Question(question)) return;

            // Moves each file by renaming it into dstDir.Path. The first failure shows an error
            // and stops, so files already moved stay moved and the remaining files are not
            // attempted.
            foreach (var file in files)
                if (
                    !_term.Connection.Client.RenameFile(file.FilePath,
                        dstDir.Path + file.FileName))
                {
                    Message.Error(Cfg.Properties.Resources.CommandExecutionError);
                    return;
                }

            SelectedDir.UpdateFileList();
        }

        /// <summary>
        /// Метод, проверяющий является ли файл файлом типа ini or txt.
        /// </summary>
        /// <param name="filePath">Путь к файлу.</param>
        /// <returns>Является ли файл файлом типа ini or txt.</returns>
        private bool IsTxtOrIniFile(string filePath)
        {
            // The extension comparison ignores case, so ".TXT" and ".Ini" also match.
            string fileExtension = GetExtension(filePath);

            return string.Equals(fileExtension, TxtFileExtension, StringComparison.OrdinalIgnoreCase) ||
                   string.Equals(fileExtension, IniFileExtension, StringComparison.OrdinalIgnoreCase);
        }

        /// <summary>
        /// Событие контекстного меню при изменении выбора файлов
        /// </summary>
        private void SelectionChangedFile(object obj)
        {
            // Ignores any parameter that is not a RadGridView.
            if (!(obj is RadGridView fileList)) return;
            // True when no selected name ends with RegFileExtension; an empty selection also gives
            // true, because All is true for no items.
            OpenMenuItemEnabled = fileList.SelectedItems.All((x) =>
                (x as FileViewModel)?.FileName.EndsWith(RegFileExtension) !=
                true);
        }

        #endregion

        public ICommand ClickDeleteTextTree
        {
            get
            {
                // A new command is created on every read. It sets the flag before clearing the
                // text, so the search that the setter starts restores the full list without the
                // 700 ms wait.
                return new DelegateCommand((o) =>
                {
                    _clickDeleteText = true;
                    SearchTreeTextBox = string.Empty;

                });
            }
        }
    }
}
