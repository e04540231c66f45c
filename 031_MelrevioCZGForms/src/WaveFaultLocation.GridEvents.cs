/*
 * Moves the wave fault location settings between the configuration held by _viewModel and the
 * grids, list box and combo boxes of this view. The Update* methods copy values from the
 * configuration and from _viewModel.CurrentLine into the controls; some of them also correct the
 * model's values while doing so. The grid event handlers work as a chain: CellParsing turns typed
 * text into double or int values, CellValidating rejects bad input, and CellEndEdit passes the
 * value to a matching _viewModel.Change* method and then refreshes the view. The combo-box
 * handlers turn a selected index into an item or null and skip the view model when nothing has
 * changed. Every handler that works on a line reads _viewModel.CurrentLine, so the current line
 * must be set before any of them runs.
 */
using Melrevio.Common;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using System.ComponentModel;
using System.Diagnostics;

using CZGConfig = Melrevio.CZGLib.CZG2.CzgConfig2;
using System.IO;
using Melrevio.CZGLib.CZG2.Chains;

namespace Melrevio.CZGForms
{
    public partial class WaveFaultLocation : CzgDocumentViewBase
    {
        /// <summary>
        /// Fills one grid row per configured serial port, using columns 0 to 4 for name, speed,
        /// data bytes, parity and stop bits. Values that fall outside their limits are replaced by
        /// the limit's default, and that default is written back into the port object, so calling
        /// this method changes the configuration.
        /// </summary>
        private void UpdateTerminalSerialPortsSettings()
        {
            CzgConfig2 config = _viewModel.CzgConfig;
            var serialPorts = config.WaveFaultLocationParameters.Serials;
            for (int count = 0; count < serialPorts.Count; count++)
            {
                var serialPort = serialPorts[count];
                columnPortSpeed.ValueType = typeof(string);
                // The cell is cast before the null check, so the grid needs a row for every entry
                // in Serials, null entries included.
                var cmbBxCellSpeed = (DataGridViewComboBoxCell)dataGridSerialPorts[1, count];
                if (serialPort == null) continue;

                dataGridSerialPorts[0, count].Value = serialPort.Name;
                // The speed list is only filled while the cell has no items, so calling this again
                // does not add the speeds a second time.
                if (cmbBxCellSpeed.Items.Count == 0 && serialPort.SpeedLimit != null)
                {
                    serialPort.SpeedLimit.Values.Each(x => cmbBxCellSpeed.Items.Add(x));
                }
                // Speeds are compared as text against the allowed list. For example, if the
                // allowed values are "9600" and "19200" and PortSpeed is 4800, PortSpeed becomes
                // int.Parse of DefaultValue.
                if (serialPort.SpeedLimit != null && !serialPort.SpeedLimit.Values.Contains(serialPort.PortSpeed.ToString()))
                {
                    serialPort.PortSpeed = int.Parse(serialPort.SpeedLimit.DefaultValue);
                }
                cmbBxCellSpeed.Value = serialPort.PortSpeed.ToString();

                columnDataBytes.ValueType = typeof(int);
                if (serialPort.DataBytes.NotInRange((int)serialPort.DataBytesLimit.Min, (int)serialPort.DataBytesLimit.Max))
                {
                    serialPort.DataBytes = int.Parse(serialPort.DataBytesLimit.DefaultValue);
                }
                dataGridSerialPorts[2, count].Value = serialPort.DataBytes;

                // The column's parity DataSource is rebuilt for each port, so after the loop it
                // holds the Title/Value list of the last non-null port.
                columnParity.ValueMember = "Value";
                columnParity.DisplayMember = "Title";
                var parityValues = serialPort.ParityLimit.Values.Select(x => new { Title = x.Name, Value = x.Value }).ToList();
                columnParity.DataSource = parityValues;
                // Parity is checked against the Value fields of the allowed entries, not their
                // names, and falls back to DefaultValue when it is not found.
                if (serialPort.Parity.NotIn(serialPort.ParityLimit.Values.Select(x => x.Value)))
                {
                    serialPort.Parity = serialPort.ParityLimit.DefaultValue;
                }
                dataGridSerialPorts[3, count].Value = serialPort.Parity;

                columnStopBits.ValueType = typeof(int);
                if (serialPort.StopBits.NotInRange((int)serialPort.StopBitsLimit.Min, (int)serialPort.StopBitsLimit.Max))
                {
                    serialPort.StopBits = int.Parse(serialPort.StopBitsLimit.DefaultValue);
                }
                dataGridSerialPorts[4, count].Value = serialPort.StopBits;
            }

        }

