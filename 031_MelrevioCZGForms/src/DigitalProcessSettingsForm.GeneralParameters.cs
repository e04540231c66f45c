/*
 * Sets up and refreshes the general, receiver-command and transmitter-command parts of a digital
 * processing settings form. The block's function (receiver, transmitter, transceiver, PVZL or
 * PVZLK) decides which panels are shown and which option lists the combo boxes get. The Load
 * methods set bindings, limits and data sources and attach change handlers. The Update methods
 * copy model values into the controls whenever OnUpdatingView refreshes the tab that is selected.
 * Around programmatic assignments, handlers are detached so that filling a control from the model
 * does not run its change handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.ViewModels;

namespace Melrevio.CZGForms
{
    public partial class DigitalProcessSettingsForm : CzgDocumentViewBase
    {
        /// <summary>
        /// Shows and hides panels by function and remote device, then refills the line-type,
        /// remote-device, auto-period and auto-mode lists to match.
        /// </summary>
        private void SetVisibleByUpaskFunction()
        {
            var function = DigitalProcessBlock.Function;
            // HFPPK is true only for PVZLK. PVZL covers both PVZL variants, RT covers receiver or
            // transceiver, and TT covers transmitter or transceiver. For example, Transceiver sets
            // Transc, RT and TT, and leaves PVZL and HFPPK false.
            bool HFPPK = function == UPASKFunction.PVZLK,
                 PVZL = function.In(UPASKFunction.PVZL, UPASKFunction.PVZLK),
                 Transc = function == UPASKFunction.Transceiver,
                 RT = function.In(UPASKFunction.Receiver, UPASKFunction.Transceiver),
                 TT = function.In(UPASKFunction.Transmitter, UPASKFunction.Transceiver);

            pnRecCentralFreq.Visible = RT;
            pnTransfCentralFreq.Visible = TT;
            // One chained assignment, so every panel specific to the PVZL variants appears or
            // disappears together.
            pnCentralFreq.Visible = pnLineType.Visible = pnDeviceNum.Visible = gbHfProtectAlarmParam.Visible = pnStartSignal.Visible = pnRemoteStartSignal.Visible = pnTwoRemoteStartSignal.Visible = PVZL;
            pnTransferMethod.Visible = !PVZL;
            // Receiver-side panels are hidden only for a pure Transmitter, so the PVZL variants
            // and the transceiver also show them.
            pnReceiverTelem.Visible = pnStepRough.Visible = gbSensor.Visible = function != UPASKFunction.Transmitter;
            pnTransfTelem.Visible = pnPowerOutputBuild.Visible = gbPowerOutput.Visible = function != UPASKFunction.Receiver;
            gbAutoMode.Visible = pnAutoMode.Visible = pnAutoPeriod.Visible = PVZL | Transc;

            // This replaces the value set on the previous line. Because | binds tighter than &&,
            // the auto period panel shows only for PVZL or transceiver functions when no remote
            // device is selected.
            pnAutoPeriod.Visible = PVZL | Transc && Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.NONE;
            pnAutoThresHold.Visible = Transc;
            if (PVZL)
            {
                // Detached so that swapping the data source and restoring the stored line type
                // does not run the line-type handler.
                cbLineType.SelectedIndexChanged -= cbLineType_SelectedIndexChanged;
                // A remote PVZLK device selects the remote line-type list. Otherwise the PVZLK
                // function gets the full list and plain PVZL gets the HFPP list.
                cbLineType.DataSource = Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.PVZLK ? DigitalProcessingData.LineTypes_Remote_PVZL
                    : HFPPK ? DigitalProcessingData.LineTypes : DigitalProcessingData.HFPPLineTypes;
                cbLineType.SelectedValue = DigitalProcessParams.LineType;
                cbLineType.SelectedIndexChanged += cbLineType_SelectedIndexChanged;
            }
            cbRemoteDevice.SelectedIndexChanged -= cbRemoteDevice_SelectedIndexChanged;
            // ToList makes a new list, so the Remove below changes only this copy and not the
            // shared collection.
            var lRemDevice = (PVZL ? DigitalProcessingData.RemoteDevicesHFPP : Transc ? DigitalProcessingData.RemoteDevicesTransc : DigitalProcessingData.RemoteDevicesRT).ToList();
            // A transceiver with fewer signals than the default count is not offered the
            // MessagePVZL remote device.
            if (Transc && CzgConfig.BlockList.DigitalProcessBlock.SignalsCount < CzgConfig.BlockList.DigitalProcessBlock.DefaultSugnalsCount)
                lRemDevice.Remove(lRemDevice.Find(x => x.Key == DigitalProcessingData.RemoteDevice.MessagePVZL));
            cbRemoteDevice.DataSource = lRemDevice;
            // The stored remote device is selected only after the new data source is in place. The
            // handler is reattached afterwards.
            cbRemoteDevice.SelectedValue = Compatable.RemoteDevice;
            cbRemoteDevice.SelectedIndexChanged += cbRemoteDevice_SelectedIndexChanged;
            if (PVZL | Transc)
            {
                cbAutoPeriod.SelectedIndexChanged -= cbAutoPeriod_SelectedIndexChanged;
                cbAutoMode.SelectedIndexChanged -= cbAutoMode_SelectedIndexChanged;
                // PVZL variants take their periods from AutoPeriod1, and the transceiver takes
                // them from AutoPeriod2.
                var limL = PVZL ? CzgConfig.LZGConfig.LimitsList.AutoPeriod1.Values : CzgConfig.LZGConfig.LimitsList.AutoPeriod2.Values;
                cbAutoPeriod.DataSource = limL;
                // Traced cases: the PVZLK function gets the HFPPK list. PVZL with no remote device
                // also gets the HFPPK list. The transceiver gets its own list. PVZL with a remote
                // PVZLK gets the PVZL list, and PVZL with MessagePVZL falls through to the STO
                // list.
                cbAutoMode.DataSource = function == UPASKFunction.PVZL && Compatable.RemoteDevice.NotIn(DigitalProcessingData.RemoteDevice.PVZLK, DigitalProcessingData.RemoteDevice.MessagePVZL) || function == UPASKFunction.PVZLK ? DigitalProcessingData.AutoModeHFPPK.Values
                    : Transc ? DigitalProcessingData.AutoModeTransc.Values
                    : Compatable.RemoteDevice == DigitalProcessingData.RemoteDevice.PVZLK ? DigitalProcessingData.AutoModePVZL.Values
                    : DigitalProcessingData.AutoModeSTO.Values;
                // Caps the stored period at the last index of the new list and writes the result
                // back to the model. For example, a stored 5 with three entries becomes 2, so the
                // SelectedIndex below stays in range.
                DigitalProcessAutoParams.AutoPeriod = Math.Min(DigitalProcessAutoParams.AutoPeriod, limL.Count - 1);
                cbAutoPeriod.SelectedIndex = DigitalProcessAutoParams.AutoPeriod;
                cbAutoPeriod.SelectedIndexChanged += cbAutoPeriod_SelectedIndexChanged;
                cbAutoMode.SelectedIndex = DigitalProcessAutoParams.AutoMode;
                cbAutoMode.SelectedIndexChanged += cbAutoMode_SelectedIndexChanged;
            }
            // PVZLK shows both alarm groups, because it sets HFPPK even though it is neither RT
            // nor TT.
            gbReceiverAlarmParam.Visible = RT | HFPPK;
            gbTransmitterAlarmParam.Visible = TT | HFPPK;
            pnSmoothRough.Visible = RT | PVZL;
            pnFirstAdditionalRough.Visible = lbFirstSmoothRough.Visible = HFPPK;
            lbSmoothRough.Visible = !HFPPK;

            // These two panels are hidden for every function.
            pnExchangeProtocol.Visible = pnTypeAk.Visible = false;
        }

        /// <summary>
        /// Chooses the update by the selected page's TabIndex property, not by its position in
        /// TabPages. Any value other than 0 to 6 updates nothing.
        /// </summary>
        private void UpdateDigitalBlockParameters()
        {
            switch (tabControl.SelectedTab.TabIndex)
            {
                case 0: UpdateGeneralParameters(); break;
                case 1: UpdateReceiverCommandSettings(); break;
                case 2: UpdateTransmitterCommandSettings(); break;
                case 3: UpdateHfProtect(); break;
                case 4: UpdateSignalization(); break;
                case 5: UpdateSettings(); break;
                case 6: UpdateCompat(); break;
            };
        }

        /// <summary>
        /// The view model is refreshed before the guard. Tab visibility and control values are
        /// touched only when both the block and its parameters exist.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            _viewModel.Update();
            if (CzgConfig.BlockList.DigitalProcessBlock == null || DigitalProcessParams == null) return;
            SetTabPageVisible();
            UpdateDigitalBlockParameters();
        }

        /// <summary>
        /// Configures the general-parameter controls from the limits list and the stored
        /// parameters, with change handlers kept off until the values are in place.
        /// </summary>
        public void LoadGeneralParameters()
        {
            var limL = CzgConfig.LZGConfig.LimitsList;

            nbCentralFreq.ValueChanged -= nbCentralFreq_ValueChanged;
            nbRecCentralFreq.ValueChanged -= nbRecCentralFreq_ValueChanged;
            nbTransfCentralFreq.ValueChanged -= nbTransfCentralFreq_ValueChanged;
            cbReceiverTelem.CheckedChanged -= cbReceiverTelem_CheckedChanged;
            cbTransfTelem.CheckedChanged -= cbTransfTelem_CheckedChanged;

            // SetVisibleByUpaskFunction and the update methods read DigitalProcessBlock, which is
            // taken from the configuration here.
            DigitalProcessBlock = CzgConfig.BlockList.DigitalProcessBlock;
            cbLineType.DisplayMember = "Value";
            cbLineType.ValueMember = "Key";
            // These three lists are bound to items exposing Name and Value, while the line-type
            // list uses Key and Value pairs.
            cbAutoPeriod.DisplayMember = cbTransferMethod.DisplayMember = cbAutoMode.DisplayMember = "Name";
            cbAutoPeriod.ValueMember = cbTransferMethod.ValueMember = cbAutoMode.ValueMember = "Value";

            cbTransferMethod.DataSource = limL.TransferMethods.Values;
            cbTransferMethod.SelectedIndex = DigitalProcessParams.TransferMethod;

            // Device numbers run 1 to 3 for a UHF line and 1 to 2 for any other line type.
            cbDeviceNum.DataSource = Enumerable.Range(1, DigitalProcessParams.LineType == DigitalProcessingData.LineType.UHF ? 3 : 2).ToList();
            cbDeviceNum.SelectedItem = DigitalProcessParams.DeviceNum;

            // The three frequency boxes share one range. Setting Minimum and Maximum before values
            // arrive matters, because NumericUpDown throws ArgumentOutOfRangeException for a Value
            // outside that range.
            nbRecCentralFreq.Minimum = nbTransfCentralFreq.Minimum = nbCentralFreq.Minimum = (decimal)limL.CentralFreq.Min;
            nbRecCentralFreq.Maximum = nbTransfCentralFreq.Maximum = nbCentralFreq.Maximum = (decimal)limL.CentralFreq.Max;

            cbReceiverTelem.Checked = DigitalProcessParams.ReceiverTelemechanic;
            cbTransfTelem.Checked = DigitalProcessParams.TransfTelemechanic;

            cbTransferMethod.SelectedIndexChanged += cbTransferMethod_SelectedIndexChanged;
            cbDeviceNum.SelectedIndexChanged += cbDeviceNum_SelectedIndexChanged;
            nbCentralFreq.ValueChanged += nbCentralFreq_ValueChanged;
            nbRecCentralFreq.ValueChanged += nbRecCentralFreq_ValueChanged;
            nbTransfCentralFreq.ValueChanged += nbTransfCentralFreq_ValueChanged;
            cbReceiverTelem.CheckedChanged += cbReceiverTelem_CheckedChanged;
            cbTransfTelem.CheckedChanged += cbTransfTelem_CheckedChanged;
        }

        /// <summary>
        /// Copies stored general parameters into the controls, writing only the fields that belong
        /// to the current function.
        /// </summary>
        private void UpdateGeneralParameters()
        {
            if (DigitalProcessParams == null) return;
            // Unlike SetVisibleByUpaskFunction, TT here is true only for the transceiver.
            var TT = DigitalProcessBlock.Function == UPASKFunction.Transceiver;
            // Both frequencies are written for every function, even when their panels are hidden.
            nbRecCentralFreq.Value = (decimal)Receiver.CentralFreq;
            nbTransfCentralFreq.Value = (decimal)Transmitter.CentralFreq;
            var PVZL = DigitalProcessBlock.Function.In(UPASKFunction.PVZL, UPASKFunction.PVZLK);
            // Central frequency, line type and device number apply only to the PVZL variants.
            // Every other function gets the transfer method instead.
            if (PVZL)
            {
                nbCentralFreq.Value = (decimal)DigitalProcessParams.CentralFreq;
                cbLineType.SelectedValue = DigitalProcessParams.LineType;
                cbDeviceNum.SelectedItem = DigitalProcessParams.DeviceNum;
            }
            else cbTransferMethod.SelectedIndex = DigitalProcessParams.TransferMethod;
            if (PVZL | TT)
            {
                cbAutoPeriod.SelectedIndex = DigitalProcessAutoParams.AutoPeriod;
                cbAutoMode.SelectedIndex = DigitalProcessAutoParams.AutoMode;
                // The threshold is written only for the transceiver, the one case in which
                // pnAutoThresHold is visible.
                if (TT) nbAutoThresHold.Value = (decimal)DigitalProcessAutoParams.AutoThresHold;
            }
            cbReceiverTelem.Checked = DigitalProcessParams.ReceiverTelemechanic;
            cbTransfTelem.Checked = DigitalProcessParams.TransfTelemechanic;
        }

        /// <summary>
        /// Binds the receiver signal grid columns and sets up the delay limits and the
        /// command-count list.
        /// </summary>
        public void LoadReceiverCommandSettings()
        {
            // Column bindings take their property names from member-access lambdas over
            // DigitalReceiverSignalItem rather than from string literals.
            clmnRCmdNo.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.Number);
            clmnRCmdName.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.CmdName);
            clmnRInOut.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.InOut);
            clmnRSrabDelay.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.ReactionDelay);
            clmnRDigitalTransmission.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.DigitalTransmission);
            clmnCommandsReassignment.DataPropertyName = StaticReflection.GetMemberName<DigitalReceiverSignalItem>(e => e.CommandNumForReassign);
            // Turned off so that the grid shows only its predefined columns and adds none for the
            // other public properties.
            dtGrdViewReciverSignals.AutoGenerateColumns = false;
            TabText = Text;

            clmnCommandsReassignment.DisplayMember = "Value";
            clmnCommandsReassignment.ValueMember = "Key";
            udRecDelayAllCommands.Minimum = (decimal)CzgConfig.LZGConfig.LimitsList.ReactionDelayLimit.Min;
            udRecDelayAllCommands.Maximum = (decimal)CzgConfig.LZGConfig.LimitsList.ReactionDelayLimit.Max;

            cbRecCommandCount.DisplayMember = "Value";
            cbRecCommandCount.ValueMember = "Key";
            // When the signal count equals the default, the default command-count list is offered.
            // Otherwise the general list is used. The stored CommandCount is treated as an index
            // into whichever list is chosen.
            cbRecCommandCount.DataSource = (DigitalProcessBlock.SignalsCount == DigitalProcessBlock.DefaultSugnalsCount ? DigitalProcessingData.DefaultCommandCount : DigitalProcessingData.CommandCount).ToList();
            cbRecCommandCount.SelectedIndex = Receiver.CommandCount;
            cbRecCommandCount.SelectedIndexChanged += cbRecCommandCount_SelectedIndexChanged;
        }

        /// <summary>
        /// Binds the transmitter signal grid columns, sets up the priority, command-count and
        /// command-mode lists, and sets the duration limits, bringing stored durations into range.
        /// </summary>
        public void LoadTransmCommandSettings()
        {
            var limL = CzgConfig.LZGConfig.LimitsList;
            clmnTCmdNo.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.Number);
            clmnTCmdName.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.CmdName);
            clmnTInputLink.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.BlockOrImosLink);
            clmnTBtnInputLink.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.BtnLinkText);
            clmnTInputName.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.InputName);
            clmnTInOut.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.InOut);
            clmnTGroup.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.Group);
            clmnTGroup.ValueMember = StaticReflection.GetMemberName((KeyValuePair<int, string> e) => e.Key);
            clmnTGroup.DisplayMember = StaticReflection.GetMemberName((KeyValuePair<int, string> e) => e.Value);
            // The group column gets its choices from UpaskStaticData.Groups, keyed by int with a
            // string shown.
            clmnTGroup.DataSource = UpaskStaticData.Groups;
            clmnTGroup.DisplayMember = "Value";
            clmnTGroup.ValueMember = "Key";
            clmnTDuration.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.TransferDuration);
            clmnTTrackingCmd.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.TrackingCommand);
            clmnTDigitalRecieve.DataPropertyName = StaticReflection.GetMemberName<DigitalTransmitterSignalItem>(e => e.DigitalReceive);
            dtGrdViewTransmSignals.AutoGenerateColumns = false;
            TabText = Text;

            udTransmDelayTrackingCommand.Minimum = (decimal)limL.TransferDurationWithTrackingCmdLimit.Min;
            udTransmDelayTrackingCommand.Maximum = (decimal)limL.TransferDurationWithTrackingCmdLimit.Max;
            udTransmDelayAllCommands.Minimum = (decimal)limL.TransferDurationLimit.Min;
            udTransmDelayAllCommands.Maximum = (decimal)limL.TransferDurationLimit.Max;
            // Brings the stored all-commands duration inside the transfer-duration limits. For
            // example, with limits of 10 to 100, a stored 5 becomes 10 and a stored 150 becomes
            // 100.
            Transmitter.TransferDurationAllCommand = Math.Min(Math.Max(Transmitter.TransferDurationAllCommand, (int)limL.TransferDurationLimit.Min), (int)limL.TransferDurationLimit.Max);
            cbTypePriority.DisplayMember = cbTransmCommandCount.DisplayMember = "Value";
            cbTypePriority.ValueMember = cbTransmCommandCount.ValueMember = "Key";
            cbTypePriority.DataSource = DigitalProcessingData.TypePriority ;
            cbTypePriority.SelectedIndex = Transmitter.TypePriority;
            cbTypePriority.SelectedIndexChanged += cbTypePriority_SelectedIndexChanged;
            cbTransmCommandCount.DataSource = (DigitalProcessBlock.SignalsCount == DigitalProcessBlock.DefaultSugnalsCount ? DigitalProcessingData.DefaultCommandCount : DigitalProcessingData.CommandCount).ToList();
            cbTransmCommandCount.SelectedIndex = Transmitter.CommandCount;
            cbTransmCommandCount.SelectedIndexChanged += cbTransmCommandCount_SelectedIndexChanged;
            cbTransmCommandMode.DisplayMember  = "Name";
            cbTransmCommandMode.ValueMember  = "Value";
            cbTransmCommandMode.DataSource = DigitalProcessingData.TransmitterCommandTransferMode.Values;
            cbTransmCommandMode.SelectedIndex = Transmitter.CommandMode;
            cbTransmCommandMode.SelectedIndexChanged += cbTransmCommandMode_SelectedIndexChanged;

            // The limits are set before Value, so the assignment below has to fall within them or
            // NumericUpDown throws.
            udTransmDurationCommand.Minimum = (decimal)limL.TransmDurationCommandLimit.Min;
            udTransmDurationCommand.Maximum = (decimal)limL.TransmDurationCommandLimit.Max;
            udTransmDurationCommand.Value = (decimal)Transmitter.DurationCommand;
            udTransmDurationCommand.ValueChanged += udTransmDurationCommand_ValueChanged;
            // The same clamp is applied to the tracking-command duration, using its own pair of
            // limits.
            Transmitter.TrackingCommandTransferDuration = Math.Min(Math.Max(Transmitter.TrackingCommandTransferDuration, (int)limL.TransferDurationWithTrackingCmdLimit.Min), (int)limL.TransferDurationWithTrackingCmdLimit.Max);
        }

        /// <summary>
        /// Refreshes the receiver tab: the reassignment choices, the grid source, the editable
        /// state of the digital transmission column and the header controls.
        /// </summary>
        private void UpdateReceiverCommandSettings()
        {
            if (Receiver == null) return;
            // Entry 0 with empty text comes first, followed by one entry per signal. For example,
            // three signals give keys 0, 1, 2 and 3, shown as blank, "1", "2" and "3".
            var limCData = new List<KeyValuePair<int, string>>() { new KeyValuePair<int, string>(0, String.Empty) };
            limCData.AddRange(Enumerable.Range(1, Receiver.Signals.Count).Select(x => new KeyValuePair<int, string>(x, x.ToString(CultureInfo.CurrentCulture))));
            clmnCommandsReassignment.DataSource = limCData;
            dtGrdViewReciverSignals.DataSource = _viewModel.ReceiverSignals;
            
            // The digital transmission column can be edited only while the receiver's DigitalTrans
            // is set, and its background colour follows the same flag.
            clmnRDigitalTransmission.ReadOnly = !Receiver.DigitalTrans;
            
            clmnRDigitalTransmission.DefaultCellStyle.BackColor = !Receiver.DigitalTrans? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
            DigitalTransmitter.Checked = Receiver.DigitalTrans;
            udRecDelayAllCommands.Value = (decimal)Receiver.ReactionDelayAllCommand;
            // Visibility here follows the function in CzgConfig.UpaskDigitalSettings, not
            // DigitalProcessBlock.Function. The checkbox is hidden for PVZLK.
            cbRecOn.Visible = CzgConfig.UpaskDigitalSettings.Function != UPASKFunction.PVZLK;
            cbRecOn.Checked = Receiver.IsOn;
            cbRecCommandCount.SelectedIndex = Receiver.CommandCount;
        }
    }
}
