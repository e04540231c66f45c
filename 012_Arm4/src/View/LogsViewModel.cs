/*
 * Loads log files from the connected device and shows them as tabs. OnUpdate runs the subclass's
 * GenerateFileLogs under a progress view, refills Logs and selects the tab of the newest file.
 * Each subclass lists the device log folder, keeps the names that match its pattern, sorts them
 * and passes full paths to the shared overload, which downloads each file to a local data path and
 * wraps it in a FileLogViewModel.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;

namespace Arm4.View
{
    internal abstract class LogsViewModel : PageViewModel
    {
        protected readonly bool IsActiveLastFile = true;
        public ObservableCollection<FileLogViewModel> Logs { get; } = new ObservableCollection<FileLogViewModel>();

        /// <summary>
        /// Plain auto-property with no change notification, so OnUpdate raises TabIndex itself
        /// after setting it.
        /// </summary>
        public int TabIndex { get; set; }

        public bool HasLogs
        {
            get { return Logs.Any(); }
        }

        protected override void OnUpdate()
        {
            // Starts empty, so if the progress lambda never assigns it, the page shows no logs.
            var diagnosticLogs = new List<FileLogViewModel>();
            ProgressView.Execute(Resources.LoadingLogsProgress, () => { diagnosticLogs = GenerateFileLogs(); }, false, false, null);
            // Cleared and refilled in place rather than replaced, so bindings to this Logs
            // instance keep working.
            Logs.Clear();
            foreach (var log in diagnosticLogs) Logs.Add(log);
            // HasLogs is computed from Logs, so it is raised only after the refill.
            OnPropertyChanged("HasLogs");
            if (HasLogs)
            {
                if (IsActiveLastFile)
                {
                    // Picks the entry with the latest FileInfo.Date; OrderByDescending is stable,
                    // so on a tie the earlier entry in Logs wins.
                    var last = Logs.OrderByDescending(f => f.FileInfo.Date).First();
                    TabIndex = Logs.IndexOf(last);
                }
                else
                {
                    TabIndex = 0;
                }

                OnPropertyChanged("TabIndex");
            }
        }

        /// <summary>
        /// Downloads each given device path to a local data path and wraps it. A failed download or
        /// missing file info throws InfoException, so one bad file aborts the whole batch and
        /// nothing is returned.
        /// </summary>
        protected List<FileLogViewModel> GenerateFileLogs(List<string> srcFileNameList)
        {
            var result = new List<FileLogViewModel>();
            foreach (var srcFileName in srcFileNameList)
            {
                var destFileName = MainViewModel.T200Static.GetDataPath(srcFileName);
                if (!MainViewModel.T200Static.Connection.DownloadFile(srcFileName, destFileName, null, null, true))
                    throw new InfoException(Resources.ErrorLoadingLog);
                var fileInfo = MainViewModel.T200Static.Connection.Client.GetFileInfo(srcFileName);
                if (fileInfo == null)
                    throw new InfoException(Resources.ErrorLoadingLog);
                // Only the file name becomes the tab name, e.g. a path ending in SvDiag.1 gives
                // SvDiag.1.
                result.Add(new FileLogViewModel(Path.GetFileName(srcFileName), destFileName, fileInfo));
            }

            return result;
        }

        protected abstract List<FileLogViewModel> GenerateFileLogs();
    }

    internal class DiagnosticSvLogsViewModel : LogsViewModel
    {
        /// <summary>
        /// Matches names containing SvDiag, then any single character, then one digit from 0 to 3,
        /// such as SvDiag.0 through SvDiag.3.
        /// </summary>
        private const string SvDiagFileNameTemplate = @"SvDiag.[0-3]{1}";

        protected override List<FileLogViewModel> GenerateFileLogs()
        {
            var fileNameList = MainViewModel.T200Static.Connection.Client.GetFilesList(MainViewModel.T200Static.LogFolder);
            // A null or empty listing yields no logs instead of an error.
            if (fileNameList != null && fileNameList.Any())
            {
                var srcFileNameList =
                    fileNameList.Where(f => System.Text.RegularExpressions.Regex.IsMatch(f, SvDiagFileNameTemplate))
                        .OrderBy(f => f)
                        .Select(f => Path.Combine(MainViewModel.T200Static.LogFolder, f))
                        .ToList();

                return GenerateFileLogs(srcFileNameList);
            }
            else return new List<FileLogViewModel>();
        }
    }

    internal class DiagnosticGooseLogsViewModel : LogsViewModel
    {
        private const string GooseDiagFileNameTemplate = @"GooseDiag.[0-3]{1}";

        protected override List<FileLogViewModel> GenerateFileLogs()
        {
            var fileNameList = MainViewModel.T200Static.Connection.Client.GetFilesList(MainViewModel.T200Static.LogFolder);
            if (fileNameList != null && fileNameList.Any())
            {
                var srcFileNameList =
                    fileNameList.Where(f => System.Text.RegularExpressions.Regex.IsMatch(f, GooseDiagFileNameTemplate))
                        .OrderBy(f => f)
                        .Select(f => Path.Combine(MainViewModel.T200Static.LogFolder, f))
                        .ToList();

                return GenerateFileLogs(srcFileNameList);
            }
            else return new List<FileLogViewModel>();
        }
    }

    internal class TerminalLogsViewModel : LogsViewModel
    {
        /// <summary>
        /// Same form as the diagnostic patterns, but allows only the digits 0 and 1, as in sh_log.0
        /// and sh_log.1.
        /// </summary>
        private const string ShLogFileNameTemplate = @"sh_log.[0-1]{1}";

        protected override List<FileLogViewModel> GenerateFileLogs()
        {
            var fileNameList = MainViewModel.T200Static.Connection.Client.GetFilesList(MainViewModel.T200Static.LogFolder);
            if (fileNameList != null && fileNameList.Any())
            {
                var srcFileNameList =
                    fileNameList.Where(f => System.Text.RegularExpressions.Regex.IsMatch(f, ShLogFileNameTemplate))
                        .OrderBy(f => f)
                        .Select(f => Path.Combine(MainViewModel.T200Static.LogFolder, f))
                        .ToList();

                return GenerateFileLogs(srcFileNameList);
            }
            else return new List<FileLogViewModel>();
        }
    }
}
