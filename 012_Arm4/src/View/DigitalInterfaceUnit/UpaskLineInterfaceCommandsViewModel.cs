/*
 * Backs a page listing the signals of two line interfaces: Index 0 in Signals and Index 1 in
 * SecondSignals. Each configuration signal is wrapped in an UpaskLineInterfaceSignalItem that
 * edits it in place. OnUpdate stores the configuration and rebuilds both lists. Items reach Config
 * and limitList through their owner, so OnUpdate must run before their limits or enable flags are
 * read. Two range editors hold a transfer duration that can be applied to every signal of one
 * interface at once, and a command navigates to the common parameters page.
 */
using Cfg.Properties;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Windows;
using Telerik.Windows.Controls;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib;

namespace Arm4.View.DigitalInterfaceUnit
{
    internal class UpaskLineInterfaceCommandsViewModel : PageViewModel
    {
        public IntRangeViewModel TransferFirstDelayViewModel;
        public IntRangeViewModel TransferSecondDelayViewModel;

        public LineInterfaceParams Params { get; set; }
        public ObservableCollection<UpaskLineInterfaceSignalItem> Signals { get; set; }
        public ObservableCollection<UpaskLineInterfaceSignalItem> SecondSignals { get; set; }
        public DelegateCommand SetTransferDurationAllCommandFirstLi { get; set; }
        public DelegateCommand SetTransferDurationAllCommandSecondLi { get; set; }

        /// <summary>
        /// Null-safe, so bindings read before OnUpdate get false. Once loaded, the configuration
        /// must hold at least two line interfaces.
        /// </summary>
        public Boolean IsFirstInterfaceEnabled => Config?.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface ?? false;
        public Boolean IsSecondInterfaceEnabled => Config?.UpaskInterfaceSettings.LineInterfaces[1].GeneralParams.EnableLineInterface ?? false;
        public Boolean DigitalReceiveColumnEnabled { get; set; }

        public LzgLimitsList limitList;
        public CzgConfig2 Config;

        public DelegateCommand EnableLineInterfaceOpenCommand { get; set; }

        public UpaskLineInterfaceCommandsViewModel()
        {
            SetTransferDurationAllCommandFirstLi = new DelegateCommand(SetTransferDurationCommandFirstLi);
            SetTransferDurationAllCommandSecondLi = new DelegateCommand(SetTransferDurationCommandSecondLi);
            // Both range editors start from the transfer-duration command limit's default and are
            // bounded by its minimum and maximum.
            TransferFirstDelayViewModel = new IntRangeViewModel(((LzgLimitBase)DigitalProcessingData.TransferDurationCmdLimit).DefaultValue,
                                                               (int)DigitalProcessingData.TransferDurationCmdLimit.Min,
                                                               (int)DigitalProcessingData.TransferDurationCmdLimit.Max);
            TransferSecondDelayViewModel = new IntRangeViewModel(((LzgLimitBase)DigitalProcessingData.TransferDurationCmdLimit).DefaultValue,
                                                               (int)DigitalProcessingData.TransferDurationCmdLimit.Min,
                                                               (int)DigitalProcessingData.TransferDurationCmdLimit.Max);
            EnableLineInterfaceOpenCommand = new DelegateCommand(EnableLineInterfaceOpenFunc);
        }

        /// <summary>
        /// Replaces both collections with new instances instead of refilling them, then raises
        /// notifications so bindings pick up the new lists and the enable flags.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 _config)
        {
            Config = _config;
            limitList = Config.LZGConfig.LimitsList;
            Signals = new ObservableCollection<UpaskLineInterfaceSignalItem>();
            SecondSignals = new ObservableCollection<UpaskLineInterfaceSignalItem>();
            // Filters on each interface's Index property rather than its position, adding the
            // signals of every interface with that index in order.
            Signals.AddItems(Config.UpaskInterfaceSettings.LineInterfaces.Where(x => x.Index == 0).SelectMany(x => x.GeneralParams.Signals.Select(item => new UpaskLineInterfaceSignalItem(this, item))));
            SecondSignals.AddItems(Config.UpaskInterfaceSettings.LineInterfaces.Where(x => x.Index == 1).SelectMany(x => x.GeneralParams.Signals.Select(item => new UpaskLineInterfaceSignalItem(this, item))));
            OnPropertyChanged("Signals");
            OnPropertyChanged("SecondSignals");
            OnPropertyChanged("DigitalReceiveColumnEnabled");
            OnPropertyChanged("IsFirstInterfaceEnabled");
            OnPropertyChanged("IsSecondInterfaceEnabled");
        }

