/*
 * Handles editing for a block view: paste, copy, clear and rename from a shared context menu over
 * the block-bit grid and the switchgear-control grid, plus the impulse-mode, settings-template,
 * age-limit and preset controls. An edit in the switchgear grid passes through three handlers in
 * order. CellParsing turns typed text into names, limited doubles, physical values or programmable
 * values. CellValidating range-checks the value through DataGridViewSwitchgearControlValidator.
 * CellEndEdit compares the result with the row's module, writes any change through ExecuteCommand
 * and then refreshes the block view. Pasting hands these same handlers to
 * ClipboardToDataGridViewInserter inside BeginBatchChanging/EndBatchChanging on the block list,
 * and right-click handlers move the selection before the shared menu's Opening handler sets which
 * items are on.
 */
#region
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.LZG2;
using Settings = Melrevio.CZGForms.Properties.Settings;
#endregion

using Action = Crad.Windows.Forms.Actions.Action;

namespace Melrevio.CZGForms
{
    public partial class BlocksView2 : CzgDocumentView2
    {
        #region Events

        /// <summary>
        /// Pastes clipboard text into whichever grid is shown and has a current cell, starting at
        /// that cell's column. The block-bit grid is tried first and its branch returns, so the
        /// switchgear grid is only filled when the block-bit panel is hidden or has no current
        /// cell.
        /// </summary>
        private void toolStripMenuItemInsert_Click(object sender, EventArgs e)
        {
            if (panelBlockBits.Visible && dataGrdVwBlockBits.CurrentCell != null)
            {
                var startCute = dataGrdVwBlockBits.CurrentCell.ColumnIndex;

                ((CZGComponent)CZGConfig.BlockList).BeginBatchChanging();
                // In _isVInputOpKeys mode the block-bit paste also gets
                // dataGrdVwBlockBits_clipboardContentValidator to check the clipboard content;
                // otherwise that last argument is null and only the per-cell validator is passed.
                if (_isVInputOpKeys)
                {
                    ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dataGrdVwBlockBits,
                                                                                                                            dataGrdVwBlockBits_CellEndEdit,
                                                                                                                            startCute,
                                                                                                                            true,
                                                                                                                            false,
                                                                                                                            true,
                                                                                                                            1,
                                                                                                                            null,
                                                                                                                            DataGrdVwBlockBitsCellValidator,
                                                                                                                            dataGrdVwBlockBits_clipboardContentValidator);
                }
                else
                {
                    ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dataGrdVwBlockBits,
                                                                                                                            dataGrdVwBlockBits_CellEndEdit,
                                                                                                                            startCute,
                                                                                                                            true,
                                                                                                                            false,
                                                                                                                            true,
                                                                                                                            1,
                                                                                                                            null,
                                                                                                                            DataGrdVwBlockBitsCellValidator,
                                                                                                                            null);
                }

                ((CZGComponent)CZGConfig.BlockList).EndBatchChanging();
                // Returning here keeps one paste from also reaching the switchgear grid.
                return;
            }

            if (dataGridViewSwitchgearControl.Visible && dataGridViewSwitchgearControl.CurrentCell != null)
            {
                var startCute = dataGridViewSwitchgearControl.CurrentCell.ColumnIndex;

                ((CZGComponent)CZGConfig.BlockList).BeginBatchChanging();

                // The switchgear paste passes the grid's full column count and
                // dataGridViewSwitchgearControl_CellParsing, so pasted text is handed the same
                // parser and DataGridViewSwitchgearControlValidator as typed edits, along with
                // dataGridViewSwitchgearControl_CellEndEdit, all inside the batch opened just
                // above.
                ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dataGridViewSwitchgearControl,
                                                                                                                        dataGridViewSwitchgearControl_CellEndEdit,
                                                                                                                        startCute,
                                                                                                                        false,
                                                                                                                        true,
                                                                                                                        true,
                                                                                                                        dataGridViewSwitchgearControl.ColumnCount,
                                                                                                                        dataGridViewSwitchgearControl_CellParsing,
                                                                                                                        DataGridViewSwitchgearControlValidator,
                                                                                                                        null);

