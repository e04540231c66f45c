/*
 * Lists fault-location report files from the terminal's Results folder and lets the user open or
 * save one, using the same download, unpack and viewer flow as the Remote/Stuff page. When the
 * T200 configuration is marked RZA, OnUpdate first runs GetRzaReports. That step unpacks the
 * configuration archive, downloads oscillogram cfg/dat pairs that have no report yet, runs
 * Common.calculateOmp on them and uploads the resulting report files. It also fills OscList, whose
 * dates Files uses in place of the file dates. FactoryDir is rebuilt after that step.
 */
using Melrevio.CZGLib.CZGFileIO;
using Arm4.Model;
using Arm4.View.Classes;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.Common;
using MessageBox = System.Windows.MessageBox;

using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Security;
using Cfg.IO;
using Cfg.Modbus;

using Telerik.Windows.Zip.Extensions;
using Telerik.Windows.Controls;
using System.Windows.Forms;

namespace Arm4.View
{
    internal class ReportsWaveFaultLocationModel : PageViewModelBase
    {
        private TerminalBase _term = null;

        /// <summary>
        /// Device folder for reports, set in the constructor to the wave-fault flash-card path or
        /// Features.DefaultDisc, plus ReportDir.
        /// </summary>
        private string FactoryPath { get; set; }
        public const string ReportDir = @"Results\";

        /// <summary>
        /// Device folder holding oscillograms, with cfg files under cfg\ and data files under dat\.
        /// A dat path is made from a cfg path by swapping both the folder and the extension.
        /// </summary>
        public const string OscPath = @"C:\Oscill\";
        public const string CfgFile = "cfg\\";
        public const string DatFile = "dat\\";

        private const int MaxPathLength = 259;
        private const int KilobytConvert = 1024; // перевод байт в килобайты

        /// <summary>
        /// Path of the XML file inside the unpacked configuration; GetRzaReports sets it and passes
        /// it to Common.calculateOmp.
        /// </summary>
        public string xmlFile;

        private FileViewModel _factorydDir;

        /// <summary>
        /// Oscillogram entries from the device cfg folder, refilled by GetRzaReports; Files looks
        /// up report dates here.
        /// </summary>
        private ObservableCollection<OscListItemViewModel> OscList;

        /// <summary>
        /// Setting a value cancels the old listing, and null stops there without replacing it.
        /// Otherwise the value is stored, FactoryDir and FilesEmpty are re-raised, and a listing
        /// for the report extension is requested.
        /// </summary>
        public FileViewModel FactoryDir
        {
            get { return _factorydDir; }
            set
            {
                if (_factorydDir != null)
                    _factorydDir.Cancel();

                if (value == null)
                    return;

                _factorydDir = value;
                OnPropertyChanged(() => FactoryDir);
                OnPropertyChanged(() => FilesEmpty);

                _factorydDir?.UpdateFileList(Features.FlrFileExtension); // перезаписываем листинг файлов
            }
        }

        /// <summary>
        /// Keeps only files whose Ext exactly equals the report extension, newest first, and sets
        /// UnitSize to Size divided by 1024 with the localized unit. Date is replaced by that of
        /// the OscList entry whose AFileName without extension equals the file's Name, so a report
        /// named r takes the date of r plus the cfg extension. Without a folder model it returns an
        /// empty sequence.
        /// </summary>
        public IEnumerable<FileViewModel> Files
        {
            get
            {
                var files = FactoryDir?.Files.Where(x => x.Ext.Equals(Features.FlrFileExtension))
                        .OrderByDescending(x => x.Date);
                if (files == null)
                    return Enumerable.Empty<FileViewModel>();

                files.ToList().ForEach(a =>
                {
                    a.UnitSize = a.Size / KilobytConvert + " " + Resources.TerminalDocumentsViewModel_kByte;
                    a.Date = OscList.FirstOrDefault(x => string.Equals(Path.GetFileNameWithoutExtension(x.AFileName), a.Name))?.Date ?? a.Date;
                }); 
                return files.ToList();
            }
        }

        /// <summary>
        /// Selected file for OpenFile and SaveFile; when it is null they show a select-file
        /// message.
        /// </summary>
        public FileViewModel file { get; set; }

