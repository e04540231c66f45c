/*
 * Handles user edits in the communication and synchronisation parts of the wave fault location
 * view: serial port, additional Ethernet and GSM grids, control line add/remove buttons, time sync
 * controls and the programmable value list. Each grid has a CellValidating handler that rejects
 * bad input with CancelEdit plus a message, and a CellEndEdit handler that passes the accepted
 * text or number to a _viewModel change method together with a resource text. Most handlers return
 * early while IsUpdating is set or when no config is loaded. After an edit, the matching Update
 * method refreshes the dependent view.
 */
namespace Melrevio.CZGForms
{
	using System;
	using System.Collections.Generic;
	using System.Linq;
	using System.Windows.Forms;
	using Syrotec.AltFXtension;
	using Melrevio.Common;
	using Melrevio.Common.Dialogs;
	using Melrevio.CZGForms.Properties;
	using Melrevio.CZGLib.CZG2;
	using Melrevio.CZGLib.CZG2.VerificationRules;
	using Melrevio.CZGLib.Helpers;

	public partial class WaveFaultLocation : CzgDocumentViewBase
	{
        /// <summary>
        /// Maps the edited column to a serial port setting. Columns 1, 2 and 4 are parsed as
        /// integers, and text that does not parse becomes 0 (for example, "abc" in column 1 sends
        /// speed 0). Column 3 is passed on as text.
        /// </summary>
        private void dataGridSerialPorts_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating)
                return;
            var cell = dataGridSerialPorts[e.ColumnIndex, e.RowIndex];
            string value = cell.Value.ToString();
            if (e.ColumnIndex == 1)
            {
                int speed;
                int.TryParse(value, out speed);
                _viewModel.ChangeSpeedSerialPort((Resources.WaveFaultLocation_ChangeSpeedPort), e.RowIndex, speed);
            }
            else if (e.ColumnIndex == 2)
            {
                int bits;
                int.TryParse(value, out bits);
                _viewModel.ChangeDataBitsSerialPort((Resources.WaveFaultLocation_ChangeDataBytes), e.RowIndex, bits);
            }
            else if (e.ColumnIndex == 3)
            {
                _viewModel.ChangeParitySerialPort((Resources.WaveFaultLocation_ChangeParity), e.RowIndex, value);
            }
            else if (e.ColumnIndex == 4)
            {
                int bits;
                int.TryParse(value, out bits);
                _viewModel.ChangeStopBitsSerialPort((Resources.WaveFaultLocation_ChangeParity), e.RowIndex, bits);
            }
            // Runs after every edited column, including ones not handled above, so the terminal's
            // serial settings stay in step with the grid.
            this.UpdateTerminalSerialPortsSettings();
        }

        /// <summary>
        /// The range check happens here, before CellEndEdit stores anything. The row index must lie
        /// inside Serials so that the row's limits can be read.
        /// </summary>
        private void dataGridSerialPorts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= _viewModel.CzgConfig.WaveFaultLocationParameters.Serials.Count || IsUpdating)
                return;
            if (CZGConfig == null)
            {
                dataGridSerialPorts.CancelEdit();
                return;
            }
            var port = _viewModel.CzgConfig.WaveFaultLocationParameters.Serials[e.RowIndex];
            string errorText = string.Empty;
            if (e.ColumnIndex == 2)
            {
                int value;
                // Accepts only integers inside the port's own DataBytesLimit. For limits 5..8, "9"
                // and "x" are both rejected, while "8" is accepted.
                if (!int.TryParse(e.FormattedValue.ToString(), out value) || value < port.DataBytesLimit.Min || value > port.DataBytesLimit.Max)
                {
                    errorText = string.Format(Resources.EnteredWrongDataBits_Range, port.DataBytesLimit.Min, port.DataBytesLimit.Max);
                }
            }
            else if (e.ColumnIndex == 4)
            {
                int value;
                if (!int.TryParse(e.FormattedValue.ToString(), out value) || value < port.StopBitsLimit.Min || value > port.StopBitsLimit.Max)
                {
                    errorText = string.Format(Resources.EnteredWrongStopBits_Range, port.StopBitsLimit.Min, port.StopBitsLimit.Max);
                }
            }
            // Cancelling the edit puts the previous cell value back before the warning appears, so
            // the bad value never reaches CellEndEdit's view model call.
            if (!string.IsNullOrEmpty(errorText))
            {
                dataGridSerialPorts.CancelEdit();
                ArmMessageBox.Show(errorText, Resources.ErrorEditing, MessageBoxButtons.OK, MessageBoxIcon.Warning);
            }
        }

        private void dataGridViewAdditionalEthernetPorts_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating)
                return;
            // A null or empty cell value becomes an empty string, so the change methods below
            // always receive a non-null string.
            string value = !string.IsNullOrEmpty(this.dataGridViewAdditionalEthernetPorts[e.ColumnIndex, e.RowIndex].Value?.ToString())
                ? (string)this.dataGridViewAdditionalEthernetPorts[e.ColumnIndex, e.RowIndex].Value?.ToString()
                : string.Empty;

            // Only the IP address and gateway columns need a parseable address here; edits to
            // other columns always pass. The value is passed through
            // RemoveLeadingZerosFromIpAddress before parsing, but the raw text is what gets
            // stored.
            if (!e.ColumnIndex.In(this.columnIpAddress.Index, this.clmnGateway.Index) || System.Net.IPAddress.TryParse(LzgLimitsExtensions.RemoveLeadingZerosFromIpAddress(value), out _))
            {
                if (e.ColumnIndex == this.columnIpAddress.Index)
                    _viewModel.ChangeIpAddressEthernetInterface((Resources.WaveFaultLocation_ChangeIpAddressEthernetInterface), e.RowIndex, value);
                else if (e.ColumnIndex == this.clmnMask.Index)
                    _viewModel.ChangeMaskEthernetInterface((Resources.WaveFaultLocation_ChangeMaskEthernetInterface), e.RowIndex, value);
                else if (e.ColumnIndex == this.clmnGateway.Index)
                    _viewModel.ChangeGateWayEthernetInterface((Resources.WaveFaultLocation_ChangeGatewayEthernetInterface), e.RowIndex, value);
                else if (e.ColumnIndex == this.clmnNetWorkPort.Index)
                    _viewModel.ChangePortEthernetInterface((Resources.WaveFaultLocation_ChangePortEthernetInterface), e.RowIndex, value);
                this.UpdateNetWorkInterfaces();
            }
        }

        private void dataGridViewAdditionalEthernetPorts_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            // Column 0, read-only cells and updates done by code are not validated.
            if (e.RowIndex < 0 || e.ColumnIndex < 1 || this.dataGridViewAdditionalEthernetPorts[e.ColumnIndex, e.RowIndex].ReadOnly || IsUpdating)
                return;
            // With no network interfaces in the config there is nothing to check against, so the
            // edit is dropped.
            if (this._viewModel.CzgConfig.WaveFaultLocationParameters.NetWorkInterfaces.Count < 1)
            {
                this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                return;
            }

            var cfg = _viewModel.CzgConfig;
            if ((e.ColumnIndex == this.clmnGateway.Index || e.ColumnIndex == this.columnIpAddress.Index) 
                || e.ColumnIndex == this.clmnMask.Index)
            {
                // The gateway, IP and mask columns must hold a parseable address. The parsed value
                // is then reused for the duplicate check and the mask check.
                if (!System.Net.IPAddress.TryParse(e.FormattedValue.ToString(), out var banSockAddressIn))
                {
                    this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                    if (e.ColumnIndex == this.clmnMask.Index)
                        Common.ShowError(Resources.NetMaskFormatError);
                    else
                        Common.ShowError(Resources.IPAddressFormatError);
                }
                else if (e.ColumnIndex == this.clmnIpAddress.Index)
                {
                    var networkInterfaces = cfg.WaveFaultLocationParameters.NetWorkInterfaces.ToList();
                    // Compares against every other interface's trimmed address. The edited row
                    // itself is skipped, so entering a row's own address again is not treated as a
                    // duplicate.
                    for (int index1 = 0; index1 < networkInterfaces.Count; ++index1)
                    {
                        if (index1 != e.RowIndex && networkInterfaces[index1].Address.Trim().Equals(banSockAddressIn.ToString()))
                        {
                            this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                            Common.ShowError(string.Format(Resources.TerminalSettingsView2_The_IP_address_is_the_same_as_0_, networkInterfaces[index1].Name));
                            return;
                        }
                    }
                }
                else if (e.ColumnIndex == this.clmnMask.Index && !CzgConfigEthernetPortsVerificationRule.IsMaskValid(banSockAddressIn))
                {
                    this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                    Common.ShowError(Resources.NetMaskValueError);
                }     
            }
            else if (e.ColumnIndex == this.clmnArn.Index && string.IsNullOrEmpty(e.FormattedValue.ToString()))
            {
                this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                Common.ShowError(Resources.PresetDIForm_Value_cannot_be_empty);
            }
            else if (e.ColumnIndex == this.clmnNetWorkPort.Index && (!(ushort.TryParse(e.FormattedValue.ToString(), out var result) && (int)result > 0)))
            {
                this.dataGridViewAdditionalEthernetPorts.CancelEdit();
                Common.ShowError(string.Format(Resources.TruncValueMustBeInRange, 1, ushort.MaxValue));
            }
        }

        private void dataGridViewGSM_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex != this.clmnPortGsm.Index)
                return;
            // Uses the same port rule as the Ethernet grid: "0" fails the greater-than-zero test
            // and "70000" fails ushort parsing.
            if (!(ushort.TryParse(e.FormattedValue.ToString(), out var portValue)) || !(portValue > 0))
            {
                this.dataGridViewGSM.CancelEdit();
                Common.ShowError(string.Format(Resources.TruncValueMustBeInRange, 1, ushort.MaxValue));
            }
        }

        #region ControlLine

        private void stripBtnAdd_Click(object sender, EventArgs e)
        {
            // Commits any pending cell edit in the input function grid, then deselects its first
            // selected cell, before the line list changes.
            this.InputFuncdataGridView.EndEdit();
            if (this.InputFuncdataGridView.SelectedCells.Count > 0 && this.InputFuncdataGridView.SelectedCells[0] != null)
                this.InputFuncdataGridView.SelectedCells[0].Selected = false;
            _viewModel.AddControlLineCommand.Execute();
            // The recept circuits are refreshed only while there are at most four lines after the
            // add. The refresh is a non-clearing update.
            if (Config2.WaveFaultLocationParameters.ParametersLines.Count <= 4)
                Config2.BlockList.WaveFaultBlock?.UpdateReceptCircuits(isClearCircuitsCommand: false);
            // After an add, the first line is selected, not the new one.
            _viewModel.CurrentLine = Config2.WaveFaultLocationParameters.ParametersLines.FirstOrDefault();
            UpdateParametersLine(_viewModel.CurrentLine);
         }

        private void stripBtnRemove_Click(object sender, EventArgs e)
        {
            _viewModel.RemoveControlLineCommand.Execute();
            // A count below four after removal triggers a clearing refresh of the recept circuits.
            if (Config2.WaveFaultLocationParameters.ParametersLines.Count < 4)
                Config2.BlockList.WaveFaultBlock?.UpdateReceptCircuits(isClearCircuitsCommand: true);
            var line = Config2.WaveFaultLocationParameters.ParametersLines;
            if (line.Any())
            {
                // Selects the line before LineIndex, clamped at zero. A LineIndex of 3 picks index
                // 2, and a LineIndex of 0 picks index 0. If no lines remain, CurrentLine keeps its
                // old value.
                var prevChild = Config2.WaveFaultLocationParameters.ParametersLines[Math.Max(0, _viewModel.LineIndex - 1)];
                _viewModel.CurrentLine = prevChild;
            }
            UpdateParametersLine(_viewModel.CurrentLine);
        }
        #endregion
        private void dataGridViewGSM_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating)
                return;
            // Same null-to-empty normalisation as the Ethernet grid. The port text is stored as it
            // is, because its range was already enforced in dataGridViewGSM_CellValidating.
            string value = !string.IsNullOrEmpty(this.dataGridViewGSM[e.ColumnIndex, e.RowIndex].Value?.ToString())
                ? (string)this.dataGridViewGSM[e.ColumnIndex, e.RowIndex].Value?.ToString()
                : string.Empty;
            if (e.ColumnIndex == clmnArn.Index)
                _viewModel.ChangeArnGSMInterface((Resources.WaveFaultLocation_ChangeARN), e.RowIndex, value);
            else if (e.ColumnIndex == clmnUserName.Index)
                _viewModel.ChangeUserNameGSMInterface((Resources.WaveFaultLocation_ChangeUserName), e.RowIndex, value);
            else if (e.ColumnIndex == clmnPassword.Index)
                _viewModel.ChangePasswordGSMInterface((Resources.WaveFaultLocation_ChangePassword), e.RowIndex, value);
            else if (e.ColumnIndex == clmnPortGsm.Index)
                _viewModel.ChangePortGSMInterface((Resources.WaveFaultLocation_ChangePortGSMInterface), e.RowIndex, value);
        }

        private void dtGrdVwInterfaceSetting_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {

        }

 
        private void comboBoxHardwareSyncSource_SelectionChangeCommitted(object sender, EventArgs e)
        {
            // Passes the combo box's SelectedIndex, which can be -1 when nothing is selected. If
            // the sender is not a ComboBox, 0 is passed instead.
            var value= (sender as ComboBox)?.SelectedIndex ?? 0;
            _viewModel.ChangePpsSource(value);
        }

        private void cbAutomaticSeasonTime_CheckedChanged(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            _viewModel.ChangeSoftwareSyncAutomayicSeasonTime(cbAutomaticSeasonTime.Checked);
        }

        private void numUpDnSoftwareSyncCorrection_ValueChanged(object sender, EventArgs e)
        {
            if (CZGConfig == null)
                return;
            // The numeric control's value is read as hours, so 2.5 becomes a correction of 2 h 30
            // min.
            _viewModel.ChangeSoftwareSyncTimeCorrection(TimeSpan.FromHours((double) ((NumericUpDown) sender).Value));
        }

        /// <summary>
        /// Builds the binding list for a settings template selector. The first entry is the "not
        /// assigned" text mapped to null, followed by each programmable value keyed by its Name.
        /// Choosing the first entry therefore selects no programmable value.
        /// </summary>
        private object GetSettingsTemplateDataSource()
        {
            var dataSource = new List<KeyValuePair<string, CzgProgrammableValue>>
            {
                new KeyValuePair<string, CzgProgrammableValue>(Resources.TerminalSettingsView2_Not_assigned, null)
            };
            dataSource.AddRange(_viewModel.CzgConfig.ProgrammableValues.Select(a => new KeyValuePair<string, CzgProgrammableValue>(a.Name, a)));
            return dataSource;
        }

        protected override void Dispose(bool disposing)
        {
            // The components container is released only on explicit disposal, not when the call
            // comes from a finalizer. Base disposal runs either way.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
    }
}
