/*
 * These view models edit the receiver side of the digital settings. On each update the owner
 * rebuilds two things from the configuration: a settings list, whose rows depend on whether the
 * function is HFTransceiveDigitalProcessingDevice, and one row item per receiver signal. Each row
 * item reads three things from its owner: the enabled-signal limit, the digital-transmission
 * column flag, and the sibling rows used for name checks. Every row setter writes straight to the
 * underlying signal. It then raises notifications for both the value and its "Changed" companion,
 * which mirrors that parameter's IsChanged.
 */
using Cfg.Properties;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Telerik.Windows.Controls;

using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Arm4.View
{
    internal class UpaskDigitalReceiverSettingsViewModel : ParametersViewModelBase
    {
        public UPASKTypeBlock blockType;
        public UpaskReceiver Receiver { get; set; }
        public List<ParameterViewModelBase> Settings { get; protected set; }
        public ObservableCollection<UpaskDigitalReceiverSignalItem> ReceiverSignals { get; set; }
        public DelegateCommand SetReactionDelayAllCommand { get; set; }
        public bool DigitalTransmissionColumnEnabled { get; set; }
        /// <summary>
        /// A row is editable only while its 1-based Number does not exceed this count.
        /// </summary>
        public int MaxSignalsEnabledCount;
        public UpaskDigitalReceiverSettingsViewModel()
        {
            SetReactionDelayAllCommand = new DelegateCommand(SetReactionDelayCommand);
        }

        /// <summary>
        /// SetMaxEnabledSignalCount runs before MaxEnabledSignalsCount is read, so the count
        /// reflects the current configuration. These are plain auto-properties, so the
        /// notifications raised here are what make bindings pick up the new collection and flag.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            Receiver = config.UpaskDigitalSettings.Receiver;
            Settings = new List<ParameterViewModelBase>();
            // In HF transceive mode the receiver-on checkbox is left out and a command-count
            // choice is shown instead.
            bool isHFPP = config.UpaskDigitalSettings.Function == UPASKFunction.HFTransceiveDigitalProcessingDevice;
            if (!isHFPP)
                Settings.Add(new BoolParameterCheckBoxViewModel(Receiver.IsOn_Param, Resources.Parameters, Resources.ReceiverOn, string.Empty) { Enabled = true });
            Settings.Add(new BoolParameterCheckBoxViewModel(Receiver.DigitalTrans_Param, Resources.Parameters, Resources.DigitalTransmission, string.Empty) { Enabled = true });
            if (isHFPP)
                Settings.Add(new ParameterComboBoxViewModel<int>(Receiver.CommandCount_Param, DigitalProcessingData.DefaultCommandCount.ToList(), Resources.Parameters, Resources.HfppCommandCount, null, string.Empty) { Enabled = true });

            config.UpaskDigitalSettings.DigitalProcessParams.SetMaxEnabledSignalCount();
            MaxSignalsEnabledCount = config.UpaskDigitalSettings.DigitalProcessParams.MaxEnabledSignalsCount;
            ReceiverSignals = new ObservableCollection<UpaskDigitalReceiverSignalItem>(Receiver.Signals.Select(item => new UpaskDigitalReceiverSignalItem(this, item)));
            OnPropertyChanged(nameof(ReceiverSignals));
            // The column flag is a copy of Receiver.DigitalTrans taken at update time.
            DigitalTransmissionColumnEnabled = Receiver.DigitalTrans;
            OnPropertyChanged(nameof(DigitalTransmissionColumnEnabled));
        }

        /// <summary>
        /// The command argument is ignored. The value always comes from
        /// Receiver.ReactionDelayAllCommand.
        /// </summary>
        public void SetReactionDelayCommand(object obj)
        {
            SetReactionDelay(Receiver.ReactionDelayAllCommand);
        }

        /// <summary>
        /// Each row is set through its own setter, so the range check applies. An out-of-range
        /// value throws on the first row whose delay differs, and the loop stops there.
        /// </summary>
        public void SetReactionDelay(int reactionDelay)
        {
            foreach (var pulse in ReceiverSignals)
                pulse.ReactionDelay = reactionDelay;
        }

        /// <summary>
        /// The base is disposed first. Then the settings are cleared, the receiver reference is
        /// dropped, and each row item is disposed before the collection is emptied.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Settings?.Clear();
            Receiver = null;
            if (ReceiverSignals != null)
            {
                foreach (var s in ReceiverSignals)
                    s.Dispose();
                ReceiverSignals.Clear();
            }
        }
    }


    internal class UpaskDigitalReceiverSignalItem : ViewModelBase<UpaskDigitalReceiverSettingsViewModel>
    {
        public UpaskReceiverSignal Signal { get; private set; }
        public UpaskDigitalReceiverSignalItem(UpaskDigitalReceiverSettingsViewModel owner, UpaskReceiverSignal signal)
             : base(owner)
        {
            Signal = signal;
        }

        /// <summary>
        /// Index 0 gives 1. A null Signal makes the sum null, so the result falls back to 1.
        /// </summary>
        public int Number => Signal?.Index + 1 ?? 1;

        /// <summary>
        /// With MaxSignalsEnabledCount of 8, rows 1 to 8 are editable and row 9 is not.
        /// </summary>
        public bool IsRowEditable => Number <= Owner.MaxSignalsEnabledCount;

        public string CmdName
        {
            get { return Signal?.SignalName; }
            // An ordinally equal name is a no-op. A blank name throws, and so does a name already
            // used by another row. The row itself cannot match, because its own name already
            // differs ordinally.
            set
            {
                if (string.CompareOrdinal(Signal.SignalName, value) == 0)
                    return;
                if (string.IsNullOrWhiteSpace(value))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.ValueCannotBeEmpty);
                if (Owner.ReceiverSignals.Any(x => x.CmdName == value))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(Resources.SameNameCommand);
                Signal.SignalName = value;
                OnPropertyChanged(nameof(CmdName));
                OnPropertyChanged(nameof(CmdNameChanged));
            }
        }

        public bool CmdNameChanged => Signal.SignalName_Param.IsChanged;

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

        public bool DigitalTransmission
        {
            get
            {
                return Signal?.DigitalTransmission ?? false;
            }
            set
            {
                // The write is ignored while the receiver-level DigitalTrans is off; the
                // configuration is reached through the signal's owners. DigitalTransmissionEnabled
                // is also re-raised so the cell's editability refreshes.
                if (!Signal.Owner.Owner.UpaskDigitalSettings.Receiver.DigitalTrans ||
                    value == Signal.DigitalTransmission)
                    return;
                Signal.DigitalTransmission = value;
                OnPropertyChanged(nameof(DigitalTransmission));
                OnPropertyChanged(nameof(DigitalTransmissionChanged));
                OnPropertyChanged(nameof(DigitalTransmissionEnabled));
            }
        }

        public bool DigitalTransmissionChanged => Signal.DigitalTransmission_Param.IsChanged;

        /// <summary>
        /// A cell is editable only when the column flag is on and the row is within the
        /// enabled-signal limit.
        /// </summary>
        public bool DigitalTransmissionEnabled => Owner.DigitalTransmissionColumnEnabled &&
                                                                     IsRowEditable;

        public int CommandNumForReassign
        {
            get { return Signal?.CommandNumForReassign ?? 0; }
            set
            {
                // Negative input is clamped to 0, so -3 stores 0, which CommandNumList shows as
                // its blank entry.
                if (value < 0)
                    value = 0;
                if (value == Signal.CommandNumForReassign)
                    return;
                Signal.CommandNumForReassign = value;
                OnPropertyChanged(nameof(CommandNumForReassign));
                OnPropertyChanged(nameof(CommandNumForReassignChanged));
            }
        }

        /// <summary>
        /// A fresh list is built on each read. With 4 signals it holds (0,""), (1,"1"), (2,"2"),
        /// (3,"3") and (4,"4").
        /// </summary>
        public List<KeyValuePair<int, string>> CommandNumList => new List<KeyValuePair<int, string>>(new[] { new KeyValuePair<int, string>(0, string.Empty) }).Concat(Enumerable.Range(1, Owner.ReceiverSignals.Count).Select(x => new KeyValuePair<int, string>(x, x.ToString()))).ToList();

        public bool CommandNumForReassignChanged => Signal.CommandNumForReassign_Param.IsChanged;

        public int ReactionDelay
        {
            get { return Signal?.ReactionDelay ?? 0; }
            set
            {
                if (value == Signal.ReactionDelay)
                    return;
                // The bounds come from ReactionDelayLimit and are inclusive. A value outside them
                // throws, and the signal is left unchanged.
                var limit = Signal.Owner.Owner.LZGConfig.LimitsList.ReactionDelayLimit;
                if (value < limit.Min || value > limit.Max)
                    throw new System.ComponentModel.DataAnnotations.ValidationException(string.Format(Resources.TheValueMustBeInTheRange, limit.Min, limit.Max));

                Signal.ReactionDelay = value;
                OnPropertyChanged(nameof(ReactionDelay));
                OnPropertyChanged(nameof(ReactionDelayChanged));
            }
        }

        public bool ReactionDelayChanged => Signal.ReactionDelay_Param.IsChanged;

        /// <summary>
        /// Dropping the signal reference makes the getters fall back to their defaults after
        /// disposal.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Signal = null;
        }
    }
}
