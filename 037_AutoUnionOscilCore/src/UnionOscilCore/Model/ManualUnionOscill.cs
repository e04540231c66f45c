/*
 * Bindable state for a manual union: the loaded oscillograms and the current selection, the output
 * folder, encoding, save format, frequency option and allowed signal time difference. Setters
 * raise PropertyChanged through the ObservableObject base, most of them only when the value
 * changes. OscillogramInfo items that hold this object as owner set its validation flag while
 * their prefixes are edited.
 */
using System;
using System.Collections.ObjectModel;
using System.Text;
using AutoUnionOscilCore.Model;
using AutoUnionOscilCore.ViewModel;
using Comtrade;
using Shared;

namespace UnionOscilCore.Model
{
    public class ManualUnionOscill:ObservableObject
    {
      #region fields
        /// <summary>
        /// Allowed signal time difference in milliseconds; the constructor sets it to 500.
        /// </summary>
        private int _signalDifferenceTimeMs;
        private ObservableCollection<SupportedEncodings> _outputEncodingSelectedCollection;
        private ObservableCollection<string> _saveFormatCollection;
        private bool _useMinFrequency;

        private string _resultOscillogramFolder;
        private SupportedEncodings _outputEncodingSelected;
        private string _saveFormatSelected;
        private ObservableCollection<OscillogramInfo> _oscillsCollection;
        private ObservableCollection<OscillogramInfo> _selectedItemsCollection;
        /// <summary>
        /// Holds the inverse of what IsValidOscills reports: true means the last prefix edit was
        /// rejected.
        /// </summary>
        private bool _isValidationOscills;
        #endregion

        #region properties
        public int SignalDifferenceTimeMs
        {
            get { return _signalDifferenceTimeMs; }
            set
            {
                if (_signalDifferenceTimeMs == value) return;
                _signalDifferenceTimeMs = value;
                NotifyPropertyChanged("SignalDifferenceTimeMs");
            }
        }
        public ObservableCollection<SupportedEncodings> OutputEncodingSelectedCollection
        {
            get { return _outputEncodingSelectedCollection; }
            set
            {
                if (_outputEncodingSelectedCollection == value) return;
                _outputEncodingSelectedCollection = value;
                NotifyPropertyChanged("OutputEncodingSelectedCollection");
            }
        }
        public ObservableCollection<string> SaveFormatCollection
        {
            get { return _saveFormatCollection; }
            set
            {
                if (_saveFormatCollection == value) return;
                _saveFormatCollection = value;
                NotifyPropertyChanged("SaveFormatCollection");
            }
        }
        public bool UseMinFrequency
        {
            get { return _useMinFrequency; }
            set
            {
                // Raises the change notice on every set, even when the value is unchanged.
                _useMinFrequency = value;
                NotifyPropertyChanged("UseMinFrequency");
            }
        }
        public string ResultOscillogramFolder
        {
            get { return _resultOscillogramFolder; }
            set
            {
                // Comparison ignores case, so setting the same path in other casing keeps the old
                // text and raises nothing; the first set while the field is null always raises.
                if (_resultOscillogramFolder != null && _resultOscillogramFolder.Equals(value, StringComparison.OrdinalIgnoreCase)) return;
                _resultOscillogramFolder = value;
                NotifyPropertyChanged("ResultOscillogramFolder");
            }
        }
        public SupportedEncodings OutputEncodingSelected
        {
            get { return _outputEncodingSelected; }
            set
            {
                if (_outputEncodingSelected == value) return;
                _outputEncodingSelected = value;
                NotifyPropertyChanged("OutputEncodingSelected");
            }
        }
        public string SaveFormatSelected
        {
            get { return _saveFormatSelected; }
            set
            {
                if (_saveFormatSelected == value) return;
                _saveFormatSelected = value;
                NotifyPropertyChanged("SaveFormatSelected");
            }
        }
        public ObservableCollection<OscillogramInfo> OscillsCollection
        {
            get { return _oscillsCollection; }
            set
            {
                if (_oscillsCollection == value) return;
                _oscillsCollection = value;
                NotifyPropertyChanged("OscillsCollection");
            }
        }
        /// <summary>
        /// Created on first read and never replaced, so bindings always see the same instance; it
        /// has no setter and raises no change notice.
        /// </summary>
        public ObservableCollection<OscillogramInfo> SelectedItemsCollectionCollection
        {
            get
            {
                if (_selectedItemsCollection == null)
                    _selectedItemsCollection = new ObservableCollection<OscillogramInfo>();
                return _selectedItemsCollection;
            }
        }
        /// <summary>
        /// The getter negates the stored flag while the setter stores the value as given.
        /// OscillogramInfo.Prefix sets false before validating, so this reads true, and sets true
        /// when it rejects a value, so this reads false.
        /// </summary>
        public bool IsValidOscills
        {
            get { return !_isValidationOscills; }
            set
            {
                _isValidationOscills = value;
                NotifyPropertyChanged("IsValidOscills");
            }
        }
        #endregion

        #region constructors
        public ManualUnionOscill()
        {
            _outputEncodingSelectedCollection = new ObservableCollection<SupportedEncodings>();
            // Each entry is a code page cast to the enum (65001, 1251, 866); an enum cast is
            // unchecked, so a code page without a matching member stays a bare number.
            _outputEncodingSelectedCollection.Add((SupportedEncodings)Encoding.UTF8.CodePage);
            _outputEncodingSelectedCollection.Add((SupportedEncodings)Encoding.GetEncoding(1251).CodePage);
            _outputEncodingSelectedCollection.Add((SupportedEncodings)Encoding.GetEncoding(866).CodePage);

            _saveFormatCollection = new ObservableCollection<string>();
            // Two display strings: the cfg and dat extensions joined by " + ", and the cff
            // extension alone.
            _saveFormatCollection.Add(FileConstants.CfgFileExtension + " + " + FileConstants.DatFileExtension); 
            _saveFormatCollection.Add(FileConstants.CffFileExtension);

            // Set on the field, not the property, so no change notice fires during construction.
            _signalDifferenceTimeMs = 500;
            _oscillsCollection = new ObservableCollection<OscillogramInfo>();
        }
        #endregion
    }
}
