/*
 * Modal dialog that lets the user edit an ordered list of group names. Incoming OcsGroup items are
 * copied into a list of GroupNamePair, each built from the source group and its name, and the grid
 * column binds to Value2. Every add, remove and move changes that list first and then calls
 * UpdateView, which rebinds the grid and restores the selection or current row. Show opens the
 * dialog and returns whether OK was pressed together with the edited list.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Crad.Windows.Forms.Actions;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGLib.CZG2.OperationalControlSettings;

namespace Melrevio.CZGForms.Views.OperationalControl
{
    public partial class GroupListEditorDialog : Form
    {
        /// <summary>
        /// Returns the working list itself, including edits made before a cancel.
        /// </summary>
        public List<GroupNamePair> GroupEditedGroups { get { return _dataSource; } }
        List<GroupNamePair> _dataSource;
        public GroupListEditorDialog()
        {
            InitializeComponent();
            // Columns come only from the designer; the name column is bound to Value2 by hand
            // below.
            dgvGroups.AutoGenerateColumns = false;
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dgvGroups, true);
            clmnName.DataPropertyName = "Value2";
        }

        public GroupListEditorDialog(IList<OcsGroup> groups, string title, bool enableToEdit):this()
        {
            InitDs(groups?.ToList());
            this.Text = title;
            // In read-only mode the toolbar and OK are disabled and the name column cannot be
            // edited, leaving Cancel as the way out.
            tsButtons.Enabled =btnOk.Enabled = enableToEdit;
            clmnName.ReadOnly = !enableToEdit;
            // Called directly so the name column is sized before the first Resize event.
            dgvGroups_Resize(null, null);
        }

        private void button2_Click(object sender, EventArgs e)
        {
            // Setting DialogResult closes the modal form with OK; the cancel button gets its
            // result from the designer.
            DialogResult = System.Windows.Forms.DialogResult.OK;
        }

        private void InitDs(IList<OcsGroup> groups)
        {
            // Null or empty input gives an empty list; rows added later carry a null group.
            if (groups == null || !groups.Any())
                _dataSource = new List<GroupNamePair>();
            else
                _dataSource = groups.Select(x => new GroupNamePair(x, x.GroupName)).ToList();
            UpdateView();
        }

        private void UpdateView(List<int> selectedIndexes = null)
        {
            // Rebinding resets the grid's current cell, so its row index is saved first and
            // restored only if that row still exists. Removing the last of five rows, at index 4,
            // leaves four rows and no restore.
            var curI = dgvGroups.CurrentCell?.RowIndex ?? -1;
            var ds = new BindingSource { DataSource = _dataSource };
            dgvGroups.DataSource = ds;
            if (selectedIndexes != null)
            {
                // When target rows are given, every row is deselected first so that only the moved
                // or added rows stay selected.
                dgvGroups.Rows.OfType<DataGridViewRow>().ToList().ForEach(r=>r.Selected = false);
                selectedIndexes.ForEach(x => dgvGroups.Rows[x].Selected = true);

            }
            else if (curI > -1 && curI < dgvGroups.RowCount)
                dgvGroups.CurrentCell = dgvGroups.Rows[curI].Cells[0];
        }

        public static bool Show(IList<OcsGroup> groups, out List<GroupNamePair> editedGroups, string title, bool enableToEdit)
        {
            using (var frm = new GroupListEditorDialog(groups, title, enableToEdit))
            {
                // The list is read before the using block disposes the form, and it is returned
                // whatever the result.
                var res = frm.ShowDialog() == DialogResult.OK;
                editedGroups = frm.GroupEditedGroups;
                return res;
            }
        }

        private void actAdd_Execute(object sender, EventArgs e)
        {
            // A name is derived from the group name resource and the current names, and the new
            // last row is then selected.
            var names = _dataSource.Select(x => x.Value2);
            var name = Common.Common.FindVacantNumeredName(Properties.Resources.OscGroupName, names);
            _dataSource.Add(new GroupNamePair(null, name));
            UpdateView(new List<int> { _dataSource.Count - 1 });
        }

        private void actRemove_Execute(object sender, EventArgs e)
        {
            // Indices run from highest to lowest so each removal leaves the lower, still pending
            // indices valid; removing rows 1 and 3 deletes row 3 first.
            var indcs = dgvGroups.SelectedCells.OfType<DataGridViewCell>().Select(r => r.RowIndex).OrderByDescending(i => i).ToList();
            indcs.ForEach(i => _dataSource.RemoveAt(i));
            UpdateView();
        }

        private void actUp_Execute(object sender, EventArgs e)
        {
            // Processing top-down, with the top row at least 1, shifts each row into the slot
            // above: rows 2 and 3 become 1 and 2, and the selection follows.
            var indcs = dgvGroups.SelectedCells.OfType<DataGridViewCell>().Select(r => r.RowIndex).OrderBy(i => i).ToList();
            if (!indcs.Any()||indcs.FirstOrDefault()<1)return;
            indcs.ForEach(x =>
                              {
                                  var g = _dataSource[x];
                                  _dataSource.RemoveAt(x);
                                  _dataSource.Insert(x - 1, g);
                              });
            UpdateView(indcs.Select(x => x - 1).ToList());
        }

        private void actDown_Execute(object sender, EventArgs e)
        {
            // Rows move bottom-up so a moved row never lands on one still waiting: row 3 moves to
            // 4 before row 2 moves to 3.
            var indcs = dgvGroups.SelectedCells.OfType<DataGridViewCell>().Select(r => r.RowIndex).OrderByDescending(i => i).ToList();
            if (!indcs.Any() || indcs.LastOrDefault() == dgvGroups.RowCount - 1) return;
            indcs.ForEach(x =>
                              {
                                  var g = _dataSource[x];
                                  _dataSource.RemoveAt(x);
                                  _dataSource.Insert(x + 1, g);
                              });
            UpdateView(indcs.Select(x => x + 1).ToList());
        }

        private void actUp_Update(object sender, EventArgs e)
        {
            var indcs = dgvGroups.SelectedCells.OfType<DataGridViewCell>().Select(r => r.RowIndex).OrderBy(i => i).ToList();
            // Enabled when a row is selected and none of the selected rows is the top row.
            actUp.Enabled = indcs.Any() && indcs.FirstOrDefault() > 0;
        }

        private void actDown_Update(object sender, EventArgs e)
        {
            var indcs = dgvGroups.SelectedCells.OfType<DataGridViewCell>().Select(r => r.RowIndex).OrderBy(i => i).ToList();
            // Enabled when the highest selected index is below the last row's index.
            actDown.Enabled = indcs.Any() && indcs.LastOrDefault() < dgvGroups.RowCount - 1;
        }

        private void actRemove_Update(object sender, EventArgs e)
        {
            actRemove.Enabled = dgvGroups.SelectedRows.Count > 0;
        }

        private void dgvGroups_Resize(object sender, EventArgs e)
        {
            // The name column fills the grid width minus the row headers and a fixed 20 pixels.
            clmnName.Width = dgvGroups.Width - dgvGroups.RowHeadersWidth - 20;
        }

        private void dgvGroups_CellValidating(object sender, DataGridViewCellValidatingEventArgs e)
        {
            if (e.ColumnIndex == clmnName.Index)
            {
                // Gathers the committed names of all rows; the edited row is skipped below so its
                // old value does not count.
                var names = dgvGroups.Rows.OfType<DataGridViewRow>().Select(r => r.Cells[clmnName.Index].Value as string).ToList();
                var s = e.FormattedValue as string ?? string.Empty;
                // Blank or whitespace-only text is rejected. Otherwise the exact, untrimmed text
                // must differ from every other row: with rows A and B, typing A into row 1 fails.
                var err = s.Trim() == string.Empty;
                for (var i = 0; i < names.Count && !err; i++)
                {
                    if (i == e.RowIndex) continue;
                    if (s == names[i]) err = true;
                }
                if (err)
                {
                    Common.Common.ShowError(Properties.Resources.NameMustBeUnique);
                    // Cancelling keeps the cell in edit mode until a valid name is entered.
                    e.Cancel = true;
                }
            }
        }

        private void GroupListEditorDialog_KeyDown(object sender, KeyEventArgs e)
        {
            // KeyPreview lets the form see Escape first, and the pending cell edit is dropped
            // before the dialog closes with Cancel.
            if (e.KeyCode == Keys.Escape)
            {
                dgvGroups.CancelEdit();
                this.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            }
        }
    }
}
