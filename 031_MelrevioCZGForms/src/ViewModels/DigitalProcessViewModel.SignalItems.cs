/*
 * Wraps the digital receiver and transmitter signals of the UPASK settings as editable grid rows
 * for DigitalProcessViewModel. Getters read the signal directly; each setter ignores a value equal
 * to the stored one and otherwise forwards the change to a matching Change method on the owner
 * view model, so the signal is never written here. Transmitter rows also derive display text for a
 * linked block bit or logic signal and the list of priorities valid for their group.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common.Dialogs;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.Properties;
using System.Windows.Forms;
using NLog;
using System.Globalization;

namespace Melrevio.CZGForms.ViewModels
{
    public class DigitalReceiverSignalItem
    {
        private readonly DigitalProcessViewModel _ownerViewModel;
        public UpaskReceiverSignal Signal;

        public DigitalReceiverSignalItem(DigitalProcessViewModel viewModel, UpaskReceiverSignal signal)
        {
            _ownerViewModel = viewModel;
            Signal = signal;
        }

        /// <summary>
        /// Signal indexes are zero-based; the row shows a one-based number.
        /// </summary>
        public int Number { get { return Signal.Index + 1; } }

        public string CmdName 
        {
            get { return Signal.SignalName; }
            set
            {
                if (value == Signal.SignalName) return;

                _ownerViewModel.ChangeReceiverSignalName(Signal, value);
            }
        }

        public bool InOut
        {
            get { return Signal.InOut; }
            set
            {
                if (value == Signal.InOut) return;

                _ownerViewModel.ChangeReceiverSignalInOut(Signal, value);
            }
        }

        public int ReactionDelay
        {
            get { return Signal.ReactionDelay; }
            set
            {
                if (value == Signal.ReactionDelay) return;

                _ownerViewModel.ChangeReceiverSignalReactionDelay(Signal, value);
            }
        }

        public bool DigitalTransmission
        {
            get { return Signal.DigitalTransmission; }
            set
            {
                if (value == Signal.DigitalTransmission) return;

                _ownerViewModel.ChangeReceiverSignalDigitalTransmission(Signal, value);
            }
        }

        public int CommandNumForReassign
        {
            get { return Signal.CommandNumForReassign; }
            set
            {
                if (value == Signal.CommandNumForReassign) return;

                _ownerViewModel.ChangeReceiverCommandNumForReassign(Signal, value);
            }
        }
    }

    public class DigitalTransmitterSignalItem
    {
        private readonly DigitalProcessViewModel _ownerViewModel;

        private UpaskTransmitterSignal Signal;

        /// <summary>
        /// Priorities offered for this signal's group: group 0 uses the A count, any other group
        /// the B count. With CountBPriorities 4, a group 1 signal gets 1, 2, 3, 4.
        /// </summary>
        public List<int> Priorities
        {
            get
            {
                // Returns an empty list instead of failing when the owner, configuration or
                // transmitter settings are missing.
                if (_ownerViewModel?.CzgConfig?.UpaskDigitalSettings?.Transmitter == null)
                    return new List<int>();

                var settings = _ownerViewModel.CzgConfig.UpaskDigitalSettings.Transmitter;
                var countPriorities = (Signal.Group == 0 ? settings.CountAPriorities : settings.CountBPriorities);
                return Enumerable.Range(1, countPriorities).ToList();
            }
        }

        public DigitalTransmitterSignalItem(DigitalProcessViewModel viewModel, UpaskTransmitterSignal signal)
        {
            _ownerViewModel = viewModel;
            Signal = signal;
        }

        public int Number { get { return Signal.Index + 1; } }

        public string CmdName
        {
            get { return Signal.SignalName; }
            set
            {
                if (value == Signal.SignalName) return;

                _ownerViewModel.ChangeTransmitterSignalCmdName(Signal, value);
            }
        }

        public string BlockOrImosLink
        {
            get
            {
                // A linked block wins over a logic signal link; the block bit is shown one-based,
                // so BlockBitIndex 0 reads as bit 1. With neither link, the text is empty.
                return Signal.LinkedBlock != null ? string.Format(CultureInfo.CurrentCulture, Resources.TransmitterSignalItem_BlockLink_Block_Bit, Signal.LinkedBlock.Name, Signal.BlockBitIndex + 1) :
                    (Signal.LinkedImos != null) ? string.Format(Resources.TransmitterSignalItem_LogicSignal__0__, Signal.LinkedImos.FSAddress) :
                    string.Empty;
            }
        }

        public string InputName
        {
            get
            {
                // Only a digital block supplies a circuit name, taken from the circuit at
                // BlockBitIndex. Any other block falls through to the logic signal name, or to
                // empty text.
                var blockDig = Signal.LinkedBlock as CzgDigitalBlock;
                return blockDig != null ? blockDig.Circuits[Signal.BlockBitIndex].Name
                  : (Signal.LinkedImos != null) ? Signal.LinkedImos.Name
                  : string.Empty;
            }
        }

        public bool InOut
        {
            get { return Signal.InOut; }
            set
            {
                if (value == Signal.InOut) return;

                _ownerViewModel.ChangeTransmitterSignalInOut(Signal, value);
            }
        }

        public int Group
        {
            get { return Signal.Group; }
            set
            {
                // Values pushed while the owner is updating are ignored, so refreshing the rows
                // issues no group change command.
                if (_ownerViewModel.IsUpdating || Signal.Group == value) return;

                _ownerViewModel.ChangeTransmitterSignalGroup(Signal, value);
            }
        }

        public int Priority
        {
            get { return Signal.Priority; }
            set
            {
                // Same as Group: no priority change command is issued while the owner is updating.
                if (_ownerViewModel.IsUpdating || Signal.Priority == value) return;

                _ownerViewModel.ChangeTransmitterSignalPriority(Signal, value);
            }
        }

        public int TransferDuration
        {
            get { return Signal.TransferDuration; }
            set
            {
                if (value == Signal.TransferDuration) return;

                _ownerViewModel.ChangeTransmitterSignalTransferDuration(Signal, value);
            }
        }

        public bool TrackingCommand
        {
            get { return Signal.TrackingCmd; }
            set
            {
                if (value == Signal.TrackingCmd) return;

                _ownerViewModel.ChangeTransmitterSignalTrackingCmd(Signal, value);
                // Rebuilds the rows after the tracking command flag changes, so the grid shows the
                // stored state.
                _ownerViewModel.Update();
            }
        }

        public bool DigitalReceive
        {
            get { return Signal.DigitalReceive; }
            set
            {
                if (value == Signal.DigitalReceive) return;

                _ownerViewModel.ChangeTransmitterSignalDigitalRecieve(Signal, value);
            }
        }

        /// <summary>
        /// Fixed caption for the row's link selection button.
        /// </summary>
        public string BtnLinkText { get { return "..."; } }
    }
}
