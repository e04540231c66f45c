/*
 * Lets the user edit three lists of operational control settings (matrices, virtual keys,
 * variables) in one grid, choosing the list with the tab control. UpdateView is the central
 * refresh: it sets which columns are visible, wraps the chosen list in fresh view models, rebinds
 * the grid, hosts a detail control for the single selected row in the split container's second
 * panel, and reselects rows by index. Toolbar actions build commands through _commands, run them
 * with ExecuteCommand, then call UpdateView with the row indexes to reselect. The isUpdating flag
 * keeps SelectionChanged from acting while a refresh is in progress, and IsAllGeneratorVersion
 * decides whether anything is editable.
 */
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Commands;
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Controls.OcsControls;
using Melrevio.CZGForms.Properties;
using System.Linq;
using Melrevio.CZGForms.Views.OperationalControl;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;
using System.Collections;
using Melrevio.CZGForms.ViewModels;

namespace Melrevio.CZGForms
{
    public partial class OperationalControlSettingsForm : CzgDocumentView2
    {
        private bool IsVKeyTab { get { return tcOcsSettings.SelectedTab == tpVirtualKeys; } }
        private bool IsMatrixTab { get { return tcOcsSettings.SelectedTab == tpMatrix; } }
        private bool IsVarTab { get { return tcOcsSettings.SelectedTab == tpVariables; } }
        /// <summary>
        /// Returns the indexes of fully selected rows in ascending order. If no whole row is
        /// selected, it falls back to the row indexes of the selected cells, which repeat when
        /// several cells of one row are selected: two cells in row 2 give 2, 2. The query is lazy,
        /// so it reads the grid's selection again each time it is enumerated.
        /// </summary>
        private IEnumerable<int> selectedRows
        {
            get
            {
                var res = dgvItems.SelectedRows.OfType<DataGridViewRow>().OrderBy((x) => x.Index).Select(x => x.Index);
                if (!res.Any()) res = dgvItems.SelectedCells.OfType<DataGridViewCell>().OrderBy((x) => x.RowIndex).Select(x => x.RowIndex);
                return res;
            }
        }

        /// <summary>
        /// Reads CZGConfig on every access instead of caching it, so commands and views always act
        /// on the object the configuration holds at that moment.
        /// </summary>
        private Melrevio.CZGLib.CZG2.OperationalControlSettings.OperationalControl Settings
        {
            get { return CZGConfig.OperationalControlSettings; }
        }

        /// <summary>
        /// Single command factory shared by the toolbar actions and every view model created in
        /// UpdateView.
        /// </summary>
        private OcsSettingsCommands _commands = new OcsSettingsCommands();

        /// <summary>
        /// Set while UpdateView runs, so the SelectionChanged events caused by rebinding and
        /// reselecting do not swap the detail control midway.
        /// </summary>
        bool isUpdating = false;
        /// <summary>
        /// Tabs are owner-drawn by tabControlDrawItem. Automatic column generation is off, so only
        /// the designer columns appear, each bound by DataPropertyName to a view-model property.
        /// </summary>
        public OperationalControlSettingsForm()
        {
            InitializeComponent();

            tcOcsSettings.DrawMode = TabDrawMode.OwnerDrawFixed;
            SetControlDoubleBuffered.SetDoubleBufferedValue(dgvItems, true);
            dgvItems.AutoGenerateColumns = false;

            clmnNum.DataPropertyName = "Num";
            clmnName.DataPropertyName = "Name";
            // The group combo shows Value1, the group name, and stores Value2, the group object;
            // UpdateComboBoxGroup builds these pairs.
            clmnGroup.DisplayMember = "Value1";
            clmnGroup.ValueMember = "Value2";
            clmnGroup.DataPropertyName = "Group";
            clmnRowCount.DataPropertyName = "RowCount";
            // Range(1, 50) gives the values 1 through 50 inclusive, and both count columns share
            // this one list.
            clmnRowCount.DataSource = clmnColumnCount.DataSource = Enumerable.Range(1, 50).ToList();
            clmnColumnCount.DataPropertyName = "ColCount";
            clmnActiveDefaultOut.DataPropertyName = "DefaultActiveOutput";
            clmnMinVal.DataPropertyName = "Min";
            clmnMaxVal.DataPropertyName = "Max";
            clmnDefaultValue.DataPropertyName = "DefaultValue";
            clmnUnit.DataPropertyName = "Unit";
        }

