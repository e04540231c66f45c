/*
 * Edits the registrator logs of a device configuration: a list of logs on the left and, for the
 * selected log, a triggers grid and a measurements grid on two tabs. OnInitalizing creates the
 * view model and binds grid columns and combo sources to its collections, and OnUpdatingView later
 * refreshes those collections and re-applies the selection. Toolbar buttons are driven by
 * ActionList actions: each Update handler sets Enabled, and each Execute handler calls the view
 * model and then re-syncs the controls. The view model holds the selected log, trigger and
 * measurement, and the handlers keep them in step with the controls. OnInitalizing must run before
 * any other handler, because every handler dereferences _viewModel.
 */
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.ViewModels;
using System;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.MeasurementLogger;
using Melrevio.CZGLib.CZG2.MeasurementLogger.Settings;
using Syrotec.AltFXtension;

namespace Melrevio.CZGForms
{
    public partial class MeasurementLoggerForm : CzgDocumentView2
    {
        /// <summary>
        /// Holds the selection state and data collections for the form; it is null until
        /// OnInitalizing assigns it.
        /// </summary>
        private MeasurementLoggerViewModel _viewModel;

        public MeasurementLoggerForm()
        {
            InitializeComponent();
            // Turns on double buffering for both grids so that frequent repaints from
            // CellFormatting recolouring do not flicker.
            SetControlDoubleBuffered.SetDoubleBufferedValue(new Control[] { dgvTriggers, dgvMeasurings }, true);
            // Replaces the designer's White and Silver back colours of the number columns with the
            // shared read-only colour, the same one CellFormatting uses.
            clmnTriggerNumber.DefaultCellStyle.BackColor = clmnMeasNumber.DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
            // Without this, setting DataSource in OnInitalizing would add a generated column for
            // every bound property next to the designer columns.
            dgvTriggers.AutoGenerateColumns = dgvMeasurings.AutoGenerateColumns = false;
        }

        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            // The view model receives the form itself, so it is built only once the base
            // initialisation has run.
            _viewModel = new MeasurementLoggerViewModel(this);

            clmnTriggerNumber.DataPropertyName = "Index";
            clmnTriggerEventName.DataPropertyName = "Name";
            clmnTriggerType.DataSource = _viewModel.DataSourceTS;
            clmnTriggerType.DataPropertyName = "TriggerType";
            // Each combo column shows the Key of its source items and writes the matching Value
            // into the bound property.
            clmnTriggerType.DisplayMember = "Key";
            clmnTriggerType.ValueMember = "Value";
            clmnTriggerImos.DataSource = _viewModel.DataSourceImoses;
            clmnTriggerImos.DataPropertyName = "Imos";
            clmnTriggerImos.DisplayMember = "Key";
            clmnTriggerImos.ValueMember = "Value";
            clmnTriggerCondition.DataSource = _viewModel.DSConditions;
            clmnTriggerCondition.DataPropertyName = "TriggerCondition";
            clmnTriggerCondition.DisplayMember = "Key";
            clmnTriggerCondition.ValueMember = "Value";
            clmnTriggerPeriod.DataPropertyName = "Period";
            // DataSource is assigned only after every column has its DataPropertyName, so the
            // binding fills the designer columns.
            dgvTriggers.DataSource = _viewModel.TriggersSettingsViewModels;

            clmnMeasNumber.DataPropertyName = "Index";
            clmnMeasNameForReg.DataPropertyName = "Name";
            clmnCalcMeas.DataSource = _viewModel.DataSourceCM;
            clmnCalcMeas.DataPropertyName = "CalculatedMeasuring";
            clmnCalcMeas.DisplayMember = "Key";
            clmnCalcMeas.ValueMember = "Value";
            clmnMeasUnit.DataSource = _viewModel.DsUnits;
            clmnMeasUnit.DataPropertyName = "Unit";
            clmnMeasUnit.DisplayMember = "Key";
            clmnMeasUnit.ValueMember = "Value";
            dgvMeasurings.DataSource = _viewModel.MeasurementsSettingsViewModels;
        }

        #region PrivateMethods

        /// <summary>
        /// The data sources are refreshed first, the log list second (it sets SelectedLog), and the
        /// two grids last, each keeping the index of its previously selected row where one exists.
        /// </summary>
        protected override void OnUpdatingView()
        {
            base.OnUpdatingView();
            _viewModel.UpdateDataSources();
            UpdateRegistratorLogs();
            UpdateTriggers(_viewModel.SelectedTrigger?.Index);
            UpdateMeasurements(_viewModel.SelectedMeasurement?.Index);
        }

