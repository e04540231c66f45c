/*
 * Keeps the line interface settings form and its view model in step for two line interfaces. The
 * change handlers read one control, pass its value with an interface or part index to a _viewModel
 * Change method, and some then refresh dependent controls. The public Update methods do the
 * reverse, copying GeneralParams, CommandSetParams, TimeSlots, SfpModules and the matrix commands
 * back into the controls and grids. Index 0 is the first interface and index 1 the second.
 * Per-part controls are stored interleaved, so list slot i belongs to set i % 2, part i / 2. Each
 * Update method except UpdateMatrixCommandSettings returns at once while its source collection is
 * null.
 */
using System;
using System.Drawing;
using System.Linq;
using Syrotec.AltFXtension;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.Properties;
using CzgImos2 = Melrevio.CZGLib.CZG2.Matrix.CzgImos2;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm
    {

        #region inherited

        /// <summary>
        /// Clears the view model's CzgConfig and CommandManager before the base teardown runs, so
        /// the view model holds neither reference afterwards.
        /// </summary>
        protected override void OnUninitalizing()
        {
            _viewModel.CzgConfig = null;
            _viewModel.CommandManager = null;
            base.OnUninitalizing();
        }
        #endregion

        #region layout
        private void OnLayout(object sender, LayoutEventArgs e)
        {
        }

        #endregion

        #region First line interface handlers

        private void cbEnableLineInterface_CheckedChanged(object sender, EventArgs e)
        {
            var checkedState = cbEnableLineInterface.Checked;
            // Stores the flag for interface 0, then reloads the general parameter controls and
            // their enabled states so the rest of the panel follows the checkbox.
            _viewModel.ChangeEnableLineInterface(GeneralParams[0], checkedState);
            UpdateGeneralParameters();
            UpdateEnableLineInterfaceParameters();
        }

        private void cbTypeLineInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedIndex is cast straight to the enum, so the combo's item order must match the
            // enum values; with no selection, -1 becomes an undefined enum value instead of an
            // error.
            var type = (LineInterfaceData.TypeLineInterface)cbTypeLineInterface.SelectedIndex;
            _viewModel.ChangeTypeLineInterface(GeneralParams[0], type);
            // After a type change, the read-only rows of the first time-slot grid are recomputed
            // starting at row 0, and then the enabled states of the general parameters are
            // refreshed.
            SetReadOnlyRows(dtGrdVwFirstInterfaceTimeSlot, 0);
            UpdateEnableGeneralParameters();
        }

        private void cbSyncLineInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedIndex = cbSyncLineInterface.SelectedIndex;
            _viewModel.ChangeSyncLineInterface(GeneralParams[0], selectedIndex);
        }


        private void cbEnableLoopbackTest_CheckedChanged(object sender, EventArgs e)
        {
            var checkedState = cbEnableLoopbackTest.Checked;
            _viewModel.ChangeEnableLoopbackTest(GeneralParams[0], checkedState);
            // The threshold input can be edited only while the loopback test is checked.
            nbLoopbackTimeThresHold.Enabled = checkedState;
        }

        private void nbLoopbackTimeThresHold_ValueChanged(object sender, EventArgs e)
        {
            // Casting decimal to int truncates toward zero, so a fractional value such as 3.7 is
            // stored as 3.
            var value = (int)nbLoopbackTimeThresHold.Value;
            _viewModel.ChangeTimeThresHold(GeneralParams[0], value);
        }

        private void cbSpeed_SelectedIndexChanged(object sender, EventArgs e)
        {
            // SelectedValue is unboxed to int, so the combo must be bound to integer values. With
            // no selection, a null SelectedValue throws NullReferenceException; a value of another
            // type throws InvalidCastException.
            var value = (int)cbSpeed.SelectedValue;
            _viewModel.ChangeSpeed(GeneralParams[0], value);
            UpdateEnableGeneralParameters();
        }

        private void cbDataBytes_SelectedIndexChanged(object sender, EventArgs e)
        {
            // Same unboxing rule as the speed combo: the data-byte combo must be bound to int
            // values.
            var value = (int)cbDataBytes.SelectedValue;
            _viewModel.ChangeDataBytes(GeneralParams[0], value);
        }

        private void cbControlParity_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = cbControlParity.SelectedIndex;
            // The raw index is passed on, including -1 when nothing is selected.
            _viewModel.ChangeControlParity(GeneralParams[0], selectedIndex);
        }

        private void cbTypeInterface_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = cbTypeInterface.SelectedIndex;
            _viewModel.ChangeTypeInterface(GeneralParams[0], selectedIndex);
        }
        #endregion

        #region Second line interface handlers

        private void cbEnableLineInterfaceTwo_CheckedChanged(object sender, EventArgs e)
        {
            // Same steps as the first-interface section, applied to GeneralParams[1] and the
            // second group of controls; the two sections have to be edited together.
            var checkedState = cbEnableLineInterfaceTwo.Checked;
            _viewModel.ChangeEnableLineInterface(GeneralParams[1], checkedState);
            UpdateGeneralParameters();
            UpdateEnableLineInterfaceParameters();
        }

        private void cbTypeLineInterfaceTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var type = (LineInterfaceData.TypeLineInterface)cbTypeLineInterfaceTwo.SelectedIndex;
            _viewModel.ChangeTypeLineInterface(GeneralParams[1], type);
            // The second interface's type change recomputes read-only rows in the second time-slot
            // grid, not the first.
            SetReadOnlyRows(dtGrdVwSecondInterfaceTimeSlot, 0);
            UpdateEnableGeneralParameters();
        }

        private void cbSyncLineInterfaceTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var selectedIndex = cbSyncLineInterfaceTwo.SelectedIndex;
            _viewModel.ChangeSyncLineInterface(GeneralParams[1], selectedIndex);
        }


        private void cbEnableLoopbackTestTwo_CheckedChanged(object sender, EventArgs e)
        {
            // Reads cbEnableLoopbackTestInterfTwo and enables nbLoopbackTimeThresHoldInterfTwo,
            // the InterfTwo controls rather than ones named after this handler.
            var checkedState = cbEnableLoopbackTestInterfTwo.Checked;
            _viewModel.ChangeEnableLoopbackTest(GeneralParams[1], checkedState);
            nbLoopbackTimeThresHoldInterfTwo.Enabled = checkedState;
        }

        private void nbLoopbackTimeThresHoldTwo_ValueChanged(object sender, EventArgs e)
        {
            var value = (int)nbLoopbackTimeThresHoldInterfTwo.Value;
            _viewModel.ChangeTimeThresHold(GeneralParams[1], value);
        }

        private void cbSpeedTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var value = (int)cbSpeedInterfTwo.SelectedValue;
            _viewModel.ChangeSpeed(GeneralParams[1], value);
            UpdateEnableGeneralParameters();
        }

        private void cbDataBytesTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            var value = (int)cbDataBytesInterfTwo.SelectedValue;
            _viewModel.ChangeDataBytes(GeneralParams[1], value);
        }

        private void cbControlParityTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = cbControlParityTwo.SelectedIndex;
            _viewModel.ChangeControlParity(GeneralParams[1], selectedIndex);
        }

        private void cbTypeInterfaceTwo_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedIndex = cbTypeInterfaceTwo.SelectedIndex;
            _viewModel.ChangeTypeInterface(GeneralParams[1], selectedIndex);
        }

        #endregion

        #region Command sets

        private void cbEnableCmdTrans_CheckedChanged(object sender, EventArgs e)
        {
            // Each command-set control's Tag holds its index in the matching control list. Even
            // tags edit CommandSetParams[0], odd tags edit CommandSetParams[1], and tag / 2 is the
            // part, so tag 5 edits part 2 of set 1. A null Tag throws NullReferenceException and
            // non-numeric text throws FormatException.
            int num = int.Parse(((CheckBox)sender).Tag.ToString());
            var checkedState = cbEnablCmdTransmList[num].Checked;
            _viewModel.ChangeEnableCmdTransm(CommandSetParams[num % 2], checkedState, num / 2);
        }

        private void cbEnableCmdRec_CheckedChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((CheckBox)sender).Tag.ToString());
            var checkedState = cbEnablCmdRecList[num].Checked;
            _viewModel.ChangeEnableCmdRec(CommandSetParams[num % 2], checkedState, num / 2);
        }

        private void nbAddrTrans_ValueChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((NumericUpDown)sender).Tag.ToString());
            // The NumericUpDown value is truncated to int before it is stored; the set and part
            // come from the Tag as in the checkbox handlers.
            var value = (int)nbTransmAddrList[num].Value;
            _viewModel.ChangeTransmAddr(CommandSetParams[num % 2], value, num / 2);
        }

        private void nbAddrRec_ValueChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((NumericUpDown)sender).Tag.ToString());
            var value = (int)nbRecAddrList[num].Value;
            _viewModel.ChangeRecAddr(CommandSetParams[num % 2], value, num / 2);
        }

        private void cbCmdCount_SelectedIndexChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((ComboBox)sender).Tag.ToString());
            int selectedIndex = cbCmdCntList[num].SelectedIndex;
            // Only the item index is stored. UpdateCommandSetParameters maps any positive stored
            // count back to item 1, so this combo is expected to have two items.
            _viewModel.ChangeCmdCount(CommandSetParams[num % 2], selectedIndex, num / 2);
        }

        private void cbReservCmd_SelectedIndexChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((ComboBox)sender).Tag.ToString());
            int selectedIndex = cbCmdReservList[num].SelectedIndex;
            _viewModel.ChangeCmdReserv(CommandSetParams[num % 2], selectedIndex, num / 2);
            // Of the command-set handlers, only the reserve choice also refreshes the enabled
            // state of the command-set controls.
            UpdateEnableCommandSetParameters();
        }

        private void nbReservAddrTrans_ValueChanged(object sender, EventArgs e)
        {
            int num = int.Parse(((NumericUpDown)sender).Tag.ToString());
            var value = (int)nbTransmAddrReservList[num].Value;
            _viewModel.ChangeTransAddrReserv(CommandSetParams[num % 2], value, num / 2);
        }

        #region Parameters command sets

        /// <summary>
        /// Loads every command-set value from CommandSetParams into the interleaved control lists,
        /// then hides the parameter section and refreshes enabled states once all values are in
        /// place.
        /// </summary>
        public void UpdateCommandSetParameters()
        {
            if (CommandSetParams == null)
                return;
            // Each control list must hold at least MaxPartCount * 2 entries. With MaxPartCount 4,
            // i runs from 0 to 7, and i = 3 loads part 1 of set 1.
            for (int i = 0; i < CzgConfig.UpaskInterfaceSettings.MaxPartCount * 2; i++)
            {
                var commandSet = CommandSetParams[i % 2];
                int partIndex = i / 2;
                cbEnablCmdTransmList[i].Checked = commandSet.EnableCmdTransm_Param[partIndex].Value;
                cbEnablCmdRecList[i].Checked = commandSet.EnableCmdRec_Param[partIndex].Value;
                // NumericUpDown.Value throws ArgumentOutOfRangeException outside Minimum..Maximum,
                // so stored addresses must lie within each control's range.
                nbTransmAddrList[i].Value = commandSet.TransmAddr_Param[partIndex].Value;
                nbRecAddrList[i].Value = commandSet.RecAddr_Param[partIndex].Value;
                // Collapses the count to two items: any positive value selects item 1, and zero or
                // a negative value selects item 0, so a stored 3 shows as item 1.
                cbCmdCntList[i].SelectedIndex = commandSet.CmdCount_Param[partIndex].Value > 0 ? 1 : 0;
                // The stored reserve value is used directly as the item index, so it must be -1 or
                // less than the item count, or ComboBox throws ArgumentOutOfRangeException.
                cbCmdReservList[i].SelectedIndex = commandSet.CmdReserv_Param[partIndex].Value;
                nbTransmAddrReservList[i].Value = commandSet.TransAddrReserv_Param[partIndex].Value;
                nbRecAddrReservList[i].Value = commandSet.RecAddrReserv_Param[partIndex].Value;
            }
            CommandSetParamVisible(false);
            UpdateEnableCommandSetParameters();
        }

        #endregion


        /// <summary>
        /// Rebinds the command grids, restoring the column, scroll and bound-command tooltips, then
        /// sets the duration inputs and splits the free height between the two group boxes.
        /// lineInterface 0 refreshes both grids, 1 only the first and 2 only the second, because of
        /// the &lt; 2 and % 2 tests below.
        /// </summary>
        public void UpdateCommandSettings(int lineInterface = 0)
        {
            if (GeneralParams == null) return;
            // Measured on the first grid before any rebinding; this one result decides scroll
            // restoring for both grids.
            bool isSignalCountChanged = LineInterfaceBlock.SignalsCount != dtGrdViewCommandsLineInterface.RowCount;
            if (lineInterface < 2)
            {
                var currentCellClmnIndex = dtGrdViewCommandsLineInterface.CurrentCell?.ColumnIndex ?? 0;
                var firstDisplayedScrollingRowIndex = dtGrdViewCommandsLineInterface.FirstDisplayedScrollingRowIndex;
                // Clearing DataSource first makes the next assignment a real change, so the grid
                // is rebuilt from the current list.
                dtGrdViewCommandsLineInterface.DataSource = null;
                dtGrdViewCommandsLineInterface.DataSource = _viewModel.LineInterfaceCommands[0];
                // The old scroll position is restored only if rebinding moved it, it was past the
                // first row, and the signal count has not changed.
                if (dtGrdViewCommandsLineInterface.FirstDisplayedScrollingRowIndex != firstDisplayedScrollingRowIndex
                    && firstDisplayedScrollingRowIndex > 0 && !isSignalCountChanged)
                    dtGrdViewCommandsLineInterface.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                // Keeps the previous column but takes the row from the rebound grid's current
                // cell, falling back to row 0.
                dtGrdViewCommandsLineInterface.CurrentCell = dtGrdViewCommandsLineInterface[currentCellClmnIndex, dtGrdViewCommandsLineInterface.CurrentCell?.RowIndex ?? 0];

                // For each signal row, lists the user commands bound to interface 0 at that
                // transmitter index as 1-based index and name lines; rows with no binding get no
                // tooltip set here.
                Enumerable.Range(0, LineInterfaceBlock.SignalsCount).Each(num =>
                {
                    var list = MatrixCommand.UserCommands.Where(x => x.LineInterface == 0 && x.TransmitterCommandIndex == num).ToList();
                    if (list.Any())
                        dtGrdViewCommandsLineInterface[clmnInputBinding.Index, num].ToolTipText = Resources.LineInterface_SignalBinding + "\n" +
                                                                                                  string.Join("\n", list.Select(s => $"{s.UserCommand.Index + 1}: {s.UserCommand.Name}").ToList());
                });
                // Discards any cell edit left open by the rebinding.
                dtGrdViewCommandsLineInterface.CancelEdit();
            }
            if (lineInterface % 2 == 0)
            {
                var currentCellClmnIndex = dtGrdViewCommandsSecondLineInterface.CurrentCell?.ColumnIndex ?? 0;
                var firstDisplayedScrollingRowIndex = dtGrdViewCommandsSecondLineInterface.FirstDisplayedScrollingRowIndex;
                dtGrdViewCommandsSecondLineInterface.DataSource = null;
                dtGrdViewCommandsSecondLineInterface.DataSource = _viewModel.LineInterfaceCommands[1];
                if (dtGrdViewCommandsSecondLineInterface.FirstDisplayedScrollingRowIndex != firstDisplayedScrollingRowIndex
                    && firstDisplayedScrollingRowIndex > 0 && !isSignalCountChanged)
                    dtGrdViewCommandsSecondLineInterface.FirstDisplayedScrollingRowIndex = firstDisplayedScrollingRowIndex;
                dtGrdViewCommandsSecondLineInterface.CurrentCell = dtGrdViewCommandsSecondLineInterface[currentCellClmnIndex, dtGrdViewCommandsSecondLineInterface.CurrentCell?.RowIndex ?? 0];

                Enumerable.Range(0, LineInterfaceBlock.SignalsCount).Each(num =>
                {
                    var list = MatrixCommand.UserCommands.Where(x => x.LineInterface == 1 && x.TransmitterCommandIndex == num).ToList();
                    if (list.Any())
                        dtGrdViewCommandsSecondLineInterface[clmnInputBinding.Index, num].ToolTipText = Resources.LineInterface_SignalBinding + "\n" +
                                                                                              string.Join("\n", list.Select(s => $"{s.UserCommand.Index + 1}: {s.UserCommand.Name}").ToList());
                });
                dtGrdViewCommandsSecondLineInterface.CancelEdit();
            }
            // Uses the first and last GeneralParams entries, and falls back to the
            // transfer-duration limit minimum when the collection is empty.
            udDurationAllCommandLine1.Value = (decimal)(GeneralParams.FirstOrDefault()?.TransferDurationAllCommand ?? CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Min);
            udDurationAllCommandLine2.Value = (decimal)(GeneralParams.LastOrDefault()?.TransferDurationAllCommand ?? CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Min);
            // Splits the height left beside the command table. With Height 800 and a table height
            // of 200, (800 - 200 - 26) / 2 = 287, so enabled boxes get 288 and 286.
            var maxCommandSettingsHeight = (Height - pnCommandTable.Height - 26) / 2;
            var minSettingsHeight = gbSecondInterfaceCommand.MinimumSize.Height;
            // Indexes GeneralParams[0] and [1] directly, so at least two entries must exist; a
            // disabled interface collapses to the second box's MinimumSize height.
            gbFirstInterfaceCommand.Height = GeneralParams[0].EnableLineInterface
                         ? maxCommandSettingsHeight + 1 //добавляем 1, чтобы возникала разница высот и доступности при ресайзе
                         : minSettingsHeight;
            gbSecondInterfaceCommand.Height = GeneralParams[1].EnableLineInterface
                         ? maxCommandSettingsHeight - 1 //добавляем 1, чтобы возникала разница высот и доступности при ресайзе
                         : minSettingsHeight;
        }

        /// <summary>
        /// Rebuilds MatrixCommand's transmitter, receiver and IMOS lists from the enabled
        /// interfaces, reloads the output blocks, and reloads inputs and cell colours only when the
        /// cached counts differ.
        /// </summary>
        public void UpdateMatrixCommandSettings()
        {

            if (MatrixCommand is null || (!GeneralParams[0].EnableLineInterface && !GeneralParams[1].EnableLineInterface))
                return;
            bool isFirstInterfaceEnabled = GeneralParams[0].EnableLineInterface;
            bool isSecondInterfaceEnabled = GeneralParams[1].EnableLineInterface;

            // Keeps IMOS entries whose discrete signal is a transmitter of an enabled interface;
            // the runtime type test picks the interface.
            MatrixCommand.TransmitterCommands = CzgConfig.Matrix.ImosList
                .Where
                (
                    x => (isFirstInterfaceEnabled && x.DiscreteSignal is CzgTransmitterLineIface1DiscreteSignal) ||
               (isSecondInterfaceEnabled && x.DiscreteSignal is CzgTransmitterLineIface2DiscreteSignal)
                )
                .ToList();

            // The non-short-circuit & evaluates both operands, but it gives the same result as &&
            // here.
            MatrixCommand.ReceiverCommands = CzgConfig.Matrix.ImosList
                .Where
                (
                    x => (x.DiscreteSignal is CzgReceiverLineIface1DiscreteSignal & isFirstInterfaceEnabled) ||
                    (x.DiscreteSignal is CzgReceiverLineIface2DiscreteSignal & isSecondInterfaceEnabled)
                )
                .ToList();

            // Union with default equality drops entries already in the receiver list. The added
            // entries are used by the matrix, are not CP signals, and are not line interface
            // signals.
            MatrixCommand.ImosCommands = MatrixCommand.ReceiverCommands
                .Union(CzgConfig.Matrix.ImosList.Where(imos => imos.IsCPSignal == false && imos.UsedByMatrixCommand && !(imos.DiscreteSignal is CzgLineInterfaceDiscreteSignal)))
                .ToList();

            // Without at least one IMOS command and one transmitter command there is no matrix to
            // show, so the method stops before touching the grid.
            if (MatrixCommand.ImosCommands == null || !MatrixCommand.ImosCommands.Any() ||
                MatrixCommand.TransmitterCommands == null || !MatrixCommand.TransmitterCommands.Any()) return;

            // Output blocks are reloaded on every pass that gets this far; only the input reload
            // below is skipped when nothing changed.
            ReloadMatrixOutputBlocks();

            // Input reload is skipped only if the user command count, the part signal count and
            // the receiver list size all match the cached values.
            if (userCommandCount == MatrixCommand.UserCommands.Count && (partSignalCount == LineInterfaceBlock.PartSignalCount && _receiverCommandList.Count == MatrixCommand.ImosCommands.Count))
                return;

            partSignalCount = LineInterfaceBlock.PartSignalCount;
            ReloadMatirxInputs();

            // Grid cell [col, row] maps to matrix cell (row - 1, col - 1); read-only cells get the
            // shared read-only colour and the rest white.
            Enumerable.Range(1, dataGridViewMatrix.MatrixColumnsCount).Each(col => Enumerable.Range(1, dataGridViewMatrix.MatrixRowsCount).Each(row =>
                    dataGridViewMatrix.DataGridView[col, row].Style.BackColor =
                    _viewModel.GetMatrixCellReadOnly(row - 1, col - 1)
                        ? Features.ReadOnlyCellBackColor : Color.White));

            // Cached last, so the next call compares against the command count that these inputs
            // were built from.
            userCommandCount = MatrixCommand.UserCommands.Count;
        }

        /// <summary>
        /// Fills the time-slot grids. lineInterface 0 means both, otherwise it is the 1-based
        /// interface; a negative rowIndex means every row, otherwise only that row and the one
        /// above are redrawn.
        /// </summary>
        public void UpdateTimeSlots(int lineInterface = 0, int rowIndex = -1)
        {
            if (GeneralParams == null) return;
            var clmnCount = CzgConfig.UpaskInterfaceSettings.MaxPartCount;
            // Integer division gives whole parts of 16 signals: 40 signals gives partCount 2.
            var partCount = LineInterfaceBlock.SignalsCount / 16;
            // These flags come from the configuration's first and last line interfaces, not from
            // GeneralParams.
            var isFirstInterfaceEnabled = CzgConfig.UpaskInterfaceSettings.LineInterfaces
                .FirstOrDefault()?.GeneralParams.EnableLineInterface ?? false;
            var isSecondInterfaceEnabled = CzgConfig.UpaskInterfaceSettings.LineInterfaces
                .LastOrDefault()?.GeneralParams.EnableLineInterface ?? false;
            foreach (var timeSlot in TimeSlots)
            {
                var interfIndex = timeSlot.LineInterfaceIndex;
                if (lineInterface != interfIndex + 1 && lineInterface != 0) continue;
                int i = 1;
                // With rowIndex 5, rows 4 and 5 are refilled; with rowIndex 0, only row 0.
                var numRowEnd = rowIndex < 0 ? timeSlot.Count : rowIndex + 1;
                var numRowStart = Math.Max(rowIndex - 1, 0);
                var isFirstInterface = interfIndex == 0;
                // Column layout: 0 is the row number, 1..clmnCount are part commands, clmnCount +
                // 1 is telemechanics, followed by clmnCount first-reserve columns and clmnCount
                // second-reserve columns.
                var dt = isFirstInterface ? dtGrdVwFirstInterfaceTimeSlot : dtGrdVwSecondInterfaceTimeSlot;
                var currentCellClmnIndex = dt.CurrentCell?.ColumnIndex ?? 0;
                //выделяем данные
                dt.RowCount = timeSlot.Count;
                // Parts whose set-0 reserve value equals interfIndex + 1 are cached per interface.
                var firstReservCommands = _firstReservCommands[interfIndex] =
                    Enumerable.Range(0, partCount)
                        .Where(x => CommandSetParams[0].CmdReserv_Param[x].Value == interfIndex + 1).ToList();
                // Set 1 matches LineInterfaceCount - interfIndex. With two interfaces, interface 0
                // matches 2 and interface 1 matches 1.
                var secondReservCommands = _secondReservCommands[interfIndex] =
                  Enumerable.Range(0, partCount)
                        .Where(x => CommandSetParams[1].CmdReserv_Param[x].Value == CzgConfig.UpaskInterfaceSettings.LineInterfaceCount - interfIndex).ToList();
                //отображаем лишние столбцы
                Enumerable.Range(1, clmnCount).Each(ind => dt.Columns[ind++].Visible = partCount + 1 >= ind);
                // In the line above, the index is taken before ind++ raises ind, so part column
                // ind is visible exactly when ind <= partCount; with partCount 2 and clmnCount 4,
                // columns 1 and 2 show and 3 and 4 hide.
                dt.Columns[clmnCount + 1].Visible = GeneralParams[interfIndex].Speed > 0; //телемеханический сигнал
                // A reserve column shows only when its part is in the reserve list and the
                // interface flag is set.
                Enumerable.Range(0, clmnCount).Each(ind => dt.Columns[clmnCount + 2 + ind].Visible
                    = firstReservCommands.Contains(ind) & isFirstInterfaceEnabled); //первый резервный сигнал
                Enumerable.Range(0, clmnCount).Each(ind => dt.Columns[2 * clmnCount + 2 + ind].Visible
                    = secondReservCommands.Contains(ind) & isSecondInterfaceEnabled); //второй резервный сигнал
                dt.EndEdit();
                //заполняем строки
                for (int row = numRowStart; row < numRowEnd; row++)
                {
                    // The first column shows the 1-based row number.
                    dt[0, row].Value = row + 1;
                    i = 1;
                    // Fills only the partCount visible part columns; the hidden ones keep whatever
                    // they held.
                    for (; !(i > partCount); i++)
                        dt[i, row].Value = timeSlot[row].Commands_Param[i - 1].Value;
                    dt[clmnCount + 1, row].Value = timeSlot[row].Telemehanic; //телемеханический сигнал
                    // Reserve values are written for all clmnCount parts, hidden columns included.
                    Enumerable.Range(0, clmnCount).Each(col => dt[clmnCount + 2 + col, row].Value =
                        timeSlot[row].FirstReservCommands_Param[col].Value); //первый резервный сигнал
                    Enumerable.Range(0, clmnCount).Each(col => dt[2 * clmnCount + 2 + col, row].Value =
                        timeSlot[row].SecondReservCommands_Param[col].Value); //второй резервный сигнал
                }
                // Enabled states are reapplied only on a full refresh, not on a one-row update.
                if (rowIndex < 0) SetEnabledTimeSlotParameters(interfIndex);
                // Falls back to column 1 when the saved column is now hidden, and to row 1 when
                // there is no current cell.
                dt.CurrentCell = dt[dt.Columns[currentCellClmnIndex].Visible ? currentCellClmnIndex : 1, dt.CurrentCell?.RowIndex ?? 1];
                dt.InvalidateCell(dt.CurrentCell.ColumnIndex, dt.CurrentCell.RowIndex);
            }
            // Same height split as the command boxes, measured against the time-slot settings
            // panel.
            var maxTimeSlotHeight = (Height - pnSettingsTimeSlot.Height - 26) / 2;
            var minSettingsHeight = gbSecondInterfaceCommand.MinimumSize.Height;
            gbFirstInterfaceTimeSlots.Height = GeneralParams[0].EnableLineInterface 
                ? maxTimeSlotHeight + 1 //добавляем 1, чтобы возникала разница высот и доступности при ресайзе
                : minSettingsHeight;
            gbSecondInterfaceTimeSlots.Height = GeneralParams[1].EnableLineInterface
                ? maxTimeSlotHeight - 1 //добавляем 1, чтобы возникала разница высот и доступности при ресайзе
                : minSettingsHeight;
        }

        #endregion

        /// <summary>
        /// Copies both SFP modules into the controls. The loop's assignments run between
        /// UnInitializeSFPModuleControlEvents and InitializeSFPModuleControlEvents, while the two
        /// DDM checkboxes are set before that window.
        /// </summary>
        public void UpdateSFPModuleParameters(int lineInterface = 0)
        {
            if (SfpModules == null) return;
            cbFirstInOutFunction.Checked = 
            SfpModules[0].DDMInOutFunctionEnabled;
            cbSecondInOutFunction.Checked = 
            SfpModules[1].DDMInOutFunctionEnabled;
            UnInitializeSFPModuleControlEvents();
            // Controls are interleaved like the command sets: i % 2 is the module and i / 2 the
            // parameter, so i = 5 is parameter 2 of module 1.
            for (int i = 0; i < CzgConfig.UpaskInterfaceSettings.SfpModuleCount * 2; i++)
            {
                int moduleIndex = i % 2, parameterIndex = i / 2;
                cbControlList[i].Checked = SfpModules[moduleIndex].SfpParameterList[parameterIndex].Control;
                cbSettingList[i].SelectedIndex = SfpModules[moduleIndex].SfpParameterList[parameterIndex].Setting;
                // Thresholds are cast to decimal and must lie within each NumericUpDown's
                // Minimum..Maximum, or the assignment throws ArgumentOutOfRangeException.
                nbThresHoldUpErrList[i].Value = (decimal)(SfpModules[moduleIndex].SfpParameterList[parameterIndex].ThresHoldUpErr);
                nbThresHoldDownErrList[i].Value = (decimal)(SfpModules[moduleIndex].SfpParameterList[parameterIndex].ThresHoldDownErr);
                nbThresHoldUpWarnList[i].Value = (decimal)(SfpModules[moduleIndex].SfpParameterList[parameterIndex].ThresHoldUpWarn);
                nbThresHoldDownWarnList[i].Value = (decimal)(SfpModules[moduleIndex].SfpParameterList[parameterIndex].ThresHoldDownWarn);
            }
            // Enabled states are applied after the handlers are restored, once every value is
            // loaded.
            InitializeSFPModuleControlEvents();
            UpdateEnableSfpModuleParameters();
        }

    }
}
