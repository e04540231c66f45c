/*
 * Handles the events of the line interface settings form and passes each user change to
 * `_viewModel`, applied to the parameters of the first or second line interface. Many inputs share
 * one handler and keep their own index as text in `Tag`: the index modulo 2 picks the entry in
 * `CommandSetParams` or `SfpModules`, and the index divided by 2 picks the position inside it. The
 * command, time slot and matrix grids work out in their `CellFormatting` handlers which cells can
 * be edited, from the current parameters. Column layout and row offsets must stay in step between
 * the click and formatting handlers. After most changes, a refresh helper redraws the affected
 * grid.
 */
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.UUtils;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {
        #region Events

        #region NumericUpDown

        private void nbReservAddrRec_ValueChanged(object sender, EventArgs e)
        {
            // `Tag` must hold a whole number as text. For example, Tag "3" sends value 3 to
            // `CommandSetParams[1]` at position 1, and Tag "0" sends it to `CommandSetParams[0]`
            // at position 0.
            int indexController = int.Parse(((NumericUpDown)sender).Tag.ToString());
            int reservAddr = (int)nbRecAddrReservList[indexController].Value;

            _viewModel.ChangeRecAddrReserv(CommandSetParams[indexController % 2], reservAddr, indexController / 2);
        }

        #endregion //NumericUpDown

        #region ComboBox

        private void cbSetting_SelectedIndexChanged(object sender, EventArgs e)
        {
            // The same Tag split as above, over `SfpModules`. Changing the setting can change
            // which SFP inputs are enabled, so their enabled state is refreshed afterwards.
            int indexController = int.Parse(((ComboBox)sender).Tag.ToString());
            int index = cbSettingList[indexController].SelectedIndex;

            _viewModel.ChangeSettings(SfpModules[indexController % 2], index, indexController / 2);
            UpdateEnableSfpModuleParameters();
        }

        #endregion //ComboBox

        #region CheckBox

        private void cbControl_CheckedChanged(object sender, EventArgs e)
        {
            // The enabled state of the SFP inputs depends on this check box, so it is refreshed
            // after the view model is updated.
            int indexController = int.Parse(((CheckBox)sender).Tag.ToString());
            bool isControl = cbControlList[indexController].Checked;

            _viewModel.ChangeControl(SfpModules[indexController % 2], isControl, indexController / 2);
            UpdateEnableSfpModuleParameters();
        }

        private void nbThresHoldUpErr_ValueChanged(object sender, EventArgs e)
        {
            // The four threshold handlers share this Tag split. They only differ in which value
            // list they read and which view model method they call.
            int indexController = int.Parse(((NumericUpDown)sender).Tag.ToString());
            double thresHoldUpErr = (double)nbThresHoldUpErrList[indexController].Value;

            _viewModel.ChangeThresHoldUpErr(SfpModules[indexController % 2], thresHoldUpErr, indexController / 2);
        }

        private void nbThresHoldDownErr_ValueChanged(object sender, EventArgs e)
        {
            int indexController = int.Parse(((NumericUpDown)sender).Tag.ToString());
            double thresHoldDownErr = (double)nbThresHoldDownErrList[indexController].Value;

            _viewModel.ChangeThresHoldDownErr(SfpModules[indexController % 2], thresHoldDownErr, indexController / 2);
        }

        private void nbThresHoldUpWarn_ValueChanged(object sender, EventArgs e)
        {
            int indexController = int.Parse(((NumericUpDown)sender).Tag.ToString());
            double thresHoldUpWarn = (double)nbThresHoldUpWarnList[indexController].Value;

            _viewModel.ChangeThresHoldUpWarn(SfpModules[indexController % 2], thresHoldUpWarn, indexController / 2);
        }

        private void nbThresHoldDownWarn_ValueChanged(object sender, EventArgs e)
        {
            int indexController = int.Parse(((NumericUpDown)sender).Tag.ToString());
            double thresHoldDownWarn = (double)nbThresHoldDownWarnList[indexController].Value;

            _viewModel.ChangeThresHoldDownWarn(SfpModules[indexController % 2], thresHoldDownWarn, indexController / 2);
        }

        private void cbByteShift_CheckedChanged(object sender, EventArgs e)
        {
            // Byte shift is set per line interface: this box writes to `GeneralParams[0]` and
            // `cbByteShiftTwo` writes to `GeneralParams[1]`.
            bool isChecked = cbByteShift.Checked;
            _viewModel.ChangeByteShift(GeneralParams[0], isChecked);
        }

        private void cbByteShiftTwo_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = cbByteShiftTwo.Checked;
            _viewModel.ChangeByteShift(GeneralParams[1], isChecked);
        }

        #endregion //CheckBox

        #region Common

        private void tabControl_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Every tab switch reloads the interface parameters, so the page just opened shows
            // current values.
            UpdateInterfaceParameters();
        }

        /// <summary>
        /// Because a handler is attached, DataGridView does not show its default error dialog. A
        /// value that fails to convert is dropped without a message.
        /// </summary>
        private void dtGrdViewCommandsLineInterface1_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        private void dtGrdViewCommandsLineInterface2_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {

        }

        #endregion //Common

        #endregion //Events

        #region LinkLabel

        private void linkLabel1_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Switches to the common parameters tab and focuses the check box that enables the
            // first line interface.
            tabControl.SelectedTab = tpCommonParameters;
            cbEnableLineInterface.Focus();
        }

        private void linkLabel2_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            tabControl.SelectedTab = tpCommonParameters;
            cbEnableLineInterfaceTwo.Focus();
        }

        #endregion LinkLabe

        #region udDurationAll

        private void udDurationAllCommandLine_ValueChanged(object sender, EventArgs e)
        {
            // Stores the shared duration straight into the general parameters without changing any
            // signal. The "set for all commands" button then copies it to every signal.
            GeneralParams[0].TransferDurationAllCommand = (int)udDurationAllCommandLine1.Value;
        }

        private void udDurationAllCommandLine2_ValueChanged(object sender, EventArgs e)
        {
            GeneralParams[1].TransferDurationAllCommand = (int)udDurationAllCommandLine2.Value;
        }

        #endregion //udDurationAll

        #region DataGridView

        #region clerarSetting

        private void btnbtnSetTransferDelayLineForCommands_Click(object sender, EventArgs e)
        {
            // Gives every signal of line interface 1 the shown duration. `UpdateCommandSettings`
            // takes a 1-based interface number, so 1 here and 2 in the next handler.
            _viewModel.ChangeTransmitterSignalTransferDurationForAll(GeneralParams[0].Signals,
                (int)udDurationAllCommandLine1.Value);

            UpdateCommandSettings(1);
        }

        private void btnbtnSetTransferDelayLine2ForCommands_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeTransmitterSignalTransferDurationForAll(GeneralParams[1].Signals,
                (int)udDurationAllCommandLine2.Value);

            UpdateCommandSettings(2);
        }

        private void btnResetDefaultLineInterface_Click(object sender, EventArgs e)
        {
            // Resets the command signals of interface 1 to their defaults, then redraws that grid.
            _viewModel.SetLineInterfaceCommandSignalsDefault(GeneralParams[0].Signals);
            UpdateCommandSettings(1);
        }

        private void btnResetDefaultLineInterface2_Click(object sender, EventArgs e)
        {
            _viewModel.SetLineInterfaceCommandSignalsDefault(GeneralParams[1].Signals);
            UpdateCommandSettings(2);
        }

        #endregion //clearSetting

        #endregion //DataGridView

        #region SFP_Modules

        private void cbFirstInOutFunction_CheckedChanged(object sender, EventArgs e)
        {
            // Changes the DDM in/out function of the first SFP module, then reloads the module's
            // parameters so the form matches.
            bool isChecked = cbFirstInOutFunction.Checked;

            _viewModel.ChangeInOutFunctionDdm(SfpModules[0], isChecked);
            UpdateSFPModuleParameters(0);
        }

        private void cbSecondInOutFunction_CheckedChanged(object sender, EventArgs e)
        {
            bool isChecked = cbSecondInOutFunction.Checked;

            _viewModel.ChangeInOutFunctionDdm(SfpModules[1], isChecked);
            UpdateSFPModuleParameters(0);
        }

        #endregion //SFP_Modules

        #region //CommandSettings

        private void dtGrdViewCommandsLineInterface_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Skips header cells (negative indexes) and grid rows past the end of the command
            // list, since these have no signal to check.
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0))
                return;

            if (e.RowIndex >= _viewModel.LineInterfaceCommands[0].Count)
                return;

            var signalListItem = _viewModel.LineInterfaceCommands[0][e.RowIndex];
            bool readOnly = true;
            // Commands come in groups of `Features.CommandSetSignalsCount` rows, each with its own
            // transmit enable flag. For example, with 16 per group, row 20 reads flag 1. `.Value`
            // on the nullable flag throws if that flag is null.
            bool? cmdTransmList = CommandSetParams[0].EnableCmdTransm_Param[e.RowIndex / Features.CommandSetSignalsCount].Value;

            // Here the local `readOnly` is true when the cell may be edited; the cell's ReadOnly
            // is set to its negation. Command number and input binding are always locked. Transfer
            // in/out needs transmit enabled. Transfer mode also needs transfer in/out. Duration
            // also needs mode 0. Receive in/out needs the group's receive flag. Other columns stay
            // editable.
            if (e.ColumnIndex.In(clmnCmdNo.Index, clmnInputBinding.Index))
                readOnly = false;
            else if (e.ColumnIndex == clmnTransferInOut.Index)
                readOnly = cmdTransmList.Value;
            else if (e.ColumnIndex == clmnTransferMode.Index)
                readOnly = cmdTransmList.Value && signalListItem.TransferInOut;
            else if (e.ColumnIndex == clmnTransferDuration.Index)
                readOnly = cmdTransmList.Value && signalListItem.TransferMode == 0 && signalListItem.TransferInOut;
            else if (e.ColumnIndex == clmnRecInOut.Index)
                readOnly = CommandSetParams[0].EnableCmdRec_Param[e.RowIndex / Features.CommandSetSignalsCount].Value;

            // Sets the background from the same flag, so locked cells use the read-only colour.
            dtGrdViewCommandsLineInterface[e.ColumnIndex, e.RowIndex].ReadOnly = !readOnly;
            e.CellStyle.BackColor = !readOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
        }

        private void dtGrdViewCommandsSecondLineInterface_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Same rules as the first grid, applied to the second interface's command list and its
            // own columns.
            if ((e.ColumnIndex < 0) || (e.RowIndex < 0))
                return;

            if (e.RowIndex >= _viewModel.LineInterfaceCommands[1].Count)
                return;

            var signalListItem = _viewModel.LineInterfaceCommands[1][e.RowIndex];
            bool readOnly = true;
            bool? cmdTransmList = CommandSetParams[1].EnableCmdTransm_Param[e.RowIndex / Features.CommandSetSignalsCount].Value;

            if (e.ColumnIndex.In(clmnCmdNoTwo.Index, clmnInputBindingTwo.Index))
                readOnly = false;
            else if (e.ColumnIndex == clmnTransferInOutTwo.Index)
                readOnly = cmdTransmList.Value;
            else if (e.ColumnIndex == clmnTransferModeTwo.Index)
                readOnly = cmdTransmList.Value && signalListItem.TransferInOut;
            else if (e.ColumnIndex == clmnTransferDurationTwo.Index)
                readOnly = cmdTransmList.Value && signalListItem.TransferMode == 0 && signalListItem.TransferInOut;
            else if (e.ColumnIndex == clmnRecInOutTwo.Index)
                readOnly = CommandSetParams[1].EnableCmdRec_Param[e.RowIndex / Features.CommandSetSignalsCount].Value;

            dtGrdViewCommandsSecondLineInterface[e.ColumnIndex, e.RowIndex].ReadOnly = !readOnly;
            e.CellStyle.BackColor = !readOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;
        }

        #endregion //CommandSettings

        #region //MatrixCommand

        /// <summary>
        /// Заполняет выходы блоков
        /// </summary>
        protected void ReloadMatrixOutputBlocks()
        {
            // BeginUpdate/EndUpdate wrap the rebuild, and `finally` makes sure EndUpdate runs even
            // if building a header throws.
            dataGridViewMatrix.BeginUpdate();
            try
            {
                List<CzgImos2> transmitterCommandList = MatrixCommand.TransmitterCommands;

                // Headers are rebuilt only when the new list is non-empty and differs from the
                // cached one: a cached item is missing, or the counts differ. For example, cached
                // {A,B} and new {A,B,C} rebuilds, while new {B,A} does not. An empty list leaves
                // the old columns in place.
                if (transmitterCommandList.Any() &&
                   (!_transmitterCommandList.All(i => transmitterCommandList.Contains(i)) ||
                   _transmitterCommandList.Count != transmitterCommandList.Count))
                {
                    // The cache is swapped before the headers are written, so the next call
                    // compares against this list.
                    _transmitterCommandList = transmitterCommandList;
                    dataGridViewMatrix.MatrixColumnsCount = _transmitterCommandList.Count;

                    for (int i = 0; i < transmitterCommandList.Count; i++)
                    {
                        // Headers are numbered from 1, so column 0 shows "1: name".
                        dataGridViewMatrix.SetMatrixColumnHeader(i,
                        string.Format(CultureInfo.CurrentCulture, "{0}: {1}", i + 1, transmitterCommandList[i].Name));
                    }
                }
            }
            finally { dataGridViewMatrix.EndUpdate(); }
        }

        /// <summary>
        /// Заполняет входы
        /// </summary>
        protected void ReloadMatirxInputs()
        {
            dataGridViewMatrix.BeginUpdate();
            try
            {
                List<CzgImos2> receiverCommandList = MatrixCommand.ImosCommands;

                // Uses the same change test as the output columns, against the cached receiver
                // list.
                if (receiverCommandList.Any() &&
                   (!_receiverCommandList.All(i => receiverCommandList.Contains(i)) ||
                   _receiverCommandList.Count != receiverCommandList.Count))
                {
                    dataGridViewMatrix.MatrixRowsCount = receiverCommandList.Count;
                    // Freezes the first row and column so they stay visible while the matrix
                    // scrolls.
                    dataGridViewMatrix.DataGridView.Rows[0].Frozen = true;
                    dataGridViewMatrix.DataGridView.Columns[0].Frozen = true;

                    int i = 0;

                    _receiverCommandList = receiverCommandList;

                    foreach (var imosCommand in _receiverCommandList)
                    {
                        // `i++` is evaluated before the text is formatted. For the first command,
                        // the header goes to matrix row 0 and reads "1: name". The tooltip then
                        // goes to grid cell [0, 1], so matrix row k shows in grid row k+1, the
                        // same offset the default reset uses.
                        dataGridViewMatrix.SetMatrixRowHeader(i++, string.Format(CultureInfo.CurrentCulture, "{0}: {1}", i, imosCommand.Name), "");
                        dataGridViewMatrix.DataGridView[0, i].ToolTipText = string.Format(CultureInfo.CurrentCulture, "{0}: {1}", i, imosCommand.FSAddress);
                    }
                }
            }
            finally { dataGridViewMatrix.EndUpdate(); }
        }

        #region //Context Menu

        private void dataGridViewMatrix_CellDoubleClick(object sender, EventArgs e)
        {
            // A double click always edits from row 0, whatever cell was clicked, and then
            // refreshes the matrix settings.
            EditIMOSList(0, false);
            UpdateMatrixCommandSettings();
        }

        /// <summary>
        /// Добавить сигнал
        /// </summary>
        private void toolStripMatrixInputs_Click(object sender, EventArgs e)
        {
            // Returns early while IsUpdating is set. Otherwise it edits the list only when the
            // current row is a real receiver command.
            if (IsUpdating)
                return;

            int currentRow = dataGridViewMatrix.CurrentMatrixRowIndex;

            if (currentRow >= 0 && currentRow < MatrixCommand.ImosCommands.Count)
            {
                EditIMOSList(currentRow, false);
                UpdateMatrixCommandSettings();
            }
        }

        /// <summary>
        /// Добавить все сигналы
        /// </summary>
        private void btnAddSignals_Click(object sender, EventArgs e)
        {
            if (IsUpdating)
                return;

            // Starts at -1 when no valid receiver row is selected. Only the All or Full generator
            // versions pass true as the second argument.
            int index = -1;
            int currentRow = dataGridViewMatrix.CurrentMatrixRowIndex;

            if (currentRow >= 0 && currentRow < MatrixCommand.ImosCommands.Count)
                index = currentRow;

            EditIMOSList(index, IsAllGeneratorVersion || IsFullGeneratorVersion);
            UpdateMatrixCommandSettings();
        }

        private void btnDefaultSetting_Click(object sender, EventArgs e)
        {
            // Resets the matrix in the view model, then paints every body cell white. Both ranges
            // start at 1, which skips the header row and column 0.
            _viewModel.SetLineInterfaceMatrixCommandDefault(MatrixCommand);

            Enumerable.Range(1, MatrixCommand.ImosCommands.Count)
                      .Each(row => Enumerable.Range(1, MatrixCommand.TransmitterCommands.Count)
                      .Each(col =>
                      {
                          dataGridViewMatrix.DataGridView[col, row].Style.BackColor = System.Drawing.Color.White;
                      }));

            dataGridViewMatrix.DataGridView.Invalidate();
            UpdateMatrixCommandSettings();
        }
        #endregion //Context Menu

        #endregion //MatrixCommand

        #region Time slot settings

        private void dtGrdVwFirstInterfaceTimeSlot_CellContentClick(object sender, DataGridViewCellEventArgs e)
        {
            var dt = (DataGridView)sender;
            // Ignores the label column 0, header rows and locked cells, so a click never changes a
            // slot that formatting marked read-only.
            if (e.ColumnIndex < 1 || e.RowIndex < 0 || dt[e.ColumnIndex, e.RowIndex].ReadOnly)
                return;

            int lineInterfaceIndex = dt.Equals(dtGrdVwFirstInterfaceTimeSlot) ? 0 : 1;

            int column = e.ColumnIndex;
            int maxPartCount = CzgConfig.UpaskInterfaceSettings.MaxPartCount;

            // Column layout, for example with maxPartCount = 4: columns 1–4 are common commands
            // 0–3, column 5 is telemechanics, columns 6–9 are first reserve 0–3, and column 10
            // onward is second reserve.
            bool isTelemehanic = column == maxPartCount + 1;

            var lineInterface = CzgConfig.UpaskInterfaceSettings.LineInterfaces[lineInterfaceIndex];
            // `TimeSlotParams?` gives a null slot when the interface has no time slot parameters.
            var timeSlot = lineInterface.TimeSlotParams?[e.RowIndex];
            var value = (bool)dt[column, e.RowIndex].Value;
            var speed = GeneralParams[lineInterfaceIndex].Speed;


            dt.InvokeControlAction(() =>
            {
                if (column <= maxPartCount) //Manage common command
                {
                    // Column 1 maps to command index 0, so the index is column - 1.
                    _viewModel.ChangeUseCommand(timeSlot, value, column - 1);
                }
                else if (isTelemehanic && speed > 0) //Manage телемеханика
                {
                    _viewModel.ChangeUseTelemehanic(timeSlot, value);
                }
                else if (_firstReservCommands.Any()) //Manage reserv command
                {
                    // Reserve lists are indexed per line interface. Columns below `second` go to
                    // the first reserve, starting at 0 for column maxPartCount + 2.
                    var firstReservCommand = _firstReservCommands[lineInterfaceIndex];
                    var secondReservCommland = _secondReservCommands[lineInterfaceIndex];
                    int second = 2 * maxPartCount + 2;

                    if (firstReservCommand != null && firstReservCommand.Any() &&
                        column < second)
                    {
                        _viewModel.ChangeFirstReservUseCommand(timeSlot, value, column - maxPartCount - 2);
                    }
                    else if (secondReservCommland != null && secondReservCommland.Any())
                    {
                        // With maxPartCount = 4, `second` is 10, so column 10 becomes second
                        // reserve index 0.
                        _viewModel.ChangeSecondReservUseCommand(timeSlot, value, column - second);
                    }
                }

                // Editability depends on neighbouring slots, so more than the clicked row is
                // repainted. With time slot update support, only the rows just above and below are
                // repainted. Otherwise every row is, because the set of rows in use may have
                // changed.
                dt.InvalidateRow(e.RowIndex);

                if (lineInterface.GeneralParams.IsTimeSlotUpdateSupported)
                {
                    if (e.RowIndex > 0)
                        dt.InvalidateRow(e.RowIndex - 1);

                    if (e.RowIndex < dt.RowCount - 1)
                        dt.InvalidateRow(e.RowIndex + 1);
                }
                else                
                    Enumerable.Range(0, dt.RowCount).Each(r => dt.InvalidateRow(r));
                
            });

            // `UpdateTimeSlots` takes the 1-based interface number and the changed row.
            UpdateTimeSlots(lineInterfaceIndex + 1, e.RowIndex);
        }

        private void dtGrdVwFirstInterfaceTimeSlot_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Column 0 holds labels and always gets the read-only colour. Header cells are left as
            // they are.
            if (e.ColumnIndex <= 0 || e.RowIndex < 0)
            {
                if (e.ColumnIndex == 0)
                    e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;

                return;
            }

            var dtGrVw = (DataGridView)sender;
            var lineInterface = CzgConfig.UpaskInterfaceSettings.LineInterfaces[dtGrVw.Equals(dtGrdVwFirstInterfaceTimeSlot) ? 0 : 1];

            var timeSlots = lineInterface.TimeSlotParams;
            var currentTimeSlot = timeSlots[e.RowIndex];

            // A slot counts as in use if any common or reserve command is checked in it. If none
            // is, it counts only when it carries telemechanics.
            var controlingIndexes = timeSlots.Where(slot =>
                                                    !slot.FirstReservCommands_Param.Any(x => x.Value) &&
                                                    !slot.Commands_Param.Any(x => x.Value) &&
                                                    !slot.SecondReservCommands_Param.Any(x => x.Value) ? slot.Telemehanic : true)
                                            .Select(x => x.Index);

            bool isTelemehanic = e.ColumnIndex == CzgConfig.UpaskInterfaceSettings.MaxPartCount + 1;
            bool isCommon = e.ColumnIndex.InRange(1, CzgConfig.UpaskInterfaceSettings.MaxPartCount);
            bool isFirstReserv = e.ColumnIndex.InRange(CzgConfig.UpaskInterfaceSettings.MaxPartCount + 2, CzgConfig.UpaskInterfaceSettings.MaxPartCount + 7);
            bool isSecondReserv = !isCommon && !isFirstReserv && !isTelemehanic;

            // This is the index just after the last slot in use. For example, if slots 0 and 1 are
            // in use the value is 2; if none is, it is 0.
            int isTimeSlotActive = controlingIndexes.Any() ? controlingIndexes.Max() + 1 : 0;

            // Reads the cell's current check state from the list matching its column group, using
            // the offsets described for the click handler.
            bool isEnable = isCommon ? currentTimeSlot.Commands_Param[e.ColumnIndex - 1].Value :
                            isTelemehanic ? currentTimeSlot.Telemehanic :
                            isFirstReserv ? currentTimeSlot.FirstReservCommands_Param[e.ColumnIndex - 2 - CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value :
                                            currentTimeSlot.SecondReservCommands_Param[e.ColumnIndex - 2 - 2 * CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value;

            // The row that holds telemechanics, or -1 if no row does. It is only looked up for the
            // telemechanics column.
            int telemehanicIndex = isTelemehanic ? timeSlots.FirstOrDefault(x => x.Telemehanic)?.Index ?? -1 : -1;

            // A cell can be used if it is already checked, if it is the telemechanics column and
            // no slot has telemechanics, or if fewer slots than `MaxCheckedCommand` have that
            // column checked.
            bool canUse =
                        isEnable ||
                        (isTelemehanic && !timeSlots.Any(x => x.Telemehanic)) ||
                        (isCommon && timeSlots.Count(x => x.Commands_Param[e.ColumnIndex - 1].Value) < timeSlots.MaxCheckedCommand) ||
                        (isFirstReserv && timeSlots.Count(x => x.FirstReservCommands_Param[e.ColumnIndex - 2 - CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value) < timeSlots.MaxCheckedCommand) ||
                        (isSecondReserv && timeSlots.Count(x => x.SecondReservCommands_Param[e.ColumnIndex - 2 - 2 * CzgConfig.UpaskInterfaceSettings.MaxPartCount].Value) < timeSlots.MaxCheckedCommand);

            // With update support, the next free slot can be edited, and the last used slot only
            // in its checked cells, so they can be cleared. Example: with value 2, row 2 is open
            // and row 1 allows only unchecking. Without support, unused rows are open and used
            // rows only in checked cells. Telemechanics stays limited to its own row.
            bool readOnly = (lineInterface.GeneralParams.IsTimeSlotUpdateSupported ? e.RowIndex == isTimeSlotActive || (e.RowIndex == isTimeSlotActive - 1 && isEnable) : !controlingIndexes.Contains(e.RowIndex) || isEnable) &&
                            (!isTelemehanic || telemehanicIndex == e.RowIndex || telemehanicIndex < 0) && canUse;

            dtGrVw[e.ColumnIndex, e.RowIndex].ReadOnly = !readOnly;

            e.CellStyle.BackColor = dtGrVw[e.ColumnIndex, e.RowIndex].ReadOnly ?
                                                Features.ReadOnlyCellBackColor :
                                                Features.ReadWriteCellBackColor;
        }

        private void btnSetDefaultFirstInterface_Click(object sender, EventArgs e)
        {
            // The first and last entries of `TimeSlots` are reset for interfaces 1 and 2. Each
            // handler then refreshes its own grid.
            _viewModel.ChangeLineInterfaceTimeSlotDefault(TimeSlots.FirstOrDefault());
            UpdateTimeSlots(1);
            dtGrdVwFirstInterfaceTimeSlot.Refresh();
        }

        private void btnSetDefaultSecondInterface_Click(object sender, EventArgs e)
        {
            _viewModel.ChangeLineInterfaceTimeSlotDefault(TimeSlots.LastOrDefault());
            UpdateTimeSlots(2);
            dtGrdVwSecondInterfaceTimeSlot.Refresh();
        }

        private void dataGridViewMatrix_MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // Nothing changes without a line interface block or on header cells. Otherwise the
            // view model updates the matrix at that row and column, and only that cell is
            // repainted.
            if (LineInterfaceBlock == null || e.ColumnIndex < 0 || e.RowIndex < 0)
                return;

            _viewModel.ChangeLineInterfaceMatrixCommand(MatrixCommand, e.RowIndex, e.ColumnIndex);
            ((DataGridViewMatrix)sender).InvalidateMatrixCell(e.ColumnIndex, e.RowIndex);

            // Stores the new count of user commands in `userCommandCount` after each change.
            userCommandCount = MatrixCommand.UserCommands.Count;
        }

        private void nbLoopbackTimeThresHold_Validating(object sender, CancelEventArgs e)
        {
            NumericUpDown cur = (NumericUpDown)sender;
            // An empty text box is given back the control's current value, so the field never
            // stays blank after validation.
            if (string.IsNullOrEmpty(cur.Text))
            {
                cur.Text = cur.Value.ToString(CultureInfo.CurrentCulture);
            }
        }

        private void dtGrdViewCommandsLineInterface_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            // Only the transfer duration column of the first command grid is parsed here; all
            // other cells use the default parsing.
            if (e.ColumnIndex != clmnTransferDuration.Index || e.RowIndex < 0)
                return;

            var dataGrid = (DataGridView)sender;
            int number;
            // Text that is not a whole number in the current culture cancels the edit and keeps
            // the old value.
            if (!int.TryParse((string)e.Value, NumberStyles.Number, CultureInfo.CurrentCulture, out number))
            {
                dataGrid.CancelEdit();
                return;
            }
            int MinValue = (int)_viewModel.CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Min;
            int MaxValue = (int)_viewModel.CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Max;
            // Clamps the value to the tracking-command duration limits. For example, with limits
            // 10–1000, input 5000 becomes 1000 and input 3 becomes 10. Setting `ParsingApplied`
            // makes the grid use this value as it is.
            e.Value = Math.Min(MaxValue, Math.Max(MinValue, number));

            e.ParsingApplied = true;
        }



        #endregion
    }
}