        private void UpdateRegistratorLogs()
        {
            // Starts from the selected log's position, or 0 when no log is selected.
            int index = _viewModel.SelectedLog?.Index ?? 0;
            // When the selected log reports index -1, the list's current selection is used, capped
            // at the last log. For example, with 3 logs and item 3 still selected, Math.Min(2, 3)
            // gives 2. With no logs the result is -1.
            if (index == -1) index = Math.Min(CZGConfig.RegistratorLogList.Count - 1, listViewRegistratorLogs.SelectedItems.OfType<ListViewItem>().FirstOrDefault()?.Index ?? 0);

            listViewRegistratorLogs.BeginUpdate();
            listViewRegistratorLogs.Items.Clear();
            // Rebuilds the list from scratch. Each item's Tag holds its log object, which
            // MouseClick reads to detect a click on the already-selected log.
            CZGConfig.RegistratorLogList.Each(j => listViewRegistratorLogs.Items.Add(new ListViewItem
            {
                Text = j.Name,
                Tag = j,
            }));
            listViewRegistratorLogs.EndUpdate();
            // The trigger and measurement tabs are hidden entirely while there are no logs.
            tabMain.Visible = listViewRegistratorLogs.Items.Count != 0;

            // The view model is told about the selection even when the list is empty, so its
            // SelectedLog follows the rebuilt list.
            _viewModel.SetSelectedLog(index);

            if (listViewRegistratorLogs.Items.Count == 0)
                return;
            // The handler is detached while the item is selected in code. Otherwise
            // SelectedIndexChanged would call UpdateSelectedTab(true) and reset the active grid to
            // row 0.
            listViewRegistratorLogs.SelectedIndexChanged -= listViewRegistratorLogs_SelectedIndexChanged;
            listViewRegistratorLogs.Items[index].Selected = true;
            listViewRegistratorLogs.Items[index].Focused = true;
            listViewRegistratorLogs.SelectedIndexChanged += listViewRegistratorLogs_SelectedIndexChanged;
        }

        /// <summary>
        /// Selects a trigger row in both the view model and the grid. A null index means keep the
        /// current SelectedTrigger, or use 0 if there is none.
        /// </summary>
        private void UpdateTriggers(int? index = null)
        {
            if (_viewModel.TriggersSettingsViewModels.IsEmpty())
            {
                _viewModel.SelectedTrigger = null;
                return;
            }

            int value = index ?? _viewModel.SelectedTrigger?.Index ?? 0;
            // Any out-of-range value falls to the last row. For example, after removing row 3 of
            // 4, UpdateTriggers(3) sees 3 >= 3 and selects row 2.
            if (value < 0 || value >= _viewModel.TriggersSettingsViewModels.Count) value = _viewModel.TriggersSettingsViewModels.Count - 1;

            _viewModel.SetSelectedTrigger(value);
            DataGridSetSelection(dgvTriggers, value);
        }

        private void UpdateMeasurements(int? index = null)
        {
            // An empty measurement list clears the selection and leaves the grid alone.
            if (_viewModel.MeasurementsSettingsViewModels.IsEmpty()){ _viewModel.SelectedMeasurement = null; return;}

            int value = index ?? _viewModel.SelectedMeasurement?.Index ?? 0;
            // Out-of-range values are clamped to the last index of the selected log's
            // MeasurementSettingList.
            if (value < 0 || value >= _viewModel.MeasurementsSettingsViewModels.Count) value = _viewModel.SelectedLog.MeasurementSettingList.Count - 1;

            _viewModel.SetSelectedMeasurement(value);
            DataGridSetSelection(dgvMeasurings, value);
        }

        /// <summary>
        /// Moves both the highlight and the current cell to the given row, so the grid scrolls to
        /// it and keyboard navigation starts there. rowIndex must be a valid row.
        /// </summary>
        private static void DataGridSetSelection(DataGridView dgv, int rowIndex)
        {
            dgv.ClearSelection();
            dgv.Rows[rowIndex].Selected = true;
            dgv.CurrentCell = dgv.Rows[rowIndex].Cells[0];
        }

