/*
 * Edits the receiver, transmitter and per-signal settings of the UPASK block in the current
 * configuration, turning each edit into a command object instead of writing properties directly.
 * Every public Change method follows the same path: reject a null target, return early when the
 * value would not change, ask the UpaskSettingsCommand factory for a command (often with a
 * localized description built around Resources.Transceiver), and run it through ExecuteCommand
 * inherited from ViewModelBase. Some methods then ask the view to redraw, either through
 * RequestUpdateView or by casting the view to UPASKSettingsForm. Update rebuilds the two signal
 * item lists from CzgConfig, and the name-change methods read those lists when checking for
 * duplicate names.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2;
using System.Globalization;
using System.Collections.ObjectModel;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGForms.Views;
using Melrevio.CZGForms.Properties;
using System.Linq;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib;

namespace Melrevio.CZGForms.ViewModels
{
    /// <summary>
    /// CzgConfig, Update, RegisterCommandSuite and ExecuteCommand come from ViewModelBase, so the
    /// configuration being edited and the way commands are run are decided by the base class.
    /// </summary>
    public class UPASKViewModel : ViewModelBase
    {
        /// <summary>
        /// Starts false; within this class it is only written, in the constructor.
        /// </summary>
        public bool IsUpdating { get; set; }

        /// <summary>
        /// The one factory for every settings command built here; it is registered with the base
        /// class so that ExecuteCommand can run its commands.
        /// </summary>
        private readonly UpaskSettingsCommand _settingsCommand;
        /// <summary>
        /// Receives redraw requests after edits that change what other controls show; three
        /// transmitter-signal methods also require it to be a UPASKSettingsForm.
        /// </summary>
        private readonly IUPASKSettingsView _view;
        /// <summary>
        /// Backing lists that Update clears and refills; they stay the same instances for the whole
        /// lifetime of the view model.
        /// </summary>
        private readonly List<ReceiverSignalItem> _receiverSignalItems;
        private readonly List<TransmitterSignalItem> _transmitterSignalItems;

        /// <summary>
        /// These wrappers are created once over the backing lists, so callers holding them see each
        /// rebuild by Update without the properties being reassigned.
        /// </summary>
        public ReadOnlyCollection<ReceiverSignalItem> ReceiverSignalItems { get; private set; }
        public ReadOnlyCollection<TransmitterSignalItem> TransmitterSignalItems { get; private set; }

        public UPASKViewModel(IUPASKSettingsView view) 
        {
            IsUpdating = false;


            _view = view;
            _settingsCommand = new UpaskSettingsCommand();
            // Registration happens in the constructor so the command suite is known to the base
            // before any Change method calls ExecuteCommand.
            RegisterCommandSuite(_settingsCommand);

            _receiverSignalItems = new List<ReceiverSignalItem>();
            _transmitterSignalItems = new List<TransmitterSignalItem>();
            // AsReadOnly wraps the list instead of copying it, which is why Update can refill the
            // lists in place.
            ReceiverSignalItems = _receiverSignalItems.AsReadOnly();
            TransmitterSignalItems = _transmitterSignalItems.AsReadOnly();
        }


        #region ReceiverCommands

        /// <summary>
        /// Toggles whether the receiver is on; no view refresh follows, unlike the bandwidth and
        /// telemechanic changes.
        /// </summary>
        public void ChangeReceiverIsOn(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            // Returning when the flag already matches keeps a no-op from being executed as a
            // command.
            if (Receiver.IsOn == newValue) return;
            // The description is the resource format string with Resources.Transceiver
            // substituted, formatted with the current UI culture.
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverIsOn_CreateCommand(
                Receiver,
                newValue, string.Format(CultureInfo.CurrentCulture,
                Resources.UpaskSettingsCommand_ChangeUpaskRecieverIsOn, Resources.Transceiver)));
        }

        /// <summary>
        /// A bandwidth change is followed by a view refresh; the refresh comes after ExecuteCommand
        /// so the view reads the value the command has already set.
        /// </summary>
        public void ChangeReceiverNominalBandwidth(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.NominalBandwidth == newValue) return;

            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverNominalBandwidth_CreateCommand(Receiver, newValue));

            _view.RequestUpdateView();

        }

        /// <summary>
        /// Same pattern as the bandwidth change: exact integer comparison, command, then a redraw
        /// request.
        /// </summary>
        public void ChangeReceiverTelemechanic(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.Telemechanic == newValue) return;

            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverTelemechanic_CreateCommand(Receiver, newValue));

            _view.RequestUpdateView();

        }

        /// <summary>
        /// Handles a transmitter field despite its place in the receiver region; it follows the
        /// same compare, execute and refresh steps.
        /// </summary>
        public void ChangeTransmitterTelemechanic(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.Telemechanic == newValue) return;

            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterTelemechanic_CreateCommand(transmitter, newValue));

            _view.RequestUpdateView();

        }

        /// <summary>
        /// Floating-point values are compared with a tolerance instead of by exact equality, so
        /// tiny editor round-off does not create a command.
        /// </summary>
        public void ChangeReceiverCentralFreq(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            // The difference is rounded to Features.DoubleParameterPrecision decimals and the edit
            // is skipped if its magnitude is below 0.1. For example, with two decimals, 100.00
            // against 100.05 gives 0.05, which is skipped, while 100.00 against 100.15 gives 0.15,
            // which becomes a command.
            if (Math.Abs(Math.Round(Receiver.CentralFreq - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverCentralFreq_CreateCommand(Receiver, newValue, string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverCentralFreq, Resources.Transceiver)));
        }

        /// <summary>
        /// An integer value compared exactly; no description string or refresh is passed for this
        /// command.
        /// </summary>
        public void ChangeReceiverTelemechanicFreq(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.TelemechanicFreq == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverTelemechanicFreq_CreateCommand(Receiver, newValue));
        }

        /// <summary>
        /// Uses the same 0.1 tolerance after rounding as the other double-valued receiver settings.
        /// </summary>
        public void ChangeReceiverSensitivity(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Math.Abs(Math.Round(Receiver.Sensitivity - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSensitivity_CreateCommand(Receiver, newValue));
        }

        public void ChangeReceiverSpectrumIsInverse(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.SpectrumIsInverse == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSpectrumIsInverse_CreateCommand(Receiver, newValue));
        }

        public void ChangeReceiverAttenuatorIsOn(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.AttenuatorIsOn == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverAttenuatorIsOn_CreateCommand(Receiver, newValue));
        }

        /// <summary>
        /// The current value is read from ReceiverLevel and compared to newValue with the shared
        /// tolerance.
        /// </summary>
        public void ChangeReceiverLevelControl(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Math.Abs(Math.Round(Receiver.ReceiverLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverLevelControl_CreateCommand(Receiver, newValue));
        }

        public void ChangeReceiverSecureSignalFreq(UpaskReceiver Receiver, int newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.SecureSignalFreq == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSecureSignalFreq_CreateCommand(Receiver, newValue));
        }

        /// <summary>
        /// A double-valued threshold with a localized description; like the other tolerance checks,
        /// changes under 0.1 after rounding are ignored.
        /// </summary>
        public void ChangeReceiverSecureSignStockWarningLevel(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Math.Abs(Math.Round(Receiver.SecureSignStockWarningLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSecureSignStockWarningLevel_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSecureSignStockWarningLevel,
                Resources.Transceiver)));
        }

        /// <summary>
        /// Uses the same tolerance rule and description format as the secure-signal warning level.
        /// </summary>
        public void ChangeReceiverWarningSignalNoiseLevel(UpaskReceiver Receiver, double newValue)
        {

            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Math.Abs(Math.Round(Receiver.WarningSignalNoiseLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverWarningSignalNoiseLevel_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverWarningSignalNoiseLevel,
                Resources.Transceiver)));
        }

        public void ChangeReceiverBlockSignalNoiseLevel(UpaskReceiver Receiver, double newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Math.Abs(Math.Round(Receiver.BlockSignalNoiseLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverBlockSignalNoiseLevel_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverBlockSignalNoiseLevel,
                Resources.Transceiver)));
        }

        /// <summary>
        /// A boolean edit with a description but no view refresh.
        /// </summary>
        public void ChangeReceiverIsBlocked(UpaskReceiver Receiver, bool newValue)
        {

            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.IsBlocked == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverIsBlocked_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverIsBlocked,
                Resources.Transceiver)));
        }

        /// <summary>
        /// Transmitter flag edited here; the description comes from the transmitter-specific
        /// resource string.
        /// </summary>
        public void ChangeTransmitterDigitalRecieve(UpaskTransmitter trans, bool newValue)
        {
            if (trans == null) throw new ArgumentNullException("trans");
            if (trans.DigitalReceive == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterDigitalRecieve_CreateCommand(trans, newValue,
                    string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterDigitalRecieve,
                    Resources.Transceiver)));
        }

        public void ChangeTransmitterOutLevelControl(UpaskTransmitter trans, bool newValue)
        {
            if (trans == null) throw new ArgumentNullException("trans");
            if (trans.OutLevelControl == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterOutLevelControl_CreateCommand(trans, newValue));
        }

        /// <summary>
        /// Receiver flag counterpart of the transmitter digital-receive edit, with its own
        /// description.
        /// </summary>
        public void ChangeReceiverDigitalTrans(UpaskReceiver Receiver, bool newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.DigitalTrans == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverDigitalTrans_CreateCommand(Receiver, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverDigitalTrans, 
                Resources.Transceiver)));
        }

        /// <summary>
        /// Defaults are applied on every call, with no equality check, always for
        /// UPASKTypeBlock.Upask. Each call therefore adds a command, and the view is refreshed
        /// afterwards.
        /// </summary>
        public void ChangeReceiverSignalsDefault(UpaskReceiverSignalList signals)
        {
            // Only the list is validated; its contents are passed on to the command factory
            // unchanged.
            if (signals == null) throw new ArgumentNullException("signals");
            // Executes even if the signals already hold their default values, so every call
            // produces a command.
            ExecuteCommand(_settingsCommand.SetUpaskReceiverDefaultValues_CreateCommand(signals, UPASKTypeBlock.Upask));

            _view.RequestUpdateView();
        }

        #endregion



        #region TransmitterCommands

        /// <summary>
        /// A boolean transmitter edit with a localized description and no refresh.
        /// </summary>
        public void ChangeTransmitterIsOn(UpaskTransmitter transmitter, bool newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.IsOn == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterIsOn_CreateCommand(transmitter, newValue,
                    string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterIsOn,
                    Resources.Transceiver)));
        }

        /// <summary>
        /// Like the receiver bandwidth, a change here is followed by a redraw request.
        /// </summary>
        public void ChangeTransmitterNominalBandwidth(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.NominalBandwidth == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterNominalBandwidth_CreateCommand(transmitter, newValue));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// An integer level compared exactly, then refreshed in the view after the command runs.
        /// </summary>
        public void ChangeTransmitterSecureSignCmdLevel(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.SecureSignCmdLevel == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSecureSignCmdLevel_CreateCommand(transmitter, newValue));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// Same tolerance rule as the receiver central frequency: differences under 0.1 after
        /// rounding are dropped.
        /// </summary>
        public void ChangeTransmitterCentralFreq(UpaskTransmitter transmitter, double newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (Math.Abs(Math.Round(transmitter.CentralFreq - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterCentralFreq_CreateCommand(transmitter, newValue, string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterCentralFreq, Resources.Transceiver)));
        }

        public void ChangeTransmitterSpectrumIsInverse(UpaskTransmitter transmitter, bool newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.SpectrumIsInverse == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSpectrumIsInverse_CreateCommand(transmitter, newValue));
        }

        /// <summary>
        /// The stored value is read from CmdLevel and compared with the shared tolerance before a
        /// command is built.
        /// </summary>
        public void ChangeTransmitterCmdLevelControl(UpaskTransmitter transmitter, double newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (Math.Abs(Math.Round(transmitter.CmdLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterCmdLevelControl_CreateCommand(transmitter, newValue));
        }

        public void ChangeTransmitterAlarmSecureSignLevel(UpaskTransmitter transmitter, double newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (Math.Abs(Math.Round(transmitter.AlarmSecureSignLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterAlarmSecureSignLevel_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterAlarmSecureSignLevel,
                Resources.Transceiver)));
        }

        /// <summary>
        /// The description is built from Resources.UpaskFaultSecureSignalLevel instead of a
        /// UpaskSettingsCommand_ resource.
        /// </summary>
        public void ChangeTransmitterFaultSecureSignalLevel(UpaskTransmitter transmitter, double newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (Math.Abs(Math.Round(transmitter.FaultSecureSignalLevel - newValue, Features.DoubleParameterPrecision)) < 0.1) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterFaultSecureSignalLevel_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskFaultSecureSignalLevel,
                Resources.Transceiver)));
        }

        /// <summary>
        /// Exact integer comparison; no description or refresh is supplied.
        /// </summary>
        public void ChangeTransmitterSecureSignalFreq(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.SecureSignalFreq == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSecureSignalFreq_CreateCommand(transmitter, newValue));
        }

        /// <summary>
        /// Changing this flag triggers a redraw after the command, so controls that depend on it
        /// are re-read.
        /// </summary>
        public void ChangeTransmitterTrackingCmdWithoutLimit(UpaskTransmitter transmitter, bool newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.TrackingCmdWithoutLimit == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterTrackingCmdWithoutLimit_CreateCommand(transmitter, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterTrackingCmdWithoutLimit, 
                Resources.Transceiver)));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// Exact comparison on the transmitter's TelemechanicFreq before the factory builds the
        /// command.
        /// </summary>
        public void ChangeTransmitterTelemechanicFreq(UpaskTransmitter transmitter, int newValue)
        {
            if (transmitter == null) throw new ArgumentNullException("transmitter");
            if (transmitter.TelemechanicFreq == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTelemechanicFreq_CreateCommand(transmitter, newValue));
        }

        /// <summary>
        /// Same as the receiver defaults: applied unconditionally for UPASKTypeBlock.Upask, then the
        /// view is refreshed.
        /// </summary>
        public void ChangeTransmitterSignalsDefault(UpaskTransmitterSignalList signals)
        {
            // Only the list is checked for null; its contents go to the command factory unchanged.
            if (signals == null) throw new ArgumentNullException("signals");
            ExecuteCommand(_settingsCommand.SetUpaskTransmitterDefaultValues_CreateCommand(signals, UPASKTypeBlock.Upask));
            _view.RequestUpdateView();
        }
        #endregion


        #region ReceiverSignalCommands

        /// <summary>
        /// Renames a receiver signal only when the new name is non-blank, differs from the current
        /// one and is not already used by any receiver signal item.
        /// </summary>
        public void ChangeReceiverSignalName(UpaskReceiverSignal signal, string newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            // The first and third tests reject null, empty and whitespace-only input;
            // CompareOrdinal makes the difference test case-sensitive. A rejected name is dropped
            // silently, and a name with leading or trailing spaces is kept as given.
            if (!string.IsNullOrEmpty(newValue) && string.CompareOrdinal(signal.SignalName, newValue) != 0 && !string.IsNullOrEmpty(newValue.Trim()))
            {
                // Duplicates are found by exact, case-sensitive comparison against CmdName in the
                // items built by Update, so the check sees only signals present at the last
                // Update.
                if (ReceiverSignalItems.Any(x => x.CmdName == newValue))
                {
                    // On a duplicate the user gets an error message and no command is executed.
                    Common.Common.ShowError(Resources.UPASKViewModel_SameNameCommand);
                }
                else
                    ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalCmdName_CreateCommand(signal, newValue, string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalCmdName, Resources.Transceiver)));
            }
        }

        /// <summary>
        /// A boolean signal edit with a localized description; no refresh follows.
        /// </summary>
        public void ChangeReceiverSignalInOut(UpaskReceiverSignal signal, bool newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.InOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalInOut_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalInOut,
                Resources.Transceiver)));
        }

        /// <summary>
        /// Exact boolean comparison before the command is built.
        /// </summary>
        public void ChangeReceiverSignalDigitalTransmission(UpaskReceiverSignal signal, bool newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.DigitalTransmission == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalDigitalTransmission_CreateCommand(signal, newValue,
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalDigitalTransmission, 
                Resources.Transceiver)));
        }

        /// <summary>
        /// Transmitter signal flag placed in the receiver-signal region; same compare-then-execute
        /// pattern.
        /// </summary>
        public void ChangeTransmitterSignalDigitalRecieve(UpaskTransmitterSignal signal, bool newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.DigitalReceive == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalDigitalRecieve_CreateCommand(signal, newValue,
                        string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalDigitalRecieve,
                        Resources.Transceiver)));
        }

        /// <summary>
        /// An integer per-signal value; the view is refreshed after the command because other
        /// displayed values may depend on it.
        /// </summary>
        public void ChangeReceiverCommandNumForReassign(UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.CommandNumForReassign == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverCommandNumForReassign_CreateCommand(signal, newValue,
                        string.Format(CultureInfo.CurrentCulture, Resources.UpaskReassigningCmdChanging,
                        Resources.Transceiver)));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// The refresh after the command lets the view show the new delay.
        /// </summary>
        public void ChangeReceiverSignalReactionDelay(UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.ReactionDelay == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalReactionDelay_CreateCommand(signal, newValue,
                        string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelay,
                        Resources.Transceiver)));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// Applies one delay to every signal in the list through a single command.
        /// </summary>
        public void ChangeReceiverSignalReactionDelayForAll(UpaskReceiverSignalList signals, int newValue)
        {
            if (signals == null) throw new ArgumentNullException("signals");
            // There is no comparison with the current delays, so every call produces a command,
            // even when all signals already hold newValue.
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalReactionDelayForAll_CreateCommand(signals, newValue,
                        string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskRecieverSignalReactionDelayForAll,
                        Resources.Transceiver)));

            _view.RequestUpdateView();
        }

        /// <summary>
        /// Both the receiver and the signal go to the factory; the null test and the equality test
        /// look only at the signal.
        /// </summary>
        public void ChangeReceiverSignalFreq1(UpaskReceiver Receiver, UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("signal");
            if (signal.Frequency1 == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalFrequency1_CreateCommand(Receiver, signal, newValue));
        }

        /// <summary>
        /// Same as Frequency1 but for the signal's second frequency.
        /// </summary>
        public void ChangeReceiverSignalFreq2(UpaskReceiver Receiver, UpaskReceiverSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("Receiver");
            if (signal.Frequency2 == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalFrequency2_CreateCommand(Receiver, signal, newValue));
        }
        /// <summary>
        /// The time is a byte, so callers can pass only values from 0 to 255; the change is
        /// refreshed in the view.
        /// </summary>
        public void ChangeSignalNoiseBlockingTime(UpaskReceiver Receiver, byte newValue)
        {
            if (Receiver == null) throw new ArgumentNullException("Receiver");
            if (Receiver.SignalNoiseBlockingTime == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskReceiverSignalNoiseBlockingTime_CreateCommand(Receiver, newValue, 
                 string.Format(CultureInfo.CurrentCulture, Resources.UpaskSignalNoiseBlockingTimeChanging, 
                 Resources.Transceiver)));

            _view.RequestUpdateView();
        }


        #endregion

        #region TransmitterSignalCommands

        /// <summary>
        /// Transmitter counterpart of the receiver rename: blank, unchanged or duplicate names
        /// produce no command.
        /// </summary>
        public void ChangeTransmitterSignalCmdName(UpaskTransmitterSignal signal, string newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            // Here whitespace-only names are rejected by comparing the trimmed text with
            // string.Empty, which matches the IsNullOrEmpty test on the receiver side once null is
            // ruled out.
            if (!string.IsNullOrEmpty(newValue) && string.CompareOrdinal(signal.SignalName, newValue) != 0 && newValue.Trim() != string.Empty)
            {
                // Duplicate names are looked up in the transmitter items from the last Update, by
                // exact case-sensitive match on CmdName.
                if(TransmitterSignalItems.Any(x=>x.CmdName == newValue))
                {
                    Common.Common.ShowError(Resources.UPASKViewModel_SameNameCommand);
                }
                else
                    ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalCmdName_CreateCommand(signal, newValue, string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalCmdName, Resources.Transceiver)));
            }
            
        }

        /// <summary>
        /// A boolean signal edit with a localized description; no refresh follows.
        /// </summary>
        public void ChangeTransmitterSignalInOut(UpaskTransmitterSignal signal, bool newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            if (signal.InOut == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalInOut_CreateCommand(signal, newValue, string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalInOut, Resources.Transceiver)));
        }



        /// <summary>
        /// Links the signal's input to either a block bit or an IMOS object; passing null for both
        /// clears the link.
        /// </summary>
        public void ChangeTransmitterSignalBlockLink(UpaskTransmitterSignal signal, CzgBlock2 block, int bitIndex, CzgImos2 imos)
        {
            if (signal == null)  throw new ArgumentNullException("UpaskTransmitterSignal");
            // At most one link target may be given; a block together with an imos throws.
            if (block != null && imos != null) throw new ArgumentException("block");
            // The edit is skipped only when block, bit index and imos all match the current link.
            // Block and imos are compared by reference.
            if (signal.LinkedBlock == block && signal.BlockBitIndex == bitIndex && signal.LinkedImos == imos) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalInputLink_CreateCommand(signal, block, bitIndex, imos, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalInputLink,
                Resources.Transceiver)));
            // The view is redrawn so that the new link shows up after the command runs.
            _view.RequestUpdateView();
        }

        /// <summary>
        /// Executes a command on every call, with no comparison against the current group, and then
        /// updates the transmitter settings through the view cast to UPASKSettingsForm; any other
        /// IUPASKSettingsView implementation makes that cast throw.
        /// </summary>
        public void ChangeTransmitterSignalGroup(UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalGroup_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalGroup, 
                Resources.Transceiver)));

            ((UPASKSettingsForm)_view).UpdateTransmitterSettings();
        }

        /// <summary>
        /// Skips unchanged priorities; otherwise runs the command and refreshes the transmitter
        /// settings through the UPASKSettingsForm cast, which requires the view to be that form.
        /// </summary>
        public void ChangeTransmitterSignalPriority(UpaskTransmitterSignal signal, int newValue)
        {

            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            if (signal.Priority != newValue)
            {
                ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalPriority_CreateCommand(signal, newValue,
                    string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalPriority, Resources.Transceiver)));

                ((UPASKSettingsForm)_view).UpdateTransmitterSettings();

            }
        }

        /// <summary>
        /// Clamps the requested duration into a range chosen by the signal's TrackingCmd flag
        /// before comparing and executing.
        /// </summary>
        public void ChangeTransmitterSignalTransferDuration(UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            // The limits come from UpaskStaticData and are cast to int, which drops any fractional
            // part of the bounds.
            int min = (int) (signal.TrackingCmd ? UpaskStaticData.TransferDurationWithTrackingCmdLimit.Min : UpaskStaticData.TransferDurationLimit.Min);
            int max = (int) (signal.TrackingCmd ? UpaskStaticData.TransferDurationWithTrackingCmdLimit.Max : UpaskStaticData.TransferDurationLimit.Max);
            // Clamps to [min, max]. For example, with limits 2 to 20, an input of 25 becomes 20
            // and an input of 0 becomes 2.
            newValue = Math.Max(min, Math.Min(newValue, max));
            // The check runs on the clamped value, so an out-of-range input that clamps to the
            // current duration produces no command.
            if (signal.TransferDuration == newValue) return;

            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTransferDuration_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDuration, Resources.Transceiver)));
        }

        /// <summary>
        /// Sets one transfer duration on every transmitter signal through a single command,
        /// followed by a redraw.
        /// </summary>
        public void ChangeTransmitterSignalTransferDurationForAll(UpaskTransmitterSignalList signals, int newValue)
        {
            if (signals == null) throw new ArgumentNullException("UpaskTransmitterSignal");

            // The command is skipped only if every signal already has newValue; because All is
            // true for an empty list, an empty list also returns here.
            if (signals.All(s => s.TransferDuration == newValue))
            {
                return;
            }
            
            // Unlike the single-signal method, newValue is not clamped here; it goes to the
            // factory as given.
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTransferDurationForAll_CreateCommand(signals, newValue,
                                        string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTransferDurationForAll, Resources.Transceiver)));
            // The refresh runs only when the command was executed.
            _view.RequestUpdateView();
        }

        /// <summary>
        /// Toggling this flag also changes which TransferDuration limits apply on later edits of
        /// this signal.
        /// </summary>
        public void ChangeTransmitterSignalTrackingCmd(UpaskTransmitterSignal signal, bool newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            if (signal.TrackingCmd == newValue) return;

            // After the command, the transmitter settings are refreshed through the
            // UPASKSettingsForm cast, so the view has to be that form.
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalTrackingCmd_CreateCommand(signal, newValue, 
                string.Format(CultureInfo.CurrentCulture, Resources.UpaskSettingsCommand_ChangeUpaskTransmitterSignalTrackingCmd, 
                Resources.Transceiver)));

            ((UPASKSettingsForm)_view).UpdateTransmitterSettings();
        }

        /// <summary>
        /// Both the transmitter and the signal go to the factory; only the signal is null-checked
        /// and compared.
        /// </summary>
        public void ChangeTransmitterSignalFreq1(UpaskTransmitter transmitter, UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            if (signal.Frequency1 == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalFrequency1_CreateCommand(transmitter, signal, newValue));
        }

        /// <summary>
        /// Second-frequency counterpart with the same checks.
        /// </summary>
        public void ChangeTransmitterSignalFreq2(UpaskTransmitter transmitter, UpaskTransmitterSignal signal, int newValue)
        {
            if (signal == null) throw new ArgumentNullException("UpaskTransmitterSignal");
            if (signal.Frequency2 == newValue) return;
            ExecuteCommand(_settingsCommand.ChangeUpaskTransmitterSignalFrequency2_CreateCommand(transmitter, signal, newValue));
        }
        #endregion




        /// <summary>
        /// Rebuilds the receiver and transmitter signal items from the current configuration; the
        /// rename duplicate checks rely on these items being current.
        /// </summary>
        public override void Update()
        {
            // The base update runs first, so the CzgConfig read below is the one the base leaves
            // in place.
            base.Update();
            // Both lists are cleared before refilling, so a rebuild replaces the old items instead
            // of adding to them, and a null configuration leaves both empty.
            _receiverSignalItems.Clear();
            _transmitterSignalItems.Clear();
            // Without a configuration there are no signals to wrap, and the lists stay empty.
            if (CzgConfig != null)
            {
                // Each receiver signal is wrapped with its receiver and this view model, in the
                // order the configuration lists them.
                _receiverSignalItems.AddRange(CzgConfig.UpaskSettings.Receiver.Signals.Select(item => new ReceiverSignalItem(CzgConfig.UpaskSettings.Receiver, this, item)));
                // Transmitter signals are wrapped the same way, with the transmitter as owner.
                _transmitterSignalItems.AddRange(CzgConfig.UpaskSettings.Transmitter.Signals.Select(item => new TransmitterSignalItem(CzgConfig.UpaskSettings.Transmitter, this, item)));
            }
        }
    }
}
