/*
 * Event handlers for a view that edits protections: a settings grid, output, work-state and
 * discrete-input grids, the protection list actions, sample selection and drag-and-drop from a
 * library. A settings edit passes through three handlers in order. CellValidating cancels
 * non-numeric text, CellParsing snaps, clamps and checks the number, and CellEndEdit hands it to
 * the Change* methods through a deferred call. CellFormatting colours each settings cell by its
 * changed, individual or read-only state. The handlers share CurrentProtect, valueColumns,
 * ProtectSettingsRowsOffset and the scrollPosition saved on click. Each action's Update handler
 * sets its Enabled flag, and BeforeExecute re-runs that check before any Execute.
 */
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
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Protects;
using NLog;
using Timer = System.Timers.Timer;
using Melrevio.MnemoArt;

namespace Melrevio.CZGForms
{
    public partial class ProtectsView2 : CzgDocumentView2
    {
        /// <summary>
        /// Writes a finished settings-grid edit into the model. The
        /// ProtectWorkStateGroupParametersRowIndex row holds enable checkboxes, and every other row
        /// maps to a setting whose display index is the row minus ProtectSettingsRowsOffset.
        /// </summary>
        private void dtGrdVwProtectSettings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            DataGridView grid;

            // Stops for header rows (negative index), when no protection is shown, or when the
            // sender is not a grid.
            if (e.RowIndex < 0 || CurrentProtect == null || (grid = sender as DataGridView) == null) return;

