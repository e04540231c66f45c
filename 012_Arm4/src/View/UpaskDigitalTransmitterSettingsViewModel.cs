/*
 * These view models edit the transmitter side of the digital settings. Each update stores the
 * transmitter and builds a settings list that depends on the HF transceive function. Some of its
 * rows have callbacks that enable other rows or rebuild the signal rows. The update then wraps
 * every transmitter signal in a row item and records the column flag and enabled-signal limit. Row
 * items check input against limits cached on the owner. Any group or priority change re-runs the
 * owner's check for duplicate priorities within a group, which feeds HasError. Toggling a tracking
 * command makes every row re-announce its tracking state.
 */
using Cfg.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Controls;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;

using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;

namespace Arm4.View
{
    internal class UpaskDigitalTransmitterSettingsViewModel : ParametersViewModelBase
    {
        public UpaskTransmitter Transmitter { get; set; }
        public List<ParameterViewModelBase> Settings { get; protected set; }
        public ObservableCollection<UpaskDigitalTransmitterSignalItem> TransmitterSignals { get; set; }
        public DelegateCommand SetTransferDurationAllCommand { get; set; }
        public bool HasError { get; set; }
        public List<KeyValuePair<int, string>> Groups => UpaskStaticData.Groups;
        public bool DigitalReceiveColumnEnabled { get; set; }

        /// <summary>
        /// This is assigned in UpdateUpaskSettingsList before the rows are created.
        /// TransferDuration setters read their bounds from it.
        /// </summary>
        public LzgLimitsList limitList;
        public int MaxSignalsEnabledCount;
        public UpaskDigitalTransmitterSettingsViewModel()
        {
            SetTransferDurationAllCommand = new DelegateCommand(SetTransferDurationCommand);
        }

        /// <summary>
        /// Transmitter must be assigned before UpdateUpaskSettingsList, because the settings rows
        /// and UpdateHasError read it. The enabled-signal count is read last. IsRowEditable is
        /// evaluated on access, so it sees the value set here.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            Transmitter = config.UpaskDigitalSettings.Transmitter;
            UpdateUpaskSettingsList(config);
            TransmitterSignals = new ObservableCollection<UpaskDigitalTransmitterSignalItem>(Transmitter.Signals.Select(item => new UpaskDigitalTransmitterSignalItem(this, item)));
            OnPropertyChanged(nameof(TransmitterSignals));
            DigitalReceiveColumnEnabled = Transmitter.DigitalReceive;
            OnPropertyChanged(nameof(DigitalReceiveColumnEnabled));

            config.UpaskDigitalSettings.DigitalProcessParams.SetMaxEnabledSignalCount();
            MaxSignalsEnabledCount = config.UpaskDigitalSettings.DigitalProcessParams.MaxEnabledSignalsCount;
        }