        /// <summary>
        /// Only the visible tab's grid is re-synced. logChanged selects row 0 because the row
        /// indices of the previous log mean nothing for the new one.
        /// </summary>
        private void UpdateSelectedTab(bool logChanged)
        {
            if (tabMain.SelectedTab == tabPageTriggers)
                UpdateTriggers(logChanged ? (int?)0 : _viewModel.SelectedTrigger?.Index);
            else
                UpdateMeasurements(logChanged ? (int?)0 : _viewModel.SelectedMeasurement?.Index);
        }

        #endregion

        #region Actions

        #region TabJournals

        /// <summary>
        /// A maximum of 10 logs is allowed. When CZGConfig is null the lifted comparison is false,
        /// so the button is disabled.
        /// </summary>
        private void actAddRegistratorLog_Update(object sender, EventArgs e) => actAddRegistratorLog.Enabled = CZGConfig?.RegistratorLogList.Count < 10;

        private void actAddRegistratorLog_Execute(object sender, EventArgs e)
        {
            _viewModel.AddRegistratorLog();
            UpdateRegistratorLogs();
        }

        /// <summary>
        /// Needs both an existing log and a current selection before removal is possible.
        /// </summary>
        private void actRemoveRegistratorLog_Update(object sender, EventArgs e) => actRemoveRegistratorLog.Enabled = CZGConfig?.RegistratorLogList.Count > 0 && _viewModel.SelectedLog != null;

        private void actRemoveRegistratorLog_Execute(object sender, EventArgs e)
        {
            _viewModel.RemoveRegistratorLog();
            UpdateRegistratorLogs();
        }

        /// <summary>
        /// Moving up is possible from any position except the first.
        /// </summary>
        private void actRegistratorLogMoveUp_Update(object sender, EventArgs e) => actRegistratorLogMoveUp.Enabled = _viewModel.SelectedLog != null && _viewModel.SelectedLog.Index > 0;

        private void actRegistratorLogMoveUp_Execute(object sender, EventArgs e)
        {
            _viewModel.RegistratorLogMoveUp();
            UpdateRegistratorLogs();
        }

        /// <summary>
        /// Moving down is possible from any position except the last, counted against the
        /// configuration's log list.
        /// </summary>
        private void actRegistratorLogMoveDown_Update(object sender, EventArgs e) => actRegistratorLogMoveDown.Enabled = _viewModel.SelectedLog != null && _viewModel.SelectedLog.Index < CZGConfig.RegistratorLogList.Count - 1;

        private void actRegistratorLogMoveDown_Execute(object sender, EventArgs e)
        {
            _viewModel.RegistratorLogMoveDown();
            UpdateRegistratorLogs();
        }

        private void actLogRename_Update(object sender, EventArgs e) => actLogRename.Enabled = _viewModel.SelectedLog != null;
        /// <summary>
        /// Only starts in-place editing of the selected item. Validation and saving happen in
        /// ListViewRegistratorLogs_AfterLabelEdit.
        /// </summary>
        private void actLogRename_Execute(object sender, EventArgs e)
        {
            if (listViewRegistratorLogs.SelectedItems.Count > 0)
                listViewRegistratorLogs.SelectedItems[0].BeginEdit();
        }

        #endregion

        #region TabTriggers

        /// <summary>
        /// A maximum of 100 triggers is allowed per log. When no log is selected the comparison is
        /// null, which disables the button.
        /// </summary>
        private void actAddTrigger_Update(object sender, EventArgs e) => actAddTrigger.Enabled = _viewModel.SelectedLog?.TriggerSettingList.Count < 100;

        private void actAddTrigger_Execute(object sender, EventArgs e)
        {
            // Layout is suspended while the row is added and reselected, so the grid lays out
            // once.
            dgvTriggers.SuspendLayout();
            _viewModel.AddTrigger();
            UpdateTriggers();
            dgvTriggers.ResumeLayout();
        }

        private void actRemoveTrigger_Update(object sender, EventArgs e) => actRemoveTrigger.Enabled = dgvTriggers.SelectedRows.Count > 0 && _viewModel.SelectedTrigger != null;

        private void actRemoveTrigger_Execute(object sender, EventArgs e)
        {
            dgvTriggers.SuspendLayout();
            // The index is captured before removal because RemoveTrigger changes SelectedTrigger.
            // UpdateTriggers then clamps it, so removing the last row selects the new last row.
            int selectedIndex = _viewModel.SelectedTrigger?.Index ?? 0;
            _viewModel.RemoveTrigger();
            UpdateTriggers(selectedIndex);
            dgvTriggers.ResumeLayout();
        }

