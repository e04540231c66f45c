/*
 * Presents the UPASK transmitter as a small parameter list plus an editable grid of its signals.
 * OnUpdate stores the transmitter first, because both the settings builder and the error check
 * read it. It then rebuilds the parameter list, wraps each transmitter signal in an item owned by
 * this view model, and refreshes column state. HasError flags priority clashes within a group and
 * is recomputed through UpdateHasError. SetTransferDuration pushes one duration to the items, and
 * Dispose disposes each item before clearing the collection.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cfg.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;

namespace Arm4.View
{
    class UpaskTransmitterSettingsViewModel : ParametersViewModelBase
    {
        public UpaskTransmitter Transmitter { get; set; }

        public List<ParameterViewModelBase> Settings { get; protected set; }

        public ObservableCollection<UpaskTransmitterSignalItem> TransmitterSignals { get; set; }
        public bool Frequency2Visible { get; set; }
        public bool HasError { get; set; }

        public List<KeyValuePair<int, string>> Groups { get { return UpaskStaticData.Groups; } }
        public bool DigitalReceiveColumnEnabled { get; set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Transmitter = config.UpaskSettings.Transmitter;
            UpdateSettingsList(config);

            TransmitterSignals = new ObservableCollection<UpaskTransmitterSignalItem>(Transmitter.Signals.Select(item => new UpaskTransmitterSignalItem(this, item)));
            OnPropertyChanged("TransmitterSignals");

            //Common
            var transferMethod = config.UpaskSettings.TransferMethod;
            // Only the two double-frequency transfer methods show the second frequency column.
            Frequency2Visible = transferMethod == TransferMethod.DoubleFrequencyProtectionChannel || transferMethod == TransferMethod.DoubleFrequencyTelemechanicChannel;
            OnPropertyChanged("Frequency2Visible");

            DigitalReceiveColumnEnabled = Transmitter.DigitalReceive;
            OnPropertyChanged("DigitalReceiveColumnEnabled");
        }

        private void UpdateSettingsList(CzgConfig2 config)
        {
            Settings = new List<ParameterViewModelBase>();
            Settings.Add(new ParameterViewModel(Resources.Parameters, Resources.SequritySignalFrequency, Transmitter.SecureSignalFreq, Resources.UnitHz) { Enabled = false });
            Settings.Add(new ParameterViewModel(Resources.Parameters, Resources.TelemechanicFrequency, Transmitter.TelemechanicFreq, Resources.UnitHz) { Enabled = false });
            var level = config.LZGConfig.LimitsList["TX_CONFIG_DecreaseLevelTC"] as LzgLimitEnumWithValue;
            if (level != null)
            {
                // The low-tracking level combo starts enabled only when tracking command without
                // limit is on.
                var lowTrackingLevelParameter = new ParameterComboBoxViewModel<int>(Transmitter.LowTrackingLevel_Param, level, Resources.Parameters) { Enabled = Transmitter.TrackingCmdWithoutLimit};
                Settings.Add(new BoolParameterCheckBoxViewModel(Transmitter.TrackingCmdWithoutLimit_Param, Resources.Parameters, Resources.TrackingCommandWithoutLimit) { AfterChange = val =>
                {
                    // Turning the option off resets the stored level to 0. The combo then re-reads
                    // the model value, and its enabled state follows the checkbox.
                    if (!val) Transmitter.LowTrackingLevel = 0;
                    lowTrackingLevelParameter.UpdateValue();
                    lowTrackingLevelParameter.Enabled = val;
                } });
            }

            OnPropertyChanged("Settings");
            UpdateHasError();
        }

        public void SetTransferDuration(int transferDuration)
        {
            var trackingCmdWithTransferDurationLimit = UpaskStaticData.TransferDurationWithTrackingCmdLimit;
            // True when the duration lies inside the tracking command limit, bounds included.
            bool transferDurationIsLess = transferDuration >= trackingCmdWithTransferDurationLimit.Min && transferDuration <= trackingCmdWithTransferDurationLimit.Max;

            // Signals without a tracking command always take the new duration. Tracking-command
            // signals take it only when it is inside that limit, and otherwise keep their old
            // value.
            foreach (var signal in TransmitterSignals)
                if (!signal.TrackingCmd || transferDurationIsLess)
                    signal.TransferDuration = transferDuration;
        }

        public void UpdateHasError()
        {
            // True when any group holds two or more signals with the same priority. Two group 1
            // signals with priority 2 set it, while equal priorities in different groups do not.
            // The check reads the model signals, not the item wrappers.
            HasError = Transmitter.Signals.GroupBy(x => x.Group).Any(x => x.GroupBy(s => s.Priority).Any(s => s.Count() > 1));
            OnPropertyChanged("HasError");
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (Settings != null) Settings.Clear();
            Transmitter = null;
            if (TransmitterSignals != null)
            {
                // Disposal follows the same order as the receiver view: items first, then the
                // collection.
                foreach (var signal in TransmitterSignals) signal.Dispose();
                TransmitterSignals.Clear();
            }
        }
    }
}
