/*
 * Wraps a model Pattern for editing. The constructor copies the pattern's settings, builds a
 * DeviceInfoVM for each stored device with one shared PatternService, and numbers one label per
 * device. It also fills the fixed encoding and save-format choice lists that the selected values
 * are taken from. AddDeviceInfo and PatternService keep the LabelCatalog count equal to the device
 * count.
 */
using System.Collections.ObjectModel;
using System.IO;
using System.Linq;
using System.Text;
using Arm4.Model;
using AutoUnionOscilCore;
using AutoUnionOscilCore.Model;
using Comtrade;
using Shared;
using Telerik.Windows.Controls;

namespace HealthMonitor.ViewModel
{
    public class PatternVM : ViewModelBase
    {
        public ObservableCollection<DeviceInfoVM> DeviceInfosVM { get; }
        public ObservableCollection<SupportedEncodings> OutputEncodingCollection { get; } = new ObservableCollection<SupportedEncodings>();
        public ObservableCollection<string> SaveFormatUnionOscillCollection { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> LabelCatalog { get; } = new ObservableCollection<string>();
        
        /// <summary>
        /// Shared with the DeviceInfoVMs built in the constructor. Entries added later by
        /// AddDeviceInfo get their own instance for the same pattern.
        /// </summary>
        public PatternService Service { get; }

        private int _deviceInfoCountToAdd;
        private string _name;
        private int _signalDifferenceTime;
        private int _waitingPeriod;
        private string _resultOscillogramFolder;
        private SupportedEncodings _outputEncodingSelected;
        private string _saveFormatUnionOscillSelected;
        private bool _useMinFrequency;
        private bool _sortingWaveTriggering;

        /// <summary>
        /// Setters with an equality guard raise no notification when the value is unchanged;
        /// UseMinFrequency and SortingWaveTriggering below notify on every set.
        /// </summary>
        public string Name
        {
            get { return _name; }
            set
            {
                if (value == _name)
                    return;
                _name = value;
                OnPropertyChanged("Name");
            }
        }

        public int DeviceInfoCountToAdd
        {
            get { return _deviceInfoCountToAdd; }
            set
            {
                if (value == _deviceInfoCountToAdd)
                    return;
                _deviceInfoCountToAdd = value;
                OnPropertyChanged("DeviceInfoCountToAdd");
            }
        }

        public int SignalDifferenceTime
        {
            get { return _signalDifferenceTime; }
            set
            {
                if (value == _signalDifferenceTime)
                    return;
                _signalDifferenceTime = value;
                OnPropertyChanged("SignalDifferenceTime");
            }
        }

        public int WaitingPeriod
        {
            get { return _waitingPeriod; }
            set
            {
                if (value == _waitingPeriod)
                    return;
                _waitingPeriod = value;
                OnPropertyChanged("WaitingPeriod");
            }
        }

        public string ResultOscillogramFolder
        {
            get { return _resultOscillogramFolder; }
            set
            {
                if (value == _resultOscillogramFolder)
                    return;
                _resultOscillogramFolder = value;
                OnPropertyChanged("ResultOscillogramFolder");
            }
        }

        public SupportedEncodings OutputEncodingSelected
        {
            get { return _outputEncodingSelected; }
            set
            {
                if (value == _outputEncodingSelected)
                    return;
                _outputEncodingSelected = value;
                OnPropertyChanged("OutputEncodingSelected");
            }
        }

        public string SaveFormatUnionOscillSelected
        {
            get { return _saveFormatUnionOscillSelected; }
            set
            {
                if (value == _saveFormatUnionOscillSelected)
                    return;
                _saveFormatUnionOscillSelected = value;
                OnPropertyChanged("SaveFormatUnionOscillSelected");
            }
        }

        public bool UseMinFrequency
        {
            get { return _useMinFrequency; }
            set
            {
                _useMinFrequency = value;
                OnPropertyChanged("UseMinFrequency");
            }
        }

        public bool SortingWaveTriggering
        {
            get { return _sortingWaveTriggering; }
            set
            {
                _sortingWaveTriggering = value;
                OnPropertyChanged("SortingWaveTriggering");
            }
        }

        /// <summary>
        /// A null pattern returns at once, leaving Service and DeviceInfosVM null and the choice
        /// lists empty.
        /// </summary>
        public PatternVM(Pattern pattern)
        {
            if (pattern == null)
                return;

            Service = new PatternService(this);

            // Goes through the setter and raises a change; the field is overwritten further down
            // from the resolved encoding.
            OutputEncodingSelected = pattern.OutputEncoding;
            _name = pattern.Name;
            _signalDifferenceTime = pattern.SignalDifferenceTime;
            _deviceInfoCountToAdd = pattern.DeviceInfoCountToAdd;
            _waitingPeriod = pattern.WaitingPeriod;
            _useMinFrequency = pattern.UseMinFrequency;
            _sortingWaveTriggering = pattern.SortingWaveTriggering;

            if (pattern.Devices != null)
                DeviceInfosVM = new ObservableCollection<DeviceInfoVM>(pattern.Devices.Select(x => new DeviceInfoVM(x, Service)));

            // Must run before the save-format lookup below, which indexes entries 0 and 1 of a
            // list that this call fills.
            CreateData();
            var defaultOutDirectory = Path.Combine(Utility.GetAppDataPath(), "AutoUnion");
            // Creates the default output folder on every construction, even when the pattern names
            // its own folder; CreateDirectory does nothing if the folder already exists.
            Directory.CreateDirectory(defaultOutDirectory);
            _resultOscillogramFolder = pattern.ResultOscillogramFolder ?? defaultOutDirectory;
            // Resolves the stored encoding through Helper.GetEncoding, falls back to ASCII when
            // that returns null, and keeps the code page as a SupportedEncodings value.
            _outputEncodingSelected = (SupportedEncodings)(Helper.GetEncoding(pattern.OutputEncoding) ?? Encoding.ASCII).CodePage;
            // CfgDat selects the cfg + dat entry, and any other format selects the cff entry.
            _saveFormatUnionOscillSelected = pattern.SaveFormatUnionOscill == ComtradeFile.CfgDat ? SaveFormatUnionOscillCollection[0] : SaveFormatUnionOscillCollection[1];
            // Numbers labels 1..n for n device entries; two devices, for example, give labels
            // formatted with 1 and 2.
            for (var i = 1; i <= DeviceInfosVM.Count; i++)
                LabelCatalog.Add(string.Format(Cfg.Properties.Resources.HealthMonitorCatalogOscillDevLablel, i));
        }

        /// <summary>
        /// Service and DeviceInfosVM stay null here, and the choice lists stay empty.
        /// </summary>
        protected PatternVM() { }

        /// <summary>
        /// The encoding entries are code-page numbers cast to SupportedEncodings, so they compare
        /// equal to the value the constructor builds from CodePage. The format entries match those
        /// in AutoUnionSettingsViewModel.
        /// </summary>
        private void CreateData()
        {
            OutputEncodingCollection.Add((SupportedEncodings)Encoding.UTF8.CodePage);
            OutputEncodingCollection.Add((SupportedEncodings)Encoding.GetEncoding(1251).CodePage);
            OutputEncodingCollection.Add((SupportedEncodings)Encoding.GetEncoding(866).CodePage);
            SaveFormatUnionOscillCollection.Add(FileConstants.CfgFileExtension + " + " + FileConstants.DatFileExtension);
            SaveFormatUnionOscillCollection.Add(FileConstants.CffFileExtension);
        }
    }
}
