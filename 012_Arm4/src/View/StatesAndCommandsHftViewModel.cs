/*
 * Backs the terminal status panel, which has five LED rows for work modes and four drop-down
 * commands that switch the terminal's work mode. UpdateTimer is polled with the current terminal.
 * It recomputes every LED from the terminal's reported work mode and every command's enabled flag
 * from CanChangeMode, and Clear resets the LEDs. Each command writes the new mode through the main
 * view model's terminal, and when the write completes it forces the selected page to refresh.
 */
using System;
using System.Collections.ObjectModel;

namespace Arm4.View
{
    /// <summary>
    /// Represents one status row. Only State raises change notification, so FullName, Name and
    /// Index must be set before the row is bound.
    /// </summary>
    public class TerminalStateViewModel:Telerik.Windows.Controls.ViewModelBase
    {
        public string FullName { get; set; }

        ServiceLEDState _state;
        public ServiceLEDState State 
        {
            get { return _state; }
            set
            {
                // Skips the notification when the value is unchanged, so repeated timer ticks with
                // the same mode do not raise PropertyChanged again.
                if (_state == value)
                    return;

                _state = value;
                OnPropertyChanged("State");
            }
        }

        public string Name { get; set; }
        public int Index { get; set; }
    }

    public class StatesAndCommandsHftViewModel : Telerik.Windows.Controls.ViewModelBase
    {
        public ObservableCollection<TerminalStateViewModel> States { get; set; }
        public ObservableCollection<DropDownItemViewModel> Commands { get; set; }

        /// <summary>
        /// These named references to the rows and commands created in the constructor let
        /// UpdateTimer and Clear set them directly instead of searching the collections.
        /// </summary>
        TerminalStateViewModel EnabledState;
        TerminalStateViewModel DisabledState;
        TerminalStateViewModel TestReceiverState;
        TerminalStateViewModel TestTransmitterState;
        TerminalStateViewModel ErrorState;

        DropDownItemViewModel EnabledCommand;
        DropDownItemViewModel DisabledCommand;
        DropDownItemViewModel TestReceiverCommand;
        DropDownItemViewModel TestTransmitterCommand;

        public StatesAndCommandsHftViewModel()
        {
            States = new ObservableCollection<TerminalStateViewModel>();
            // Index runs from 0 to 4 in display order, and FullName and Name use the same resource
            // text. Every LED starts as Unknown until the first UpdateTimer call.
            States.Add(EnabledState = new TerminalStateViewModel() { FullName = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_In_work, State = ServiceLEDState.Unknown, Name = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_In_work, Index = 0 });
            States.Add(DisabledState = new TerminalStateViewModel() { FullName = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Disabled, State = ServiceLEDState.Unknown, Name = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Disabled, Index = 1 });
            States.Add(TestReceiverState = new TerminalStateViewModel() { FullName = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Receiver_test, State = ServiceLEDState.Unknown, Name = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Receiver_test, Index = 2 });
            States.Add(TestTransmitterState = new TerminalStateViewModel() { FullName = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Transmitter_test, State = ServiceLEDState.Unknown, Name = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Transmitter_test, Index = 3 });
            States.Add(ErrorState = new TerminalStateViewModel() { FullName = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Malfunction, State = ServiceLEDState.Unknown, Name = Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Malfunction, Index = 4 });

            Commands = new ObservableCollection<DropDownItemViewModel>();
            // Commands start disabled and stay disabled until UpdateTimer asks the terminal
            // whether each mode change is allowed.
            Commands.Add(EnabledCommand = new DropDownItemViewModel(Cfg.Properties.Resources.StatesAndCommandsHftViewModel_In_work, false) { ImageFile = "enabled46.png", Action = EnabledAction });
            Commands.Add(DisabledCommand = new DropDownItemViewModel(Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Disabled, false) { ImageFile = "disabled.png", Action = DisabledAction });
            Commands.Add(TestReceiverCommand = new DropDownItemViewModel(Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Receiver_test, false) { ImageFile = "receiver.png", Action = TestReceiverAction });
            Commands.Add(TestTransmitterCommand = new DropDownItemViewModel(Cfg.Properties.Resources.StatesAndCommandsHftViewModel_Transmitter_test, false) { ImageFile = "transmitter.png", Action = TestTransmitterAction });
        }

