/*
 * Drives the logic-element editor's two grids: the main element grid, where each row is one
 * element, and the group-settings grid, where row i shows an element's parameter values for
 * settings suite i. CellFormatting colours and locks main-grid cells from each element's category
 * and changed flags. DataBindingComplete merges equal Protect cells into row spans. Move actions
 * and a right-click menu change elements and then refresh the views. CurrentElement maps the
 * current main-grid row back to an element and refreshes the shared currentRowIndex field, which
 * UpdateGroupSettingsView reads after calling it.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.LZG2;
using Melrevio.UUtils;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class LogicElementsEditor2 : CzgDocumentView2
    {
        #region Events

        private void dtGrdVwLogicElements_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // Header cells have index -1 and carry no element, so they are skipped.
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;
            int iRow = e.RowIndex;

            // A row index at or past the binding source count, such as the new-row placeholder,
            // has no view model behind it.
            if (iRow >= bindingSrcLogicElements.Count) return;

            CzgLogicElement2 element = ((LogicElementViewModel)bindingSrcLogicElements[iRow]).LogicElement;

            bool highlightChanged = false;

            // For fixed-setting elements, every column outside the list of setting-related columns
            // is greyed out and made read-only. Only those value, range and flag columns stay
            // editable.
            if (element.Category == LogicElementCategory.FixedSetting)
            {
                if (e.ColumnIndex != clmnDtSettingValue.Index &&
                    e.ColumnIndex != clmnChRomDeadCount.Index &&
                    e.ColumnIndex != clmnChRomDeadLevels.Index &&
                    e.ColumnIndex != clmnChRomNMax.Index &&
                    e.ColumnIndex != clmnChRomNMin.Index &&
                    e.ColumnIndex != clmnChRomNStart.Index &&
                    e.ColumnIndex != clmnCounterSettingValue.Index &&
                    e.ColumnIndex != clmnMonostableConstantSettingValue.Index &&
                    e.ColumnIndex != clmnProgramLiningSettingValue.Index &&
                    e.ColumnIndex != clmnPulseGeneratorPeriod.Index  &&
                    e.ColumnIndex != clmnPulseGeneratorPulseWidth.Index  &&
                    e.ColumnIndex != clmnSettingChangeable.Index  &&
                    e.ColumnIndex != clmnSettingVisible.Index &&
                    e.ColumnIndex != clmnMinimum.Index &&
                    e.ColumnIndex != clmnMaximum.Index)

                {
                    e.CellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                    dtGrdVwLogicElements.Rows[e.RowIndex].Cells[e.ColumnIndex].ReadOnly = true;
                }
            }

            // Null unless the element is a ChRom, so each ChRom column branch below also checks
            // for null. For a non-ChRom element those columns fall through with no highlight.
            ChRom chrom = element as ChRom;
            if (e.ColumnIndex == clmnName.Index)
            {
                highlightChanged = element.Name_Param.IsChanged;
                if (clmnName.ReadOnly)
                {
                    e.CellStyle.BackColor = Settings.Default.DisabledDataGridViewCellBackColor;
                }
            }

            else if (e.ColumnIndex == clmnDtSettingValue.Index || e.ColumnIndex == clmnMonostableConstantSettingValue.Index || e.ColumnIndex == clmnAnalogConst.Index)
            {
                highlightChanged = element.SettingValue_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnSettingChangeable.Index)
            {
                highlightChanged = element.SettingChangeable_Param.IsChanged;
                // The SettingChangeable flag is locked in Pro, Free and None generator versions,
                // and also when the setting is hidden. This branch writes the cell's own Style
                // rather than e.CellStyle, so the colour stays on the cell.
                dtGrdVwLogicElements[e.ColumnIndex, e.RowIndex].ReadOnly = IsProGeneratorVersion || IsFreeGeneratorVersion || IsNoneGeneratorVersion || !element.SettingVisible;
                dtGrdVwLogicElements[e.ColumnIndex, e.RowIndex].Style.BackColor = dtGrdVwLogicElements[e.ColumnIndex, e.RowIndex].ReadOnly ? Settings.Default.DisabledDataGridViewCellBackColor : Features.ReadWriteCellBackColor;



            }

            else if (e.ColumnIndex == clmnSettingVisible.Index)
            {
                highlightChanged = element.SettingVisible_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnChRomNMax.Index && chrom != null)
            {
                highlightChanged = chrom.NMax_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnChRomNMin.Index && chrom != null)
            {
                highlightChanged = chrom.NMin_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnChRomNStart.Index && chrom != null)
            {
                highlightChanged = chrom.NStart_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnChRomDeadLevels.Index && chrom != null)
            {
                highlightChanged = chrom.DeadLevels_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnPulseGeneratorPeriod.Index && element as PulseGenerator != null)
            {
                highlightChanged = (element as PulseGenerator).PeriodInSeconds_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnPulseGeneratorPulseWidth.Index && element as PulseGenerator != null)
            {
                highlightChanged = (element as PulseGenerator).PulseWidthInSeconds_Param.IsChanged;
            }

            else if (e.ColumnIndex == clmnCounterSettingValue.Index && element as Counter != null)
            {
                highlightChanged = (element as Counter).SettingValue_Param.IsChanged;
            }

            else if (e.ColumnIndex == LE_Desc_Ru.Index)
            {
                // Both description columns use the single Descriprion_Param changed flag. An edit
                // in either language highlights both cells.
                highlightChanged = element.Descriprion_Param.IsChanged;
            }

            else if (e.ColumnIndex == LE_Desc_En.Index)
            {
                highlightChanged = element.Descriprion_Param.IsChanged;
            }
            else if (e.ColumnIndex == clmnMinimum.Index)
            {
                highlightChanged = element.MinSettingValue_Param.IsChanged;

                // The range's fractional digit count picks the numeric format. With 2 digits the
                // format is "N2", and 1234.5 is shown with two decimals and group separators.
                if (element.LimitRange != null)
                    e.CellStyle.Format = "N" + element.LimitRange.GetFractionalDigits;
            }

            else if (e.ColumnIndex == clmnMaximum.Index)
            {
                highlightChanged = element.MaxSettingValue_Param.IsChanged;

                if (element.LimitRange != null)
                    e.CellStyle.Format = "N" + element.LimitRange.GetFractionalDigits;
            }

            // This runs last, so the changed-value colour overrides the disabled colour set above
            // for the same cell.
            if (highlightChanged)
            {
                e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
            }

        }

        void dtGrdVwLogicElements_DataBindingComplete(object sender, DataGridViewBindingCompleteEventArgs e)
        {
            // Spans are only worked out while the Protect column is shown.
            if (!clmnProtect.Visible) return;
            
            // Walks the rows once, and each outer pass handles one run of equal Protect values.
            // For example, with values "A","A","B",null, row 0 gets RowSpan 2, row 2 gets 1 and
            // row 3 gets 1. Row 1 lies inside the first span and is never assigned.
            int i = 0;

            while (i < dtGrdVwLogicElements.RowCount)
            {
                var cell = (DataGridViewTextBoxCellEx)dtGrdVwLogicElements[clmnProtect.Index, i];

                string val = (string)cell.Value;

                // A null or empty value never starts a run; the cell spans only itself.
                if (string.IsNullOrEmpty(val))
                {
                    cell.RowSpan = 1;
                    ++i;
                    continue;
                }

                // Rows after the first are compared as text, a null value reading as empty, while
                // the first row of a run is null-checked above.
                while (true)
                {
                    ++i;
                    if (i == dtGrdVwLogicElements.RowCount)
                    {
                        break;
                    }

                    // Convert.ToString turns a null value into an empty string, so a null ends a
                    // run of non-empty text.
                    var val2 = Convert.ToString(dtGrdVwLogicElements[clmnProtect.Index, i].Value);

                    if (String.CompareOrdinal(val2, val) != 0)
                    {
                        break;
                    }
                }

                // i now points to the first row that is not in the run, so the difference is the
                // run length.
                cell.RowSpan = (i - cell.RowIndex);
            }
        }

        private void actionMoveLogicElementUp_Execute(object sender, EventArgs e)
        {
            // Rows are sorted by index because SelectedRows comes back in selection order. The top
            // row then decides whether the move is possible.
            var selectedRows = dtGrdVwLogicElements.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).ToList();

            // With no full-row selection, the row holding the current cell is moved instead.
            if (!selectedRows.Any() && dtGrdVwLogicElements.CurrentRow != null) selectedRows.Add(dtGrdVwLogicElements.CurrentRow);

            if (!selectedRows.Any()) return;

            // If the topmost selected row is already first, the whole block stays put instead of
            // being partly moved.
            if (selectedRows.First().Index == 0) return;

            var movingElements = selectedRows.Select(row => ((LogicElementViewModel)bindingSrcLogicElements[row.Index]).LogicElement).ToList();
            // Rows are mapped to element objects before the move, so the follow-up selection finds
            // the same elements at their new rows.
            MoveLogicElementsUp(movingElements);
            SelectLogicElementRows(movingElements);
        }

        private void actionMoveLogicElementDown_Execute(object sender, EventArgs e)
        {
            var selectedRows = dtGrdVwLogicElements.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).ToList();

            if (!selectedRows.Any() && dtGrdVwLogicElements.CurrentRow != null) selectedRows.Add(dtGrdVwLogicElements.CurrentRow);

            if (!selectedRows.Any()) return;

            // The block moves only if its lowest row is not the last grid row.
            if (selectedRows.Last().Index == dtGrdVwLogicElements.RowCount - 1) return;

            var movingElements = selectedRows.Select(row => ((LogicElementViewModel)bindingSrcLogicElements[row.Index]).LogicElement).ToList();

            if (!movingElements.Any() && dtGrdVwLogicElements.CurrentRow != null)
            {
                movingElements.Add(((LogicElementViewModel)dtGrdVwLogicElements.CurrentRow.DataBoundItem).LogicElement);
            }
            MoveLogicElementsDown(movingElements);
            SelectLogicElementRows(movingElements);
        }

        private void actionMoveDtToProtect_Execute(object sender, EventArgs e)
        {
            var selectedRows = dtGrdVwLogicElements.SelectedRows.Cast<DataGridViewRow>().OrderBy(row => row.Index).ToList();

            if (!selectedRows.Any() && dtGrdVwLogicElements.CurrentRow != null) selectedRows.Add(dtGrdVwLogicElements.CurrentRow);

            if (!selectedRows.Any()) return;

            var movingElements = selectedRows.Select(row => ((LogicElementViewModel)bindingSrcLogicElements[row.Index]).LogicElement).ToList();
            // Runs only when every selected element is a Delay. A single non-Delay row cancels the
            // whole action.
            if (movingElements.Any(x => !(x is Delay))) return;
            
            MoveDtElementsToProtect(movingElements);
            SelectLogicElementRows(movingElements);
        }

        void dtGrdVwLogicElements_CellValidated(object sender, DataGridViewCellEventArgs e)
        {
            // Shared by both grids. It acts only on the pulse-generator period and pulse-width
            // columns of whichever grid raised the event.
            if (sender == dtGrdVwLogicElements && (e.ColumnIndex == clmnPulseGeneratorPeriod.Index || e.ColumnIndex == clmnPulseGeneratorPulseWidth.Index) ||
                sender == dgViewGroupSettings && (e.ColumnIndex == clmnPulseGeneratorPeriod_Group.Index || e.ColumnIndex == clmnPulseGeneratorPulseWidth_Group.Index))
            {
                var dataGridView = (DataGridView)sender;
                // Every '.' in the committed text becomes ','. For example, "0.25" is stored as
                // "0,25".
                dataGridView[e.ColumnIndex, e.RowIndex].Value = dataGridView[e.ColumnIndex, e.RowIndex].Value.ToString().Replace(".",",");
            }
        }

        void dtGrdVwLogicElements_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

            int iRow = e.RowIndex;

            if (iRow >=  bindingSrcLogicElements.Count) return;

            CzgLogicElement2 element = ((LogicElementViewModel)bindingSrcLogicElements[iRow]).LogicElement;

            // Only the ProgramLining setting column is recoloured here, white when unchanged and
            // the changed-value colour otherwise.
            if (e.ColumnIndex == clmnProgramLiningSettingValue.Index)
            {
                ProgramLining progrLining = element as ProgramLining;
                if (progrLining != null)
                {
                    dtGrdVwLogicElements.Rows[e.RowIndex].Cells[e.ColumnIndex].Style.BackColor =
                        (progrLining.SettingValue_Param.IsChanged
                        ? Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue
                        : Color.White);
                }
            }
        }

        void dtGrdVwLogicElements_CellMouseUp(object sender, DataGridViewCellMouseEventArgs e)
        {
            // A DataGridView checkbox holds its new value in edit mode until editing ends. Ending
            // the edit on mouse-up commits the toggle straight away for the two flag columns.
            if (e.ColumnIndex.In(clmnSettingChangeable.Index, clmnSettingVisible.Index) && e.RowIndex != -1)
                dtGrdVwLogicElements.EndEdit();
        }

        private void dgViewGroupSettings_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The settings-source menu applies only to a right-click on a data row when more than
            // one settings suite exists.
            if (e.Button != MouseButtons.Right || CZGConfig.SettingSuiteList.Count == 1 || e.RowIndex < 0 ) return;
            if (currentRowIndex < 0) return;
            // Reading CurrentElement also refreshes currentRowIndex, but the check just above uses
            // the value it held before this read.
            if (CurrentElement == null || !IsInGenerator) return;
            var wasUnsubscribed = false;
            // The callback passed below as android only raises this flag. The warning is shown
            // after UpdateView, once the callback has been called.
            Action executor = () => wasUnsubscribed = true;
            var element = CurrentElement;
            ChRom chRom;
            // Chooses the parameter from the clicked column. ChRom columns need a ChRom element.
            // The value columns, and column 0 outside the pulse-generator and ChRom tabs, use
            // SettingValue_Param.
            if (e.ColumnIndex == clmnChRomDeadLevels_Group.Index && (chRom = element as ChRom) != null)
                SourсeSettingsExecute(chRom.DeadLevels_Param, x => true, android: executor);
            else if (e.ColumnIndex == clmnChRomNStart_Group.Index && (chRom = element as ChRom) != null)
                SourсeSettingsExecute(chRom.NStart_Param, x => true, android: executor);
            else if (e.ColumnIndex.In(clmnCounterSettingValue_Group.Index, clmnDtSettingValue_Group.Index, clmnMonostableConstantSettingValue_Group.Index, clmnProgramLiningSettingValue_Group.Index) || e.ColumnIndex == 0 && tabCntrlLogicElementType.SelectedTab.NotIn(tabPgPulseGenerators, tabChroms))
                SourсeSettingsExecute(element.SettingValue_Param, android: executor);
            else if (e.ColumnIndex == clmnPulseGeneratorPeriod_Group.Index && element as PulseGenerator != null)
                if (((PulseGenerator)element).PulseWidthInSeconds_Param.Values.Max() >= ((PulseGenerator)element).PeriodInSeconds_Param.Values.Min())
                    SourсeSettingsExecute(((PulseGenerator)element).PeriodInSeconds_Param, signal: ((PulseGenerator)element), android: executor);
                else SourсeSettingsExecute(((PulseGenerator)element).PeriodInSeconds_Param, android: executor);
            else if (e.ColumnIndex == clmnPulseGeneratorPulseWidth_Group.Index && element as PulseGenerator != null)
                if (((PulseGenerator)element).PulseWidthInSeconds_Param.Values.Max() >= ((PulseGenerator)element).PeriodInSeconds_Param.Values.Min())
                    SourсeSettingsExecute(((PulseGenerator)element).PulseWidthInSeconds_Param, signal: ((PulseGenerator)element), android: executor);
                else SourсeSettingsExecute(((PulseGenerator)element).PulseWidthInSeconds_Param, android: executor);
            // The view is refreshed whether or not a branch matched.
            UpdateView();
            if (wasUnsubscribed) MessageBox.Show(Resources.SettingsForAllGroupsChangedToCommon, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        #endregion

        #region Properties

        /// <summary>
        /// Depends on the grid rows being in the same order as the elements allowed on the current
        /// tab. Row k is matched to the k-th element of the filtered list, and an index past the
        /// end gives null.
        /// </summary>
        public CzgLogicElement2 CurrentElement
        {
            get
            {
                // This getter has a side effect: each read stores the current row index in
                // currentRowIndex, or -1 when there is no current row.
                currentRowIndex = dtGrdVwLogicElements.CurrentRow != null ? dtGrdVwLogicElements.CurrentRow.Index : -1;
                if (currentRowIndex < 0) return null;

                var dynamicLogicElements = _dynamicElements.Where(LogicElementAllowedForCurrentTab).ToList();

                return dynamicLogicElements.Count > currentRowIndex ? dynamicLogicElements[currentRowIndex] : null;
            }
        }

        #endregion

        private void dtGrdVwLogicElements_CurrentCellChanged(object sender, EventArgs e)
        {
            // Skipped during a bulk update (isUpdating) and when no element is current.
            if (CurrentElement == null || isUpdating) return;

            UpdateGroupSettingsView();
        }

        /// <summary>
        /// Fills the column that matches the element's type, with one value per settings suite. It
        /// then sets read-only on every cell except column 0. The type checks run in order: Delay,
        /// AnalogConstant, ChRom, Counter, MonostableConstant, ProgramLining, PulseGenerator.
        /// </summary>
        public void UpdateGroupSettingsView()
        {
            if (CurrentElement == null) return;
            DataGridView dataView = dgViewGroupSettings;
            CzgLogicElement2 element = CurrentElement;
            // currentRowIndex is valid here because the CurrentElement read above has just
            // refreshed it. When the current cell is in column 0, the cell in column 1 of the same
            // row is selected as well.
            if (dtGrdVwLogicElements.CurrentCell.ColumnIndex == 0)
                dtGrdVwLogicElements.Rows[currentRowIndex].Cells[1].Selected = true;

            Delay delay;
            if ((delay = element as Delay) != null)
            {
                for (var i = 0; i < dataView.RowCount; i++)
                    dataView[clmnDtSettingValue_Group.Index, i].Value = delay.SettingValue_Param.GetValue(i);
            }
            else
            {
                AnalogConstant ac;
                if ((ac = element as AnalogConstant) != null)
                {
                    for (var i = 0; i < dataView.RowCount; i++)
                        dataView[clmnAnalogConst_Group.Index, i].Value = ac.SettingValue_Param.GetValue(i);
                }
                else
                {
                    ChRom charact;
                    if ((charact = element as ChRom) != null)
                    {
                        for (var i = 0; i < dataView.RowCount; i++)
                        {
                            dataView[clmnChRomNMin_Group.Index, i].Value = charact.NMin_Param.GetValue(i);
                            dataView[clmnChRomNMax_Group.Index, i].Value = charact.NMax_Param.GetValue(i);
                            dataView[clmnChRomNStart_Group.Index, i].Value = charact.NStart_Param.GetValue(i);
                            // Counts the comma-separated entries that are not blank. For example,
                            // "1, 3,,5 " splits into "1"," 3","","5 " and gives 3.
                            dataView[clmnChRomDeadCount_Group.Index, i].Value =
                                charact.DeadLevels_Param.GetValue(i).Split(',').Count(x => !string.IsNullOrEmpty(x.Trim()));
                            dataView[clmnChRomDeadLevels_Group.Index, i].Value = charact.DeadLevels_Param.GetValue(i);
                        }
                        // Header height is refit after the ChRom columns are filled.
                        dataView.AutoResizeColumnHeadersHeight();
                    }
                    else
                    {
                        Counter counter;
                        if ((counter = element as Counter) != null)
                        {
                            for (var i = 0; i < dataView.RowCount; i++)
                                dataView[clmnCounterSettingValue_Group.Index, i].Value = counter.SettingValue_Param.GetValue(i);
                        }
                        else
                        {
                            MonostableConstant mc;
                            if ((mc = element as MonostableConstant) != null)
                            {
                                for (var i = 0; i < dataView.RowCount; i++)
                                    dataView[clmnMonostableConstantSettingValue_Group.Index, i].Value = mc.SettingValue_Param.GetValue(i);
                            }
                            else
                            {
                                ProgramLining progrLining;
                                if ((progrLining = element as ProgramLining) != null)
                                {
                                    for (var i = 0; i < dataView.RowCount; i++)
                                    {
                                        // The setting is shown as a checkbox, ticked only when the
                                        // stored value equals exactly 1.
                                        dataView[clmnProgramLiningSettingValue_Group.Index, i].Value = progrLining.SettingValue_Param.GetValue(i)==1d;
                                        
                                        var isIndparam = element.SettingValue_Param.IsIndividual;
                                        var isChanged = element.SettingValue_Param.GetChanged(i);
                                        // Four colours follow from two flags. Changed and
                                        // individual gives ChangedIndParamColor. Changed only
                                        // gives the changed-value colour. Individual only gives
                                        // IndividualParamColor. Neither gives white.
                                        dataView[clmnProgramLiningSettingValue_Group.Index, i].Style.BackColor =
                                            isChanged
                                                ? (isIndparam
                                                    ? Settings.Default.ChangedIndParamColor
                                                    : Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue)
                                                : (isIndparam
                                                    ? Settings.Default.IndividualParamColor
                                                    : Color.White);
                                    }
                                }
                                else
                                {
                                    PulseGenerator pg;
                                    if ((pg = element as PulseGenerator) != null)
                                    {
                                        var lr = CZGConfig.LZGConfig.LimitsList["LE_GEN_length"] as LzgLimitRange;
                                        // Three decimals by default. A limit step between 0 and 1
                                        // overrides this with a precision that
                                        // Utils.GetDoublePrecision derives from the step, so the
                                        // shown digits match the step.
                                        int precision = 3;
                                        if (lr != null && lr.Step < 1 && lr.Step > 0)
                                            precision = Melrevio.UUtils.Utils.GetDoublePrecision(lr.Step);
                                        for (int i = 0; i < dataView.RowCount; i++)
                                        {
                                            // The text is formatted as "F" plus the precision.
                                            // With precision 3, a value of 1.5 shows as 1.500,
                                            // using the culture's decimal separator.
                                            dataView[clmnPulseGeneratorPeriod_Group.Index, i].Value =
                                                pg.PeriodInSeconds_Param.GetValue(i).ToString("F" + precision);
                                            dataView[clmnPulseGeneratorPulseWidth_Group.Index, i].Value =
                                                pg.PulseWidthInSeconds_Param.GetValue(i).ToString("F" + precision);
                                        }
                                    }
                                }
                            }

                        }
                    }
                }
            }
            // In ARM or ARM LAPNU, or in the free generator, editing is off when the element is
            // not changeable. ARM LAPNU also turns it off on the ProgramLining tab for elements
            // not enabled in LAPNU, once the config version reaches the one checked.
            var disableChangeable = (IsInArmOrArmLAPNU || IsFreeGeneratorVersion) &&
                                    (!element.SettingChangeable ||
                                     (IsArmLapnu && tabCntrlLogicElementType.SelectedTab == tbPgProgramLining &&
                                      !element.EnableInLAPNU && CZGConfig.CzgVersion >= "4.5.0.4"));
            // In the free generator, a disabled element is locked even inside the generator.
            var itemLocked = IsFreeGeneratorVersion && disableChangeable;
            for (int i = 0; i < dataView.RowCount; i++)
            {
                // Column 0 is skipped. '|' binds tighter than '&&', so the first part reads as
                // (not the active suite row, or disabled) and not in generator. Outside the
                // generator only the active suite's row is editable, and only if editing is not
                // disabled. Inside it every row is editable unless itemLocked is set or the column
                // itself is read-only.
                for (int j = 1; j < dataView.ColumnCount; j++)
                    dataView[j, i].ReadOnly = (!(i == CZGConfig.SettingSuiteList.ActiveSettingsIndex) | disableChangeable && !IsInGenerator)
                        | itemLocked
                        | dataView.Columns[j].ReadOnly;
            }
            // The grid is repainted so the new read-only states and values show at once.
            dgViewGroupSettings.Refresh();
        }
    }
}