        /// <summary>
        /// Rebuilds the line list with 1-based "Line N" captions and renumbers LineIndex on every
        /// line from 0 upward. It then selects the given line and fills its name and the captions
        /// that depend on it. The argument is used without a null check.
        /// </summary>
        private void UpdateLineListBox(CZGLib.CZG2.TWFL.ParametersLinesModel line)
        {
            var lines = _viewModel.CzgConfig.WaveFaultLocationParameters.ParametersLines.ToList();
            // When there are no lines, the panel is hidden and the method returns once the list is
            // empty; the Add and Remove buttons are then left as they were.
            panelLineInformation.Visible = lines.Any();

            LinesListBox.Items.Clear();
            if (!lines.Any()) return;

            int index = 0;
            foreach (var currentLine in lines)
            {
                LinesListBox.Items.Add(string.Format(
                    CultureInfo.CurrentCulture, "{0} {1}",
                    Melrevio.Common.Properties.Resources.Line, index + 1));
                // LineIndex is rewritten here, so line.LineIndex is up to date below when the line
                // is in the list.
                currentLine.LineIndex = index++;
            }

            _viewModel.LineIndex = line.LineIndex;

            // Clamps an index that is past the end, for example 5 when there are 3 lines, to the
            // last line (2).
            if (_viewModel.LineIndex >= lines.Count)
                _viewModel.LineIndex = lines.Count - 1;

            // Setting SelectedIndex raises LinesListBox_SelectedIndexChanged. That handler returns
            // at once because _viewModel.LineIndex already matches.
            LinesListBox.SelectedIndex = _viewModel.LineIndex;
            LineName.Text = line.LineName;


            lblstartVFLcmbx.Text = String.Format(
                   CultureInfo.CurrentCulture, CZGLib.Properties.Resources.WaveFaultLocation_StartOMPLine, line.LineIndex + 1);

            lblsignalRPVcmbx.Text = String.Format(
                CultureInfo.CurrentCulture, CZGLib.Properties.Resources.WaveFaultLocation_SignalRPV, line.LineIndex + 1);

            // Add is enabled only while fewer than MaxParamLineCount lines exist.
            tsbAdd.Enabled = LinesListBox.Items.Count < MaxParamLineCount;
            tsbRemove.Enabled = LinesListBox.Items.Count > 0;
        }

        /// <summary>
        /// Shows rows 1 to 3 only when Client.IsWaveFault is set, and loads the checkbox values of
        /// the visible rows: 4 rows in that case, otherwise just row 0. InputFunction must have at
        /// least that many entries.
        /// </summary>
        private void UpdateInputFunction()
        {

            var rowNotwfl = InputFuncdataGridView.Rows[1];
            InputFuncdataGridView.Rows[2].Visible = InputFuncdataGridView.Rows[3].Visible = rowNotwfl.Visible = Config2.Client.IsWaveFault;

            var rowsCount = Config2.Client.IsWaveFault ? 4 : 1;
            for (int i = 0; i < rowsCount; i++)
            {
                InputFuncdataGridView[clmnSetterCheckbox.Index, i].Value = _viewModel.CurrentLine.InputFunction[i].SetPoint;
                InputFuncdataGridView[clmnOnEditFromARMAndMenuTerm.Index, i].Value = _viewModel.CurrentLine.InputFunction[i].EditFromARMAndTerm;
                // The tooltip depends on the bool just written to the cell, so SetPoint must be a
                // bool or the cast fails.
                InputFuncdataGridView[clmnSetterCheckbox.Index, i].ToolTipText = (bool)InputFuncdataGridView[clmnSetterCheckbox.Index, i].Value ? CZGForms.Properties.Resources.FlagSet_InputFunction_WFL_ToolTip : CZGForms.Properties.Resources.FlagNotSet_InputFunction_WFL_ToolTip;
            }
            // Refresh repaints the grid, so InputFuncdataGridView_CellPainting updates the
            // highlighting of changed cells.
            InputFuncdataGridView.Refresh();
        }

