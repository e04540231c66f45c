/*
 * Shows a form's calculated measuring settings in a grid and lets the user edit them. Each cell
 * edit, toolbar command, unit dialog and clipboard paste goes through a view model and then
 * refreshes the grid. The host sets the config and command manager in OnInitalizing, and that has
 * to happen before any refresh. OnUpdatingView rebinds the rows from the view model and restores
 * selection and the current cell. It also switches between one value column and one column per
 * setting group, and applies rules for which cells are read-only. The toolbar handlers follow a
 * fixed order: execute the command, call UpdateView, then recompute the move buttons.
 */
using System;
using System.Collections.Generic;
using System.Data;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Utils;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Measurings;


namespace Melrevio.CZGForms.Views
{
    /// <summary>
    /// Works as the view for its view model: it passes itself to the model and answers
    /// RequestUpdateView by rebuilding the grid.
    /// </summary>
    public class CalculatedMeasuringSettingsForm : CzgDocumentView2, ICalculatedMeasuringSettingsView
    {
        /// <summary>
        /// Created once in the constructor, so it is in place before OnInitalizing hands it the
        /// config and command manager.
        /// </summary>
        private readonly CalculatedMeasuringSettingsViewModel _viewModel;
        /// <summary>
        /// True after a click on a row header. The next refresh then keeps the row selection
        /// instead of restoring the previous current cell, and clears the flag.
        /// </summary>
        private bool selectedRow;
        /// <summary>
        /// Holds the per-group value columns in group order, so entry i shows setting group i and
        /// the grid column index is clmnValue.Index + 1 + i.
        /// </summary>
        private readonly List<DataGridViewColumn> valueColumns = new List<DataGridViewColumn>();
        private CustomDataGrid dgCMSettings;
        private GroupBox gbMeasSettings;
        private ToolStrip tsButtons;
        private ToolStripButton sBtnAdd;
        private ToolStripButton tsBtnDelete;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButton3;
        private ToolStripButton toolStripButton4;
        private DataGridViewTextBoxColumn clmnNumber;
        private DataGridViewTextBoxColumn clmnName;
        private DataGridViewTextBoxColumn clmnValue;
        private DataGridViewTextBoxColumn clmnUnit;
        private DataGridViewButtonColumn clmnUnitBtn;
        private DataGridViewTextBoxColumn clmnMinValue;
        private DataGridViewTextBoxColumn clmnMaxValue;
        private DataGridViewCheckBoxColumn clmnEditingInLAPNU;
        private DataGridViewTextBoxColumn clmnDescriptionRu;
        private DataGridViewTextBoxColumn clmnDescriptionEn;
        private TextBox textBox1;
        /// <summary>
        /// Stops OnUpdatingView from re-entering itself while a refresh is already rebuilding the
        /// grid.
        /// </summary>
        private bool isUpdating = false;
        private System.ComponentModel.IContainer components = null;


        public CalculatedMeasuringSettingsForm()
        {
            InitializeComponent();
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dgCMSettings, true);
            _viewModel = new CalculatedMeasuringSettingsViewModel(this);

