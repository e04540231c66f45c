/*
 * Dockable form that shows and edits which rights a user group has inside one selected right
 * group. Setting Layer fills the right-group combo from the manager's cache; setting UserGroup
 * loads that group's access records and selects the first right group; UpdateCurrentGroupAcesses
 * then rebuilds the grid through ShowAccessesForGroup. Grid rows carry the group's
 * AccessRightsRecord objects as Tag, so checkbox edits change them directly; HasChanges compares
 * Access with OldAccess and UpdateChanges saves them. Toolbar buttons add, edit or delete rights
 * in the database through AccessRightForm, then reload the rights cache and redraw.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.ARMForms.User;
using Melrevio.Common;
using static Melrevio.Common.Types;
using Melrevio.ARMLib.Data;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.Users
{
    /// <summary> Форма управления правами доступа </summary>
    public class AccessRightsForm : DockContent
    {
        /// <summary>
        /// Supplies the cached right groups, rights and access records plus the database
        /// connection; when it is null most members return early.
        /// </summary>
        private readonly UserManager _userManager;
        #region Свойства
        private ListLayer _layer = ListLayer.ARM;
        /// <summary> Слой (АРМ/Терминальный) </summary>
        public ListLayer Layer
        {
            get { return _layer; }
            set
            {
                _layer = value;
                // The layer is stored even without a manager, but the combo is then left
                // untouched.
                if (_userManager == null) return;
                toolStripComboBoxAccess.Items.Clear();
                switch (_layer)
                {
                    case ListLayer.ARM:
                        if (_userManager.ARMUser != null)
                        {
                            int maxlength = 0;
                            for (int i = 0; i < _userManager.ARMUser.RightGroupsList.Count; i++)
                            {
                                toolStripComboBoxAccess.Items.Add(_userManager.ARMUser.RightGroupsList[i]);
                                // Each right-group name is measured in the combo's font; maxlength
                                // keeps the widest width, rounded to int.
                                using (Graphics graph = toolStripAccesses.CreateGraphics())
                                {
                                    SizeF size = graph.MeasureString(((GroupRightsRecord)toolStripComboBoxAccess.Items[toolStripComboBoxAccess.Items.Count-1]).Name, toolStripComboBoxAccess.Font);
                                    if (size.Width > maxlength)
                                        maxlength = Convert.ToInt32(size.Width);
                                }
                            }
                            // Example: names measuring 85.4 and 120.6 give maxlength 121; a
                            // 100-pixel combo is widened to 141, while a wider combo keeps its
                            // size.
                            if (toolStripComboBoxAccess.Width < maxlength)
                                toolStripComboBoxAccess.Size = new Size(maxlength + 20, toolStripComboBoxAccess.Size.Height);
                        }
                        break;
                    // The Terminal layer adds no items, so the combo stays empty and the grid is
                    // not filled.
                    case ListLayer.Terminal:
                        if (_userManager.TermUser != null)
                        {
                        }
                        break;
                }
            }
        }

        private UserGroupRecord _userGroup;
        /// <summary> Элемент из БД </summary>
        public UserGroupRecord UserGroup
        {
            get { return _userGroup; }
            set
            {
                // Null or the current record is ignored, so assigning the same group again does
                // not reload its accesses.
                if (value != null)
                if (_userGroup != value)
                {
                    _userGroup = value;
                    toolStripStatusLabel.Text = _userGroup.NameCurrentLanguage;
                    // Refilled from the cached AccessRightsList by group ID; these are the objects
                    // the grid rows will hold as Tag.
                    _userGroup.Accesses.Clear();
                    if (_userManager != null)
                        if (_userManager.ARMUser.AccessRightsList != null)
                             _userGroup.Accesses.AddRange(
                                        _userManager.ARMUser.AccessRightsList.GetAccessRightsByGroupID(_userGroup.Id));
                    // A right group is picked only when none is selected, normally item 0 of the
                    // list Layer filled; this selection change also raises SelectedIndexChanged,
                    // which redraws the grid.
                    if (toolStripComboBoxAccess.SelectedItem == null)
                        if (toolStripComboBoxAccess.Items.Count > 0)
                            toolStripComboBoxAccess.SelectedItem = toolStripComboBoxAccess.Items[0];
                    UpdateCurrentGroupAcesses();
                }
            }
        }

        private FormMode _workMode = FormMode.Read;
        /// <summary> Режим работы формы </summary>
        public FormMode WorkMode
        {
            get { return _workMode; }
            set
            {
                _workMode = value;
                // FormMode is tested as flags: Write or Read|Write enables editing, Read alone
                // leaves the grid disabled.
                dataGridViewAccesses.Enabled = ((_workMode & FormMode.Write) == FormMode.Write);
            }
        }
        #endregion
        #region Константы
        /// <summary>
        /// Match the order in which the designer adds ColumnRightName and ColumnAccess.
        /// </summary>
        private const int RightNameColumnIndex = 0;
        private const int AccessColumnIndex = 1;
        #endregion
        /// <summary> Конструктор </summary>
        /// <param name="usermanager">Менеджер пользователей</param>
        /// <param name="layer">Слой</param>
        /// <param name="usergroup">Элемент из БД</param>
        public AccessRightsForm(UserManager usermanager, ListLayer layer, UserGroupRecord usergroup)
        {
            InitializeComponent();
            
            // Order matters: the manager must be set before Layer fills the combo, and Layer
            // before UserGroup so a first right group can be selected.
            _userManager = usermanager;
            Layer = layer;
            UserGroup = usergroup;
            
        }

        /// <summary>Отображение записей датагрида для определенной группы прав</summary>
        /// <param name="rightgroup">Группа прав</param>
        private void ShowAccessesForGroup(GroupRightsRecord rightgroup)
        {
            // Cleared for every layer, so the Terminal layer shows an empty grid.
            dataGridViewAccesses.Rows.Clear();
            switch (Layer)
            {
                case ListLayer.ARM:
                    // АРМ
                    RightList rightList = _userManager?.ARMUser?.RightsList;
                    // список прав, который необходимо отображать
                    if (_userGroup != null && rightList != null)
                    {
                        // Access records of this user group restricted to the rights of the chosen
                        // right group.
                        var listarmallrightsgroup = _userManager.ARMUser.AccessRightsList.GetAccessRightsByUserGroupIDForRightGroup(_userGroup.Id, rightgroup.Id, rightList);
                        
                        int maxlength = 0;
                        // Rows come from _userGroup.Accesses, matched by ID to the right-group
                        // list, so each Tag is the object HasChanges and UpdateChanges inspect;
                        // rights 105 and 106 are excluded.
                        foreach (AccessRightsRecord t in _userGroup.Accesses)
                        {
                            foreach (DataGridViewRow r in from x in listarmallrightsgroup
                                                          where t.ID == x.ID && x.RightID != 105 && x.RightID != 106
                                                          select new DataGridViewRow { Tag = t })
                            {
                                // Наименование права
                                r.Cells.Add(new DataGridViewTextBoxCell());
                                // The displayed name is the right looked up by RightID in the
                                // cached rights list.
                                r.Cells[RightNameColumnIndex].Value = _userManager.ARMUser.RightsList.GetRightByID(t.RightID).ToString();
                                using (Graphics graph = dataGridViewAccesses.CreateGraphics())
                                {
                                    float s = graph.MeasureString(r.Cells[RightNameColumnIndex].Value.ToString(), dataGridViewAccesses.Font).Width;
                                    if (s > maxlength)
                                        maxlength = Convert.ToInt32(s);
                                }
                                // Доступ
                                r.Cells.Add(new DataGridViewCheckBoxCell());
                                r.Cells[AccessColumnIndex].Value = t.Access;
                                dataGridViewAccesses.Rows.Add(r);
                            }
                        }

                        // Example: the widest name measures 212.6, giving 213; a 180-pixel first
                        // column becomes 223, while a wider column stays as is.
                        if (dataGridViewAccesses.Columns[0].Width < maxlength + 10)
                            dataGridViewAccesses.Columns[0].Width = maxlength + 10;
                    }
                    break;
                case ListLayer.Terminal:
                    // Терминальный
                    break;
            }
        }

        /// <summary>Проверка наличия изменений по правам </summary>
        /// <returns>Признак наличия изменений</returns>
        public bool HasChanges()
        {
            // Commits a pending checkbox edit so CellEndEdit copies it into the record before the
            // comparison.
            dataGridViewAccesses.EndEdit();
            if (_userManager != null)
            {
                // A change is any record whose Access differs from OldAccess, so toggling a box
                // twice counts as no change.
                if (_userGroup != null)
                    return _userGroup.Accesses.Any(t => t.OldAccess != t.Access);
            }

            return false;
        }

        /// <summary>Обновление прав по записям </summary>
        public void UpdateChanges()
        {
            
            if (_userManager == null) return;
            if (_userGroup == null) return;
            // Every access record of the group is sent, changed or not; resetting OldAccess
            // afterwards makes HasChanges return false until the next edit.
            _userManager.UpdateAccessRights(_userGroup.Accesses.ToArray());
            foreach (AccessRightsRecord t in _userGroup.Accesses)
                t.OldAccess = t.Access;
        }

        /// <summary>
        /// Only the checkbox column is editable and user row adding is off, so every row has a
        /// record in its Tag to receive the value.
        /// </summary>
        private void dataGridViewAccesses_CellEndEdit(object sender, DataGridViewCellEventArgs e)
        {
            // Доступ
            if (e.ColumnIndex == AccessColumnIndex)
            {
                ((AccessRightsRecord)dataGridViewAccesses.Rows[e.RowIndex].Tag).Access = Convert.ToBoolean(dataGridViewAccesses.Rows[e.RowIndex].Cells[e.ColumnIndex].Value);
            }
        }

        private void toolStripComboBoxAccess_SelectedIndexChanged(object sender, EventArgs e)
        {
            UpdateCurrentGroupAcesses();
        }

        private void toolStripButtonAddRight_Click(object sender, EventArgs e)
        {
            // The add button is enabled only while a right group is selected, so SelectedItem is a
            // GroupRightsRecord here.
            var form = new AccessRightForm(_userManager.Connection, ((GroupRightsRecord) toolStripComboBoxAccess.SelectedItem).Id);
            form.Style = FormStyle.Add;

            // On OK the right is inserted first, so its new ID can seed one access record per user
            // group, each with ID -1 and access false.
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Добавление права
                int newid = Melrevio.ARMLib.Data.Right.Add(_userManager.Connection, form.RightRecord);
                var usergroups = Melrevio.ARMLib.Data.UserGroup.GetUserGroups(_userManager.Connection, UserGroupFields.All);
                foreach(var group in usergroups)
                {
                    var acc = new AccessRightsRecord(-1, newid, group.Id, false);
                    AccessRight.Add(_userManager.Connection, acc);
                    // The new record goes into the cache and, for the shown group, into its list,
                    // so the grid below finds it.
                    _userManager.ARMUser.AccessRightsList.Add(acc);
                    if (group.Id == _userGroup?.Id)
                        _userGroup.Accesses.Add(acc);
                }

                // Reloading the rights cache lets ShowAccessesForGroup resolve the new right's
                // name.
                _userManager.ARMUser.UpdateRightListFromDb();
                UpdateCurrentGroupAcesses();
            }
        }

        private void toolStripButtonModRight_Click(object sender, EventArgs e)
        {
            // Works on the current row: its Tag gives the RightID, and the right is read again
            // from the database before editing.
            if (dataGridViewAccesses.CurrentRow == null) return;

            var form = new AccessRightForm(_userManager.Connection, ((GroupRightsRecord) toolStripComboBoxAccess.SelectedItem).Id);
            form.RightRecord = Melrevio.ARMLib.Data.Right.GetRightByID(_userManager.Connection, ((AccessRightsRecord)dataGridViewAccesses.CurrentRow.Tag).RightID);
            form.Style = FormStyle.Mod;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Редактирование права
                Melrevio.ARMLib.Data.Right.Mod(_userManager.Connection, form.RightRecord);
                // Only the right record changes; the access records stay as they are.
                _userManager.ARMUser.UpdateRightListFromDb();
                UpdateCurrentGroupAcesses();
            }

            
        }

        private void UpdateCurrentGroupAcesses()
        {
            // With nothing selected the cast gives null, the add button is disabled and the grid
            // keeps its rows.
            GroupRightsRecord rightgroup = toolStripComboBoxAccess.SelectedItem as GroupRightsRecord;
            toolStripButtonAddRight.Enabled = (rightgroup != null);
            if (rightgroup != null)
                ShowAccessesForGroup(rightgroup);
        }

        private void toolStripButtonDelRight_Click(object sender, EventArgs e)
        {
            if (dataGridViewAccesses.CurrentRow == null) return;
            var form = new AccessRightForm(_userManager.Connection, ((GroupRightsRecord) toolStripComboBoxAccess.SelectedItem).Id);
            form.RightRecord = Melrevio.ARMLib.Data.Right.GetRightByID(_userManager.Connection, ((AccessRightsRecord)dataGridViewAccesses.CurrentRow.Tag).RightID);
            form.Style = FormStyle.Del;
            if (form.ShowDialog() == DialogResult.OK)
            {
                // Удаление права
                var usergroups = Melrevio.ARMLib.Data.UserGroup.GetUserGroups(_userManager.Connection, UserGroupFields.All);
                // For every user group, the access records of this right within the selected right
                // group are deleted before the right itself is removed.
                foreach (UserGroupRecord group in usergroups)
                {
                    var accs = AccessRight.GetAccessRightsByGroupIDForRightGroup(_userManager.Connection, AccessRightFields.All, group.Id, ((GroupRightsRecord)toolStripComboBoxAccess.SelectedItem).Id).Where(rec => rec.RightID == form.RightRecord.Id);
                    foreach (AccessRightsRecord acc in accs)
                        AccessRight.Del(_userManager.Connection, acc);
                }
                Melrevio.ARMLib.Data.Right.Del(_userManager.Connection, form.RightRecord);
                // The cache reload and redraw make the deleted right disappear from the grid.
                _userManager.ARMUser.UpdateRightListFromDb();
                UpdateCurrentGroupAcesses();
            }
            
        }

        private void dataGridViewAccesses_CurrentCellChanged(object sender, EventArgs e)
        {
            // Edit and Delete are enabled only while the grid has a current row.
            toolStripButtonModRight.Enabled = toolStripButtonDelRight.Enabled = dataGridViewAccesses.CurrentRow != null && dataGridViewAccesses.CurrentRow.Index >= 0;
        }

        #region Windows Form Designer generated code

        private IContainer components = null;
        private ToolStrip toolStripAccesses;
        private ToolStripLabel toolStripLabel2;
        private ToolStripComboBox toolStripComboBoxAccess;
        private DataGridView dataGridViewAccesses;
        private Panel panel2;
        private DataGridViewTextBoxColumn ColumnRightName;
        private DataGridViewCheckBoxColumn ColumnAccess;
        private ToolStripButton toolStripButtonAddRight;
        private ToolStripButton toolStripButtonModRight;
        private ToolStripButton toolStripButtonDelRight;
        private StatusStrip statusStrip;
        private ToolStripStatusLabel toolStripStatusLabel;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// AllowUserToAddRows false and a read-only ColumnRightName keep the grid to tagged rows
        /// with one editable checkbox; DockAreas.Document limits docking to the document area.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(AccessRightsForm));
            this.toolStripAccesses = new ToolStrip();
            this.toolStripLabel2 = new ToolStripLabel();
            this.toolStripComboBoxAccess = new ToolStripComboBox();
            this.toolStripButtonAddRight = new ToolStripButton();
            this.toolStripButtonModRight = new ToolStripButton();
            this.toolStripButtonDelRight = new ToolStripButton();
            this.dataGridViewAccesses = new DataGridView();
            this.ColumnRightName = new DataGridViewTextBoxColumn();
            this.ColumnAccess = new DataGridViewCheckBoxColumn();
            this.panel2 = new Panel();
            this.statusStrip = new StatusStrip();
            this.toolStripStatusLabel = new ToolStripStatusLabel();
            this.toolStripAccesses.SuspendLayout();
            ((ISupportInitialize)(this.dataGridViewAccesses)).BeginInit();
            this.panel2.SuspendLayout();
            this.statusStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripAccesses
            // 
            this.toolStripAccesses.GripStyle = ToolStripGripStyle.Hidden;
            this.toolStripAccesses.Items.AddRange(new ToolStripItem[] {
                this.toolStripLabel2,
                this.toolStripComboBoxAccess,
                this.toolStripButtonAddRight,
                this.toolStripButtonModRight,
                this.toolStripButtonDelRight});
            resources.ApplyResources(this.toolStripAccesses, "toolStripAccesses");
            this.toolStripAccesses.Name = "toolStripAccesses";
            // 
            // toolStripLabel2
            // 
            this.toolStripLabel2.Name = "toolStripLabel2";
            resources.ApplyResources(this.toolStripLabel2, "toolStripLabel2");
            // 
            // toolStripComboBoxAccess
            // 
            this.toolStripComboBoxAccess.DropDownStyle = ComboBoxStyle.DropDownList;
            this.toolStripComboBoxAccess.Name = "toolStripComboBoxAccess";
            resources.ApplyResources(this.toolStripComboBoxAccess, "toolStripComboBoxAccess");
            this.toolStripComboBoxAccess.SelectedIndexChanged += new EventHandler(this.toolStripComboBoxAccess_SelectedIndexChanged);
            // 
            // toolStripButtonAddRight
            // 
            this.toolStripButtonAddRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAddRight, "toolStripButtonAddRight");
            this.toolStripButtonAddRight.Image = Properties.Resources.AddImage;
            this.toolStripButtonAddRight.Name = "toolStripButtonAddRight";
            this.toolStripButtonAddRight.Click += new EventHandler(this.toolStripButtonAddRight_Click);
            // 
            // toolStripButtonModRight
            // 
            this.toolStripButtonModRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonModRight, "toolStripButtonModRight");
            this.toolStripButtonModRight.Image = Properties.Resources.EditImage;
            this.toolStripButtonModRight.Name = "toolStripButtonModRight";
            this.toolStripButtonModRight.Click += new EventHandler(this.toolStripButtonModRight_Click);
            // 
            // toolStripButtonDelRight
            // 
            this.toolStripButtonDelRight.DisplayStyle = ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelRight, "toolStripButtonDelRight");
            this.toolStripButtonDelRight.Image = Properties.Resources.DeleteImage;
            this.toolStripButtonDelRight.Name = "toolStripButtonDelRight";
            this.toolStripButtonDelRight.Click += new EventHandler(this.toolStripButtonDelRight_Click);
            // 
            // dataGridViewAccesses
            // 
            this.dataGridViewAccesses.AllowUserToAddRows = false;
            this.dataGridViewAccesses.AllowUserToDeleteRows = false;
            resources.ApplyResources(this.dataGridViewAccesses, "dataGridViewAccesses");
            this.dataGridViewAccesses.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewAccesses.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnRightName,
                this.ColumnAccess});
            this.dataGridViewAccesses.Name = "dataGridViewAccesses";
            this.dataGridViewAccesses.CellEndEdit += new DataGridViewCellEventHandler(this.dataGridViewAccesses_CellEndEdit);
            this.dataGridViewAccesses.CurrentCellChanged += new EventHandler(this.dataGridViewAccesses_CurrentCellChanged);
            // 
            // ColumnRightName
            // 
            resources.ApplyResources(this.ColumnRightName, "ColumnRightName");
            this.ColumnRightName.Name = "ColumnRightName";
            this.ColumnRightName.ReadOnly = true;
            // 
            // ColumnAccess
            // 
            resources.ApplyResources(this.ColumnAccess, "ColumnAccess");
            this.ColumnAccess.Name = "ColumnAccess";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.statusStrip);
            this.panel2.Controls.Add(this.dataGridViewAccesses);
            this.panel2.Controls.Add(this.toolStripAccesses);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // statusStrip
            // 
            this.statusStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripStatusLabel});
            resources.ApplyResources(this.statusStrip, "statusStrip");
            this.statusStrip.Name = "statusStrip";
            // 
            // toolStripStatusLabel
            // 
            this.toolStripStatusLabel.MergeAction = MergeAction.Replace;
            this.toolStripStatusLabel.Name = "toolStripStatusLabel";
            resources.ApplyResources(this.toolStripStatusLabel, "toolStripStatusLabel");
            this.toolStripStatusLabel.Spring = true;
            // 
            // AccessRightsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.DockAreas = DockAreas.Document;
            this.Name = "AccessRightsForm";
            this.ShowInTaskbar = false;
            this.toolStripAccesses.ResumeLayout(false);
            this.toolStripAccesses.PerformLayout();
            ((ISupportInitialize)(this.dataGridViewAccesses)).EndInit();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.statusStrip.ResumeLayout(false);
            this.statusStrip.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