        private void tcOcsSettings_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateView();
        }

        private void tabControlDrawItem(object sender, DrawItemEventArgs e)
        {
            Common.Common.DrawTabItem(sender, e, tcOcsSettings);
        }

        /// <summary>
        /// Null until UpdateView first shows the virtual key tab. The matrix and virtual key
        /// controls can both sit in Panel2 at once, and only their visibility is switched.
        /// </summary>
        OcsVirtualKeyCtrl VirtualKeyCtrl
        {
            get { return scGrids.Panel2.Controls.OfType<OcsVirtualKeyCtrl>().FirstOrDefault(); }
        }

        OcsMatrixControl MatrixCtrl
        {
            get { return scGrids.Panel2.Controls.OfType<OcsMatrixControl>().FirstOrDefault(); }
        }

        /// <summary>
        /// Rebuilt on every UpdateView so that added or renamed groups appear. The "no group" entry
        /// is appended last and maps to OcsGroupList.NoneGroup.
        /// </summary>
        private void UpdateComboBoxGroup()
        {
            var collGroups = new List<Pair<string, OcsGroup>>();
            collGroups.AddRange(CZGConfig.OperationalControlSettings.Groups.Select(x => new Pair<string, OcsGroup>(x.GroupName, x)));
            collGroups.Add(new Pair<string, OcsGroup>(Resources.OperationalControlSettingsNoGroup, OcsGroupList.NoneGroup));

            var source = new BindingSource { DataSource = collGroups };
            clmnGroup.DataSource = source;
        }

        /// <summary>
        /// Each virtual key has its own outputs, so one column-wide DataSource cannot serve every
        /// row; each row gets its own combo cell instead. Row i is paired with VirtualKeys[i],
        /// which matches the grid while it is bound to the view-model list of the same keys. The
        /// method is also handed to the virtual key control as its refresh delegate.
        /// </summary>
        private void UpdateComboBoxVKOutputs()
        {
            var vkeys = CZGConfig.OperationalControlSettings.VirtualKeys;
            for(int i = 0; i < vkeys.Count; i++)
            {
                dgvItems.Rows[i].Cells[clmnActiveDefaultOut.Index]?.Dispose();
                var comboBoxCell = new DataGridViewComboBoxCell() { DisplayMember = "Value1", ValueMember = "Value2" };
                var source = new BindingSource { DataSource = vkeys[i].Outputs.Select(x => new Pair<string, CzgStringItem>(x.Name, x)).ToList() };
                comboBoxCell.DataSource = source;
                // The initial value is the key's current default output, which is one of the
                // ValueMember objects taken from that key's Outputs.
                comboBoxCell.Value = vkeys[i].DefaultActiveOutput;

                dgvItems.Rows[i].Cells[clmnActiveDefaultOut.Index] = comboBoxCell;
            }


        }

        protected override void OnUpdatingView()
        {
            UpdateView();
        }

        /// <summary>
        /// Shows the detail control only when exactly one in-range row is selected; otherwise the
        /// panel collapses. Selecting two cells of one row yields [i, i], a count of 2, so the
        /// panel collapses in that case too.
        /// </summary>
        void UpdateVKeyControl(List<int> selRows)
        {
            if (MatrixCtrl != null)
                MatrixCtrl.Visible = false;
            if (!(selRows.Count == 1 && selRows.First() < Settings.VirtualKeys.Count))
            {
                scGrids.Panel2Collapsed = true;
                return;
            }
            scGrids.Panel2Collapsed = false;

            VirtualKeyCtrl.Visible = true;
            VirtualKeyCtrl.VirtualKey = Settings.VirtualKeys[selRows.First()];
        }

        void UpdateMatrixControl(IList<int> selRows)
        {
            if (VirtualKeyCtrl != null)
                VirtualKeyCtrl.Visible = false;
            if (!(selRows.Count == 1 && selRows.First() < Settings.MatrixList.Count))
            {
                scGrids.Panel2Collapsed = true;
                return;
            }
            scGrids.Panel2Collapsed = false;

            MatrixCtrl.Visible = true;
            MatrixCtrl.Matrix = Settings.MatrixList[selRows.First()];
        }

