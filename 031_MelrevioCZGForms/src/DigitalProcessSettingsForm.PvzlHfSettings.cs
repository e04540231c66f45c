/*
 * Fills the digital-processing settings form from its transmitter, receiver, HF protection,
 * compatibility and settings objects, and routes user edits back through `_viewModel`. The Load
 * methods take their ranges and lists from `CzgConfig.LZGConfig.LimitsList`, bind combo boxes and
 * set the starting values. Only after that do they subscribe the change handlers, so loading does
 * not send edits. The Update methods copy the current model values back into the controls.
 * Handlers pass each edit to a `_viewModel` Change method, usually with the matching label's
 * caption, and call the matching Update or Set...Visible method when the edit changes a grid, a
 * list or which panels show. Panel visibility depends on the block's `Function`, the line type and
 * the remote device.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGForms.Views;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib;
using System.ComponentModel;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.Common;
using LineType = Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.LineType;
using RemoteDevice = Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.RemoteDevice;
namespace Melrevio.CZGForms
{
    public partial class DigitalProcessSettingsForm
    {
        /// <summary>
        /// Rebuilds the transmitter signal grid and the transmitter controls from `Transmitter` and
        /// the view model's signal list. It keeps the grid's scroll position across the rebind. It
        /// is called again after each edit that changes the signals: the digital-receive toggle,
        /// setting one delay for all commands, resetting to defaults, and a link chosen from the
        /// grid.
        /// </summary>
        public void UpdateTransmitterCommandSettings()
        {
            // With no transmitter there is nothing to show, and every step below reads
            // `Transmitter`.
            if (Transmitter == null)
                return;
            // Resetting `DataSource` moves the grid back to the top, so the old first visible row
            // is saved here and restored at the end.
            int oldFistDisplayedScrollingRow = dtGrdViewTransmSignals.FirstDisplayedScrollingRowIndex;
            var isLzgHf = DigitalProcessBlock.Function == UPASKFunction.UPASKHfProtect;
            // Установка значений в дататаблицу - отчистится выделение и прочее такие данные, которые устанавливаются в датагрид через DataSource
            dtGrdViewTransmSignals.CancelEdit();
            // Binds a new list built from the view model's signals, so the grid takes the current
            // set of rows. `CancelEdit` first drops any edit that is still open on the old rows.
            dtGrdViewTransmSignals.DataSource = _viewModel.TransmitterSignals.ToList();

            // Per-signal digital receive can only be edited while the transmitter itself has
            // digital receive switched on. The colour shows the state.
            clmnTDigitalRecieve.ReadOnly = !Transmitter.DigitalReceive;
            clmnTDigitalRecieve.DefaultCellStyle.BackColor = clmnTDigitalRecieve.ReadOnly
                ? Features.ReadOnlyCellBackColor
                : Features.ReadWriteCellBackColor;
            // The priority column is unbound from the Priority property while its cells are
            // replaced below. It is bound again once every row has its own combo cell.
            clmnTPriorityInGroup.DataPropertyName = String.Empty;

            // In HF protection mode the group column is locked.
            clmnTGroup.ReadOnly = isLzgHf;
            clmnTGroup.DefaultCellStyle.BackColor = isLzgHf
                ? Features.ReadOnlyCellBackColor
                : Features.ReadWriteCellBackColor;

            // Each row gets a combo box cell whose list is that signal's own `Priorities`, so rows
            // can offer different priority choices. The loop stops early if the grid has fewer
            // rows than the view model has signals.
            for (var ind = 0; ind < _viewModel.TransmitterSignals.Count; ind++)
            {
                if (!(dtGrdViewTransmSignals.Rows.Count > ind))
                    break;

                var signalItem = _viewModel.TransmitterSignals[ind];
                // The priority is read before the old cell is disposed and replaced, then written
                // into the new cell after it is in the row.
                int priority = signalItem.Priority;
                int clmnTPriorityInGroupIndex = clmnTPriorityInGroup.Index;

                dtGrdViewTransmSignals[clmnTPriorityInGroupIndex, ind].Dispose();
                var dtCell = new DataGridViewComboBoxCell
                    {
                        DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing,
                        DataSource = signalItem.Priorities,
                    };
                dtGrdViewTransmSignals.Rows[ind].Cells[clmnTPriorityInGroupIndex] = dtCell;
                dtCell.Value = priority;
            }
            // The column is bound to the Priority property again, taking the name from the lambda
            // instead of a literal string.
            clmnTPriorityInGroup.DataPropertyName =
                StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.Priority);
            cbTrackingCmdWithoutLimit.Checked = Transmitter.TrackingCmdWithoutLimit;
            // Setting this check box raises `DigitalReceiver_CheckedChanged`. That handler returns
            // at once because the value already equals `Transmitter.DigitalReceive`.
            DigitalReceiver.Checked = Transmitter.DigitalReceive;
            udTransmDelayTrackingCommand.Value = (decimal)Transmitter.TrackingCommandTransferDuration;
            cbTypePriority.SelectedIndex = Transmitter.TypePriority;
            udTransmDelayAllCommands.Value = (decimal)Transmitter.TransferDurationAllCommand;
            // одинарная команда
            cbTransmOn.Visible = !isLzgHf;
            cbTransmOn.Checked = Transmitter.IsOn;
            cbTransmCommandCount.SelectedIndex = Transmitter.CommandCount;
            cbTransmCommandMode.SelectedIndex = Transmitter.CommandMode;
            udTransmDurationCommand.Value = (decimal)Transmitter.DurationCommand;
            // параллельная команда
            pnTransmParallel.Visible = !isLzgHf;

            // The saved row is restored only when it was 1 or more. 0 is already where the rebind
            // leaves the grid, and -1 means no row was shown.
            if (1 <= oldFistDisplayedScrollingRow)
                dtGrdViewTransmSignals.FirstDisplayedScrollingRowIndex = oldFistDisplayedScrollingRow;
        }
        #region LzgHf
        /// <summary>
        /// Sets up the HF protection controls: the protect type and manipulation type lists, and
        /// the line delay range and step taken from the limits list. The change handlers are
        /// attached last, so the starting values do not go to the view model.
        /// </summary>
        public void LoadHfProtect()
        {
            LzgLimitsList limits = CzgConfig.LZGConfig.LimitsList;
            //Limits for this controls
            cbTypeProtects.DisplayMember = cbTypeManipulation.DisplayMember = "Name";
            cbTypeProtects.ValueMember = cbTypeManipulation.ValueMember = "Value";
            cbTypeProtects.DataSource = DigitalProcessingData.ProtectTypes.Values;
            cbTypeProtects.SelectedIndex = limits.ProtectTypes.Values.Select(x => Convert.ToInt32(x.Value, 16)).ToList().IndexOf(HfProtect.ProtectType);
            cbTypeProtects.SelectedIndex = HfProtect.ProtectType;
            cbTypeManipulation.DataSource = limits.ManipulationTypes.Values;
            cbTypeManipulation.SelectedIndex = HfProtect.ManipulationType;
            //Задержка линии
            nbLineDelay.Minimum = (decimal)(limits.LineDelayLimit.Min);
            nbLineDelay.Maximum = (decimal)(limits.LineDelayLimit.Max);
            nbLineDelay.Increment = (decimal)(limits.LineDelayLimit.Step);
            nbLineDelay.Value = HfProtect.LineDelay;
            cbTypeProtects.SelectedIndexChanged += cbTypeProtects_SelectedIndexChanged;
            cbTypeManipulation.SelectedIndexChanged += cbTypeManipulation_SelectedIndexChanged;
            nbLineDelay.ValueChanged += nbLineDelay_ValueChanged;
        }

        /// <summary>
        /// Copies the current HF protection values into the three controls. Once `LoadHfProtect`
        /// has attached the handlers, each assignment that changes a value goes through them to the
        /// view model.
        /// </summary>
        public void UpdateHfProtect()
        {
            cbTypeProtects.SelectedIndex = HfProtect.ProtectType;
            nbLineDelay.Value = HfProtect.LineDelay;
            cbTypeManipulation.SelectedIndex = HfProtect.ManipulationType;
        }
        #endregion

        #region LzgPvzl
        /// <summary>
        /// Sets only the ranges of the alarm and warning level controls for the receiver, the
        /// transmitter and HF protection. It also binds the receiver unblock list, whose entries
        /// show their Value and select by Key. The values themselves are filled in by
        /// `UpdateSignalization`.
        /// </summary>
        private void LoadSignalization()
        {
            LzgLimitsList currentLimits = CzgConfig.LZGConfig.LimitsList;
            #region Приемник
            udReceiverSecureSignStockWarningLevel.Minimum = (decimal)(currentLimits.SecureSignStockWarningLevelLimit.Min);
            udReceiverSecureSignStockWarningLevel.Maximum = (decimal)(currentLimits.SecureSignStockWarningLevelLimit.Max);
            udReceiverWarningSignalNoiseLevel.Minimum = (decimal)(currentLimits.WarningSignalNoiseLevelLimit.Min);
            udReceiverWarningSignalNoiseLevel.Maximum = (decimal)(currentLimits.WarningSignalNoiseLevelLimit.Max);
            udReceiverBlockSignalNoiseLevel.Minimum = (decimal)(currentLimits.BlockSignalNoiseLevelLimit.Min);
            udReceiverBlockSignalNoiseLevel.Maximum = (decimal)(currentLimits.BlockSignalNoiseLevelLimit.Max);
            udSignalNoiseBlockingTime.Minimum = (decimal)(currentLimits.SignalNoiseBlockingTimeLimit.Min);
            udSignalNoiseBlockingTime.Maximum = (decimal)(currentLimits.SignalNoiseBlockingTimeLimit.Max);
            cbReceiverUnBlock.DisplayMember = "Value";
            cbReceiverUnBlock.ValueMember = "Key";
            cbReceiverUnBlock.DataSource = DigitalProcessingData.UnBlocked;
            // The starting selection is set before the handler is attached, so loading does not
            // count as an edit.
            cbReceiverUnBlock.SelectedIndex = Receiver.UnBlock;
            cbReceiverUnBlock.SelectedIndexChanged += cbReceiverUnBlock_SelectedIndexChanged;
            #endregion

            #region Передатчик
            udTransmAlarmSecureSignLevel.Minimum = (decimal)(currentLimits.AlarmSecureSignLevelLimit.Min);
            udTransmAlarmSecureSignLevel.Maximum = (decimal)(currentLimits.AlarmSecureSignLevelLimit.Max);
            udTransmFaultSecureSignalLevel.Minimum = (decimal)(currentLimits.FaultSecureSignalLevelLimit.Min);
            udTransmFaultSecureSignalLevel.Maximum = (decimal)(currentLimits.FaultSecureSignalLevelLimit.Max);
            #endregion
            #region HF protection
            udHfProtectSecureSignStockWarningLevel.Minimum = (decimal)(currentLimits.ProtectSecureSignStockWarningLevelLimit.Min);
            udHfProtectSecureSignStockWarningLevel.Maximum = (decimal)(currentLimits.ProtectSecureSignStockWarningLevelLimit.Max);
            ubHfProtectTimeManipulation.Minimum = (decimal)(currentLimits.TimeManipulationLimit.Min);
            ubHfProtectTimeManipulation.Maximum = (decimal)(currentLimits.TimeManipulationLimit.Max);
            #endregion
        }

        /// <summary>
        /// Copies the receiver, transmitter and HF protection alarm values into the controls set up
        /// by `LoadSignalization`. The decimal casts match the numeric up-down `Value` type.
        /// </summary>
        private void UpdateSignalization()
        {
            //Приемник
            udReceiverWarningSignalNoiseLevel.Value = (decimal)(Receiver.WarningSignalNoiseLevel);
            udReceiverBlockSignalNoiseLevel.Value = (decimal)(Receiver.BlockSignalNoiseLevel);
            udReceiverSecureSignStockWarningLevel.Value = (decimal)(Receiver.SecureSignStockWarningLevel);
            udSignalNoiseBlockingTime.Value = Receiver.SignalNoiseBlockingTime;
            cbReceiverUnBlock.SelectedIndex = Receiver.UnBlock;
            cbReceiverBlocked.Checked = Receiver.IsBlocked;
            //Передатчик
            udTransmAlarmSecureSignLevel.Value = (decimal)(Transmitter.AlarmSecureSignLevel);
            udTransmFaultSecureSignalLevel.Value = (decimal)(Transmitter.FaultSecureSignalLevel);
            // HF protection
            udHfProtectSecureSignStockWarningLevel.Value = HfProtect.SecureSignStockWarningLevel;
            ubHfProtectTimeManipulation.Value = HfProtect.TimeManipulation;

            cbHfProtectSignalWarning.Checked = HfProtect.ProtectSignalWarning;
        }
        #endregion

        #region LzgPvzl and LzgHf
        /// <summary>
        /// Binds the rough step list and sets the shared range for the rough-level controls, then
        /// builds two parallel lists for the 11 signal link slots. `SignalNames` holds the label
        /// captions and `txtLinkImos` holds the text boxes in the same order. Index `i` in each
        /// list, and in `Settings.SignalImoses_Param` / `LinkedBlocks_Param`, means the same slot.
        /// </summary>
        private void LoadSettings()
        {
            LzgLimitsList limits = CzgConfig.LZGConfig.LimitsList;
            cbStepRough.DisplayMember = "Name";
            cbStepRough.ValueMember = "Value";
            cbStepRough.DataSource = limits.StepRoughLimit.Values;
            cbStepRough.SelectedIndex = Settings.StepRough;

            // The smooth and additional rough controls share one configured level range, set
            // through chained assignment.
            udSmoothRough.Minimum = udFirstAdditionalRough.Minimum = udTwoSmoothRough.Minimum = (decimal)(limits.RoughLimitLevel.Min);
            udSmoothRough.Maximum = udFirstAdditionalRough.Maximum = udTwoSmoothRough.Maximum = udTwoAdditionalRough.Maximum = (decimal)(limits.RoughLimitLevel.Max);
            cbPowerOutputBuild.DataSource = DigitalProcessingData.PowerOutputBuildLimit.ToList();
            cbStepRough.SelectedIndexChanged += cbStepRough_SelectedIndexChanged;
            cbPowerOutputBuild.SelectedIndexChanged += cbPowerOutputBuild_SelectedIndexChanged;

            SignalNames = new List<string>(new[] { lbStartSignalAttach.Text, lbPnSignalAttach.Text, lbManPnSignalAttach.Text, 
            lbStartAkSignalAttach.Text, lbResetSignalAttach.Text, lbRemoteResetSignalAttach.Text, lbRemoteStartSignalAttach.Text,
                lbRemoteManStartSignalAttach.Text, lbbTwoRemoteResetSignalAttach.Text, lbTwoRemoteStartSignalAttach.Text,
                lbTwoRemoteManStartSignalAttach.Text});

            txtLinkImos.AddRange(new[]
                                     {
                                         tbStartSignalAttach, tbPnSignalAttach, tbManPnSignalAttach, tbStartAkSignalAttach, 
                                         tbResetSignalAttach, tbRemoteResetSignalAttach, tbRemoteStartSignalAttach,
                                         tbRemoteManStartSignalAttach, tbTwoRemoteResetSignalAttach,
                                         tbTwoRemoteStartSignalAttach, tbTwoRemoteManStartSignalAttach
                                     });
        }
    
        /// <summary>
        /// Refreshes the settings section from `Settings`. It shows the second-line rough panels,
        /// fixes up the output power choice, fills the rough levels and writes a text for each
        /// linked signal slot.
        /// </summary>
        private void UpdateSettings()
        {
            // The second smooth and additional rough panels only apply to HF protection on a
            // two-line full-duplex link.
            pnTwoSmoothRough.Visible = pnTwoAdditionalRough.Visible =
                DigitalProcessBlock.Function == UPASKFunction.UPASKHfProtect && DigitalProcessParams.LineType == LineType.TwoFullDuplex;
            cbStepRough.SelectedIndex = Settings.StepRough;

            // If the stored output power is not one of the allowed values, it is reset to the
            // first allowed value. For example, a value missing from `PowerOutputBuildLimit` gives
            // `indexPower` -1, so the first entry is stored and item 0 is selected.
            var indexPower = Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.PowerOutputBuildLimit.ToList().IndexOf(Settings.PowerOutputBuild);
            Settings.PowerOutputBuild = indexPower < 0 ?
                        DigitalProcessingData.PowerOutputBuildLimit.ToList()[0] :
                        Settings.PowerOutputBuild;
            cbPowerOutputBuild.SelectedIndex = indexPower > 0 ? indexPower : 0;
            udSmoothRough.Value = Settings.SmoothRough;

            // Only HF protection uses all four rough levels, so the extra ones are written only in
            // that mode.
            if (DigitalProcessBlock.Function == UPASKFunction.UPASKHfProtect)
            {
                udSmoothRough.Value = Settings.SmoothRough;
                udFirstAdditionalRough.Value = Settings.FirstAdditionalRough;
                udTwoSmoothRough.Value = Settings.TwoSmoothRough;
                udTwoAdditionalRough.Value = Settings.TwoAdditionalRough;
            }
            // Walks the 11 link slots that `LoadSettings` lined up, and only touches slots that
            // have a linked block or a linked signal. A block link wins. It is shown through the
            // `BlockLink_Block_Bit` resource with the block name and a 1-based bit number, so bit
            // index 0 shows as 1. Otherwise the signal shows as "index+1 : name", for example
            // index 4 named X becomes "5 : X".
            Enumerable.Range(0, 11)
                .Where(ind => Settings.SignalImoses_Param[ind].Value != null || Settings.LinkedBlocks_Param[ind].Value != null)
                .Each(ind =>
                          {
                              var currentImos = Settings.SignalImoses_Param[ind].Value;
                              var currentBlock = Settings.LinkedBlocks_Param[ind].Value;
                              txtLinkImos[ind].Text = currentBlock != null ? String.Format(Thread.CurrentThread.CurrentUICulture, Resources.TransmitterSignalItem_BlockLink_Block_Bit, currentBlock.Name, Settings.BlockBitIndex_Param[ind].Value + 1) :
                            currentImos != null ? String.Format(System.Threading.Thread.CurrentThread.CurrentCulture, "{0} : {1}", currentImos.Index + 1, currentImos.Name) : (String.Empty);
                          });

            // The second remote start signal panel needs a function above PVZL protection and a
            // two-line full-duplex link. `SetLineTypeVisible` repeats the same rule after the line
            // type changes.
            pnTwoRemoteStartSignal.Visible = DigitalProcessBlock.Function > UPASKFunction.UPASKPvzlProtect && DigitalProcessParams.LineType == LineType.TwoFullDuplex;
        }
        #endregion

        #region LzgPvzl
        /// <summary>
        /// Adjusts the compatibility-dependent parts of the form to the selected remote device and
        /// block function. It enables or disables the telemetry, auto mode and transfer method
        /// panels, picks the auto-mode list, shows the AK line panels and picks the line type list.
        /// The auto mode and line type handlers are detached while their lists are swapped, so
        /// rebinding is not sent as a user edit.
        /// </summary>
        private void SetCompatableParametersVisible()
        {
            if (Compatable == null)
                return;

            var isPvzl = Compatable.RemoteDevice == RemoteDevice.PVZL;
            var isStrelaAdn = Compatable.RemoteDevice == RemoteDevice.StrelaAdn;
            cbAutoMode.SelectedIndexChanged -= cbAutoMode_SelectedIndexChanged;

            // These panels stay enabled unless the block is in PVZL protection and the remote
            // device is one of the IPATN variants or Strela ADN.
            var isPvzlAutoMode = DigitalProcessBlock.Function != UPASKFunction.UPASKPvzlProtect ||
                !Compatable.RemoteDevice.In(RemoteDevice.IpatnFixedFrequency, RemoteDevice.IpatnMovableFrequency,
                                           RemoteDevice.IpatnFixedWithDelay, RemoteDevice.StrelaAdn);
            pnTransfTelem.Enabled = pnAutoMode.Enabled = pnTransferMethod.Enabled = pnReceiverTelem.Enabled = isPvzlAutoMode;

            // The auto-mode list follows the remote device: PVZL and Strela ADN each have their
            // own list, and every other device uses the default list.
            if (!isPvzl && !isStrelaAdn)
                cbAutoMode.DataSource = DigitalProcessingData.AutoModeHFPPK.Values;
            else
            {
                if (isPvzl)
                    cbAutoMode.DataSource = DigitalProcessingData.AutoModePVZL.Values;
                if (isStrelaAdn)
                    cbAutoMode.DataSource = DigitalProcessingData.AutoModeSTO.Values;
            }

            cbAutoMode.SelectedIndexChanged += cbAutoMode_SelectedIndexChanged;

            var isAkLine = DigitalProcessBlock.Function == UPASKFunction.UPASKPvzlAk;
            // The AK line panels only appear for the PVZL AK function. The line panel also needs a
            // real remote device other than PVZL or VZPI, the start duration panel needs Strela
            // Main, and the attenuator pulse panel needs PVZL.
            pnLineAk.Visible = isAkLine && Compatable.RemoteDevice.NotIn(RemoteDevice.NONE, RemoteDevice.PVZL, RemoteDevice.Vzpi);
            pnStartDuration.Visible = isAkLine && Compatable.RemoteDevice == RemoteDevice.StrelaMain;
            pnAttenuatorPulse.Visible = isAkLine & isPvzl;
            // The auto period only applies from PVZL protection upward with no remote device. When
            // its panel is hidden, the stored period is reset to 0.
            pnAutoPeriod.Visible = DigitalProcessBlock.Function >= UPASKFunction.UPASKPvzlProtect && Compatable.RemoteDevice == RemoteDevice.NONE;
            if (!pnAutoPeriod.Visible)
                DigitalProcessAutoParams.AutoPeriod = 0;
            cbLineType.SelectedIndexChanged -= cbLineType_SelectedIndexChanged;
            // A PVZL remote device always gets its own line type list. Otherwise HF protection
            // uses the general list and the other functions use the HFPP list.
            cbLineType.DataSource = !isPvzl ?
                DigitalProcessBlock.Function == UPASKFunction.UPASKHfProtect ?
                    DigitalProcessingData.LineTypes : DigitalProcessingData.HFPPLineTypes
                : DigitalProcessingData.LineTypes_Remote_PVZL;

            cbLineType.SelectedIndexChanged += cbLineType_SelectedIndexChanged;
        }

        /// <summary>
        /// Rebuilds the device number choices for the current line type: 1 to 3 for two-line full
        /// duplex, otherwise 1 to 2. It then refreshes the second remote start panel. The device
        /// number handler is detached while the list is rebuilt.
        /// </summary>
        private void SetLineTypeVisible()
        {
            cbDeviceNum.SelectedIndexChanged -= cbDeviceNum_SelectedIndexChanged;
            cbDeviceNum.DataSource = Enumerable.Range(1, DigitalProcessParams.LineType == LineType.TwoFullDuplex ? 3 : 2).ToList();
            // A stored number the new list cannot hold falls back to 1. For example, device 3
            // after switching away from two-line full duplex leaves only 2 items, so it becomes 1.
            if (DigitalProcessParams.DeviceNum > cbDeviceNum.Items.Count)
                DigitalProcessParams.DeviceNum = 1;
            cbDeviceNum.SelectedItem = DigitalProcessParams.DeviceNum;
            cbDeviceNum.SelectedIndexChanged += cbDeviceNum_SelectedIndexChanged;

            pnTwoRemoteStartSignal.Visible = DigitalProcessBlock.Function > UPASKFunction.UPASKPvzlProtect && DigitalProcessParams.LineType == LineType.TwoFullDuplex;
        }

        /// <summary>
        /// Sets the start duration and attenuator pulse ranges and binds the compatibility lists.
        /// It sets the protocol and AC type selections before their handlers are attached, then
        /// applies the device-dependent visibility once.
        /// </summary>
        private void LoadCompat()
        {
            LzgLimitsList limits = CzgConfig.LZGConfig.LimitsList;
            nbStartDuration.Minimum = (decimal)(limits.StartDurationLimit.Min);
            nbStartDuration.Maximum = (decimal)(limits.StartDurationLimit.Max);
            nbPulseAttenuator.Minimum = (decimal)(limits.AttenuatorPulseLimit.Min);
            nbPulseAttenuator.Maximum = (decimal)(limits.AttenuatorPulseLimit.Max);
            cbRemoteDevice.DisplayMember = "Value";
            cbRemoteDevice.ValueMember = "Key";
            cbTypeAc.DisplayMember = cbExchangeProtocol.DisplayMember = "Name";
            cbTypeAc.ValueMember = cbExchangeProtocol.ValueMember = "Value";

            cbLineAc.DataSource = DigitalProcessingData.LineAkLimit.ToList();

            cbExchangeProtocol.DataSource = limits.ExchangeProtocols.Values;
            cbTypeAc.DataSource = limits.TypesAc.Values;
            cbExchangeProtocol.SelectedIndex = Compatable.ExchangeProtocol;
            cbTypeAc.SelectedIndex = Compatable.TypeAc;
            cbTypeAc.SelectedIndexChanged += cbTypeAc_SelectedIndexChanged;
            cbLineAc.SelectedIndexChanged += cbLineAc_SelectedIndexChanged;
            cbExchangeProtocol.SelectedIndexChanged += cbExchangeProtocol_SelectedIndexChanged;
            SetCompatableParametersVisible();
        }

        /// <summary>
        /// Copies the compatibility values into the controls. The remote device is selected by
        /// value and the AC line by item, not by position.
        /// </summary>
        private void UpdateCompat()
        {
            nbStartDuration.Value = Compatable.StartDuration;
            nbPulseAttenuator.Value = Compatable.PulseAttenuation;
            cbLineAc.SelectedItem = Compatable.LineAc;
            cbRemoteDevice.SelectedValue = Compatable.RemoteDevice;
            cbTypeAc.SelectedIndex = Compatable.TypeAc;
            cbExchangeProtocol.SelectedIndex = Compatable.ExchangeProtocol;
        }
        #endregion

        /// <summary>
        /// Drops the view model's references to the configuration and command manager, and
        /// unsubscribes from the block's function changes before the base class tears down, so the
        /// block no longer calls back into this form.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;
            if (DigitalProcessBlock != null)
                DigitalProcessBlock.FunctionChanged -= OnDigitalBlockFunctionChanged;
            base.OnUninitalizing();
        }

        /// <summary>
        /// The handlers below each pass one control's new value to the matching view model Change
        /// method. Most also pass their label's caption.
        /// </summary>
        private void nbRecCentralFreq_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeRecCentralFreq(Receiver, (int)nbRecCentralFreq.Value);
        }

        private void nbTransfCentralFreq_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransfCentralFreq(Transmitter, (int)nbTransfCentralFreq.Value);
        }

        private void nbCentralFreq_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeCentralFreq(DigitalProcessParams, (int)nbCentralFreq.Value, lbCentralFreq.Text);
        }

        private void cbTransferMethod_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransferMethod(DigitalProcessParams, cbTransferMethod.SelectedIndex, lbTransferMethod.Text);
        }

        /// <summary>
        /// A new line type changes how many devices are allowed, so the device number list is
        /// rebuilt right after the change is recorded.
        /// </summary>
        private void cbLineType_SelectedIndexChanged(object sender, EventArgs e)
        {
            var typeLine = (LineType)cbLineType.SelectedValue;
            _viewModel.ChangeLineType(DigitalProcessParams, typeLine, lbLineType.Text);
            SetLineTypeVisible();
        }

        private void cbDeviceNum_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeDeviceNum(DigitalProcessParams, (int)cbDeviceNum.SelectedValue, lbDeviceNum.Text);
        }

        private void cbReceiverTelem_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverTelem(DigitalProcessParams, cbReceiverTelem.Checked);
        }

        private void cbTransfTelem_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransfTelem(DigitalProcessParams, cbTransfTelem.Checked);
        }

        private void cbAutoPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeAutoPeriod(DigitalProcessAutoParams, cbAutoPeriod.SelectedIndex, lbAutoPeriod.Text);
        }

        private void cbAutoMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeAutoMode(DigitalProcessAutoParams, cbAutoMode.SelectedIndex, lbAutoMode.Text);
        }

        private void nbAutoThresHold_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeAutoThresHold(DigitalProcessAutoParams, (int)nbAutoThresHold.Value, lbAutoThresHold.Text);
        }

        #region LzgHf
        private void cbTypeProtects_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeProtectType(HfProtect, cbTypeProtects.SelectedIndex, lbTypeProtect.Text);
        }

        /// <summary>
        /// The line delay is kept even. An odd value is lowered by one in the control itself, so 7
        /// becomes 6. Setting `Value` raises this handler again with the even value, and 6 is what
        /// gets passed on.
        /// </summary>
        private void nbLineDelay_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeLineDelay(HfProtect, (int)(nbLineDelay.Value % 2 == 0 ? nbLineDelay.Value : --nbLineDelay.Value), lbLineDelay.Text);
        }

        private void cbTypeManipulation_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeManipulationType(HfProtect, cbTypeManipulation.SelectedIndex, lbTypeManipulation.Text);
        }
        #endregion
        #region LzgHf and LzgPvzl
        /// <summary>
        /// Having a handler for this event stops the grid from showing its default error dialog
        /// when a cell value fails to format or parse.
        /// </summary>
        private void dtGrdViewTransmSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Returns early when the check box already matches the receiver. That happens when the box
        /// is set from the model, so only a real toggle is recorded and the receiver grid rebuilt.
        /// </summary>
        private void DigitalTransmitter_CheckedChanged(object sender, EventArgs e)
        {
            if (Receiver.DigitalTrans == DigitalTransmitter.Checked)
                return;
            _viewModel.ChangeReceiverDigitalTrans(Receiver, DigitalTransmitter.Checked);
            UpdateReceiverCommandSettings();
        }

        /// <summary>
        /// Applies the single "all commands" delay to every transmitter signal, then rebuilds the
        /// grid so the rows show it.
        /// </summary>
        private void btnTransmSetDelayForCommands_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterSignalTransferDurationForAll(Transmitter.Signals, (int)udTransmDelayAllCommands.Value);
            UpdateTransmitterCommandSettings();
        }

        private void cbTrackingCmdWithoutLimit_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterTrackingCmdWithoutLimit(Transmitter, cbTrackingCmdWithoutLimit.Checked);
        }

        /// <summary>
        /// The same guard as the receiver toggle. `UpdateTransmitterCommandSettings` sets this box
        /// itself, and returning here stops that from looping back into another rebuild.
        /// </summary>
        private void DigitalReceiver_CheckedChanged(object sender, EventArgs e)
        {
            if (Transmitter.DigitalReceive == DigitalReceiver.Checked)
                return;
            _viewModel.ChangeTransmitterDigitalReceive(Transmitter, DigitalReceiver.Checked);
            UpdateTransmitterCommandSettings();
        }

        private void btnReciverSetDelayForCommands_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverSignalReactionDelayForAll(Receiver.Signals, (int)udRecDelayAllCommands.Value);
            UpdateReceiverCommandSettings();
        }

        private void udTransmDelayTrackingCommand_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTrackingCommandTransferDuration(Transmitter, (int)udTransmDelayTrackingCommand.Value, lbTrackCmdDuration.Text);
        }

        private void cbTypePriority_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTypePriority(Transmitter, cbTypePriority.SelectedIndex, lbTypePriority.Text);
        }

        private void btnResieverResetDefault_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverSignalsDefault(Receiver.Signals);
            UpdateReceiverCommandSettings();
        }

        private void btnTransmResetDefault_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterSignalsDefault(Transmitter.Signals);
            UpdateTransmitterCommandSettings();
        }
        #endregion

      

        /// <summary>
        /// Opens the link dialog for a transmitter signal when its link button cell is clicked.
        /// Header clicks (row -1) and rows past the signal list are ignored.
        /// </summary>
        private void dtGrdViewTransmSignals_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (!(Transmitter != null && Transmitter.Signals.Count > e.RowIndex) || e.RowIndex < 0)
                return;
            var transmSignal = Transmitter.Signals[e.RowIndex];
            // Links can only be edited when the link column is enabled and the row is within the
            // parameters' maximum number of enabled signals.
            if (e.ColumnIndex == clmnTBtnInputLink.Index && EnableLinkColumn && e.RowIndex < DigitalProcessParams.MaxEnabledSignalsCount)
            {
                // The dialog starts from the signal's current block, bit and signal link. Only OK
                // stores the new choice, and the `using` disposes the dialog either way.
                using (var dialogBlockInput = new BlockInputLinkDialog(CzgConfig)
                           {
                               SelectedBlock = transmSignal.LinkedBlock as CzgDigitalBlock,
                               SelectedBit = transmSignal.BlockBitIndex,
                               SelectedImos = transmSignal.LinkedImos,
                           })
                    if (dialogBlockInput.ShowDialog() == DialogResult.OK)
                        _viewModel.ChangeTransmitterSignalBlockLink(transmSignal, dialogBlockInput.SelectedBlock, dialogBlockInput.SelectedBit, dialogBlockInput.SelectedImos);
                // The grid is rebuilt even if the dialog was cancelled.
                UpdateTransmitterCommandSettings();
            }
        }

        /// <summary>
        /// Switching tabs reloads the digital block parameters, so the newly shown page reflects
        /// the current model.
        /// </summary>
        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateDigitalBlockParameters();
        }
    }
}
