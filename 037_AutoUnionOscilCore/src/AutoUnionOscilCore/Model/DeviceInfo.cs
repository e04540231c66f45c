/*
 * Holds one device's watched folder path and channel prefix as a serializable observable model:
 * each setter stores its value and then raises PropertyChanged, and the prefix setter checks the
 * value first.
 */
using AutoUnionOscilCore.ViewModel;
using Shared;
using System;

namespace AutoUnionOscilCore.Model
{
    [Serializable]
    public class DeviceInfo : ObservableObject
    {
        private string _folderPath;
        private string _prefix;

        public string FolderPath
        {
            get => _folderPath;
            set
            {
                _folderPath = value;
                NotifyPropertyChanged(nameof(FolderPath));
            }
        }

        public string Prefix
        {
            get => _prefix;
            set
            {
                // An invalid prefix throws before anything is stored, so the field keeps its old
                // value and listeners are not notified; "." is passed as the character set for the
                // Common check.
                if (!Common.StringContainsOnlyDigitalAndRusAndEngSymbolsExclusion((value), ".".ToCharArray()))
                    throw new Exception(AutoUnionOscilCore.Properties.Resources.OnlyDiginalAndRusEngAndPointsAndCommaSymbols);

                _prefix = value;
                NotifyPropertyChanged(nameof(Prefix));
            }
        }
    }
}
