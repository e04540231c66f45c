/*
 * Builds the editable parameter rows for one side of a vector-group corrector. UpdateSettings
 * clears Settings and rebuilds it from Side's current state and from the limits in the static
 * configuration. Which rows appear depends on InputChain, ZeroSequenceCurrent, Grounding and
 * GroundingTT. The grounding and neutral-CT combo boxes call UpdateSettings again after a change,
 * so switching them adds or removes dependent rows. Numeric rows round entered values to the
 * limit's fractional digits before SetValueFunc writes them back to Side.
 */
using System;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows.Controls;
using Arm4.ViewModel;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.Properties;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class SideOfCorrectorViewModel : ViewModelBase<CorrectorViewModel>, IParametersBaseObservable
    {
        /// <summary>
        /// Shows the zero-based Side.Index as one-based; for example, index 0 displays "1".
        /// </summary>
        public string Index { get { return (Side.Index + 1).ToString(); } }
        private readonly CzgSideOfVectorGroupCorrector Side;
        public ObservableCollection<ParameterViewModelBase> Settings { get; set; }

        /// <summary>
        /// Fixed layout flags: no setting groups, units shown, descriptions hidden.
        /// ColumnNameMinWidth is get-only and never assigned, so it stays 0.
        /// </summary>
        public bool SettingGroupsEnabled => false;

        public bool UnitsVisible => true;

        public bool DescrVisible => false;
        public int ColumnNameMinWidth { get; }

        public SideOfCorrectorViewModel(CzgSideOfVectorGroupCorrector side)
        {
            Side = side;
            Settings = new ObservableCollection<ParameterViewModelBase>();
            UpdateSettings();
        }

        public void UpdateSettings()
        {
            // Clearing first makes every call a full rebuild, which the AfterChange handlers rely
            // on to reflect the new grounding state.
            Settings.Clear();

            // Signal rows are disabled labels, and a missing chain shows the None text instead of
            // a name.
            Settings.Add(new ParameterViewModel(Resources.SideOfCorrectorViewModel_Signal_settings, Resources.SideOfCorrectorViewModel_Output_signal_name, Side.OutputChain?.ChainGroup.Name ?? Resources.SideOfCorrectorViewModel_None) { Enabled = false });
            Settings.Add(new ParameterViewModel(Resources.SideOfCorrectorViewModel_Signal_settings, Resources.SideOfCorrectorViewModel_Input_phase_currents, Side.InputChain?.ChainGroup.Name ?? Resources.SideOfCorrectorViewModel_None) { Enabled = false });
            // The zero-sequence input row appears only while a neutral CT is configured.
            if (Side.GroundingTT)
                Settings.Add(new ParameterViewModel(Resources.SideOfCorrectorViewModel_Signal_settings, Resources.SideOfCorrectorViewModel_Input_zero_sequence_current, Side.ZeroSequenceCurrent?.ChainGroup.Name ?? Resources.SideOfCorrectorViewModel_None) { Enabled = false });

            // Rated voltage row. For example, with one fractional digit allowed, an entry of 10.47
            // is rounded to 10.5 before Side.Unom is set.
            Settings.Add(new ParameterRangeViewModel<double>(Side.Unom_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_Urated, Resources.SideOfCorrectorViewModel_Equipment_data)
            {
                Unit = Resources.SideOfCorrectorViewModel_kV,
                SetValueFunc = (i, value) => Side.Unom = (double)value,
                CorrectionValue = value =>
                {
                    var numberOfFractionalDigits = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_Urated.GetFractionalDigits;
                    return Math.Round(value, numberOfFractionalDigits);
                },
            });
            Settings.Add(new ParameterComboBoxViewModel<int>(Side.ConnectionGroup_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_clockW, Resources.SideOfCorrectorViewModel_Equipment_data));

            // Without an input chain there is no transformation ratio to edit, so a disabled
            // placeholder row takes its place.
            if (Side.InputChain == null)
                Settings.Add(new ParameterViewModel(Resources.SideOfCorrectorViewModel_Equipment_data, Resources.SideOfCorrectorViewModel_PhsCTrat) { Enabled = false });
            else
                Settings.Add(new ParameterRangeViewModel<double>(Side.InputChain.ChainGroup.Transformation_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_PhsCTrat, Resources.SideOfCorrectorViewModel_Equipment_data)
                {
                    GetValueFunc = index => Side.InputChain.Transformation.ToString(CultureInfo.CurrentCulture),
                    SetValueFunc = (i, value) => { Side.InputChain.Transformation = (double)value; },
                    CorrectionValue = value =>
                    {
                        int numberOfFractionalDigits = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_PhsCTrat.GetFractionalDigits;
                        return Math.Round(value, numberOfFractionalDigits);
                    },
                });
            Settings.Add(new ParameterComboBoxViewModel<int>(Side.PhasTTPol_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_PhsCTpol, Resources.SideOfCorrectorViewModel_Equipment_data));

            // Turns the limit entries into name/bool pairs; only the string "1" becomes true, and
            // any other value becomes false.
            var items = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_Gnd.Values.Select(x => new { x.Name, Value = x.Value == "1" ? true : false }).ToList();
            // The change rebuilds the list because Grounding decides whether the neutral CT
            // selector is shown.
            Settings.Add(new ParameterComboBoxViewModel<bool>(Side.Grounding_Param, items, Resources.SideOfCorrectorViewModel_Equipment_data, Resources.SideOfCorrectorViewModel_Gnd) { AfterChange = b => UpdateSettings() });

            // Its AfterChange also rebuilds the list, because GroundingTT controls the neutral CT
            // ratio and polarity rows, the zero-sequence input row and the ZSE row.
            if (Side.Grounding)
            {
                var itemsNCT = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_NCT.Values.Select(x => new { x.Name, Value = x.Value == "1" ? true : false }).ToList();
                Settings.Add(new ParameterComboBoxViewModel<bool>(Side.GroundingTT_Param, itemsNCT, Resources.SideOfCorrectorViewModel_Equipment_data, Resources.SideOfCorrectorViewModel_NCT) { SetValueFunc = (i, o) => Side.GroundingTT = (bool)o, GetValueFunc = i => Side.GroundingTT, AfterChange = b => UpdateSettings() });
            }

            // Tested separately from Grounding, so these rows follow GroundingTT even when
            // Grounding is false.
            if (Side.GroundingTT)
            {
                // With no zero-sequence chain, a disabled row with an empty value stands in for
                // the ratio.
                if (Side.ZeroSequenceCurrent == null)
                    Settings.Add(new ParameterViewModel(Resources.SideOfCorrectorViewModel_Equipment_data, Resources.SideOfCorrectorViewModel_NCTrat) { Enabled = false, GetValueFunc = index => string.Empty });
                else
                    Settings.Add(new ParameterRangeViewModel<double>(Side.ZeroSequenceCurrent.ChainGroup.Transformation_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_NCTrat, Resources.SideOfCorrectorViewModel_Equipment_data)
                    {
                        GetValueFunc = index => Side.ZeroSequenceCurrent.Transformation.ToString(CultureInfo.CurrentCulture),
                        SetValueFunc = (i, value) => { Side.ZeroSequenceCurrent.Transformation = (double)value; },
                        CorrectionValue = value =>
                        {
                            int numberOfFractionalDigits = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_NCTrat.GetFractionalDigits;
                            return Math.Round(value, numberOfFractionalDigits);
                        },
                    });

                // The polarity value is read straight from Side.GroundingTTPol.
                Settings.Add(new ParameterComboBoxViewModel<int>(Side.GroundingTTPol_Param, MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_NCTpol, Resources.SideOfCorrectorViewModel_Equipment_data) { GetValueFunc = i => Side.GroundingTTPol });
            }

            // This is the complement of the block above, so each rebuild shows either the neutral
            // CT rows or the ZSE selector, never both.
            if (!Side.GroundingTT)
            {
                var itemsZSE = MainViewModel.T200Static.Config.LZGConfig.LimitsList.Corrector_ZSE.Values.Select(x => new { x.Name, Value = x.Value == "1" ? true : false }).ToList();
                Settings.Add(new ParameterComboBoxViewModel<bool>(Side.SuppressCurrentNP_Param, itemsZSE, Resources.SideOfCorrectorViewModel_Equipment_data, Resources.SideOfCorrectorViewModel_ZSE) { GetValueFunc = i => Side.SuppressCurrentNP });
            }

            // Raised after the rebuild, in addition to the collection's own change events, for
            // bindings to the Settings property itself.
            OnPropertyChanged("Settings");
        }
    }
}
