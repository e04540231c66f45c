/*
 * Wraps one loaded COMTRADE recording for the manual union list. At construction it copies the
 * trigger point, device and station names and hashes the configuration file with MD5. It can drop
 * the parsed data and later reload it, and it reports whether the configuration file and its data
 * file still exist. Prefix is checked on each set and updates the owner's validation flag.
 */
using System;
using System.IO;
using System.Text;
using AutoUnionOscilCore.Properties;
using AutoUnionOscilCore.ViewModel;
using Comtrade;
using Shared;

namespace UnionOscilCore.Model
{
    public class OscillogramInfo: ObservableObject,IDisposable
    {
        private string _oscillogramPath;
        private string _prefix;
        private string _deviceName;
        private string _stationName;
        private Timestamp _triggerPoint;
        /// <summary>
        /// Optional back reference, set by the constructor and cleared by Dispose.
        /// </summary>
        private ManualUnionOscill Owner;

        /// <summary>
        /// Computed once at construction and not refreshed if the file later changes.
        /// </summary>
        public string FileOscillMd5;
        public readonly string PathFileOscill;
        /// <summary>
        /// True only when the configuration file and its companion file with the data extension
        /// both exist; it raises no notice of its own, so UpdateView signals it.
        /// </summary>
        public bool ExistFile => File.Exists(PathFileOscill) && File.Exists(Path.ChangeExtension(PathFileOscill, FileConstants.DatFileExtension));

        public string FileNotFund
        {
            get
            {
                // Names the first missing file, checking the configuration file before the data
                // file; when both exist, the resource format gets an empty string.
                return string.Format(Resources.FileNotFound, !File.Exists(PathFileOscill) ? Path.GetFileName(PathFileOscill) :
                    !File.Exists(Path.ChangeExtension(PathFileOscill,FileConstants.DatFileExtension)) ? Path.GetFileName(Path.ChangeExtension(PathFileOscill, FileConstants.DatFileExtension)) : string.Empty);
            }   
        }

        public string OscillogramPath
        {
            get { return _oscillogramPath; }
            set
            {
                if (_oscillogramPath != null && _oscillogramPath.Equals(value, StringComparison.OrdinalIgnoreCase)) return;
                _oscillogramPath = value;
                NotifyPropertyChanged("OscillogramPath");
                // Also notifies the name property, which is derived from the path.
                NotifyPropertyChanged("OsсillogramName");
            }
        }
        public string OsсillogramName => Path.GetFileName(_oscillogramPath);
        /// <summary>
        /// TriggerPoint, DeviceName and StationName raise no change notice.
        /// </summary>
        public Timestamp TriggerPoint
        {
            get { return _triggerPoint; }
            set { _triggerPoint = value; }
        }
        public string DeviceName
        {
            get { return _deviceName; }
            set { _deviceName = value; }
        }
        public string StationName
        {
            get { return _stationName; }
            set { _stationName = value; }
        }

        public string Prefix
        {
            get { return _prefix; }
            set
            {
                // Owner is notified only when this instance has one.
                if (Owner != null) Owner.IsValidOscills = false;

                // The owner flag is reset before this check, so even re-setting the same prefix
                // marks the list valid again.
                if (_prefix == value) return;

                // Rejects a value with a space or one that fails the character check with '.' as
                // its exclusion; a null value throws NullReferenceException at Contains.
                if (value.Contains(" ") || !value.StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion(".".ToCharArray()))
                {
                    // On rejection the owner is flagged invalid and the old prefix stays.
                    if (Owner != null) Owner.IsValidOscills = true;
                    throw new Exception(Resources.OnlyDiginalAndRusEngAndPointsAndCommaSymbols);
                }
                _prefix = value;
                NotifyPropertyChanged("Prefix");
            }
        }

        public Comtrade.Comtrade ComtradeFile { get; set; }

        /// <summary>
        /// comtrade must not be null, since its CfgLayout fields are read directly.
        /// </summary>
        public OscillogramInfo(Comtrade.Comtrade comtrade, string oscillogramPath, ManualUnionOscill owner = null, bool isLoadDataMemory = true)
        {
            Owner = owner;
            _oscillogramPath = oscillogramPath;
            _triggerPoint = comtrade.CfgLayout.TriggerPoint;
            _deviceName = comtrade.CfgLayout.GeneralInfo.RecDevId;
            _stationName = comtrade.CfgLayout.GeneralInfo.StationName;
            ComtradeFile = comtrade;
            _prefix = string.Empty;

            PathFileOscill = oscillogramPath;
            FileOscillMd5 = Common.CalculateMd5(PathFileOscill);

            // With isLoadDataMemory false, the parsed recording is disposed after its header
            // fields are copied, but ComtradeFile still refers to it until LoadComtrade replaces
            // it.
            if (!isLoadDataMemory)
                ComtradeFile?.Dispose();
        }

        public void UpdateView()
        {
            NotifyPropertyChanged("ExistFile");
            NotifyPropertyChanged("FileNotFund");
        }

        public void LoadComtrade()
        {
            // The reload detects the file's encoding first and does not use a fixed code page.
            Encoding encoding = Common.GetFileEncoding(PathFileOscill);
            ComtradeFile = new Comtrade.Comtrade(PathFileOscill, encoding, true);
        }

        #region REALIZE IDisposable
        public void Dispose()
        {
            // Repeated calls are harmless: the null-conditional call and the null assignments turn
            // later calls into no-ops.
            ComtradeFile?.Dispose();
            ComtradeFile = null;
            Owner = null;
        }
        #endregion
    }
}
