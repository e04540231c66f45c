/*
 * Page view model for the setting-groups page. Each update rebuilds a read-only summary of the
 * settings, then builds rows according to the switch source mode. Electronic-key and logic-signal
 * modes give group rows with a matching choice list. Decoder mode gives plain group rows plus one
 * to three decoder slots, and trigger-entry mode builds neither. The visibility and name
 * properties read the static configuration each time they are queried, not the config passed to
 * the update. GetImosDataSource is static because SettingDecoderViewModel also calls it to refresh
 * its choice list after a change.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Text;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Matrix;

namespace Arm4.View
{
    class SettingsGroupsParams : PageViewModel
    {
        public List<ParameterViewModelBase> Settings { get; protected set; }

        public List<SettingGroupViewModel> Groups { get; protected set; }

        public List<SettingDecoderViewModel> Decoder { get; protected set; }


        /// <summary>
        /// False exactly in EckSignal mode; ColumnVisibleImos below is likewise false exactly in
        /// ImosSignal mode.
        /// </summary>
        public bool ColumnVisibleElectronicKey =>
            MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource !=
            CzgSwitchGroupSourceMode.EckSignal;

        public bool ColumnVisibleImos =>
            MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource !=
            CzgSwitchGroupSourceMode.ImosSignal;
        public bool SignalVisible_1 => MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource ==
                                       CzgSwitchGroupSourceMode.DecoderSignal;

        /// <summary>
        /// The second decoder signal applies only with more than two groups and the third only with
        /// more than four, matching the slot count computed in OnUpdate.
        /// </summary>
        public bool SignalVisible_2 => MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource ==
                                       CzgSwitchGroupSourceMode.DecoderSignal &&
                                       Groups.Count > 2;

        public bool SignalVisible_3 => MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource ==
                                       CzgSwitchGroupSourceMode.DecoderSignal &&
                                       Groups.Count > 4;

        public bool IsOpenGridDecoderSignals => MainViewModel.T200Static.Config.SettingSuiteList.SwitchGroupSource ==
                                                CzgSwitchGroupSourceMode.DecoderSignal;
        /// <summary>
        /// Null when the slot holds no signal.
        /// </summary>
        public string SignalName_1 => MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal1?.Name;

        public string SignalName_2 => MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal2?.Name;

        public string SignalName_3 => MainViewModel.T200Static.Config.SettingSuiteList.DecoderSignal3?.Name;

        /// <summary>
        /// Rebuilds from the given config and raises change notifications. Groups keeps its
        /// previous value in trigger-entry mode, and Decoder keeps its previous value in every mode
        /// except decoder mode.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            // Every summary entry is created with Enabled = false, so the page only displays these
            // values.
            Settings = new List<ParameterViewModelBase>();
            Settings.Add(new ParameterViewModel("", Cfg.Properties.Resources.SettingSuiteListCount,
                config.SettingSuiteList.Count)
            {
                Enabled = false
            });
            // Shown one-based, so ActiveSettingsIndex 0 appears as 1.
            Settings.Add(new ParameterViewModel("", Cfg.Properties.Resources.ActiveSettingsGroup,
                config.SettingSuiteList.ActiveSettingsIndex + 1)
            {
                Enabled = false
            });
            Settings.Add(new ParameterViewModel("", Cfg.Properties.Resources.SwitchSourceSettings,
                GetSwitchGroupSourceName(config.SettingSuiteList.SwitchGroupSource))
            {
                Enabled = false
            });
            Settings.Add(new BoolParameterCheckBoxViewModel(config.SettingSuiteList.CommonMatrixForAllSettingGroups_Param,
                string.Empty,
                Cfg.Properties.Resources.CommonOffMatrix)
            {
                Enabled = false
            });
            // The password-request option is added only for electronic-key switching with more
            // than one group.
            if (config.SettingSuiteList.SwitchGroupSource== CzgSwitchGroupSourceMode.EckSignal &&
                config.SettingSuiteList.Count >1)
            Settings.Add(new BoolParameterCheckBoxViewModel(config.SettingSuiteList.ShouldPasswordRequestSwitchGroup_Param, string.Empty,
                Cfg.Properties.Resources.ShouldPasswordRequestSwitchGroup)
            {
                Enabled = false
            });
            OnPropertyChanged("Settings");
            switch (config.SettingSuiteList.SwitchGroupSource)
            {
                case CzgSwitchGroupSourceMode.EckSignal:
                    var dataSource = GetElectronicKeyDataSource(config);
                    Groups = config.SettingSuiteList.Select(s => new SettingGroupViewModel(s, dataSource)).ToList();
                    OnPropertyChanged("Groups");
                    break;
                case CzgSwitchGroupSourceMode.ImosSignal:
                    var dataSourceImos = GetImosDataSource(config);
                    Groups = config.SettingSuiteList.Select(s => new SettingGroupViewModel(s, dataSourceImos)).ToList();
                    OnPropertyChanged("Groups");
                    break;
                // Decoder and Groups are rebuilt here and property changes are raised for them.
                case CzgSwitchGroupSourceMode.DecoderSignal:
                    Decoder = new List<SettingDecoderViewModel>();
                    // One slot for up to 2 groups, two for up to 4, and three beyond that; 3
                    // groups give 2 slots and 8 give 3, matching the three index bits shown per
                    // group.
                    int decoderCount = config.SettingSuiteList.Count <= 2
                        ? 1
                        : config.SettingSuiteList.Count <= 4
                            ? 2
                            : 3;
                    Groups = config.SettingSuiteList.Select(s => new SettingGroupViewModel(s)).ToList();
                    // One choice list instance is shared by every decoder slot.
                    var dataSource1 = GetImosDataSource(config);
                    for (int i = 0; i < decoderCount; i++) Decoder.Add(new SettingDecoderViewModel(dataSource1, i));
                    OnPropertyChanged("Groups");
                    OnPropertyChanged("Decoder");
                    break;
                case CzgSwitchGroupSourceMode.TriggerEntry:
                    break;
            }
        }

        /// <summary>
        /// Maps a mode to its display text; values not listed give null.
        /// </summary>
        private string GetSwitchGroupSourceName(CzgSwitchGroupSourceMode mode)
        {
            switch (mode)
            {
                case CzgSwitchGroupSourceMode.DecoderSignal:
                    return Cfg.Properties.Resources.DecoderSignalName;
                case CzgSwitchGroupSourceMode.EckSignal:
                    return Cfg.Properties.Resources.ButtonOrEckOr;
                case CzgSwitchGroupSourceMode.ImosSignal:
                    return Cfg.Properties.Resources.LogicSignal;
                case CzgSwitchGroupSourceMode.TriggerEntry:
                    return Cfg.Properties.Resources.EckName;
                default:
                    return null;
            }
        }

        public static List<KeyValuePair<string, CzgImos2>> GetImosDataSource(CzgConfig2 config)
        {
            // The first entry pairs the None text with null, which is how a selection is cleared.
            var dataSource = new List<KeyValuePair<string, CzgImos2>>
            {
                new KeyValuePair<string, CzgImos2>(Cfg.Properties.Resources.None, null)
            };
            // Keeps matrix signals whose discrete signal is SwitchCircuit or ReceptCircuit. A
            // reception-circuit signal must have no electronic key on its circuit; any other
            // signal passes, because the null-conditional yields null. Labels read "number: name"
            // with a one-based number.
            dataSource.AddRange(config.Matrix.ImosList
                .Where(imos => imos.DiscreteSignal != null &&
                               (imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.SwitchCircuit ||
                                imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.ReceptCircuit) &&
                               (imos.DiscreteSignal as CzgReceptCircuitDiscreteSignal)?.ReceptCircuit
                               .GetElectronicKey == null)
                .Select(item => new KeyValuePair<string, CzgImos2>(
                    string.Format(System.Globalization.CultureInfo.CurrentCulture, "{0}: {1}", item.Index + 1,
                        item.Name), item)));
            return dataSource;
        }

        private List<KeyValuePair<string, ElectronicKey>> GetElectronicKeyDataSource(CzgConfig2 config)
        {
            // Keys are ordered by SortKeyList and labelled with SName.
            var keys = config.ElectronicKeysSettings.ElectronicKeyList.SortKeyList();
            var dataSource = new List<KeyValuePair<string, ElectronicKey>>
            {
                new KeyValuePair<string, ElectronicKey>(
                    Cfg.Properties.Resources.None, null)
            };
            dataSource.AddRange(keys.Select(t => new KeyValuePair<string, ElectronicKey>(t.SName, t)));
            return dataSource.ToList();
        }
    }
}