        public void SetTransferDurationCommandFirstLi(object obj)
        {
            // Invalid editor input is reported and nothing is applied.
            if (!TransferFirstDelayViewModel.IsValid)
            {
                Message.Error(TransferFirstDelayViewModel.Error);
                return;
            }
            try
            {
                // A signal that rejects the value throws ValidationException, which is shown here.
                // Signals updated before it keep the new value.
                SetTransferDuration(TransferFirstDelayViewModel.ValueToUshort, 0);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ex)
            {
                Message.Error(ex.Message);
            }
        }
        public void SetTransferDurationCommandSecondLi(object obj)
        {
            if (!TransferSecondDelayViewModel.IsValid)
            {
                Message.Error(TransferSecondDelayViewModel.Error);
                return;
            }
            try
            {
                SetTransferDuration(TransferSecondDelayViewModel.ValueToUshort, 1);
            }
            catch (System.ComponentModel.DataAnnotations.ValidationException ex)
            {
                Message.Error(ex.Message);
            }
        }

        /// <summary>
        /// Index 0 selects Signals and any other value selects SecondSignals. Each item's setter
        /// skips unchanged values and validates the range.
        /// </summary>
        public void SetTransferDuration(int transferDuration, int lineInterfaceIndex)
        {
            var lineSignals = lineInterfaceIndex == 0 ? Signals : SecondSignals;
            foreach (var signalItem in lineSignals)
                signalItem.TransferDuration = transferDuration;
        }

        private void EnableLineInterfaceOpenFunc(object obj)
        {
            // Finds the sibling page whose title equals the common parameters resource; if none
            // matches, null is passed on.
            MainViewModel.SelectionPage(Parent.Pages.FirstOrDefault(x => x.Title.Equals(Resources.CommonParameters)));
        }

