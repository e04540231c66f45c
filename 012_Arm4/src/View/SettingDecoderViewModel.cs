/*
 * View model for one decoder-signal slot on the setting-groups page. It reads and writes one of
 * the three DecoderSignal properties of the static configuration's setting suite list, chosen by a
 * zero-based slot index. Assigning a signal first runs validation, which throws
 * ValidationException before anything is stored. It then writes the slot, rebuilds the choice list
 * from the configuration and raises a change notification for SignalChanged. SettingsGroupsParams
 * creates one to three of these, and they all share one choice list.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class SettingDecoderViewModel : ViewModelBase
    {
        /// <summary>
        /// Zero-based slot index. It selects both the list entry that Signal reads and the
        /// DecoderSignalN property that SetDecoderSignal writes.
        /// </summary>
        private readonly int _index;
        /// <summary>
        /// One-based for display; slot 0 shows as 1.
        /// </summary>
        public int Index => _index + 1;

        public string Name { get; }

        public List<KeyValuePair<string, CzgImos2>> DataSource { get; private set; }
        public CzgImos2 Signal
        {
            // Yields null when there is no static T200 instance; otherwise reads this slot's entry
            // from the decoder signal list.
            get => MainViewModel.T200Static?.Config.SettingSuiteList.GetDecoderSignalList[_index];
            set
            {
                // Without a loaded configuration the assignment is silently ignored.
                if (MainViewModel.T200Static?.Config == null)
                    return;
                // Validation comes before the write, so a rejected value leaves the configuration
                // untouched and the exception leaves the setter.
                SignalValidating(value);
                SetDecoderSignal(value);
                DataSource = SettingsGroupsParams.GetImosDataSource(MainViewModel.T200Static.Config);
                OnPropertyChanged("SignalChanged");
            }
        }

        public bool SignalChanged =>
            MainViewModel.T200Static.Config.SettingSuiteList.GetDecoderSignal_ParamList[_index].IsChanged;

        public SettingDecoderViewModel(List<KeyValuePair<string, CzgImos2>> dataSource, int index)
        {
            DataSource = dataSource;
            _index = index;
            // Resource text followed by the one-based number, so slot 1 gets the text plus 2.
            Name = Cfg.Properties.Resources.DecoderSignal + Index;
        }

        private void SignalValidating(CzgImos2 czgImos2)
        {
            var config = MainViewModel.T200Static.Config;
            // Clearing a slot is refused only while decoder signals are the active switch source;
            // in other modes null is accepted.
            if (czgImos2 == null)
            {
                if(config.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.DecoderSignalNotReset));
            }
            else
            {
                // A signal may sit in only one slot. If it is already at index 2 while this is
                // slot 0, the message shows the signal as "number: name" with a one-based number
                // and names the other slot as 3.
                var occupyDecoderIndex = config.SettingSuiteList.GetDecoderSignalList.IndexOf(czgImos2);
                if (occupyDecoderIndex >= 0 && occupyDecoderIndex != _index)
                {
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.SignalOccupieDecoder,
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}",
                            czgImos2.Index + 1, czgImos2.Name), occupyDecoderIndex + 1));
                }
            }
        }

        private void SetDecoderSignal(CzgImos2 value)
        {
            // Only indices 0 to 2 map to a property; any other index stores nothing.
            switch (_index)
            {
                case 0:
                    MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal1 = value;
                    break;
                case 1:
                    MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal2 = value;
                    break;
                case 2:
                    MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal3 = value;
                    break;
            }
        }
    }
}
