/*
 * Shows user groups as root nodes of a tree, each with its users as child nodes, and lets the user
 * add, change and delete both kinds through a context menu and a tool strip whose items share the
 * same click handlers. A node's kind is told apart only by its ImageIndex, and its Tag holds the
 * matching UserRecord or UserGroupRecord. Every database call goes through _connection, which
 * stays null until ConnectionString is assigned; FormClosing closes it and Dispose releases it.
 * The SelectedNode property keeps menu visibility and button state in step with the selection and
 * reports the selected group to ChangeUserHandler, while WorkMode turns editing off when the Write
 * flag is absent.
 */
using System;
using System.Windows.Forms;
using System.Data.OleDb;
using Melrevio.Common;
using Melrevio.ARMLib.Data;
using static Melrevio.Common.Types;
using Melrevio.ARMForms.Properties;
using System.Linq;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARMForms.User
{
    /// <summary>
    /// Receives the group record of the current selection, or null when nothing is selected.
    /// </summary>
    public delegate void ChangeUserGroupDelegate(UserGroupRecord userGroup);
    
    public partial class UserAdminForm : DockContent, IDisposable
    {
        /// <summary>
        /// Shared by every add, change and delete handler and handed to each dialog they open.
        /// </summary>
        private OleDbConnection _connection = null;        
        /// <summary>
        /// Backing field of SelectedNode; assign through the property so that the menu and tool
        /// strip are refreshed.
        /// </summary>
        private TreeNode m_SelectedNode = null;
        private UserRecord _currentUser = null;
        /// <summary>
        /// Indices into imageList (1 is UserImage.bmp, 4 is UserGroupImage.bmp); because the kind
        /// of a node is read from its ImageIndex, every new node must be created with one of these
        /// two values.
        /// </summary>
        private const int UserImageIndex = 1;
		private const int UserGroupImageIndex = 4;
        private ListLayer _layer = ListLayer.UserCoords;

		/// <summary>
		/// Fills the tree only for the UserCoords layer, one root node per group with that group's
		/// users under it; LowLayer or a null userManager leaves it empty. userRec is kept in
		/// _currentUser so that deleting that user or that user's group can be refused.
		/// </summary>
		public UserAdminForm(UserManager userManager, ListLayer layer, UserRecord userRec)
        {
            InitializeComponent();
            _currentUser = userRec;
			Layer = layer;
            if (userManager != null)
            {

            	switch (layer)
            	{
            		case ListLayer.UserCoords:
            			foreach (UserGroupRecord userGroup in userManager.ARMUser.UserGroupsList.UserGroups)
            			{
            				TreeNode node = new TreeNode(userGroup.ToString(), UserGroupImageIndex, UserGroupImageIndex);
            				node.Tag = userGroup;
            				treeViewUsers.Nodes.Add(node);

            				UserRecord[] users = userManager.ARMUser.UsersList.GetUsersByGroupID(userGroup.Id);
            				foreach (UserRecord user in users)
            				{
            					TreeNode userNode = new TreeNode(user.Name, UserImageIndex, UserImageIndex);
            					userNode.Tag = user;
            					node.Nodes.Add(userNode);
            				}
            			}
            			break;
            		case ListLayer.LowLayer:
            			break;
            	}
            	// Preselects the first group when there is at least one, so the tree does not open
            	// with nothing highlighted.
            	if (treeViewUsers.Nodes.Count > 0)
            		treeViewUsers.SelectedNode = treeViewUsers.Nodes[0];
            }
        }

        /// <summary>
        /// A failure to close is shown as an error instead of being thrown, so the form still
        /// closes.
        /// </summary>
        private void UserAdminForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            if (_connection != null)
            {
                try
                {
                    _connection.Close();
                }
                catch (Exception ex)
                {
                    Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_DBCloseError, ex);
                }
            }
        }

        private void UserAdminForm_Resize(object sender, EventArgs e)
        {
        }
        
        private void treeViewUsers_AfterSelect(object sender, TreeViewEventArgs e)
        {
            this.SelectedNode = e.Node;
        }

        /// <summary>
        /// Selects the node under the pointer on any button press, so a right-click opens the
        /// context menu for that node rather than for the previous selection.
        /// </summary>
        private void treeViewUsers_MouseDown(object sender, MouseEventArgs e)
        {
        	treeViewUsers.SelectedNode = treeViewUsers.GetNodeAt(e.X, e.Y);
        }

        /// <summary>
        /// When a user node is selected, its parent group is used to preset the group in the
        /// dialog. After OK the record is saved first and then placed under the root node whose
        /// group Id equals the record's GroupId, since the dialog may have changed it. If no root
        /// node matches, the ArgumentException lands in the catch and the add-user error is shown,
        /// with User.Add already done.
        /// </summary>
        private void toolStripMenuItemAddUser_Click(object sender, EventArgs e)
        {
            UserForm userForm = new UserForm(_connection) {Owner = ParentForm};
            try
            {
                userForm.Style = FormStyle.Add;
                TreeNode selectedNode = SelectedNode;
                if (SelectedNode.ImageIndex == UserImageIndex)
                    selectedNode = SelectedNode.Parent;
                
                {
                	UserGroupRecord userGroup = selectedNode?.Tag as UserGroupRecord;
                	if (userGroup != null)
                    	userForm.UserGroupID = userGroup.Id;
                }

				if (userForm.ShowDialog() == DialogResult.OK)
                {
					Melrevio.ARMLib.Data.User.Add(_connection, userForm.userRecord);
					// Only root nodes are searched, because groups exist only at the top level of
					// the tree.
					selectedNode = Enumerable.FirstOrDefault(Enumerable.Cast<TreeNode>(treeViewUsers.Nodes), tn => 
                                                                    {
                                                                        {
                                                                            UserGroupRecord gr = tn.Tag as UserGroupRecord;
                                                                            if (tn.Tag != null && (gr != null)) 
                                                                                return gr.Id == userForm.userRecord.GroupId;
                                                                        }
                                                                        return false;
                                                                    });
                    if (selectedNode == null)
                        throw new ArgumentException(Resources.UserAdminForm_toolStripMenuItemAddUser_Click_GroupCannotBeEmpty);

					TreeNode node = new TreeNode(userForm.userRecord.Name, UserImageIndex, UserImageIndex);
					node.Tag = userForm.userRecord;
					selectedNode.Nodes.Add(node);
					// Setting the property first refreshes the menus at once; the tree assignment
					// then highlights the node, and its AfterSelect finds the same node and
					// returns early.
					SelectedNode = node;
                    treeViewUsers.SelectedNode = SelectedNode;

				}
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.UserAdminForm_ErrorAddingUser, ex);
            }
        }

        /// <summary>
        /// Returns at once when the ModUser button is disabled, which the SelectedNode setter does
        /// for any selection that is not a user node; double-click relies on this path too.
        /// </summary>
        private void toolStripMenuItemModUser_Click(object sender, EventArgs e)
        {
            if (!toolStripButtonModUser.Enabled)
                return;
            UserForm userForm = new UserForm(_connection) {Owner = ParentForm};
            try
            {
                userForm.Style = FormStyle.Mod;
                UserRecord tag = SelectedNode.Tag as UserRecord;
                userForm.userRecord = tag;
                // The group Id before editing is kept so that a group change made in the dialog
                // can be detected after it closes.
                int? groupIndex = tag?.GroupId;
                if (userForm.ShowDialog() == DialogResult.OK)
                {
					Melrevio.ARMLib.Data.User.Mod(_connection, userForm.userRecord);
                    SelectedNode.Text = userForm.userRecord.Name;
                    // Example: a user moved from group 2 to group 5 is detached from the group 2
                    // node and appended to the root node whose record has Id 5; if no such node
                    // exists, the user node stays under group 2.
                    if (groupIndex != userForm.userRecord.GroupId)
                    {
                        TreeNode parent = Enumerable.FirstOrDefault(treeViewUsers.Nodes.Cast<TreeNode>(), node =>
                                                                        {
                                                                            UserGroupRecord tagAsUserGr =node.Tag as UserGroupRecord;
                                                                            UserGroupRecord group = tagAsUserGr;
                                                                            return (group != null) && group.Id == userForm.userRecord.GroupId;
                                                                        });
                        if (parent != null)
                        {
                            // The reference is taken before Remove detaches the node, and the same
                            // node object is re-added, so SelectedNode still points at it
                            // afterwards.
                            TreeNode selectedNode = SelectedNode;
                            SelectedNode.Remove();
                            parent.Nodes.Add(selectedNode);
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.UserAdminForm_ErrorChangingUser, ex);
            }
        }

        private void toolStripMenuItemDelUser_Click(object sender, EventArgs e)
        {
            UserForm userForm = new UserForm(_connection) {Owner = ParentForm};
            try
            {
                userForm.Style = FormStyle.Del;
                userForm.userRecord = SelectedNode.Tag as UserRecord;
                if (userForm.ShowDialog() == DialogResult.OK)
                {
                    // Deletion is refused, with a message instead of an error, when the chosen
                    // record has the same Id as _currentUser; the check runs after the dialog has
                    // been confirmed.
                    if (userForm.userRecord.Id != _currentUser.Id)
                    {
                        Melrevio.ARMLib.Data.User.Del(_connection, userForm.userRecord);

                        TreeNode parent = SelectedNode.Parent;
                        SelectedNode.Remove();
                        // Example: deleting the only user of a group leaves parent.FirstNode null,
                        // so the group node itself is selected; with users left, the first of them
                        // is selected, and a node with no parent falls back to TopNode.
                        treeViewUsers.SelectedNode = parent == null ? treeViewUsers.TopNode : parent.FirstNode ?? parent;
                    }
                    else
                        Melrevio.Common.Common.ShowInfo(Resources.UserAdminForm_toolStripMenuItemDelUser_Click_Нельзя_удалить_самого_себя_);
                }
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.UserAdminForm_ErrorDeletingUser, ex);
            }
        }

        /// <summary>
        /// The new group becomes a root node labelled with NameCurrentLanguage and is selected at
        /// once.
        /// </summary>
        private void toolStripMenuItemAddUserGroup_Click(object sender, EventArgs e)
        {
            UserGroupForm userGroupForm = new UserGroupForm(_connection);
            try
            {
                userGroupForm.Style = FormStyle.Add;
                if (userGroupForm.ShowDialog() == DialogResult.OK)
                {
                	UserGroup.Add(_connection, userGroupForm.userGroupRecord);
                    TreeNode node = new TreeNode(userGroupForm.userGroupRecord.NameCurrentLanguage, UserGroupImageIndex, UserGroupImageIndex);
                    node.Tag = userGroupForm.userGroupRecord;
                    treeViewUsers.Nodes.Add(node);
                    treeViewUsers.SelectedNode = node;
                }
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.UserAdminForm_ErrorAddingGroup, ex);
            }
        }

        /// <summary>
        /// Only the node's text is refreshed after saving; the child user nodes are left as they
        /// are.
        /// </summary>
        private void toolStripMenuItemModUserGroup_Click(object sender, EventArgs e)
        {
            UserGroupForm userGroupForm = new UserGroupForm(_connection);
            try
            {
                userGroupForm.Style = FormStyle.Mod;
                userGroupForm.userGroupRecord = SelectedNode.Tag as UserGroupRecord;
                if (userGroupForm.ShowDialog() == DialogResult.OK)
                {
                	UserGroup.Mod(_connection, userGroupForm.userGroupRecord);
                    SelectedNode.Text = userGroupForm.userGroupRecord.NameCurrentLanguage;
                }
            }
            catch (Exception ex)
            {
            	string error = Resources.UserAdminForm_ErrorChangingGroup;
            	Melrevio.Common.Common.ShowError(error, ex);
            }
        }

        /// <summary>
        /// The group of _currentUser is checked before the dialog opens, so that group is refused
        /// without asking; otherwise the node is removed only when UserGroup.Del returns true.
        /// </summary>
        private void toolStripMenuItemDelUserGroup_Click(object sender, EventArgs e)
        {
        	if (SelectedNode != null)
        {
            UserGroupForm userGroupForm = new UserGroupForm(_connection);
            try
            {
                userGroupForm.Style = FormStyle.Del;
                userGroupForm.userGroupRecord = SelectedNode.Tag as UserGroupRecord;
                if (_currentUser.GroupId != userGroupForm.userGroupRecord.Id)
                {
                    if (userGroupForm.ShowDialog() == DialogResult.OK)
                    {
                        if (UserGroup.Del(_connection, userGroupForm.userGroupRecord))
                            SelectedNode.Remove();
                    }
                }
                else
                    Melrevio.Common.Common.ShowInfo(Resources.CannotDeleteSelfGroup);
            }
            catch (Exception ex)
            {
                Melrevio.Common.Common.ShowError(Resources.UserAdminForm_ErrorDeletingGroup, ex);
            }
          }
        }
        
		/// <summary>
		/// Handles in-place renaming of group nodes: user nodes and cancelled or empty labels are
		/// refused. The new name is compared case-insensitively, through ToUpper, with every group
		/// read from the database, and a match shows an error and ends the edit. A label of only
		/// spaces keeps the trimmed current text as the name to check.
		/// </summary>
		private void treeViewUsers_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
		{
            if (e.Node != null)
            {
                if (e.Node.ImageIndex == UserImageIndex || string.IsNullOrEmpty(e.Label))
                {
                    e.CancelEdit = true;
                    return;
                }
                UserGroupRecord[] groups = UserGroup.GetUserGroups(_connection, UserGroupFields.All);
                string groupName = e.Node.Text.Trim();
                if (e.Label.Trim() != string.Empty)
                    groupName = e.Label.Trim();
                if (Enumerable.FirstOrDefault(groups, gr=> groupName.ToUpper().Equals(gr.Name.ToUpper())) != null)
                {
					Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_User_AlreadyExists);
                    e.Node.EndEdit(true);
                    return;
                }
                UserGroupRecord group = e.Node.Tag as UserGroupRecord;
                // A node without a Tag gets a record created with Id -1 and the fixed name shown,
                // and the Id is then replaced with the value UserGroup.Add returns.
                if (e.Node.Tag == null)
                {
                    UserGroupRecord rec = new UserGroupRecord(-1, "NewUserGroup");
                    e.Node.Tag = rec;
                    rec.Id = UserGroup.Add(_connection, rec);
                }
                else if (group != null)
                {
                	// The record takes the label as typed, while the node shows the trimmed name.
                	group.Name = e.Label;
                    e.Node.Text = groupName;
                	UserGroup.Mod(_connection, group);
                    e.Node.EndEdit(false);
                }
            }
			// Runs on every path that does not return early, so a further rename needs LabelEdit
			// set to true again.
			treeViewUsers.LabelEdit = false;
		}

        /// <summary>
        /// Creates the connection and tries to open it; an open failure is shown, and the unopened
        /// connection stays in _connection for the handlers to use.
        /// </summary>
        public string ConnectionString
        {
            set
            {
                _connection = new OleDbConnection(value);
                try
                {
                    _connection.Open();
                }
                catch (Exception ex)
                {
                    Melrevio.Common.Common.ShowError(Melrevio.Common.Properties.Resources.Melrevio_ARM_DBOpenError, ex);
                }
            }
        }

        public event ChangeUserGroupDelegate ChangeUserHandler = null;

        public ListLayer Layer
	    {
		    get { return _layer;}
		    set { _layer = value; }
	    }

        /// <summary>
        /// The early return on an unchanged value keeps the menus from being recomputed and
        /// ChangeUserHandler from firing twice for the same node. Adding a user needs a group or
        /// user node; changing or deleting a user needs a user node; changing or deleting a group
        /// needs a group node whose Tag is not a UserGroupRecord or whose record has AllowToModify
        /// set. Adding a group is always offered.
        /// </summary>
        public TreeNode SelectedNode
        {
            get { return m_SelectedNode; }
            set 
            {
                if (m_SelectedNode == value)
                    return;
                m_SelectedNode = value;
                UserGroupRecord ugr = m_SelectedNode?.Tag as UserGroupRecord;

                toolStripMenuItemAddUser.Visible = !(m_SelectedNode == null) && (m_SelectedNode.ImageIndex == UserGroupImageIndex || m_SelectedNode.ImageIndex == UserImageIndex);
                toolStripMenuItemModUser.Visible = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserImageIndex;
                toolStripMenuItemDelUser.Visible = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserImageIndex;
                toolStripMenuItemAddUserGroup.Visible = true;
                toolStripMenuItemModUserGroup.Visible = !(m_SelectedNode == null) && (ugr == null || ugr.AllowToModify) && m_SelectedNode.ImageIndex == UserGroupImageIndex;
                toolStripMenuItemDelUserGroup.Visible = !(m_SelectedNode == null) && (ugr == null || ugr.AllowToModify) && m_SelectedNode.ImageIndex == UserGroupImageIndex;

                toolStripButtonAddUser.Enabled = !(m_SelectedNode == null) && (m_SelectedNode.ImageIndex == UserGroupImageIndex || m_SelectedNode.ImageIndex == UserImageIndex);
                toolStripButtonModUser.Enabled = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserImageIndex;
                toolStripButtonDelUser.Enabled = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserImageIndex;
                toolStripButtonAddUserGroup.Enabled = true;
                toolStripButtonModUserGroup.Enabled = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserGroupImageIndex && (ugr == null || ugr.AllowToModify);
                toolStripButtonDelUserGroup.Enabled = !(m_SelectedNode == null) && m_SelectedNode.ImageIndex == UserGroupImageIndex && (ugr == null || ugr.AllowToModify);

                // A group node reports its own record and a user node reports its parent's; a node
                // with any other image index reports nothing, and a null selection reports null.
                if (ChangeUserHandler != null)
                    if (m_SelectedNode != null)
                    {
                        TreeNode node = null;
                        if (m_SelectedNode.ImageIndex == UserGroupImageIndex)
                            node = m_SelectedNode;
                        else if (m_SelectedNode.ImageIndex == UserImageIndex)
                            node = m_SelectedNode.Parent;
                        if (node != null)
                            ChangeUserHandler(node.Tag as UserGroupRecord);
                    }
                    else
                        ChangeUserHandler(null);
            }
        }

        private FormMode _workMode = FormMode.Read;

        /// <summary>
        /// FormMode is tested as a set of flags: the tool strip is enabled only when the Write bit
        /// is set, and the context menu is detached from the tree otherwise. Setting Write again
        /// later enables the tool strip but does not reattach the menu here.
        /// </summary>
        public FormMode WorkMode
        {
            get { return _workMode; }
            set
            {
                _workMode = value;
                toolStrip.Enabled = (_workMode & FormMode.Write) == FormMode.Write;
                if (!toolStrip.Enabled)
                    treeViewUsers.ContextMenuStrip = null;
            }
        }

        /// <summary>
        /// Opens the change dialog for a user node by calling the menu handler directly with null
        /// arguments, which that handler never reads.
        /// </summary>
        private void treeViewUsers_DoubleClick(object sender, EventArgs e)
        {
            if ((m_SelectedNode != null) && (m_SelectedNode.ImageIndex == UserImageIndex) && toolStripMenuItemModUser.Enabled)
                {
                    toolStripMenuItemModUser_Click(null, null);
                }
        }

        #region IDisposable Members

        /// <summary>
        /// Disposes the database connection when one was created and tells the garbage collector
        /// not to finalize the form.
        /// </summary>
        public void Dispose()
        {
            if (_connection != null)
                _connection.Dispose();
            GC.SuppressFinalize(this);
        }

        #endregion
    }
}