        /// <summary>
        /// Rebuilds one row per settings suite, showing the suite name (with a marker on the active
        /// one), the bound file name and Add/Open/Remove actions.
        /// </summary>
        private void UpdateFileConfig()
        {
            dtGrdVwFileConfigLine.Rows.Clear();
            // This is the line's own list, so the trimming and padding below change the model. For
            // example, 3 suites with 1 stored path leave the list as that path plus two empty
            // strings.
            CzgList<string> tempListConfigs = _viewModel.CurrentLine.FileNameConfigFlc;

            while (tempListConfigs.Count > Config2.SettingSuiteList.Count) tempListConfigs.Remove(tempListConfigs.Last());
            while (tempListConfigs.Count < Config2.SettingSuiteList.Count) tempListConfigs.Add(string.Empty);
            for (int index = 0; index < Config2.SettingSuiteList.Count; index++)
            {
                dtGrdVwFileConfigLine.Rows.Add();
                dtGrdVwFileConfigLine[clmnNameGroupSettings.Index, index].Value = Config2.SettingSuiteList[index].Name + (index == Config2.SettingSuiteList.ActiveSettingsIndex ? CZGForms.Properties.Resources.ActiveSettingTitle : string.Empty);
                // An empty path means no file is bound: the row offers Add and the second button
                // column stays blank.
                if (string.IsNullOrEmpty(tempListConfigs[index]))
                {
                    dtGrdVwFileConfigLine[clmnBinding.Index, index].Value = CZGForms.Properties.Resources.FileNotAdded;
                    dtGrdVwFileConfigLine[clmnFileConfig_1.Index, index].Value = CZGForms.Properties.Resources.Add_String;
                    dtGrdVwFileConfigLine[clmnFileConfig_2.Index, index].Value = string.Empty;
                }
                else
                {
                    dtGrdVwFileConfigLine[clmnBinding.Index, index].Value = Path.GetFileName(tempListConfigs[index]);
                    dtGrdVwFileConfigLine[clmnFileConfig_1.Index, index].Value = Melrevio.CZGForms.Properties.Resources.Open;
                    dtGrdVwFileConfigLine[clmnFileConfig_2.Index, index].Value = CZGForms.Properties.Resources.Remove;
                }
            }
            // The Remove column is shown only when at least one suite has a file bound.
            dtGrdVwFileConfigLine.Columns[clmnFileConfig_2.Index].Visible = tempListConfigs.Any(x => !string.IsNullOrEmpty(x));
        }

        /// <summary>
        /// Loads the single interface row. The address and port cells switch between editable and
        /// read-only depending on the selected CommunicationInterface.
        /// </summary>
        private void UpdateEthernetInterface()
        {
            DataGridViewCell cellIpAddress = dtGrdVwInterfaceSetting[clmnIpAddress.Index, 0];
            DataGridViewCell cellPort = dtGrdVwInterfaceSetting[clmnPort.Index, 0];
            // readonlyParam holds the NotIn result for TCP and UDP. When it is true, address and
            // port are writable, use the read-write color and show the stored values; when it is
            // false, they are read-only, use the read-only color and are left blank.
            bool readonlyParam = _viewModel.CurrentLine.EthernetInterface.CommunicationInterface.NotIn(CommunicationInterface.TCP, CommunicationInterface.UDP);

            cellIpAddress.ReadOnly = cellPort.ReadOnly = !readonlyParam;
            cellIpAddress.Style.BackColor = cellPort.Style.BackColor = readonlyParam ? Features.ReadWriteCellBackColor : Features.ReadOnlyCellBackColor;

            dtGrdVwInterfaceSetting[ColumnInterface.Index, 0].Value = _viewModel.CurrentLine.EthernetInterface.CommunicationInterface;
            cellIpAddress.Value = readonlyParam ? _viewModel.CurrentLine.EthernetInterface.Address : string.Empty;
            // The cast to object gives both branches of the conditional one type, since Port and
            // string.Empty differ.
            cellPort.Value = readonlyParam ? (object)_viewModel.CurrentLine.EthernetInterface.Port : string.Empty;

            // Timeout and attempt count are filled whatever the interface type.
            dtGrdVwInterfaceSetting[clmnTimeOut.Index, 0].Value = _viewModel.CurrentLine.EthernetInterface.Timeout;
            dtGrdVwInterfaceSetting[clmnAttemptCount.Index, 0].Value = _viewModel.CurrentLine.EthernetInterface.Attempts;
        }

