/*
 * Edits the auto-union pattern settings shown to the user. The constructor wraps each stored
 * Pattern in a PatternVM, and UpdatePatterns turns the edited PatternVM list back into Pattern
 * objects. Commands add uniquely named patterns, remove one, add device entries to the Selected
 * pattern and choose its output folder. Selected is shared state: the device and folder commands
 * act on it, and adding or removing patterns can move it to the last pattern. The view model also
 * fills the output encoding and save-format choice lists with fixed entries.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Security;
using System.Security.Permissions;
using System.Text;
using System.Windows;
using System.Windows.Forms;
using System.Xml.Linq;
using Arm4.Model;
using Arm4.View;
using AutoUnionOscilCore;
using AutoUnionOscilCore.Model;
using Cfg.Properties;
using Comtrade;
using Microsoft.Win32;
using Shared;
using Telerik.Windows.Controls;

namespace HealthMonitor.ViewModel
{
    public class AutoUnionSettingsViewModel : ViewModelBase
    {
        /// <summary>
        /// Defaults for each pattern built in AddPattern; a new pattern adds one device entry per
        /// AddDeviceInfo call until the user changes the count.
        /// </summary>
        private const int DefaultDeviceInfoCountToAdd = 1;
        private const int DefaultSignalDifferenceTime = 500; //мс        
        private const int DefaultWaitingPeriod = 600; //мс

        /// <summary>
        /// Inclusive bounds enforced by the PatternCountToAdd setter.
        /// </summary>
        private const int PatternsToAddMinCount = 1;
        private const int PatternsToAddMaxCount = 999;

        private int _patternCountToAdd;
        private PatternVM _selected;
        private string _outputEncodingSelected;
        private string _saveFormatUnionOscillSelected;

        /// <summary>
        /// Gives Hidden rather than Collapsed when nothing is selected, so the bound element keeps
        /// its layout space. The Selected setter raises a change for this name too, so the value
        /// refreshes with every selection.
        /// </summary>
        public Visibility IsSelected
        {
            get { return Selected != null ? Visibility.Visible : Visibility.Hidden; }
        }

        public string Title
        {
            get { return Properties.Resources.AutoUniteOscills_Settings_Name; }
        }

        public string IconPath
        {
            get { return @"/HealthMonitor;component/Images/setting_tools.png"; }
        }

        public ObservableCollection<PatternVM> PatternsVM { get; }

        public DelegateCommand AddPatternCommand { get; }
        public DelegateCommand RemovePatternCommand { get; }
        public DelegateCommand AddDevicesInfoCommand { get; }
        public DelegateCommand ChangeOutFolderOscillCommand { get; }

        /// <summary>
        /// New pattern names are this prefix followed by a number; see AddPattern.
        /// </summary>
        private string DefaultPatternPrefix = Cfg.Properties.Resources.HealthMonitorPattern + "_";
        public ObservableCollection<string> SaveFormatUnionOscillCollection { get; } = new ObservableCollection<string>();
        public ObservableCollection<string> OutputEncodingsCollection { get; } = new ObservableCollection<string>();

        public PatternVM Selected
        {
            get { return _selected; }
            set
            {
                _selected = value;
                OnPropertyChanged("Selected");
                OnPropertyChanged("IsSelected");
            }
        }

        /// <summary>
        /// A value outside 1..999 throws before the field changes, so the stored count stays in
        /// range.
        /// </summary>
        public int PatternCountToAdd
        {
            get { return _patternCountToAdd; }
            set
            {
                if (value < PatternsToAddMinCount)
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("Количество добавляемых шаблонов не может быть меньше {0}.", PatternsToAddMinCount));
                }
                if (value > PatternsToAddMaxCount)
                {
                    throw new ArgumentOutOfRangeException("value", string.Format("Количество добавляемых шаблонов не может быть больше {0}.", PatternsToAddMaxCount));
                }
                _patternCountToAdd = value;
                OnPropertyChanged("PatternCountToAdd");
            }
        }

        public string OutputEncodingSelected
        {
            get { return _outputEncodingSelected; }
            set
            {
                _outputEncodingSelected = value;
                OnPropertyChanged("OutputEncodingSelected");
            }
        }

        public string SaveFormatUnionOscillSelected
        {
            get { return _saveFormatUnionOscillSelected; }
            set
            {
                _saveFormatUnionOscillSelected = value;
                OnPropertyChanged("SaveFormatUnionOscillSelected");
            }
        }

        /// <summary>
        /// Builds the view model from saved settings; patternSettings.Patterns must be non-null,
        /// since Select is called on it directly.
        /// </summary>
        public AutoUnionSettingsViewModel(PatternSettings patternSettings)
        {
            // Each Pattern becomes a PatternVM with its own device entries and labels.
            PatternsVM = new ObservableCollection<PatternVM>(new ObservableCollection<PatternVM>(patternSettings.Patterns.Select(x => new PatternVM(x))));
            // Goes through the range-checked setter, so a stored count below 1 or above 999 makes
            // the constructor throw.
            PatternCountToAdd = patternSettings.PatternCountToAdd;
            AddPatternCommand = new DelegateCommand(AddPattern);
            RemovePatternCommand = new DelegateCommand(RemovePattern);
            AddDevicesInfoCommand = new DelegateCommand(AddDeviceInfo);
            ChangeOutFolderOscillCommand = new DelegateCommand(ChangeOutFolderOscill);
            // Starts with the last pattern selected, or with null when there are none.
            Selected = PatternsVM.LastOrDefault();
            // These entries are encoding display names, not code pages; the first entry becomes
            // the default below.
            OutputEncodingsCollection.Add(Encoding.ASCII.EncodingName);
            OutputEncodingsCollection.Add(Encoding.UTF8.EncodingName);
            SaveFormatUnionOscillCollection.Add(FileConstants.CfgFileExtension + " + " + FileConstants.DatFileExtension);
            SaveFormatUnionOscillCollection.Add(FileConstants.CffFileExtension);
            // The backing fields are set directly, so construction raises no change notification
            // for these two values.
            _saveFormatUnionOscillSelected = SaveFormatUnionOscillCollection.First();
            _outputEncodingSelected = OutputEncodingsCollection.First();
        }

        /// <summary>
        /// Copies only Prefix and FolderPath of each device entry into new model objects. Returns
        /// null for a missing pattern or device list.
        /// </summary>
        private ObservableCollection<DeviceInfo> GetDeviceInfos(PatternVM pattern)
        {
            return pattern == null || pattern.DeviceInfosVM == null
                       ? null
                       : new ObservableCollection<DeviceInfo>(
                           pattern.DeviceInfosVM.Select(
                               x =>
                               new DeviceInfo
                                   {Prefix = x.Prefix, FolderPath = x.FolderPath}).ToList());
        }

        /// <summary>
        /// Rebuilds model Patterns from PatternsVM, one per entry in the same order. The save
        /// format becomes Cff when the selected text contains "cff" in any letter case, and CfgDat
        /// for any other text.
        /// </summary>
        private ObservableCollection<Pattern> GetPatterns()
        {
            return PatternsVM == null
                       ? null
                       : new ObservableCollection<Pattern>(
                           PatternsVM.Select(
                               x =>
                               new Pattern
                                   {
                                       Devices = GetDeviceInfos(x),
                                       UseMinFrequency = x.UseMinFrequency,
                                       SortingWaveTriggering = x.SortingWaveTriggering,
                                       Name = x.Name,
                                       SignalDifferenceTime = x.SignalDifferenceTime,
                                       DeviceInfoCountToAdd = x.DeviceInfoCountToAdd,
                                       WaitingPeriod = x.WaitingPeriod,
                                       ResultOscillogramFolder = x.ResultOscillogramFolder,
                                       OutputEncoding = x.OutputEncodingSelected,
                                       SaveFormatUnionOscill =
                                           x.SaveFormatUnionOscillSelected.ToLower(CultureInfo.InvariantCulture).Contains("cff")
                                               ? ComtradeFile.Cff
                                               : ComtradeFile.CfgDat
                                   }).ToList());
        }

        /// <summary>
        /// The result holds only the rebuilt Patterns. Other PatternSettings members keep their
        /// defaults, so PatternCountToAdd is not carried over.
        /// </summary>
        public PatternSettings UpdatePatterns()
        {
            return new PatternSettings() { Patterns = GetPatterns() };
        }

        /// <summary>
        /// Adds PatternCountToAdd patterns, each named with the lowest free number after the
        /// prefix. For example, if numbers 1 and 3 are used and the count is 2, the first new
        /// pattern skips 1 and takes 2; the second skips 1, 2 and 3 and takes 4.
        /// </summary>
        public void AddPattern(object obj)
        {
            for (var i = 0; i < PatternCountToAdd; i++)
            {
                // The search restarts from 1 for every new pattern, so gaps left by removed
                // patterns are filled first.
                var n = 1;
                var name = DefaultPatternPrefix + n;
                while (PatternsVM.Any(p => p.Name == name))
                {
                    n++;
                    name = DefaultPatternPrefix + n;
                }
                var newPattern =
                    new Pattern
                        {   
                            Name = name,
                            DeviceInfoCountToAdd = DefaultDeviceInfoCountToAdd,
                            SignalDifferenceTime = DefaultSignalDifferenceTime,
                            WaitingPeriod = DefaultWaitingPeriod
                        };
                // Folder, encoding and format are left unset here, so the PatternVM constructor
                // supplies their defaults.
                PatternsVM.Add(new PatternVM(newPattern));
            }
            // The selection moves only when nothing was selected, so an existing selection is
            // kept.
            if (Selected == null)
                Selected = PatternsVM.LastOrDefault();
        }

        /// <summary>
        /// Expects the PatternVM to remove as the command parameter. Any other object removes
        /// nothing, but the selection still moves to the last remaining pattern, or to null.
        /// </summary>
        public void RemovePattern(object obj)
        {
            var pattern = obj as PatternVM;
            if (pattern != null)
                PatternsVM.Remove(pattern);
            Selected = PatternsVM.LastOrDefault();
        }

        /// <summary>
        /// Adds DeviceInfoCountToAdd entries to Selected, which must be non-null, numbering the new
        /// labels after the existing ones. For example, with 3 labels and a count of 2, j starts at
        /// 3 and the new labels get numbers 4 and 5.
        /// </summary>
        public void AddDeviceInfo(object obj)
        {
            int cur = Selected.LabelCatalog.Count;
            int j = cur;
            while (j < Selected.DeviceInfoCountToAdd + cur)
            {
                // Each entry gets a PatternService for the Selected pattern, so it can remove
                // itself and check folders against the other entries of that pattern.
                Selected.DeviceInfosVM.Add(new DeviceInfoVM(new PatternService(Selected)));
                Selected.LabelCatalog.Add(string.Format(Cfg.Properties.Resources.HealthMonitorCatalogOscillDevLablel, ++j));
            }
        }

        /// <summary>
        /// Lets the user pick the result folder for Selected, opening the dialog at the current
        /// folder when one is set. The chosen folder is stored only if it passes both write checks
        /// below.
        /// </summary>
        public void ChangeOutFolderOscill(object obj)
        {
            var f = new FolderBrowserDialog();
            if (Selected != null)
            {
                if (!string.IsNullOrEmpty(Selected.ResultOscillogramFolder))
                {
                    f.SelectedPath = Selected.ResultOscillogramFolder;
                }
            }
            var r = f.ShowDialog();
            if (r == DialogResult.OK)
            {
                // проверяем, можно ли в папку, выбранную пользователем, записывать файлы
                var ps = new PermissionSet(PermissionState.None);

                // FileIOPermission - проверка заданного пользователем пути на возможность записи
                var writePerm = new FileIOPermission(FileIOPermissionAccess.Write, f.SelectedPath);
                // Добавляем разрешения к коллекции
                ps.AddPermission(writePerm);
                // ЕСЛИ разрешения на запись нет
                if (ps.IsSubsetOf(AppDomain.CurrentDomain.PermissionSet) == false)
                {
                    // Returns without any warning when the app domain's permission set does not
                    // cover write access to the chosen path.
                    return;
                }

                // проверка прав записи
                string temp = Path.Combine(f.SelectedPath, "temp");
                // Creating and closing an empty file named temp in the folder is the actual write
                // test. Any exception shows the access warning and leaves the stored folder
                // unchanged.
                try
                {
                    using (var fs = new FileStream(temp, FileMode.Create))
                    using (new StreamWriter(fs))
                    {
                    }
                    // Selected may be null here; in that case the write test still runs, but
                    // nothing is stored.
                    if (Selected != null)
                    {
                        Selected.ResultOscillogramFolder = f.SelectedPath;
                    }
                }
                catch (Exception)
                {
                    Arm4.View.Message.Warning(Properties.Resources.FolderAccessError, null);
                }
                finally
                {
                    
                    // Runs after both success and failure, so the probe file is removed either
                    // way.
                    if (File.Exists(temp))
                    {
                        File.Delete(temp);
                    }
                }
            }
        }

        //папка и имя файла для сохранения общих настроек
        public static string GetFileNameUnionSettings()
        {
            // The method is static, so the settings file path can be built without an instance.
            return Path.Combine(Utility.GetAppDataPath(), "settingsUnionOscill.xml");
        }
    }
}
