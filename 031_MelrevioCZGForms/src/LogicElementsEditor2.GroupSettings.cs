/*
 * Handles edits, formatting and context commands for the grids of the logic elements editor. The
 * group settings grid shows one row per stored value of the current element's parameters. Its
 * end-edit handler parses the cell, routes the value to a per-parameter change method by column
 * and element type, then refreshes the view. Its formatting handler colours cells by each
 * parameter's changed and individual flags. The context-menu opening handler fills
 * _selectedElements from the main grid's selection, and the individual, general and active-group
 * setting commands read it when they run. The remaining handlers drive move, copy, paste and clear
 * actions on the main grid.
 */
using System;
using System.ComponentModel;
using System.Diagnostics.CodeAnalysis;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.Common;
using Melrevio.Common.Dialogs;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.UUtils;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {
        #region EventHandlers

        #region GroupSettings

        /// <summary>
        /// Commits a finished edit in the group settings grid. The row index is passed on as the
        /// index of the value inside the edited parameter.
        /// </summary>
        private void dgViewGroupSettings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            CzgLogicElement2 currElement = CurrentElement;

            // Out-of-range coordinates, no current element, or an empty cell abort the edit. The
            // dead-levels column is the exception: an emptied cell still goes through and arrives
            // as an empty string.
            if (e.ColumnIndex < 0 ||
                e.RowIndex < 0 ||
                e.ColumnIndex >= dgViewGroupSettings.Columns.Count ||
                e.RowIndex >= dgViewGroupSettings.Rows.Count ||
                currElement == null ||
                (dgViewGroupSettings[e.ColumnIndex, e.RowIndex].Value == null && e.ColumnIndex != clmnChRomDeadLevels_Group.Index))
                return;

            string value = dgViewGroupSettings[e.ColumnIndex, e.RowIndex].Value != null ? dgViewGroupSettings[e.ColumnIndex, e.RowIndex].Value.ToString() : string.Empty;

            // The time-delay, counter and monostable constant columns all write the element's
            // common setting value. Text that does not parse is dropped without a message.
            if (e.ColumnIndex == clmnDtSettingValue_Group.Index ||
                e.ColumnIndex == clmnCounterSettingValue_Group.Index ||
                e.ColumnIndex == clmnMonostableConstantSettingValue_Group.Index)
            {
                double tempValue;

                if (UUtils.Utils.TryParseDouble(value, out tempValue))
                    SettingValueChangeLogicElement(currElement, tempValue, e.RowIndex);
            }
            else if (e.ColumnIndex == clmnAnalogConst_Group.Index)
            {
                double tempValue;

                if (UUtils.Utils.TryParseDouble(value, out tempValue))
                    SettingValueChangeLogicElement(currElement, tempValue, e.RowIndex);
            }
            else
            {
                var chRom = currElement as ChRom;

                if (chRom != null)
                {
                    if (e.ColumnIndex == clmnChRomNMax_Group.Index)
                    {
                        double tempValue;

                        // The parsed number is truncated toward zero by the int cast, so "7.9"
                        // becomes 7 and "-2.5" becomes -2.
                        if (UUtils.Utils.TryParseDouble(value, out tempValue))
                            ChangeChRomNMax(chRom, (int)tempValue, e.RowIndex);
                    }
                    else if (e.ColumnIndex == clmnChRomNMin_Group.Index)
                    {
                        double tempValue;

                        if (UUtils.Utils.TryParseDouble(value, out tempValue))
                            ChangeChRomNMin(chRom, (int)tempValue, e.RowIndex);
                    }
                    else if (e.ColumnIndex == clmnChRomNStart_Group.Index)
                    {
                        double tempValue;

                        if (UUtils.Utils.TryParseDouble(value, out tempValue))
                            ChangeChRomNStart(chRom, (int)tempValue, e.RowIndex);
                    }
                    else if (e.ColumnIndex == clmnChRomDeadLevels_Group.Index)
                    {
                        // Dead levels are passed as raw text, unparsed, so an emptied cell reaches
                        // the change method as an empty string.
                        ChangeChRomDeadLevels(chRom, value, e.RowIndex);
                    }
                }
                else
                {
                    // The program-lining checkbox column is only checked when the element is not a
                    // pulse generator.
                    var pulseGenerator = currElement as PulseGenerator;
                    if (pulseGenerator != null)
                    {
                        if (e.ColumnIndex == clmnPulseGeneratorPeriod_Group.Index)
                        {
                            double tempValue;

                            if (UUtils.Utils.TryParseDouble(value, out tempValue))
                                ChangePulseGeneratorPeriod(pulseGenerator, tempValue, e.RowIndex);
                        }
                        else if (e.ColumnIndex == clmnPulseGeneratorPulseWidth_Group.Index)
                        {
                            double tempValue;

                            if (UUtils.Utils.TryParseDouble(value, out tempValue))
                                ChangePulseGeneratorPulseWidth(pulseGenerator, tempValue, e.RowIndex);
                        }
                    }
                    else if (e.ColumnIndex == clmnProgramLiningSettingValue_Group.Index &&
                        dgViewGroupSettings[e.ColumnIndex, e.RowIndex].Value != null)
                    {
                        // The checkbox value is stored as a number: checked becomes 1 and
                        // unchecked becomes 0.
                        bool tempValue = (bool)dgViewGroupSettings[e.ColumnIndex, e.RowIndex].Value;
                        ChangeLogicElementSettingValue(currElement, tempValue ? 1d : 0d, e.RowIndex);
                    }
                }
            }

            // Runs on every accepted edit, including ones whose text failed to parse, so the grid
            // is refreshed either way.
            UpdateGroupSettingsView();
        }

        /// <summary>
        /// Colours each group settings cell from the flags of the parameter behind its column.
        /// Cells of columns that match no parameter keep both flags false.
        /// </summary>
        private void dgViewGroupSettings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            CzgLogicElement2 currElement = CurrentElement;

            if (currElement == null ||
                e.ColumnIndex < 0 ||
                e.RowIndex < 0 ||
                e.ColumnIndex >= dgViewGroupSettings.Columns.Count ||
                e.RowIndex >= dgViewGroupSettings.Rows.Count)
                return;

            DataGridViewCell dataGridViewCell = dgViewGroupSettings[e.ColumnIndex, e.RowIndex];

            bool isIndividualSetting = false;
            bool isChanged = false;

            var chRom = currElement as ChRom;

            if (e.ColumnIndex == clmnDtSettingValue_Group.Index ||
                e.ColumnIndex == clmnMonostableConstantSettingValue_Group.Index ||
                e.ColumnIndex == clmnCounterSettingValue_Group.Index ||
                e.ColumnIndex == clmnAnalogConst_Group.Index)
            {
                // The four single-value columns share the element's setting value parameter, so
                // their flags come from the same object.
                isChanged = currElement.SettingValue_Param.GetChanged(e.RowIndex);
                isIndividualSetting = currElement.SettingValue_Param.IsIndividual;
            }
            else if (e.ColumnIndex == clmnChRomNMax_Group.Index && chRom != null)
            {
                var param = chRom.NMax_Param;
                isChanged = param.GetChanged(e.RowIndex);
                isIndividualSetting = param.IsIndividual;
            }
            else if (e.ColumnIndex == clmnChRomNMin_Group.Index && chRom != null)
            {
                var param = chRom.NMin_Param;
                isChanged = param.GetChanged(e.RowIndex);
                isIndividualSetting = param.IsIndividual;
            }
            else if (e.ColumnIndex == clmnChRomNStart_Group.Index && chRom != null)
            {
                var param = chRom.NStart_Param;
                isChanged = param.GetChanged(e.RowIndex);
                isIndividualSetting = param.IsIndividual;
            }
            else if (e.ColumnIndex == clmnChRomDeadLevels_Group.Index && chRom != null)
            {
                var param = chRom.DeadLevels_Param;
                isChanged = param.GetChanged(e.RowIndex);
                isIndividualSetting = param.IsIndividual;
            }
            else
            {
                var pulseGenerator = currElement as PulseGenerator;
                if (pulseGenerator != null)
                {
                    if (e.ColumnIndex == clmnPulseGeneratorPeriod_Group.Index)
                    {
                        var param = pulseGenerator.PeriodInSeconds_Param;
                        isChanged = param.GetChanged(e.RowIndex);
                        isIndividualSetting = param.IsIndividual;
                    }
                    else if (e.ColumnIndex == clmnPulseGeneratorPulseWidth_Group.Index)
                    {
                        var param = pulseGenerator.PulseWidthInSeconds_Param;
                        isChanged = param.GetChanged(e.RowIndex);
                        isIndividualSetting = param.IsIndividual;
                    }
                }
            }

            // Dead-count cells get no colouring at all, not even the read-only colour applied
            // below.
            if (e.ColumnIndex == clmnChRomDeadCount_Group.Index)
                return;

            if (e.ColumnIndex != clmnProgramLiningSettingValue_Group.Index)
            {
                // Changed and individual gives the changed-individual colour. Changed alone gives
                // the changed colour. Individual alone gives the individual colour. Neither gives
                // white. The program-lining checkbox column skips this rule.
                e.CellStyle.BackColor = isChanged ?
                    isIndividualSetting ? Settings.Default.ChangedIndParamColor : Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue :
                    isIndividualSetting ? Settings.Default.IndividualParamColor : Color.White;
            }

            // The read-only colour is applied last, so it overrides any colour chosen above.
            if (dataGridViewCell != null && dataGridViewCell.ReadOnly)
                e.CellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
        }

        #endregion

        #region Commands

        /// <summary>
        /// Asks for confirmation, then switches the setting value parameter of every element in
        /// _selectedElements to individual mode. Those elements are the ones captured when the
        /// context menu opened.
        /// </summary>
        private void actSetIndividualSettings_Execute(object sender, EventArgs e)
        {
            string oldValueCmd = Resources.SettingCommand_DoSettingsIndividual;
            if (
                Common.Common.ShowInfoOkCancelWarning(
                    Resources.SettingGroupsParamDialog_DoSettingsIndividual) == DialogResult.OK)
            {
                ExecuteCommand(oldValueCmd, () =>
                                                {
                                                    foreach (LogicElementViewModel element in _selectedElements)
                                                    {
                                                        ApplySettings(element.LogicElement.SettingValue_Param, SettingsCommand.Individual);
                                                    }
                                                });
                UpdateGroupSettingsView();
            }
        }

        /// <summary>
        /// Mirrors the individual command, applying general mode to the same selected elements
        /// after confirmation.
        /// </summary>
        private void actSetGeneralSettings_Execute(object sender, EventArgs e)
        {
            string oldValueCmd = Resources.SettingGroupsParamDialog_DoSettingsGeneral;
            if (
                Common.Common.ShowInfoOkCancelWarning(
                    Resources.SettingGroupsParamDialog_SettingsGeneral) == DialogResult.OK)
            {
                ExecuteCommand(oldValueCmd)
                    .Action(() =>
                    {
                        foreach (LogicElementViewModel element in _selectedElements)
                        {
                            ApplySettings(element.LogicElement.SettingValue_Param, SettingsCommand.General);
                        }
                    });
                UpdateGroupSettingsView();
            }
        }

        /// <summary>
        /// Prompts for one number and writes it into the active settings group of every selected
        /// element whose allowed range contains it.
        /// </summary>
        private void actSetGeneralActiveSettings_Execute(object sender, EventArgs e)
        {
            var oldValueCmd = Resources.SettingCommand_DoSettingsActiveGeneral;
            using (var ved = new Melrevio.Common.Dialogs.ValueEditorForm(Resources.CZGLogicImporter_CreateDTElements_Значение_уставки, CzgServices.Properties.Resources.Melrevio_ARM_ReportStr17, null, null) { Type = ValueEditorForm.ValueType.Numeric })
            {
                if (ved.ShowDialog() == DialogResult.OK)
                {
                    // A dialog confirmed with no value ends the command without changes.
                    if (ved.Value == null)
                        return;

                    var stringValue = ved.Value.ToString();
                    double newValue;
                    // Unparsable or negative input shows an error and moves the main grid's
                    // current cell to its first displayed cell.
                    if (!DataParser.TryParseDouble(stringValue, out newValue) || newValue < 0)
                    {
                        Common.Common.ShowError(Resources.LogicElementsEditor2_dtGrdVwLogicElements_CellValidating_Уставка_имеет_неверный_формат__Введите_неотрицательное_число_);
                        dtGrdVwLogicElements.CurrentCell = dtGrdVwLogicElements.FirstDisplayedCell;
                        return;
                    }
                    var groupIndex = CZGConfig.SettingSuiteList.ActiveSettingsIndex;
                    var groupCount = CZGConfig.SettingSuiteList.Count;
                    // Elements whose range excludes the value are skipped silently. This query is
                    // lazy, so it is evaluated by Any and again inside the command.
                    var elementsNewValue = _selectedElements.Where(item => newValue.InRange(new RealRange(item.AllowableMinSettingValue, item.AllowableMaxSettingValue)));
                    // If no element accepts the value, no command is executed.
                    if (elementsNewValue.Any())
                        ExecuteCommand(oldValueCmd)
                        .Action(() =>
                        {
                            foreach (var element in elementsNewValue)
                            {
                                // Resizing to the group count first guarantees the active index
                                // exists. Example: with 3 groups, active index 1 and value 5 in
                                // range [0, 10], the parameter gets 3 slots and slot 1 becomes 5.
                                element.LogicElement.SettingValue_Param.ValuesCount = groupCount;
                                element.LogicElement.SettingValue_Param.SetValue(groupIndex, newValue, true);
                            }
                        });

                    UpdateGroupSettingsView();
                }
            }
        }

        /// <summary>
        /// Captures the selection for the setting commands and decides which of them are enabled.
        /// </summary>
        private void contextMenuStrip1_Opening(object sender, CancelEventArgs e)
        {
            // Several selected cells in one row count as one row. Each row index is mapped to its
            // view model through the binding source.
            var selectedRows = (from DataGridViewCell item in dtGrdVwLogicElements.SelectedCells select item.RowIndex).Distinct().ToList();
            _selectedElements = (from item in selectedRows select (LogicElementViewModel)bindingSrcLogicElements[item]).ToList();

            bool settingEnabled = !IsInArmOrArmLAPNU && _selectedElements.Any(x => x.SettingChangeable) && _isSettingsChange;

            actSetGeneralSettings.Enabled =
            actSetGeneralActiveSetting.Enabled =
            actSetIndividualSettings.Enabled = settingEnabled;

            // With exactly one element, "make individual" is offered only while the parameter
            // holds one value, and "make general" only while it holds several. Both also need
            // param.Owner.Owner to be set.
            if (_selectedElements.Count() == 1 && settingEnabled)
            {
                var param = _selectedElements[0].LogicElement.SettingValue_Param;
                actSetIndividualSettings.Enabled = param.ValuesCount == 1 && param.Owner.Owner != null;
                actSetGeneralSettings.Enabled = param.ValuesCount != 1 && param.Owner.Owner != null;
            }

            // Since settingEnabled already requires IsInArmOrArmLAPNU to be false, this filter
            // applies when IsFreeGeneratorVersion is set. It narrows the stored selection to
            // changeable elements, so the commands then skip the rest.
            if(settingEnabled && (IsInArmOrArmLAPNU || IsFreeGeneratorVersion))
                _selectedElements = _selectedElements.Where(elem => elem.SettingChangeable).ToList();
        }

        /// <summary>
        /// Enables moving up whenever any whole row is selected. The ordering does not affect the
        /// result.
        /// </summary>
        private void actMoveLogicElementUp_Update(object sender, EventArgs e)
        {
            var selectedRows = (from DataGridViewRow row in dtGrdVwLogicElements.SelectedRows orderby row.Index select row).ToList();
            bool any = selectedRows.Any();
            actMoveLogicElementUp.Enabled = any;
        }

        private void actMoveLogicElementDown_Update(object sender, EventArgs e)
        {
            var selectedRows = (from DataGridViewRow row in dtGrdVwLogicElements.SelectedRows orderby row.Index select row).ToList();
            var any = selectedRows.Any();
            actMoveLogicElementDown.Enabled = any;
            // Restricts both move actions to the listed generator versions. Up is limited only
            // when this runs after the up handler has set its own state.
            UpdateEnabledCommands();
        }

        private void UpdateEnabledCommands()
        {
            var enable = IsFreeBCGeneratorVersion || IsFullGeneratorVersion || IsAllGeneratorVersion;
            // The AND assignment can only disable an action, never re-enable one.
            actMoveLogicElementUp.Enabled &= enable;
            actMoveLogicElementDown.Enabled &= enable;
        }

        private void tabCntrlLogicElementType_DrawItem(object sender, DrawItemEventArgs e) => Common.Common.DrawTabItem(sender, e, tabCntrlLogicElementType);

        /// <summary>
        /// Pastes clipboard content starting at the first selected cell, provided its column is in
        /// the paste-enabled set.
        /// </summary>
        private void actPasteFromClipboard_Execute(object sender, EventArgs e)
        {
            var firstCell = dtGrdVwLogicElements.SelectedCells.OfType<DataGridViewCell>().FirstOrDefault();
            if (!clipboardInsertEnabledColumnIndexes.Contains(firstCell.ColumnIndex)) return;

            ExecuteCommand(Resources.LogicElementsEditor2_PasteValues)
            .Action(() =>    
            {
                try
                {
                    ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dtGrdVwLogicElements, null, firstCell.ColumnIndex);
                }
                catch (Exception ex)
                {
                    // A failed insert cancels the pending grid edit and is logged rather than
                    // rethrown.
                    dtGrdVwLogicElements.CancelEdit();
                    Logger.Error(ex);
                }
            });
        }

        private void actCopyToClipboard_Execute(object sender, EventArgs e)
        {
            ClipboardToDataGridViewInserter.CopyCellsToClipBoard(dtGrdVwLogicElements);
        }

        private void actCopyToClipboard_Update(object sender, EventArgs e)
        {
            // Copy is offered when at least one text cell is selected.
            actCopyToClipboard.Enabled = dtGrdVwLogicElements.SelectedCells.OfType<DataGridViewTextBoxCell>().Any();
        }

        private void actPasteFromClipboard_Update(object sender, EventArgs e)
        {
            var firstSelectedCell = dtGrdVwLogicElements.SelectedCells.OfType<DataGridViewCell>().FirstOrDefault();
            actPasteFromClipboard.Enabled = firstSelectedCell != null && clipboardInsertEnabledColumnIndexes.Contains(
                firstSelectedCell.ColumnIndex);
        }

        /// <summary>
        /// Blanks every editable selected text cell as one command, then puts the current cell on
        /// the topmost cleared cell.
        /// </summary>
        private void actClearCells_Execute(object sender, EventArgs e)
        {
            // The Cast relies on the update handler, which only enables clearing when every
            // selected cell is a text cell. The query is lazy and is evaluated inside the command.
            var selectedCellsList = dtGrdVwLogicElements.SelectedCells.Cast<DataGridViewTextBoxCell>().Where(cell => !cell.ReadOnly)
                   .OrderBy(cell => cell.RowIndex);

            var firstSelectedCell = selectedCellsList.FirstOrDefault();

            ExecuteCommand(Resources.ImosView2_actClearCells_Execute_Очистка, () =>
            {
                foreach (var cell in selectedCellsList)
                    cell.Value = string.Empty;
            });

            // When no editable cell was selected, this sets the current cell to null.
            dtGrdVwLogicElements.CurrentCell = firstSelectedCell;
        }

        private void actClearCells_Update(object sender, EventArgs e)
        {
            // All returns true for an empty selection, so the count check is what disables
            // clearing when nothing is selected. Only the two description columns qualify.
            actClearCells.Enabled = dtGrdVwLogicElements.SelectedCells.Cast<DataGridViewCell>().All(cell => cell is DataGridViewTextBoxCell && (cell.ColumnIndex == this.LE_Desc_Ru.Index
                                                                      || cell.ColumnIndex == this.LE_Desc_En.Index)) &&
                                                                      dtGrdVwLogicElements.SelectedCells.Count > 0;
        }
        #endregion

        #endregion

        #region Component Designer generated code

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            // The components container is disposed only on an explicit dispose, not from a
            // finalizer.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        #endregion
    }
}
