/*
 * Represents one device source in a pattern: the folder that oscillograms are read from and a
 * signal prefix. Each entry holds a PatternService for its pattern, through which it removes
 * itself and checks whether a chosen folder is already used by an entry of the same pattern. The
 * setters raise a change only when the value differs.
 */
using System.ComponentModel.DataAnnotations;
using System.IO;
using Arm4.Model;
using Cfg.Properties;
using Shared;
using Telerik.Windows.Controls;

namespace HealthMonitor.ViewModel
{
    public class DeviceInfoVM : ViewModelBase
    {
        private string _folderPath;
        private string _prefix;

        public PatternService Service;

        public string _labelPrefix
        {
            get { return Cfg.Properties.Resources.HealthMonitorPrefixSignalLable; }
        }

        public DelegateCommand RemoveDevInfoCommand { get; }
        public DelegateCommand DeviceChangePathFolderCommand { get; }

        public string FolderPath
        {
            get { return _folderPath; }
            set
            {
                if (value == _folderPath)
                    return;
                _folderPath = value;
                OnPropertyChanged("FolderPath");
            }
        }

        public string Prefix
        {
            get { return _prefix; }
            set
            {
                if (value == _prefix)
                    return;
                // Runs the Common character check with "." passed as the exclusion characters. On
                // failure it throws a ValidationException and the old prefix stays.
                if (!Common.StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion(value, ".".ToCharArray()))
                    throw new ValidationException(Resources.OnlyDiginalAndRusEngAndPointsAndCommaSymbols);
                _prefix = value;
                OnPropertyChanged("Prefix");
            }
        }

        /// <summary>
        /// A new entry starts with the osc folder under the app data path and an empty prefix.
        /// </summary>
        public DeviceInfoVM(PatternService patternService)
        {
            _folderPath = Path.Combine(Utility.GetAppDataPath(), "osc");
            _prefix = string.Empty;

            Service = patternService;

            RemoveDevInfoCommand = new DelegateCommand(o =>
            {
                Service.RemoveDeviceInfo(this);
            });

            DeviceChangePathFolderCommand = new DelegateCommand(o =>
            {
                ChangeFolderPath();
            });
        }

        /// <summary>
        /// Restores a saved entry. The fields are set directly, so the prefix check is not applied
        /// to stored values.
        /// </summary>
        public DeviceInfoVM(AutoUnionOscilCore.Model.DeviceInfo deviceInfo, PatternService patternService)
        {
            _folderPath = deviceInfo.FolderPath;
            _prefix = deviceInfo.Prefix;
            Service = patternService;

            RemoveDevInfoCommand = new DelegateCommand(o =>
            {
                Service.RemoveDeviceInfo(this);
            });

            DeviceChangePathFolderCommand = new DelegateCommand((o) =>
            {
                ChangeFolderPath();
            });
        }

        /// <summary>
        /// Opens a folder dialog at the current folder and keeps the choice only if no entry of the
        /// same pattern uses that exact path. The comparison includes this entry, so choosing its
        /// own current folder again shows the warning.
        /// </summary>
        protected void ChangeFolderPath()
        {
            var f = new System.Windows.Forms.FolderBrowserDialog();
            if (!string.IsNullOrEmpty(FolderPath))
                f.SelectedPath = FolderPath;
            var r = f.ShowDialog();
            if (r == System.Windows.Forms.DialogResult.OK)
            {
                var isUsedResult = Service.IsFolderUsed(f.SelectedPath);
                if (isUsedResult)
                    Arm4.View.Message.Warning(Properties.Resources.FolderIsUsedInPattern_Message, null);
                else
                    FolderPath = f.SelectedPath;
            }
        }
    }
}