        /// <summary>
        /// Passing null keeps the current selection, while an empty list clears it. Every call
        /// creates new view models, so the grid rows are always fresh wrappers around the settings
        /// items. Matrix view models receive UpdateView itself as their delegate, so an edit made
        /// in the grid can trigger a full refresh.
        /// </summary>
        public void UpdateView(IEnumerable<int> selectedIndexes = null)
        {
            isUpdating = true;
            // For the variables tab the panel stays collapsed, because that tab has no detail
            // control. For the other tabs, the Update*Control methods decide.
            scGrids.Panel2Collapsed = tcOcsSettings.SelectedTab == tpVariables;

            clmnRowCount.Visible = clmnColumnCount.Visible = tcOcsSettings.SelectedTab == tpMatrix;
            clmnActiveDefaultOut.Visible = tcOcsSettings.SelectedTab == tpVirtualKeys;
            clmnDefaultValue.Visible = clmnMinVal.Visible = 
                clmnMaxVal.Visible = clmnUnit.Visible = tcOcsSettings.SelectedTab == tpVariables;

            // The list is built before rebinding, because rebinding changes the selection that the
            // lazy selectedRows query reads.
            var selectedIndexList = (selectedIndexes ?? selectedRows).ToList();

            UpdateComboBoxGroup();

            var source = new BindingSource();
            if (IsMatrixTab)
            {
                if(MatrixCtrl == null)
                {
                    var control = new OcsMatrixControl { CommandManager = CzgCommandManager, EnableToEdit = IsAllGeneratorVersion };
                    scGrids.Panel2.Controls.Add(control);
                    control.Dock = DockStyle.Fill;
                }

                source.DataSource = Settings.MatrixList.Select(x => new MatrixItemViewModel(x)
                {
                    CommandManager = CzgCommandManager,
                    Commands = _commands,
                    UpdateViewDelegate = UpdateView
                }).ToList();
                UpdateMatrixControl(selectedIndexList);
                dgvItems.DataSource = source;
            }
            else if (IsVKeyTab)
            {
                var vkeys = Settings.VirtualKeys;
                if (VirtualKeyCtrl == null)
                {
                    var control = new OcsVirtualKeyCtrl
                            {
                                CommandManager = CzgCommandManager,
                                UpdateViewDelegate = UpdateComboBoxVKOutputs,
                                EnableToEdit = IsAllGeneratorVersion
                            };
                    scGrids.Panel2.Controls.Add(control);
                    control.Dock = DockStyle.Fill;
                }

                source.DataSource = vkeys.Select(x => new VirtualKeyOcsItemViewModel(x)
                {
                    CommandManager = CzgCommandManager,
                    Commands = _commands
                }).ToList();
                UpdateVKeyControl(selectedIndexList);
                dgvItems.DataSource = source;

                // This must run after DataSource is set, because it replaces cells in rows that
                // only exist once the grid is bound.
                UpdateComboBoxVKOutputs();
            }
            else if (IsVarTab)
            {
                source.DataSource = Settings.Variables.Select(x => new VariableOcsItemViewModel(x)
                {
                    CommandManager = CzgCommandManager,
                    Commands = _commands,
                }).ToList();
                dgvItems.DataSource = source;
            }

            if (VirtualKeyCtrl != null)
                VirtualKeyCtrl.Visible = IsVKeyTab;

            // Indexes outside the new row range are skipped; for example, the index after the last
            // row in a list that did not grow.
            selectedIndexList.ForEach(x =>
            {
                if (x < 0 || x >= dgvItems.RowCount)
                    return;
                dgvItems.Rows[x].Selected = true;
            });
            // Puts the current cell on the first requested row, in column 0, so the current cell
            // matches the restored selection.
            if (selectedIndexList.Any() && selectedIndexList.First() < dgvItems.RowCount)
                dgvItems.CurrentCell = dgvItems.Rows[selectedIndexList.First()].Cells[0];

            // Without the all-generator version, every column is read-only. This runs on each
            // refresh, after the grid has been rebound.
            for (int i = 0; i < dgvItems.ColumnCount; i++)
                dgvItems.Columns[i].ReadOnly = !IsAllGeneratorVersion;

            isUpdating = false;
        }