                ((CZGComponent)CZGConfig.BlockList).EndBatchChanging();
            }
        }

        /// <summary>
        /// Copies whole cells from the switchgear grid when it is visible, and only otherwise
        /// copies names from the block-bit grid; with neither shown nothing happens.
        /// </summary>
        private void toolStripMenuItemCopy_Click(object sender, EventArgs e)
        {
            if (dataGridViewSwitchgearControl.Visible)
            {
                ClipboardToDataGridViewInserter.CopyCellsToClipBoard(dataGridViewSwitchgearControl);
            }
            else if (panelBlockBits.Visible)
            {
                ClipboardToDataGridViewInserter.CopyNamesToClipBoard(dataGrdVwBlockBits);
            }
        }

        private void toolStripMenuItemDelete_Click(object sender, EventArgs e)
        {
            // Очищаем элементы в DataGridView
            if (contextMenuStripBlockBit.SourceControl is DataGridView dgv)
            {
                // Clears the block bits once per distinct row that has a selected cell in the grid
                // the menu was opened on, so a row with three selected cells is cleared once; the
                // parameters view is then rebuilt to show the result.
                ClearBlockBits(CurrentBlock, dgv.SelectedCells.Cast<DataGridViewCell>().Select(item => item.RowIndex).Distinct());
                UpdateCurrentBlockParametersView();
            }
        }

        /// <summary>
        /// Only a right click on a data row can move the selection; the handler also returns while
        /// the current cell is being edited and GetErrorMessage finds its text valid, leaving that
        /// edit in place.
        /// </summary>
        private void dataGrdVwBlockBits_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!(e.Button == MouseButtons.Right && e.RowIndex >= 0) ||
                (dataGrdVwBlockBits.CurrentCell != null) && dataGrdVwBlockBits.CurrentCell.IsInEditMode &&
                string.IsNullOrEmpty(GetErrorMessage(dataGrdVwBlockBits.CurrentCell.FormattedValue, dataGrdVwBlockBits.CurrentCell.RowIndex,
                                                                                                                        dataGrdVwBlockBits.CurrentCell.ColumnIndex)))
            {
                return;
            }

            // Right-clicking a cell outside the selection replaces the selection with that single
            // cell and makes it current, so the context menu acts on it; right-clicking inside an
            // existing selection keeps the multi-cell selection.
            if (!dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].Selected)
            {
                dataGrdVwBlockBits.ClearSelection();
                dataGrdVwBlockBits.CurrentCell = dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex];
                dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Writes the impulse-mode flag to the current virtual-inputs block; for any other block
        /// kind the handler does nothing.
        /// </summary>
        private void checkBoxImpulseMode_CheckedChanged(object sender, EventArgs e)
        {
            var viBlock = CurrentBlock as CzgVirtualInputsBlock;
            if (viBlock == null)
            {
                return;
            }

            viBlock.IsImpulseMode = checkBoxImpulseMode.Checked;

            // если выбрали режим без сохранения, то отвязываем КС от созданных для этого ВВ дискретов
            if (!checkBoxImpulseMode.Checked)
            {
                // Every switch control's off and on signal lists are scanned, and each slot
                // holding a recept circuit owned by this block is set to null rather than removed,
                // so the list length and the positions of the other signals stay the same.
                foreach (var s in CZGConfig.SwitchControls)
                {
                    CzgReceptBlockCircuit2 ircuit2;

                    for (var i = 0; i < s.OffSignalIndexes.Count; i++)
                    {
                        ircuit2 = s.OffSignalIndexes[i] as CzgReceptBlockCircuit2;
                        if (ircuit2 != null && ircuit2.Owner.Equals(viBlock))
                        {
                            s.OffSignalIndexes[i] = null;
                        }
                    }

                    for (var i = 0; i < s.OnSignalIndexes.Count; i++)
                    {
                        var blockCircuit2 = s.OnSignalIndexes[i] as CzgReceptBlockCircuit2;
                        if (blockCircuit2 != null && blockCircuit2.Owner.Equals(viBlock))
                        {
                            s.OnSignalIndexes[i] = null;
                        }
                    }
                }
            }
        }

        /// <summary>
        /// These three handlers pass copy, paste and clear straight to indicationBlockBitsView.
        /// </summary>
        private void ToolStripMenuItem_Copy_Click(object sender, EventArgs e)
        {
            indicationBlockBitsView.CopyNamesToClipBoard();
        }

        private void ToolStripMenuItem_Insert_Click(object sender, EventArgs e)
        {
            indicationBlockBitsView.InsertNamesFromClipBoard();
        }

        private void ToolStripMenuItemClearName_Click(object sender, EventArgs e)
        {
            indicationBlockBitsView.BlocksClear();
        }

        /// <summary>
        /// An ArgumentException raised while the grid pushes a cell value is handled by blanking
        /// that cell; other data errors leave the cell as it is.
        /// </summary>
        private void dataGrdVwBlockBits_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.Exception is ArgumentException)
            {
                dataGrdVwBlockBits[e.ColumnIndex, e.RowIndex].Value = null;
            }
        }

        /// <summary>
        /// An empty handler, once attached, keeps the grid from showing its default data-error
        /// dialog.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_DataError(object sender, DataGridViewDataErrorEventArgs e) { }
        /// <summary>
        /// Stores the chosen item, converted with Convert.ToInt32, as
        /// CZGConfig.Soft.SmvPackageAgeLimit, wrapped in ExecuteCommand with a resource text naming
        /// the change.
        /// </summary>
        private void cbAvailableAgePackets_SelectionChangeCommitted(object sender, EventArgs e)
            => ExecuteCommand(Melrevio.CZGLib.Properties.Resources.BlocksView2_cbAvailableAgePackets_SelectionChangeCommitted_ChangeAvailableAgePackets)
              .Action(() => CZGConfig.Soft.SmvPackageAgeLimit = Convert.ToInt32(cbAvailableAgePackets.SelectedItem));

        private void toolStripMenuItemSetBlocksName_Click(object sender, EventArgs e)
        {
            // Создаём группу блоков дискретных сигналов, с заданным именем
            if (contextMenuStripBlockBit.SourceControl is DataGridView dgv)
            {
                SetBlockCircuitsName(CurrentBlock, dgv);
            }

            // The parameters view is refreshed even when the menu was not opened over a grid.
            UpdateCurrentBlockParametersView();
        }

        private void dataGrdVwBlockBits_MouseDown(object sender, MouseEventArgs e)
        {
            // Before the menu can open it is enabled for a full license, and without one only when
            // the grid is not in _isVInputOpKeys mode.
            contextMenuStripBlockBit.Enabled = License == CzgGeneratorLicense.Full || (!_isVInputOpKeys);
        }

        /// <summary>
        /// Applies the template chosen in comboBoxSettingsTemplate to the current digital block;
        /// other block kinds are ignored.
        /// </summary>
        private void comboBoxSettingsTemplate_SelectedValueChanged(object sender, EventArgs e)
        {
            var currentBlock = CurrentBlock;
            if (!(currentBlock is CzgDigitalBlock block))
            {
                return;
            }

            // Any entry after the first makes the programmable columns read-only; the first entry
            // leaves them editable.
            SetProgrammableSettingsReadOnly(comboBoxSettingsTemplate.SelectedIndex > 0);

            // Привязываем приёмные сигналы
            CzgProgrammableValue setting = comboBoxSettingsTemplate.SelectedValue as CzgProgrammableValue;

            // The setting is null when the selected value is not a CzgProgrammableValue, and it is
            // passed on as null to ChangeReceptCircuits.
            ChangeReceptCircuits(block, setting);
            // A block flagged IsSwitchgearControl is refreshed with the switchgear view; the
            // null-forgiving cast assumes the flag matches the type.
            if ((block).IsSwitchgearControl)
            {
                UpdateSwitchgearControlBlock((block as CzgSwitchgearControlBlock)!);
            }
            else
            {
                // Обновляем форму
                UpdateBlockCircuits(block);
            }
        }

        private void SetProgrammableSettingsReadOnly(bool readOnly)
        {
            ProgrammableColumns.Each(x => x.ReadOnly = readOnly);
            // Invalidate forces a repaint so that cell styles tied to ReadOnly are redrawn at
            // once.
            dataGrdVwBlockBits.Invalidate();
        }

        #region SwitchgearControlBlock

        /// <summary>
        /// Sets item state each time the shared menu opens. The source grid decides Insert, while
        /// group-setting visibility always reads the switchgear grid's selection.
        /// </summary>
        private void contextMenuStripBlockBit_Opening(object sender, CancelEventArgs e)
        {
            var sourceControlDtgw = contextMenuStripBlockBit.SourceControl as DataGridView;

            // Insert needs a current cell that is not read-only in the grid the menu was opened
            // on; the null-conditional disables it when the source is not a grid.
            toolStripMenuItemInsert.Enabled = sourceControlDtgw?.CurrentCell != null && !sourceControlDtgw.CurrentCell.ReadOnly;

            List<int> cellsWithProgrammableValue = dataGridViewSwitchgearControl
                                                          .SelectedCells.Cast<DataGridViewCell>()
                                                          .Where(x => x.ColumnIndex == presetDIColumn.Index)
                                                          .Select(item => item.RowIndex)
                                                          .ToList();

            // Group setting is shown only when at least one selected switchgear cell lies in the
            // preset column.
            groupSettingToolStripMenuItem.Visible         = cellsWithProgrammableValue.Any();
            // The set-name item is shown exactly when it is enabled, so a disabled item is hidden
            // rather than greyed.
            toolStripMenuItemSetBlocksName.Visible        = toolStripMenuItemSetBlocksName.Enabled;
        }

        /// <summary>
        /// Commits a finished switchgear-grid edit to the module for that row after CellParsing has
        /// turned the text into the column's type. Each column branch returns early when the new
        /// value equals the module's, which skips the refresh at the end; otherwise it records the
        /// change through ExecuteCommand.
        /// </summary>
        private void dataGridViewSwitchgearControl_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView dgw = (DataGridView)sender;
            int          row = e.RowIndex;

            if (!(CurrentBlock is CzgSwitchgearControlBlock block))
            {
                return;
            }

            // Grid rows map one to one onto block.Modules by index.
            SwitchgearControlModules module = block.Modules[row];
            if (module == null)
            {
                return;
            }

            DataGridViewCell cell         = dgw[e.ColumnIndex, e.RowIndex];
            // Remembers whether a batch is already open, as during a paste from
            // toolStripMenuItemInsert_Click. The name branch then opens and closes its own batch
            // only when none is running, and so never ends the caller's batch.
            bool             currentState = CZGConfig.BlockList.InBatchChanging;

            if (e.ColumnIndex == columnModule.Index)
            {
                var name = (string)cell.Value;
                // The comparison is ordinal, so a change of letter case alone counts as a new
                // name.
                if (string.CompareOrdinal(module.Name, name) == 0)
                {
                    return;
                }

                if (!currentState)
                {
                    ((CZGComponent)CZGConfig.BlockList).BeginBatchChanging();
                }

                // Names longer than MaxModuleNameLength are cut; with a limit of 8, "Feeder-12A"
                // becomes "Feeder-1".
                ExecuteCommand(Resources.BlocksView2_Changing_the_name_of_a_module, () => module.Name = name.Substring(0, Math.Min(name.Length, block.MaxModuleNameLength)));
                if (!currentState)
                {
                    ((CZGComponent)CZGConfig.BlockList).EndBatchChanging();
                }
            }

            if (e.ColumnIndex == columnInverseDV.Index)
            {
                // The cast expects a bool, which CellParsing supplies for this column.
                var inverse = (bool)cell.Value;
                if ((module).StateDiscreteInputCircuit.Inverse == inverse)
                {
                    return;
                }

                ExecuteCommand(Resources.BlocksView2_Changing_the_inversion_of_the_state_signal_of_a_discrete_input,
                                                () => (module).StateDiscreteInputCircuit.Inverse = inverse);
            }

            if (e.ColumnIndex == columnMaxWorkDtUUK.Index)
            {
                var maxWorkDt = (double)cell.Value;
                // With double.Epsilon as the tolerance this is in effect exact equality, so any
                // difference, such as 1.0 versus 1.01, records a command.
                if (Math.Abs(module.StateDiscreteInputCircuit.MaxWorkDt_UUK - maxWorkDt) < double.Epsilon)
                {
                    return;
                }

                ExecuteCommand(Resources.BlocksView2_Changing_the_maximum_waiting_time_for_a_discrete_input,
                                                () => module.StateDiscreteInputCircuit.MaxWorkDt_UUK = maxWorkDt);
            }

            if (e.ColumnIndex == columnWorkDtUUK.Index)
            {
                var workDt = (double)cell.Value;
                if (Math.Abs(module.StateDiscreteInputCircuit.WorkDt_UUK - workDt) < double.Epsilon)
                {
                    return;
                }

                ExecuteCommand(Resources.BlocksView2_Change_of_discrete_input_actuation_waiting_time,
                                                () => module.StateDiscreteInputCircuit.WorkDt_UUK = workDt);
            }

            if (e.ColumnIndex == presetDIColumn.Index)
            {
                var presetDi = (CzgProgrammableValue)cell.Value;
                // Presets are compared by reference, matching the objects CellParsing looks up
                // from the configuration list; relay delays below are compared the same way.
                if (module.StateDiscreteInputCircuit.SettingsTemplate == presetDi)
                {
                    return;
                }

                ExecuteCommand(Resources.BlocksView2_Changing_the_digital_input_preset,
                                                () => module.StateDiscreteInputCircuit.SettingsTemplate = presetDi);
            }

            if (e.ColumnIndex == columnDelaysOutRelay.Index)
            {
                if (module.DelaysOutRelay == (IPhysicalValue)cell.Value)
                {
                    return;
                }

                ExecuteCommand(Resources.BlocksView2_Changing_module_parameters,
                                                () => module.DelaysOutRelay = (IPhysicalValue)cell.Value);
            }

            // Reached only when a value changed or the column is none of those handled, and then
            // the whole block is redrawn.
            UpdateSwitchgearControlBlock(block);
        }

        /// <summary>
        /// Paints read-only cells grey and decides, row by row, whether the module-name cell may be
        /// edited.
        /// </summary>
        private void dataGridViewSwitchgearControl_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                return;
            }

            DataGridView d = (DataGridView)sender;
            if (d[e.ColumnIndex, e.RowIndex].ReadOnly)
            {
                e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
            }

            if (e.ColumnIndex == columnModule.Index)
            {
                // The row's module is used only when the current block is a switchgear block and
                // the row lies within its module list; otherwise it is null and the imos checks
                // below are skipped.
                SwitchgearControlModules switchgearControlModule = (CurrentBlock as CzgSwitchgearControlBlock)
                                                                   is { } ssc &&
                                                                    e.RowIndex < ssc.Modules.Count
                                                                        ? ssc.Modules[e.RowIndex]
                                                                        : null;
                var imos = switchgearControlModule?.StateDiscreteInputCircuit.GetImos;
                var imosError = switchgearControlModule?.ModuleErrorsCircuit.GetImos;
                // If either the state input circuit's or the error circuit's imos name is reserved
                // in the setting suite list, the name cell is made read-only here during
                // formatting, so the lock takes effect the first time the row is painted.
                if ((imos is not null && CZGConfig.SettingSuiteList.CheckReservedImosName(imos))
                 || (imosError is not null && CZGConfig.SettingSuiteList.CheckReservedImosName(imosError)))
                {
                    // Модули исключения и зарезервированные пары не должны иметь возможности редактирования
                    d[e.ColumnIndex, e.RowIndex].ReadOnly = true;
                    e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
                }
            }
            else if (e.ColumnIndex == columnDelaysOutRelay.Index && e.Value == null)
            {
                // A null relay delay is displayed as the None resource text, which CellParsing
                // maps back to null.
                e.Value = Resources.BlocksView2_None;
            }
        }

        /// <summary>
        /// Turns edited text into the typed value each column holds; where ParsingApplied stays
        /// false the grid falls back to its default parsing for the cell's value type.
        /// </summary>
        private void dataGridViewSwitchgearControl_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0)
            {
                dataGridViewSwitchgearControl.CancelEdit();
            }
            else if (e.ColumnIndex == columnModule.Index)
            {
                // Module names are trimmed, and null becomes an empty string.
                e.Value = (e.Value ?? string.Empty).ToString().Trim();
                e.ParsingApplied = true;
            }
            else if (e.ColumnIndex == columnWorkDtUUK.Index || e.ColumnIndex == columnMaxWorkDtUUK.Index)
            {
                // Both waiting times must parse and lie within the LzgLimitRange stored under this
                // limits key. They are then rounded to its fractional digits, so with 2 digits
                // "1.2345" becomes 1.23.
                var range = CZGConfig.LZGConfig.LimitsList["Module_BinaryInput_2"] as LzgLimitRange;
                if (range != null && DataParser.TryParseDouble(e.Value.ToString(), out var value) && value >= range.Min && value <= range.Max)
                {
                    e.Value = Math.Round(value, range.GetFractionalDigits);
                    e.ParsingApplied = true;
                }
                else
                {
                    // A missing range, unparsable text or an out-of-range number cancels the edit
                    // and restores the previous value.
                    dataGridViewSwitchgearControl.CancelEdit();
                }
            }
            else if (e.ColumnIndex == columnDelaysOutRelay.Index)
            {
                // Either null or the None display text clears the relay delay.
                if (e.Value == null || e.Value.ToString() == Resources.BlocksView2_None)
                {
                    e.Value = null;
                    e.ParsingApplied = true;
                }
                else
                {
                    string strValue = e.Value.ToString();
                    // Other text is matched by exact name against the physical value list; with no
                    // match, parsing is left to the grid.
                    var physicalValue = CZGConfig.PhysicalValueList.FirstOrDefault(x => x.Value.Name == strValue);
                    if (physicalValue != null)
                    {
                        e.Value = physicalValue.Value;
                        e.ParsingApplied = true;
                    }
                }
            }
            else if (e.ColumnIndex == columnInverseDV.Index)
            {
                // Accepts the strings bool.TryParse understands, such as "True" or "false", in any
                // letter case.
                if (e.Value != null && bool.TryParse(e.Value.ToString(), out bool result))
                {
                    e.Value = result;
                    e.ParsingApplied = true;
                }
            }
            else if (e.ColumnIndex == presetDIColumn.Index)
            {
                if (e.Value == null)
                {
                    return;
                }

                string strValue = e.Value.ToString();
                // Preset names are matched exactly against the LZG configuration's programmable
                // values; a null value or an unknown name leaves parsing to the grid.
                var programmableValue = CZGConfig.LZGConfig.ProgrammableValueList.FirstOrDefault(x => x.Name == strValue);
                if (programmableValue != null)
                {
                    e.Value = programmableValue;
                    e.ParsingApplied = true;
                }
            }
        }

        /// <summary>
        /// Runs the shared validator on the formatted text; on a non-empty message the edit is
        /// cancelled, the old value comes back and the message is shown.
        /// </summary>
        private void dataGridViewSwitchgearControl_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            var message = DataGridViewSwitchgearControlValidator(e.ColumnIndex, e.RowIndex, e.FormattedValue);
            if (string.IsNullOrEmpty(message))
            {
                return;
            }

            dataGridViewSwitchgearControl.CancelEdit();
            Common.Common.ShowError(message);
        }

        /// <summary>
        /// Returns an empty string for acceptable input and an error text otherwise. Only the two
        /// waiting-time columns are checked, and a missing configuration, grid or limit range, or a
        /// row outside the grid, also counts as acceptable. Being public, it is also handed to the
        /// paste routine.
        /// </summary>
        public string DataGridViewSwitchgearControlValidator(int column, int row, object formattedValue)
        {
            if (CZGConfig == null || dataGridViewSwitchgearControl == null || row < 0 || row >= dataGridViewSwitchgearControl.RowCount)
            {
                return string.Empty;
            }

            if (column == columnMaxWorkDtUUK.Index || column == columnWorkDtUUK.Index)
            {
                if (CZGConfig.LZGConfig.LimitsList["Module_BinaryInput_2"] is not LzgLimitRange range)
                {
                    return string.Empty;
                }

                // The bounds are truncated to int both for the check and for the message, so a
                // range of 0.5 to 10.7 is checked and reported as 0 to 10.
                var minValue = (int)range.Min;
                var maxValue = (int)range.Max;
                if ((DataParser.TryParseDouble((formattedValue ?? string.Empty).ToString(), out var doubleValue) && doubleValue <= maxValue) &&
                    doubleValue >= minValue)
                {
                    return string.Empty;
                }

                // The message is formatted with the invariant culture, so the bounds print the
                // same under any regional setting.
                return string.Format(CultureInfo.InvariantCulture, Resources.ValueMustBeInRange, minValue, maxValue);
            }

            return string.Empty;
        }

        /// <summary>
        /// Works like the block-bit handler, except that any edit in progress stops the selection
        /// change, whether the text is valid or not.
        /// </summary>
        private void dataGridViewSwitchgearControl_CellMouseDown(object sender, DataGridViewCellMouseEventArgs e)
        {
            if (!(e.Button == MouseButtons.Right && e.RowIndex >= 0) ||
                ((dataGridViewSwitchgearControl.CurrentCell != null) && dataGridViewSwitchgearControl.CurrentCell.IsInEditMode))
            {
                return;
            }

            if (!dataGridViewSwitchgearControl[e.ColumnIndex, e.RowIndex].Selected)
            {
                dataGridViewSwitchgearControl.ClearSelection();
                dataGridViewSwitchgearControl.CurrentCell = dataGridViewSwitchgearControl[e.ColumnIndex, e.RowIndex];
                dataGridViewSwitchgearControl[e.ColumnIndex, e.RowIndex].Selected = true;
            }
        }

        /// <summary>
        /// Colours only the value column of the general parameter grid: read-only cells grey,
        /// changed values in the configured changed-value colour, and the rest white.
        /// </summary>
        private void dataGrdVwBlockGeneralParameters_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || !((CurrentBlock != null) && e.ColumnIndex == 1) || !(sender is DataGridView d))
            {
                return;
            }

            bool isChanged = false;
            bool readOnly  = d[e.ColumnIndex, e.RowIndex].ReadOnly;
            // Row 0 holds the block name and row 4 the ESwitchKeys block's changed flag; other
            // rows never show as changed.
            switch (e.RowIndex)
            {
                // имя блока
                case 0:
                    isChanged = CurrentBlock.Name_Param.IsChanged;
                    break;
                case 4:
                    isChanged = (CurrentBlock as CzgESwitchKeysBlock)?.IsChanged ?? false;
                    break;
            }

            e.CellStyle.BackColor = readOnly ? Features.ReadOnlyCellBackColor : isChanged ? Properties.Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue : Color.White;
        }

        /// <summary>
        /// Applies one preset chosen in a GroupSetup dialog to the modules of every row with a
        /// selected cell, in any column.
        /// </summary>
        private void actionGroupSetting_Execute(object sender, EventArgs e)
        {
            if (!(CurrentBlock is CzgSwitchgearControlBlock currentBlock))
            {
                return;
            }

            // OrderBy followed by Distinct gives ascending unique rows, so selected cells in rows
            // 3, 1 and 3 give 1 and 3.
            List<int> blockBitIndexes =
                dataGridViewSwitchgearControl
                   .SelectedCells
                   .Cast<DataGridViewCell>()
                   .Select(item => item.RowIndex)
                   .OrderBy(cell => cell)
                   .Distinct()
                   .ToList();

            if (!blockBitIndexes.Any())
            {
                return;
            }

            using (GroupSetup frm = new())
            {
                // The dialog offers every programmable value of the configuration as a single list
                // item under the preset column's header.
                var configs       = CZGConfig.ProgrammableValues.Select(a => (object)a).ToList();
                frm.SetupItems.Add(new SetupItemTypeList(presetDIColumn.HeaderText, presetDIColumn.Index, configs));
                if (frm.ShowDialog(this) != DialogResult.OK || frm.ReturnValue == null)
                {
                    return;
                }

                CzgProgrammableValue programmableValue = (CzgProgrammableValue)frm.ReturnValue;

                // Modules are picked by their Index matching a selected row, and those already
                // using the chosen preset are dropped, so nothing is recorded when every selected
                // module already matches.
                List<SwitchgearControlModules> modules = currentBlock.Modules
                                                                    .Where(x => blockBitIndexes.Contains(x.Index) &&
                                                                                x.StateDiscreteInputCircuit.SettingsTemplate !=
                                                                                programmableValue)
                                                                    .ToList();

                if (!modules.Any())
                {
                    return;
                }
                // All the picked modules are changed inside one command.
                ExecuteCommand(Resources.ProgrammedInputsParameterEditing, () =>
                {
                    foreach (var bit in modules)
                    {
                        bit.StateDiscreteInputCircuit.SettingsTemplate = programmableValue;
                    }
                });
            }
            // The early returns skip this refresh, so the view is redrawn only after a change.
            UpdateSwitchgearControlBlock(currentBlock);
        }
        /// <summary>
        /// Opens the preset editor. On OK the template combo box is reloaded, and then the preset
        /// column and view of the current block, switchgear or digital, are refreshed.
        /// </summary>
        private void buttonDISettings_Click(object sender, EventArgs e)
        {
            using (PresetDIForm frm = new(CZGConfig, CzgCommandManager))
            {
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    UpdateComboBoxSettingsTemplate();
                    if (CurrentBlock is CzgSwitchgearControlBlock block)
                    {
                        UpdatePresetDIColumn();
                        UpdateSwitchgearControlBlock(block);
                        // Returning here keeps a switchgear block from also taking the
                        // digital-block branch below.
                        return;
                    }

                    if (CurrentBlock is CzgDigitalBlock digitalBlock)
                    {
                        UpdateColumnPresetDIBlocks();
                        UpdateBlockCircuits(digitalBlock);
                    }
                }
            }
        }

        #endregion SwitchgearControlBlock

        /// <summary>
        /// Enables group setting only while at least one selected switchgear cell lies in the
        /// preset column, the same test the menu's Opening handler uses for visibility; Execute
        /// then uses every selected row.
        /// </summary>
        private void actionGroupSetting_Update(object sender, EventArgs e)
        {
            List<int> blockBitIndexes =
                dataGridViewSwitchgearControl
                   .SelectedCells
                   .Cast<DataGridViewCell>()
                   .Where(cel => cel.ColumnIndex == presetDIColumn.Index)
                   .Select(item => item.RowIndex)
                   .OrderBy(cell => cell)
                   .Distinct()
                   .ToList();

            actionGroupSetting.Enabled = blockBitIndexes.Any();
        }

        /// <summary>
        /// Attaching this empty handler stops the grid's default data-error dialog, leaving
        /// rejected values to CellParsing and CellValidating.
        /// </summary>
        private void dataGridViewSwitchgearControl_DataError(object sender, DataGridViewDataErrorEventArgs e) { }

        #endregion
    }
}