        private void UpdateUpaskSettingsList(CzgConfig2 config)
        {
            limitList = config.LZGConfig.LimitsList;

            Settings = new List<ParameterViewModelBase>();
            Settings.Add(new BoolParameterCheckBoxViewModel(Transmitter.DigitalReceive_Param, Resources.Parameters, Resources.DigitalReceiver, string.Empty) { Enabled = true });
            bool isHFPP = config.UpaskDigitalSettings.Function == UPASKFunction.HFTransceiveDigitalProcessingDevice;
            if (!isHFPP)
                Settings.Add(new BoolParameterCheckBoxViewModel(Transmitter.IsOn_Param, Resources.Parameters, Resources.TransmitterOn, string.Empty) { Enabled = true });


            // This choice exists only when the limits list supplies DPUTrackCmd options. It starts
            // enabled only while TrackingCmdWithoutLimit is set.
            var lowTrackingLevelParameter = limitList.DPUTrackCmd == null ? null : new ParameterComboBoxViewModel<int>(Transmitter.LowTrackingLevel_Param, limitList.DPUTrackCmd, Resources.Parameters) { Enabled = Transmitter.TrackingCmdWithoutLimit };
            Settings.Add(new BoolParameterCheckBoxViewModel(Transmitter.TrackingCmdWithoutLimit_Param, Resources.Parameters, Resources.TrackingCommandWithoutLimit, string.Empty)
            {
                AfterChange = val =>
                {
                    // Unchecking resets LowTrackingLevel to 0 before the combo re-reads its value,
                    // so the combo shows 0. The combo is then enabled to match the checkbox.
                    if (!val)
                        Transmitter.LowTrackingLevel = 0;
                    if (lowTrackingLevelParameter == null)
                        return;
                    lowTrackingLevelParameter.UpdateValue();
                    lowTrackingLevelParameter.Enabled = val;
                }
            });
            // Changing the tracking-command transfer duration rebuilds every row item from
            // Transmitter.Signals so the grid re-reads their values.
            Settings.Add(new ParameterRangeViewModel<int>(Transmitter.TrackingCommandTransferDuration_Param, limitList.TransferDurationWithTrackingCmdLimit, Resources.Parameters)
            {
                AfterChange = val =>
                {
                    TransmitterSignals = new ObservableCollection<UpaskDigitalTransmitterSignalItem>(Transmitter.Signals.Select(item => new UpaskDigitalTransmitterSignalItem(this, item)));
                    OnPropertyChanged(nameof(TransmitterSignals));
                }
            });
            // The TypePriority dictionary is projected into Name/Value pairs: each key becomes
            // Value and each text becomes Name.
            Settings.Add(new ParameterComboBoxViewModel<int>(Transmitter.TypePriority_Param, DigitalProcessingData.TypePriority.Select(x => new { Name = x.Value, Value = x.Key }), Resources.Parameters, Resources.TypePriority, null));
            // Outside HF transceive mode, three more rows are shown: command count, transfer mode,
            // and a command duration bounded by TransmDelayCommandLimit.
            if (!isHFPP)
            {
                Settings.Add(new ParameterComboBoxViewModel<int>(Transmitter.CommandCount_Param, DigitalProcessingData.DefaultCommandCount.ToList(), Resources.Parameters, Resources.HfppCommandCount, null, string.Empty) { Enabled = true });
                Settings.Add(new ParameterComboBoxViewModel<int>(Transmitter.CommandMode_Param, DigitalProcessingData.TransmitterCommandTransferMode.Values.ToList(), Resources.Parameters, Resources.HfppCommandMode, null, string.Empty) { Enabled = true });
                Settings.Add(new ParameterRangeViewModel<int>(Transmitter.DurationCommand_Param, DigitalProcessingData.TransmDelayCommandLimit.Min, DigitalProcessingData.TransmDelayCommandLimit.Max, Resources.Parameters, Resources.HfppDurationCommandCount, null, string.Empty) { Enabled = true });
            }
            OnPropertyChanged(nameof(Settings));
            UpdateHasError();
        }

        /// <summary>
        /// The command argument is ignored. The value always comes from
        /// Transmitter.TransferDurationAllCommand.
        /// </summary>
        public void SetTransferDurationCommand(object obj)
        {
            SetTransferDuration(Transmitter.TransferDurationAllCommand);
        }

        /// <summary>
        /// Each row is set through its own setter. A value outside TransferDurationLimit throws on
        /// the first row whose duration differs, and the loop stops there.
        /// </summary>
        public void SetTransferDuration(int transferDuration)
        {
            foreach (var pulse in TransmitterSignals)
                pulse.TransferDuration = transferDuration;
        }