        /// <summary>
        /// The dialog edits a copy of the groups. Cancelling leaves the settings untouched; on OK,
        /// one command replaces the groups with the dialog's result, and the refresh rebuilds the
        /// group combo.
        /// </summary>
        private void actGroups_Execute(object sender, EventArgs e)
        {
            var currentGroupList = Settings.Groups;
            var list = currentGroupList.ToList();
            List<GroupNamePair> result;

            var success = GroupListEditorDialog.Show(list, out result,
                    Resources.OperationalControlSettingsGroups,
                    IsAllGeneratorVersion);

            if (!success)
                return;

            ExecuteCommand(_commands.ChangeOcsGroups_CreateCommand(currentGroupList, result));

            UpdateView();
        }

        /// <summary>
        /// Left empty, so grid data errors are swallowed instead of showing the grid's default
        /// error dialog; an example is a combo value that is not in its list.
        /// </summary>
        private void dgvItems_DataError(object sender, DataGridViewDataErrorEventArgs e)
        {
        }

        /// <summary>
        /// Inserts after the first selected row, or at the end when nothing is selected. With rows
        /// 2 and 4 selected, indexList is [3, 5]: the new item goes to 3, and rows 3 and 5 are
        /// reselected, which are the new item and the old row 4. With 7 matrices and no selection,
        /// the new item goes to 7.
        /// </summary>
        private void actAdd_Execute(object sender, EventArgs e)
        {
            var indexList = selectedRows.Select(x => x + 1).ToList();
            if (!indexList.Any())
                indexList.Add(IsMatrixTab ? Settings.MatrixList.Count : IsVKeyTab ? Settings.VirtualKeys.Count : Settings.Variables.Count);

            if (IsMatrixTab)
                ExecuteCommand(_commands.InsertMatrix_CreateCommand(Settings.MatrixList, indexList.First()));
            else if (IsVKeyTab)
                ExecuteCommand(_commands.InsertVirtualKey_CreateCommand(Settings.VirtualKeys, indexList.First()));
            else if (IsVarTab)
                ExecuteCommand(_commands.InsertVariable_CreateCommand(Settings.Variables, indexList.First()));

            UpdateView(indexList);
        }

        /// <summary>
        /// Ignored during UpdateView. The variables tab has no detail control, so nothing happens
        /// there.
        /// </summary>
        private void dgvItems_SelectionChanged(object sender, EventArgs e)
        {
            if (isUpdating)
                return;
            if (IsVKeyTab)
                UpdateVKeyControl(selectedRows.ToList());
            else if (IsMatrixTab)
                UpdateMatrixControl(selectedRows.ToList());
        }

        /// <summary>
        /// Checks only whole-row selection. The move actions instead use selectedRows, which also
        /// accepts selected cells.
        /// </summary>
        private void actRemove_Update(object sender, EventArgs e)
        {
            actRemove.Enabled = dgvItems.SelectedRows.Count > 0 && IsAllGeneratorVersion;
        }

        /// <summary>
        /// selectedRows is ascending, so LastOrDefault is the largest index. With 5 rows, a
        /// selection of [1, 3] enables the action, and [4] disables it.
        /// </summary>
        private void actMoveDown_Update(object sender, EventArgs e)
        {
            actMoveDown.Enabled = selectedRows.Any() && selectedRows.LastOrDefault() < dgvItems.RowCount - 1;
            actMoveDown.Enabled &= IsAllGeneratorVersion;
        }

        /// <summary>
        /// The first index is the smallest one, so the action is enabled only when no selected row
        /// is already at the top.
        /// </summary>
        private void actMoveUp_Update(object sender, EventArgs e)
        {
            actMoveUp.Enabled = selectedRows.Any() && selectedRows.FirstOrDefault() > 0;
            actMoveUp.Enabled &= IsAllGeneratorVersion;
        }

        /// <summary>
        /// All selected indexes are deleted in one command. An empty, non-null list is then passed
        /// so that no row is reselected, which also collapses the detail panel.
        /// </summary>
        private void actRemove_Execute(object sender, EventArgs e)
        {
            if (!selectedRows.Any())
                return;

            if (IsMatrixTab)
                ExecuteCommand(_commands.DeleteItems_CreateCommand<MatrixOcsItemList, MatrixOcsItem>(Settings.MatrixList, selectedRows.ToList(), Resources.OcsParameterChanging));
            else if (IsVKeyTab)
                ExecuteCommand(_commands.DeleteItems_CreateCommand<VirtualKeyOcsItemList, VirtualKeyOcsItem>(Settings.VirtualKeys, selectedRows.ToList(), Resources.OcsParameterChanging));
            else if (IsVarTab)
                ExecuteCommand(_commands.DeleteItems_CreateCommand<VariableOcsItemList, VariableOcsItem>(Settings.Variables, selectedRows.ToList(), Resources.OcsParameterChanging));

            UpdateView(new List<int>());

        }

