/*
 * Lists the documents stored on a connected terminal in two device folders, factory and user
 * storage, and lets the user open, save, delete or upload them. OnUpdate creates one FileViewModel
 * per folder, but only when the current terminal is a T200. Each folder's AfterChange callback
 * raises Files and FilesEmpty, so the view re-reads Files; that getter labels every file,
 * recomputes the occupied size and returns the merged list. Open and save both go through Receive,
 * which downloads over the terminal connection and unpacks `.zip` archives. Upload zips each
 * chosen local file and checks it against the free-space figure last read by StorageSizeFree
 * before sending it. Delete acts only on files in the storage group.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections.Generic;
using Arm4.Model;
using Arm4.View.Classes;
using Melrevio.CZGLib.CZG2.UPASK;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Telerik.Windows.Zip;
using Telerik.Windows.Zip.Extensions;
using System.Diagnostics;

namespace Arm4.View
{
    /// <summary>
    ///     VM для страницы с документами для просмотра в  КСО
    /// </summary>
    class TerminalDocumentsViewModel : PageViewModelBase
    {
        /// <summary>
        /// Device folder for user documents: DeleteFiles acts only on this folder and Upload writes
        /// only into it.
        /// </summary>
        private FileViewModel _storageDir;
        private FileViewModel _factorydDir;
        /// <summary>
        /// The trailing backslash is needed because Upload builds the device target by joining
        /// strings, as in StoragePath + findFile.
        /// </summary>
        private const string FactoryPath = @"C:\Doc\Factory\";
        private const string StoragePath = @"C:\Doc\Storage\";
        private TerminalBase _term;
        private const string FactoryGroup = "Factory";
        public const string StorageGroup = "Storage";
        /// <summary>
        /// Raw free bytes, cached by the last StorageSizeFree read; Upload takes its space budget
        /// from this cached value.
        /// </summary>
        private long _storageSizeFree;
        /// <summary>
        /// Save targets, and both the temporary and device upload paths, longer than this are
        /// rejected with FilePathTooLong.
        /// </summary>
        private const int MaxPathLength = 259;
        private const string ZipExt = ".zip";
        private const int KilobytConvert = 1024;

        public FileViewModel StorageDir
        {
            get { return _storageDir; }
            // The old folder's pending work is cancelled before the null check, so assigning null
            // cancels it but keeps it as the value.
            set
            {
                if (_storageDir != null) _storageDir.Cancel();
                if (value == null) return;
                _storageDir = value;
                OnPropertyChanged(() => StorageDir);
                // Each new folder model loads its listing as soon as it is assigned.
                if (_storageDir != null) _storageDir.UpdateFileList(null);
            }
        }

        public FileViewModel FactoryDir
        {
            get { return _factorydDir; }
            set
            {
                if (_factorydDir != null) _factorydDir.Cancel();
                if (value == null) return;
                _factorydDir = value;
                OnPropertyChanged(() => FactoryDir);
                if (_factorydDir != null) _factorydDir.UpdateFileList(null);
            }
        }

        /// <summary>
        /// Besides returning the list, each get stamps every file's group and kilobyte label and
        /// recounts StorageSizeOccuped; for example, a 1536-byte file gets the label "1.5" plus the
        /// unit text.
        /// </summary>
        public IEnumerable<FileViewModel> Files
        {
            get
            {
                StorageSizeOccuped = 0;
                FactoryDir.Files.ToList().ForEach(a =>
                {
                    a.GroupType = FactoryGroup;
                    a.Group = Resources.TerminalDocumentsView_FactoryDocs;
                    // Factory files count toward the occupied total as well as storage files.
                    StorageSizeOccuped += a.Size;
                    a.UnitSize = Math.Round(a.Size / (double)KilobytConvert, 2) + " " +
                                 Resources.TerminalDocumentsViewModel_kByte;
                });
                StorageDir.Files.ToList().ForEach(a =>
                {
                    a.GroupType = StorageGroup;
                    a.Group = Resources.TerminalDocumentsView_UserDocs;
                    StorageSizeOccuped += a.Size;
                    a.UnitSize = Math.Round(a.Size / (double)KilobytConvert, 2) + " " +
                                 Resources.TerminalDocumentsViewModel_kByte;
                });
                // The byte total becomes whole kilobytes by integer division: 3000 + 2000 = 5000
                // bytes gives 4, not 4.88.
                StorageSizeOccuped /= KilobytConvert;
                OnPropertyChanged(() => StorageSizeOccuped);
                OnPropertyChanged(() => StorageSizeFree);
                OnPropertyChanged(() => StorageSizeAll);
                // Union merges the two listings and removes duplicates by FileViewModel equality;
                // each call returns a fresh list.
                return new List<FileViewModel>(FactoryDir.Files.Union(StorageDir.Files).ToList());
            }
        }

        public bool FilesEmpty
        {
            // True only when both folders report empty; both folders must already exist, which
            // OnUpdate arranges.
            get { return FactoryDir.EmptyDirectory && StorageDir.EmptyDirectory; }
        }

        /// <summary>
        /// Holds kilobytes once the Files getter has run; until then it keeps its last value.
        /// </summary>
        public uint StorageSizeOccuped { get; set; }

        public long StorageSizeFree
        {
            get
            {
                // Every get reads the TerminalDocuments memory block again and takes the 32-bit
                // integer at byte offset 4 as free bytes; a failed read gives 0.
                var t200 = MainViewModel.T200Static;
                _storageSizeFree =
                    (t200.Connection.ReadMemoryIntoBlock(t200.MemoryMap.TerminalDocuments))
                    ? BitConverter.ToInt32(t200.MemoryMap.TerminalDocuments.Data.ToArray(), 4)
                    : 0;
                // The cache keeps raw bytes, but the caller gets kilobytes, with zero or negative
                // clamped to 0; 1048576 bytes returns 1024.
                return _storageSizeFree > 0 ? (_storageSizeFree / KilobytConvert) : 0;
            }
        }

        public long StorageSizeAll
        {
            // Each access reads terminal memory again through StorageSizeFree.
            get { return StorageSizeOccuped + StorageSizeFree; }
        }

        protected override void OnUpdate()
        {
            _term = MainViewModel.Instance.TerminalBase;
            // For any other terminal type neither folder is created, and later uses of StorageDir
            // or FactoryDir find them unset.
            if (!(_term is T200)) return;
            StorageDir = new FileViewModel(null, StoragePath)
            {
                IsExpanded = true,
                AfterChange = () =>
                {
                    OnPropertyChanged("Files");
                    OnPropertyChanged("FilesEmpty");
                }
            };
            FactoryDir = new FileViewModel(null, FactoryPath)
            {
                IsExpanded = true,
                AfterChange = () =>
                {
                    OnPropertyChanged("Files");
                    OnPropertyChanged("FilesEmpty");
                }
            };
        }
        /// <summary>
        /// Открыть выбраный файл
        /// </summary>
        /// <param name="file"></param>
        public void OpenFile(FileViewModel file)
        {
            // Downloads the file into the user's temp folder under its device name, then launches
            // it.
            Receive(file, Path.Combine(Path.GetTempPath(), file.FileName), true);
        }

        /// <summary>
        /// When param is true, the downloaded file is started with its associated program; when
        /// false, a saved message is shown. For a `.zip` target, the archive is unpacked into a new
        /// GUID folder beside the target and its entry is copied over the target name without
        /// `.zip`. This relies on the archive's entry being named like the device file without
        /// `.zip`, which is how Upload writes it.
        /// </summary>
        private static void Receive(FileViewModel file, string destFileName, bool param)
        {
            var dir = string.Empty;
                // Clears any earlier copy at the target path before downloading.
                Utility.DeleteFile(destFileName);
                try
                {
                    //для архивов получаем файл через zip структуру
                    if (destFileName.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase))
                    {
                        string oldPath = Path.GetDirectoryName(destFileName);
                        // A target with no directory part ends without any message.
                        if(oldPath==null) return;
                        dir = Path.Combine(oldPath, Guid.NewGuid().ToString());
                        Directory.CreateDirectory(dir);
                        var newFilePath = Path.Combine(dir, file.FileName);

                        if (
                            ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath,
                                destFileName, false, false))
                        {
                            // Example: target C:\Out\a.pdf.zip is extracted to
                            // C:\Out\<guid>\a.pdf, the archive is deleted, and C:\Out\a.pdf is
                            // overwritten from it.
                            ZipFile.ExtractToDirectory(destFileName, dir);
                            Utility.DeleteFile(destFileName);
                            destFileName = destFileName.Substring(0, destFileName.Length - ZipExt.Length);
                            newFilePath = newFilePath.Substring(0, newFilePath.Length - ZipExt.Length);
                            try
                            {
                                File.Copy(newFilePath, destFileName, true);
                            }
                            finally 
                            {
                                // The extraction folder is removed whether the copy succeeds or
                                // throws.
                                Utility.DeleteRecursiveFolder(dir, true);
                            }
                        }
                        else
                            throw new FileUploadException(Path.GetFileName(destFileName.Substring(0, destFileName.Length - ZipExt.Length)));
                    }
                    else
                    {
                        if (
                            !ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath,
                                destFileName, false, false))
                            throw new FileUploadException(Path.GetFileName(destFileName));
                    }

                    if (param)
                    {
                        // Process.Start with a file path opens it with its associated program.
                        Process.Start(destFileName);
                    }
                    else
                    {

                        Message.Info(String.Format(Resources.TerminalDocumentsViewModel_FileWasSuccessfullySaved, destFileName));
                    }

                }

                catch (Exception ex)
                {
                    // Any failure, including a FileUploadException from above, is shown and logged
                    // with open or save wording to match param.
                    Utility.DeleteRecursiveFolder(dir, true);
                    Message.Error(param ? string.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, destFileName) : string.Format(Resources.TerminalDocumentsView_ErrorSavingFile, destFileName));
                    Logging.Error((param ? string.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, destFileName) : string.Format(Resources.TerminalDocumentsView_ErrorSavingFile, destFileName)) + ex);
                }
        }

        /// <summary>
        /// Удаление выбраного файла
        /// </summary>
        /// <param name="file"></param>
        public void DeleteFiles(FileViewModel file)
        {
            // Null input and factory files are ignored, and nothing is deleted without the user's
            // confirmation.
            if (file == null || !file.GroupType.Equals(StorageGroup)) return;
            // Shows the name without its last extension, so a device file a.txt.zip appears as
            // a.txt.
            var message = string.Format(Resources.TerminalDocumentsViewModel_FileDeletion, Path.GetFileNameWithoutExtension(Path.GetFileName(file.FilePath)));
            if (!Message.Question(message)) return;

            // Deletes on the device, then reloads the storage listing.
            _term.Connection.Client.DeleteFile(file.FilePath);
            StorageDir.UpdateFileList(null);
            OnPropertyChanged("FilesEmpty");
        }

        /// <summary>
        /// Скачать файл из хранилища
        /// </summary>
        /// <param name="file"></param>
        public void SaveFiles(FileViewModel file)
        {
            // Offers the device name without `.zip` and filters the dialog on the file's own
            // extension.
            string fileName = file.FileName;
            string filePath = file.FilePath;
            string fileExt = file.Ext;
            if (fileName.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase))
                fileName = fileName.Substring(0, fileName.Length - ZipExt.Length);

            var fName = Path.GetFileName(fileName);
            var ext = fileExt;
            var svd = new System.Windows.Forms.SaveFileDialog { FileName = fName, Filter = string.Format("*{0}|*{1}", ext, ext) };
            using (var dialog = svd)
            {
                dialog.FileOk +=
                    new System.ComponentModel.CancelEventHandler(ExtendedPath.OpenSaveDialogFileOk);
                if (DialogService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK) return;
                // If the user typed no extension, the file's extension is added: C:\x\report
                // becomes C:\x\report.pdf for a pdf file.
                string name =
                    (string.IsNullOrEmpty(Path.GetExtension(dialog.FileName)) && !string.IsNullOrEmpty(fileExt))
                        ? Path.ChangeExtension(dialog.FileName, fileExt)
                        : dialog.FileName;
                // The dialog's overwrite prompt only saw the name it returned, so a name changed
                // here needs its own replace question.
                if (name != dialog.FileName && File.Exists(name))
                {
                    if (!Message.Question(string.Format(Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace,
                            Path.GetFileName(name))))
                        return;
                }
                // Archived files get `.zip` back on the target so that Receive unpacks them; the
                // length limit is checked on this longer name.
                var fullName = file.FileName.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase) ? name + ZipExt : name;
                if (!string.IsNullOrEmpty(fullName) && fullName.Length > MaxPathLength)
                {
                    Message.Error(Resources.FilePathTooLong);
                    return;
                }
                // param false makes Receive report the saved path instead of opening the file.
                Receive(file, fullName, false);
            }
        }

        /// <summary>
        /// Загрузка файла в хранилище
        /// </summary>
        /// <param name="fileList"></param>
        public void Upload(List<FileViewModel> fileList)
        {
            string[] fileNames;
            using (var dialog = new System.Windows.Forms.OpenFileDialog())
            {
                dialog.Multiselect = true;
                dialog.FileOk +=
                   new System.ComponentModel.CancelEventHandler(ExtendedPath.OpenSaveDialogFileOk);
                if (DialogService.ShowDialog(dialog) != System.Windows.Forms.DialogResult.OK) return;
                fileNames = dialog.FileNames;
            }
            // Per-batch space budget in bytes, starting from the cached free size.
            var currentFreeSize = _storageSizeFree;
            foreach (var fileName in fileNames)
            {
                var getFileName = Path.GetFileName(fileName);
                // A name clash with a non-factory file in the listing asks first; declining skips
                // this file.
                if (fileList.Any(e => e.Name + "." + e.Ext == getFileName && e.GroupType != FactoryGroup) && (!Message.Question(string.Format(Resources.FileExistsMessage, getFileName))))
                {
                    continue;
                }
                // Files that no longer exist, have no name, or fail CheckSizeOfFileForTerminal are
                // skipped without a message.
                if (File.Exists(fileName) && !string.IsNullOrEmpty(getFileName) && Arm4.Model.Utility.CheckSizeOfFileForTerminal(fileName))
                {
                    // Each upload gets its own GUID temp folder holding <name>.zip.
                    string dir = Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString());
                    if (!Directory.Exists(dir))
                        Directory.CreateDirectory(dir);
                    string file = Path.Combine(dir, getFileName + ZipExt);
                    string newName = Path.Combine(StoragePath, Path.GetFileName(file));
                    // A path over the limit ends the whole batch: later files are not processed
                    // and the listing is not refreshed.
                    if (Math.Max(file.Length, newName.Length) > MaxPathLength)
                    {
                        Message.Error(Resources.FilePathTooLong);
                        Utility.DeleteRecursiveFolder(dir, true);
                        return;
                    }
                    try
                    {
                        using (var fileStream = File.Open(file, FileMode.Create))
                        {
                            // One UTF-8-named entry carries the original file name, which Receive
                            // later relies on after extraction.
                            using (var zipArchive = new ZipArchive(fileStream, ZipArchiveMode.Create, false, System.Text.Encoding.UTF8))
                            {
                                using (var entry = zipArchive.CreateEntry(getFileName))
                                {
                                    var writer = entry.Open();
                                    using (var fileRead = new FileStream(fileName, FileMode.Open, FileAccess.Read))
                                    {
                                        fileRead.CopyTo(writer);
                                        writer.Flush();
                                    }
                                }
                            }
                        }
                    }
                    catch (Exception ex)
                    {
                        // On an archiving error, the message and log are written, the temp folder
                        // is removed, and the next file is processed.
                        Message.Error(String.Format(Resources.TerminalDocumentsView_ErrorArchivingFile, fileName));
                        Logging.ErrorVisible((String.Format(Resources.TerminalDocumentsView_ErrorArchivingFile, fileName)), ex);
                        Utility.DeleteRecursiveFolder(dir, true);
                        continue;
                    }
                    // Zipping succeeded here, so this reads the size of the finished archive.
                    var fileSize = new FileInfo(file).Length;
                    var findFile = Path.GetFileName(file);
                    bool rewriteFile = false;
                    // A second check matches storage entries whose Name equals the full local file
                    // name.
                    if (fileList.Any(
                        a => a.GroupType.Equals(StorageGroup) && a.Name.Equals(getFileName)))
                    {
                        var agree =
                            Message.Question(string.Format(
                                    Resources.
                                        TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace,
                                    findFile));
                        if (agree)
                        {
                            fileList.Where(
                                a => a.GroupType.Equals(StorageGroup) && a.Name.Equals(getFileName))
                                .ToList()
                                .ForEach(s =>
                                {
                                    // A matching old copy is deleted only if the budget plus its
                                    // size exceeds the new archive, but its size is always added
                                    // to the budget. Example: free 1000, old copy 500, archive
                                    // 1200 gives 1500 > 1200, so the copy is deleted and the
                                    // budget becomes 1500.
                                    if ((currentFreeSize + (long)s.Size) > fileSize)
                                    {
                                        _term.Connection.Client.DeleteFile(s.FilePath);
                                    }
                                    currentFreeSize += s.Size;
                                });
                        }
                        else
                        {
                            Utility.DeleteFile(file);
                            Utility.DeleteRecursiveFolder(Path.GetDirectoryName(file), true);
                            continue;
                        }
                    }
                    // When space runs out, this file and every later selected file are listed and
                    // the batch stops. Example: picks a, b, c failing at b gives " b, c" after the
                    // trailing comma is cut.
                    if (fileSize >currentFreeSize)
                    {
                        var list = string.Empty;
                        var index = fileNames.ToList().IndexOf(fileName);
                        while ((index) < fileNames.Count())
                            list = list + " " + Path.GetFileName(fileNames[index++]) + ",";
                        list = list.Substring(0, list.Length - 1);
                        Message.Error(string.Format(Resources.TerminalDocumentsViewModel_NoFreeSpace, list));
                        Utility.DeleteFile(file);
                        Utility.DeleteRecursiveFolder(dir, true);
                        return;
                    }
                    // Lowering the budget makes later files in the same batch compete for what
                    // remains.
                    currentFreeSize -= fileSize;
                    // The transfer's result is not checked; the local archive and its folder are
                    // removed afterwards either way.
                    ProgressView.LoadFile(_term.Connection, file, StoragePath + findFile, true, true);
                    Utility.DeleteFile(file);
                    Utility.DeleteRecursiveFolder(Path.GetDirectoryName(file), true);
                }
                
            }

            // The storage listing is reloaded once, after all files are handled.
            StorageDir.UpdateFileList(null);
        }
    }
}
