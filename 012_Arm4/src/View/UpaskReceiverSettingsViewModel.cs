/*
 * Presents the UPASK receiver as two read-only frequency parameters plus an editable grid of its
 * signals. OnUpdate takes the receiver from the configuration, wraps each receiver signal in an
 * item that keeps a back reference to this view model, and raises a change notification for each
 * rebuilt property. SetReactionDelay needs OnUpdate to have run first. Each item forwards edits to
 * its model signal, validates them, and raises a paired Changed notification that exposes the
 * underlying parameter's IsChanged flag. Name uniqueness and the reassign number list are computed
 * across the owner's item collection. Dispose disposes every item before clearing the collection.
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

namespace Arm4.View
{
    class UpaskReceiverSettingsViewModel : ParametersViewModelBase
    {
        public UpaskReceiver Receiver { get; set; }

        public List<ParameterViewModelBase> Settings { get; protected set; }

        public ObservableCollection<UpaskReceiverSignalItem> ReceiverSignals { get; set; }
        public UPASKTypeBlock blockType;
        public bool Frequency1Visible { get; set; }
        public bool Frequency2Visible { get; set; }
        public bool DigitalTransColumnEnabled { get; set; }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Receiver = config.UpaskSettings.Receiver;
            Settings = new List<ParameterViewModelBase>();
            Settings.Add(new ParameterViewModel(Resources.Parameters, Resources.SequritySignalFrequency, Receiver.SecureSignalFreq, Resources.UnitHz) { Enabled = false });
            Settings.Add(new ParameterViewModel(Resources.Parameters, Resources.TelemechanicFrequency, Receiver.TelemechanicFreq, Resources.UnitHz) { Enabled = false });
            OnPropertyChanged("Settings");
            
            // Each item receives this view model as owner, which its name check and number list
            // rely on.
            ReceiverSignals = new ObservableCollection<UpaskReceiverSignalItem>(Receiver.Signals.Select(item => new UpaskReceiverSignalItem(this, item)));
            OnPropertyChanged("ReceiverSignals");

            //Common
            var transferMethod = config.UpaskSettings.TransferMethod;
            Frequency1Visible = false;
            // Frequency 1 is never shown. Frequency 2 is shown only for the two double-frequency
            // transfer methods.
            Frequency2Visible = transferMethod == TransferMethod.DoubleFrequencyProtectionChannel || transferMethod == TransferMethod.DoubleFrequencyTelemechanicChannel;
            OnPropertyChanged("Frequency1Visible");
            OnPropertyChanged("Frequency2Visible");

            // The digital transmission column is editable only when the receiver itself has
            // digital transmission on, which matches the guard in the item setter.
            DigitalTransColumnEnabled = Receiver.DigitalTrans;
            OnPropertyChanged("DigitalTransColumnEnabled");
        }

        /// <summary>
        /// Assigns the delay through each item's validating setter. Items that already hold the
        /// value are skipped. An out-of-range value throws on the first item whose delay differs,
        /// before that item is changed, so no signal ends up changed. Requires ReceiverSignals to
        /// have been built by OnUpdate.
        /// </summary>
        public void SetReactionDelay(int reactionDelay)
        {
            foreach (var signal in ReceiverSignals) signal.ReactionDelay = reactionDelay;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (Settings != null) Settings.Clear();
            Receiver = null;
            if (ReceiverSignals != null)
            {
                // Items are disposed before the collection is cleared, so each one drops its
                // reference to its model signal.
                foreach (var signal in ReceiverSignals) signal.Dispose();
                ReceiverSignals.Clear();
            }
        }
    }

    /// <summary>
    /// Wraps one receiver signal for grid binding. The owner supplies the sibling list used for the
    /// duplicate-name check and for the reassign number range.
    /// </summary>
    class UpaskReceiverSignalItem : ViewModelBase<UpaskReceiverSettingsViewModel>
    {
        public UpaskReceiverSignal Signal { get; private set; }

        public UpaskReceiverSignalItem(UpaskReceiverSettingsViewModel owner, UpaskReceiverSignal signal) : base(owner)
        {
            Signal = signal;
        }
        
        public int Number
        {
            // Signal indexes start at 0, so the first signal is shown as 1.
            get { return Signal.Index + 1; }
        }

        public string CmdName
        {
            get { return Signal.SignalName; }
            set
            {
                // An unchanged name returns first, so re-entering the current name never trips the
                // duplicate check below.
                if (String.CompareOrdinal(Signal.SignalName, value) == 0) return;
                if (String.IsNullOrWhiteSpace(value)) throw new ValidationException(Resources.ValueCannotBeEmpty);
                // The current name was ruled out above, so any match here belongs to another
                // signal. Names are compared with exact, case-sensitive string equality.
                if (Owner.ReceiverSignals.Any(x => x.CmdName == value)) throw new ValidationException(Resources.SameNameCommand);
                Signal.SignalName = value;
                OnPropertyChanged("CmdName");
                // Raising CmdNameChanged makes bindings re-read the parameter's IsChanged flag.
                OnPropertyChanged("CmdNameChanged");
            }
        }

        public bool CmdNameChanged
        {
            get { return Signal.SignalName_Param.IsChanged; }
        }

        public bool InOut
        {
            get { return Signal.InOut; }
            set
            {
                if (value == Signal.InOut) return;
                Signal.InOut = value;
                OnPropertyChanged("InOut");
                OnPropertyChanged("InOutChanged");
            }
        }

        public bool InOutChanged
        {
            get { return Signal.InOut_Param.IsChanged; }
        }

        public bool DigitalTransmission
        {
            get { return Signal.DigitalTransmission; }
            set
            {
                // The edit is ignored when digital transmission is off for the receiver reached
                // through the signal's owner chain, or when the value is unchanged.
                if (!Signal.Owner.Owner.UpaskSettings.Receiver.DigitalTrans || value == Signal.DigitalTransmission) return;
                Signal.DigitalTransmission = value;
                OnPropertyChanged("DigitalTransmission");
                OnPropertyChanged("DigitalTransmissionChanged");
            }
        }

        public bool DigitalTransmissionChanged
        {
            get { return Signal.DigitalTransmission_Param.IsChanged; }
        }

        public int CommandNumForReassign
        {
            get { return Signal.CommandNumForReassign; }
            set
            {
                // Negative numbers are clamped to 0, which CommandNumList shows as its blank first
                // entry.
                if (value < 0) value = 0;
                if (value == Signal.CommandNumForReassign) return;
                Signal.CommandNumForReassign = value;
                OnPropertyChanged("CommandNumForReassign");
                OnPropertyChanged("CommandNumForReassignChanged");
            }
        }

        public List<KeyValuePair<int, string>> CommandNumList
        {
            get
            {
                // The list is rebuilt on every read: entry 0 has an empty label, followed by 1 up
                // to the signal count. With 3 signals the list is 0 "", 1 "1", 2 "2", 3 "3".
                var list = new List<KeyValuePair<int, string>>();
                list.Add(new KeyValuePair<int, string>(0, String.Empty));
                list.AddRange(Enumerable.Range(1, Owner.ReceiverSignals.Count).Select(x => new KeyValuePair<int, string>(x, x.ToString())));
                return list;
            }
        }

        public bool CommandNumForReassignChanged
        {
            get { return Signal.CommandNumForReassign_Param.IsChanged; }
        }

        public int ReactionDelay
        {
            get { return Signal.ReactionDelay; }
            set
            {
                if (value == Signal.ReactionDelay) return;
                // The limit comes from the LZG configuration reached through the signal's owner
                // chain. Both bounds are inclusive, and the exception message carries them.
                var limit = Signal.Owner.Owner.LZGConfig.LimitsList.ReactionDelayLimit;
                if (value < limit.Min || value > limit.Max) throw new ValidationException(String.Format(Resources.TheValueMustBeInTheRange, limit.Min, limit.Max));
                Signal.ReactionDelay = value;
                OnPropertyChanged("ReactionDelay");
                OnPropertyChanged("ReactionDelayChanged");
            }
        }

        public bool ReactionDelayChanged
        {
            get { return Signal.ReactionDelay_Param.IsChanged; }
        }

        public int Frequency1
        {
            get { return Signal.Frequency1; }
        }

        public int Frequency2
        {
            get { return Signal.Frequency2; }
        }

        /// <summary>
        /// Frequencies are display-only, and this constant keeps their cells disabled.
        /// </summary>
        public bool FrequencyEnabled { get { return false; } }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // After disposal the signal reference is gone, so reading any signal-backed property
            // will throw.
            Signal = null;
        }
    }
}
