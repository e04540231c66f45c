/*
 * Tracks, for one HealthDataTerminal, which oscillogram files the terminal reports and which
 * downloaded copies exist on disk, and exposes counts for the statistic control.
 * SetTerminalFileInfoList supplies the terminal side, and DownloadedOscillExists holds the local
 * side. Update recomputes how many terminal files already have a local copy.
 * CheckExistDownloadedFile syncs the local list with the owner's downloaded records whose files
 * all exist. Child windows register in OpenWindows so that Clear can close them.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Windows;
using Arm4.View;
using Cfg.Modbus;
using Cfg.Properties;

namespace HealthMonitor.View
{
    class OscStatisticViewModel: ViewModelBase<HealthDataTerminal>
    {
        public ObservableCollection<DownloadedOscillPath> DownloadedOscillExists { get; }

        public int TerminalAllCount => _terminalFileInfoList.Count;
        public int DownloadAllCount => DownloadedOscillExists.Count;
        public bool HasDownloadAll => DownloadAllCount != 0;

        private List<Cfg.Modbus.FileInfo> _terminalFileInfoList = new List<Cfg.Modbus.FileInfo>();
        private readonly FileInfoComparer _fileInfoComparer;

        public OscStatisticViewModel(HealthDataTerminal healthDataTerminal) : base(healthDataTerminal)
        {
            DownloadedOscillExists = new ObservableCollection<DownloadedOscillPath>();
            _fileInfoComparer = new FileInfoComparer();
            UpdateHasLog();
        }

        public void SetTerminalFileInfoList(List<Cfg.Modbus.FileInfo> terminalList)
        {
            _terminalFileInfoList.Clear();
            // The given list is held by reference, and TerminalAllCount reads it directly.
            _terminalFileInfoList = terminalList;
            OnPropertyChanged(nameof(TerminalAllCount));
        }

        private int _downloadTerminalCount;

        public int DownloadTerminalCount
        {
            get { return _downloadTerminalCount; }
            set
            {
                _downloadTerminalCount = value;
                // Change is raised for Downloaded, the text built from this count.
                OnPropertyChanged(nameof(Downloaded));
            }
        }

        /// <summary>
        /// For example, 3 downloaded of 10 reported gives "3/10".
        /// </summary>
        public string Downloaded => $"{DownloadTerminalCount}/{TerminalAllCount}";

        public bool HasLog => Owner.LineSettings.OscillSettings.OscLoggingEnable;
        public bool IsError => Owner.OscLogging.HasError;

        public List<Window> OpenWindows = new List<Window>();

        public void Update()
        {
            // These counts are computed from the collection, so their change has to be raised here
            // by hand.
            OnPropertyChanged(nameof(DownloadAllCount));
            OnPropertyChanged(nameof(HasDownloadAll));

            var exists = DownloadedOscillExists.Select(item => item.FileInfo);
            // Intersect returns distinct items by FileInfoComparer, so duplicates count once:
            // local {A, B} and terminal {A, C, D} give 1.
            DownloadTerminalCount = Enumerable.Intersect(exists, _terminalFileInfoList, _fileInfoComparer).Count();
        }

        public void CheckExistDownloadedFile()
        {
            var oscillogramExists = Owner.LineSettings.DownloadedOscillograms.Items
                .Where(item => item.ExistsAllFiles()).ToList();
            // Except uses DownloadedOscillPath's own equality. ToList is needed because the loop
            // below removes from the collection that Except reads.
            var oscillogramNotExists = DownloadedOscillExists.Except(oscillogramExists).ToList();
            foreach (var file in oscillogramNotExists)
            {
                Owner.OscLogging.Add(string.Format(Resources.OscillogramNotFoundOnDiskAndRemoveFromList, file.CfgFileNamePath));
                DownloadedOscillExists.Remove(file);
            }
            oscillogramNotExists.Clear();

            // Records that exist on disk but are not yet listed are appended, so the list ends up
            // holding exactly the existing records.
            var listExceptedDownloaded = oscillogramExists.Except(DownloadedOscillExists);
            foreach (var file in listExceptedDownloaded) DownloadedOscillExists.Add(file);
        }

        public void AddDownloadedOscillPath(DownloadedOscillPath downloadedOscillPath)
        {
            DownloadedOscillExists.Add(downloadedOscillPath);
        }

        public void RemoveDownloadedOscillPath(DownloadedOscillPath downloadedOscillPath)
        {
            DownloadedOscillExists.Remove(downloadedOscillPath);
        }

        public void UpdateHasLog()
        {
            OnPropertyChanged(nameof(HasLog));
        }

        public void UpdateIsError()
        {
            OnPropertyChanged(nameof(IsError));
        }

        public void Clear()
        {
            _terminalFileInfoList.Clear();
            DownloadedOscillExists.Clear();
            
            // Windows are closed on the UI dispatcher. The loop walks a copy because each window's
            // Closed handler removes it from OpenWindows.
            Application.Current.Dispatcher.BeginInvoke(new System.Action(() =>
            {
                foreach (var window in OpenWindows.ToList())
                {
                    window.Close();
                }
            }));
        }
    }
}
