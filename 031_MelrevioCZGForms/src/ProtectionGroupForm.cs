/*
 * Edits working copies: each GroupItem holds a group reference, a name and a copied protect list.
 * Setting CzgConfig fills the group list and the protect checklist and selects the first group.
 * UpdateGroupView shows the selected group, and name and check edits go only into its GroupItem.
 * _isUpdating stops programmatic updates from feeding back into the edit handlers. Closing with OK
 * runs SaveGroups against the configuration, so CzgConfig has to be set before the form is shown.
 */
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Protects;

namespace Melrevio.CZGForms
{
    /// <summary>
    /// Редактор групп защит: список групп (добавление, удаление, имя) и защиты выбранной группы.
    /// Правки копятся в форме и записываются в CzgConfig.ProtectGroupList только по OK.
    /// </summary>
    public class ProtectionGroupForm : Form
    {
        private class GroupItem
        {
            /// <summary>
            /// Group is null for groups added in the form; SaveGroups creates them.
            /// </summary>
            public CzgProtectGroup Group;
            public string Name;
            /// <summary>
            /// A copy of the group's protects, so checking and unchecking leaves the configuration
            /// untouched until OK.
            /// </summary>
            public List<CzgProtect2> Protects;
            public override string ToString() => Name;
        }

        private readonly ListBox lstBxGroups;
        private readonly TextBox txtBxName;
        private readonly CheckedListBox chkLstBxProtects;
        private bool _isUpdating;

        public ProtectionGroupForm()
        {
            lstBxGroups = new ListBox { Dock = DockStyle.Fill };
            txtBxName = new TextBox { Dock = DockStyle.Top };
            chkLstBxProtects = new CheckedListBox { Dock = DockStyle.Fill, CheckOnClick = true, DisplayMember = "Name" };
            var toolStrip = new ToolStrip { Dock = DockStyle.Top };
            var toolStripButtonAdd = new ToolStripButton("+");
            var toolStripButtonRemove = new ToolStripButton("-");
            toolStrip.Items.AddRange(new ToolStripItem[] { toolStripButtonAdd, toolStripButtonRemove });
            toolStripButtonAdd.Click += (s, e) =>
            {
                int index = 1;
                // Picks the lowest number not yet used in a name of this format, so a number freed
                // by a removed group is reused.
                while (lstBxGroups.Items.Cast<GroupItem>().Any(g => g.Name == string.Format(Properties.Resources.ProtectionGroupForm_toolStripButtonAdd_Click_Группа_0_, index)))
                    index++;
                lstBxGroups.SelectedIndex = lstBxGroups.Items.Add(new GroupItem
                {
                    Name = string.Format(Properties.Resources.ProtectionGroupForm_toolStripButtonAdd_Click_Группа_0_, index),
                    Protects = new List<CzgProtect2>()
                });
            };
            toolStripButtonRemove.Click += (s, e) =>
            {
                if (lstBxGroups.SelectedIndex >= 0) lstBxGroups.Items.RemoveAt(lstBxGroups.SelectedIndex);
                // After a removal nothing may be selected, in which case the view is cleared and
                // the editors disabled.
                UpdateGroupView();
            };
            lstBxGroups.SelectedIndexChanged += (s, e) => UpdateGroupView();
            txtBxName.TextChanged += (s, e) =>
            {
                if (_isUpdating || !(lstBxGroups.SelectedItem is GroupItem item)) return;
                item.Name = txtBxName.Text;
                _isUpdating = true;
                // Reassigning the same item makes the list box redraw it through ToString with the
                // new name. _isUpdating keeps the events this raises from writing back into the
                // text box.
                lstBxGroups.Items[lstBxGroups.SelectedIndex] = item;
                _isUpdating = false;
            };
            chkLstBxProtects.ItemCheck += (s, e) =>
            {
                // ItemCheck fires before the check state changes, so NewValue is the state being
                // applied.
                if (_isUpdating || !(lstBxGroups.SelectedItem is GroupItem item)) return;
                var protect = (CzgProtect2)chkLstBxProtects.Items[e.Index];
                if (e.NewValue == CheckState.Checked) item.Protects.Add(protect);
                else item.Protects.Remove(protect);
            };

            var groupsPanel = new Panel { Dock = DockStyle.Left, Width = 200 };
            groupsPanel.Controls.Add(lstBxGroups);
            groupsPanel.Controls.Add(toolStrip);
            var protectsPanel = new Panel { Dock = DockStyle.Fill };
            protectsPanel.Controls.Add(chkLstBxProtects);
            protectsPanel.Controls.Add(txtBxName);
            var btnOk = new Button { Text = "OK", DialogResult = DialogResult.OK };
            var btnCancel = new Button { Text = "Отмена", DialogResult = DialogResult.Cancel };
            var buttons = new FlowLayoutPanel { Dock = DockStyle.Bottom, FlowDirection = FlowDirection.RightToLeft, Height = 34 };
            buttons.Controls.Add(btnCancel);
            buttons.Controls.Add(btnOk);
            Controls.Add(protectsPanel);
            Controls.Add(groupsPanel);
            Controls.Add(buttons);
            AcceptButton = btnOk;
            CancelButton = btnCancel;
            Width = 550;
            Height = 450;
            StartPosition = FormStartPosition.CenterParent;
            ShowInTaskbar = false;
            MinimizeBox = MaximizeBox = false;
            // Saving happens in FormClosing, so it also runs when the OK button closes the form
            // through its DialogResult.
            FormClosing += (s, e) => { if (DialogResult == DialogResult.OK) SaveGroups(); };
        }

