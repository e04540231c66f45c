/*
 * Lists report files from two terminal folders, Remote and Stuff, and lets the user open or save a
 * selected file. The constructor fixes both folder paths, and OnUpdate builds a FileViewModel for
 * each. Each setter cancels the previous listing and requests a new one for the report extension,
 * and AfterChange re-raises Files so the view re-reads the merged, date-sorted list. OpenFile and
 * SaveFile both end in Receive, which downloads over the terminal connection, unpacks zip archives
 * and, for OpenFile, starts an external viewer. OnUpdate does nothing unless the current terminal
 * is a T200.
 */
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using Arm4.Model;
using Arm4.View.Classes;
using Cfg.IO;
using Cfg.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using System;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Telerik.Windows.Zip.Extensions;
using Telerik.Windows.Controls;
using System.Windows.Forms;

namespace Arm4.View
{
    internal class FilesWaveFaultLocationModel : PageViewModelBase
    {
        private TerminalBase _term = null;

        private string RemotePath { get; set; }
        private string StuffPath { get; set; }
        /// <summary>
        /// Subfolder names appended to the base path in the constructor; the trailing backslash
        /// makes each combined result a folder path.
        /// </summary>
        public const string RemoteDir = @"Remote\";
        public const string StuffDir = @"Stuff\";

        /// <summary>
        /// Longest destination path SaveFiles accepts. It is checked against the path that includes
        /// any re-added zip extension.
        /// </summary>
        private const int MaxPathLength = 259;
        private const int KilobytConvert = 1024; // перевод байт в килобайты

        private FileViewModel _remotyDir;

        /// <summary>
        /// Setting a value cancels the old listing first. A null value stops there, keeping the old
        /// reference and raising no change. A non-null value is stored, this property and
        /// FilesEmpty are re-raised, and a fresh listing for Features.FlrFileExtension is
        /// requested.
        /// </summary>
        public FileViewModel RemotyDir
        {
            get { return _remotyDir; }
            set
            {
                if (_remotyDir != null)
                    _remotyDir.Cancel();

                if (value == null)
                    return;

                _remotyDir = value;
                OnPropertyChanged(() => RemotyDir);
                OnPropertyChanged(() => FilesEmpty);

                _remotyDir?.UpdateFileList(Features.FlrFileExtension); // перезаписываем листинг файлов
            }
        }

        private FileViewModel _stufDir;

        /// <summary>
        /// Follows the same rules as RemotyDir, applied to the Stuff folder.
        /// </summary>
        public FileViewModel StufDir
        {
            get { return _stufDir; }
            set
            {
                if (_stufDir != null)
                    _stufDir.Cancel();

                if (value == null)
                    return;

                _stufDir = value;
                OnPropertyChanged(() => StufDir);
                OnPropertyChanged(() => FilesEmpty);

                _stufDir?.UpdateFileList(Features.FlrFileExtension); // перезаписываем листинг файлов
            }
        }

        /// <summary>
        /// Merges both listings with Union, newest first. Each entry's UnitSize is filled from Size
        /// divided by 1024 plus the localized unit, e.g. 2048 bytes gives 2. Reads both folders, so
        /// OnUpdate must have run first.
        /// </summary>
        public IEnumerable<FileViewModel> Files
        {
            get
            {
                var combine = RemotyDir.Files.Union(StufDir.Files).OrderByDescending(x => x.Date);

                combine.ToList().ForEach(a => a.UnitSize = a.Size / KilobytConvert + " " + Resources.TerminalDocumentsViewModel_kByte);

                return combine.ToList();
            }
        }

        /// <summary>
        /// True only when both folders report an empty directory; needs both folder models
        /// assigned.
        /// </summary>
        public bool FilesEmpty
        {
            get { return RemotyDir.EmptyDirectory && StufDir.EmptyDirectory; }
        }

        #region Командs

        public DelegateCommand OpenFileCommand { get; private set; }
        public DelegateCommand SaveFileCommand { get; private set; }

        public DelegateCommand FileContextMenuOpenCommand { get; private set; }

        /// <summary>
        /// Selected file that OpenFile and SaveFile act on; when it is null they show a select-file
        /// message instead.
        /// </summary>
        private FileViewModel _file { get; set; }

