using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using Melrevio.ARMLib.StatusFormManager;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Protects;
using Melrevio.Common;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class ARMProtectsView2 : CzgDocumentView2
    {
        /// <summary>
        /// Column positions in dtGrdProtects: 0 is the enable check box and 1 is the numbered name;
        /// ProtectName_ColIndex - 1 also addresses the label column of dataGridViewName.
        /// </summary>
        private const int ProtectActive_ColIndex = 0;
        private const int ProtectName_ColIndex = 1;
        private const int Protect_ImageIndex = 0;
        /// <summary>
        /// Nesting counter, raised while the view writes cells itself; each increment is paired
        /// with a decrement in a finally block, so nested fills such as RowEnter calling
        /// UpdateCurrentProtectSettingsView balance out, and
        /// dtGrdVwProtectSettings_CellValueChanged only acts when it is zero or below.
        /// </summary>
        private int _isInit;
        /// <summary>
        /// Backing field of CurrentProtect; dtGrdProtects_RowEnter writes this field directly
        /// rather than going through the property.
        /// </summary>
        private CzgProtect2 m_CurrentProtect;
        /// <summary>
        /// Index of the binding combo column (Column3) in dtGrdVwProtectWorkStateParameters, which
        /// is the second of its two columns.
        /// </summary>
        private const int ProtectInputsColumnIndex_InputBinding = 1;
        /// <summary>
        /// True only for the moment cmbBxMeasurand_SelectedIndexChanged writes the chosen unit into
        /// the cell, so ChangeProtectSettingUnitMode updates the model without rebuilding the grid
        /// while the combo editor is still open.
        /// </summary>
        private bool _isNotUpdating = false;
        /// <summary>
        /// Per-group value columns inserted after clmnValue by the constructor; a column's position
        /// in this list is the setting-suite index, so valueColumns.IndexOf(column) turns a grid
        /// column into a group index, and it gives -1 for clmnValue.
        /// </summary>
        private List<DataGridViewColumn> valueColumns = new List<DataGridViewColumn>();
        private CzgProtect2 CurrentProtect
        {
            get
            {
                return m_CurrentProtect;
            }
            set
            {
                m_CurrentProtect = value;
            }
        }
        /// <summary>
        /// With the enable row present, a setting whose DisplayIndex is d sits on grid row d + 1
        /// (DisplayIndex 2 goes to row 3); handlers subtract this offset to find the setting again.
        /// </summary>
        private int ProtectSettingsRowsOffset { get { return IsCzgVersion4507 ? 1 : 0; } }  // доп. строка "Защита введена"
        /// <summary>
        /// Row of the enable check boxes, or -1 when that row does not exist; -1 never equals a
        /// data row, and the handlers reject negative row indexes first.
        /// </summary>
        private int ProtectWorkStateGroupParametersRowIndex { get { return IsCzgVersion4507 ? 0 : -1; } }
        private bool IsGroupsMoreThanOne { get { return CZGConfig.SettingSuiteList.Count > 1; } }
        private bool IsCzgVersion4507 { get { return CZGConfig.CzgVersion >= "4.5.0.7"; } }

        /// <summary>
        /// Result views built in code rather than by the designer; each is hosted in its own
        /// CollapsablePanel, and UpdateCurrentProtectView shows or hides that panel.
        /// </summary>
        private readonly ProtectCalledFunctionResultsView _protectCalledFunctionResultsView;
        private readonly CollapsablePanel _protectCalledFunctionResultsViewPanel;
        private readonly ProtectInternalCircuitsResultsView _protectInternalCircuitsResultsView;
        private readonly CollapsablePanel _protectInternalCircuitsResultsViewPanel;

        /// <summary>
        /// Upper bound on fraction digits that NumberOfDigits may return.
        /// </summary>
        private const int MaxDigitNumberAfterDecSeparator = 5;  //кол-во цифр после разделителя в столбце Значение

        /// <summary>
        /// Sets up columns the designer cannot express, namely per-group value columns sized by
        /// Features.MaxGroupsCount, and adds the two result panels under splitContainer1.Panel2.
        /// </summary>
        public ARMProtectsView2()
        {
            InitializeComponent();

            // The enable column's value type must be bool, because handlers cast the cell value
            // with (bool).
            dtGrdProtects.Columns[ProtectActive_ColIndex].ValueType = typeof(bool);

            dtGrdVwProtectSettings.Columns[clmnValue.Index].DefaultCellStyle.Format = Features.DoubleParameterFormatN4;
            // Each new column goes in at clmnValue.Index + index for index 1..N, so they follow
            // clmnValue in the order clmnGroup1..clmnGroupN. With N = 3 and clmnValue at 1 they
            // take positions 2, 3 and 4, and clmnMinimum moves from 2 to 5, which is why later
            // lines read clmnMinimum.Index only after this insertion.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(index => dtGrdVwProtectSettings.Columns.Insert(clmnValue.Index + index,
                new DataGridViewTextBoxColumn
                {
                    Name = "clmnGroup" + index,
                    HeaderText = "clmnGroup" + index,
                    SortMode = DataGridViewColumnSortMode.NotSortable,
                    Width = 110
                }));
            // Minimum and maximum hold doubles so the numeric formats apply and CellEndEdit can
            // cast them with (double).
            dtGrdVwProtectSettings.Columns[clmnMinimum.Index].ValueType = typeof(double);
            dtGrdVwProtectSettings.Columns[clmnMinimum.Index].DefaultCellStyle.Format = Features.DoubleParameterFormatN4;
            dtGrdVwProtectSettings.Columns[clmnMaximum.Index].DefaultCellStyle.Format = Features.DoubleParameterFormatN4;

            dtGrdVwProtectSettings.Columns[clmnMaximum.Index].ValueType = typeof(double);

            // The name grid has a single row: the read-only label in column 0 and the protection
            // title in clmnNameValue.
            dataGridViewName.RowCount = 1;
            dataGridViewName[ProtectName_ColIndex - 1, 0].Value = Melrevio.CZGForms.Properties.Resources.ARMProtectsView2_ARMProtectsView2_Название;
            // The list is built after insertion and in the same order, so valueColumns[k] is the
            // column of setting suite k.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(index => valueColumns.Add(dtGrdVwProtectSettings.Columns[clmnValue.Index + index]));
            _protectCalledFunctionResultsView = new ProtectCalledFunctionResultsView();
            _protectCalledFunctionResultsView.SetClmnUnitReadOnly(true);

            _protectCalledFunctionResultsViewPanel = new CollapsablePanel();
            CollapsablePanel pnl = _protectCalledFunctionResultsViewPanel;
            _protectInternalCircuitsResultsView = new ProtectInternalCircuitsResultsView();
            _protectInternalCircuitsResultsViewPanel = new CollapsablePanel();
            CollapsablePanel pnl2 = _protectInternalCircuitsResultsViewPanel;

            // Layout is suspended while both panels are filled and added, so the docked controls
            // are arranged only once at ResumeLayout.
            splitContainer1.Panel2.SuspendLayout();
            pnl.SuspendLayout();
            pnl2.SuspendLayout();

            _protectCalledFunctionResultsView.Dock = DockStyle.Top;
            _protectInternalCircuitsResultsView.Dock = DockStyle.Top;

            pnl.Title = _protectCalledFunctionResultsView.Title;
            pnl.Dock = DockStyle.Top;
            pnl.Controls.Add(_protectCalledFunctionResultsView);

            pnl2.Title = _protectInternalCircuitsResultsView.Title;
            pnl2.Dock = DockStyle.Top;
            pnl2.Controls.Add(_protectInternalCircuitsResultsView);

            // Setting child indexes 0 and 1 puts the two new panels ahead of the designer panels
            // in z-order, which decides where they fall among the top-docked panels.
            splitContainer1.Panel2.Controls.Add(pnl);
            splitContainer1.Panel2.Controls.SetChildIndex(pnl, 0);
            splitContainer1.Panel2.Controls.Add(pnl2);
            splitContainer1.Panel2.Controls.SetChildIndex(pnl2, 1);

            pnl.ResumeLayout();
            pnl2.ResumeLayout();
            splitContainer1.Panel2.ResumeLayout();

            // Double buffering reduces flicker when the settings grid repaints many cells at once
            // after each rebuild.
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwProtectSettings, true);
        }

        /// <summary>
        /// Clearing the current protection lets the next ReloadProtects pick it again from the
        /// previously selected row.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            CurrentProtect = null;
        }

        /// <summary>
        /// Every view update rebuilds the list and the detail panels from CZGConfig.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            ReloadProtects();
        }

        /// <summary>
        /// Rebuilds the protection list from CZGConfig.ProtectList, restores the previous row
        /// selection and redraws the detail panels; _isInit is held above zero for the whole
        /// rebuild.
        /// </summary>
        private void ReloadProtects()
        {
            _isInit++;
            try
            {
                dtGrdProtects.Columns[ProtectActive_ColIndex].Visible = !IsCzgVersion4507;

                // Row to restore after the rebuild; 0 when nothing is current yet.
                int oldRow = dtGrdProtects.CurrentRow != null ? dtGrdProtects.CurrentRow.Index : 0;

                // Rows map one-to-one onto ProtectList by index; when IsArmLapnu is set the list
                // shows exactly three rows, otherwise one per protection.
                dtGrdProtects.RowCount = IsArmLapnu ? 3 : CZGConfig.ProtectList.Count;

                for (int index = 0; index < dtGrdProtects.RowCount; index++)
                {
                    var protect = CZGConfig.ProtectList[index];
                    // The row Tag holds the protection object, which the change, key and paint
                    // handlers read back instead of using the row index.
                    dtGrdProtects.Rows[index].Tag = protect;
                    // The default check-box cell is replaced by DataGridViewCheckBoxCellNoCache
                    // once, disposing the old cell; later reloads find the replacement and reuse
                    // it.
                    if (!(dtGrdProtects[ProtectActive_ColIndex, index] is DataGridViewCheckBoxCellNoCache))
                    {
                        dtGrdProtects[ProtectActive_ColIndex, index].Dispose();
                        dtGrdProtects[ProtectActive_ColIndex, index] = new DataGridViewCheckBoxCellNoCache();
                    }
                    // Writing the value raises dtGrdProtects_CellValueChanged, but since the value
                    // equals protect.ProtectEnabled, ChangeProtectWorkState returns without doing
                    // anything.
                    dtGrdProtects[ProtectActive_ColIndex, index].Value = protect.ProtectEnabled;
                    // Protections whose enable state may not change get a read-only check box
                    // painted in the read-only background color.
                    dtGrdProtects[ProtectActive_ColIndex, index].ReadOnly = !protect.ProtectEnableChangeAllowed;
                    dtGrdProtects[ProtectActive_ColIndex, index].Style.BackColor = protect.ProtectEnableChangeAllowed ? dtGrdProtects[ProtectActive_ColIndex, index].InheritedStyle.BackColor : Features.ReadOnlyCellBackColor;
                    // Label is the one-based index padded to two characters, then the name: Index
                    // 4 with name "X" becomes " 5:  X".
                    dtGrdProtects[ProtectName_ColIndex, index].Value =
                        String.Format(CultureInfo.CurrentCulture, "{0}:  {1}", (protect.Index + 1).ToString().PadLeft(2, ' '),
                                      protect.Name);
                }
                // The previous row's protection becomes current only when none is set, such as
                // after OnInitalizing, and only when that row still exists.
                if (CurrentProtect == null && CZGConfig.ProtectList.Count > oldRow)
                {
                    CurrentProtect = CZGConfig.ProtectList[oldRow];
                }
                // Moving the current cell to another row may raise dtGrdProtects_RowEnter, which
                // then takes the current protection from the row Tag.
                dtGrdProtects.CurrentCell = dtGrdProtects.RowCount > 0 && dtGrdProtects.RowCount > oldRow ? dtGrdProtects[ProtectName_ColIndex, oldRow] : null;
                // Called explicitly because RowEnter does not fire when the same row stays
                // current.
                UpdateCurrentProtectView();
            }
            finally
            {
                _isInit--;
            }
        }

        /// <summary>
        /// Shows or hides each detail panel for CurrentProtect and refills the visible ones; every
        /// panel is hidden when no protection is current.
        /// </summary>
        private void UpdateCurrentProtectView()
        {
            CzgProtect2 currentProtect = CurrentProtect;
            DataGridView protectSettings = dtGrdVwProtectSettings;
            DataGridView protects = dtGrdProtects;
            // All four grids are disabled while the document reports IsUpdating, so no edit can
            // start during a model update.
            dataGridViewName.Enabled = dtGrdVwProtectWorkStateParameters.Enabled = protects.Enabled = protectSettings.Enabled = !IsUpdating;
            if (currentProtect != null)
            {
                UpdateCurrentProtectInputsView(currentProtect);
                // The collapsible height is taken from the preferred size after the rows are
                // filled, so an expanded panel shows every row.
                collapsPnlProtectInputs.CollapsableHeight = collapsPnlProtectInputs.PreferredSize.Height;
                // The inputs panel is filled for every culture but shown only when the UI culture
                // name starts with "ru".
                collapsPnlProtectInputs.Visible = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru");
                collapsPnlProtectInputs.Update();
                UpdateCurrentProtectSettingsView(currentProtect);
                collapsPnlProtectSettings.CollapsableHeight = collapsPnlProtectSettings.PreferredSize.Height;
                collapsPnlProtectSettings.Visible = true;
                collapsPnlProtectSettings.Update();
                if (CZGConfig.CzgVersion >= "4.5.0.3")
                {
                    UpdateCurrentProtectTitleView(currentProtect);
                    collapsablePanelName.Visible = true;
                }
                else
                {
                    collapsablePanelName.Visible = false;
                }
                // The called-function results are shown only when at least one called function has
                // OscillographyEnabled set.
                if (currentProtect.CalledFunctions.Any(item => item.OscillographyEnabled))
                {
                    _protectCalledFunctionResultsView.Protect = currentProtect;
                    _protectCalledFunctionResultsView.Height = _protectCalledFunctionResultsView.PreferredSize.Height;
                    _protectCalledFunctionResultsViewPanel.CollapsableHeight =
                        _protectCalledFunctionResultsViewPanel.PreferredSize.Height;
                    _protectCalledFunctionResultsViewPanel.Visible = true;
                }
                else
                {
                    _protectCalledFunctionResultsViewPanel.Visible = false;
                }
                // The internal-circuit results are shown only when the protection has internal
                // circuits.
                if (currentProtect.InternalCircuits.Any())
                {
                    _protectInternalCircuitsResultsView.Protect = currentProtect;
                    _protectInternalCircuitsResultsView.Height = _protectInternalCircuitsResultsView.PreferredSize.Height;
                    _protectInternalCircuitsResultsViewPanel.CollapsableHeight =
                        _protectInternalCircuitsResultsViewPanel.PreferredSize.Height;
                    _protectInternalCircuitsResultsViewPanel.Visible = true;
                }
                else
                {
                    _protectInternalCircuitsResultsViewPanel.Visible = false;
                }
            }
            else
            {
                collapsPnlProtectInputs.Visible = false;
                collapsPnlProtectSettings.Visible = false;
                collapsablePanelName.Visible = false;
                _protectCalledFunctionResultsViewPanel.Visible = false;
                _protectInternalCircuitsResultsViewPanel.Visible = false;
            }
        }

        /// <summary>
        /// Fills one row per visible input: its label, plus a combo of chains that suit the input's
        /// sensor types and phase count, set to the current binding.
        /// </summary>
        private void UpdateCurrentProtectInputsView(CzgProtect2 currentProtect)
        {
            // Row i of the grid is the i-th visible input; dtGrdVwProtectInputs_CellEndEdit
            // rebuilds the same filtered list to map a row back to its input.
            var protectInputs = currentProtect.Inputs.Where(x => x.Visible).ToList();
            dtGrdVwProtectWorkStateParameters.RowCount = protectInputs.Count();
            var chains = CZGConfig.ChainList;
            int index = 0;
            foreach (var protectInput in protectInputs)
            {
                LzgProtectInput2 inputLzg = protectInput.LzgInput;
                // An "en" UI culture shows the template name; every other culture shows the
                // description.
                dtGrdVwProtectWorkStateParameters[dataGridViewTextBoxColumn1.Index, index].Value = Thread.CurrentThread.CurrentUICulture.Name.StartsWith("en")
                                                                        ? inputLzg.TemplateName
                                                                        : inputLzg.Description;
                DataGridViewComboBoxObjectListCell chainCell = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectWorkStateParameters[Column3.Index, index];
                // The value is cleared before the items so the cell never keeps a value that is
                // missing from the new item list.
                chainCell.Value = null;

                // A three-phase input needs a chain group with at least three chains; any other
                // input needs at least one.
                int minPhasesCount = inputLzg.PhaseUsing == ProtectInputPhaseUsingType.Three ? 3 : 1;
                var allowedSensorInputTypes = protectInput.AllowedBindingSensorInputTypes;
                chainCell.ClearItems();
                // For single-phase inputs each chain is listed as "group chain"; for three-phase
                // inputs each chain is listed under the bare group name, so a group G with chains
                // A, B and C gives "G A", "G B", "G C" or "G" three times, each item carrying its
                // own chain object.
                foreach (var chainGroup in chains.ChainGroups.Where(chain => allowedSensorInputTypes.Contains(chain.SensorInputType) && chain.Chains.Count >= minPhasesCount))
                {
                    foreach (var chain in chainGroup.Chains)
                        chainCell.AddItem(minPhasesCount == 1 ? String.Format(CultureInfo.CurrentCulture, "{0} {1}", GetChainTitle(chainGroup), chain.Name) : String.Format(CultureInfo.CurrentCulture, "{0}", GetChainTitle(chainGroup)),
                                      chain);
                }
                // The combo selects the input's current binding; a row whose input has no binding
                // is hidden.
                chainCell.SelectedObject = protectInput.Binding;
                dtGrdVwProtectWorkStateParameters.Rows[index].Visible = protectInput.Binding != null;

                index++;
            }
            // The grid height follows its rows so the enclosing panel's preferred size is correct.
            dtGrdVwProtectWorkStateParameters.Height = dtGrdVwProtectWorkStateParameters.PreferredSize.Height;
            
        }

        /// <summary>
        /// Rebuilds the settings grid for one protection: decides which value columns show, fills
        /// the optional enable row, then writes one row per setting with display-scaled values,
        /// limits, unit choices and description.
        /// </summary>
        private void UpdateCurrentProtectSettingsView(CzgProtect2 currentProtect)
        {
            var czgVersionIs4507Plus = CZGConfig.CzgVersion >= "4.5.0.7";
            clmnValue.Visible = !czgVersionIs4507Plus || CZGConfig.SettingSuiteList.Count == 1;
            // The loop variable is a group index into valueColumns, not a grid row.
            for (var row = 0; row < valueColumns.Count; row++)
            {
                valueColumns[row].Visible = !clmnValue.Visible;
                if (row < CZGConfig.SettingSuiteList.Count)
                {
                    // The header is the suite name, with ActiveSettingTitle appended for the
                    // active suite; it is reassigned only when it differs.
                    var gColHeader = CZGConfig.SettingSuiteList[row].Name + (row == CZGConfig.SettingSuiteList.ActiveSettingsIndex ? Properties.Resources.ActiveSettingTitle : string.Empty);
                    if (valueColumns[row].HeaderText != gColHeader) 
                        valueColumns[row].HeaderText = gColHeader;
                }
                else
                    valueColumns[row].Visible = false;
                // Only the active suite's column is editable at column level; the per-row code
                // below can narrow this further.
                valueColumns[row].ReadOnly = !(row == CZGConfig.SettingSuiteList.ActiveSettingsIndex);
            }
            // With a single suite, group column 0 takes clmnValue's header.
            if (CZGConfig.SettingSuiteList.Count == 1)
                valueColumns[0].HeaderText = clmnValue.HeaderText;

            // Held above zero so the many cell writes below are ignored by
            // dtGrdVwProtectSettings_CellValueChanged.
            _isInit++;
            try
            {
                // One row per setting plus the enable row when it exists.
                dtGrdVwProtectSettings.RowCount = currentProtect.Settings.Count + ProtectSettingsRowsOffset;
                if (czgVersionIs4507Plus)
                {
                    dtGrdVwProtectSettings[clmnSetting.Index, ProtectWorkStateGroupParametersRowIndex].Value = Melrevio.CZGForms.Properties.Resources.ProtectsView2_ProtectsView2_Защита_введена;
                    // The enable check box lives in the active group's column when there are
                    // several groups, otherwise in clmnValue.
                    var colIndex = IsGroupsMoreThanOne ? valueColumns[CZGConfig.SettingSuiteList.ActiveSettingsIndex].Index : clmnValue.Index;
                    // The cell is selected and then deselected again unless it was already
                    // selected, so its selection state ends as it was.
                    var selected = dtGrdVwProtectSettings[colIndex, ProtectWorkStateGroupParametersRowIndex].Selected;
                    dtGrdVwProtectSettings[colIndex, ProtectWorkStateGroupParametersRowIndex].Selected = true;
                    if (!selected) dtGrdVwProtectSettings[colIndex, ProtectWorkStateGroupParametersRowIndex].Selected = false;
                    if (IsGroupsMoreThanOne)
                    {
                        // Each group gets its own enable check box holding that group's value;
                        // only the active group's box is editable, and only when the protection
                        // allows enable changes, with white versus read-only color matching.
                        for (var gIndex = 0; gIndex < CZGConfig.SettingSuiteList.Count; gIndex++)
                        {
                            // A text or combo cell left from an earlier fill is disposed and
                            // replaced by a centered check box with no number format.
                            if (dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex] as DataGridViewCheckBoxCellNoCache == null)
                            {
                                dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].Dispose();
                                dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex] = new DataGridViewCheckBoxCellNoCache();
                                dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                                dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].Style.Format = string.Empty;
                            }
                            dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].Value = currentProtect.ProtectEnabled_Param.GetValue(gIndex);
                            dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].ReadOnly = !currentProtect.ProtectEnableChangeAllowed || !(gIndex == CZGConfig.SettingSuiteList.ActiveSettingsIndex);
                            dtGrdVwProtectSettings[valueColumns[gIndex].Index, ProtectWorkStateGroupParametersRowIndex].Style.BackColor = (currentProtect.ProtectEnableChangeAllowed && gIndex == CZGConfig.SettingSuiteList.ActiveSettingsIndex) ? Color.White : Features.ReadOnlyCellBackColor;
                        }
                    }
                    else
                    {
                        if (dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex] as DataGridViewCheckBoxCellNoCache == null)
                        {
                            dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Dispose();
                            dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex] = new DataGridViewCheckBoxCellNoCache();
                            dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Style.Alignment = DataGridViewContentAlignment.MiddleCenter;
                            dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Style.Format = string.Empty;
                        }
                        // The cell value type is set to bool so the (bool) casts in CellEndEdit,
                        // CellValueChanged and KeyDown succeed on this cell.
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].ValueType = typeof(bool);
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Value = currentProtect.ProtectEnabled;
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].ReadOnly = !currentProtect.ProtectEnableChangeAllowed;
                        dtGrdVwProtectSettings[clmnValue.Index, ProtectWorkStateGroupParametersRowIndex].Style.BackColor = currentProtect.ProtectEnableChangeAllowed ? Color.White : Features.ReadOnlyCellBackColor;
                    }
                    // The enable row has no limits, unit or description, so those four cells
                    // become read-only text boxes with empty format, even in the unit column,
                    // which holds combo cells on every other row.
                    new[] { clmnMinimum.Index, clmnMaximum.Index, clmnSettingUnit.Index, clmnDescription.Index }.Each(col =>
                    {
                        var cell = dtGrdVwProtectSettings[col, ProtectWorkStateGroupParametersRowIndex] as DataGridViewTextBoxCell;
                        if (cell == null)
                        {
                            dtGrdVwProtectSettings[col, ProtectWorkStateGroupParametersRowIndex].Dispose();
                            cell = new DataGridViewTextBoxCell();
                            dtGrdVwProtectSettings[col, ProtectWorkStateGroupParametersRowIndex] = cell;
                        }
                        cell.ReadOnly = true;
                        cell.Style.BackColor = Features.ReadOnlyCellBackColor;
                        cell.Style.Format = string.Empty;
                    });
                }
                // Each setting corrects its nominal value count before any value is read for
                // display.
                currentProtect.Settings.Each(@set => @set.CorrectNominalValuesCount());

                clmnDescription.Visible = CZGConfig.CzgVersion >= "4.5.0.3";

                foreach (var setting in currentProtect.Settings)
                {
                    // Per-setting pass; the grid row is the setting's DisplayIndex plus the row
                    // offset.
                    int precCount = setting.Precision;
                    UnitMode availableUnitModes = setting.LzgSetting.AvailableUnitModes;
                    double step = setting.ValueStep;
                    // Values are multiplied by TransFormation for display when the view is in
                    // primary display mode and the setting shows primary units (Primary only, or
                    // Both with UnitMode set to Primary); otherwise the factor is 1. A stored 2
                    // with TransFormation 100 shows as 200, and CellEndEdit divides it back.
                    bool mustChange = IsPrimaryDisplayMode && (availableUnitModes == UnitMode.Primary || (availableUnitModes == UnitMode.Both && setting.UnitMode == UnitMode.Primary));
                    setting.UpdateSettingValue();
                    var values = setting.Value_Param;
                    double transFormation = mustChange ? setting.TransFormation : 1;
                    int displayIndex = setting.DisplayIndex + ProtectSettingsRowsOffset;
                    dtGrdVwProtectSettings[clmnSetting.Index, displayIndex].Value = setting.Name;
                    // Angle settings display without decimals; others use "N" plus the setting
                    // precision, so precision 3 gives "N3".
                    string fmt = setting.Unit.Unit == Melrevio.CZGLib.LZG.Units.Unit.Degree ? "N0" : ("N" + precCount);
                    // Limits are taken at display precision, and the min and max Changed flags are
                    // recomputed against their old values using the value step; CellFormatting
                    // uses these flags for coloring.
                    double max = setting.LimitMaximum(precCount);
                    double min = setting.LimitMinimum(precCount);
                    setting.Minimum_Param.Changed = setting.IsChangedValue(setting.Minimum_Param.OldValue, min, step);
                    setting.Maximum_Param.Changed = setting.IsChangedValue(setting.Maximum_Param.OldValue, max, step);
                    int i = 0;
                    // The single value and every group value are corrected against the limits at
                    // this precision; the group values are written back into Value_Param in place
                    // by position.
                    double value = setting.CorrectValue(setting.Value, min, max, precCount);
                    values.Values.Each(val => values.Values[i++] = setting.CorrectValue(val, min, max, precCount));

                    // A setting whose named limit is an LzgLimitEnumWithValue is edited as a combo
                    // of named values; any other setting gets a numeric text cell.
                    var limit = string.IsNullOrEmpty(setting.LzgSetting.SettingsLimitName) ? null : CZGConfig.LZGConfig.LimitsList[setting.LzgSetting.SettingsLimitName] as LzgLimitEnumWithValue;
                    if (limit != null)
                    {
                        // With several groups, every group column gets a combo whose items map
                        // names to doubles parsed in the current culture, selecting that group's
                        // stored value.
                        if (IsGroupsMoreThanOne && czgVersionIs4507Plus)
                        {
                            for (var valColIndex = 0; valColIndex < CZGConfig.SettingSuiteList.Count; valColIndex++)
                            {
                                var cell = dtGrdVwProtectSettings[valueColumns[valColIndex].Index, displayIndex] as DataGridViewComboBoxObjectListCell;
                                if (cell == null)
                                {
                                    dtGrdVwProtectSettings[valueColumns[valColIndex].Index, displayIndex].Dispose();
                                    cell = new DataGridViewComboBoxObjectListCell();
                                    dtGrdVwProtectSettings[valueColumns[valColIndex].Index, displayIndex] = cell;
                                    cell.Style.Format = string.Empty;
                                    cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                                }
                                cell.Value = null;
                                cell.ClearItems();
                                foreach (EnumWithValue enumWithValue in limit.Values.ToList())
                                    cell.AddItem(enumWithValue.Name, double.Parse(enumWithValue.Value, CultureInfo.CurrentCulture));
                                cell.SelectedObject = values.GetValue(valColIndex);
                            }
                        }
                        else
                        {
                            // Single-column case: one combo in clmnValue, selecting the corrected
                            // single value.
                            var cell = dtGrdVwProtectSettings[clmnValue.Index, displayIndex] as DataGridViewComboBoxObjectListCell;
                            if (cell == null)
                            {
                                dtGrdVwProtectSettings[clmnValue.Index, displayIndex].Dispose();
                                cell = new DataGridViewComboBoxObjectListCell();
                                dtGrdVwProtectSettings[clmnValue.Index, displayIndex] = cell;
                                cell.Style.Format = string.Empty;
                                cell.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                            }
                            cell.Value = null;
                            cell.ClearItems();
                            foreach (EnumWithValue enumWithValue in limit.Values.ToList())
                                cell.AddItem(enumWithValue.Name, double.Parse(enumWithValue.Value, CultureInfo.CurrentCulture));
                            cell.SelectedObject = value;
                        }
                    }
                    else
                    {
                        var format = fmt;
                        // With several suites, a setting whose Value_Param holds one value shows
                        // that value in every group column in white; a setting with individual
                        // values shows each group's own value in IndividualParamColor, and
                        // read-only cells get the read-only color either way.
                        if (CZGConfig.SettingSuiteList.Count > 1 && czgVersionIs4507Plus)
                        {
                            var single = setting.Value_Param.ValuesCount == 1;
                            var sValue = values.GetValue(0) * transFormation;
                            for (var valCol = 0; valCol < CZGConfig.SettingSuiteList.Count; valCol++)
                            {
                                if (!(dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex] is DataGridViewTextBoxCell))
                                {
                                    dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex].Dispose();
                                    dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex] = new DataGridViewTextBoxCell();
                                }
                                dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex].Value = single ? sValue : values.GetValue(valCol) * transFormation;
                                // A cell's ReadOnly also reflects its column, so only the active
                                // group's cell can come out non-read-only here.
                                dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex].Style.BackColor = 
                                    dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex].ReadOnly ? Features.ReadOnlyCellBackColor : (single ? Color.White : Settings.Default.IndividualParamColor);
                                dtGrdVwProtectSettings[valueColumns[valCol].Index, displayIndex].Style.Format = format;
                            }
                        }
                        else
                        {
                            if (!(dtGrdVwProtectSettings[clmnValue.Index, displayIndex] is DataGridViewTextBoxCell))
                            {
                                dtGrdVwProtectSettings[clmnValue.Index, displayIndex].Dispose();
                                dtGrdVwProtectSettings[clmnValue.Index, displayIndex] = new DataGridViewTextBoxCell();
                            }
                            // Single-column case: the corrected value scaled for display, in the
                            // setting's format.
                            dtGrdVwProtectSettings[clmnValue.Index, displayIndex].Value = value * transFormation;
                            dtGrdVwProtectSettings[clmnValue.Index, displayIndex].Style.Format = format;
                        }
                    }
                    // Limits are scaled like the value, and a format is reassigned only when it
                    // differs.
                    dtGrdVwProtectSettings[clmnMinimum.Index, displayIndex].Value = min * transFormation;
                    if (dtGrdVwProtectSettings[clmnMinimum.Index, displayIndex].Style.Format != fmt) dtGrdVwProtectSettings[clmnMinimum.Index, displayIndex].Style.Format = fmt;
                    dtGrdVwProtectSettings[clmnMaximum.Index, displayIndex].Value = max * transFormation;
                    if (dtGrdVwProtectSettings[clmnMaximum.Index, displayIndex].Style.Format != fmt) dtGrdVwProtectSettings[clmnMaximum.Index, displayIndex].Style.Format = fmt;
                    // clmnValue follows EditableForClient even while hidden; with several suites
                    // the active group's cell also gets that read-only state, overriding the
                    // column-level choice.
                    dtGrdVwProtectSettings[clmnValue.Index, displayIndex].ReadOnly = !setting.EditableForClient;
                    dtGrdVwProtectSettings[clmnValue.Index, displayIndex].Style.BackColor = setting.EditableForClient ? Color.White : Features.ReadOnlyCellBackColor;
                    if (CZGConfig.SettingSuiteList.Count > 1) dtGrdVwProtectSettings[valueColumns[CZGConfig.SettingSuiteList.ActiveSettingsIndex].Index, displayIndex].ReadOnly = !setting.EditableForClient;
                    // The unit combo offers the primary unit name, the nominal unit name, or both,
                    // per AvailableUnitModes; each item carries its UnitMode as the object.
                    var cellUnit = (DataGridViewComboBoxObjectListCell)dtGrdVwProtectSettings[clmnSettingUnit.Index, displayIndex];
                    cellUnit.Value = null;
                    cellUnit.ClearItems();
                    if (setting.AvailableUnitModes == UnitMode.Primary || setting.AvailableUnitModes == UnitMode.Both)
                    {
                        cellUnit.AddItem(setting.Unit.Name, UnitMode.Primary);
                    }
                    if (setting.AvailableUnitModes == UnitMode.Nominal || setting.AvailableUnitModes == UnitMode.Both)
                    {
                        cellUnit.AddItem(setting.Unit.NominalName, UnitMode.Nominal);
                    }
                    cellUnit.SelectedObject = setting.UnitMode;
                    // Only a setting offering both modes gets a working drop-down; with one item
                    // the cell shows plain text and is read-only and gray.
                    if (cellUnit.ItemCount > 1)
                    {
                        cellUnit.DisplayStyle = DataGridViewComboBoxDisplayStyle.ComboBox;
                        cellUnit.ReadOnly = false;
                    }
                    else
                    {
                        cellUnit.DisplayStyle = DataGridViewComboBoxDisplayStyle.Nothing;
                        cellUnit.Style.BackColor = Features.ReadOnlyCellBackColor;
                        cellUnit.ReadOnly = true;
                    }
                    dtGrdVwProtectSettings[clmnDescription.Index, displayIndex].Value = setting.Description;
                    // Settings hidden from the client keep their row, but the row is not visible.
                    dtGrdVwProtectSettings.Rows[displayIndex].Visible = setting.VisibleForClient;

                }
            }
            finally
            {
                _isInit--;
            }
            // Height is fitted after the rows are final so the panel's preferred size follows.
            dtGrdVwProtectSettings.Height = dtGrdVwProtectSettings.PreferredSize.Height;
        }

        /// <summary>
        /// The title row shows the description when one is present, otherwise the protection name.
        /// </summary>
        private void UpdateCurrentProtectTitleView(CzgProtect2 currentProtect)
        {
            dataGridViewName[clmnNameValue.Index, 0].Value = string.IsNullOrEmpty(currentProtect.Description)
                                                                            ? currentProtect.Name
                                                                            : currentProtect.Description;
        }

        private string GetChainTitle(CzgChainGroup chain)
        {
            return chain.Name;
        }

        /// <summary>
        /// Setting the same chain again is skipped; no redraw follows a binding change.
        /// </summary>
        private void ChangeProtectInputBinding(CzgProtectInput2 protectInput, CzgChain2 newValue)
        {
            if (protectInput.Binding == newValue) return;
            protectInput.Binding = newValue;
        }

        /// <summary>
        /// Changes the unit mode and applies it; the view is redrawn only when the setting belongs
        /// to the current protection and the change does not come from the open combo editor.
        /// </summary>
        private void ChangeProtectSettingUnitMode(CzgProtectSetting2 protectSetting, UnitMode newValue)
        {
            if (protectSetting.UnitMode == newValue) return;

            protectSetting.ChangeUnitMode(newValue);
            protectSetting.ApplyChanges();

            if (CurrentProtect == protectSetting.Owner.Owner && !_isNotUpdating)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// A valueIndex of -1 means the single enable flag, and any other value is a setting-suite
        /// index. A protection whose enable parameter holds one value always gets the shared flag
        /// set, even when a group index is given. The view is redrawn after every real change.
        /// </summary>
        private void ChangeProtectWorkState(CzgProtect2 protect, bool newValue, int valueIndex = -1)
        {
            // Returns when nothing would change: for -1 the shared flag already equals the new
            // value, for a group index that group's value does.
            if ((!(protect.ProtectEnabled != newValue) && valueIndex == -1) || (valueIndex != -1 && protect.ProtectEnabled_Param.GetValue(valueIndex) == newValue)) return;
            if (valueIndex < 0 || protect.ProtectEnabled_Param.ValuesCount == 1) protect.ProtectEnabled = newValue;
            else protect.ProtectEnabled_Param.SetValue(valueIndex, newValue, true);
            UpdateCurrentProtectView();
        }

        /// <summary>
        /// For an individual parameter the group's value is compared and set through
        /// SetNewValueParam; otherwise the shared value is set and both value and nominal lists
        /// shrink to one entry, so every group shares it again.
        /// </summary>
        private void ChangeProtectSettingValue(CzgProtectSetting2 protectSetting, double newValue, int valueIndex = -1)
        {
            var oldValue = protectSetting.Value_Param.IsIndividual ? protectSetting.Value_Param.GetValue(valueIndex) : protectSetting.Value;
            if (oldValue == newValue) return;
            if (protectSetting.Value_Param.IsIndividual)
                protectSetting.SetNewValueParam(valueIndex, newValue);
            else
            {
                protectSetting.Value = newValue;
                protectSetting.Value_Param.ValuesCount = protectSetting.NominalValue_Param.ValuesCount = 1;
            }
            if (protectSetting.Owner.Owner == CurrentProtect) UpdateCurrentProtectView();
        }

        /// <summary>
        /// Writes the minimum when it differs and redraws if the setting belongs to the current
        /// protection.
        /// </summary>
        private void ChangeProtectSettingMinimum(CzgProtectSetting2 protectSetting, double newValue)
        {
            if (protectSetting.Minimum == newValue)
                return;
            protectSetting.Minimum = newValue;
            if (protectSetting.Owner.Owner == CurrentProtect)
                UpdateCurrentProtectView();

        }

        /// <summary>
        /// Same as the minimum, for the maximum limit.
        /// </summary>
        private void ChangeProtectSettingMaximum(CzgProtectSetting2 protectSetting, double newValue)
        {
            if (protectSetting.Maximum == newValue)
                return;
            protectSetting.Maximum = newValue;
            if (protectSetting.Owner.Owner == CurrentProtect)
                UpdateCurrentProtectView();
        }

        /// <summary>
        /// Applies a new chain chosen in the binding column to the input shown on that row.
        /// </summary>
        private void dtGrdVwProtectInputs_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && CurrentProtect != null)
            {
                DataGridView changedDgv = (DataGridView)sender;

                int inputIndex = e.RowIndex;
                // Maps the row to an input through the same visible-only filter the grid was
                // filled with.
                CzgProtectInput2 protectInput = CurrentProtect.Inputs.Where(x => x.Visible).ToList()[inputIndex];

                if (e.ColumnIndex == ProtectInputsColumnIndex_InputBinding)
                {
                    DataGridViewComboBoxObjectListCell chainsInputCbx = (DataGridViewComboBoxObjectListCell)(changedDgv[e.ColumnIndex, e.RowIndex]);
                    ChangeProtectInputBinding(protectInput, (CzgChain2)chainsInputCbx.SelectedObject);
                }
            }
        }

        /// <summary>
        /// Routes a finished edit in the settings grid to the matching Change method; the work is
        /// posted with BeginInvoke so it runs after the grid has finished its own end-edit
        /// processing, because the Change methods rebuild the grid's cells.
        /// </summary>
        private void dtGrdVwProtectSettings_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            if (!(e.RowIndex >= 0 && CurrentProtect != null) || IsUpdating) return;
            BeginInvoke((MethodInvoker)(() =>
            {
                var dataGridView = (DataGridView) sender;
                // Enable row: a group column passes its group index to ChangeProtectWorkState, and
                // clmnValue passes no index (the shared flag).
                if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
                {
                    if (valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
                    {
                        var cell = dataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                        if (cell != null) ChangeProtectWorkState(CurrentProtect, (bool)dataGridView[e.ColumnIndex, e.RowIndex].Value, valueColumns.IndexOf(dataGridView.Columns[e.ColumnIndex]));
                    }
                    else if (e.ColumnIndex == clmnValue.Index)
                    {
                        var cell = dataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewCheckBoxCell;
                        if (cell != null) ChangeProtectWorkState(CurrentProtect, (bool)dataGridView[e.ColumnIndex, e.RowIndex].Value);
                    }
                }
                else
                {
                    double value = 0;
                    // Grid row to setting display index; rows past the last setting are ignored.
                    int i = e.RowIndex - ProtectSettingsRowsOffset;
                    if (CurrentProtect.Settings.Count <= i) return;
                    var setting = CurrentProtect.GetSettingByDisplayIndex(i);
                    var isSingleValParam = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
                    // Numbers are read from text value cells and the min and max cells; in primary
                    // display mode with UnitMode Primary the shown value is divided by
                    // TransFormation and rounded to the precision, so 200 with factor 100 becomes
                    // 2.
                    if ((e.ColumnIndex == clmnValue.Index || isSingleValParam) && !(dataGridView[e.ColumnIndex, e.RowIndex] is DataGridViewComboBoxObjectListCell) ||
                        e.ColumnIndex == clmnMinimum.Index || e.ColumnIndex == clmnMaximum.Index)
                    {
                        value = (double) dataGridView[e.ColumnIndex, e.RowIndex].Value;
                        if (IsPrimaryDisplayMode && setting.UnitMode == UnitMode.Primary)
                            value = Math.Round(value / setting.TransFormation, setting.Precision);
                    }
                    if (isSingleValParam || e.ColumnIndex == clmnValue.Index)
                    {
                        // clmnValue counts as group 0; a group column uses its valueColumns
                        // position.
                        var valColIndex = e.ColumnIndex != clmnValue.Index ? valueColumns.IndexOf(dataGridView.Columns[e.ColumnIndex]) : 0;
                        // A combo cell supplies the stored double directly from its selected item,
                        // with no unit scaling.
                        var cmb = dataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
                        if (cmb == null)
                            ChangeProtectSettingValue(setting, value, valColIndex);
                        else
                            ChangeProtectSettingValue(setting,
                                                      (double)
                                                      ((dataGridView[e.ColumnIndex, e.RowIndex] as
                                                        DataGridViewComboBoxObjectListCell).SelectedObject), valColIndex);
                    }
                    else if (e.ColumnIndex == clmnMinimum.Index)
                    {
                        ChangeProtectSettingMinimum(setting, value);
                    }
                    else if (e.ColumnIndex == clmnMaximum.Index)
                    {
                        ChangeProtectSettingMaximum(setting, value);
                    }
                    else if (e.ColumnIndex == clmnSettingUnit.Index)
                    {
                        // A unit change is applied only when an item is actually selected.
                        var cmb = dataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
                        if (cmb != null && cmb.SelectedObject != null)
                            ChangeProtectSettingUnitMode(setting, (UnitMode) cmb.SelectedObject);
                    }
                }
            }));
        }

        /// <summary>
        /// Counts the fraction digits of the value's current-culture string, capped at
        /// MaxDigitNumberAfterDecSeparator but never below the leading zeros plus one: 1.25 gives
        /// min(2,5) = 2, then max(1,2) = 2; 0.000123 gives min(6,5) = 5, then max(4,5) = 5; a
        /// string without the decimal separator gives 0.
        /// </summary>
        private int NumberOfDigits(double value)
        {
            int numberOfDigitAfterDecSeparator = 0;
            string strValue = value.ToString();
            int dotPosition = strValue.IndexOf(NumberFormatInfo.CurrentInfo.NumberDecimalSeparator);
            if (dotPosition == -1)
                return 0;
            int numberOfDigitAfterPoint = strValue.Length - dotPosition - 1;

            int zeroNumberAfterPoint = 0;
            for (int index = dotPosition + 1; index < strValue.Length; index++)
                if (strValue[index] == '0')
                    zeroNumberAfterPoint++;
                else
                    break;

            numberOfDigitAfterDecSeparator = Math.Min(numberOfDigitAfterPoint, MaxDigitNumberAfterDecSeparator);
            numberOfDigitAfterDecSeparator = Math.Max(zeroNumberAfterPoint + 1, numberOfDigitAfterDecSeparator);


            return numberOfDigitAfterDecSeparator;
        }

        /// <summary>
        /// Rejects text that cannot be read as a number in value, limit and group columns by
        /// cancelling the edit, which restores the cell's previous value; the enable row, combo
        /// cells and updates are not checked.
        /// </summary>
        private void dtGrdVwProtectSettings_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (!(e.RowIndex >= 0 && e.RowIndex != ProtectWorkStateGroupParametersRowIndex && !IsUpdating) || CurrentProtect == null)
                return;

            DataGridViewComboBoxObjectListCell cmb =
                dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex] as
                DataGridViewComboBoxObjectListCell;

            // A protection with no settings has nothing to validate, and combo cells hold chosen
            // objects rather than typed text.
            if (CurrentProtect.Settings.Count == 0 || cmb != null)
                return;

            if (e.ColumnIndex == clmnValue.Index || e.ColumnIndex == clmnMinimum.Index || e.ColumnIndex == clmnMaximum.Index || valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
            {
                double val;
                if (!DataParser.TryParseDouble(e.FormattedValue.ToString(), out val))
                {
                    dtGrdVwProtectSettings.CancelEdit();
                }
            }
        }

        /// <summary>
        /// Turns typed text into the double stored in the cell: angles are rounded to whole
        /// numbers, values are snapped to the step, rounded and checked against limits and the
        /// setting's apply formula, and limits are checked against the current values. A failed
        /// check shows one warning and puts back the previous or limit value.
        /// </summary>
        private void dtGrdVwProtectSettings_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            double coeffTransFormation;

            if (e.RowIndex < 0)
                return;
            DataGridViewComboBoxObjectListCell cmb =
                dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex] as
                DataGridViewComboBoxObjectListCell;

            if (!(CurrentProtect != null && CurrentProtect.Settings != null && CurrentProtect.Settings.Count != 0) || cmb != null)
                return;
            var singleValue = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
            // The enable row's check boxes already carry bool values, so parsing is only marked as
            // applied there.
            if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
            {
                if (singleValue || e.ColumnIndex == clmnValue.Index) e.ParsingApplied = true;
                return;
            }
            int i = e.RowIndex - ProtectSettingsRowsOffset;

            CzgProtectSetting2 setting = CurrentProtect.GetSettingByDisplayIndex(i);
            double step = setting.ValueStep;
            int precCount = setting.Precision;
            var availableUnitModes = setting.LzgSetting.AvailableUnitModes;
            // Same display scaling rule as in UpdateCurrentProtectSettingsView, so a limit typed
            // in primary units is compared with values scaled the same way.
            bool mustChange = IsPrimaryDisplayMode && (availableUnitModes == UnitMode.Primary || (availableUnitModes == UnitMode.Both && setting.UnitMode == UnitMode.Primary));

            coeffTransFormation = mustChange ? setting.TransFormation : 1;

            string errorStr = string.Empty;
            // The unit column holds a UnitMode object and passes through without numeric parsing.
            if(!(e.ColumnIndex == clmnSettingUnit.Index))
            {
                double newValue = 0;
                // Text that will not parse is replaced by the stored value of the edited group
                // column.
                if (!DataParser.TryParseDouble(e.Value.ToString(), out newValue))
                {
                    e.Value = setting.Value_Param.GetValue(valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]));
                    e.ParsingApplied = true;
                    return;
                }

                if (setting.Unit.Unit == Melrevio.CZGLib.LZG.Units.Unit.Degree)
                    newValue = Math.Round(newValue);
                else
                {
                    double max = setting.LimitMaximum(precCount);
                    double min = setting.LimitMinimum(precCount);
                 
                    if (singleValue || e.ColumnIndex == clmnValue.Index)
                    {
                        // Step snapping example: step 0.05 with 0.123 typed gives round(2.46) = 2,
                        // then 0.1; step 2, minimum 1 and 6 typed gives round(2.5) = 3 away from
                        // zero, then 3 * 2 + 1 = 7.
                        if (setting.NeedToUseValueStep)
                        {
                            //Значения уставок округляются до ближайшего целого шага
                            if (step < 1)
                                newValue = Math.Round(newValue / step, MidpointRounding.AwayFromZero) * step;
                            else
                                newValue = Math.Round((newValue - min) / step, MidpointRounding.AwayFromZero) * step + min;
                        }
                        newValue = Math.Round(newValue, precCount);
                        var valColIndex = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                        var oldValue = setting.Value_Param.GetValue(valColIndex);
                        // An out-of-range value puts back the group's previous value and sets the
                        // range message built from min and max.
                        if (newValue < min || newValue > max)
                        {
                            errorStr = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_Out_Of_Range, min, max);
                            newValue = oldValue;
                        }
                        // The setting's apply formula can also reject the value; its message then
                        // replaces the range message and the previous value is put back.
                        if (!setting.IsApplySettingValue(setting.Index, valColIndex, newValue))
                        {
                            errorStr = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Value_Is_InCorrect, setting.LzgSetting.ApplySettingValue.Formula);
                            newValue = oldValue;
                        }
                    }
                    else if ((e.ColumnIndex == clmnMinimum.Index && (setting.Value_Param.Values.Any(val => newValue > val * coeffTransFormation) || RealNumberExtension.NotInRange(newValue, new RealRange(0, max))))
                        || (e.ColumnIndex == clmnMaximum.Index && (setting.Value_Param.Values.Any(val => newValue < val * coeffTransFormation) || newValue < min)))
                    {
                        errorStr = string.Format(CultureInfo.CurrentCulture, Melrevio.CZGForms.Properties.Resources.ARMProtectsView2_MinimumMaximum_Value_Or_Range_IsIncorrect, newValue);
                        newValue = e.ColumnIndex == clmnMinimum.Index ? min : max;
                    }

                    if (!string.IsNullOrEmpty(errorStr))
                    {
                        // One warning box per failed parse, showing the last message set above.
                        Common.Common.ShowError(errorStr, Melrevio.CZGForms.Properties.Resources.ARMProtectsView2_dtGrdVwProtectSettings_CellValidating_Редактирование_уставок, MessageBoxButtons.OK, MessageBoxIcon.Warning);
                    }
                }
                // ParsingApplied tells the grid to keep this value instead of running its own
                // conversion.
                e.Value = newValue;
            }
            e.ParsingApplied = true;
        }

        /// <summary>
        /// Toggling a list check box changes the protection's shared enable flag through
        /// ChangeProtectWorkState.
        /// </summary>
        private void dtGrdProtects_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == ProtectActive_ColIndex)
            {
                DataGridView dataGridView = (DataGridView)sender;
                CzgProtect2 protect = (CzgProtect2)dataGridView.Rows[e.RowIndex].Tag;
                ChangeProtectWorkState(protect, (bool)dataGridView[e.ColumnIndex, e.RowIndex].Value);
            }
        }

        /// <summary>
        /// Makes the clicked list row's protection current and redraws its details; rows out of
        /// range, or any row during a model update, clear the current protection instead.
        /// </summary>
        private void dtGrdProtects_RowEnter(object sender, DataGridViewCellEventArgs e)
        {
            if (!(e.RowIndex >= 0 && e.RowIndex < CZGConfig.ProtectList.Count) || IsUpdating)
            {
                m_CurrentProtect = null;
                return;
            }
            _isInit++;
            try
            {
                DataGridView dataGridView = (DataGridView) sender;
                m_CurrentProtect = dataGridView.Rows[e.RowIndex].Tag as CzgProtect2;

                // A loading form runs on its own thread with the same UI culture, so its localized
                // text matches, and it is started only when the protection has more than 15
                // settings; the redraw runs on the UI thread in the meantime.
                using (var formManager = new StatusFormManager(null))
                {
                    Thread formThread = new Thread(() => formManager.CreateShowDialogForm(Melrevio.CZGForms.Properties.Resources.DataLoading)) { CurrentUICulture = Thread.CurrentThread.CurrentUICulture };
                    if (CurrentProtect.Settings.Count > 15) formThread.Start();
                    UpdateCurrentProtectView();
                    formManager.CloseForm();
                    formThread.Abort();
                }
            }
            finally
            {
                _isInit--;
            }
        }


        /// <summary>
        /// Paints the name column itself: background (selection colors when the row is selected),
        /// the protection icon at the left edge, then the text shifted right by the image width;
        /// Handled stops the default painting.
        /// </summary>
        private void dtGrdProtects_CellPainting(object sender, DataGridViewCellPaintingEventArgs e)
        {
            if (e.RowIndex >= 0 && e.ColumnIndex == ProtectName_ColIndex)
            {
                DataGridView dgv = sender as DataGridView;
                Color imageColor = e.CellStyle.ForeColor;
                Color backColor = e.CellStyle.BackColor;
                if ((e.State & DataGridViewElementStates.Selected) == DataGridViewElementStates.Selected)
                {
                    imageColor = e.CellStyle.SelectionForeColor;
                    backColor = e.CellStyle.SelectionBackColor;
                }

                if (dgv != null)
                    DataGridViewPainter.DrawCell(e.Graphics, e.CellBounds, backColor, dgv.GridColor, true);
                // The icon is centered vertically: a 20-pixel cell with a 16-pixel image draws at
                // top + (20 - 1 - 16) / 2 = top + 1.
                e.Graphics.DrawImage(imageList1.Images[Protect_ImageIndex], e.CellBounds.Left, e.CellBounds.Top + (e.CellBounds.Height - 1 - imageList1.ImageSize.Height) / 2);
                DataGridViewPainter.DrawStringInCell(e.Value.ToString(), e.Graphics, e.CellBounds, e.CellStyle.Font, imageColor, imageList1.ImageSize.Width);
                e.Handled = true;
            }
        }

        /// <summary>
        /// Reacts to direct cell value changes after user interaction: the enable row updates the
        /// active suite's flag, and the unit column changes the unit mode; numeric edits go through
        /// CellEndEdit.
        /// </summary>
        private void dtGrdVwProtectSettings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Writes made while _isInit is above zero, with no current protection, or during a
            // model update are ignored.
            if (!(_isInit <= 0 && CurrentProtect != null) || IsUpdating) return;
            var dataGridView = (DataGridView)sender;
            if (e.RowIndex >= 0 && e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
                ChangeProtectWorkState(CurrentProtect, (bool) dataGridView[e.ColumnIndex, e.RowIndex].Value, CZGConfig.SettingSuiteList.ActiveSettingsIndex);
            if (e.RowIndex >= 0 && e.RowIndex != ProtectWorkStateGroupParametersRowIndex)
            {
                int i = e.RowIndex - ProtectSettingsRowsOffset;
                var curSetting = CurrentProtect.GetSettingByDisplayIndex(i);
                if (e.ColumnIndex == clmnSettingUnit.Index)
                {
                    var cmb = dataGridView[e.ColumnIndex, e.RowIndex] as DataGridViewComboBoxObjectListCell;
                    if (cmb != null && cmb.SelectedObject != null)
                        ChangeProtectSettingUnitMode(curSetting, (UnitMode)cmb.SelectedObject);
                }
            }
        }


        /// <summary>
        /// Subscribes to the combo editor's selection changes; the editing control can be reused
        /// between edits, so removing the handler before adding it keeps a single subscription.
        /// </summary>
        private void dtGrdVwProtectSettings_EditingControlShowing(object sender, DataGridViewEditingControlShowingEventArgs e)
        {
            //Пришлось добавить, т.к. e.Control указывает на DataGridViewComboBoxEditingControl
            //Если пытаться обработать изменение выбранного элемента в ComboBox, то будет обращаться к DataGridViewComboBoxCell
            //Привести к DataGridViewComboBoxCell почему-то нельзя (или можно криво), приходится контрол ComboBox туда приводить (cmbBox как объявленный - будет работать)
            //cmd.CellEndEdit в этом случае не возникает
            ComboBox cmbBox;
            if ((cmbBox = e.Control as ComboBox) == null) return;
            cmbBox.SelectedIndexChanged -= cmbBxMeasurand_SelectedIndexChanged;
            cmbBox.SelectedIndexChanged += cmbBxMeasurand_SelectedIndexChanged;
        }
        /// <summary>
        /// Copies the chosen combo item straight into the current cell while the editor is still
        /// open, raising CellValueChanged; _isNotUpdating is set around the write so
        /// ChangeProtectSettingUnitMode does not rebuild the grid under the editor.
        /// </summary>
        private void cmbBxMeasurand_SelectedIndexChanged(object sender, EventArgs e)
        {
            var dicCell = sender as DataGridViewComboBoxEditingControl;
            var cell = dtGrdVwProtectSettings.CurrentCell as DataGridViewComboBoxCell;
            if (dicCell == null || cell == null) return;
            _isNotUpdating = true;
            cell.Value = cell.Items[dicCell.SelectedIndex]; // Выполняем вручную, т.к. CZG.CzgCommonSettingValue2.UnitMode почему-то сбрасывается в исходную (до изменения)
            _isNotUpdating = false;
        }

        /// <summary>
        /// Space toggles the enable check box of the current list row when the list shows that
        /// column and the protection allows enable changes; the toggle then flows through
        /// dtGrdProtects_CellValueChanged.
        /// </summary>
        private void dtGrdProtects_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.KeyCode == Keys.Space && !IsCzgVersion4507)
            {
                var currentDataGrid = (DataGridView)sender;
                var active = (DataGridViewCheckBoxCellNoCache)currentDataGrid.Rows[currentDataGrid.CurrentCell.RowIndex].Cells[ProtectActive_ColIndex];
                var protect = (CzgProtect2) currentDataGrid.Rows[currentDataGrid.CurrentCell.RowIndex].Tag;
                if (protect.ProtectEnableChangeAllowed) active.Value = !(bool) active.Value;
            }
        }

        /// <summary>
        /// Colors settings cells by state in priority order: changed (the individual or normal
        /// changed color), then read-only, then individual, then the default background, which
        /// skips the name, description and unit columns.
        /// </summary>
        private void dtGrdVwProtectSettings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.RowIndex < 0 || CurrentProtect == null) return;
            var cell = dtGrdVwProtectSettings[e.ColumnIndex, e.RowIndex];
            int i = e.RowIndex - ProtectSettingsRowsOffset;
            // The enable row yields -1 here and passes; rows past the last setting keep their
            // style.
            if (i >= CurrentProtect.Settings.Count) return;
            
            bool changed = false;
            bool individual = false;
            bool readOnly = false;
            bool singleValue;

            // Read-only enable cells keep the color set when the grid was filled; editable ones
            // take the enable parameter's changed and individual state.
            if (e.RowIndex == ProtectWorkStateGroupParametersRowIndex)
            {
                if (cell.ReadOnly)
                {
                    return;
                }
                singleValue = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
                if (singleValue)
                {
                    var valCol = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                    changed = CurrentProtect.ProtectEnabled_Param.GetChanged(valCol);
                    individual = CurrentProtect.ProtectEnabled_Param.IsIndividual;
                }
                else if (e.ColumnIndex == clmnValue.Index)
                {
                    changed = CurrentProtect.ProtectEnabled_Param.IsChanged;
                }
            }
            else
            {
                var setting = CurrentProtect.GetSettingByDisplayIndex(i);
                singleValue = valueColumns.Select(x => x.Index).Contains(e.ColumnIndex);
                if (e.ColumnIndex == clmnValue.Index)
                {
                    // clmnValue shows the change state of the nominal value parameter as a whole,
                    // group columns their own group's entry.
                    changed = setting.NominalValue_Param.IsChanged;
                    readOnly = cell.ReadOnly || !setting.EditableForClient;
                }
                else if (singleValue)
                {
                    var valCol = valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[e.ColumnIndex]);
                    changed = setting.NominalValue_Param.GetChanged(valCol);
                    individual = setting.Value_Param.IsIndividual;
                    readOnly = cell.ReadOnly;
                }
                else if (e.ColumnIndex == clmnMinimum.Index)
                {
                    // Limit cells count as read-only for coloring, whatever their cell state.
                    changed = setting.Minimum_Param.Changed;
                    readOnly = true;
                }
                else if (e.ColumnIndex == clmnMaximum.Index)
                {
                    changed = setting.Maximum_Param.Changed;
                    readOnly = true;
                }
            }
            if (changed) e.CellStyle.BackColor = individual ? Settings.Default.ChangedIndParamColor : Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue;
            else if (readOnly) e.CellStyle.BackColor = SystemColors.Control;
            else if (individual) e.CellStyle.BackColor = Settings.Default.IndividualParamColor;
            else if (e.ColumnIndex != clmnSetting.Index && e.ColumnIndex != clmnDescription.Index && e.ColumnIndex != clmnSettingUnit.Index) e.CellStyle.BackColor = dtGrdVwProtectSettings.DefaultCellStyle.BackColor;
        }

        /// <summary>
        /// Space on the enable row toggles its check box in clmnValue or in the active group's
        /// column, only when the protection allows enable changes; the new value then reaches
        /// ChangeProtectWorkState through CellValueChanged.
        /// </summary>
        private void dtGrdVwProtectSettings_KeyDown(object sender, KeyEventArgs e)
        {
            var currentDataGrid = (DataGridView)sender;
            if (e.KeyCode == Keys.Space && currentDataGrid.CurrentCell != null &&
                currentDataGrid.CurrentCell.RowIndex == ProtectWorkStateGroupParametersRowIndex &&
                (currentDataGrid.CurrentCell.ColumnIndex == clmnValue.Index ||
                 valueColumns.IndexOf(dtGrdVwProtectSettings.Columns[currentDataGrid.CurrentCell.ColumnIndex]) ==
                 CZGConfig.SettingSuiteList.ActiveSettingsIndex) && currentDataGrid.CurrentCell.RowIndex >= 0 &&
                currentDataGrid.Rows[currentDataGrid.CurrentCell.RowIndex].Cells[currentDataGrid.CurrentCell.ColumnIndex] is DataGridViewCheckBoxCellNoCache &&
                CurrentProtect != null && CurrentProtect.ProtectEnableChangeAllowed)
            {
                var checkBoxCell = (DataGridViewCheckBoxCellNoCache)currentDataGrid.Rows[currentDataGrid.CurrentCell.RowIndex].Cells[currentDataGrid.CurrentCell.ColumnIndex];
                checkBoxCell.Value = !(bool)checkBoxCell.Value;
            }
        }
    }
}