        private void actTriggerMoveUp_Update(object sender, EventArgs e) => actTriggerMoveUp.Enabled = _viewModel.SelectedTrigger?.Index > 0 && dgvTriggers.SelectedRows.Count > 0;
        private void actTriggerMoveUp_Execute(object sender, EventArgs e)
        {
            // UpdateTriggers() without an argument reselects whatever SelectedTrigger the view
            // model holds after the move.
            _viewModel.TriggerMoveUp();
            UpdateTriggers();
        }

        /// <summary>
        /// Each null-conditional comparison is false when its operand is null, so a missing trigger
        /// or log disables the button.
        /// </summary>
        private void actTriggerMoveDown_Update(object sender, EventArgs e) => actTriggerMoveDown.Enabled = dgvTriggers.SelectedRows.Count > 0 && _viewModel.SelectedTrigger?.Index >= 0 && _viewModel.SelectedTrigger?.Index < _viewModel.SelectedLog?.TriggerSettingList.Count - 1;

        private void actTriggerMoveDown_Execute(object sender, EventArgs e)
        {
            _viewModel.TriggerMoveDown();
            UpdateTriggers();
        }

        #endregion

        #region TabMeasurings

        /// <summary>
        /// A maximum of 100 measurements is allowed per log. A null SelectedLog disables the
        /// button.
        /// </summary>
        private void actAddMeasurement_Update(object sender, EventArgs e) => actAddMeasurement.Enabled = _viewModel.SelectedLog?.MeasurementSettingList.Count < 100;

        private void actAddMeasurement_Execute(object sender, EventArgs e)
        {
            _viewModel.AddMeasurement();
            UpdateMeasurements();
        }

        private void actRemoveMeasurement_Update(object sender, EventArgs e) => actRemoveMeasurement.Enabled = dgvMeasurings.SelectedRows.Count > 0 && _viewModel.SelectedMeasurement != null;

        private void actRemoveMeasurement_Execute(object sender, EventArgs e)
        {
            // The index is taken before removal, as in actRemoveTrigger_Execute, so the
            // neighbouring row is selected afterwards.
            int selectedIndex = _viewModel.SelectedMeasurement?.Index ?? 0;
            _viewModel.RemoveMeasurement();
            UpdateMeasurements(selectedIndex);
        }

        private void actMeasurementMoveUp_Update(object sender, EventArgs e) => actMeasurementMoveUp.Enabled = _viewModel.SelectedMeasurement?.Index > 0 && dgvMeasurings.SelectedRows.Count > 0;
        private void actMeasurementMoveUp_Execute(object sender, EventArgs e)
        {
            _viewModel.MeasurementMoveUp();
            UpdateMeasurements();
        }

        /// <summary>
        /// The button is enabled only when a row is selected and the current measurement is not the
        /// last in the selected log.
        /// </summary>
        private void actMeasurementMoveDown_Update(object sender, EventArgs e) => actMeasurementMoveDown.Enabled = dgvMeasurings.SelectedRows.Count > 0 && _viewModel.SelectedMeasurement?.Index >= 0 && _viewModel.SelectedMeasurement?.Index < _viewModel.SelectedLog?.MeasurementSettingList.Count - 1;
        private void actMeasurementMoveDown_Execute(object sender, EventArgs e)
        {
            _viewModel.MeasurementMoveDown();
            UpdateMeasurements();
        }

        #endregion

        #endregion

        #region ListViewRegistratorLogs

        /// <summary>
        /// A user change of log resets the active grid to row 0.
        /// </summary>
        private void listViewRegistratorLogs_SelectedIndexChanged(object sender, EventArgs e) => UpdateSelectedTab(true);

        /// <summary>
        /// Keeps the single column as wide as the list, so long names use the full width in List
        /// view.
        /// </summary>
        private void ListViewRegistratorLogs_Resize(object sender, EventArgs e) => listViewRegistratorLogs.Columns[0].Width = listViewRegistratorLogs.Width;