        /// <summary>
        /// Converts column 1 text into typed values. Period rows before OscillsCountRowIndex become
        /// double and the count row becomes int. HightFreqOscilldataGridView_CellEndEdit depends on
        /// these types when it casts the cell value.
        /// </summary>
        private void HightFreqOscilldataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.ColumnIndex != 1) return;

            if (e.RowIndex >= 0 && e.RowIndex < _viewModel.OscillsCountRowIndex)
            {
                e.Value = DataParser.ParseDouble(e.Value.ToString());
                e.ParsingApplied = true;
            }

            if (e.RowIndex == _viewModel.OscillsCountRowIndex)
            {
                int result;
                // If the text is not an int, ParsingApplied stays false and the grid falls back to
                // its own parsing instead of using this result.
                e.ParsingApplied = int.TryParse(e.Value.ToString(), out result);
                e.Value = result;
            }
        }

        /// <summary>
        /// Colors column 1 values with ChangedCellForeColor when the HFOscillography model marks
        /// them as changed. Rows 0, 1, 2 and 4 have flags; row 3 and any other row keep the default
        /// color.
        /// </summary>
        private void HightFreqOscilldataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 1 || CZGConfig == null) return;
            bool needModify = false;
            WaveFaultLocationModel hfOscillography = Config2.WaveFaultLocationParameters.HFOscillography;
            switch (e.RowIndex)
            {
                case 0: { needModify = hfOscillography.IsChangePrereadLength; break; }
                case 1: { needModify = hfOscillography.IsChangeFaultLength; break; }
                case 2: { needModify = hfOscillography.IsChangeAfterFaultLength; break; }
                case 4: { needModify = hfOscillography.IsChangeQuantityOsc; break; }
            }
            if (needModify) e.CellStyle.ForeColor = ChangedCellForeColor;
        }

        /// <summary>
        /// Passes an edited value to the view model together with the row's parameter name from
        /// clmnParam, then redraws the oscillography grid. Column 0 is ignored.
        /// </summary>
        private void HightFreqOscilldataGridView_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex <= 0) return;

            var dt = (DataGridView)sender;

            if (e.RowIndex == _viewModel.OscillsCountRowIndex)
            {
                _viewModel.ChangeHightFreqOscillsCount(
                    HightFreqOscilldataGridView[clmnParam.Index, e.RowIndex].Value.ToString(),
                    e.RowIndex,
                    (int)dt[e.ColumnIndex, e.RowIndex].Value);
            }
            else
            {
                // Period values are rounded to three decimals before they are stored, so 1.23456
                // becomes 1.235.
                double value = Math.Round((double)dt[e.ColumnIndex, e.RowIndex].Value, 3);
                _viewModel.ChangeHightFreqOscillPeriodParam(
                    HightFreqOscilldataGridView[clmnParam.Index, e.RowIndex].Value.ToString(),
                    e.RowIndex, value);
            }
            UpdateHightFreqOscills();
        }

        /// <summary>
        /// Asks the view model to check the parsed value for the row. On an error message, the edit
        /// is rolled back to the old value and the message is shown; e.Cancel is not set, so the
        /// cell can still be left.
        /// </summary>
        private void HightFreqOscilldataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 0) return;
            double value;
            // The boolean result of TryParseDouble is not checked; value is passed on whatever it
            // holds.
            DataParser.TryParseDouble(e.FormattedValue.ToString(), out value);
            string validateError = _viewModel.ValidatingHightFreqOscillPeriodParam(e.RowIndex, value);
            if (!string.IsNullOrEmpty(validateError))
            {
                HightFreqOscilldataGridView.CancelEdit();
                Melrevio.Common.Common.ShowError(validateError);
            }
        }

        /// <summary>
        /// Same validation pattern as the high-frequency grid, but checked by
        /// ValidatingParamWorkFrameOsillWawe.
        /// </summary>
        private void ParamWorkFrameOsillWawesdataGridView_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == 0) return;
            double value;
            DataParser.TryParseDouble(e.FormattedValue.ToString(), out value);
            string validateError = _viewModel.ValidatingParamWorkFrameOsillWawe(e.RowIndex, value);
            if (!string.IsNullOrEmpty(validateError))
            {
                ParamWorkFrameOsillWawesdataGridView.CancelEdit();
                Melrevio.Common.Common.ShowError(validateError);
            }
        }

        /// <summary>
        /// Highlights rows 0 and 1 of column 1 using the TimePRF and TimeF change flags. The model
        /// is read through _viewModel.CzgConfig here.
        /// </summary>
        private void ParamWorkFrameOsillWawesdataGridView_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex != 1 || CZGConfig == null) return;
            bool needModify = false;
            WaveFaultLocationModel hfOscillography = _viewModel.CzgConfig.WaveFaultLocationParameters.HFOscillography;
            switch (e.RowIndex)
            {
                case 0: { needModify = hfOscillography.IsChangeTimePRF; break; }
                case 1: { needModify = hfOscillography.IsChangeTimeF; break; }
            }
            if (needModify) e.CellStyle.ForeColor = ChangedCellForeColor;
        }

        /// <summary>
        /// Sends the edited cell, with its column, row and parameter name, to the view model and
        /// then refreshes the high-frequency oscillography display. The double cast relies on
        /// ParamWorkFrameOsillWawesdataGridView_CellParsing having produced a double.
        /// </summary>
        private void ParamWorkFrameOsillWaweDtGrdVw_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            _viewModel.ChangeParamWorkFrameOsillWawe(
                ParamWorkFrameOsillWawesdataGridView[clmnParam.Index, e.RowIndex].Value.ToString(),
                e.ColumnIndex, e.RowIndex,
                (double)ParamWorkFrameOsillWawesdataGridView[e.ColumnIndex, e.RowIndex].Value);
            UpdateHightFreqOscills();
        }

        private void ParamWorkFrameOsillWawesdataGridView_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Only column 1, rows 0 and 1, are converted to double; other cells keep the grid's
            // default parsing.
            if (e.ColumnIndex != 1 || (e.RowIndex != 0 && e.RowIndex != 1)) return;
            e.Value = DataParser.ParseDouble(e.Value.ToString());
            e.ParsingApplied = true;
        }

        /// <summary>
        /// This combo box maps its index straight to ImosList, with no "none" entry. When the index
        /// equals the index of the current trigger signal nothing happens; if no signal is set, the
        /// null comparison fails and the change goes ahead.
        /// </summary>
        private void cmbxOscilloscopeTriggerSignal_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = cmbxOscilloscopeTriggerSignal.SelectedIndex;

            var CurrentovscilloscopeTriggerSignalIndex = Config2.WaveFaultLocationParameters.HFOscillography.StartSignalOscillSelectImos?.Index;
            if (index == CurrentovscilloscopeTriggerSignalIndex) return;

            _viewModel.ChangeOscillographyTriggerSignal(
                startSignalGroupBox.Text,
                Config2.Matrix.ImosList[cmbxOscilloscopeTriggerSignal.SelectedIndex]);
        }

        /// <summary>
        /// Index 0 means no signal and gives null; any other index takes ImosList[index - 1], so
        /// SelectedIndex 3 selects ImosList[2]. The handler returns without calling the view model
        /// when this is the same object already stored, null included.
        /// </summary>
        private void StartVFLcmbx_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = startVFLcmbx.SelectedIndex;
            CzgImos2 startVFLSelectItemImos = index > 0
                ? Config2.Matrix.ImosList[index - 1]
                : null;

            if (ReferenceEquals(startVFLSelectItemImos, _viewModel.CurrentLine.StartVFLSelectItemImos)) return;

            _viewModel.ChangeStartVFL(grpTwflDiscreteInputs.Text, startVFLSelectItemImos);
        }

        /// <summary>
        /// Same index-minus-one mapping and same-object check as StartVFLcmbx, applied to the RPV
        /// signal of the current line.
        /// </summary>
        private void signalRPVcmbx_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = signalRPVcmbx.SelectedIndex;
            CzgImos2 signalRPVSelectItemImos = index > 0
                ? Config2.Matrix.ImosList[index - 1]
                : null;

            if (ReferenceEquals(signalRPVSelectItemImos, _viewModel.CurrentLine.SignalRPVSelectItemImos)) return;

            _viewModel.ChangeSignalRPV(grpTwflDiscreteInputs.Text, signalRPVSelectItemImos);
        }

        /// <summary>
        /// Index 0 gives null; otherwise the item comes from threePhaseCurrentChainGroups at index
        /// - 1. The collection is copied to an array on each call only so it can be indexed.
        /// </summary>
        private void ThreePhaseCurrent_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = ThreePhaseCurrent.SelectedIndex;
            CzgChainGroup changedValue = index > 0
                ? threePhaseCurrentChainGroups.ToArray()[index - 1]
                : null;

            if (ReferenceEquals(changedValue, _viewModel.CurrentLine.ThreePhaseCurrSelectAnalogInp)) return;

            _viewModel.ChangeThreePhaseCurrent(grpTwflInputs.Text, changedValue);
        }

        /// <summary>
        /// Same mapping over threePhaseVoltageChainGroups for the voltage input.
        /// </summary>
        private void ThreePhaseVolt_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = ThreePhaseVoltage.SelectedIndex;
            CzgChainGroup changedValue = index > 0
                ? threePhaseVoltageChainGroups.ToArray()[index - 1]
                : null;

            if (ReferenceEquals(changedValue, _viewModel.CurrentLine.ThreePhaseVoltSelectAnalogInp)) return;

            _viewModel.ChangeThreePhaseVoltage(grpTwflInputs.Text, changedValue);
        }

        /// <summary>
        /// Uses the same current chain group list as the main current input, offset by one for the
        /// empty entry.
        /// </summary>
        private void ThreePhaseParallelCurrent_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = ThreePhaseParallelCurrent.SelectedIndex;
            CzgChainGroup changedValue = index > 0
                ? threePhaseCurrentChainGroups.ToArray()[index - 1]
                : null;

            if (ReferenceEquals(changedValue, _viewModel.CurrentLine.ThreePhaseParallCurrentAnalogInp)) return;

            _viewModel.ChangeThreePhaseParallelCurrent(grpTwflInputs.Text, changedValue);
        }

        /// <summary>
        /// Chooses a single chain, not a group, from chainList, with index 0 meaning none.
        /// </summary>
        private void ZeroSequenceCurrent_SelectedValueChanged(object sender, EventArgs e)
        {
            int index = ZeroSequenceCurrent.SelectedIndex;
            CzgChain2 changedValue = index > 0
                ? chainList.ToArray()[index - 1]
                : null;

            if (ReferenceEquals(changedValue, _viewModel.CurrentLine.ZeroSeqquenceSelectAnalogInp)) return;

            _viewModel.ChangeZeroSequenceCurrent(grpTwflInputs.Text, changedValue);
        }

        /// <summary>
        /// Sets the background of the two checkbox columns from the IsChanged flag of the matching
        /// InputFunction parameter. Header cells (row -1) are skipped. The change color is not used
        /// while the paint back color is DodgerBlue, and Color.Empty puts back the default style.
        /// </summary>
        private void InputFuncdataGridView_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (e.ColumnIndex == clmnSetterCheckbox.Index)
            {
                InputFuncdataGridView[e.ColumnIndex, e.RowIndex].Style.BackColor = _viewModel.CurrentLine.InputFunction[e.RowIndex].SetPoint_Param.IsChanged && !e.CellStyle.BackColor.Equals(Color.DodgerBlue) ? Melrevio.CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue : Color.Empty;
            }
            else if (e.ColumnIndex == clmnOnEditFromARMAndMenuTerm.Index)
            {
                InputFuncdataGridView[e.ColumnIndex, e.RowIndex].Style.BackColor = _viewModel.CurrentLine.InputFunction[e.RowIndex].EditFromArmAndTerm_Param.IsChanged && !e.CellStyle.BackColor.Equals(Color.DodgerBlue) ? Melrevio.CZGForms.Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue : Color.Empty;
            }
        }

        /// <summary>
        /// Sends the new checkbox value to the view model. For the set-point column, the tooltip is
        /// then refreshed from the model's stored SetPoint rather than from the cell.
        /// </summary>
        private void InputFuncDtGrdVw_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == clmnSetterCheckbox.Index)
            {
                _viewModel.ChangeInputFunctionSetPoint(grpInputFunction.Text, e.RowIndex, (bool)InputFuncdataGridView[e.ColumnIndex, e.RowIndex].Value);
                InputFuncdataGridView[clmnSetterCheckbox.Index, e.RowIndex].ToolTipText = _viewModel.CurrentLine.InputFunction[e.RowIndex].SetPoint ? CZGForms.Properties.Resources.FlagSet_InputFunction_WFL_ToolTip : CZGForms.Properties.Resources.FlagNotSet_InputFunction_WFL_ToolTip;

            }
            else if (e.ColumnIndex == clmnOnEditFromARMAndMenuTerm.Index)
            {
                _viewModel.ChangeInputFunctionEditFromArm(grpInputFunction.Text, e.RowIndex, (bool)InputFuncdataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Column clmnFileConfig_1 adds a file when none is bound and puts the returned name in the
        /// binding column; otherwise it opens the bound file. Column clmnFileConfig_2 removes the
        /// binding after the user confirms. The rows are then always rebuilt.
        /// </summary>
        private void dtGrdVwFileConfigLine_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == clmnFileConfig_1.Index)
            {
                if (string.IsNullOrEmpty(_viewModel.CurrentLine.FileNameConfigFlc[e.RowIndex])) dtGrdVwFileConfigLine[clmnBinding.Index, e.RowIndex].Value = _viewModel.AddConfigButtonClick(e.RowIndex);
                else _viewModel.OpenConfigButtonClick(e.RowIndex);
            }
            else if(e.ColumnIndex == clmnFileConfig_2.Index)
            {
                CzgList<string> tempListConfigs = _viewModel.CurrentLine.FileNameConfigFlc;
                // The count check keeps the index inside the list; clicks on an empty row or a
                // cancelled dialog leave the binding as it is.
                if (tempListConfigs.Count > e.RowIndex && !string.IsNullOrEmpty(tempListConfigs[e.RowIndex]) && Melrevio.Common.Common.ShowInfoOkCancelWarning($"{CZGForms.Properties.Resources.Remove}?") == DialogResult.OK)
                    _viewModel.RemoveConfigButtonClick(e.RowIndex);
            }
            UpdateFileConfig();
        }

        /// <summary>
        /// Paints the button columns itself: headers in AppWorkspace, cells in white with only
        /// their content drawn. Handled = true stops the grid from drawing these cells in its
        /// default style.
        /// </summary>
        private void dtGrdVwFileConfigLine_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.ColumnIndex < clmnFileConfig_1.Index) return;
            e.Graphics.FillRectangle(new SolidBrush(e.RowIndex < 0 ? SystemColors.AppWorkspace : Color.White), e.CellBounds);
            if (e.RowIndex >= 0) e.PaintContent(e.ClipBounds);
            e.Handled = true;
        }

        /// <summary>
        /// Starts the program at the path given by the view model only if that file exists;
        /// otherwise the click does nothing.
        /// </summary>
        private void CreateConfiguration_Click(object sender, EventArgs e)
        {
            var pathSybenorLocator = _viewModel.GetPathSybenorLocator();
            if (!File.Exists(pathSybenorLocator))
                return;
            Process.Start(pathSybenorLocator);
        }

        /// <summary>
        /// Checks the writable interface cells: the address must parse as an IPAddress, the port
        /// must be a ushort above zero (1 to 65535, so "0" and "70000" both fail), and timeout and
        /// attempts must lie within their limits. A bad value is rolled back and an error with the
        /// allowed range is shown.
        /// </summary>
        private void dtGrdVwInterfaceSetting_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.RowIndex < 0 || dtGrdVwInterfaceSetting[e.ColumnIndex, e.RowIndex].ReadOnly) return;
            if (e.ColumnIndex == clmnIpAddress.Index && !IPAddress.TryParse(e.FormattedValue.ToString(), out _))
            {
                dtGrdVwInterfaceSetting.CancelEdit();
                Melrevio.Common.Common.ShowError(CZGForms.Properties.Resources.IPAddressFormatError);
            }

            if (e.ColumnIndex == clmnPort.Index && (!ushort.TryParse(e.FormattedValue.ToString(), out ushort portResult) || portResult == 0))
            {
                dtGrdVwInterfaceSetting.CancelEdit();
                Melrevio.Common.Common.ShowError(CZGForms.Properties.Resources.TruncValueMustBeInRange, 1, (ushort)ushort.MaxValue);
            }

            if (e.ColumnIndex == clmnTimeOut.Index && (!int.TryParse(e.FormattedValue.ToString(), out int timeOutResult) || timeOutResult.NotInRange((int)TimeOutLimit.Min, (int)TimeOutLimit.Max)))
            {
                dtGrdVwInterfaceSetting.CancelEdit();
                Melrevio.Common.Common.ShowError(CZGForms.Properties.Resources.TruncValueMustBeInRange, TimeOutLimit.Min, TimeOutLimit.Max);
            }
            if (e.ColumnIndex == clmnAttemptCount.Index && (!int.TryParse(e.FormattedValue.ToString(), out int attemptCountResult) || attemptCountResult.NotInRange((int)AttemptCountLimit.Min, (int)AttemptCountLimit.Max)))
            {
                dtGrdVwInterfaceSetting.CancelEdit();
                Melrevio.Common.Common.ShowError(CZGForms.Properties.Resources.TruncValueMustBeInRange, AttemptCountLimit.Min, AttemptCountLimit.Max);
            }
        }

        /// <summary>
        /// Writes the edited interface cell into the view model and reloads the row. A change of
        /// interface type runs UpdateEthernetInterface, which sets address and port to read-only or
        /// editable again.
        /// </summary>
        private void dtGrdVwInterfaceSetting_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            if (e.ColumnIndex == ColumnInterface.Index)
            {
                CommunicationInterface value = (CommunicationInterface)dtGrdVwInterfaceSetting[e.ColumnIndex, e.RowIndex].Value;
                _viewModel.ChangeEthernetInterface(value);
                UpdateEthernetInterface();
            }
            else
            {
                string currentValue = dtGrdVwInterfaceSetting[e.ColumnIndex, e.RowIndex].Value?.ToString();

                if (e.ColumnIndex == clmnIpAddress.Index)
                {
                    // Leading zeros are removed before parsing. The parsed address is converted
                    // back to text, so the view model receives the normalized form.
                    IPAddress.TryParse(currentValue.RemoveLeadingZerosFromIpAddress(), out IPAddress ip);
                    _viewModel.ChangeIpAddress(ip.ToString(), CZGForms.Properties.Resources.ControlPermissionModelItem_Editing_IP_address);
                    UpdateEthernetInterface();
                }
                else if (e.ColumnIndex == clmnPort.Index)
                {
                    int.TryParse(currentValue, out int port);
                    _viewModel.ChangePort(port, CZGForms.Properties.Resources.ControlPermissionModelItem_Editing_Port_RemoutDevice);
                    UpdateEthernetInterface();
                }
            }

            // This check runs apart from the branch above: timeout and attempt edits pass through
            // the else block without a match and are handled here.
            if (e.ColumnIndex == clmnTimeOut.Index)
            {
                int.TryParse(dtGrdVwInterfaceSetting[e.ColumnIndex, e.RowIndex].Value?.ToString(), out int timeOut);
                _viewModel.ChangeTimeOut(timeOut, CZGForms.Properties.Resources.WaveFaultLocation_ChangedTimeOut);
                UpdateEthernetInterface();
            }
            else if (e.ColumnIndex == clmnAttemptCount.Index)
            {
                int.TryParse(dtGrdVwInterfaceSetting[e.ColumnIndex, e.RowIndex].Value?.ToString(), out int attempts);
                _viewModel.ChangeAttemptCount(attempts,CZGForms.Properties.Resources.WaveFaultLocation_ChangedAttemptCount);
                UpdateEthernetInterface();
            }
        }

        /// <summary>
        /// Stores the edited line name cut to MaxLineName characters; for example, a 14-character
        /// name becomes its first 10 characters when the limit is 10. Empty text returns early, so
        /// clearing the box keeps the old name.
        /// </summary>
        private void LineName_Validating(object sender, CancelEventArgs e)
        {
            string input = (sender as TextBox)?.Text;
            if (string.IsNullOrEmpty(input)) return;

            var inputLength = input.Length;
            input = input.Substring(0, Math.Min(inputLength, _viewModel.CurrentLine.MaxLineName));
            _viewModel.ChangeNameLine(lblLineName.Text, input);
        }

        private void LinesListBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Returns when the selection already matches _viewModel.LineIndex, which is the case
            // when UpdateLineListBox sets the selection itself.
            if (_viewModel.LineIndex == LinesListBox.SelectedIndex) return;

            // Switches the current line first, so UpdateParametersLine reloads every control from
            // the line that was just selected.
            _viewModel.ChangeCurrentParamLine(LinesListBox.SelectedIndex);
            UpdateParametersLine(_viewModel.CurrentLine);
        }
    }
}
