/*
 * Gathers diagnostic logs into one zip file chosen by the user. GetLogFiles asks for the target
 * path, creates a temporary folder beside it and copies today's local log files and archive
 * folders into it. If no terminal qualifies, it archives at once; otherwise it queues, for each
 * distinct terminal IP, downloads of three server directories into a subfolder named after that
 * IP. The file manager calls back through Handle and HandleError, which record failed downloads in
 * failedFiles. Once every expected file is present or has failed, they start a background thread
 * that zips the temporary folder, deletes it and clears InProcess. failedFiles is locked on every
 * access because it is touched both by GetLogFiles and by these callbacks.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melrevio.ARMLib.FileManager;
using Melrevio.ARMLib.Terminals;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.Common;
using static Melrevio.Common.Types;

using Ionic.Zip;
using Ionic.Zlib;
using NLog;

namespace Melrevio.ARMLib
{
    public class AppLogsMaker : IFileWaitObject
    {
        private readonly Logger _log = LogManager.GetLogger("Melrevio.ARM");
        const string DALBEZAFolderName = "DALBEZA";

        /// <summary>
        /// dirs and archFileNames are parallel arrays: server directory i is saved under archive
        /// name i, and FilesAreLoaded relies on there being three of each.
        /// </summary>
        DIR[] dirs = new[] { DIR.DIR_ARC, DIR.DIR_LOG, DIR.DIR_DALBEZA };
        string[] archFileNames = new[] { "arc.zip", "log.zip", "dalbeza.zip" };
        String resultArchFileName;
        public event EventHandler<SaveProgressEventArgs> ArchProgressHandler = null;

        List<BaseTerminal> terminalList = new List<BaseTerminal>();
        HashSet<string> failedFiles = new HashSet<string>();
        /// <summary>
        /// Set at the start of GetLogFiles and cleared only in ArchAndDeleteTempDir. The early
        /// returns in GetLogFiles leave it as set.
        /// </summary>
        public bool InProcess = false;

        private string tempFolder
        {
            get
            {
                // Example: for C:\out\logs.zip this gives C:\out\~logs, so the temporary folder
                // sits next to the result file.
                return Path.Combine(Path.GetDirectoryName(resultArchFileName), "~"+Path.GetFileNameWithoutExtension(resultArchFileName));
            }
        }

        public void AddTerminal(BaseTerminal terminal)
        {
            if (terminal != null)
                terminalList.Add(terminal);
        }

        public void ClearTerminalList()
        {
            terminalList.Clear();
        }

        /// <summary>
        /// Keeps only terminals whose connection exists and whose server version parses as a
        /// CZGVersion, and collects their distinct remote IPs. For each IP it takes the first
        /// terminal in the list with that address. It then replaces terminalList with this reduced
        /// list and returns its size.
        /// </summary>
        private int CountDistinctTerminals()
        {
            CZGVersion servVer;
            // Выбираем только те терминалы, которые знают, что такое АРМ (и соответственно, 
            //              умеют обработчать запрос сбора диагностической информации)
            var distinctTermsIPaddrs = terminalList.Where(term => (term.tcpConnection != null) && (CZGVersion.TryParse(term.tcpConnection.ServVersion, out servVer))).Select(term => term.tcpConnection.RemoteIPAddress).Distinct().ToList();
            List<BaseTerminal> distTmp = new List<BaseTerminal>();
            foreach (string s in distinctTermsIPaddrs)
            {
                distTmp.Add(terminalList.Where(term => (term.tcpConnection != null) && (term.tcpConnection.RemoteIPAddress == s)).FirstOrDefault());
            }
            // The list is replaced in place, so LoadFilesFromServers and FilesAreLoaded later see
            // only one terminal per IP.
            terminalList = distTmp;
            return terminalList.Count;
        }

        /// <summary>
        /// A terminal whose IP subfolder already exists is skipped. A folder creation failure shows
        /// an error and stops the loop, so terminals after it get no downloads queued.
        /// </summary>
        private void LoadFilesFromServers()
        {
            foreach (BaseTerminal term in terminalList)
            {
                var subDir = Path.Combine(tempFolder, term.tcpConnection.RemoteIPAddress);
                if (!Directory.Exists(subDir))
                {
                    try 
                    {
                        Directory.CreateDirectory(subDir);
                    }
                    catch
                    {
                        Common.Common.ShowError(Properties.Resources.AppLogsMaker_GetLogFiles_FolderAccessError);
                        return;
                    }
                }
                else
                    continue;
                for (int i = 0; i < dirs.Count(); i++)
                {
                    // Queues one download per server directory into the terminal's subfolder. This
                    // object is passed as the IFileWaitObject for the task.
                    term.fileManager.AddTask(1, 0, FileOperationType.RecieveArchDirFromServ, "", Path.Combine(subDir, archFileNames[i]), this, dirs[i], null);
                }
            }
        }
        
        /// <summary>
        /// Copies into the temporary folder the arm*.log and DebugArm*.log files from the common
        /// path that were last written today. It also copies the LogArchive folder and, when the
        /// common complex path exists, its contents into DALBEZA. On any exception it logs and
        /// shows the message, deletes the temporary folder and returns false, which makes
        /// GetLogFiles stop.
        /// </summary>
        private bool CopyLocalFiles()
        {
            try
            {
                var fileOpDir = Common.Common.GetCommonPath();

                var localArmFiles = Directory.EnumerateFiles(fileOpDir, "arm*.log", SearchOption.TopDirectoryOnly);
                var localDebugFiles = Directory.EnumerateFiles(fileOpDir, "DebugArm*.log", SearchOption.TopDirectoryOnly);
                // Only calendar dates are compared, so a file last written late yesterday is left
                // out.
                var todayDate = DateTime.Now.Date;
                foreach (var item in localArmFiles)
                {
                    if (File.GetLastWriteTime(item).Date == todayDate)
                        File.Copy(item, Path.Combine(tempFolder, Path.GetFileName(item)), true);
                }
                foreach (var item in localDebugFiles)
                {
                    if (File.GetLastWriteTime(item).Date == todayDate)
                        File.Copy(item, Path.Combine(tempFolder, Path.GetFileName(item)), true);
                }
                if (!System.IO.Directory.Exists(Path.Combine(tempFolder, @"LogArchive")))
                    System.IO.Directory.CreateDirectory(Path.Combine(tempFolder, @"LogArchive"));

                Common.Common.DirectoryCopy(Path.Combine(fileOpDir, @"LogArchive"),
                    Path.Combine(tempFolder, @"LogArchive"), true, true);

                var comlexPath = Common.Common.GetCommonComplexPath();
                if (System.IO.Directory.Exists(comlexPath))
                {
                    if (!System.IO.Directory.Exists(Path.Combine(tempFolder, DALBEZAFolderName)))
                        System.IO.Directory.CreateDirectory(Path.Combine(tempFolder, DALBEZAFolderName));
                    Common.Common.DirectoryCopy(comlexPath, Path.Combine(tempFolder, DALBEZAFolderName), true, true);
                }
                return true;
            }
            catch (Exception e)
            {
                _log.Info(e.Message);
                Common.Common.ShowError(e.Message);
                Common.Common.DeleteRecursiveFolder(tempFolder, true);
                return false;
            }
        }

        private static string ShowSaveFileDialog()
        {
            var sfd = new SaveFileDialog { CheckFileExists = false, CheckPathExists = false };
            sfd.FileOk += Common.Common.OpenSaveDialogFileOk;
            sfd.Filter = "Zip | *.zip";
            // An empty string means the dialog was cancelled, which GetLogFiles treats as an
            // abort.
            return sfd.ShowDialog() == DialogResult.OK ? sfd.FileName : String.Empty;
        }

        private void ArchAndDeleteTempDir()
        {
            // The whole temporary folder is the single entry to archive. After archiving, the
            // folder is deleted recursively.
            var dirsToArch = new List<string> {Path.Combine(tempFolder)};
            Common.Common.ArchiveDirectoryWithTempCopy(dirsToArch, resultArchFileName, true, true, this.ArchProgressHandler);
            if (Directory.Exists(tempFolder))
                Directory.Delete(tempFolder, true);
            InProcess = false;
        }

        /// <summary>
        /// The order matters. tempFolder is derived from resultArchFileName, so the dialog must run
        /// before the folder is created. Local files are copied before any downloads are queued, so
        /// an archive started immediately still contains them.
        /// </summary>
        public void GetLogFiles()
        {
            this.InProcess = true;
            lock (failedFiles)
                failedFiles.Clear();
            resultArchFileName = ShowSaveFileDialog();
            if (string.IsNullOrEmpty(resultArchFileName))
                return;
            try
            {
                if (!Directory.Exists(tempFolder))
                    Directory.CreateDirectory(tempFolder);
            }
            catch (Exception)
            {
                Common.Common.ShowError(Properties.Resources.AppLogsMaker_GetLogFiles_FolderAccessError);
                return;
            }
            if (!CopyLocalFiles())
                return;
            // Besides counting, this call prunes terminalList, which LoadFilesFromServers and
            // FilesAreLoaded then iterate.
            if (CountDistinctTerminals() == 0)
                StartArchDir(); 
            else
                LoadFilesFromServers();
        }

        /// <summary>
        /// Returns true when every terminal's IP subfolder exists and each of its three archive
        /// files exists, is recorded as failed, or equals destFileName. destFileName is the
        /// download that has just reported an error.
        /// </summary>
        bool FilesAreLoaded(string destFileName = "")
        {
            foreach (var term in terminalList.Select(term => term.tcpConnection.RemoteIPAddress))
            {
                if (!Directory.Exists(Path.Combine(tempFolder, term)))
                    return false;
                // Three matches the number of archive names; a file whose download failed is
                // treated as present so one failed download does not stall archiving.
                for (int i = 0; i < 3; i++)
                {
                    var filePath = Path.Combine(tempFolder, term, archFileNames[i]);
                    bool failed;
                    lock (failedFiles)
                        failed = failedFiles.Contains(filePath);
                    if (failed || (!string.IsNullOrEmpty(destFileName) && destFileName == filePath))
                        continue;
                    if (!File.Exists(filePath))
                        return false;
                }
            }
            return true;
        }

        /// <summary>
        /// Records the failed destination, then archives if nothing else is still outstanding.
        /// </summary>
        void IFileWaitObject.HandleError(object filetask_)
        {
            FileTask task = filetask_ as FileTask;
            if (task == null)
                return;
            lock (failedFiles)
                failedFiles.Add(task.DestFileName);
            if (FilesAreLoaded())
                StartArchDir();
        }

        private void StartArchDir()
        {
            Thread th = new Thread(ArchAndDeleteTempDir);
            // The worker thread gets the culture of the configured language, so culture-dependent
            // text on that thread follows the application setting.
            th.CurrentCulture = th.CurrentUICulture = CultureInfo.GetCultureInfo(Common.ResourceHelper.GetParameter(CommonParamType.Language).ToString());
            th.Start();

        }

        void IFileWaitObject.Handle(object filetask)
        {
            FileTask task = filetask as FileTask;
            if (task == null)
                return;
            // Example: with two terminals, six files are expected. Whichever callback arrives
            // last, Done or Error, finds all the others present or failed and starts archiving.
            if (task.State == FileState.Error)
                lock (failedFiles)
                    failedFiles.Add(task.DestFileName);
            if ((task.State == FileState.Done && FilesAreLoaded()) || (task.State == FileState.Error && FilesAreLoaded(task.DestFileName)))
            {
                StartArchDir();
            }
        }
    }
}