        private void ListViewRegistratorLogs_AfterLabelEdit(object sender, LabelEditEventArgs e)
        {
            // The label is null when the edit ends without a new value, so nothing is validated.
            if (_viewModel.SelectedLog == null || e.Label == null) return;
            // Names are compared and saved trimmed. A blank name cancels the edit without a
            // message. Duplicates and names longer than 80 characters cancel it with an error.
            string name = e.Label.Trim();
            if (string.IsNullOrEmpty(name))
                e.CancelEdit = true;
            else if (_viewModel.CheckNameDublicates(name))
            {
                e.CancelEdit = true;
                Common.Common.ShowError(Resources.RL_DuplicateName);
            }
            else if (name.Length > 80)
            {
                e.CancelEdit = true;
                Common.Common.ShowError(Resources.RL_NameLengthError, 80);
            }
            else
            {
                _viewModel.RegistratorLogNameChange(name);
            }
        }

        private void ListViewRegistratorLogs_KeyDown(object sender, KeyEventArgs e)
        {
            // F2 starts renaming, the same as the rename action.
            if (e.KeyData == Keys.F2 && listViewRegistratorLogs.SelectedItems.Count == 1)
            {
                listViewRegistratorLogs.SelectedItems[0].BeginEdit();
                return;
            }
            if (listViewRegistratorLogs.SelectedItems.Count == 0) return;
            var index = (int)listViewRegistratorLogs.SelectedItems[0].Index;
            switch (e.KeyData)
            {
                case Keys.Up:
                    // At either end, break leaves the key to the ListView's default handling.
                    // Otherwise the view model moves first, and the list's own arrow handling then
                    // moves the highlight.
                    if (index <= 0) break;
                    _viewModel.SetSelectedLog(index - 1);
                    return;
                case Keys.Down:
                    // The limit is the count of the collection that owns the selected log.
                    if (index >= _viewModel.SelectedLog.Owner.Count - 1) break;
                    _viewModel.SetSelectedLog(index + 1);
                    return;
            }
        }

        private void ListViewRegistratorLogs_MouseClick(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Left || !(sender is ListView listView)) return;
            // Hit-tests the click against each item's bounds to find the clicked log.
            var item = listView.Items.Cast<ListViewItem>().FirstOrDefault(i => i.Bounds.Contains(e.Location));
            // Clicks on empty space, on items without a log Tag, or on the already-selected log do
            // nothing.
            if (item == null || !(item.Tag is RegistratorLog registratorLog) || registratorLog == _viewModel.SelectedLog) return;

