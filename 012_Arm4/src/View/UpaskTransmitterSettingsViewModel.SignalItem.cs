/*
 * Backs the editing screens for UPASK settings: a per-command row model for the transmitter
 * command table, an alarm-threshold page and a digital-processing common page.
 * UpaskTransmitterSignalItem wraps one UpaskTransmitterSignal. Its setters check the new value,
 * write it straight into the signal, then raise notifications for the value and its matching
 * "Changed" flag, which reads the parameter's IsChanged state. Some setters also call back into
 * the owning settings view model to refresh error state or sibling rows. The two page models
 * rebuild their whole Settings list in OnUpdate from a CzgConfig2, adding parameter editors only
 * for the parts and functions that the configuration has.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2;
using Telerik.Windows.Controls;
using Telerik.Windows.Data;

namespace Arm4.View
{
    /// <summary>
    /// One row of the transmitter command table; Owner is the settings view model that holds every
    /// row in TransmitterSignals.
    /// </summary>
    class UpaskTransmitterSignalItem: ViewModelBase<UpaskTransmitterSettingsViewModel>
    {
        public UpaskTransmitterSignal Signal { get; private set; }

        public UpaskTransmitterSignalItem(UpaskTransmitterSettingsViewModel owner, UpaskTransmitterSignal signal): base(owner)
        {
            // Signal must be set before UpdateBlockOrImosLink runs, because the link and input
            // texts are read from it.
            Signal = signal;
            UpdateBlockOrImosLink();
        }
        public int Number
        {
            // Index is zero-based, so the first command is shown as 1.
            get { return Signal.Index + 1; }
        }
        public string CmdName
        {
            get { return Signal.SignalName; }
            set
            {
                // An unchanged name returns early, before the duplicate check, so retyping a row's
                // own name does not match that row and throw.
                if (string.CompareOrdinal(Signal.SignalName, value) == 0)
                    return;
                if (string.IsNullOrWhiteSpace(value))
                    throw new ValidationException(Resources.ValueCannotBeEmpty);
                // Compares against the row models' CmdName, that is, the current names of all
                // commands including this one; a name already used elsewhere is rejected with no
                // change made.
                if (Owner.TransmitterSignals.Any(x => x.CmdName == value))
                    throw new ValidationException(Resources.SameNameCommand);
                Signal.SignalName = value;
                OnPropertyChanged(nameof(CmdName));
                OnPropertyChanged(nameof(CmdNameChanged));
            }
        }
        public bool CmdNameChanged
        {
            get { return Signal.SignalName_Param.IsChanged; }
        }
        
        /// <summary>
        /// Text of what feeds this command. A block link takes precedence over a logic-signal link,
        /// and the bit index is shown 1-based, so bit index 0 of a block is shown as bit 1; with
        /// neither link the text is empty.
        /// </summary>
        public string BlockOrImosLink
        {
            get
            {
                var blockBit = Signal.LinkedBlock;
                if (blockBit != null)
                    return string.Format(Resources.BlockLink0BlockBit1, blockBit.Name, Signal.BlockBitIndex + 1);
                var logicSignal = Signal.LinkedImos;
                if (logicSignal != null)
                    return $"{Resources.LogicSignal} {logicSignal.FSAddress}";
                return string.Empty;
            }
        } 
        public string InputName
        {
            get
            {
                // Only a CzgDigitalBlock gives a circuit name; a linked block of another type
                // falls through to the logic-signal check.
                var block = Signal.LinkedBlock as CzgDigitalBlock;
                if (block != null)
                    return block.Circuits[Signal.BlockBitIndex].Name;
                var imosLink = Signal.LinkedImos;
                if (imosLink != null)
                    return imosLink.Name;
                return string.Empty;
            }
        }
        public bool InputNameEnabled
        {
            // Always false, so the input name cannot be edited from this row.
            get { return false; }
        }

        public bool DigitalReceive
        {
            get { return Signal.DigitalReceive; }
            set
            {
                // Changes are ignored unless digital receive is switched on for the transmitter as
                // a whole; the getter still shows the signal's own value.
                if (!Signal.Owner.Owner.UpaskSettings.Transmitter.DigitalReceive || value == Signal.DigitalReceive)
                    return;
                Signal.DigitalReceive = value;
                OnPropertyChanged(nameof(DigitalReceive));
                OnPropertyChanged(nameof(DigitalReceiveChanged));
            }
        }
        public bool DigitalReceiveChanged
        {
            get { return Signal.DigitalReceive_Param.IsChanged; }
        }
        public int Group
        {
            get { return Signal.Group; }
            set
            {
                if (value == Signal.Group)
                    return;
                Signal.Group = value;
                OnPropertyChanged(nameof(Group));
                OnPropertyChanged(nameof(GroupChanged));
                // Group decides which priority list applies, so the owner's error state is
                // recomputed after the change.
                Owner.UpdateHasError();
            }
        }
        public bool GroupChanged
        {
            get { return Signal.Group_Param.IsChanged; }
        }
        /// <summary>
        /// Built again on every read. Group 0 uses the A priority count and any other group uses
        /// the B count, e.g. a count of 4 gives [1, 2, 3, 4].
        /// </summary>
        public List<int> Priorities
        {
            get
            {
                var upask = MainViewModel.T200Static.Config.UpaskSettings.Transmitter;
                // The counts come from the static main configuration rather than from this
                // signal's owner chain.
                var count = Signal.Group == 0 ? upask.CountAPriorities : upask.CountBPriorities;
                return Enumerable.Range(1, count).ToList();
            }
        }
        public int Priority
        {
            get { return Signal.Priority; }
            set
            {
                // A value outside the current Priorities list is dropped silently, with no
                // exception and no notification.
                if (value == Signal.Priority || !Priorities.Contains(value))
                    return;
                Signal.Priority = value;
                OnPropertyChanged(nameof(Priority));
                OnPropertyChanged(nameof(PriorityChanged));
                // Tells the owner to recompute its error state after the new priority is written.
                Owner.UpdateHasError();
            }
        }
        public bool PriorityChanged
        {
            get { return Signal.Priority_Param.IsChanged; }
        }
        public int TransferDuration
        {
            get { return Signal.TransferDuration; }
            set
            {
                if (value == Signal.TransferDuration)
                    return;
                
                // The allowed range depends on TrackingCmd. The tracking-command limits apply
                // while it is set and the general limits apply otherwise.
                double min = TrackingCmd ? UpaskStaticData.TransferDurationWithTrackingCmdLimit.Min : UpaskStaticData.TransferDurationLimit.Min;
                double max = TrackingCmd ? UpaskStaticData.TransferDurationWithTrackingCmdLimit.Max : UpaskStaticData.TransferDurationLimit.Max;
                if (value < min || value > max)
                    throw new ValidationException(string.Format(Resources.TheValueMustBeInTheRange, min, max));
                Signal.TransferDuration = value;
                OnPropertyChanged(nameof(TransferDuration));
                OnPropertyChanged(nameof(TransferDurationChanged));
            }
        }
        public bool TransferDurationChanged
        {
            get { return Signal.TransferDuration_Param.IsChanged; }
        }
        public bool InOut
        {
            get { return Signal.InOut; }
            set
            {
                // Equal values return early, so no change notification is raised.
                if (value == Signal.InOut)
    
                    return;
                Signal.InOut = value;
                OnPropertyChanged(nameof(InOut));
                OnPropertyChanged(nameof(InOutChanged));
            }
        }
        public bool InOutChanged
        {
            get { return Signal.InOut_Param.IsChanged; }
        }
        public bool TrackingCmd
        {
            get { return Signal.TrackingCmd; }
            set
            {
                if (value == Signal.TrackingCmd)
                    return;
                Signal.TrackingCmd = value;
                // Switching the flag resets the duration: to the tracking default, parsed from its
                // string form, when turning on, or to the transmitter-wide all-command duration
                // when turning off. This writes Signal directly, so the TransferDuration setter's
                // range check and equality shortcut do not run here.
                Signal.TransferDuration = Signal.TrackingCmd
                    ? int.Parse(UpaskStaticData.TransferDurationWithTrackingCmdLimit.DefaultValue)
                    : Signal.Owner.Owner.UpaskSettings.Transmitter.TransferDurationAllCommand;
                // The change notification goes to every command, not only this one. TrackingCmd
                // also raises the duration notifications for this command.
                OnPropertyChanged(nameof(TransferDuration));
                OnPropertyChanged(nameof(TransferDurationChanged));
                // Each row, this one included, raises TrackingCmd and TrackingCmdChanged through
                // UpdateTrackingCmd.
                foreach (var item in Owner.TransmitterSignals)
                {
                    item.UpdateTrackingCmd();
                }
            }
        }
        public bool TrackingCmdChanged
        {
            // Reads the parameter named TrakingCmd_Param, spelled as it stands in the signal type.
            get { return Signal.TrakingCmd_Param.IsChanged; }
        }
        /// <summary>
        /// Frequencies are read-only here; FrequencyEnabled below is always false.
        /// </summary>
        public int Frequency1
        {
            get { return Signal.Frequency1; }
        }
        public int Frequency2
        {
            get { return Signal.Frequency2; }
        }
        public bool FrequencyEnabled
        {
            get { return false; }
        }
        /// <summary>
        /// Public so the row that changes its tracking flag can make every sibling row refresh its
        /// tracking display.
        /// </summary>
        public void UpdateTrackingCmd()
        {
            OnPropertyChanged(nameof(TrackingCmd));
            OnPropertyChanged(nameof(TrackingCmdChanged));
        }
        /// <summary>
        /// Only raises notifications; call it after a signal's block or logic-signal link changes
        /// so both derived texts are read again.
        /// </summary>
        public void UpdateBlockOrImosLink()
        {
            OnPropertyChanged(nameof(BlockOrImosLink));
            OnPropertyChanged(nameof(InputName));
        }
        protected override void Dispose(bool disposing)
        {
            // After disposal Signal is null, so any property getter read afterwards would throw.
            base.Dispose(disposing);
            Signal = null;
        }
    }

    /// <summary>
    /// Alarm-threshold page: receiver thresholds are added only when a receiver exists, and
    /// transmitter thresholds only when a transmitter exists.
    /// </summary>
    class UpaskAlarmSettingsViewModel : ParametersViewModelBase
    {
        public bool CorrectionBtnVisible { get; private set; }
        protected override void OnUpdate(CzgConfig2 config)
        {
            // A fresh list on every update, so editors from the previous configuration are not
            // kept.
            Settings = new List<ParameterViewModelBase>();
            LzgLimitsList limitList = config.LZGConfig.LimitsList;
            if (config.UpaskSettings.HasReceiver)
            {
                var receiver = config.UpaskSettings.Receiver;
                // CorrectionValue rounds an entered value to the number of fractional digits set
                // by the matching LZG limit, while Min and Max come from the UPASK static limits.
                Settings.Add(new ParameterRangeViewModel<double>(receiver.SecureSignStockWarningLevel_Param,
                                                                 UpaskStaticData.SecureSignStockWarningLevelLimit.Min, UpaskStaticData.SecureSignStockWarningLevelLimit.Max,
                                                                 Resources.Receiver, Resources.SecureSignalStockLevel, Resources.UnitDB, "") { CorrectionValue = d => Math.Round(d, limitList.SecureSignStockWarningLevelLimit.GetFractionalDigits) });
                Settings.Add(new ParameterRangeViewModel<double>(receiver.WarningSignalNoiseLevel_Param,
                                                                 UpaskStaticData.WarningSignalNoiseLevelLimit.Min, UpaskStaticData.WarningSignalNoiseLevelLimit.Max,
                                                                 Resources.Receiver, Resources.SignalNoiseWarningLevel, Resources.UnitDB, "") { CorrectionValue = d => Math.Round(d, limitList.WarningSignalNoiseLevelLimit.GetFractionalDigits)});
                Settings.Add(new ParameterRangeViewModel<double>(receiver.BlockSignalNoiseLevel_Param,
                                                                 UpaskStaticData.BlockSignalNoiseLevelLimit.Min, UpaskStaticData.BlockSignalNoiseLevelLimit.Max,
                                                                 Resources.Receiver, Resources.SignalNoiseBlockLevel, Resources.UnitDB, "") { CorrectionValue = d => Math.Round(d, limitList.BlockSignalNoiseLevelLimit.GetFractionalDigits) });
                // The range comes from the smallest and largest keys of SignalNoiseBlockingTimes,
                // so values lying between listed keys are still inside the range.
                Settings.Add(new ParameterRangeViewModel<byte>(receiver.SignalNoiseBlockingTime_Param,
                                                               UpaskStaticData.SignalNoiseBlockingTimes.Select(x => x.Key).Min(),
                                                               UpaskStaticData.SignalNoiseBlockingTimes.Select(x => x.Key).Max(),
                                                               Resources.Receiver, Resources.UpaskSignalNoiseBlockingTime, Resources.Sec, ""));
                // Blocked state is shown but cannot be edited.
                Settings.Add(new BoolParameterCheckBoxViewModel(receiver.IsBlocked_Param, Resources.Receiver, Resources.RecieverIsBlocked, "") { Enabled = false });
            }

            if (config.UpaskSettings.HasTransmitter)
            {
                var transmitter = config.UpaskSettings.Transmitter;
                Settings.Add(new BoolParameterCheckBoxViewModel(transmitter.OutLevelControl_Param, Resources.Transmitter, Resources.OutLevelControl, ""));
                Settings.Add(new ParameterRangeViewModel<double>(transmitter.AlarmSecureSignLevel_Param,
                                                                 UpaskStaticData.AlarmSecureSignLevelLimit.Min, UpaskStaticData.AlarmSecureSignLevelLimit.Max,
                                                                 Resources.Transmitter, Resources.SecureSignalWarningLevel, Resources.UnitDBm, "") { CorrectionValue = d => Math.Round(d, limitList.AlarmSecureSignLevelLimit.GetFractionalDigits) });
                Settings.Add(new ParameterRangeViewModel<double>(transmitter.FaultSecureSignalLevel_Param,
                                                                 UpaskStaticData.FaultSecureSignalLevelLimit.Min, UpaskStaticData.FaultSecureSignalLevelLimit.Max,
                                                                 Resources.Transmitter, Resources.UpaskFaultSecureSignalLevel, Resources.UnitDBm, "") { CorrectionValue = d => Math.Round(d, limitList.FaultSecureSignalLevelLimit.GetFractionalDigits) });
            }
            // The correction button is shown only when the application is online.
            CorrectionBtnVisible = !MainViewModel.Instance.IsOffline;
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Null-conditional because Settings is set in OnUpdate and may still be null if
            // disposal comes first.
            Settings?.Clear();
        }
    }

    /// <summary>
    /// Digital-processing common page. The UPASK function and the remote device decide which
    /// editors appear and which are enabled, and a line-type change rebuilds the whole page.
    /// </summary>
    class UpaskDigitalCommonSettingsViewModel : ParametersViewModelBase
    {
        public bool CorrectionBtnVisible { get; private set; }
        public List<AnalogInputSettings> Signals { get;private set; }
        public List<ParameterViewModelBase> Settings { get; set; }

        public UpaskDigitalCommonSettingsViewModel()
        {
            // Starts empty so a view bound before the first OnUpdate sees an empty list, not null.
            Settings = new List<ParameterViewModelBase>();
        }
        protected override void OnUpdate(CzgConfig2 config)
        {
            var limitList = config.LZGConfig.LimitsList;
            CorrectionBtnVisible = !MainViewModel.Instance.IsOffline;
            Settings = new List<ParameterViewModelBase>();
            
            UPASKFunction func = config.UpaskDigitalSettings.Function;
            DigitalProcessBlockParams commonParams = config.UpaskDigitalSettings.DigitalProcessParams;
            DigitalProcessBlockAutoParams autoParams = config.UpaskDigitalSettings.DigitalProcessAutoParams;

            // Repeater sets both this flag and optionalPttc, so a repeater shows both receiver and
            // transmitter central frequencies.
            bool optionalGenerator = func.In(UPASKFunction.Receiver, UPASKFunction.Repeater);
            bool optionalPttc = func.In(UPASKFunction.Transmitter, UPASKFunction.Repeater);
            bool digitalAnalogTrans = func.In(UPASKFunction.DigitalAnalogReceiver, UPASKFunction.DigitalAnalogTransmitter);
            bool digitalTest = func == UPASKFunction.Repeater;
            bool isHFTransceiver = config.UpaskDigitalSettings.Compatable.RemoteDevice ==
                                   DigitalProcessingData.RemoteDevice.CabinetHFT; 
            // True unless the function is Repeater and the remote device is one of the four listed
            // cabinets; any other function is read-only here.
            bool isReadOnly = !digitalTest ||
              !config.UpaskDigitalSettings.Compatable.RemoteDevice.In(DigitalProcessingData.RemoteDevice.CabinetIACMISDUvK, DigitalProcessingData.RemoteDevice.CabinetPKMLF, DigitalProcessingData.RemoteDevice.CabinetPKMHF, DigitalProcessingData.RemoteDevice.CabinetMTmini);
            if (optionalGenerator)
            {
                Settings.Add(new ParameterRangeViewModel<double>(config.UpaskDigitalSettings.Receiver.CentralFreq_Param,
                                                               limitList.CentralFreq.Min, limitList.CentralFreq.Max,
                                                               Resources.CommonParameters, Resources.RecCentralFreq, Resources.UnitKHz, "") { CorrectionValue = d => Math.Round(d, limitList.CentralFreq.GetFractionalDigits), Enabled = true });
            }
            if (optionalPttc)
            {
                Settings.Add(new ParameterRangeViewModel<double>(config.UpaskDigitalSettings.Transmitter.CentralFreq_Param,
                                                               limitList.CentralFreq.Min, limitList.CentralFreq.Max,
                                                               Resources.CommonParameters, Resources.TransmCentralFreq, Resources.UnitKHz, "") { CorrectionValue = d => Math.Round(d, limitList.CentralFreq.GetFractionalDigits), Enabled = true });
            }
            // Default of two device numbers, used when the line-type editor is not shown.
            int deviceCount = 2;
            if (digitalAnalogTrans)
            {
                Settings.Add(new ParameterRangeViewModel<int>(commonParams.CentralFreq_Param,
                                                               limitList.CentralFreq,
                                                               Resources.CommonParameters));
                // Line types for the HFT cabinet come from the remote list whatever the function.
                // Otherwise a digital-analog transmitter gets LineTypes and a digital-analog
                // receiver gets HFPPLineTypes.
                Settings.Add(new ParameterComboBoxViewModel<DigitalProcessingData.LineType>(commonParams.LineType_Param,
                                                               (!isHFTransceiver ?
                                                               (func == UPASKFunction.DigitalAnalogTransmitter ? DigitalProcessingData.LineTypes : DigitalProcessingData.HFPPLineTypes) : DigitalProcessingData.LineTypes_Remote_PVZL)        
                                                                .Select(x => new { text = x.Value, value = x.Key }), Resources.CommonParameters, Resources.LineType, null, "") {UpdatePage = true, AfterChange = value => {
                                                                                          // Choosing the same line type again does nothing, so
                                                                                          // the page is not rebuilt.
                                                                                          if (commonParams.LineType_Param.OldValue == value)
                                                                                              return;
                                                                                          // Only TwoFullDuplex offers device number 3. For
                                                                                          // example, DeviceNum 3 with TwoFullDuplex, then a
                                                                                          // switch to another type, resets it to 1, because
                                                                                          // the rebuilt list offers only 1 and 2.
                                                                                          if (value != DigitalProcessingData.LineType.TwoFullDuplex &&  commonParams.DeviceNum > 2)
                                                                                              commonParams.DeviceNum = 1;                                                                                          
                                                                                          // Rebuilds Settings from the same config so the
                                                                                          // device-number list follows the new line type.
                                                                                          OnUpdate(config);
                                                                                      }
                });
                // Read after the editor is built: TwoFullDuplex gives choices 1 to 3, any other
                // type gives 1 to 2.
                deviceCount = config.UpaskDigitalSettings.DigitalProcessParams.LineType == DigitalProcessingData.LineType.TwoFullDuplex ? 3 : 2;
                Settings.Add(new ParameterComboBoxViewModel<int>(commonParams.DeviceNum_Param,
                                                               Enumerable.Range(1, deviceCount).Select(x => new { text = x, value = x }), Resources.CommonParameters, Resources.DeviceNum, null, ""));
            }
            else
            {
                // Without the digital-analog functions, only the transfer method is shown in place
                // of the line-type and device editors.
                Settings.Add(new ParameterComboBoxViewModel<int>(commonParams.TransferMethod_Param,
                                                               (LzgLimitBase)DigitalProcessingData.TransferMethod, Resources.CommonParameters, null, "") { Enabled = !isReadOnly });
            }
            if (digitalAnalogTrans || optionalGenerator)
            {
                Settings.Add(new BoolParameterCheckBoxViewModel(commonParams.ReceiverTelemechanic_Param, Resources.CommonParameters, Resources.ReceiverTelem, "") { Enabled = isReadOnly });
            }
            if (digitalAnalogTrans || optionalPttc)
            {
                Settings.Add(new BoolParameterCheckBoxViewModel(commonParams.TransfTelemechanic_Param, Resources.CommonParameters, Resources.TransmTelem, "") { Enabled = isReadOnly });
            }
            if (digitalAnalogTrans || digitalTest)
            {
                LzgLimitEnumWithValue limitEnumWidthValue;
                // Digital-analog transmitter, or digital-analog receiver on a device other than
                // HFT or MTmini, uses the HFPPK auto modes. Otherwise repeater uses the
                // transceiver modes, the HFT cabinet the PVZL modes and everything else the STO
                // modes.
                if ((func == UPASKFunction.DigitalAnalogReceiver && config.UpaskDigitalSettings.Compatable.RemoteDevice.NotIn(DigitalProcessingData.RemoteDevice.CabinetHFT, DigitalProcessingData.RemoteDevice.CabinetMTmini))
                    || func == UPASKFunction.DigitalAnalogTransmitter)
                    limitEnumWidthValue = DigitalProcessingData.AutoModeHFPPK;
                else
                    limitEnumWidthValue = digitalTest ? DigitalProcessingData.AutoModeTransc : config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.CabinetHFT ? DigitalProcessingData.AutoModePVZL : DigitalProcessingData.AutoModeSTO;
                // Each entry's Value is parsed as an int to form the stored value, so a
                // non-numeric Value would throw here.
                var items = limitEnumWidthValue.Values.Select(v => new { text = v.Name, value = Int32.Parse(v.Value) }).ToList();
                Settings.Add(new ParameterComboBoxViewModel<int>(autoParams.AutoMode_Param,
                                                                 items, Resources.AutoModeTest, Resources.AutoMode, null, "") { Enabled = isReadOnly });
                // The auto-test period is offered only for the hard LF cabinet.
                if (config.UpaskDigitalSettings.Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.HardCabinetLF)
                {
                    // The stored value is the item's position in the list, not its text:
                    // digital-analog functions use AutoPeriod1 and the repeater uses AutoPeriod2.
                    Settings.Add(new ParameterComboBoxViewModel<int>(autoParams.AutoPeriod_Param,
                                                                     (digitalAnalogTrans ? limitList.AutoPeriod1 : limitList.AutoPeriod2).Values.Select((v, index) => new { text = v.Name, value = index }), Resources.AutoModeTest, Resources.AutoPeriod, Resources.UnitHour, ""));
                }
                // The test threshold is added only for the repeater function.
                if (digitalTest)
                    Settings.Add(new ParameterRangeViewModel<int>(autoParams.AutoThresHold_Param,
                                                               limitList.DPU_TestThresHold_Limit.Min, limitList.DPU_TestThresHold_Limit.Max,
                                                               Resources.AutoModeTest, Resources.AutoThresHold, null, "") { Enabled = isReadOnly });
            }
            // Settings is replaced by a new list on each update, so the view is told to rebind it.
            OnPropertyChanged(nameof(Settings));
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clears the list last built by OnUpdate, or the empty one from the constructor.
            Settings?.Clear();
        }
    }
}