        /// <summary>
        /// Disposes every item in both lists before clearing them. The lists are null if OnUpdate
        /// never ran.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Params = null;
            if (Signals != null)
            {
                foreach (UpaskLineInterfaceSignalItem signal in Signals)
                    signal.Dispose();
                Signals.Clear();
            }
            if (SecondSignals != null)
            {
                foreach (UpaskLineInterfaceSignalItem signal in SecondSignals)
                    signal.Dispose();
                SecondSignals.Clear();
            }
        }
    }

    /// <summary>
    /// Wraps one LineInterfaceSignal for editing. Setters write straight to the signal, skip
    /// unchanged values and raise the notifications of the properties that depend on them. The
    /// *Changed properties report the signal's own parameter change flags.
    /// </summary>
    internal class UpaskLineInterfaceSignalItem : ViewModelBase<UpaskLineInterfaceCommandsViewModel>
    {
        public LineInterfaceSignal Signal { get; private set; }        

        public int LineInterfaceIndex { get; set; }
        public string LineInterfaceName { get; set; }

        /// <summary>
        /// A copied list of the matrix commands bound to this signal, so later edits to the matrix
        /// list do not show here.
        /// </summary>
        public List<MatrixCommand> UserCommands { get; set; }

        public Dictionary<int, String> TransferModes => LineInterfaceData.TransferMode;

        /// <summary>
        /// One-based display number; shows 1 when there is no signal.
        /// </summary>
        public int Number => Signal?.Index + 1 ?? 1;

        public int ReceiverNumberWidth { get; set; } = 90;

        public Boolean ReadOnlyPropertyName => false;

        public bool ReceiverInOut
        {
            // Getters fall back to defaults when Signal is null, as after Dispose; setters expect
            // it to be set.
            get { return Signal?.RecInOut ?? false; }
            set
            {
                if (value == Signal.RecInOut)
                    return;
                Signal.RecInOut = value;
                OnPropertyChanged("ReceiverInOut");
                OnPropertyChanged("ReceiverInOutChanged");
            }
        }

        public Boolean ReceiverInOutChanged => Signal.RecInOut_Param.IsChanged;

        /// <summary>
        /// Each command set covers Features.CommandSetSignalsCount signals, and integer division
        /// picks the set's enable flag. With a set size of 8, signal index 10 reads flag 1.
        /// </summary>
        public Boolean ReceiverInOutEnabled => lineInterface.CommandSetParams.EnableCmdRec_Param[Signal.Index / Features.CommandSetSignalsCount].Value;

        public bool TransmitterInOut
        {
            get { return Signal?.TransferInOut ?? false; }
            set
            {
                if (value == Signal.TransferInOut)
                    return;
                Signal.TransferInOut = value;
                OnPropertyChanged("TransmitterInOut");
                OnPropertyChanged("TransmitterInOutChanged");
                // The mode and duration enable flags depend on this one, so they are refreshed
                // too.
                OnPropertyChanged("TransferModeEnabled");
                OnPropertyChanged("TransferDurationEnabled");
            }
        }

        public Boolean TransmitterInOutChanged => Signal.TransferInOut_Param.IsChanged;

        public Boolean TransmitterInOutEnabled => lineInterface.CommandSetParams.EnableCmdTransm_Param[Signal.Index / Features.CommandSetSignalsCount].Value;

        public int TransferMode
        {
            get { return Signal?.TransferMode ?? 0; }
            set
            {
                if (value == Signal.TransferMode)
                    return;
                Signal.TransferMode = value;
                OnPropertyChanged("TransferMode");
                OnPropertyChanged("TransferModeChanged");
                // Duration editing depends on mode 0, so its enable flag is refreshed.
                OnPropertyChanged("TransferDurationEnabled");
            }
        }


        public Boolean TransferModeChanged => Signal.TransferMode_Param.IsChanged;

        public Boolean TransferModeEnabled => TransmitterInOutEnabled && TransmitterInOut;

        public int TransferDuration
        {
            // Shows 3 when there is no signal.
            get { return Signal?.TransferDuration ?? 3; }
            set
            {
                if (Signal == null || value == Signal.TransferDuration)
                    return;
                // Bounds come from the tracking-command limit of the loaded configuration. A value
                // outside them throws before the signal is changed.
                double minVal = Owner.limitList.TransferDurationWithTrackingCmdLimit.Min;
                double maxVal = Owner.limitList.TransferDurationWithTrackingCmdLimit.Max;
                if ((value < minVal) || (value > maxVal))
                    throw new System.ComponentModel.DataAnnotations.ValidationException(string.Format(Resources.TheValueMustBeInTheRange, minVal, maxVal));
                Signal.TransferDuration = value;
                OnPropertyChanged("TransferDuration");
                OnPropertyChanged("TransferDurationChanged");
            }
        }

        public Boolean TransferDurationChanged => Signal.TransferDuration_Param.IsChanged;

        /// <summary>
        /// Enabled only when the command set allows transmission, the signal transmits and its
        /// transfer mode is 0.
        /// </summary>
        public Boolean TransferDurationEnabled => TransmitterInOutEnabled && Signal.TransferMode == 0 && TransmitterInOut;

        public Boolean IsInputBinding => UserCommands.Any();

        public Boolean IsInputBindingEnabled => false;

        /// <summary>
        /// Lists the bound commands under a heading, one per line as one-based index and name, so a
        /// command at Index 0 named A shows "1: A". The text is empty when nothing is bound.
        /// </summary>
        public string InputBinding => IsInputBinding ?
            Resources.LineInterface_SignalBinding + "\n" + String.Join("\n", UserCommands.Select(s => $"{s.UserCommand.Index + 1}: {s.UserCommand.Name}").ToList()) :
            String.Empty;
        
        public UpaskLineInterfaceSignalItem(UpaskLineInterfaceCommandsViewModel owner, LineInterfaceSignal signal) : base(owner)
        {
            Signal = signal;
            LineInterfaceIndex = Signal.Owner.LineInterface;
            LineInterfaceName = string.Format(CultureInfo.CurrentCulture, Resources.LineInterface, Signal.Owner.LineInterface + 1);
            // Keeps commands on this signal's line interface whose transmitter index equals the
            // signal's zero-based Index.
            UserCommands = Signal.Owner.Owner.UpaskInterfaceSettings.MatrixCommand.UserCommands.Where(x => x.LineInterface == Signal.Owner.LineInterface && x.TransmitterCommandIndex == Signal.Index).ToList();
            OnPropertyChanged("IsInputBinding");
            OnPropertyChanged("InputBinding");
        }


        /// <summary>
        /// Looked up through Owner.Config on each read, using LineInterfaceIndex.
        /// </summary>
        public LineInterfaceSettings lineInterface => Owner.Config.UpaskInterfaceSettings.LineInterfaces[LineInterfaceIndex];

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Signal = null;
        }
    }
}