        #endregion

        private string ZipExt = Features.ZipFileExtension;

        /// <summary>
        /// Reads the active terminal and rebuilds both folder models; the setters cancel any
        /// listing still running from an earlier call.
        /// </summary>
        protected override void OnUpdate()
        {
            _term = MainViewModel.Instance.TerminalBase;
            if (!(_term is T200))
                return;

            this.RemotyDir = new FileViewModel(null, RemotePath) { IsExpanded = true, AfterChange = () => OnPropertyChanged(() => Files) };

            this.StufDir = new FileViewModel(null, StuffPath) { IsExpanded = true, AfterChange = () => OnPropertyChanged(() => Files) };
        }

        public FilesWaveFaultLocationModel()
        {
            this.OpenFileCommand = new DelegateCommand(OpenFile);
            this.SaveFileCommand = new DelegateCommand(SaveFile);
            this.FileContextMenuOpenCommand = new DelegateCommand(FileContextMenuOpen);

            // A wave-fault client with a flash-card path gets its folders under that path,
            // otherwise under Features.DefaultDisc, e.g. a base of X:\ gives X:\Remote\ and
            // X:\Stuff\.
            string pathForWaveFault = MainViewModel.T200Static.FlashCardTwflPath; // для одноблоки
            RemotePath = (MainViewModel.T200Static.Config.Client.IsWaveFault && !string.IsNullOrEmpty(pathForWaveFault))
                     ? Path.Combine(pathForWaveFault, RemoteDir)
                     : Path.Combine(Features.DefaultDisc, RemoteDir);
            StuffPath = (MainViewModel.T200Static.Config.Client.IsWaveFault && !string.IsNullOrEmpty(pathForWaveFault))
                     ? Path.Combine(pathForWaveFault, StuffDir)
                     : Path.Combine(Features.DefaultDisc, StuffDir);
        }

        /// <summary>
        /// Downloads the selection into the system temp folder under its own name, then opens it;
        /// Receive handles a zip extension if there is one.
        /// </summary>
        public void OpenFile(object obj)
        {
            if (_file == null)
            {
                Message.Info(Resources.TerminalDocumentsView_SelectFile);
                return;
            }

            Receive(_file, Path.Combine(Path.GetTempPath(), _file.FileName), true);
        }

        private void SaveFile(object obj)
        {
            if (_file == null)
            {
                Message.Info(Resources.TerminalDocumentsView_SelectFile);
                return;
            }

            SaveFiles(_file);
        }

        private void FileContextMenuOpen(object obj)
        {
            ControlUtils.RadContextMenuOpened(obj);
        }

        /// <summary>
        /// Downloads file into destFileName and optionally opens it, deleting any existing
        /// destination first. For a zip destination, the archive is fetched to destFileName and
        /// extracted into a GUID-named folder beside it. The archive is then deleted and the inner
        /// file is copied out under the name without its last four characters, e.g. a.flr.zip
        /// becomes a.flr. A failed download throws FileUploadException, and the catch below turns
        /// errors raised in the try into a message and a log entry.
        /// </summary>
        private void Receive(FileViewModel file, string destFileName, bool isOpenFile)
        {
            var tempDir = string.Empty;

            Utility.DeleteFile(destFileName);
            try
            {
                if (destFileName.EndsWith(Melrevio.CZGLib.Features.ZipFileExtension, StringComparison.OrdinalIgnoreCase))
                {
                    var dir = Path.GetDirectoryName(destFileName);
                    // GetDirectoryName returns null for a root path; the method then returns with
                    // nothing downloaded and no message.
                    if (dir == null)
                        return;

                    tempDir = Path.Combine(dir, Guid.NewGuid().ToString());
                    Directory.CreateDirectory(tempDir);

                    // Inside the temporary folder, the extracted file is expected to carry the
                    // archive's name.
                    var srcFileName = Path.Combine(tempDir, file.FileName);

                    if (ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath, destFileName))
                    {
                        ZipFile.ExtractToDirectory(destFileName, tempDir); // распаковываем во временную папку
                        Utility.DeleteFile(destFileName); //удаляем оригинальный архив
                        // Both names lose their last four characters, so the copy targets the
                        // unpacked file and the viewer later gets the unpacked name.
                        destFileName = destFileName.Substring(0, destFileName.Length - 4);
                        srcFileName = srcFileName.Substring(0, srcFileName.Length - 4);
                        // распакованные файлы в дерикторию назначения 
                        try
                        {
                            File.Copy(srcFileName, destFileName, true);
                        }
                        finally
                        {
                            // The temporary folder is removed even when the copy fails.
                            Utility.DeleteRecursiveFolder(tempDir);
                        }
                    }
                    else
                        throw new FileUploadException(Path.GetFileName(destFileName.Substring(0, destFileName.Length - 4)));
                }
                else
                {
                    // A file that is not an archive is downloaded straight to the destination.
                    if (!ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath, destFileName, false, false))
                        throw new FileUploadException(Path.GetFileName(destFileName));
                }