        /// <summary>
        /// The callback ignores its arguments and reads the selected page only when the write
        /// completes, so the refresh targets whichever page is shown at that moment. Each action
        /// uses the terminal held by MainViewModel.Instance rather than one passed in, and each
        /// sends the Equal transmitter test type.
        /// </summary>
        private void EnabledAction()
        {
            MainViewModel.Instance.HftTerminal.CommandManager.WriteWorkMode(
                (_, __) => MainViewModel.Instance.SelectedPage.ForceUpdate(),
                HFTransceiverClasses.StateEnums.WorkModeTypes.Normal,
                HFTransceiverClasses.ControlEnums.TransmitterTestTypes.Equal);
        }
        private void DisabledAction()
        {
            MainViewModel.Instance.HftTerminal.CommandManager.WriteWorkMode(
                (_, __) => MainViewModel.Instance.SelectedPage.ForceUpdate(),
                HFTransceiverClasses.StateEnums.WorkModeTypes.Disabled,
                HFTransceiverClasses.ControlEnums.TransmitterTestTypes.Equal);
        }
        private void TestReceiverAction()
        {
            MainViewModel.Instance.HftTerminal.CommandManager.WriteWorkMode(
                (_, __) => MainViewModel.Instance.SelectedPage.ForceUpdate(),
                HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver,
                HFTransceiverClasses.ControlEnums.TransmitterTestTypes.Equal);
        }
        private void TestTransmitterAction()
        {
            MainViewModel.Instance.HftTerminal.CommandManager.WriteWorkMode(
                (_, __) => MainViewModel.Instance.SelectedPage.ForceUpdate(),
                HFTransceiverClasses.StateEnums.WorkModeTypes.TestTransmitter,
                HFTransceiverClasses.ControlEnums.TransmitterTestTypes.Equal);
        }

        public void Clear()
        {
            // The chained assignment sets all five LEDs to Unknown, and only the LEDs not already
            // Unknown raise a change.
            EnabledState.State = 
                DisabledState.State = 
                TestReceiverState.State = 
                TestTransmitterState.State =
                ErrorState.State = 
                ServiceLEDState.Unknown;
        }

        public void UpdateTimer(HFTransceiverClasses.HFTTerminal hftTerminal, bool isConnected)
        {
            // A null or offline terminal leaves every LED Unknown. For example, with work mode
            // TestReceiver the rows read Enabled Unknown, Disabled Off, TestReceiver On,
            // TestTransmitter Unknown and Error Unknown.
            EnabledState.State = hftTerminal != null && hftTerminal.IsOnline && hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.Normal
                ? ServiceLEDState.On
                : ServiceLEDState.Unknown;

            // The disabled row shows Off for Disabled and for both test modes. Normal and any
            // other mode leave it Unknown.
            DisabledState.State = hftTerminal != null && hftTerminal.IsOnline &&
                                  (hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.Disabled ||
                                  hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver ||
                                  hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.TestTransmitter)
                ? ServiceLEDState.Off
                : ServiceLEDState.Unknown;

            TestReceiverState.State = hftTerminal != null && hftTerminal.IsOnline && hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver
                ? ServiceLEDState.On
                : ServiceLEDState.Unknown;

            TestTransmitterState.State = hftTerminal != null && hftTerminal.IsOnline && hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.TestTransmitter
                ? ServiceLEDState.On
                : ServiceLEDState.Unknown;

            // The malfunction row shows Off when the mode is ErrorState and is never set to On
            // here.
            ErrorState.State = hftTerminal != null && hftTerminal.IsOnline && hftTerminal.States.WorkMode == HFTransceiverClasses.StateEnums.WorkModeTypes.ErrorState
                ? ServiceLEDState.Off
                : ServiceLEDState.Unknown;

            // Command availability does not check IsOnline and relies on CanChangeMode alone. A
            // null terminal disables all four commands.
            EnabledCommand.IsEnabled = hftTerminal != null && hftTerminal.CommandManager.CanChangeMode(HFTransceiverClasses.StateEnums.WorkModeTypes.Normal);
            DisabledCommand.IsEnabled = hftTerminal != null && hftTerminal.CommandManager.CanChangeMode(HFTransceiverClasses.StateEnums.WorkModeTypes.Disabled);
            TestReceiverCommand.IsEnabled = hftTerminal != null && hftTerminal.CommandManager.CanChangeMode(HFTransceiverClasses.StateEnums.WorkModeTypes.TestReceiver);
            TestTransmitterCommand.IsEnabled = hftTerminal != null && hftTerminal.CommandManager.CanChangeMode(HFTransceiverClasses.StateEnums.WorkModeTypes.TestTransmitter);

            // Raised once for the whole collection after the per-row notifications.
            OnPropertyChanged("States");
        }
    }
}