        /// <summary>
        /// Needs FactoryDir to be set, which OnUpdate does.
        /// </summary>
        public bool FilesEmpty
        {
            get { return FactoryDir.EmptyDirectory; }
        }

        #region Командs

        public DelegateCommand OpenFileCommand { get; private set; }
        public DelegateCommand SaveFileCommand { get; private set; }

        public DelegateCommand FileContextMenuOpenCommand { get; private set; }

        #endregion

        private string ZipExt = Features.ZipFileExtension;

        /// <summary>
        /// Does nothing unless the active terminal is a T200. Report calculation runs before the
        /// folder model is created and waits for its uploads to finish.
        /// </summary>
        protected override void OnUpdate()
        {
            _term = MainViewModel.Instance.TerminalBase;
            if (!(_term is T200 term))
                return;

            if (term.Config.Client.IsRZA)
                GetRzaReports();

            this.FactoryDir = new FileViewModel(null, FactoryPath)
                { IsExpanded = true, AfterChange = () => OnPropertyChanged(() => Files) };
        }

        public ReportsWaveFaultLocationModel()
        {
            this.OpenFileCommand = new DelegateCommand(OpenFile);
            this.SaveFileCommand = new DelegateCommand(SaveFile);
            this.FileContextMenuOpenCommand = new DelegateCommand(FileContextMenuOpen);

            this.OscList = new ObservableCollection<OscListItemViewModel>();

            string pathForWaveFault = MainViewModel.T200Static.FlashCardTwflPath; // для одноблоки
            // Wave-fault clients with a flash-card path keep reports under that path, others under
            // Features.DefaultDisc.
            FactoryPath = (MainViewModel.T200Static.Config.Client.IsWaveFault && !String.IsNullOrEmpty(pathForWaveFault))
                          ? Path.Combine(pathForWaveFault, ReportDir)
                          : Path.Combine(Features.DefaultDisc, ReportDir);
        }

        public void OpenFile(object obj)
        {
            if (file == null)
            {
                Message.Info(Resources.TerminalDocumentsView_SelectFile);
                return;
            }

            Receive(file, Path.Combine(Path.GetTempPath(), file.FileName), true);
        }

        private void SaveFile(object obj)
        {
            if (file == null)
            {
                Message.Info(Resources.TerminalDocumentsView_SelectFile);
                return;
            }

            SaveFiles(file);
        }

        private void FileContextMenuOpen(object obj)
        {
            ControlUtils.RadContextMenuOpened(obj);
        }

        /// <summary>
        /// Same flow as on the Remote/Stuff page: delete any old destination and download it. A zip
        /// archive is unpacked through a GUID-named temporary folder and its inner file copied out,
        /// then the viewer is optionally started. Errors inside the try are shown and logged
        /// instead of being rethrown.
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
                    // A root destination has no directory; the method returns with no download and
                    // no message.
                    if (dir == null)
                        return;

                    tempDir = Path.Combine(dir, Guid.NewGuid().ToString());
                    Directory.CreateDirectory(tempDir);

                    var srcFileName = Path.Combine(tempDir, file.FileName);