            // Binding names come from the item's property expressions, so renaming a property
            // there keeps the grid bound.
            clmnNumber.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.Number);
            clmnName.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.Name);
            clmnValue.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.SettingValue);
            clmnUnit.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.MeasuringUnitName);
            clmnMinValue.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.MinSettingValue);
            clmnMaxValue.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.MaxSettingValue);
            clmnEditingInLAPNU.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.EditableInLapnu);
            clmnDescriptionRu.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.DescriptionRu);
            clmnDescriptionEn.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.DescriptionEn);
            clmnUnitBtn.DataPropertyName = StaticReflection.GetMemberName<CalculatedMeasuringSettingsViewModel.CalculatedMeasuringSettingItem>(e => e.BtnUnitLabel);

            // Turned off so the grid shows only the designer columns and the inserted group
            // columns, not every public property of the item.
            dgCMSettings.AutoGenerateColumns = false;
            // Each group column is inserted right after the previous one. With clmnValue at index
            // 2, group 1 goes to index 3 and group 2 to index 4, so the designer columns after
            // clmnValue shift right.
            Enumerable.Range(1, Features.MaxGroupsCount).Each(index => dgCMSettings.Columns.Insert(clmnValue.Index + index,
                new DataGridViewTextBoxColumn { Name = string.Format("clmnGroup{0}", index), HeaderText = string.Format("clmnGroup{0}", index), SortMode = DataGridViewColumnSortMode.NotSortable, Width = 110 }));
            Enumerable.Range(1, Features.MaxGroupsCount).Each(index => valueColumns.Add(dgCMSettings.Columns[clmnValue.Index + index]));

        }

        /// <summary>
        /// The view model reads the config and command manager when it updates and runs commands,
        /// so both are copied here before any refresh.
        /// </summary>
        protected override void OnInitalizing()
        {
            base.OnInitalizing();
            _viewModel.CzgConfig = CZGConfig;
            _viewModel.CommandManager = CzgCommandManager;
        }

        public void RequestUpdateView()
        {
            UpdateView();
        }

        protected override void OnUpdatingView()
        {
            if (isUpdating) return;
            isUpdating = true;

            // Per-group values are used only for configs whose version is at least 4.5.0.7. Older
            // configs always show the single value column.
            var isMultiplicity = CZGConfig.CzgVersion >= (CZGVersion)"4.5.0.7";
            // The cell position is kept only when the last click was on a cell and not on a row
            // header.
            var saveCurrentCell = dgCMSettings.CurrentCell != null && !selectedRow;
            var currentRow = saveCurrentCell ? dgCMSettings.CurrentCell.RowIndex : 0;
            var currentColumn = saveCurrentCell ? dgCMSettings.CurrentCell.ColumnIndex : 0;

            clmnValue.Visible = !isMultiplicity || CZGConfig.SettingSuiteList.Count == 1;
            for (int i = 0; i < valueColumns.Count; i++)
            {
                valueColumns[i].Visible = !clmnValue.Visible;
                if (i < CZGConfig.SettingSuiteList.Count)
                    valueColumns[i].HeaderText = CZGConfig.SettingSuiteList[i].Name + (i == CZGConfig.SettingSuiteList.ActiveSettingsIndex ? Resources.ActiveSettingTitle : string.Empty);
                else valueColumns[i].Visible = false;
            }
            // With one suite the single value column is visible, and the first group column takes
            // its header text.
            if (CZGConfig.SettingSuiteList.Count == 1) valueColumns[0].HeaderText = clmnValue.HeaderText;

            // This early return clears isUpdating first, so later updates still run.
            if (_viewModel == null || _viewModel.CalculatedMeasuringSettingItems == null) { isUpdating = false; return; }
            // The view model is updated before its items are read, so the rows built below reflect
            // the current config.
            _viewModel.Update();
            var calculatedMeasuringsSettings = _viewModel.SelectedCalculatedMeasuringsSettings;
            // The grid is bound to a fresh list copy, so changes to the view model's collection
            // show up only on the next refresh.
            dgCMSettings.DataSource = _viewModel.CalculatedMeasuringSettingItems.ToList();

            foreach (var calculatedMeasuringSetting in CZGConfig.CalculatedMeasuringSettingList)
            {
                // Grid rows are found by each setting's Index, so row order has to match the
                // config list order.
                dgCMSettings.Rows[calculatedMeasuringSetting.Index].Selected = calculatedMeasuringsSettings.Contains(calculatedMeasuringSetting);
                // Under the LAPNU host, a row becomes read-only unless its setting is marked as
                // editable there.
                dgCMSettings.Rows[calculatedMeasuringSetting.Index].ReadOnly = HostApplicationType == HostApplicationType.LAPNU && !calculatedMeasuringSetting.EditableInLapnu;
            }
            if (IsInArmOrArmLAPNU || IsFreeGeneratorVersion)
            {
                if (!tsButtons.IsDisposed) tsButtons.Dispose();
            }
            tsButtons.Enabled = IsInGenerator && !IsFreeGeneratorVersion;

            // The old current cell is restored only if its row still exists and its column is
            // still visible. Deleting rows or changing the number of groups can make either one
            // invalid.
            if (saveCurrentCell && currentRow < dgCMSettings.RowCount && dgCMSettings.Columns[currentColumn].Visible)
                dgCMSettings.CurrentCell = dgCMSettings[currentColumn, currentRow];

            selectedRow = false;

            SetCollumnProperties();
            isUpdating = false;
        }

        /// <summary>
        /// Runs at the end of every refresh, because each refresh decides again which columns are
        /// visible and which are read-only.
        /// </summary>
        private void SetCollumnProperties()
        {
            var allCollumns = dgCMSettings.Columns.Cast<DataGridViewColumn>().ToList();
            if (IsInArmOrArmLAPNU)
            {
                // In these modes only values can be edited, and only in the active suite's group
                // column or the single value column.
                allCollumns.Where(x => !valueColumns.Contains(x)).ToList().ForEach(clmn => clmn.ReadOnly = true);
                clmnValue.ReadOnly = false;
                allCollumns.Where(x => x != clmnValue).ToList().ForEach(d => d.DefaultCellStyle.BackColor = clmnNumber.DefaultCellStyle.BackColor);
                valueColumns.ForEach(clmn => clmn.ReadOnly = false);
                valueColumns.Where(x => x != valueColumns[CZGConfig.SettingSuiteList.ActiveSettingsIndex]).ToList().ForEach(clmn => clmn.ReadOnly = true);
            }

            clmnUnitBtn.Visible = IsInGenerator && !IsFreeGeneratorVersion;

            // Names, descriptions and limits are locked in the free generator version and in these
            // modes.
            clmnName.ReadOnly = clmnDescriptionEn.ReadOnly = clmnDescriptionRu.ReadOnly = clmnMinValue.ReadOnly = clmnMaxValue.ReadOnly = IsFreeGeneratorVersion || IsInArmOrArmLAPNU;
            // This pass runs last, so its color (light gray for read-only columns, white
            // otherwise) decides every column's default back color.
            allCollumns.ForEach(x => x.DefaultCellStyle.BackColor = x.ReadOnly ? Color.LightGray : Color.White);
            // The LAPNU editing flag appears only in the generator for a LAPNU client.
            clmnEditingInLAPNU.Visible = IsInGenerator && CZGConfig.Client.IsLAPNU;
        }

        public void UpdateView()
        {
            OnUpdatingView();
        }

        /// <summary>
        /// Header clicks have a negative row index and are ignored. So are clicks during an update,
        /// so that half-rebuilt rows are not read.
        /// </summary>
        private void dgCMSettings_CellClick(object sender, DataGridViewCellEventArgs e)
        {
            if (e.RowIndex < 0 || IsUpdating) return;
            if (e.ColumnIndex < 0)
            {
                // The pending edit is committed before the row-header selection takes effect.
                dgCMSettings.EndEdit();
                selectedRow = true;
            }
            else selectedRow = false;

            UpdateBtnUpDown();
            var calculatedMeasuringSetting = CZGConfig.CalculatedMeasuringSettingList[e.RowIndex];

            // The unit is changed only when the dialog returns OK. The grid is then rebuilt to
            // show the new unit name.
            if (e.ColumnIndex == clmnUnitBtn.Index && IsInGenerator)
            {
                using (var unitDialog = new UnitDialog(CZGConfig.LZGConfig))
                {
                    if (unitDialog.ShowDialog() == DialogResult.OK)
                    {
                        _viewModel.ChangeCalculatedMeasuringSettingUnit(calculatedMeasuringSetting, unitDialog.CurrentUnit);
                        UpdateView();
                    }
                }
            }
        }

        /// <summary>
        /// Up is enabled if any selected setting is not first, and Down if any is not last. With 5
        /// settings and only index 0 selected, Up is off and Down is on.
        /// </summary>
        private void UpdateBtnUpDown()
        {
            toolStripButton3.Enabled = _viewModel.SelectedCalculatedMeasuringsSettings.Any(a => a.Index != 0);
            toolStripButton4.Enabled = _viewModel.SelectedCalculatedMeasuringsSettings.Any(a => a.Index != CZGConfig.CalculatedMeasuringSettingList.Count - 1);
        }

        private void sBtnAdd_Click(object sender, EventArgs e)
        {
            _viewModel.AddCalculatedMeasuringSettingCommand.Execute();
            UpdateView();
            UpdateBtnUpDown();
        }

        private void dgCMSettings_SelectionChanged(object sender, EventArgs e)
        {
            if (IsUpdating) return;
            // Grid row indexes map straight onto the config list. This relies on the row-to-index
            // order that the refresh sets up.
            _viewModel.SelectedCalculatedMeasuringsSettings = dgCMSettings.SelectedRows.Cast<DataGridViewRow>().Select(item => item.Index).Select(item => CZGConfig.CalculatedMeasuringSettingList[item]).ToArray();
        }

        private void tsBtnDelete_Click(object sender, EventArgs e)
        {
            _viewModel.RemoveSelectedCalculatedMeasuringSettingsCommand.Execute();
            UpdateView();
            UpdateBtnUpDown();
        }

        private void toolStripButton3_Click(object sender, EventArgs e)
        {
            _viewModel.MoveSelectedMeasuringSettingsUp.Execute();
            UpdateView();
            UpdateBtnUpDown();
        }

        private void toolStripButton4_Click(object sender, EventArgs e)
        {
            _viewModel.MoveSelectedMeasuringSettingsDown.Execute();
            UpdateView();
            UpdateBtnUpDown();
        }

        /// <summary>
        /// Rows beyond the view model's item count are skipped, because the grid can hold rows left
        /// over from a binding that is no longer current.
        /// </summary>
        private void dgCMSettings_CellFormatting(object sender, DataGridViewCellFormattingEventArgs e)
        {
            if (e.ColumnIndex < 0 || e.RowIndex < 0) return;

            var row = e.RowIndex;
            if (row >= _viewModel.CalculatedMeasuringSettingItems.ToList().Count) return;

            var currentCell = dgCMSettings[e.ColumnIndex, e.RowIndex];
            var item = _viewModel.CalculatedMeasuringSettingItems[row].CalculatedMeasuringSetting;

            var first = clmnValue.Index + 1;
            // Visible group columns are always the leading ones, so their range is first to first
            // + visibleCount - 1. Example: clmnValue at 2 with 3 visible groups gives columns 3 to
            // 5, and column 4 reads group offset 1.
            if ((valueColumns.Any(a => a.Visible)) && Enumerable.Range(first, valueColumns.Count(a => a.Visible)).Contains(e.ColumnIndex))
                e.Value = _viewModel.CalculatedMeasuringSettingItems[e.RowIndex].GetSettingValues(e.ColumnIndex - first);

            var backColor = false;
            if (e.ColumnIndex == clmnName.Index)
            {
                backColor = item.Name_Param.IsChanged;
            }
            else if (e.ColumnIndex == clmnValue.Index)
            {
                backColor = item.Value_Param.IsChanged;
            }
            else if (e.ColumnIndex == clmnUnit.Index)
            {
                // A unit counts as changed only if it had an earlier value. A first assignment
                // from null is not highlighted.
                backColor = item.MeasuringUnit_Param.IsChanged && item.MeasuringUnit_Param.OldValue != null;
            }
            else if (e.ColumnIndex == clmnMinValue.Index)
            {
                backColor = item.MinValue_Param.IsChanged;
            }
            else if (e.ColumnIndex == clmnMaxValue.Index)
            {
                backColor = item.MaxValue_Param.IsChanged;
            }
            else if (e.ColumnIndex == clmnDescriptionRu.Index)
            {
                // Descriptions keep separate Ru and En old values, so each column compares its own
                // language.
                backColor = item.Description_Param.Ru != item.Description_Param.OldRu;
            }
            else if (e.ColumnIndex == clmnDescriptionEn.Index)
            {
                backColor = item.Description_Param.En != item.Description_Param.OldEn;
            }
            else if (valueColumns.Select(x => x.Index).Contains(e.ColumnIndex))
            {
                var index = valueColumns.Select(x => x.Index).ToList().IndexOf(e.ColumnIndex);
                var isIndividual = item.Value_Param.IsIndividual;
                backColor = item.Value_Param.GetChanged(index);
                // The color depends on two things: whether the group value changed, and whether
                // the parameter is individual. That gives four colors.
                e.CellStyle.BackColor = backColor ? isIndividual ? Settings.Default.ChangedIndParamColor : Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue : isIndividual ? Settings.Default.IndividualParamColor : Color.White;
                // Read-only group cells take the number column's color instead. The return keeps
                // the generic highlight below from overriding this color.
                if (currentCell != null && currentCell.ReadOnly) e.CellStyle.BackColor = clmnNumber.DefaultCellStyle.BackColor;
                return;
            }


            if (backColor) { e.CellStyle.BackColor = Settings.Default.BackColorOfDataGridVeiwCellWithCnangedValue; }
        }

        private void dgCMSettings_CellMouseClick(object sender, DataGridViewCellMouseEventArgs e)
        {
            // The group dialog opens only on a right-click on a data row, in the generator, with
            // more than one setting suite.
            if (e.Button != MouseButtons.Right || CZGConfig.SettingSuiteList.Count <= 1 || e.RowIndex < 0 || !IsInGenerator) return;
            var currentCellParam = CZGConfig.CalculatedMeasuringSettingList[e.RowIndex].Value_Param;
            var result = SettingGroupsParamDialog.Execute(currentCellParam, null);
            UpdateView();

            // A false result from the dialog means the groups were reset to one common value, and
            // the user is warned about that.
            if (result == false) MessageBox.Show(Resources.SettingsForAllGroupsChangedToCommon, Resources.Warning, MessageBoxButtons.OK, MessageBoxIcon.Warning);
        }

        private void dgCMSettings_CellValueChanged(object sender, DataGridViewCellEventArgs e)
        {
            // Description columns, updates, rows out of range and null values are all ignored.
            // Only group-column edits reach the view model here.
            if (!(sender is DataGridView dgv && e.ColumnIndex != clmnDescriptionRu.Index && e.ColumnIndex != clmnDescriptionEn.Index && !IsUpdating && _viewModel != null && e.RowIndex >= 0 && e.RowIndex < _viewModel.CalculatedMeasuringSettingItems.Count) || dgv[e.ColumnIndex, e.RowIndex].Value == null) return;
            var value = dgv[e.ColumnIndex, e.RowIndex].Value.ToString();
            var first = clmnValue.Index + 1;
            // This uses the same visible-group range as the formatting handler. Column offset
            // e.ColumnIndex - first picks the group whose value is set from the cell text.
            if ((valueColumns.Any(a => a.Visible)) && Enumerable.Range(first, valueColumns.Count(a => a.Visible)).Contains(e.ColumnIndex))
                _viewModel.CalculatedMeasuringSettingItems[e.RowIndex].SetSettingValues(value, e.ColumnIndex - first);
        }

        private void dgCMSettings_KeyDown(object sender, KeyEventArgs e)
        {
            if (e.Control && e.KeyCode == Keys.V)
            {
                var index = dgCMSettings.CurrentCell?.ColumnIndex ?? -1;
                if (index < 0) return;

                // Index 2 is clmnValue's position in the designer's column order, in front of the
                // inserted group columns.
                if (index == 2) // When copying and pasting into a specific value cell
                {
                    if (!Clipboard.ContainsText(TextDataFormat.UnicodeText)) return;

                    var text = Clipboard.GetText(TextDataFormat.UnicodeText);
                    if (string.IsNullOrEmpty(text)) return;

                    // One clipboard line per row, going down from the current cell. A "\r\n" line
                    // ending leaves a trailing '\r', which Trim removes. A trailing line break is
                    // dropped before splitting, so it gives no extra empty entry.
                    var strings = text.TrimEnd('\r', '\n').Split(new[] { '\n' });
                    // The paste stops at the last row. Example: 10 rows, the current cell in row 8
                    // and 5 clipboard lines give n = 2.
                    int n = Math.Min(dgCMSettings.RowCount - dgCMSettings.CurrentCell.RowIndex, strings.Length);
                    // Read-only rows keep their value, but they still use up their clipboard line,
                    // so the lines stay aligned with the rows.
                    for (int i = 0; i < n; i++)
                        if (!dgCMSettings.Rows[i + dgCMSettings.CurrentCell.RowIndex].ReadOnly)
                            dgCMSettings[2, i + dgCMSettings.CurrentCell.RowIndex].Value = Convert.ChangeType(strings[i].Trim(), clmnValue.ValueType);
                }
                else ClipboardToDataGridViewInserter.InsertNamesFromClipBoard(dgCMSettings, null, index, true, true, index != 1, 1);

                // The grid is repainted so the pasted values and their change highlights appear,
                // and then the selection is cleared.
                dgCMSettings.Refresh();
                dgCMSettings.ClearSelection();
            }
        }


        #region IDisposable implementation
        /// <summary>
        /// Disposes the designer's component container before the base class releases the rest of
        /// the view.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
                components.Dispose();
            base.Dispose(disposing);
        }
        #endregion

        /// <summary>
        /// Adds the ten designer columns in a fixed order, which puts clmnValue at index 2 for the
        /// paste handler. It also connects the grid and toolbar events to the handlers above.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CalculatedMeasuringSettingsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dgCMSettings = new Melrevio.CZGForms.Controls.CustomDataGrid();
            this.clmnNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUnit = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnUnitBtn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.clmnMinValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnMaxValue = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnEditingInLAPNU = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.clmnDescriptionRu = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnDescriptionEn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbMeasSettings = new System.Windows.Forms.GroupBox();
            this.tsButtons = new System.Windows.Forms.ToolStrip();
            this.sBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButton3 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton4 = new System.Windows.Forms.ToolStripButton();
            this.textBox1 = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.dgCMSettings)).BeginInit();
            this.gbMeasSettings.SuspendLayout();
            this.tsButtons.SuspendLayout();
            this.SuspendLayout();
            // 
            // dgCMSettings
            // 
            this.dgCMSettings.AllowUserToAddRows = false;
            this.dgCMSettings.AllowUserToDeleteRows = false;
            this.dgCMSettings.AllowUserToResizeRows = false;
            resources.ApplyResources(this.dgCMSettings, "dgCMSettings");
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCMSettings.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dgCMSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgCMSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNumber,
            this.clmnName,
            this.clmnValue,
            this.clmnUnit,
            this.clmnUnitBtn,
            this.clmnMinValue,
            this.clmnMaxValue,
            this.clmnEditingInLAPNU,
            this.clmnDescriptionRu,
            this.clmnDescriptionEn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dgCMSettings.DefaultCellStyle = dataGridViewCellStyle2;
            this.dgCMSettings.Name = "dgCMSettings";
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dgCMSettings.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.dgCMSettings.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgCMSettings_CellClick);
            this.dgCMSettings.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dgCMSettings_CellFormatting);
            this.dgCMSettings.CellMouseClick += new System.Windows.Forms.DataGridViewCellMouseEventHandler(this.dgCMSettings_CellMouseClick);
            this.dgCMSettings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgCMSettings_CellValueChanged);
            this.dgCMSettings.SelectionChanged += new System.EventHandler(this.dgCMSettings_SelectionChanged);
            this.dgCMSettings.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgCMSettings_KeyDown);
            // 
            // clmnNumber
            // 
            dataGridViewCellStyle4.BackColor = System.Drawing.Color.LightGray;
            this.clmnNumber.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.clmnNumber, "clmnNumber");
            this.clmnNumber.Name = "clmnNumber";
            this.clmnNumber.ReadOnly = true;
            this.clmnNumber.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnName
            // 
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            // 
            // clmnValue
            // 
            resources.ApplyResources(this.clmnValue, "clmnValue");
            this.clmnValue.Name = "clmnValue";
            // 
            // clmnUnit
            // 
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            this.clmnUnit.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.clmnUnit, "clmnUnit");
            this.clmnUnit.Name = "clmnUnit";
            this.clmnUnit.ReadOnly = true;
            this.clmnUnit.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnUnitBtn
            // 
            resources.ApplyResources(this.clmnUnitBtn, "clmnUnitBtn");
            this.clmnUnitBtn.Name = "clmnUnitBtn";
            this.clmnUnitBtn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnMinValue
            // 
            resources.ApplyResources(this.clmnMinValue, "clmnMinValue");
            this.clmnMinValue.Name = "clmnMinValue";
            this.clmnMinValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnMinValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnMaxValue
            // 
            resources.ApplyResources(this.clmnMaxValue, "clmnMaxValue");
            this.clmnMaxValue.Name = "clmnMaxValue";
            this.clmnMaxValue.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnMaxValue.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnEditingInLAPNU
            // 
            resources.ApplyResources(this.clmnEditingInLAPNU, "clmnEditingInLAPNU");
            this.clmnEditingInLAPNU.Name = "clmnEditingInLAPNU";
            // 
            // clmnDescriptionRu
            // 
            resources.ApplyResources(this.clmnDescriptionRu, "clmnDescriptionRu");
            this.clmnDescriptionRu.Name = "clmnDescriptionRu";
            this.clmnDescriptionRu.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.clmnDescriptionRu.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnDescriptionEn
            // 
            resources.ApplyResources(this.clmnDescriptionEn, "clmnDescriptionEn");
            this.clmnDescriptionEn.Name = "clmnDescriptionEn";
            // 
            // gbMeasSettings
            // 
            this.gbMeasSettings.Controls.Add(this.tsButtons);
            this.gbMeasSettings.Controls.Add(this.dgCMSettings);
            this.gbMeasSettings.Controls.Add(this.textBox1);
            resources.ApplyResources(this.gbMeasSettings, "gbMeasSettings");
            this.gbMeasSettings.Name = "gbMeasSettings";
            this.gbMeasSettings.TabStop = false;
            // 
            // tsButtons
            // 
            this.tsButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.sBtnAdd,
            this.tsBtnDelete,
            this.toolStripSeparator1,
            this.toolStripButton3,
            this.toolStripButton4});
            resources.ApplyResources(this.tsButtons, "tsButtons");
            this.tsButtons.Name = "tsButtons";
            // 
            // sBtnAdd
            // 
            this.sBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.sBtnAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.sBtnAdd, "sBtnAdd");
            this.sBtnAdd.Name = "sBtnAdd";
            this.sBtnAdd.Click += new System.EventHandler(this.sBtnAdd_Click);
            // 
            // tsBtnDelete
            // 
            this.tsBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnDelete.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            resources.ApplyResources(this.tsBtnDelete, "tsBtnDelete");
            this.tsBtnDelete.Name = "tsBtnDelete";
            this.tsBtnDelete.Click += new System.EventHandler(this.tsBtnDelete_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButton3
            // 
            this.toolStripButton3.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton3.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.toolStripButton3, "toolStripButton3");
            this.toolStripButton3.Name = "toolStripButton3";
            this.toolStripButton3.Click += new System.EventHandler(this.toolStripButton3_Click);
            // 
            // toolStripButton4
            // 
            this.toolStripButton4.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton4.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.toolStripButton4, "toolStripButton4");
            this.toolStripButton4.Name = "toolStripButton4";
            this.toolStripButton4.Click += new System.EventHandler(this.toolStripButton4_Click);
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // CalculatedMeasuringSettingsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbMeasSettings);
            this.Name = "CalculatedMeasuringSettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.dgCMSettings)).EndInit();
            this.gbMeasSettings.ResumeLayout(false);
            this.gbMeasSettings.PerformLayout();
            this.tsButtons.ResumeLayout(false);
            this.tsButtons.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
