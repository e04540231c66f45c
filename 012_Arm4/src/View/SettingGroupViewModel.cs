/*
 * View model for one setting-group row that wraps a CZGSettingSuite. It exposes the suite's
 * activation source either as an electronic key or as a logic signal, together with the choice
 * list for whichever kind the page built it for. Each setter checks the new value against the rest
 * of the configuration and throws ValidationException on a conflict before writing. It then writes
 * through to the suite and raises a notification for the matching Changed flag. The SignalValue
 * properties split the group's zero-based index into bits for decoder display.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    class SettingGroupViewModel : ViewModelBase
    {
        /// <summary>
        /// The wrapped suite holds the row's state; the group properties read and write through it.
        /// </summary>
        private readonly CZGSettingSuite _settingSuite;

        /// <summary>
        /// One-based for display.
        /// </summary>
        public int Index => _settingSuite.Index + 1;

        public string Name => _settingSuite.Name;

        /// <summary>
        /// Set only by the electronic-key constructor; instances from the other constructors leave
        /// it null.
        /// </summary>
        public List<KeyValuePair<string, ElectronicKey>> DataSourceElectronicKey { get; }

        /// <summary>
        /// Set only by the logic-signal constructor; otherwise null.
        /// </summary>
        public List<KeyValuePair<string, CzgImos2>> DataSourceImos { get; }
        public bool SignalElectronicKeyChanged => _settingSuite.SourceSignalEck_Param.IsChanged;

        public bool SignalImosChanged => _settingSuite.SourceSignalImos_Param.IsChanged;

        public ElectronicKey SignalElectronicKey
        {
            get => _settingSuite.SourceSignalEck;
            set
            {
                ElectronicKeyValidating(value);
                _settingSuite.SourceSignalEck = value;
                OnPropertyChanged("SignalElectronicKeyChanged");
            }
        }

        public CzgImos2 SignalImos
        {
            get => _settingSuite.SourceSignalImos;
            set
            {
                // A null selection is ignored, so the logic signal cannot be cleared through this
                // property.
                if (value == null)
                    return;
                ImosValidating(value);
                _settingSuite.SourceSignalImos = value;
                OnPropertyChanged("SignalImosChanged");
            }
        }

        /// <summary>
        /// Bit 0 of the zero-based group index. Index 5 (binary 101) gives 1, 0 and 1 for
        /// SignalValue_1, _2 and _3.
        /// </summary>
        public int SignalValue_1 => _settingSuite.Index & 1;

        /// <summary>
        /// Bit 1, normalised to 0 or 1.
        /// </summary>
        public int SignalValue_2 => (_settingSuite.Index & 0x02) == 0 ? 0 : 1;

        public int SignalValue_3 => (_settingSuite.Index & 0x04) == 0 ? 0 : 1;

        public SettingGroupViewModel(CZGSettingSuite settingSuite, List<KeyValuePair<string, ElectronicKey>> dataSource)
        {
            _settingSuite = settingSuite;
            DataSourceElectronicKey = dataSource;
        }

        public SettingGroupViewModel(CZGSettingSuite settingSuite, List<KeyValuePair<string, CzgImos2>> dataSource)
        {
            _settingSuite = settingSuite;
            DataSourceImos = dataSource;
        }

        /// <summary>
        /// Used in decoder mode, where the rows carry no choice list of their own.
        /// </summary>
        public SettingGroupViewModel(CZGSettingSuite settingSuite)
        {
            _settingSuite = settingSuite;
        }
        private void ElectronicKeyValidating(ElectronicKey electronicKey)
        {
            var config = MainViewModel.T200Static.Config;
            // Clearing the key is refused only while electronic keys are the active switch source.
            if (electronicKey == null )
            {
                if(config.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.EckSignal)
                    throw new ValidationException(string.Format(Cfg.Properties.Resources.ECKSignalNotReset));
            }
            else
            {
                // One-based key number, compared directly with ButtonIndex and with
                // SourceSignalIndex + 1 below.
                int newVal = electronicKey.Index + 1;
                // Key 1 is refused while the control mode source is KeyK1.
                if (newVal == 1 && config.ControlModeSource.ControlMode == CzgControlSourceMode.KeyK1)
                {
                    throw new ValidationException(Cfg.Properties.Resources.ECK1SourceManagementMode);
                }

                // Refused if any indication measuring already uses this key number as its
                // ButtonIndex.
                if (config.IndicationMeasurings.Any(x => x.ButtonIndex == newVal))
                {
                    throw new ValidationException(Cfg.Properties.Resources.ECK1SourceIndicationMeasurings);
                }

                // Refused if another group's SourceSignalIndex + 1 equals the key number. Key
                // index 2 (number 3) conflicts with a group whose SourceSignalIndex is 2; this
                // group itself is excluded by Index.
                var otherSet = config.SettingSuiteList.FirstOrDefault(set =>
                    set.SourceSignalIndex + 1 == newVal && set.Index != _settingSuite.Index);
                if (otherSet != null)
                    throw new ValidationException(
                        string.Format(Cfg.Properties.Resources.ActivationSignalOccupiedSettingGroup, newVal, otherSet.Name));
            }
        }
        /// <summary>
        /// Rejects a logic signal that another group already uses. Signals are compared by their
        /// "number: name" text, not by reference.
        /// </summary>
        private void ImosValidating(CzgImos2 czgImos2)
        {
            if (czgImos2 == null)
                return;
            string signal = string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}",
                czgImos2.Index + 1, czgImos2.Name);
            var otherSet = _settingSuite.Owner.Owner.SettingSuiteList.FirstOrDefault(set =>
            {
                // Groups whose SourceSignalIndex falls outside the matrix signal list are skipped,
                // which also keeps the indexer below in range.
                if (set.SourceSignalIndex < 0 ||
                    set.SourceSignalIndex >= _settingSuite.Owner.Owner.Matrix.ImosList.Count)
                    return false;
                var imos = _settingSuite.Owner.Owner.Matrix.ImosList[set.SourceSignalIndex];
                return string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1,
                    imos.Name) == signal && set.Index != _settingSuite.Index;
            });
            if (otherSet != null)
            {
                // otherSet passed the range check in the predicate, so this index lies within the
                // list.
                var imos = _settingSuite.Owner.Owner.Matrix.ImosList[otherSet.SourceSignalIndex];
                throw new ValidationException(
                    string.Format(Cfg.Properties.Resources.ActivationSignalOccupiedSettingGroup,
                        string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", imos.Index + 1,
                            imos.Name), otherSet.Name));
            }
        }

    }
}
