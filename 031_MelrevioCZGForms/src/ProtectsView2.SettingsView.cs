/*
 * Fills the two grids of the protect view from a CzgProtect2: the settings grid, with one row per
 * setting, and the outputs grid, with one row per output. In the settings grid, the config version
 * decides two things: whether a fixed work-state row is drawn, and whether values appear in one
 * clmnValue column or in one valueColumns entry per setting suite. Each setting's values are first
 * clamped to its limits and written back into Value_Param and NominalValue_Param, and only then
 * shown, scaled by the unit transform. Cells are swapped to the needed cell type only when they
 * hold a different type, so repeated refreshes reuse existing cells.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Melrevio.CZGForms.Properties;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.CZGForms
{
    public partial class ProtectsView2 : CzgDocumentView2
    {
        #region ProtectSettingsDataGridView

        private void UpdateCurrentProtectSettingsView(CzgProtect2 currentProtect)
        {
            // The description column and the limits layout are both gated on the configured CZG
            // version. isLimits later controls the work-state row and the per-suite value columns.
            clmnDescription.Visible = CZGConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.3";
            var isLimits = CZGConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.7";

            // When _isClearInCellEndEdit is set, the CellEndEdit handler is detached only around
            // Rows.Clear and then reattached, so clearing the rows does not run that handler.
            if (_isClearInCellEndEdit)
                dtGrdVwProtectSettings.CellEndEdit -= dtGrdVwProtectSettings_CellEndEdit;
            dtGrdVwProtectSettings.Rows.Clear();
            if (_isClearInCellEndEdit)
                dtGrdVwProtectSettings.CellEndEdit += dtGrdVwProtectSettings_CellEndEdit;

            // Example: with isLimits and three suites, clmnValue is hidden and valueColumns 0 to 2
            // are shown, with the active suite's header suffixed by ActiveSettingTitle. With one
            // suite, clmnValue stays visible and valueColumns[0] stays hidden.
            clmnValue.Visible = !isLimits || CZGConfig.SettingSuiteList.Count == 1;
            valueColumns.Each(x => x.Visible = false);
            // valueColumns must hold at least as many columns as SettingSuiteList has entries, or
            // this indexing throws.
            for (int i = 0; i < CZGConfig.SettingSuiteList.Count; i++)
            {
                valueColumns[i].Visible = !clmnValue.Visible;
                valueColumns[i].HeaderText = CZGConfig.SettingSuiteList[i].Name +
                                             (i == CZGConfig.SettingSuiteList.ActiveSettingsIndex
                                                 ? Resources.ActiveSettingTitle
                                                 : string.Empty);
            }

            // With a single suite, valueColumns[0] takes the header of clmnValue, so both read the
            // same if the layout switches.
            if (CZGConfig.SettingSuiteList.Count == 1)
                valueColumns [0].HeaderText = clmnValue.HeaderText;

            // Rows below ProtectSettingsRowsOffset are fixed rows, such as the work-state row.
            // Each setting then sits at its DisplayIndex plus that offset.
            dtGrdVwProtectSettings.RowCount = currentProtect.Settings.Count + ProtectSettingsRowsOffset;

            if (isLimits)
            {
                dtGrdVwProtectSettings[clmnSetting.Index, ProtectWorkStateGroupParametersRowIndex].Value = Resources.ProtectsView2_ProtectsView2_Защита_введена;

                // The enable state can be edited only inside the generator or when the protect
                // allows changing its enable flag.
                var readOnly = !IsInGenerator && !CurrentProtect.ProtectEnableChangeAllowed;
                
                if (IsGroupsMoreThanOne)
                {
                    for (var i = 0; i < CZGConfig.SettingSuiteList.Count; i++)
                    {
                        // A cell is disposed and replaced only when it is not already a checkbox
                        // cell. Otherwise the existing cell is kept and just gets a new value.
                        if (!(dtGrdVwProtectSettings[valueColumns[i].Index, ProtectWorkStateGroupParametersRowIndex] is DataGridViewCheckBoxCellNoCache))
                        {
                            dtGrdVwProtectSettings[valueColumns[i].Index, ProtectWorkStateGroupParametersRowIndex].Dispose();
                            dtGrdVwProtectSettings[valueColumns[i].Index, ProtectWorkStateGroupParametersRowIndex] =
                                new DataGridViewCheckBoxCellNoCache
                                {
                                    Style =
                                    {
                                        Alignment  = DataGridViewContentAlignment.MiddleCenter,
                                        Format = string.Empty
                                    }
                                };
                        }

                        dtGrdVwProtectSettings[valueColumns [i].Index, ProtectWorkStateGroupParametersRowIndex].ReadOnly = readOnly;
                        // Each suite column shows that suite's own enable value, read by suite
                        // index from ProtectEnabled_Param.
                        dtGrdVwProtectSettings[valueColumns [i].Index, ProtectWorkStateGroupParametersRowIndex].Value = CurrentProtect.ProtectEnabled_Param.GetValue(i);
                    }
                }
                else
                {
                    if (!(dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex] is DataGridViewCheckBoxCellNoCache))
                    {
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Dispose();
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex] =
                            new DataGridViewCheckBoxCellNoCache
                            {
                                Style =
                                {
                                    Alignment  = DataGridViewContentAlignment.MiddleCenter,
                                    Format = string.Empty
                                }
                            };
                    }

                    dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].ReadOnly = readOnly;
                    dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Value = CurrentProtect.ProtectEnabled;
                }

                // In the work-state row, the range, unit, unique-range and description columns
                // carry no data. They are forced to read-only text cells with the disabled back
                // colour and no number format.
                foreach (var cellIndex in new[] {clmnMinimum.Index, clmnMaximum.Index, clmnSettingUnit.Index, clmnUniqRange.Index, clmnDescription.Index})
                {
                    var currentCell = dtGrdVwProtectSettings[cellIndex, ProtectWorkStateGroupParametersRowIndex] as DataGridViewTextBoxCell;
                    if (currentCell == null)
                    {
                        dtGrdVwProtectSettings[cellIndex, ProtectWorkStateGroupParametersRowIndex].Dispose();
                        currentCell = new DataGridViewTextBoxCell();
                        dtGrdVwProtectSettings[cellIndex, ProtectWorkStateGroupParametersRowIndex] = currentCell;
                    }

                    currentCell.ReadOnly = true;
                    currentCell.Style.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                    currentCell.Style.Format = string.Empty;
                }
            }

            // Nominal value counts are corrected for every setting first, because the loop below
            // writes Value_Param and NominalValue_Param by the same index.
            currentProtect.Settings.Each(set => set.CorrectNominalValuesCount());

            foreach ( var setting in currentProtect.Settings )
            {
                var rowIndex = setting.DisplayIndex + ProtectSettingsRowsOffset;
                var mode = setting.LzgSetting.AvailableUnitModes;
                // Values are scaled only in primary display mode when the setting's active unit is
                // primary, either because primary is the only mode or because it is Both with
                // Primary selected. Example: with TransFormation 200, a stored 5 is shown as 1000.
                // Otherwise transform is 1.0 and values show as stored.
                var convertFromPrimary = IsPrimaryDisplayMode && (mode == UnitMode.Primary || 
                                                                  (mode == UnitMode.Both && setting.UnitMode == UnitMode.Primary));
				
                setting.UpdateSettingValue();
                var value = setting.Value_Param;
                var transform = convertFromPrimary ? setting.TransFormation : 1.0;

                dtGrdVwProtectSettings[clmnSetting.Index, rowIndex].Value = setting.Name;

                // A named limit list turns the value cell into a choice list of named entries
                // instead of free numeric text.
                var limit = string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName)
                              ? null
                              : CZGConfig.LZGConfig.LimitsList [setting.LzgSetting.SettingsLimitName] as LzgLimitEnumWithValue;

                // By default, current settings use three decimals and others four. A positive step
                // overrides this with the setting's Precision. Example: Precision 2 gives "N2",
                // and the limits below are rounded to two digits.
                var format = setting.Unit.Unit == Unit.I
                                 ? Features.DoubleParameterFormatN3
                                 : Features.DoubleParameterFormatN4;

                var precCount = 3;
                var stepD = setting.ValueStep;

                if (stepD > 0)
                {
                    precCount = setting.Precision;
                    format = "N" + precCount;
                }
                    
                var maxD = setting.LimitMaximum(precCount);
                var minD = setting.LimitMinimum(precCount);

                // A limit counts as changed when the newly computed limit differs from its old
                // value, with the comparison judged by the step.
                setting.Minimum_Param.Changed = setting.IsChangedValue(setting.Minimum_Param.OldValue, minD, stepD);
                setting.Maximum_Param.Changed = setting.IsChangedValue(setting.Maximum_Param.OldValue, maxD, stepD);

                var i = 0;

                // limitVal is the setting's value clamped into the range. It is what the
                // single-column paths show.
                var limitVal = setting.CorrectValue(setting.Value, minD, maxD, precCount);
                // Each stored value is clamped into the range and written back in place, and its
                // nominal counterpart is rewritten at the same index. The counter i is shared
                // across the lambda calls.
                value.Values.Each(val =>
                {
                    var tmpVal = setting.CorrectValue(val, minD, maxD, precCount);

                    setting.Value_Param.Values [i] = tmpVal;
                    setting.NominalValue_Param.Values [i++] = setting.ValueInNominal(tmpVal);
                });

                if (limit != null)
                {
                    // Multiple suites with limits get one combo per suite, each selecting that
                    // suite's own value. Otherwise a single combo in clmnValue selects limitVal.
                    if (IsGroupsMoreThanOne && isLimits)
                    {
                        for (var i1 = 0; i1 < CZGConfig.SettingSuiteList.Count; i1++)
                        {
                            var cell1 = dtGrdVwProtectSettings [valueColumns [i1].Index, rowIndex] as DataGridViewComboBoxObjectListCell;
                            if (cell1 == null)
                            {
                                dtGrdVwProtectSettings [valueColumns [i1].Index, rowIndex].Dispose();
                                cell1 = new DataGridViewComboBoxObjectListCell();
                                dtGrdVwProtectSettings [valueColumns [i1].Index, rowIndex] = cell1;
                                cell1.Style.Format = string.Empty;
                                cell1.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            }

                            // The value and items are cleared before refilling, so entries and
                            // selection from a previous protect do not remain. Item values are
                            // parsed with double.Parse from the limit entries.
                            cell1.Value = null;
                            cell1.ClearItems();

                            foreach (var e in limit.Values.ToList())
                                cell1.AddItem(e.Name, double.Parse(e.Value));

                            cell1.SelectedObject = value.GetValue(i1);
                        }
                    }
                    else
                    {
                        var cell = dtGrdVwProtectSettings[clmnValue.Index, rowIndex] as DataGridViewComboBoxObjectListCell;
                        if (cell == null)
                        {
                            dtGrdVwProtectSettings[clmnValue.Index, rowIndex].Dispose();
                            cell = new DataGridViewComboBoxObjectListCell();
                            dtGrdVwProtectSettings[clmnValue.Index, rowIndex] = cell;
                            cell.Style.Format = string.Empty;
                            cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        }

                        cell.Value = null;
                        cell.ClearItems();

                        foreach (var e in limit.Values.ToList())
                            cell.AddItem(e.Name, double.Parse(e.Value));

                        cell.SelectedObject = limitVal;
                    }
                }
                else
                {
                    var format1 = format;
                    // Example: with three suites and a Value_Param holding one value, 10, and
                    // transform 1, all three columns show 10. With three values, each column shows
                    // its own value.
                    if (CZGConfig.SettingSuiteList.Count > 1 && isLimits )
                    {
                        var onlyOneValue = setting.Value_Param.ValuesCount == 1;
                        var value0 = value.GetValue(0) * transform;
                        for (int j = 0; j < CZGConfig.SettingSuiteList.Count; j++)
                        {
                            if (!(dtGrdVwProtectSettings[valueColumns[j].Index, rowIndex] is DataGridViewTextBoxCell))
                            {
                                dtGrdVwProtectSettings[valueColumns[j].Index, rowIndex].Dispose();
                                dtGrdVwProtectSettings[valueColumns[j].Index, rowIndex] = new DataGridViewTextBoxCell();
                            }
                            dtGrdVwProtectSettings[valueColumns[j].Index, rowIndex].Value = onlyOneValue ? value0 : value.GetValue(j)*transform;
                            dtGrdVwProtectSettings[valueColumns[j].Index, rowIndex].Style.Format = format1;
                        }
                    }
                    else
                    {
                        if (!(dtGrdVwProtectSettings[clmnValue.Index, rowIndex] is DataGridViewTextBoxCell))
                        {
                            dtGrdVwProtectSettings[clmnValue.Index, rowIndex].Dispose();
                            dtGrdVwProtectSettings[clmnValue.Index, rowIndex] = new DataGridViewTextBoxCell();
                        }
                        // In single-column mode the clamped value is shown, scaled by the
                        // transform.
                        dtGrdVwProtectSettings[clmnValue.Index, rowIndex].Value = limitVal * transform;
                        dtGrdVwProtectSettings[clmnValue.Index, rowIndex].Style.Format = format1;
                    }
                }

                // Minimum and maximum are shown scaled like the value. The format is assigned only
                // when it differs from the current one.
                dtGrdVwProtectSettings[clmnMinimum.Index, rowIndex].Value = minD * transform;
                if (dtGrdVwProtectSettings[clmnMinimum.Index, rowIndex].Style.Format != format)
                    dtGrdVwProtectSettings[clmnMinimum.Index, rowIndex].Style.Format = format;

                dtGrdVwProtectSettings[clmnMaximum.Index, rowIndex].Value = maxD * transform;
                if (dtGrdVwProtectSettings[clmnMaximum.Index, rowIndex].Style.Format != format)
                    dtGrdVwProtectSettings[clmnMaximum.Index, rowIndex].Style.Format = format;

                // The unit column's cells are expected to already be combo object list cells. The
                // cast fails otherwise.
                var unitCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectSettings[clmnSettingUnit.Index, rowIndex];
                unitCell.Value = null;
                unitCell.ClearItems();              

                // Primary offers the unit name, Secondary offers the nominal name, and Both offers
                // the two of them, each tagged with its UnitMode.
                if (setting.LzgSetting.AvailableUnitModes == UnitMode.Primary ||
                    setting.LzgSetting.AvailableUnitModes == UnitMode.Both)
                {
                    unitCell.AddItem(setting.Unit.Name, UnitMode.Primary);
                }

                if (setting.LzgSetting.AvailableUnitModes == UnitMode.Secondary ||
                    setting.LzgSetting.AvailableUnitModes == UnitMode.Both)
                {
                    unitCell.AddItem(setting.Unit.NominalName, UnitMode.Secondary);
                }

                unitCell.SelectedObject = setting.UnitMode;
                
                // The unit can be switched only when both modes are offered. A single choice is
                // shown as plain read-only text.
                if (unitCell.ItemCount > 1)
                {
                    unitCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                    unitCell.ReadOnly = false;
                }
                else
                {
                    unitCell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                    unitCell.ReadOnly = true;
                }

                dtGrdVwProtectSettings[clmnUniqRange.Index, rowIndex].Value = setting.DiapasonIsUnique;
                // Minimum and maximum can be edited only for settings whose range is marked
                // unique.
                dtGrdVwProtectSettings[clmnMinimum.Index, rowIndex].ReadOnly =
                dtGrdVwProtectSettings[clmnMaximum.Index, rowIndex].ReadOnly = !setting.DiapasonIsUnique;

                ((DataGridViewTextBoxCell) dtGrdVwProtectSettings[clmnDescription.Index, rowIndex]).MaxInputLength = NameMaxInputLength;
                dtGrdVwProtectSettings[clmnDescription.Index, rowIndex].Value = setting.Description;
            }

            // For these generator versions, the unique-range and description cells and columns are
            // locked and greyed. This loop runs over every row, the work-state row included, so
            // its read-only flag and back colour win over those set above.
            var isF = (IsNoneGeneratorVersion || IsFreeGeneratorVersion || IsProGeneratorVersion || IsFreeBCGeneratorVersion);
            for ( var i2 = 0; i2 < dtGrdVwProtectSettings.Rows.Count; i2++ )
            {
                dtGrdVwProtectSettings [clmnUniqRange.Index, i2].ReadOnly =
                    clmnUniqRange.ReadOnly =
                    dtGrdVwProtectSettings [clmnDescription.Index, i2].ReadOnly =
                    clmnDescription.ReadOnly = isF;

                dtGrdVwProtectSettings[clmnDescription.Index, i2].Style.BackColor =
                    dtGrdVwProtectSettings[clmnUniqRange.Index, i2].Style.BackColor = isF ? Features.ReadOnlyCellBackColor : Color.White;
            }

            //---Видимость настроек защиты -  видны те, что взведены в ЛЗГ
            var protectSettingsIsVisible = currentProtect.Settings
                                                         .OrderBy( item => item.DisplayIndex )
                                                         .Select( item => item.Visible )
                                                         .ToArray();

            // Visibility flags are ordered by DisplayIndex and applied to row i plus the offset.
            // This matches the row placement above when DisplayIndex runs from 0 to Count-1. The
            // fixed rows keep their visibility.
            foreach ( int i in Enumerable.Range( 0, currentProtect.Settings.Count ) )
            {
                var row = dtGrdVwProtectSettings.Rows[i + ProtectSettingsRowsOffset];        
                row.Visible = protectSettingsIsVisible[i];
            }

            // The grid is sized to its preferred height so every row shows without its own
            // scrolling. The setting-name column is fitted to its displayed cells before the
            // repaint.
            dtGrdVwProtectSettings.Height = dtGrdVwProtectSettings.PreferredSize.Height;
            dtGrdVwProtectSettings.Columns[clmnSetting.Index].Width = dtGrdVwProtectSettings.Columns[clmnSetting.Index].GetPreferredWidth(DataGridViewAutoSizeColumnMode.DisplayedCells, true);
            dtGrdVwProtectSettings.Invalidate();
        }

        #endregion
        #region ProtectOutputsDataGridView

        private void UpdateCurrentProtectOutputsView(CzgProtect2 currentProtect)
        {
            // Row updates are wrapped in the begin/end pair, and the finally block runs EndUpdate
            // even if filling a row throws.
            BeginUpdate_dtGrdVwProtectOutputs();
            try
            {
                dtGrdVwProtectOutputs.RowCount = currentProtect.Outputs.Count;

                foreach (var output in currentProtect.Outputs)
                {
                    // Each output is written to the row given by its own Index. So Index values
                    // must fall within 0 to Outputs.Count-1.
                    var rowIndex = output.Index;

                    dtGrdVwProtectOutputs[0, rowIndex].Value = output.LzgOutput.Name;
                    dtGrdVwProtectOutputs[1, rowIndex].Value = output.Used;
                }

                // Outputs can be edited only in the All or Full generator versions. Otherwise the
                // grid is disabled, and the name column and Column7 get the read-only back colour.
                var allOut = IsAllGeneratorVersion || IsFullGeneratorVersion;
                dtGrdVwProtectOutputs.Height = dtGrdVwProtectOutputs.PreferredSize.Height;
                dtGrdVwProtectOutputs.Enabled = allOut;

                dtGrdVwProtectOutputs.Columns[0].DefaultCellStyle.BackColor = Column7.DefaultCellStyle.BackColor =
                    !dtGrdVwProtectOutputs.Enabled ? Features.ReadOnlyCellBackColor : Color.White;
            }
            finally
            {
                EndUpdate_dtGrdVwProtectOutputs();
            }
        }

        #endregion
    }
}