            // BeginInvoke posts the work to the UI message queue, so it runs after the grid has
            // finished its own end-edit sequence.
            BeginInvoke((MethodInvoker)(() =>
            {
                // CurrentProtect is checked again because it may have changed between the event
                // and the time the posted lambda runs.
                if (CurrentProtect == null) return;
                // The flag stays set for the length of this update and is cleared at the end; the
                // current cell address is kept so the same cell can be made current again once the
                // model has changed.
                _isClearInCellEndEdit = true;
                Point cellAddress = grid.CurrentCellAddress;

                if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
                {
                    // For a per-value column, the column's position in valueColumns is the value
                    // slot; for example, the third value column passes slot 2. clmnValue passes -1
                    // instead of a slot.
                    if (valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
                    {
                        DataGridViewCheckBoxCell chBxCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                        // The type test only checks the kind of cell; the cast below still needs
                        // the cell value to be a bool.
                        if (chBxCell != null)
                            ChangeProtectWorkState(CurrentProtect, (bool)grid[e.ColumnIndex, e.RowIndex].Value,
                                                   valueColumns.IndexOf(grid.Columns[e.ColumnIndex]));
                    }
                    else if (e.ColumnIndex == clmnValue.Index)
                    {
                        DataGridViewCheckBoxCell chBxCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                        if (chBxCell != null)
                            ChangeProtectWorkState(CurrentProtect, (bool)grid[e.ColumnIndex, e.RowIndex].Value, -1);
                    }

                    UpdateCurrentProtectView();
                }
                else
                {
                    // Example: with an offset of 1, grid row 3 is the setting at display index 2.
                    int iProtectSetting = e.RowIndex - ProtectSettingsRowsOffset;
                    if (CurrentProtect.Settings.Count <= iProtectSetting) return;

                    CzgProtectSetting2 protectSetting = CurrentProtect.GetSettingByDisplayIndex(iProtectSetting);
                    bool valuesInd = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
                    double value = 0;

                    // A number is read for min/max cells and for value cells that are not
                    // object-list combos. In primary display mode, a primary-unit setting is
                    // divided by TransFormation and rounded to Precision. For example, 1000 shown
                    // with TransFormation 100 and Precision 2 is stored as 10.00.
                    if (((e.ColumnIndex == clmnValue.Index || valuesInd) &&
                         !(grid[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxObjectListCell)) ||
                        e.ColumnIndex == clmnMinimum.Index || e.ColumnIndex == clmnMaximum.Index)
                    {
                        value = (double)grid[e.ColumnIndex, e.RowIndex].Value;
                        if (IsPrimaryDisplayMode && protectSetting.UnitMode == UnitMode.Primary)
                            value = Math.Round(value / protectSetting.TransFormation, protectSetting.Precision);
                    }

                    if (valuesInd || e.ColumnIndex == clmnValue.Index)
                    {
                        // The value slot comes from the column's position in valueColumns; the
                        // single clmnValue column uses slot 0.
                        int valueIndex = e.ColumnIndex != clmnValue.Index
                                             ? valueColumns.IndexOf(grid.Columns[e.ColumnIndex])
                                             : 0;

                        // Object-list combo cells supply their SelectedObject, cast to double,
                        // instead of the number read above.
                        if (grid[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell == null)
                            ChangeProtectSettingValue(protectSetting, value, valueIndex);
                        else
                            ChangeProtectSettingValue(protectSetting,
                                                      (double)
                                                      ((DataGridViewComboBoxObjectListCell)
                                                       grid[e.ColumnIndex, e.RowIndex]).SelectedObject, valueIndex);
                    }
                    else if (e.ColumnIndex == clmnMinimum.Index)
                    {
                        ChangeProtectSettingMinimum(protectSetting, value);
                    }
                    else if (e.ColumnIndex == clmnMaximum.Index)
                    {
                        ChangeProtectSettingMaximum(protectSetting, value);
                    }
                    else if (e.ColumnIndex == clmnSettingUnit.Index)
                    {
                        DataGridViewComboBoxObjectListCell cmBxListCell = grid[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
                        // A unit combo with nothing selected leaves the unit mode unchanged.
                        if (cmBxListCell != null && cmBxListCell.SelectedObject != null)
                            ChangeProtectSettingUnitMode(protectSetting, (UnitMode) cmBxListCell.SelectedObject);
                    }
                    else if (e.ColumnIndex == clmnUniqRange.Index)
                    {
                        ChangeProtectSettingDiapasonUniqueness(protectSetting, (bool)dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex].Value);
                    }
                    else if (e.ColumnIndex == clmnDescription.Index)
                    {
                        ChangeProtectSettingDescription(protectSetting, (string)dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex].Value);
                    }
                }

                // Makes the cell saved at the start current again, then clears the flag.
                grid.CurrentCell = grid[cellAddress.X, cellAddress.Y];
                _isClearInCellEndEdit = false;
            }));
        }
        
        /// <summary>
        /// Turns typed text into the value the grid stores. Setting rows are parsed, snapped to the
        /// step, clamped to the limits and checked. Setting ParsingApplied makes the grid keep
        /// e.Value instead of running its own conversion.
        /// </summary>
        private void dtGrdVwProtectSettings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            if (e.RowIndex < 0) return;
            if (CurrentProtect == null || CurrentProtect.Settings == null || CurrentProtect.Settings.Count == 0) return;

            bool isValueColumn = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
            double value;
            string message = string.Empty;

            if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
            {
                // On the work-state row, only value cells are marked parsed, so their checkbox
                // values pass through unchanged.
                if (isValueColumn || e.ColumnIndex == clmnValue.Index) e.ParsingApplied = true;
            }
            else
            {
                int iProtectSetting = e.RowIndex - ProtectSettingsRowsOffset;
                var protectSetting = CurrentProtect.GetSettingByDisplayIndex(iProtectSetting);
                DataGridViewComboBoxObjectListCell cmBxListCell =
                    dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
                var step = protectSetting.ValueStep;
                int precision = protectSetting.Precision;
                var unitMode = protectSetting.LzgSetting.AvailableUnitModes;
                // tr is the display scale. It is TransFormation in primary display mode when the
                // setting allows only Primary, or allows both and is currently Primary; otherwise
                // it is 1.
                double tr = IsPrimaryDisplayMode &&
                                     (unitMode == UnitMode.Primary ||
                                      (unitMode == UnitMode.UnitMode_Both &&
                                       protectSetting.UnitMode == UnitMode.Primary))
                                         ? protectSetting.TransFormation
                                         : 1;
                // The limits are taken at the setting's precision and stay unscaled; the clamp
                // below multiplies them by tr.
                var maximum = protectSetting.LimitMaximum(precision);
                var minimum = protectSetting.LimitMinimum(precision);

                if (e.ColumnIndex.NotIn(clmnSettingUnit.Index, clmnUniqRange.Index, clmnDescription.Index))
                {
                    // Columns outside valueColumns, such as clmnValue, min and max, give an
                    // IndexOf result of -1, and that index is passed to GetValue and
                    // IsApplySettingValue.
                    int valueIndex = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                    double defValue = protectSetting.Value_Param.GetValue(valueIndex);
                    value = 0;
                    // Unparsable text in a non-combo cell is replaced by the stored value for that
                    // slot, and no message is shown.
                    if (cmBxListCell == null && !DataParser.TryParseDouble(e.Value.ToString(), out value))
                    {
                        e.Value = defValue;
                        e.ParsingApplied = true;
                        return;
                    }

                    if ((isValueColumn || e.ColumnIndex == clmnValue.Index) && cmBxListCell == null)
                    {
                        if (protectSetting.NeedToUseValueStep)
                        {
                            // Steps below 1 snap to multiples of the step from zero: 0.37 with
                            // step 0.05 gives 7.4, rounded to 7, which is 0.35. Larger steps snap
                            // from the minimum: 18 with minimum 2 and step 5 gives 3.2, rounded to
                            // 3, which is 17. Exact halves round away from zero.
                            if (step < 1)
                                value = Math.Round(value / step, MidpointRounding.AwayFromZero) * step;
                            else
                                value = Math.Round((value - minimum) / step, MidpointRounding.AwayFromZero) * step + minimum;
                        }
                        // Clamps to the scaled limits, then rounds to precision. Example: with tr
                        // 100, minimum 0.5 and maximum 10, typing 1200 gives Min(1000, Max(1200,
                        // 50)), which is 1000.
                        value = Math.Round(Math.Min(maximum * tr, Math.Max(value, minimum * tr)), precision);
                        // A value the setting refuses is replaced by the stored value, and the
                        // message explains why.
                        if (!protectSetting.IsApplySettingValue(protectSetting.Index, valueIndex, value))
                        {
                            message = Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_InCorrect;
                            value = defValue;
                        }
                    }
                    else if ((e.ColumnIndex == clmnMinimum.Index && value > maximum) ||
                             (e.ColumnIndex == clmnMaximum.Index && value < minimum))
                    {
                        message = string.Format(CultureInfo.CurrentCulture,
                            Resources.ARMProtectsView2_MinimumMaximum_Value_Or_Range_IsIncorrect,
                            value);
                        value = e.ColumnIndex == clmnMinimum.Index ? minimum : maximum;
                    }

                    if (!string.IsNullOrEmpty(message))
                    {
                        // The error box is shown while parsing; e.Value has already been
                        // corrected, so the edit commits the corrected number.
                        Common.Common.ShowError(message, Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Редактирование_уставок,
                                                MessageBoxButtons.OK,
                                                MessageBoxIcon.Exclamation);
                    }

                    // Combo cells keep the object they already hold; only ParsingApplied is set
                    // for them.
                    if (cmBxListCell == null)
                        e.Value = value;
                }

                // Unit, range and description cells are also marked parsed, so their values pass
                // through as given.
                e.ParsingApplied = true;
            }
        }

