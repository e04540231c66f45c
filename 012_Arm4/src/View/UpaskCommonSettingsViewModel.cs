/*
 * Builds the flat list of editable and read-only parameter view models for the UPASK receiver and
 * transmitter from a configuration snapshot. OnUpdate replaces Settings on each call. It appends
 * the receiver entries first, when a receiver is present, and then the transmitter entries, when a
 * transmitter is present, so either group can be absent. Both groups share one telemechanic limit
 * object read from the LZG limits list, and the receiver step trims that object before the
 * transmitter uses it. Dispose runs the base disposal and then empties the list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    class UpaskCommonSettingsViewModel : ParametersViewModelBase
    {
        public bool CorrectionBtnVisible { get; private set; }
        public List<AnalogInputSettings> Signals { get; private set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // The correction button is shown only when the main view model is not offline, and the
            // flag is recomputed on every update.
            CorrectionBtnVisible = !MainViewModel.Instance.IsOffline;
            Settings = new List<ParameterViewModelBase>();
            // The `as` cast yields null when the entry is not an LzgLimitEnumWithValue. In that
            // case both telemechanic combo boxes below are skipped.
            var telemechanic = config.LZGConfig.LimitsList["RX_CONFIG_Telemechanics"] as LzgLimitEnumWithValue;
            
            if (config.UpaskSettings.HasReceiver)
            {
                var receiver = config.UpaskSettings.Receiver;
                Settings.Add(new BoolParameterCheckBoxViewModel(receiver.IsOn_Param, Resources.Receiver, Resources.TurnOnReciever));
                // Bandwidth and centre frequency are passed in as values with Enabled false, so
                // they are shown but not edited.
                Settings.Add(new ParameterViewModel(Resources.Receiver, Resources.NominalBandwidth, receiver.NominalBandwidth, Resources.UnitKHz) { Enabled = false});
                Settings.Add(new ParameterViewModel(Resources.Receiver, Resources.TheCenterFrequency, receiver.CentralFreq, Resources.UnitKHz) { Enabled = false });
                Settings.Add(new ParameterFlagComboBoxViewModel(receiver.SpectrumIsInverse_Param, Resources.Inverse, Resources.Direct, Resources.Receiver, Resources.Range));
                // Sensitivity is bounded by the static min and max. CorrectionValue rounds the
                // entered number to the limit's fractional digit count, so with 2 digits -95.456
                // becomes -95.46.
                Settings.Add(new ParameterRangeViewModel<double>(receiver.Sensitivity_Param, UpaskStaticData.ReactionSensitivityLimit.Min, UpaskStaticData.ReactionSensitivityLimit.Max, Resources.Receiver, Resources.Sensitivity, Resources.UnitDBm) { CorrectionValue = d => Math.Round(d, UpaskStaticData.ReactionSensitivityLimit.GetFractionalDigits) });
                Settings.Add(new BoolParameterCheckBoxViewModel(receiver.AttenuatorIsOn_Param, Resources.Receiver, Resources.HfAttenuator20dBIsOn));
                Settings.Add(new ParameterRangeViewModel<double>(receiver.ReceiverLevel_Param, UpaskStaticData.ReceiverLevelLimit.Min, UpaskStaticData.ReceiverLevelLimit.Max, Resources.Receiver, Resources.ReceiverCalibration, Resources.UnitDB) { CorrectionValue = d => Math.Round(d, UpaskStaticData.ReceiverLevelLimit.GetFractionalDigits) });
                if (telemechanic != null)
                {
                    // Removing the 300 bps entry changes the shared limit's Values list, so the
                    // transmitter combo below also lacks it. On later updates FirstOrDefault finds
                    // nothing, and no further removal happens.
                    var value300 = telemechanic.Values.FirstOrDefault(v=>v.Name == Melrevio.CZGLib.Properties.Resources.UpaskStaticData_Telemechanic300bps);
                    if (value300 != null) telemechanic.Values.Remove(value300);
                    Settings.Add(new ParameterComboBoxViewModel<int>(receiver.Telemechanic_Param, telemechanic, Resources.Receiver));
                }
                Settings.Add(new BoolParameterCheckBoxViewModel(receiver.DigitalTrans_Param, Resources.Receiver, Resources.DigitalTransmission));
            }
            if (config.UpaskSettings.HasTransmitter)
            {
                var transmitter = config.UpaskSettings.Transmitter;
                Settings.Add(new BoolParameterCheckBoxViewModel(transmitter.IsOn_Param, Resources.Transmitter, Resources.TurnOnTransmitter));
                Settings.Add(new ParameterViewModel(Resources.Transmitter, Resources.NominalBandwidth, transmitter.NominalBandwidth, Resources.UnitKHz) { Enabled = false });
                Settings.Add(new ParameterViewModel(Resources.Transmitter, Resources.TheCenterFrequency, transmitter.CentralFreq, Resources.UnitKHz) { Enabled = false });
                Settings.Add(new ParameterFlagComboBoxViewModel(transmitter.SpectrumIsInverse_Param, Resources.Inverse, Resources.Direct, Resources.Transmitter, Resources.Range));
                Settings.Add(new ParameterRangeViewModel<double>(transmitter.CmdLevel_Param, UpaskStaticData.CmdLevelLimit.Min, UpaskStaticData.CmdLevelLimit.Max, Resources.Transmitter, Resources.SignalCommandLevel, Resources.UnitDBo) { CorrectionValue = d => Math.Round(d, UpaskStaticData.CmdLevelLimit.GetFractionalDigits) });
                var level = config.LZGConfig.LimitsList["TX_CONFIG_SS_level_rel_com"] as LzgLimitEnumWithValue;
                // After each change, the chosen relative level is mapped to the transmitter's
                // LowTrackingLevel: -12 gives 3, -9 gives 2 and any other value gives 1.
                if (level != null) Settings.Add(new ParameterComboBoxViewModel<int>(transmitter.SecureSignCmdLevel_Param, level, Resources.Transmitter, Resources.UnitDB) { AfterChange = val => transmitter.LowTrackingLevel = val == -12 ? 3 : val == -9 ? 2 : 1 });
                if (telemechanic != null) Settings.Add(new ParameterComboBoxViewModel<int>(transmitter.Telemechanic_Param, telemechanic, Resources.Transmitter));
                Settings.Add(new BoolParameterCheckBoxViewModel(transmitter.DigitalReceive_Param, Resources.Transmitter, Resources.DigitalReceiver));
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Settings is still null if OnUpdate never ran, hence the check.
            if (Settings != null) Settings.Clear();
        }
    }
}