        public void UpdateHasError()
        {
            // Signals are grouped by Group and then by Priority. Two signals in group 0 both at
            // priority 1 give true. Group 0 priority 1 alongside group 1 priority 1 gives false.
            HasError = Transmitter.Signals.GroupBy(x => x.Group).Any(x => x.GroupBy(s => s.Priority).Any(s => s.Count() > 1));
            OnPropertyChanged(nameof(HasError));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Settings?.Clear();
            Transmitter = null;
            if (TransmitterSignals != null)
            {
                foreach (var s in TransmitterSignals)
                    s.Dispose();
                TransmitterSignals.Clear();
            }
        }
    }


    internal class UpaskDigitalTransmitterSignalItem : ViewModelBase<UpaskDigitalTransmitterSettingsViewModel>
    {
        public UpaskTransmitterSignal Signal { get; private set; }
        public UpaskDigitalTransmitterSignalItem(UpaskDigitalTransmitterSettingsViewModel owner, UpaskTransmitterSignal signal)
             : base(owner)
        {
            Signal = signal;
            // Raises the link-related notifications once the signal is attached.
            UpdateBlockOrImosLink();
        }

        public int Number => Signal?.Index + 1 ?? 1;

        /// <summary>
        /// Same rule as on the receiver side: Number must not exceed the owner's
        /// MaxSignalsEnabledCount.
        /// </summary>
        public bool IsRowEditable => Number <= Owner.MaxSignalsEnabledCount;

        public string CmdName
        {
            get { return Signal?.SignalName; }
            // An ordinally equal name is a no-op. A blank name throws, and so does a name already
            // used by another row in the owner's collection.
            set
            {
                if (string.CompareOrdinal(Signal.SignalName, value) == 0)
                    return;
                if (string.IsNullOrWhiteSpace(value))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.ValueCannotBeEmpty);
                if (Owner.TransmitterSignals.Any(x => x.CmdName == value))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.SameNameCommand);
                Signal.SignalName = value;
                OnPropertyChanged(nameof(CmdName));
                OnPropertyChanged(nameof(CmdNameChanged));
            }
        }

        public bool CmdNameChanged => Signal.SignalName_Param.IsChanged;

        /// <summary>
        /// A linked block takes precedence, and its bit is shown 1-based, so BlockBitIndex 0 is
        /// shown as 1. Otherwise a linked logic signal is shown with its FSAddress. With neither
        /// link the text is empty.
        /// </summary>
        public string BlockOrImosLink =>
            Signal.LinkedBlock != null ? string.Format(Resources.BlockLink0BlockBit1, Signal.LinkedBlock.Name, Signal.BlockBitIndex + 1) :
            Signal.LinkedImos != null ? string.Format("{0} {1}", Resources.LogicSignal, Signal.LinkedImos.FSAddress) :
            string.Empty;
        /// <summary>
        /// A circuit name is used only when the linked block is a CzgDigitalBlock, indexed by
        /// BlockBitIndex. Any other block falls through to the logic-signal check.
        /// </summary>
        public string InputName => Signal.LinkedBlock is CzgDigitalBlock block ? block.Circuits[Signal.BlockBitIndex].Name : Signal.LinkedImos != null ? Signal.LinkedImos.Name : string.Empty;

        public bool DigitalReceive
        {
            get { return Signal?.DigitalReceive ?? false; }
            set
            {
                // The write is ignored while the transmitter-level DigitalReceive is off.
                // DigitalReceiveEnabled is re-raised with the value.
                if (!Signal.Owner.Owner.UpaskDigitalSettings.Transmitter.DigitalReceive ||
                    value == Signal.DigitalReceive)
                    return;
                Signal.DigitalReceive = value;
                OnPropertyChanged(nameof(DigitalReceive));
                OnPropertyChanged(nameof(DigitalReceiveChanged));
                OnPropertyChanged(nameof(DigitalReceiveEnabled));
            }
        }

        public bool DigitalReceiveChanged => Signal.DigitalReceive_Param.IsChanged;

        public bool DigitalReceiveEnabled => Owner.DigitalReceiveColumnEnabled &&
                                       IsRowEditable;

        /// <summary>
        /// Any accepted change re-runs the owner's duplicate-priority check.
        /// </summary>
        public int Group
        {
            get { return Signal?.Group ?? 0; }
            set
            {
                if (value == Signal.Group)
                    return;
                Signal.Group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(GroupChanged));
                Owner.UpdateHasError();
            }
        }

        public bool GroupChanged => Signal.Group_Param.IsChanged;
        /// <summary>
        /// The function is read from MainViewModel.T200Static.Config rather than through the
        /// signal. Group is locked in HF transceive mode and on rows beyond the enabled limit.
        /// </summary>
        public bool GroupEnabled => MainViewModel.T200Static.Config.UpaskDigitalSettings.Function != UPASKFunction.HFTransceiveDigitalProcessingDevice &&
                                    IsRowEditable;

        public List<int> Priorities
        {
            get
            {
                var prs = MainViewModel.T200Static.Config.UpaskDigitalSettings.Transmitter;
                // Group 0 uses CountAPriorities and any other group uses CountBPriorities. A count
                // of 4 yields [1, 2, 3, 4].
                var countPr = Signal.Group == 0 ? prs.CountAPriorities : prs.CountBPriorities;
                return Enumerable.Range(1, countPr).ToList();
            }
        }

        public int Priority
        {
            get { return Signal?.Priority ?? 0; }
            set
            {
                // A value missing from the current group's Priorities list is silently ignored
                // rather than rejected with an exception.
                if (value == Signal.Priority
                    || !Priorities.Contains(value))
                    return;
                Signal.Priority = value;
                OnPropertyChanged(nameof(Priority));
                OnPropertyChanged(nameof(PriorityChanged));
                Owner.UpdateHasError();
            }
        }
        public bool PriorityChanged => Signal.Priority_Param.IsChanged;

        public int TransferDuration
        {
            // When there is no signal, the getter reports 50 and the setter does nothing.
            get { return Signal?.TransferDuration ?? 50; }
            set
            {
                if (Signal == null || value == Signal.TransferDuration)
                    return;
                // The bounds come from the owner's cached limitList, so OnUpdate must have run
                // first.
                var limit = Owner.limitList.TransferDurationLimit;
                if (value < limit.Min || value > limit.Max)
                    throw new System.ComponentModel.DataAnnotations.ValidationException(string.Format(Resources.TheValueMustBeInTheRange, limit.Min, limit.Max));
                Signal.TransferDuration = value;
                OnPropertyChanged(nameof(TransferDuration));
                OnPropertyChanged(nameof(TransferDurationChanged));
            }
        }

        public bool TransferDurationChanged => Signal.TransferDuration_Param.IsChanged;

        public bool InOut
        {
            get { return Signal?.InOut ?? false; }
            set
            {
                if (value == Signal.InOut)
                    return;
                Signal.InOut = value;
                OnPropertyChanged(nameof(InOut));
                OnPropertyChanged(nameof(InOutChanged));
            }
        }

        public bool InOutChanged => Signal.InOut_Param.IsChanged;

        public bool TrackingCmd
        {
            get { return Signal?.TrackingCmd ?? false; }
            // After the write, every row in the owner, this one included, re-raises its tracking
            // notifications rather than only this row.
            set
            {
                if (value == Signal.TrackingCmd)
                    return;
                Signal.TrackingCmd = value;
                foreach (var sgn in Owner.TransmitterSignals)
                    sgn.UpdateTrackingCmd();
            }
        }

        public bool TrackingCmdChanged => Signal.TrakingCmd_Param.IsChanged;



        /// <summary>
        /// Called by the TrackingCmd setter on each row to refresh the tracking value and its
        /// change marker.
        /// </summary>
        public void UpdateTrackingCmd()
        {
            OnPropertyChanged(nameof(TrackingCmd));
            OnPropertyChanged(nameof(TrackingCmdChanged));
        }

        /// <summary>
        /// Also refreshes DigitalReceiveEnabled alongside the link texts.
        /// </summary>
        public void UpdateBlockOrImosLink()
        {
            OnPropertyChanged(nameof(BlockOrImosLink));
            OnPropertyChanged(nameof(InputName));
            OnPropertyChanged(nameof(DigitalReceiveEnabled));
        }

        /// <summary>
        /// After disposal the getters fall back to their defaults because Signal is null.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Signal = null;
        }
    }
}