                    if (ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath, destFileName))
                    {
                        ZipFile.ExtractToDirectory(destFileName, tempDir); // распаковываем во временную папку
                        Utility.DeleteFile(destFileName); //удаляем оригинальный архив

                        // Dropping four characters turns the archive names into the unpacked
                        // names, e.g. r.flr.zip into r.flr.
                        destFileName = destFileName.Substring(0, destFileName.Length - 4);
                        srcFileName = srcFileName.Substring(0, srcFileName.Length - 4);
                        // распакованные файлы в дерикторию назначения 
                        try
                        {
                            File.Copy(srcFileName, destFileName, true);
                        }
                        finally
                        {
                            Utility.DeleteRecursiveFolder(tempDir);
                        }
                    }
                    else
                        throw new FileUploadException(Path.GetFileName(destFileName.Substring(0, destFileName.Length - 4)));
                }
                else
                {
                    if (!ProgressView.LoadFile(MainViewModel.Instance.TerminalBase.Connection, file.FilePath, destFileName, false, false))
                        throw new FileUploadException(Path.GetFileName(destFileName));
                }

                if (isOpenFile)
                {
                    string sybenorLocatorPath = Utility.GetPathEkraLocatorViewer();
                    // If the viewer executable is missing, the downloaded file is not opened and
                    // no message is shown.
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
                Utility.DeleteRecursiveFolder(tempDir);
                Message.Error(isOpenFile
                              ? string.Format(Resources.TerminalDocumentsView_ErrorOpeningFile, destFileName)
                              : string.Format(Resources.TerminalDocumentsView_ErrorSavingFile, destFileName));
                Logging.Error(
                    string.Format(isOpenFile
                                  ? Resources.TerminalDocumentsView_ErrorOpeningFile
                                  : Resources.TerminalDocumentsView_ErrorSavingFile, destFileName)
                    + ex);
            }
        }

        /// <summary>
        /// Shows a save dialog named after the inner file of a zip archive, with a filter for its
        /// extension. It adds that extension when the user typed none, and confirms overwriting
        /// only for that amended name. Paths over MaxPathLength are rejected. The download goes
        /// through Receive with the zip extension re-added so that it unpacks.
        /// </summary>
        public void SaveFiles(FileViewModel file)
        {
            var name = file.FileName;
            if (name.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase))
                name = name.Substring(0, name.Length - 4);
            var filter = Path.GetFileName(name);

            var sfd = new SaveFileDialog
            {
                FileName = filter,
                Filter = $"*{Path.GetExtension(name)}|*{Path.GetExtension(name)}"
            };

            using (sfd)
            {
                sfd.FileOk += Arm4.View.Classes.ExtendedPath.OpenSaveDialogFileOk;

                if (DialogService.ShowDialog(sfd) != DialogResult.OK)
                    return;

                var selectedFile = sfd.FileName;
                var fileExtension = Path.GetExtension(name);
                if (string.IsNullOrEmpty(Path.GetExtension(sfd.FileName)))
                {
                    if (!string.IsNullOrEmpty(fileExtension))
                    {
                        selectedFile = Path.ChangeExtension(sfd.FileName, fileExtension);
                    }
                }

                if (selectedFile != sfd.FileName && File.Exists(selectedFile))
                {
                    if (!Message.Question(
                        string.Format(Resources.TerminalDocumentsViewModel_FileAlreadyExistDoYouWantReplace,
                        Path.GetFileName(selectedFile))))
                        return;
                }

                var dstFile = file.FileName.EndsWith(ZipExt, StringComparison.OrdinalIgnoreCase) ? selectedFile + ZipExt : selectedFile;
                if (!string.IsNullOrEmpty(dstFile) && dstFile.Length > MaxPathLength)
                {
                    Message.Error(Resources.FilePathTooLong);
                    return;
                }
                Receive(file, dstFile, false);
            }
        }

        /// <summary>
        /// These attributes let the catch below receive corrupted-state exceptions such as access
        /// violations, which the .NET Framework runtime otherwise keeps from managed catch blocks.
        /// The method unpacks the terminal configuration into a temporary folder. For each device
        /// cfg file without a report, it downloads the cfg and dat files and runs
        /// Common.calculateOmp into a local Results folder. Finally it uploads every report file
        /// found there.
        /// </summary>
        [HandleProcessCorruptedStateExceptions]
        [System.Security.SecurityCritical]
        private void GetRzaReports()
        {
            // Cleared so that entries from an earlier run are not mixed in.
            OscList.Clear();
            T200 term = MainViewModel.T200Static;
            var unpackDirectory = Utility.CreateTempFolder();
            var file = term.ConfigFileName;
            // The archive is unpacked with the console password type. The XML used for calculation
            // sits in the Features.FolderNameOmp subfolder, named after the config file's stem, an
            // underscore and Features.TwflXmlFile, e.g. st.ext gives st_ followed by that name.
            ArhFile.UnPack(file, unpackDirectory, ArhPasswordType.Console);
            xmlFile = Path.Combine(unpackDirectory, Features.FolderNameOmp, $"{Path.GetFileNameWithoutExtension(file)}_{Features.TwflXmlFile}");
            // Local folder that receives the calculation output; Oscills holds the downloaded
            // oscillograms.
            var resPath = Path.Combine(unpackDirectory, "Results");
            Directory.CreateDirectory(resPath);

            var oscill = Path.Combine(unpackDirectory, "Oscills");
            Directory.CreateDirectory(oscill);

            var pathCfgFile = Path.Combine(OscPath, CfgFile);
            var filesList = term.Connection.Client.GetFilesList(pathCfgFile);
            // Only entries with the cfg extension are kept; a null listing leaves cfgFiles null
            // and skips the loop below.
            var cfgFiles = filesList?.Where(x => Path.GetExtension(x) == Features.CfgFileExtension)
                                                                                                                                                          .OrderBy(o => Path.GetExtension(o))
                                                                                                                                                          .ToList();
            // Names already in the device report folder, each with its extension switched to cfg,
            // so an oscillogram whose report exists is skipped. A null listing counts as empty.
            var omkCfgExistFiles = MainViewModel.Instance.TerminalBase.Connection.Client.GetFilesList(FactoryPath)?.Select(x => Path.ChangeExtension(x, Features.CfgFileExtension)).ToList() ?? new List<string>();

            var isCriticalErrCfgOmpFile = false;
            List<string> cfgOmpFileList = new List<string>();
            int error = 0;
            if (cfgFiles != null && cfgFiles.Any())
            {
                foreach (var cfgFile in cfgFiles)
                {
                    Cfg.Modbus.FileInfo cfgFileInfo = term.Connection.Client.GetFileInfo(Path.Combine(pathCfgFile, cfgFile));
                    // Every cfg file goes into OscList before the skip check, so Files can take
                    // dates even for reports that already exist.
                    OscList.Add(new OscListItemViewModel(new OscListViewModelBase(), cfgFileInfo, false));
                    
                    // отделим уже загруженные на контроллер файлы конфигурации от того вызова openReport с сетевого диска
                    if (omkCfgExistFiles.Contains(cfgFile))
                        continue;
                    var fileName = Path.Combine(oscill, Path.GetFileName(cfgFileInfo.Path));
                    // Made by swapping extensions, so the local cfg and dat copies sit side by
                    // side in Oscills.
                    var datFile = fileName.Replace(Features.CfgFileExtension, Features.DatFileExtension);
                    term.Connection.DownloadFile(cfgFileInfo.Path, fileName);
                    // The device dat path comes from the cfg path by replacing the cfg\ folder and
                    // the cfg extension.
                    term.Connection.DownloadFile(cfgFileInfo.Path.Replace(CfgFile, DatFile).Replace(Features.CfgFileExtension, Features.DatFileExtension), datFile);

                    cfgOmpFileList.Add(Path.GetFileName(fileName));
                    OscList.Add(new OscListItemViewModel(new OscListViewModelBase(), cfgFileInfo, false));
                    try
                    {
                        // A non-zero return marks a calculation error. An exception is instead
                        // shown together with the list of files processed so far.
                        error = Common.calculateOmp(xmlFile, fileName, resPath);
                    }
                    catch (Exception ex)
                    {
                        Common.ShowError(Resources.ErrorCfgOmpFileName, string.Join(",", cfgOmpFileList), ex.Message);
                    }
                    if (error != 0)
                    {
                        isCriticalErrCfgOmpFile = true;
                    }

                    if (isCriticalErrCfgOmpFile)
                        Logging.Error(string.Format(
                            Resources
                                .ErrorCfgOmpFileName,
                            string.Join(",", cfgOmpFileList), error));
                }

                if (Directory.Exists(resPath))
                {
                    // Dispatcher.Invoke runs the uploads on the UI thread and waits for them, so
                    // the temporary folder is deleted only after all reports are sent.
                    System.Windows.Application.Current.Dispatcher.Invoke(new Action(() =>
                    {
                        // Each report file found is uploaded to Features.DefaultDisc plus Results
                        // under its own name.
                        var allFlrFiles = Directory.GetFiles(resPath).Where(x => x.EndsWith(Features.FlrFileExtension));

                        if (allFlrFiles.Any())
                            allFlrFiles.Each(
                                    f => ProgressView.LoadFile(
                                        term
                                            .Connection,
                                        f, Path.Combine(Features.DefaultDisc, ReportDir,
                                            Path.GetFileName(f)), true, true));
                    }));
                }

                Utility.DeleteRecursiveFolder(unpackDirectory);
            }
        }
    }
}
