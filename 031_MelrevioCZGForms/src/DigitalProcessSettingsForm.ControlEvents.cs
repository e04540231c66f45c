/*
 * Turns edits in the form's combo boxes, check boxes, numeric fields and two signal grids into
 * calls on _viewModel. Each call names the object being changed (Transmitter, Receiver, HfProtect,
 * Settings or Compatable) and the new value, and most calls also pass a label's text. The grids
 * reject or clamp typed numbers before they are committed, and their formatting handlers lock rows
 * at or beyond DigitalProcessParams.MaxEnabledSignalsCount. The signal attach button edits three
 * parallel parameter lists through a dialog, inside one ExecuteCommand action. Switching the
 * receiver or transmitter on or off, changing the remote device, and attaching a signal also
 * refresh dependent parts of the form.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using static Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.UPASK;

namespace Melrevio.CZGForms
{
    public partial class DigitalProcessSettingsForm : CzgDocumentViewBase
    {
        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing">истинно, если управляемый ресурс должен быть удален; иначе ложно.</param>
        protected override void Dispose(bool disposing)
        {
            // Designer components are released only on an explicit Dispose (disposing true), while
            // the base class is disposed on every path.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void cbTransmCommandMode_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is passed as is, so a cleared selection reaches the view model as -1.
            _viewModel.ChangeTransmitterCommandMode(Transmitter, cbTransmCommandMode.SelectedIndex, lbTransmCommandMode.Text);
        }

        private void cbTransmCommandCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterCommandCount(Transmitter, cbTransmCommandCount.SelectedIndex,
                lbTransmCommandCount.Text);
        }


        private void cbRecCommandCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverCommandCount(Receiver, cbRecCommandCount.SelectedIndex,
                                                          lbRecCommandCount.Text);
        }

        private void dtGrdViewTransmSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Only the duration column is checked; the other columns are left to the grid's own
            // conversion.
            if (e.ColumnIndex == clmnTDuration.Index)
            {
                int dur;
                // TryParse accepts a sign but no letters, so "-5" passes and "12a" does not. A
                // rejected edit is discarded with CancelEdit rather than by setting e.Cancel, so
                // the old value comes back and focus can still leave the cell.
                if (!int.TryParse((string) e.FormattedValue, out dur))
                {
                    dtGrdViewTransmSignals.CancelEdit();
                }
            }
        }

        private void dtGrdViewTransmSignals_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Runs after validation of any column; rows past the end of Transmitter.Signals, such
            // as the new-row line, are ignored.
            if (Transmitter != null && e.RowIndex >= 0 && e.RowIndex < Transmitter.Signals.Count)
            {
                var signal = Transmitter.Signals[e.RowIndex];
                if (signal != null)
                {
                    if (dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value != null)
                    {
                        // The priority is forwarded only when the cell holds a boxed int; any
                        // other value type, such as a string, is silently skipped.
                        if (dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value is int)
                            _viewModel.ChangeTransmitterSignalPriority(signal, (int) dtGrdViewTransmSignals[clmnTPriorityInGroup.Index, e.RowIndex].Value);
                    }
                    
                }
            }
        }

        private void dtGrdViewReciverSignals_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Same check as the transmitter grid, applied to the delay column: non-numeric text is
            // dropped and the previous value restored.
            if (e.ColumnIndex == clmnRSrabDelay.Index)
            {
                int res;
                if (!int.TryParse((string)e.FormattedValue, out res))
                {
                    dtGrdViewReciverSignals.CancelEdit();
                }
                
            }
        }

        private void dtGrdViewReciverSignals_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Converts the typed delay to an int and clamps it before the grid stores it, so the
            // bound value is always inside the allowed range.
            if ((e.ColumnIndex == clmnRSrabDelay.Index) && (e.RowIndex < dtGrdViewReciverSignals.Rows.Count))
            {
                if (e.RowIndex >= 0)
                {
                    int res;
                    if (!int.TryParse((string) e.Value, out res))
                    {
                        dtGrdViewReciverSignals.CancelEdit();
                        return;
                    }
                    // The lower bound comes from CzgConfig.LZGConfig.LimitsList and the upper
                    // bound from UpaskStaticData. With, say, Min 10 and Max 500, typing 900 stores
                    // 500, typing 3 stores 10 and typing 42 stores 42.
                    e.Value = Math.Max((int)CzgConfig.LZGConfig.LimitsList.ReactionDelayLimit.Min,
                        Math.Min((int)Melrevio.CZGLib.CZG2.UPASK.UpaskStaticData.ReactionDelayLimit.Max, res));
                    // Tells the grid to take e.Value as final and skip its own type conversion.
                    e.ParsingApplied = true;
                }
            }
        }

        /// <summary>
        /// With any handler attached, even an empty one, the grid does not show its default error
        /// dialog, so data errors are dropped without notice.
        /// </summary>
        private void dtGrdViewReciverSignals_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void udRecDelayAllCommands_ValueChanged(object sender, EventArgs e)
        {
            // The decimal from the up-down control is cast to int, which truncates any fractional
            // part toward zero.
            _viewModel.ChangeReceiverDelayAllCommand(Receiver, (int) udRecDelayAllCommands.Value,
                                               lbRecDelayAllCommand.Text);
        }

        private void udTransmDelayAllCommands_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterDelayAllCommand(Transmitter, (int) udTransmDelayAllCommands.Value,
                                                lbTransmDelayCommand.Text);
        }

        private void udReceiverSecureSignStockWarningLevel_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverSecureSignStockWarningLevel(Receiver, (int) udReceiverSecureSignStockWarningLevel.Value);
        }

        private void udReceiverWarningSignalNoiseLevel_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverWarningSignalNoiseLevel(Receiver, (int)udReceiverWarningSignalNoiseLevel.Value);
           
        }

        private void udReceiverBlockSignalNoiseLevel_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverBlockSignalNoiseLevel(Receiver, (int)udReceiverBlockSignalNoiseLevel.Value);
        }

        private void udSignalNoiseBlockingTime_ValueChanged(object sender, EventArgs e)
        {
            // The decimal-to-byte cast throws OverflowException for values outside 0–255, so the
            // control's range has to stay within a byte.
            _viewModel.ChangeSignalNoiseBlockingTime(Receiver, (byte)udSignalNoiseBlockingTime.Value);
        }

        private void cbReceiverBlocked_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverIsBlocked(Receiver, cbReceiverBlocked.Checked);
        }

        private void cbReceiverUnBlock_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeReceiverUnBlocked(Receiver, cbReceiverUnBlock.SelectedIndex);
        }

        private void udTransmAlarmSecureSignLevel_ValueChanged(object sender, EventArgs e)
        {
            // Passed as double, so fractional settings of the control are kept, unlike the int
            // casts used elsewhere.
            _viewModel.ChangeTransmitterAlarmSecureSignLevel(Transmitter, (double) udTransmAlarmSecureSignLevel.Value);
        }

        private void udFaultSecureSignalLevel_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterFaultSecureSignalLevel(Transmitter, (double)udTransmFaultSecureSignalLevel.Value);
        }

        private void udHfProtectSecureSignStockWarningLevel_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeProtectSecureSignStockWarning(HfProtect, (int) udHfProtectSecureSignStockWarningLevel.Value,
                                                     lbHfProtectSecureSignStockWarningLevel.Text);
        }

        private void ubHfProtectTimeManipulation_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeProtectTimeManipulation(HfProtect, (int)ubHfProtectTimeManipulation.Value,
                                                     lbHfProtectTimeManipulation.Text);
        }

        private void cbHfProtectSignalWarning_CheckedChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeProtectSignalWarning(HfProtect, cbHfProtectSignalWarning.Checked, lbHfProtectSignalWarning.Text);
            
        }

        private void cbStepRough_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeStepRough(Settings, cbStepRough.SelectedIndex, lbStepRough.Text);
        }

        private void udSmoothRough_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeSmoothRough(Settings, (int)udSmoothRough.Value, lbSmoothRough.Text);
        }

        private void udFirstAdditionalRough_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeFirstAdditionalRough(Settings, (int)udFirstAdditionalRough.Value, lbFirstAdditionalRough.Text);
        }

        private void udTwoSmoothRough_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTwoSmoothRough(Settings, (int)udTwoSmoothRough.Value, lbTwoSmoothRough.Text);
        }

        private void udTwoAdditionalRough_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTwoAdditionalRough(Settings, (int)udTwoAdditionalRough.Value, lbTwoAdditionalRough.Text);
        }

        private void cbPowerOutputBuild_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue must be a boxed double; null or any other boxed type throws on this
            // cast.
            _viewModel.ChangePowerOutputBuild(Settings, (double)cbPowerOutputBuild.SelectedValue, lbPowerOutputBuild.Text);
        }

        private void btnStartSignalAttach_Click(object sender, EventArgs e)
        {
            int ind;
            // The button's Tag holds the signal index as text. If the Tag is missing or not a
            // number, the method returns at once without refreshing the form.
            if (!int.TryParse((sender as Button)?.Tag?.ToString(), System.Globalization.NumberStyles.Number, System.Globalization.CultureInfo.CurrentCulture, out ind)) return;
            // The same index selects the name and the matching entry in each of the three parallel
            // parameter lists, so all of them must be at least ind + 1 long.
            string signalName = SignalNames[ind];
            using (BlockInputLinkDialog bilDialog = new BlockInputLinkDialog(CzgConfig))
            {
                // The dialog opens on the current link. A linked block that is not a
                // CzgDigitalBlock is shown as no selection, because the as-cast yields null.
                bilDialog.SelectedBlock = Settings.LinkedBlocks_Param[ind].Value as CzgDigitalBlock;
                bilDialog.SelectedBit = Settings.BlockBitIndex_Param[ind].Value;
                bilDialog.SelectedImos = Settings.SignalImoses_Param[ind].Value;
                if (bilDialog.ShowDialog() == DialogResult.OK)
                {
                    // All three parameter writes and the registration update run as one command,
                    // described by the formatted signal name.
                    ExecuteCommand(string.Format(Properties.Resources.ChangeSignal, signalName)).Action(() =>
                    {
                        Settings.SetCzgParameterValue(Settings.SignalImoses_Param[ind], bilDialog.SelectedImos);
                        Settings.SetCzgParameterValue<CzgBlock2>(Settings.LinkedBlocks_Param[ind], bilDialog.SelectedBlock);
                        Settings.SetCzgParameterValue(Settings.BlockBitIndex_Param[ind],
                            (bilDialog.SelectedBlock != null) ? bilDialog.SelectedBit : 0);
                        // Called after the three parameters are written, so it works on the new
                        // link.
                        Settings.SetRegistrationLinkSignal();
                    });
                }
            }
            // Refreshes the controls whether the dialog was confirmed or cancelled.
            UpdateSettings();
        }

        private void cbRemoteDevice_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is unboxed to the RemoteDevice enum.
            _viewModel.ChangeRemoteDevice(Compatable, (DigitalProcessingData.RemoteDevice) cbRemoteDevice.SelectedValue, label21.Text);
            // Runs after the change, so the parameters shown match the newly selected device.
            SetCompatableParametersVisible();
        }

        private void cbLineAc_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The combo's items must be boxed ints for this unboxing to succeed.
            _viewModel.ChangeLineAc(Compatable, (int)cbLineAc.SelectedItem, label20.Text);
        }

        private void cbExchangeProtocol_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeExchangeProtocol(Compatable, cbExchangeProtocol.SelectedIndex, label18.Text);
        }

        private void cbTypeAc_SelectedIndexChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeTypeAc(Compatable, cbTypeAc.SelectedIndex, label17.Text);
        }

        private void nbStartDuration_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangeStartDuration(Compatable, (int) nbStartDuration.Value, label16.Text);
        }

        private void nbPulseAttenuator_ValueChanged(object sender, EventArgs e)
        {
            _viewModel.ChangePulseAttenuator(Compatable, (int) nbPulseAttenuator.Value, label15.Text);
        }

        private void cbRecOn_CheckedChanged(object sender, EventArgs e)
        {
            // Acts only when the box differs from the model, so setting the check box to a value
            // it already holds in the model sends no change.
            if (Receiver.IsOn != cbRecOn.Checked)
            {
                _viewModel.ChangeReceiverIsOn(Receiver, cbRecOn.Checked);
                // Refreshed after the change so that the command controls reflect the new on/off
                // state.
                UpdateReceiverCommandSettings();
            }
        }

        private void cbTransmOn_CheckedChanged(object sender, EventArgs e)
        {
            // Same guard as the receiver: a change is sent only when the box disagrees with
            // Transmitter.IsOn.
            if (Transmitter.IsOn != cbTransmOn.Checked)
            {
                _viewModel.ChangeTransmitterIsOn(Transmitter, cbTransmOn.Checked);
                UpdateTransmitterCommandSettings();
            }
        }

        private void dtGrdViewReciverSignals_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && e.RowIndex < _viewModel.ReceiverSignals.Count)
            {
                // Rows from MaxEnabledSignalsCount onward are locked. With a limit of 8, rows 0–7
                // stay editable and row 8 onward is read-only. Because formatting runs each time a
                // cell is painted, the lock and colour follow the current row count.
                var isReadOnly = e.RowIndex >= DigitalProcessParams.MaxEnabledSignalsCount;
                dtGrdViewReciverSignals[e.ColumnIndex, e.RowIndex].ReadOnly = isReadOnly;
                e.CellStyle.BackColor = isReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
            }
            
        }

        private void dtGrdViewTransmSignals_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex >= 0 && e.RowIndex >= 0 && e.RowIndex < _viewModel.TransmitterSignals.Count)
            {
                // Same row lock and colour rule as the receiver grid, bounded by the transmitter
                // signal count.
                var isReadOnly = e.RowIndex >= DigitalProcessParams.MaxEnabledSignalsCount;
                dtGrdViewTransmSignals[e.ColumnIndex, e.RowIndex].ReadOnly = isReadOnly;
                e.CellStyle.BackColor = isReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
            }
        }
        private void udTransmDurationCommand_ValueChanged(object sender, EventArgs e)
        {
            // The model value is compared with the control's decimal, so only a real difference
            // issues a change.
            if (Transmitter.DurationCommand != udTransmDurationCommand.Value)
            {
                _viewModel.ChangeTransmitterDurationCommand(Transmitter, (int)udTransmDurationCommand.Value,
                    lbTransmDurationCommand.Text);
            }
        }
    }
}