        /// <summary>
        /// Sets each settings cell's background by priority: changed (with a separate colour when
        /// the parameter is also individual), then individual, then read-only, then the grid
        /// default. For example, an individual value cell that has not changed gets
        /// IndividualParamColor.
        /// </summary>
        private void dtGrdVwProtectSettings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || CurrentProtect == null) return;
            DataGridViewCell cell = dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex];
            int iProtectProtectSetting = e.RowIndex - ProtectSettingsRowsOffset;
            
            // Rows past the last setting keep their existing style. This test also runs for the
            // work-state row, using that row's offset index.
            if (iProtectProtectSetting >= CurrentProtect.Settings.Count) 
                return;

            bool changed = false;
            bool isReadOnly = false;
            bool individual = false;

            // On the work-state row, value columns show the per-slot changed state of
            // ProtectEnabled_Param, clmnValue shows its overall changed state, and every other
            // column is coloured as read-only.
            if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
            {
                if (valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
                {
                    int valueIndex = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                    changed = CurrentProtect.ProtectEnabled_Param.GetChanged(valueIndex);
                    individual = CurrentProtect.ProtectEnabled_Param.IsIndividual;
                    if (cell.ReadOnly) isReadOnly = true;
                }
                else if (e.ColumnIndex == clmnValue.Index)
                {
                    changed = CurrentProtect.ProtectEnabled_Param.IsChanged;
                    if (cell.ReadOnly) isReadOnly = true;
                }
                else isReadOnly = true;
            }
            else
            {
                CzgProtectSetting2 protectSetting = CurrentProtect.GetSettingByDisplayIndex(iProtectProtectSetting);

                if (e.ColumnIndex == clmnValue.Index)
                {
                    // clmnValue reflects the overall changed state of NominalValue_Param. Value
                    // columns use that parameter's per-slot changed flag but take the individual
                    // flag from Value_Param.
                    changed = protectSetting.NominalValue_Param.IsChanged;
                }
                else if (valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
                {
                    int valueIndex = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                    changed = protectSetting.NominalValue_Param.GetChanged(valueIndex);
                    individual = protectSetting.Value_Param.IsIndividual;
                }
                else if (e.ColumnIndex == clmnMinimum.Index)
                {
                    changed = protectSetting.Minimum_Param.Changed;
                    // Min and max are coloured as read-only whenever DiapasonIsUnique is false.
                    isReadOnly = !protectSetting.DiapasonIsUnique;
                }
                else if (e.ColumnIndex == clmnMaximum.Index)
                {
                    changed = protectSetting.Maximum_Param.Changed;
                    isReadOnly = !protectSetting.DiapasonIsUnique;
                }
                else if (e.ColumnIndex == clmnSetting.Index)
                    isReadOnly = true;
                else if ((e.ColumnIndex == clmnSettingUnit.Index || e.ColumnIndex == clmnUniqRange.Index || e.ColumnIndex == clmnDescription.Index) && cell.ReadOnly)
                    isReadOnly = true;
            }

            // Changed takes precedence, so a changed cell never shows the read-only colour.
            if (changed)
                e.CellStyle.BackColor = individual
                                            ? Settings.Default.ChangedIndParamColor
                                            : Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
            else if (individual)
                e.CellStyle.BackColor = Settings.Default.IndividualParamColor;
            else if (isReadOnly)
                e.CellStyle.BackColor = Features.ReadOnlyCellBackColor;
            else
                e.CellStyle.BackColor = dtGrdVwProtectSettings.DefaultCellStyle.BackColor;
        }

        /// <summary>
        /// In the outputs grid, the row index is the output index, and only column 1, the "used"
        /// checkbox, updates the model.
        /// </summary>
        private void dtGrdVwProtectOutputs_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0) return;

            DataGridView grid = (DataGridView)sender;
            int iProtectOutput = e.RowIndex;
            CzgProtectOutput2 protectOutput = CurrentProtect.Outputs[iProtectOutput];

            if (e.ColumnIndex == 1)
                ChangeProtectOutputUsing(protectOutput, (bool)grid[e.ColumnIndex, e.RowIndex].Value);
        }

        /// <summary>
        /// Only column 1 of the work-state parameters grid is handled. Row 0 binds a CzgImos2
        /// buffer, and the work-state row is handled only when CzgVersionHoE4507 is false. Toggling
        /// change-enable clears the buffer binding and rebuilds the panel so it matches the new
        /// state.
        /// </summary>
        private void dtGrdVwProtectWorkStateParameters_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                DataGridView grid = (DataGridView)sender;

                if (e.RowIndex == 0)
                {
                    ChangeProtectWorkStateChangeLogicBufferIndex(CurrentProtect,
                                                                 (CzgImos2)grid[e.ColumnIndex, e.RowIndex].Value);
                }
                else if (e.RowIndex == ProtectWorkStateParametersRowIndex_WorkState && !CzgVersionHoE4507)
                {
                    ChangeProtectWorkState(CurrentProtect, (bool)grid[e.ColumnIndex, e.RowIndex].Value, -1);
                }
                else if (e.RowIndex == InputConditionRowIndex_WorkStateChangeEnable)
                {
                    ChangeProtectWorkStateChangeEnable(CurrentProtect, (bool)grid[e.ColumnIndex, e.RowIndex].Value);
                    ChangeProtectWorkStateChangeLogicBufferIndex(CurrentProtect, null);
                    UpdateCurrentProtectWorkStateParametersView(CurrentProtect);
                }
            }
        }

        private void dtGrdVwProtectDiscreteInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex == 1)
            {
                var grid = (DataGridView)sender;
                // The row index selects the logical input, and the cell value must be a CzgImos2.
                ChangeProtectDiscreteSignalBinding(CurrentProtect.LogicalInputs[e.RowIndex],
                                                   (CzgImos2)grid[e.ColumnIndex, e.RowIndex].Value);
            }

            // Restores the scroll position saved in CellClick. Y is negated because the
            // AutoScrollPosition getter returns negative offsets while its setter takes positive
            // ones.
            splitContainer1.Panel2.AutoScrollPosition = new Point(scrollPosition.X, -scrollPosition.Y);
        }

        private void dtGrdVwProtectInputs_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.ColumnIndex < 0 || CurrentProtect == null) return;

            DataGridView grid = sender as DataGridView;
            if (grid == null) return;

            // The panel's scroll position is kept so it can be restored after the editor opens and
            // again when the edit ends.
            scrollPosition = splitContainer1.Panel2.AutoScrollPosition;

            // Combo columns open for editing and drop their list on the first click, instead of
            // needing extra clicks.
            if (grid.Columns[e.ColumnIndex] is DataGridViewComboBoxColumn)
            {
                grid.BeginEdit(false);

                ComboBox comboBox;
                if ((comboBox = grid.EditingControl as ComboBox) != null) comboBox.DroppedDown = true;
            }

            splitContainer1.Panel2.AutoScrollPosition = new Point(scrollPosition.X, -scrollPosition.Y);
        }

        /// <summary>
        /// Only LzgProtect2 data gets the Copy effect; other data leaves the effect unchanged.
        /// </summary>
        private void ProtectsView2_DragOver(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LzgProtect2)))
                e.Effect = DragDropEffects.Copy;
        }

        /// <summary>
        /// Looks up the configurator mode for the host application, treating a missing entry as
        /// None. In UROV and DFC modes nothing is added; every other mode passes to AddProtect.
        /// </summary>
        public void AddProtectFromLibraryDirectly(LzgProtect2 lzgProtect)
        {
            Common.Common.ConfiguratorMode configMdl = Common.Common.GetConfiguratorModeMap().ContainsKey(HostApplicationType)
                                     ? Common.Common.GetConfiguratorModeMap()[HostApplicationType]
                                     : Common.Common.ConfiguratorMode.None;

            if ((configMdl == Common.Common.ConfiguratorMode.UROV) || (configMdl == Common.Common.ConfiguratorMode.DFC))
                return;

            AddProtect(lzgProtect);
        }

        /// <summary>
        /// Dropped library protections go through the same mode check as direct calls.
        /// </summary>
        private void ProtectsView2_DragDrop(object sender, DragEventArgs e)
        {
            if (e.Data.GetDataPresent(typeof(LzgProtect2)))
            {
                LzgProtect2 lzgProtect = (LzgProtect2)e.Data.GetData(typeof(LzgProtect2));
                AddProtectFromLibraryDirectly(lzgProtect);
            }
        }

        /// <summary>
        /// Re-runs the action's Update handler just before execution and cancels execution if that
        /// leaves the action disabled.
        /// </summary>
        private void Action_BeforeExecute(object sender, CancelEventArgs e)
        {
            Crad.Windows.Forms.Actions.Action action = (Crad.Windows.Forms.Actions.Action) sender;
            action.DoUpdate();
            e.Cancel = !action.Enabled;
        }

        private void actRemoveProtects_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action actRemoveProtects1 = (Crad.Windows.Forms.Actions.Action) sender;

            // When nothing is selected but the list has items, the item at
            // oldLstVwProtectsSelectedItemsIndex is selected again. The Enabled state below then
            // reflects that restored selection.
            if (!SelectedProtects.Any() && lstVwProtects.Items.Count > 0)
            {
                lstVwProtects.Items[oldLstVwProtectsSelectedItemsIndex].Selected = true;
            }

            actRemoveProtects1.Enabled = SelectedProtects.Any();
        }

        private void actRemoveProtects_Execute(object sender, EventArgs e)
        {
            // Pending grid edits are cancelled first, so no edit is committed against a protection
            // that is about to be removed. Afterwards the first remaining item becomes current, or
            // null when the list is empty.
            Common.Common.DataGridViewCancelEdit(this);
            RemoveProtects(SelectedProtects.ToList());
            m_CurrentProtect = lstVwProtects.Items.Count > 0 ? (CzgProtect2)lstVwProtects.Items[0].Tag : null;
            UpdateView();
        }

        private void actMoveProtectUp_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action actMoveProtectUp1 = (Crad.Windows.Forms.Actions.Action) sender;
            // Moving up is allowed only when the first selected protection is not already at index
            // 0.
            actMoveProtectUp1.Enabled = SelectedProtects.Any() && SelectedProtects.First().Index > 0;
        }

        private void actMoveProtectUp_Execute(object sender, EventArgs e)
        {
            MoveProtectsUp(SelectedProtects.ToList(), -1);
        }

        private void actMoveProtectDown_Update(object sender, EventArgs e)
        {
            Crad.Windows.Forms.Actions.Action actMoveProtectDown1 = (Crad.Windows.Forms.Actions.Action) sender;
            // Moving down is allowed only when the last selected protection is below the end of
            // ProtectList.
            actMoveProtectDown1.Enabled = SelectedProtects.Any() && SelectedProtects.Last().Index < CZGConfig.ProtectList.Count - 1;
        }

        private void actMoveProtectDown_Execute(object sender, EventArgs e)
        {
            MoveProtectsDown(SelectedProtects.ToList(), -1);
        }

        /// <summary>
        /// ItemCheck fires before CheckedIndices changes, so the new selection is the current
        /// checked indices with e.Index added or removed. A check is refused when the checked count
        /// already equals Samples.Count.
        /// </summary>
        private void chkLstBxProtectSamples_ItemCheck(object sender, ItemCheckEventArgs e)
        {
            // Ignores checks made while the list is being filled by code.
            if (IsControlValuesUpdating(chkLstBxProtectSamples)) return;

            List<int> selectedSamples = chkLstBxProtectSamples.CheckedIndices.Cast<int>().ToList();
            if (e.NewValue == CheckState.Checked)
            {
                if (selectedSamples.Count == CurrentProtect.Samples.Count)
                {
                    e.NewValue = CheckState.Unchecked;
                    return;
                }
                selectedSamples.Add(e.Index);
            }
            else
                selectedSamples.Remove(e.Index);


            ChangeCurrentProtectSamples(selectedSamples);
        }

        private void lnkLblRecomputeSamples_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            if (CZGConfig.LzgVersion >= "4.0.3.1" && CurrentProtect.Samples.DefaultSamplesCount() != CurrentProtect.Samples.Count)
                CurrentProtect.Samples.InitializeDefaultSamples();

            CZGConfig.AssignSamplesToProtects();
            UpdateView();
        }

        private void lnkLblSamplesAssignmentChart_LinkClicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            // Shows the chart in a modal form that the using block disposes. Layout is suspended
            // while the docked chart is added.
            using(Form form = new Form())
            {
                form.SuspendLayout();
                form.Text = Resources.ProtectsView2_lnkLblSamplesAssignmentChart_LinkClicked_Распределение_времени_DSP_по_выборкам;
                form.Size = new Size(500, 500);
                form.StartPosition = FormStartPosition.CenterParent;

                var dspTimeChart = new ProtectSamplesAssignmentChart();
                form.Controls.Add(dspTimeChart);
                dspTimeChart.Dock = DockStyle.Fill;
                dspTimeChart.CzgConfig = CZGConfig;
                
                form.ResumeLayout();
                form.ShowDialog();
            }
        }

        private void toolStripButtonProtectGroups_Click(object sender, EventArgs e)
        {
            // Protections are reloaded only when the dialog returns OK.
            using (ProtectionGroupForm protectionGroupForm = new ProtectionGroupForm())
            {
                protectionGroupForm.CzgConfig = CZGConfig;
                if (protectionGroupForm.ShowDialog() == DialogResult.OK)
                {
                    ReloadProtects();
                }
                protectionGroupForm.Close();
            }
        }

        /// <summary>
        /// The grid can reuse its editing combo, so the handler is removed before it is added to
        /// avoid attaching it twice.
        /// </summary>
        private void dtGrdVwProtectSettings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            ComboBox comboBox = e.Control as ComboBox;
            if (comboBox == null) return;

            comboBox.SelectedIndexChanged -= comboBox_SelectedIndexChanged;
            comboBox.SelectedIndexChanged += comboBox_SelectedIndexChanged;
        }

        /// <summary>
        /// Applies a combo choice as soon as it is selected, without waiting for the edit to end.
        /// The cell value is taken from Items at the editor's SelectedIndex. Value columns send
        /// their position among the value-column indexes, and clmnValue sends -1.
        /// </summary>
        private void comboBox_SelectedIndexChanged(object sender, EventArgs e)
        {
            DataGridViewComboBoxEditingControl comboBox = sender as DataGridViewComboBoxEditingControl;
            DataGridViewComboBoxCell cmbBxObjLstCell = dtGrdVwProtectSettings.CurrentCell as DataGridViewComboBoxCell;

            if (comboBox == null || cmbBxObjLstCell == null) return;

            cmbBxObjLstCell.Value = cmbBxObjLstCell.Items[comboBox.SelectedIndex];
            CzgProtectSetting2 protectSetting = CurrentProtect.GetSettingByDisplayIndex(cmbBxObjLstCell.RowIndex - ProtectSettingsRowsOffset);

            if (valueColumns.Select(x => x.Index).Contains(cmbBxObjLstCell.ColumnIndex))
            {
                ChangeProtectSettingValue(protectSetting,
                    (double)((DataGridViewComboBoxObjectListCell)cmbBxObjLstCell).SelectedObject,
                    valueColumns.Select(x => x.Index).ToList().IndexOf(cmbBxObjLstCell.ColumnIndex));
            }
            else
            {
                if (cmbBxObjLstCell.ColumnIndex == clmnSettingUnit.Index)
                    ChangeProtectSettingUnitMode(protectSetting,
                        (UnitMode)((DataGridViewComboBoxObjectListCell)cmbBxObjLstCell).SelectedObject);
                else if (cmbBxObjLstCell.ColumnIndex == clmnValue.Index)
                    ChangeProtectSettingValue(protectSetting,
                        (double)((DataGridViewComboBoxObjectListCell)cmbBxObjLstCell).SelectedObject, -1);
            }
        }

        private void suppressAssigningSamplesToProtectsCheckBox_Click(object sender, EventArgs e)
        {
            // The change goes through ExecuteCommand with a resource description; the action
            // copies the checkbox state into DisableRecalcOnSave.
            ExecuteCommand(Properties.Resources.EditingDisableRecalcFlag).
                Action(() => { CZGConfig.Soft.DisableRecalcOnSave = suppressAssigningSamplesToProtectsCheckBox.Checked; });
        }

        /// <summary>
        /// Builds evenly spaced sample indexes for the chosen count n using a step of
        /// MaxSamplesCount / n (integer division). Example: with a maximum of 8 and n = 3, the step
        /// is 2, giving 0, 2, 4 and 6. When n is above the maximum, the list stays empty.
        /// </summary>
        private void comboBoxExecutionPeriod_SelectedIndexChanged(object sender, EventArgs e)
        {
            int selectedSampleCount = (int)comboBoxExecutionPeriod.SelectedItem;
            if (selectedSampleCount == CurrentProtect.Samples.Count) return;

            List<int> samples = new List<int>();

            if (selectedSampleCount <= MaxSamplesCount)
            {
                int step = MaxSamplesCount / selectedSampleCount;

                for (int i = 0; i < MaxSamplesCount; i += step)
                {
                    samples.Add(i);
                }
            }

            // Nothing is written when the computed samples match the protection's current ones.
            if (CurrentProtect.Samples.IsSamplesEqual(samples)) return;

            CurrentProtect.Samples.FillSamples(samples);
            UpdateCurrentProtectSamplesView(CurrentProtect);
        }

        /// <summary>
        /// On setting rows, text that does not parse as a number in value, min or max cells cancels
        /// the edit, and the cell returns to its previous value. e.Cancel is not set, so focus can
        /// still leave the cell. Object-list combo cells are skipped.
        /// </summary>
        private void dtGrdVwProtectSettings_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (CZGConfig == null || e.RowIndex == ProtectWorkStateGroupParametersRowIndex) return;
            var cmbBxObjLstCell = dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
            if (cmbBxObjLstCell != null) return;

            var valueIndexes = valueColumns.Select(x => x.Index);

            if (valueIndexes.Contains(e.ColumnIndex) || e.ColumnIndex.In(clmnValue.Index, clmnMinimum.Index, clmnMaximum.Index))
            {
                double tempValue;
                if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out tempValue))
                {
                    dtGrdVwProtectSettings.CancelEdit();
                }
            }
        }
    }
}