                // Opening starts the executable from Utility.GetPathEkraLocatorViewer with the
                // argument /f:"<path>". If that executable is missing, the file stays downloaded
                // and no message is shown.
                if (isOpenFile)
                {
                    string sybenorLocatorPath = Utility.GetPathEkraLocatorViewer();
                    if (File.Exists(sybenorLocatorPath))
                    {
                        const string sybenorLocatorArgumentFormat = "/f:\"{0}\"";
                        var sybenorLocatorArgument = string.Format(sybenorLocatorArgumentFormat, destFileName);
                        var p = new System.Diagnostics.Process
                        {
                            StartInfo = new System.Diagnostics.ProcessStartInfo(sybenorLocatorPath, sybenorLocatorArgument)
                        };
                        p.Start();
                    }
                }
            }
            catch (Exception ex)
            {
                // The message depends on whether the call came from OpenFile or SaveFiles; the log
                // entry also appends the exception.
                Utility.DeleteRecursiveFolder(tempDir);
                Message.Error(isOpenFile
                      ? String.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, destFileName)
                      : String.Format(Resources.TerminalDocumentsView_ErrorSavingFile, destFileName));
                Logging.Error(
                    string.Format(isOpenFile
                          ? Resources.TerminalDocumentsView_ErrorOpeningFile
                          : Resources.TerminalDocumentsView_ErrorSavingFile, destFileName)
                    + ex);
            }
        }

        /// <summary>
        /// Asks for a destination with a save dialog, then downloads there. A zip archive is
        /// offered under its inner name, e.g. rep.flr.zip as rep.flr with filter *.flr|*.flr. The
        /// chosen path gets the zip extension back so that Receive downloads and unpacks the
        /// archive.
        /// </summary>
        public void SaveFiles(FileViewModel file)
        {
            var name = file.FileName;
            if (name.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - 4);
            var filter = Path.GetFileName(name);
            var sef =
            new System.Windows.Forms.SaveFileDialog
            {
                FileName = filter,
                Filter = string.Format("*{0}|*{0}", Path.GetExtension(name))
            };

            using (sef)
            {
                sef.FileOk += Arm4.View.Classes.ExtendedPath.OpenSaveDialogFileOk;
                if (DialogService.ShowDialog(sef) != System.Windows.Forms.DialogResult.OK)
                    return;

                var selectedFile = sef.FileName;
                var fileExtension = Path.GetExtension(name);
                // If the user typed no extension, the inner file's extension is added. Only for
                // that amended name is an overwrite confirmation asked here, and only when the
                // file exists.
                if (string.IsNullOrEmpty(Path.GetExtension(sef.FileName)))
                    if (!string.IsNullOrEmpty(fileExtension))
                        selectedFile = Path.ChangeExtension(sef.FileName, fileExtension);

                if (selectedFile != sef.FileName && File.Exists(selectedFile))
                    if (!Message.Question(string.Format(Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace, Path.GetFileName(selectedFile))))
                        return;

                var dstFile = file.FileName.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase) ? selectedFile + ZipExt : selectedFile;
                // Checked after the zip extension is re-added, because Receive first writes that
                // longer path.
                if (!string.IsNullOrEmpty(dstFile) && dstFile.Length > MaxPathLength)
                {
                    Message.Error(Resources.FilePathTooLong);
                    return;
                }
                Receive(file, dstFile, false);
            }
        }
    }
}