        /// <summary>
        /// Each selected index is shifted down by one to follow the moved items, so [2, 5] becomes
        /// [1, 4]. The update handler ensures the first index is above 0.
        /// </summary>
        private void actMoveUp_Execute(object sender, EventArgs e)
        {
            if (!selectedRows.Any())
                return;

            if (IsMatrixTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<MatrixOcsItemList, MatrixOcsItem>(Settings.MatrixList, 
                    selectedRows.ToList(), true, Resources.OcsParameterChanging));
            else if (IsVKeyTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<VirtualKeyOcsItemList, VirtualKeyOcsItem>(Settings.VirtualKeys, 
                    selectedRows.ToList(), true, Resources.OcsParameterChanging));
            else if (IsVarTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<VariableOcsItemList, VariableOcsItem>(Settings.Variables, 
                    selectedRows.ToList(), true, Resources.OcsParameterChanging));

            UpdateView(selectedRows.Select(x => x - 1).ToList());
        }

        /// <summary>
        /// Each selected index is shifted up by one to follow the moved items, so [2, 5] becomes
        /// [3, 6].
        /// </summary>
        private void actMoveDown_Execute(object sender, EventArgs e)
        {
            if (!selectedRows.Any())
                return;

            if (IsMatrixTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<MatrixOcsItemList, MatrixOcsItem>(Settings.MatrixList, 
                    selectedRows.ToList(), false, Resources.OcsParameterChanging));
            else if (IsVKeyTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<VirtualKeyOcsItemList, VirtualKeyOcsItem>(Settings.VirtualKeys, 
                    selectedRows.ToList(), false, Resources.OcsParameterChanging));
            else if (IsVarTab)
                ExecuteCommand(_commands.MoveItems_CreateCommand<VariableOcsItemList, VariableOcsItem>(Settings.Variables, 
                    selectedRows.ToList(), false, Resources.OcsParameterChanging));

            UpdateView(selectedRows.Select(x => x + 1).ToList());
        }
        /// <summary>
        /// For the default, min and max columns, text that does not parse as a float under the
        /// current culture cancels the edit, and the cell keeps its previous value. Other columns
        /// and valid numbers go through the grid's normal parsing.
        /// </summary>
        private void dgvItems_CellParsing(object sender, DataGridViewCellParsingEventArgs e)
        {
            float defVal;
            if ((e.ColumnIndex == clmnDefaultValue.Index ||
                e.ColumnIndex == clmnMinVal.Index ||
                e.ColumnIndex == clmnMaxVal.Index) &&
                !Single.TryParse(e.Value as string, out defVal))
            {
                dgvItems.CancelEdit();
            }
        }

        /// <summary>
        /// Compares the edited text with the names stored in every other row. Blank or
        /// whitespace-only text is rejected, and the comparison is exact and case-sensitive, so "A
        /// " and "A" count as different names. Setting Cancel keeps the cell in edit mode.
        /// </summary>
        private void dgvItems_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == clmnName.Index)
            {
                var names = dgvItems.Rows.OfType<DataGridViewRow>()
                    .Select(r => r.Cells[clmnName.Index].Value as string).ToList();

                var text = e.FormattedValue as string ?? string.Empty;
                bool wrongName = text.Trim() == string.Empty;
                for (int i = 0; i < names.Count && !wrongName; i++)
                {
                    if (i == e.RowIndex)
                        continue;
                    if (text == names[i])
                        wrongName = true;
                }
                if (wrongName)
                {
                    Common.Common.ShowError(Resources.NameMustBeUnique);
                    e.Cancel = true;
                }
            }
        }

        /// <summary>
        /// Adding is allowed only in the all-generator version, the same condition that gates every
        /// other edit.
        /// </summary>
        private void actAdd_Update(object sender, EventArgs e)
        {
            actAdd.Enabled = IsAllGeneratorVersion;
        }
    }

}
