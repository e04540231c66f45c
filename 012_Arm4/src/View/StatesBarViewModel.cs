/*
 * Drives the status bar LEDs and tooltip texts from terminal memory. Each full timer tick reads
 * the PSW and DSP-states blocks, then UpdateState derives the ready, warning, error and operation
 * flags and their LED states. The tick then builds throwaway logic-signal, DSP-state and
 * SSF-signal view models to find active signals flagged for warning or external signalling. From
 * these it sets the two signal LEDs and their descriptions. A disconnected terminal or any failed
 * read clears every LED instead. LedStateToColorConverter turns the LED states into brushes for
 * the view.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Telerik.Windows.Controls;
using System.Windows.Media;

using Cfg.Properties;

using Melrevio.CZGLib.CZG2;
using System.Windows.Data;
using System.Globalization;
using Arm4.ViewModel;

namespace Arm4.View
{
    internal class StatesBarViewModel : ViewModelBase
    {
        /// <summary>
        /// PswWarnBit is 0x80, tested in PSW byte 0. PswOperationBit is 0x02, tested in PSW byte 1.
        /// </summary>
        private const int PswWarnBit = 1 << 7;
        private const int PswOperationBit = 1 << 1;

        #region [Public Properties] 

        public ServiceLEDState ReadyState { get; set; }
        public ServiceLEDState ErrorState { get; set; }
        public ServiceLEDState OperationState { get; set; }
        public ServiceLEDState WarnSignal { get; set; }
        public ServiceLEDState ErrorSignal { get; set; }

        public string WarnSignalDesc { get; set; }
        public string ErrorSignalDesc { get; set; }

        public string FullFaultName { get; set; }

        public bool Ready;
        public bool Warn;
        public bool Error;
        public bool Operation;
        public bool Off;

        public int IndexOfWarn { get; set; }
        /// <summary>
        /// The error and fault indices follow the warning index. For example, IndexOfWarn 4 gives 5
        /// and 6.
        /// </summary>
        public int IndexOfError => IndexOfWarn + 1;
        public int IndexOfFault => IndexOfWarn + 2;

        #endregion

        #region [Public Read Function]

        public bool ReadMemoryPsw(T200 terminal, out byte[] data)
        {
            // True only when the PSW block exists and the device read succeeds. data still
            // receives the block's buffer on failure, which may be null or hold earlier contents.
            var state = terminal.MemoryMap?.PSW != null && terminal.Connection.ReadMemoryIntoBlock(terminal.MemoryMap.PSW);
            data = terminal.MemoryMap?.PSW?.Data;
            return state;
        }

        public bool ReadMemoryDspStates(T200 terminal, out byte[] data)
        {
            var state = terminal.MemoryMap?.DspStates != null && terminal.Connection.ReadMemoryIntoBlock(terminal.MemoryMap.DspStates);
            data = terminal.MemoryMap?.DspStates?.Data;
            return state;
        }

        #endregion

        #region [Public Fill Function]

        public void UpdateState(T200 terminal, byte[] pswData, byte[] dspData)
        {
            // When terminal mode is supported, all four flags come from DSP-state bytes; otherwise
            // they come from the first two PSW bytes.
            var mode = terminal.Config.IsTerminalModeSupported();

            // The ready bit is bit 1 for Cfg8001Or8002 terminals and bit 0 otherwise, tested in
            // DSP byte 10 or PSW byte 0.
            var bitReady = terminal.Cfg8001Or8002 ? 1 << 1 : 1 << 0;
            Ready = mode ? (dspData[10] & bitReady) != 0 : (pswData[0] & bitReady) != 0;
            Warn = mode ? (dspData[0] & 1 << 2) != 0 : (pswData[0] & PswWarnBit) != 0;
            Error = mode ? (dspData[3] & 1 << 0) != 0 : (pswData[1] & 1 << 0) != 0;
            Operation = mode ? (dspData[0] & 1 << 4) != 0 : (pswData[1] & PswOperationBit) != 0;
            // For Cfg8001Or8002 terminals, Ready alone is not enough: a set bit 2 in PSW byte 0
            // turns the LED Bad, in either mode.
            ReadyState = Ready && (!terminal.Cfg8001Or8002 || (pswData[0] & 1 << 2) == 0) ? ServiceLEDState.Good : ServiceLEDState.Bad;
            // Error outranks Warn, and neither flag gives Off.
            ErrorState = Error ? ServiceLEDState.Bad : Warn ? ServiceLEDState.Warn : ServiceLEDState.Off;
            // A set Operation flag shows Bad; a clear one shows Good.
            OperationState = Operation ? ServiceLEDState.Bad : ServiceLEDState.Good;
            UpdateProperty();
        }
        #endregion

        #region [Timer Function]

        public void UpdateTimerFull(T200 terminal, bool isConnected)
        {
            byte[] pswData;
            byte[] dspData;
            // The short-circuit order reads PSW first, and DSP states are read only if that
            // succeeds.
            if (isConnected && terminal.Config != null && ReadMemoryPsw(terminal, out pswData) && ReadMemoryDspStates(terminal, out dspData))
            {
                UpdateState(terminal, pswData, dspData);

                // A fresh logic-signal view model is built every tick with its error display
                // suppressed. It is configured, then updated from the terminal, only to pick out
                // active signals.
                var logicSignals = new LogicSignalsViewModel(terminal);
                logicSignals.ErrorManager.IsErrorVisible = false;
                logicSignals.OnUpdate(terminal.Config);
                logicSignals.OnUpdateTimer(terminal);

                var warningLogicSignals = logicSignals.Signals.Where(s => s.Imos.WarningSignalization && s.Value).ToList();
                var errorLogicSignals = logicSignals.Signals.Where(s => s.Imos.ExternalSignalization && s.Value).ToList();

                var cfg06 = terminal.Cfg06;
                var terminalStates = new List<DspStateViewModel>();
                var warningTerminalStates = new List<DspStateViewModel>();
                // DSP-state and SSF signals count only for Cfg06 terminals that have the matching
                // block. Otherwise their lists stay empty and do not affect the LEDs.
                if (cfg06 && terminal.MemoryMap.DspStates != null)
                {
                    var terminalState = new DspStatesViewModel(terminal);
                    terminalState.OnUpdate(terminal.Config);
                    // A failed update leaves both DSP-state lists empty.
                    if (terminalState.UpdateData(terminal, false))
                    {
                        // Active warning DSP states go to terminalStates, while active external
                        // ones go to warningTerminalStates, which feeds the error LED below.
                        terminalStates = terminalState.Signals.Where(s => s.IsWarning && s.Value).ToList();
                        warningTerminalStates = terminalState.Signals.Where(s => s.IsExternal && s.Value).ToList();
                    }
                }

                var warningSsfSignals = new List<SsfSignalViewModel>();
                var errorSsfSignals = new List<SsfSignalViewModel>();
                if (cfg06 && terminal.MemoryMap.PSW != null)
                {
                    var ssfSignals = new SsfSignalsViewModel(terminal);
                    ssfSignals.OnUpdate(terminal.Config);
                    ssfSignals.OnUpdateTimer(terminal);
                    warningSsfSignals = ssfSignals.Signals.Where(s => s.IsWarning && s.Value).ToList();
                    errorSsfSignals = ssfSignals.Signals.Where(s => s.IsExternal && s.Value).ToList();
                }

                // Any active warning signal from the three sources lights the warning LED; any
                // active external one lights the error LED.
                WarnSignal = warningLogicSignals.Any() || terminalStates.Any() || warningSsfSignals.Any() ? ServiceLEDState.Warn : ServiceLEDState.Off;
                ErrorSignal = errorLogicSignals.Any() || warningTerminalStates.Any() || errorSsfSignals.Any() ? ServiceLEDState.Bad : ServiceLEDState.Off;

                if (WarnSignal == ServiceLEDState.Warn)
                {
                    // One section is added per non-empty source: a heading with a colon, then one
                    // formatted line per signal. Sections are separated by a newline only after
                    // the first. For example, two logic signals and one SSF signal give heading,
                    // two lines, heading, one line.
                    var full = string.Empty;
                    if (warningLogicSignals.Any())
                        full += Resources.LogicSignals + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, warningLogicSignals.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    if (terminalStates.Any())
                        full += (!string.IsNullOrEmpty(full) ? Environment.NewLine : string.Empty) + Resources.StateDsp + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, terminalStates.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    if (warningSsfSignals.Any())
                        full += (!string.IsNullOrEmpty(full) ? Environment.NewLine : string.Empty) + Resources.SsfSignals + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, warningSsfSignals.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    WarnSignalDesc = full;
                }
                else
                {
                    WarnSignalDesc = Resources.NoTripping;
                }

                if (ErrorSignal == ServiceLEDState.Bad)
                {
                    // Built the same way as the warning text, but from the external-signal lists.
                    var full = string.Empty;
                    if (errorLogicSignals.Any())
                        full += Resources.LogicSignals + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, errorLogicSignals.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    if (warningTerminalStates.Any())
                        full += (!string.IsNullOrEmpty(full) ? Environment.NewLine : string.Empty) + Resources.StateDsp + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, warningTerminalStates.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    if (errorSsfSignals.Any())
                        full += (!string.IsNullOrEmpty(full) ? Environment.NewLine : string.Empty) + Resources.SsfSignals + ":" +
                                Environment.NewLine + string.Join(Environment.NewLine, errorSsfSignals.Select(s => string.Format(Resources.StatesBarSignalName01, s.Index, s.Name)).ToArray());

                    ErrorSignalDesc = full;
                }
                else
                {
                    ErrorSignalDesc = Resources.NoTripping;
                }
                // The fault text follows the PSW/DSP flags from UpdateState, not the signal LEDs:
                // Error first, then Warn, otherwise no malfunction.
                FullFaultName = Error ? Resources.ErrorStateTerminal : Warn ? Resources.WarnStateTerminal : Resources.NoMalfunction;
                UpdateProperty();
            }
            else
            {
                Clear();
            }
        }
        #endregion

        #region [Clear Function]

        public void Clear()
        {
            // Resets LEDs and descriptions but leaves the Ready, Warn, Error and Operation fields
            // and FullFaultName unchanged.
            ReadyState = ErrorState = OperationState = WarnSignal = ErrorSignal = ServiceLEDState.Off;
            WarnSignalDesc = ErrorSignalDesc = string.Empty;
            UpdateProperty();
        }
        #endregion

        #region [Private Functions]

        /// <summary>
        /// Raises every bindable property at once, so a caller only needs to assign fields before
        /// calling it.
        /// </summary>
        private void UpdateProperty()
        {
            OnPropertyChanged("ReadyState");
            OnPropertyChanged("ErrorState");
            OnPropertyChanged("WarnSignal");
            OnPropertyChanged("OperationState");
            OnPropertyChanged("ErrorSignal");
            OnPropertyChanged("WarnSignalDesc");
            OnPropertyChanged("ErrorSignalDesc");
            OnPropertyChanged("FullFaultName");
            OnPropertyChanged("IndexOfWarn");
            OnPropertyChanged("IndexOfError");
            OnPropertyChanged("IndexOfFault");
        }
        #endregion
    }

    /// <summary>
    /// Maps ServiceLEDState to fixed ARGB brushes: Good is green, Bad red, Warn amber, and any
    /// other state gray. Values that are not a ServiceLEDState get DimGray.
    /// </summary>
    public sealed class LedStateToColorConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var state = value is ServiceLEDState ? (ServiceLEDState)value : ServiceLEDState.Off;
            if (value is ServiceLEDState)
                switch (state)
                {
                    case ServiceLEDState.Good:
                        // A new brush is parsed from its hex string on every call.
                        return (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF33CC66"));
                    case ServiceLEDState.Bad:
                        return (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFF3333"));
                    case ServiceLEDState.Warn:
                        return (SolidColorBrush)(new BrushConverter().ConvertFrom("#FFFFB20D"));
                    default:
                        return (SolidColorBrush)(new BrushConverter().ConvertFrom("#FF999999"));
                }

            return Brushes.DimGray;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // Returning null means values from the view are never converted back.
            return null;
        }
    }
}