        private CzgConfig2 _czgConfig;

        public CzgConfig2 CzgConfig
        {
            get { return _czgConfig; }
            set
            {
                _czgConfig = value;
                lstBxGroups.Items.Clear();
                chkLstBxProtects.Items.Clear();
                if (value == null) return;
                foreach (CzgProtectGroup group in value.ProtectGroupList)
                    lstBxGroups.Items.Add(new GroupItem { Group = group, Name = group.Name, Protects = group.Protects.ToList() });
                foreach (CzgProtect2 protect in value.ProtectList)
                    chkLstBxProtects.Items.Add(protect);
                // Selecting the first group already raises SelectedIndexChanged; the explicit call
                // also covers an empty list, where the view is cleared.
                if (lstBxGroups.Items.Count > 0) lstBxGroups.SelectedIndex = 0;
                UpdateGroupView();
            }
        }

        private void UpdateGroupView()
        {
            // Setting _isUpdating makes the TextChanged and ItemCheck handlers ignore the changes
            // made here.
            _isUpdating = true;
            var item = lstBxGroups.SelectedItem as GroupItem;
            txtBxName.Enabled = chkLstBxProtects.Enabled = item != null;
            txtBxName.Text = item?.Name ?? string.Empty;
            for (int i = 0; i < chkLstBxProtects.Items.Count; i++)
                chkLstBxProtects.SetItemChecked(i, item != null && item.Protects.Contains(chkLstBxProtects.Items[i]));
            _isUpdating = false;
        }

        /// <summary>
        /// Группы, которых нет в списке, удаляются; остальные получают имя, защиты и порядок формы.
        /// </summary>
        private void SaveGroups()
        {
            var groupList = _czgConfig.ProtectGroupList;
            var items = lstBxGroups.Items.Cast<GroupItem>().ToList();
            // Groups are matched to items by reference and removed before anything is inserted or
            // moved.
            foreach (CzgProtectGroup removed in groupList.ToList().Where(g => items.All(i => i.Group != g)))
                groupList.Remove(removed);
            for (int i = 0; i < items.Count; i++)
            {
                var group = items[i].Group;
                // New groups are inserted at i and existing ones moved to i when their Index
                // differs, so the configuration's order follows the list's order.
                if (group == null)
                    groupList.Insert(i, group = new CzgProtectGroup());
                else if (group.Index != i)
                    groupList.MoveTo(i, group);
                if (group.Name != items[i].Name) group.Name = items[i].Name;
                // Protects are rebuilt only when membership or order differs from the form's copy.
                if (!group.Protects.SequenceEqual(items[i].Protects))
                {
                    group.Protects.Clear();
                    foreach (var protect in items[i].Protects) group.Protects.Add(protect);
                }
            }
        }
    }
}