            _viewModel.SetSelectedLog(item.Index);
            listView.Items[item.Index].Selected = true;
            listView.Items[item.Index].Focused = true;
        }

        private void ListViewRegistratorLogs_MouseUp(object sender, MouseEventArgs e)
        {
            // Clicking empty space clears the ListView selection, so the focused item is
            // re-selected to keep one log always selected.
            if (listViewRegistratorLogs.FocusedItem != null && listViewRegistratorLogs.SelectedItems.Count == 0)
                listViewRegistratorLogs.FocusedItem.Selected = true;
        }

        #endregion

        #region DataGridViewTriggers

        private void dgvTriggers_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            // Column -1 (the row header) is accepted. Header rows and indices outside the grid are
            // ignored.
            if (e.ColumnIndex < -1 || e.ColumnIndex >= dgvTriggers.ColumnCount || e.RowIndex < 0 || e.RowIndex >= dgvTriggers.RowCount) return;
            _viewModel.SetSelectedTrigger(e.RowIndex);
        }

        private void dgvTriggers_KeyDown(object sender, KeyEventArgs e)
        {
            // Arrow handling only matters when there are at least two rows.
            if (!(_viewModel.TriggersSettingsViewModels.Count > 1)) return;
            int index = _viewModel.SelectedTrigger?.Index ?? 0;
            switch (e.KeyData)
            {
                case Keys.Up:
                    if (index <= 0) break;
                    _viewModel.SetSelectedTrigger(index - 1);
                    return;
                case Keys.Down:
                    if (index >= _viewModel.TriggersSettingsViewModels.Count - 1) break;
                    _viewModel.SetSelectedTrigger(index + 1);
                    return;
            }
        }

        private void dgvTriggers_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            // Only the period and event-name columns report conversion errors to the user and roll
            // back the edit. Errors in other columns are ignored.
            if (!e.ColumnIndex.In(clmnTriggerPeriod.Index, clmnTriggerEventName.Index)) return;
            Common.Common.ShowError(e.Exception.Message);
            dgvTriggers.CancelEdit();
        }

        private void dgvTriggers_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            // The trigger is found by matching its Index to the row index. Column 0, the number
            // column, keeps its own style.
            var settingList = _viewModel.SelectedLog.TriggerSettingList.FirstOrDefault(ts => ts.Index == e.RowIndex);
            if (settingList == null || e.ColumnIndex < 1 || e.ColumnIndex > dgvTriggers.Columns.Count) return;
            bool isChanged = false;
            DataGridViewCell cell = dgvTriggers.Rows[e.RowIndex].Cells[e.ColumnIndex];
            switch (e.ColumnIndex)
            {
                case { } num when num == clmnTriggerEventName.Index:
                    isChanged = settingList.Name_Param.IsChanged;
                    break;
                case { } num1 when num1.In(clmnTriggerImos.Index, clmnTriggerCondition.Index):
                    // Timer triggers make the Imos and condition cells read-only.
                    cell.ReadOnly = settingList.TriggerType == MeasurementTriggerType.Timer;
                    break;
                case { } num2 when num2 == clmnTriggerPeriod.Index:
                    // Imos triggers make the period read-only. Timer triggers leave it editable
                    // and mark it if changed.
                    cell.ReadOnly = settingList.TriggerType == MeasurementTriggerType.Imos;
                    isChanged = ((ICzgParameter)settingList.Period_Param).IsChanged;
                    break;
            }
            // Read-only colouring takes priority over changed colouring, which takes priority over
            // the normal editable colour.
            cell.Style.BackColor = cell.ReadOnly ? Features.ReadOnlyCellBackColor : isChanged ? Features.ChangedCellBackColor : Features.ReadWriteCellBackColor;
        }


        #endregion

        #region TabMeasurings

        private void dgvMeasurings_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
            if (e.ColumnIndex != clmnMeasNameForReg.Index) return;
            Common.Common.ShowError(e.Exception.Message);
            dgvMeasurings.CancelEdit();
        }

        private void dgvMeasurings_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || e.RowIndex >= dgvMeasurings.RowCount)  return;
            _viewModel.SetSelectedMeasurement(e.RowIndex);
        }

        private void dgvMeasurings_KeyDown(object sender, KeyEventArgs e)
        {
            if (!(_viewModel.MeasurementsSettingsViewModels.Count > 1)) return;
            int index = _viewModel.SelectedMeasurement?.Index ?? 0;
            switch (e.KeyData)
            {
                case Keys.Up:
                    if (index <= 0) break;
                    _viewModel.SetSelectedMeasurement(index - 1);
                    return;
                case Keys.Down:
                    if (index >= _viewModel.MeasurementsSettingsViewModels.Count - 1) break;
                    _viewModel.SetSelectedMeasurement(index + 1);
                    return;
            }
        }

        private void dgvMeasurings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            var settingList = _viewModel.SelectedLog.MeasurementSettingList.FirstOrDefault(ts => ts.Index == e.RowIndex);
            // Only the columns from index 1 up to the name column are recoloured.
            if (settingList == null || e.ColumnIndex < 1 || e.ColumnIndex > clmnMeasNameForReg.Index) return;
            bool isChanged = false;
            DataGridViewCell cell = dgvMeasurings.Rows[e.RowIndex].Cells[e.ColumnIndex];
            // Only the name tracks a changed state. The other formatted cells get the normal
            // editable colour.
            if (e.ColumnIndex == clmnMeasNameForReg.Index) isChanged = settingList.Name_Param.IsChanged;
            cell.Style.BackColor = isChanged ? Features.ChangedCellBackColor : Features.ReadWriteCellBackColor;
        }

        /// <summary>
        /// Repaints the form after an edit, so CellFormatting recolours the edited cell according
        /// to its new changed state.
        /// </summary>
        private void dgvMeasurings_CellEndEdit(object sender, DataGridViewCellEventArgs e) => Refresh();

        #endregion

        /// <summary>
        /// The tab strip is owner-drawn, and the shared helper paints each tab header.
        /// </summary>
        private void tabTriggers_DrawItem(object sender, DrawItemEventArgs e) => Common.Common.DrawTabItem(sender, e, tabMain);

        /// <summary>
        /// Switching tabs keeps the new tab's current row instead of resetting it to 0.
        /// </summary>
        private void tabMain_SelectedIndexChanged(object sender, EventArgs e) => UpdateSelectedTab(false);
    }
}
