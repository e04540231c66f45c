/*
 * Loads ARM menus over an OLE DB connection into a tree view and lets the user edit them. Each
 * menu becomes a root node tagged with a MenuInfo, and its groups and forms become child nodes
 * tagged with XmlGroup or XmlForm objects. Toolbar buttons and context-menu items open a
 * MenuNodeForm dialog, then change both the tree node and the matching XML object. Every edit
 * marks the root MenuInfo's state and its list of added or deleted nodes. On closing, the user is
 * asked whether to save; deleted menus are removed from the database, new ones inserted and
 * changed ones updated with their XML re-serialised, and the connection is closed.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Data;
using System.Data.OleDb;
using System.Drawing;
using System.Windows.Forms;
using System.Xml;
using Melrevio.ARMForms.Properties;
using Melrevio.ARMLib.Data;
using Melrevio.Common;

namespace Melrevio.ARMForms.MenuEditor
{
    /// <summary>
    /// Represent editor form for ARM menu
    /// </summary>
    public class MenuEditorForm : Form
    {
        /// <summary>
        /// Records of menus deleted in this session; they are removed from the database only when
        /// the user agrees to save on closing.
        /// </summary>
        private readonly List<MenuRecord> DeletedRecords = new List<MenuRecord>();
        /// <summary>
        /// Image list supplied by the caller; the tree and every MenuNodeForm use it, so node
        /// ImageIndex values index into it.
        /// </summary>
        private readonly ImageList images;
        /// <summary>
        /// Image index given to every new top-level menu node.
        /// </summary>
        private const int MenuImageIndex = 20;

        /// <summary>
        /// Form records read from the connection and handed to each MenuNodeForm; stays null if
        /// loading fails before they are read.
        /// </summary>
        private RightsRecord[] Records;

        /// <summary>
        /// Loaded menu set; only its MenuInfos are read, to build the root nodes.
        /// </summary>
        private ARMMenu menu;

        /// <summary>
        /// Constructor for <see cref="MenuEditorForm"/> 
        /// </summary>
        /// <param name="imagelist">ImageList with images</param>
        /// <param name="connectionString">Database connection string</param>
        public MenuEditorForm(ImageList imagelist, string connectionString)
        {
            // Must run first: the ConnectionString setter adds nodes to treeViewMenu, which this
            // creates.
            InitializeComponent();
            images = imagelist;
            ConnectionString = connectionString;
            treeViewMenu.ImageList = images;
            // Nothing is selected yet, so every selection-dependent button is switched off.
            SetEnableds();
        }

        /// <summary>
        /// Opened by the ConnectionString setter and kept open for the form's lifetime, because the
        /// saves in FormClosing use it.
        /// </summary>
        private OleDbConnection connection;

        /// <summary>
        /// Database connection string
        /// </summary>
        public string ConnectionString
        {
            // Write-only: each set opens a new connection, loads the menus and appends one root
            // node per menu to the tree; existing nodes are not cleared.
            set
            {
                connection = new OleDbConnection(value);
                try
                {
                    connection.Open();
                    menu = new ARMMenu(connection);
                    menu.Load();
                    foreach (MenuInfo mi in menu.MenuInfos)
                    {
                        // Export builds the node subtree from the menu's XML group; tagging the
                        // root with its MenuInfo lets edit tracking and saving find the menu from
                        // any descendant.
                        TreeNode temp = mi.xmlMenuGroup.Export();
                        temp.Tag = mi;
                        treeViewMenu.Nodes.Add(temp);
                    }
                    // Loaded last, so if opening or loading throws, Records stays null and the
                    // tree may hold only some menus.
                    Records = Melrevio.ARMLib.Data.Right.GetForms(connection);
                }
                catch (Exception ex)
                {
                    // Any failure is shown to the user and swallowed; the form still opens.
                    Common.Common.ShowError(Common.Properties.Resources.Melrevio_ARM_DBOpenError, ex);
                }
            }
        }

        /// <summary>
        /// Climbs to the root node and marks its menu Changed.
        /// </summary>
        private static void SetChanged(TreeNode node)
        {
            TreeNode nodeUp = node;
            while (nodeUp.Parent != null) nodeUp = nodeUp.Parent;
            MenuInfo mi = nodeUp.Tag as MenuInfo;
            // Added menus keep their state so saving inserts them instead of updating a record.
            if (mi != null) if (mi.State != RecordState.Added) mi.State = RecordState.Changed;
        }

        /// <summary>
        /// Records a group or form edit on its root menu. Adding or deleting toggles the node in
        /// ListAddNode, and FlagUpdateMenuAddOrDeleteNode says whether the menu's only changes are
        /// such adds and deletes. Example: on a loaded menu, adding node N sets the flag, puts N in
        /// the list and marks the menu Changed; deleting N again keeps the flag and empties the
        /// list, so closing finds nothing to save.
        /// </summary>
        private void SetChangedNodeAndForm(TreeNode node, RecordState state)
        {
            // Get TreeNode for menu
            TreeNode nodeUp = node;
            while (nodeUp.Parent != null) nodeUp = nodeUp.Parent;
            MenuInfo mi = nodeUp.Tag as MenuInfo;
            if (mi != null)
            {
                {
                    // True for structural edits, false for a modification.
                    bool flag = state == RecordState.Added || state == RecordState.Deleted;
                    // True when the menu already holds a change that was not an add or delete,
                    // such as a rename or a modification.
                    bool changedBefore = mi.State == RecordState.Changed && !mi.FlagUpdateMenuAddOrDeleteNode;
                    // A modification always clears the flag here, so closing will prompt to save.
                    mi.FlagUpdateMenuAddOrDeleteNode = flag && !changedBefore; // Menu mi.FlagUpdateMenuAddOrDeleteNode == true to update menu in Database

                    // Modifying a node that was itself added keeps the menu in add/delete-only
                    // mode unless other changes came earlier.
                    if (state == RecordState.Changed)
                        if ((nodeUp.Tag as MenuInfo).ListAddNode.IndexOf(node) != -1)
                            mi.FlagUpdateMenuAddOrDeleteNode = !changedBefore;

                    if (flag)
                    {
                        // Toggling lets a delete cancel a matching add; an existing node that is
                        // deleted enters the list and keeps it non-empty.
                        if (mi.ListAddNode.IndexOf(node) == -1) mi.ListAddNode.Add(node);
                        else mi.ListAddNode.Remove(node);
                    }
                    // Descendants go with the deleted node, so any of them listed as added are
                    // dropped too.
                    if (state == RecordState.Deleted) RecursivDeleteTreeNodeByList(node, mi.ListAddNode);
                    // Any node edit marks the menu Changed, but a menu still Added stays Added.
                    if (mi.State != RecordState.Added) mi.State = RecordState.Changed;
                }
            }
        }

        /// <summary>
        /// Removes all descendants of a node from the list of added nodes
        /// </summary>
        /// <param name="nodeUp">Node whose descendants are removed</param>
        /// <param name="listAddNode">List of added nodes</param>
        private void RecursivDeleteTreeNodeByList(TreeNode nodeUp, List<TreeNode> listAddNode)
        {
            // Depth-first walk over all descendants, removing each one found in the list.
            foreach (TreeNode nodeDown in nodeUp.Nodes)
            {
                if (listAddNode.IndexOf(nodeDown) != -1) listAddNode.Remove(nodeDown);
                if (nodeDown.Nodes.Count > 0) RecursivDeleteTreeNodeByList(nodeDown, listAddNode);
            }
        }

        /// <summary>
        /// Opens the dialog in Add mode with a new XmlGroup carrying a default name and image 0; on
        /// OK the group is appended under the selected node.
        /// </summary>
        private void toolStripButtonAddNode_Click(object sender, EventArgs e)
        {
            MenuNodeForm frm = new MenuNodeForm(images);
            try
            {
                frm.Records = Records;
                frm.Mode = ActionMode.Add;
                frm.XmlData = new XmlGroup(Common.Properties.Resources.Melrevio_ARM_Menu_StrMenu, 0);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    AddNewSelectedNode(frm);
                    // AddNewSelectedNode has already selected the new child, so it is the child
                    // that is recorded as added.
                    SetChangedNodeAndForm(treeViewMenu.SelectedNode, RecordState.Added);
                }
            }
            finally
            {
                frm.Dispose();
            }
        }

        /// <summary>
        /// Also handles form nodes, because the form-modify button and menu item are bound here.
        /// The node's tag is not replaced; only its text and image index are copied from the
        /// dialog's data.
        /// </summary>
        private void toolStripButtonModNode_Click(object sender, EventArgs e)
        {
            MenuNodeForm frm = new MenuNodeForm(images);
            try
            {
                frm.Records = Records;
                frm.Mode = ActionMode.Mod;
                // The button is enabled only for a non-root node tagged with XmlGroup, so a
                // selection exists here.
                frm.XmlData = treeViewMenu.SelectedNode.Tag as XmlCommon;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    XmlCommon temp = frm.XmlData;
                    treeViewMenu.SelectedNode.Text = temp.Name;
                    treeViewMenu.SelectedNode.ImageIndex
                        = treeViewMenu.SelectedNode.SelectedImageIndex = temp.ImageIndex;
                    SetChangedNodeAndForm(treeViewMenu.SelectedNode, RecordState.Changed);
                }
            }
            finally
            {
                frm.Dispose();
            }
        }

        /// <summary>
        /// Also handles form deletion. The dialog in Del mode serves as the confirmation.
        /// </summary>
        private void toolStripButtonDelNode_Click(object sender, EventArgs e)
        {
            MenuNodeForm frm = new MenuNodeForm(images);
            try
            {
                frm.Records = Records;
                frm.Mode = ActionMode.Del;
                frm.XmlData = treeViewMenu.SelectedNode.Tag as XmlCommon;

                if (frm.ShowDialog() == DialogResult.OK)
                {
                    // Must run before the node is removed: after Remove its Parent is null, so the
                    // root MenuInfo could no longer be found.
                    SetChangedNodeAndForm(treeViewMenu.SelectedNode, RecordState.Deleted);
                    ((XmlCommon)treeViewMenu.SelectedNode.Tag).Remove();
                    treeViewMenu.SelectedNode.Remove();
                }
            }
            finally
            {
                frm.Dispose();
            }
        }

        /// <summary>
        /// Deletes a whole menu after a Yes/No question. Button states are refreshed even if the
        /// user answers No.
        /// </summary>
        private void toolStripButtonDelMenu_Click(object sender, EventArgs e)
        {
            if (treeViewMenu.SelectedNode == null) return;
            if (MessageBox.Show(Common.Properties.Resources.Melrevio_ARM_Menu_DelMenuQuest, Common.Properties.Resources.Melrevio_ARM_Warning,
                                MessageBoxButtons.YesNo, MessageBoxIcon.Question) == DialogResult.Yes)
            {
                MenuInfo mi = treeViewMenu.SelectedNode.Tag as MenuInfo;
                if (mi != null)
                {
                    // A menu created in this session has no record, so nothing is queued for
                    // database deletion.
                    if (mi.menuRecord != null) DeletedRecords.Add(mi.menuRecord);
                    if (mi.xmlMenuGroup != null) mi.xmlMenuGroup.Remove();
                }
                treeViewMenu.SelectedNode.Remove();
            }
            SetEnableds();
        }

        /// <summary>
        /// Commits any label edit in progress, then adds a root node with a default name and a
        /// MenuInfo in Added state that has a new XmlGroup and no record.
        /// </summary>
        private void toolStripButtonAddMenu_Click(object sender, EventArgs e)
        {
            TreeNode node = treeViewMenu.SelectedNode;
            if (node != null) node.EndEdit(false);
            node = treeViewMenu.Nodes.Add(Common.Properties.Resources.Melrevio_ARM_Menu_StrMenuName);
            node.ImageIndex = MenuImageIndex;
            node.SelectedImageIndex = MenuImageIndex;
            MenuInfo mi = new MenuInfo(new XmlGroup(node.Text, node.ImageIndex), null, RecordState.Added);
            node.Tag = mi;
            // Selecting the node raises AfterSelect, which refreshes the buttons.
            treeViewMenu.SelectedNode = node;
        }

        /// <summary>
        /// Starts in-place renaming; BeforeLabelEdit cancels it for anything but a root node.
        /// </summary>
        private void toolStripButtonModMenu_Click(object sender, EventArgs e)
        {
            if (treeViewMenu.SelectedNode != null) treeViewMenu.SelectedNode.BeginEdit();
        }

        /// <summary>
        /// Label is null when the edit made no change; a null or blank label falls back to the
        /// node's current text.
        /// </summary>
        private void treeViewMenu_AfterLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Store the new menu name
            if (e.Node.Tag != null)
            {
                MenuInfo mi = e.Node.Tag as MenuInfo;
                if (mi != null)
                {
                    if (mi.xmlMenuGroup != null)
                        mi.xmlMenuGroup.Name = (e.Label != null && e.Label.Trim() != String.Empty) ? e.Label : e.Node.Text;
                    if (mi.menuRecord != null)
                    {
                        // Renaming a loaded menu clears the add/delete-only flag, so closing
                        // always offers to save it. A new menu has no record; its saved name comes
                        // from the node text.
                        mi.menuRecord.MenuName = (e.Label != null && e.Label.Trim() != String.Empty) ? e.Label : e.Node.Text;
                        mi.State = RecordState.Changed;
                        mi.FlagUpdateMenuAddOrDeleteNode = false;
                    }
                }
            }
        }

        /// <summary>
        /// Raised before <see cref="TreeView"/> node label editing; only menu nodes may be renamed.
        /// </summary>
        /// <param name="e">Event datas</param>
        private void treeViewMenu_BeforeLabelEdit(object sender, NodeLabelEditEventArgs e)
        {
            // Only root menu nodes may be renamed in place; groups and forms are edited through
            // the dialog.
            if (e.Node.Parent != null)
            {
                e.CancelEdit = true;
                    return;
            }
        }

        /// <summary>
        /// Sets what the user can do from the kind of selected node. A root node allows menu rename
        /// and delete; menus and groups accept new groups and forms; a non-root XmlGroup node can
        /// be modified or deleted as a group, and an XmlForm node as a form. Context-menu items are
        /// shown only when the matching button is enabled.
        /// </summary>
        private void SetEnableds()
        {
            // This only ever switches Add Menu on; it is never switched off here.
            if (treeViewMenu.SelectedNode != null) toolStripButtonAddMenu.Enabled = true;
            toolStripButtonModMenu.Enabled =
                treeViewMenu.SelectedNode != null && treeViewMenu.SelectedNode.Parent == null;
            toolStripButtonDelMenu.Enabled = toolStripButtonModMenu.Enabled;
            toolStripButtonAddNode.Enabled = treeViewMenu.SelectedNode != null &&
                                             (treeViewMenu.SelectedNode.Tag is MenuInfo ||
                                              treeViewMenu.SelectedNode.Tag is XmlGroup);
            // True for a tagged node below root level.
            bool selectedNode
                = treeViewMenu.SelectedNode != null && treeViewMenu.SelectedNode.Parent != null
                  && treeViewMenu.SelectedNode.Tag != null;
            toolStripButtonModNode.Enabled = selectedNode && treeViewMenu.SelectedNode.Tag is XmlGroup;
            toolStripButtonDelNode.Enabled = toolStripButtonModNode.Enabled;
            toolStripButtonAddForm.Enabled = treeViewMenu.SelectedNode != null &&
                                             (treeViewMenu.SelectedNode.Tag is MenuInfo ||
                                              treeViewMenu.SelectedNode.Tag is XmlGroup);
            toolStripButtonModForm.Enabled = selectedNode && treeViewMenu.SelectedNode.Tag is XmlForm;
            toolStripButtonDelForm.Enabled = toolStripButtonModForm.Enabled;
            toolStripMenuItemAddMenu.Visible = toolStripButtonAddMenu.Enabled;
            toolStripMenuItemModMenu.Visible = toolStripButtonModMenu.Enabled;
            toolStripMenuItemDelMenu.Visible = toolStripButtonDelMenu.Enabled;
            toolStripMenuItemAddGroup.Visible = toolStripButtonAddNode.Enabled;
            toolStripMenuItemModGroup.Visible = toolStripButtonModNode.Enabled;
            toolStripMenuItemDelGroup.Visible = toolStripButtonDelNode.Enabled;
            toolStripMenuItemAddForm.Visible = toolStripButtonAddForm.Enabled;
            toolStripMenuItemModForm.Visible = toolStripButtonModForm.Enabled;
            toolStripMenuItemDelForm.Visible = toolStripButtonDelForm.Enabled;
        }

        private void treeViewMenu_AfterSelect(object sender, TreeViewEventArgs e)
        {
            SetEnableds();
        }

        /// <summary>
        /// A right-click selects the node under the cursor so the context menu acts on it; clicking
        /// empty space selects nothing and hides the selection-dependent items.
        /// </summary>
        private void treeViewMenu_MouseDown(object sender, MouseEventArgs e)
        {
            if (e.Button == MouseButtons.Right)
            {
                treeViewMenu.SelectedNode = treeViewMenu.GetNodeAt(e.X, e.Y);
                // Called directly so the items are refreshed even if no AfterSelect is raised.
                SetEnableds();
            }
        }

        private void contextMenuStrip_Opened(object sender, EventArgs e)
        {
            // Each separator is shown only when the items after it are visible.
            toolStripSeparator3.Visible = toolStripMenuItemAddGroup.Visible;
            toolStripSeparator4.Visible = toolStripMenuItemAddForm.Visible || toolStripMenuItemModForm.Visible;
        }

         /// <summary>
         /// Decides whether anything needs saving: any deleted record, or any menu not NotChanged,
         /// except a menu whose adds and deletes have all cancelled out (flag set and list empty).
         /// Closing is never cancelled; the connection is closed whether or not the user saves.
         /// </summary>
         private void MenuEditorForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            bool s = DeletedRecords.Count > 0;
            if (!s)
                for (int i = 0; i < treeViewMenu.Nodes.Count; i++)
                    if (treeViewMenu.Nodes[i].Tag != null)
                    {
                        MenuInfo mi = treeViewMenu.Nodes[i].Tag as MenuInfo;
                        if (mi.FlagUpdateMenuAddOrDeleteNode && mi.ListAddNode.Count == 0) { }else
                        if (mi.State != RecordState.NotChanged)
                        {
                            s = true;
                            break;
                        }
                    }
            if (s && DialogResult.Yes == MessageBox.Show(Common.Properties.Resources.Melrevio_ARM_DoYouWishSaveToDB,
                                                         Common.Properties.Resources.Melrevio_Common_WarningText, MessageBoxButtons.YesNo,
                                                         MessageBoxIcon.Question))
            {
                // Deletions run first, then each root node is saved by its state.
                foreach (MenuRecord record in DeletedRecords) ARMMenuDB.Del(connection, record);
                for (int i = 0; i < treeViewMenu.Nodes.Count; i++)
                    if (treeViewMenu.Nodes[i].Tag != null
                        && ((MenuInfo) treeViewMenu.Nodes[i].Tag).State != RecordState.NotChanged)
                        switch (((MenuInfo) treeViewMenu.Nodes[i].Tag).State)
                        {
                            case RecordState.Added:
                                {
                                    // Serialises the menu group into a document with an XML
                                    // declaration; InnerXml becomes the stored text.
                                    XmlDocument xml = new XmlDocument();
                                    xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
                                    ((MenuInfo) treeViewMenu.Nodes[i].Tag).xmlMenuGroup.Save(xml);
                                    // The new record gets id -1 and the same node text and XML for
                                    // each of its three name/XML pairs.
                                    ARMMenuDB.Add(connection,
                                                  new MenuRecord(-1,
                                                                 treeViewMenu.Nodes[i].Text, xml.InnerXml,
                                                                 treeViewMenu.Nodes[i].Text, xml.InnerXml,
                                                                 treeViewMenu.Nodes[i].Text, xml.InnerXml));
                                }
                                break;
                            case RecordState.Changed:
                                {
                                    // Only CurrentLanguageMenu gets the new XML; a renamed menu's
                                    // name was already set on the record by AfterLabelEdit.
                                    XmlDocument xml = new XmlDocument();
                                    xml.AppendChild(xml.CreateXmlDeclaration("1.0", "utf-8", null));
                                    ((MenuInfo) treeViewMenu.Nodes[i].Tag).xmlMenuGroup.Save(xml);
                                    ((MenuInfo) treeViewMenu.Nodes[i].Tag).menuRecord.CurrentLanguageMenu = xml.InnerXml;
                                    ARMMenuDB.Mod(connection, ((MenuInfo) treeViewMenu.Nodes[i].Tag).menuRecord);
                                }
                                break;
                        }
            }
            // Closes the connection whether or not the user saved.
            if (connection != null && connection.State == ConnectionState.Open) connection.Close();
        }

        #region Методы работы с у3ом

        /// <summary>
        /// Same flow as adding a group, but creates an XmlForm; it returns at once when nothing is
        /// selected.
        /// </summary>
        private void toolStripButtonAddForm_Click(object sender, EventArgs e)
        {
            if (treeViewMenu.SelectedNode == null) return;
            MenuNodeForm frm = new MenuNodeForm(images);
            try
            {
                frm.Records = Records;
                frm.Mode = ActionMode.Add;
                frm.XmlData = new XmlForm(Common.Properties.Resources.Melrevio_ARM_Menu_Form, 0);
                if (frm.ShowDialog() == DialogResult.OK)
                {
                    AddNewSelectedNode(frm);
                    SetChangedNodeAndForm(treeViewMenu.SelectedNode, RecordState.Added);
                }
            }
            finally
            {
                frm.Dispose();
            }
        }

        /// <summary>
        /// Adds a child node for the dialog's XmlCommon, puts that same object into the parent's
        /// XML model (the menu's group for a root node, otherwise the parent XmlGroup) when
        /// CanPaste allows, and selects the child.
        /// </summary>
        private void AddNewSelectedNode(MenuNodeForm menuNodeForm)
        {
            // Throws when no dialog is given.
            if (menuNodeForm == null) throw new NullReferenceException("menuNodeForm");

            TreeNode selectedNode = treeViewMenu.SelectedNode;
            XmlCommon xmlData = menuNodeForm.XmlData;
            TreeNode child = selectedNode.Nodes.Add(xmlData.Name);
            child.ImageIndex = child.SelectedImageIndex = xmlData.ImageIndex;
            child.Tag = xmlData;
            MenuInfo mi = selectedNode.Tag as MenuInfo;
            if (mi != null)
            {
                if (mi.xmlMenuGroup.CanPaste(xmlData)) mi.xmlMenuGroup.Paste(xmlData);
            }
            else
            {
                XmlGroup xmlg = selectedNode.Tag as XmlGroup;
                if (xmlg != null)
                {
                    if (xmlg.CanPaste(xmlData)) xmlg.Paste(xmlData);
                }
            }
            // Callers rely on this selection to find the new node.
            treeViewMenu.SelectedNode = child;
        }

        #endregion

        #region Windows Form Designer generated code

        /// <summary>
        /// Holds the context menu strip; disposed with the form.
        /// </summary>
        private IContainer components = null;

        private Panel panelMenu;
        private ToolStrip toolStripMenu;
        private TreeView treeViewMenu;
        private Splitter splitter1;
        private Panel panelRights;
        private TreeView treeViewRights;
        private ToolStrip toolStripRights;
        private ToolStripButton toolStripButtonAddNode;
        private ToolStripButton toolStripButtonModNode;
        private ToolStripButton toolStripButtonDelNode;
        private ToolStripSeparator toolStripSeparator1;
        private ToolStripButton toolStripButtonAddMenu;
        private ToolStripButton toolStripButtonModMenu;
        private ToolStripButton toolStripButtonDelMenu;
        private ToolStripSeparator toolStripSeparator2;
        private ToolStripButton toolStripButtonAddForm;
        private ToolStripButton toolStripButtonModForm;
        private ToolStripButton toolStripButtonDelForm;
        private ContextMenuStrip contextMenuStrip;
        private ToolStripMenuItem toolStripMenuItemAddMenu;
        private ToolStripMenuItem toolStripMenuItemModMenu;
        private ToolStripMenuItem toolStripMenuItemDelMenu;
        private ToolStripSeparator toolStripSeparator3;
        private ToolStripMenuItem toolStripMenuItemAddGroup;
        private ToolStripMenuItem toolStripMenuItemModGroup;
        private ToolStripMenuItem toolStripMenuItemDelGroup;
        private ToolStripSeparator toolStripSeparator4;
        private ToolStripMenuItem toolStripMenuItemAddForm;
        private ToolStripMenuItem toolStripMenuItemModForm;
        private ToolStripMenuItem toolStripMenuItemDelForm;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the layout. The form-modify and form-delete buttons and items share the group
        /// handlers, and Add Group uses the add-node handler.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new Container();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MenuEditorForm));
            this.panelMenu = new Panel();
            this.treeViewMenu = new TreeView();
            this.contextMenuStrip = new ContextMenuStrip(this.components);
            this.toolStripMenuItemAddMenu = new ToolStripMenuItem();
            this.toolStripMenuItemModMenu = new ToolStripMenuItem();
            this.toolStripMenuItemDelMenu = new ToolStripMenuItem();
            this.toolStripSeparator3 = new ToolStripSeparator();
            this.toolStripMenuItemAddGroup = new ToolStripMenuItem();
            this.toolStripMenuItemModGroup = new ToolStripMenuItem();
            this.toolStripMenuItemDelGroup = new ToolStripMenuItem();
            this.toolStripSeparator4 = new ToolStripSeparator();
            this.toolStripMenuItemAddForm = new ToolStripMenuItem();
            this.toolStripMenuItemModForm = new ToolStripMenuItem();
            this.toolStripMenuItemDelForm = new ToolStripMenuItem();
            this.toolStripMenu = new ToolStrip();
            this.toolStripButtonAddMenu = new ToolStripButton();
            this.toolStripButtonModMenu = new ToolStripButton();
            this.toolStripButtonDelMenu = new ToolStripButton();
            this.toolStripSeparator1 = new ToolStripSeparator();
            this.toolStripButtonAddNode = new ToolStripButton();
            this.toolStripButtonModNode = new ToolStripButton();
            this.toolStripButtonDelNode = new ToolStripButton();
            this.toolStripSeparator2 = new ToolStripSeparator();
            this.toolStripButtonAddForm = new ToolStripButton();
            this.toolStripButtonModForm = new ToolStripButton();
            this.toolStripButtonDelForm = new ToolStripButton();
            this.splitter1 = new Splitter();
            this.panelRights = new Panel();
            this.treeViewRights = new TreeView();
            this.toolStripRights = new ToolStrip();
            this.panelMenu.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStripMenu.SuspendLayout();
            this.panelRights.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelMenu
            // 
            this.panelMenu.Controls.Add(this.treeViewMenu);
            this.panelMenu.Controls.Add(this.toolStripMenu);
            resources.ApplyResources(this.panelMenu, "panelMenu");
            this.panelMenu.Name = "panelMenu";
            // 
            // treeViewMenu
            // 
            this.treeViewMenu.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.treeViewMenu, "treeViewMenu");
            this.treeViewMenu.FullRowSelect = true;
            this.treeViewMenu.HideSelection = false;
            this.treeViewMenu.LabelEdit = true;
            this.treeViewMenu.Name = "treeViewMenu";
            this.treeViewMenu.BeforeLabelEdit += new NodeLabelEditEventHandler(this.treeViewMenu_BeforeLabelEdit);
            this.treeViewMenu.AfterLabelEdit += new NodeLabelEditEventHandler(this.treeViewMenu_AfterLabelEdit);
            this.treeViewMenu.AfterSelect += new TreeViewEventHandler(this.treeViewMenu_AfterSelect);
            this.treeViewMenu.MouseDown += new MouseEventHandler(this.treeViewMenu_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new ToolStripItem[] {
                this.toolStripMenuItemAddMenu,
                this.toolStripMenuItemModMenu,
                this.toolStripMenuItemDelMenu,
                this.toolStripSeparator3,
                this.toolStripMenuItemAddGroup,
                this.toolStripMenuItemModGroup,
                this.toolStripMenuItemDelGroup,
                this.toolStripSeparator4,
                this.toolStripMenuItemAddForm,
                this.toolStripMenuItemModForm,
                this.toolStripMenuItemDelForm});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Opened += new EventHandler(this.contextMenuStrip_Opened);
            // 
            // toolStripMenuItemAddMenu
            // 
            this.toolStripMenuItemAddMenu.Name = "toolStripMenuItemAddMenu";
            resources.ApplyResources(this.toolStripMenuItemAddMenu, "toolStripMenuItemAddMenu");
            this.toolStripMenuItemAddMenu.Click += new EventHandler(this.toolStripButtonAddMenu_Click);
            // 
            // toolStripMenuItemModMenu
            // 
            this.toolStripMenuItemModMenu.Name = "toolStripMenuItemModMenu";
            resources.ApplyResources(this.toolStripMenuItemModMenu, "toolStripMenuItemModMenu");
            this.toolStripMenuItemModMenu.Click += new EventHandler(this.toolStripButtonModMenu_Click);
            // 
            // toolStripMenuItemDelMenu
            // 
            this.toolStripMenuItemDelMenu.Name = "toolStripMenuItemDelMenu";
            resources.ApplyResources(this.toolStripMenuItemDelMenu, "toolStripMenuItemDelMenu");
            this.toolStripMenuItemDelMenu.Click += new EventHandler(this.toolStripButtonDelMenu_Click);
            // 
            // toolStripSeparator3
            // 
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            // 
            // toolStripMenuItemAddGroup
            // 
            this.toolStripMenuItemAddGroup.Name = "toolStripMenuItemAddGroup";
            resources.ApplyResources(this.toolStripMenuItemAddGroup, "toolStripMenuItemAddGroup");
            this.toolStripMenuItemAddGroup.Click += new EventHandler(this.toolStripButtonAddNode_Click);
            // 
            // toolStripMenuItemModGroup
            // 
            this.toolStripMenuItemModGroup.Name = "toolStripMenuItemModGroup";
            resources.ApplyResources(this.toolStripMenuItemModGroup, "toolStripMenuItemModGroup");
            this.toolStripMenuItemModGroup.Click += new EventHandler(this.toolStripButtonModNode_Click);
            // 
            // toolStripMenuItemDelGroup
            // 
            this.toolStripMenuItemDelGroup.Name = "toolStripMenuItemDelGroup";
            resources.ApplyResources(this.toolStripMenuItemDelGroup, "toolStripMenuItemDelGroup");
            this.toolStripMenuItemDelGroup.Click += new EventHandler(this.toolStripButtonDelNode_Click);
            // 
            // toolStripSeparator4
            // 
            this.toolStripSeparator4.Name = "toolStripSeparator4";
            resources.ApplyResources(this.toolStripSeparator4, "toolStripSeparator4");
            // 
            // toolStripMenuItemAddForm
            // 
            this.toolStripMenuItemAddForm.Name = "toolStripMenuItemAddForm";
            resources.ApplyResources(this.toolStripMenuItemAddForm, "toolStripMenuItemAddForm");
            this.toolStripMenuItemAddForm.Click += new EventHandler(this.toolStripButtonAddForm_Click);
            // 
            // toolStripMenuItemModForm
            // 
            this.toolStripMenuItemModForm.Name = "toolStripMenuItemModForm";
            resources.ApplyResources(this.toolStripMenuItemModForm, "toolStripMenuItemModForm");
            this.toolStripMenuItemModForm.Click += new EventHandler(this.toolStripButtonModNode_Click);
            // 
            // toolStripMenuItemDelForm
            // 
            this.toolStripMenuItemDelForm.Name = "toolStripMenuItemDelForm";
            resources.ApplyResources(this.toolStripMenuItemDelForm, "toolStripMenuItemDelForm");
            this.toolStripMenuItemDelForm.Click += new EventHandler(this.toolStripButtonDelNode_Click);
            // 
            // toolStripMenu
            // 
            this.toolStripMenu.Items.AddRange(new ToolStripItem[] {
                this.toolStripButtonAddMenu,
                this.toolStripButtonModMenu,
                this.toolStripButtonDelMenu,
                this.toolStripSeparator1,
                this.toolStripButtonAddNode,
                this.toolStripButtonModNode,
                this.toolStripButtonDelNode,
                this.toolStripSeparator2,
                this.toolStripButtonAddForm,
                this.toolStripButtonModForm,
                this.toolStripButtonDelForm});
            resources.ApplyResources(this.toolStripMenu, "toolStripMenu");
            this.toolStripMenu.Name = "toolStripMenu";
            // 
            // toolStripButtonAddMenu
            // 
            this.toolStripButtonAddMenu.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddMenu.Image = Resources.NewMenuImage;
            resources.ApplyResources(this.toolStripButtonAddMenu, "toolStripButtonAddMenu");
            this.toolStripButtonAddMenu.Name = "toolStripButtonAddMenu";
            this.toolStripButtonAddMenu.Click += new EventHandler(this.toolStripButtonAddMenu_Click);
            // 
            // toolStripButtonModMenu
            // 
            this.toolStripButtonModMenu.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonModMenu.Image = Resources.NewFileImage;
            resources.ApplyResources(this.toolStripButtonModMenu, "toolStripButtonModMenu");
            this.toolStripButtonModMenu.Name = "toolStripButtonModMenu";
            this.toolStripButtonModMenu.Click += new EventHandler(this.toolStripButtonModMenu_Click);
            // 
            // toolStripButtonDelMenu
            // 
            this.toolStripButtonDelMenu.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelMenu.Image = Resources.DelMenuImage;
            resources.ApplyResources(this.toolStripButtonDelMenu, "toolStripButtonDelMenu");
            this.toolStripButtonDelMenu.Name = "toolStripButtonDelMenu";
            this.toolStripButtonDelMenu.Click += new EventHandler(this.toolStripButtonDelMenu_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripButtonAddNode
            // 
            this.toolStripButtonAddNode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddNode.Image = Resources.AddNodeImage;
            resources.ApplyResources(this.toolStripButtonAddNode, "toolStripButtonAddNode");
            this.toolStripButtonAddNode.Name = "toolStripButtonAddNode";
            this.toolStripButtonAddNode.Click += new EventHandler(this.toolStripButtonAddNode_Click);
            // 
            // toolStripButtonModNode
            // 
            this.toolStripButtonModNode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonModNode.Image = Resources.NodeImage;
            resources.ApplyResources(this.toolStripButtonModNode, "toolStripButtonModNode");
            this.toolStripButtonModNode.Name = "toolStripButtonModNode";
            this.toolStripButtonModNode.Click += new EventHandler(this.toolStripButtonModNode_Click);
            // 
            // toolStripButtonDelNode
            // 
            this.toolStripButtonDelNode.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelNode.Image = Resources.DelNodeImage;
            resources.ApplyResources(this.toolStripButtonDelNode, "toolStripButtonDelNode");
            this.toolStripButtonDelNode.Name = "toolStripButtonDelNode";
            this.toolStripButtonDelNode.Click += new EventHandler(this.toolStripButtonDelNode_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonAddForm
            // 
            this.toolStripButtonAddForm.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddForm.Image = Resources.AddFormImage;
            resources.ApplyResources(this.toolStripButtonAddForm, "toolStripButtonAddForm");
            this.toolStripButtonAddForm.Name = "toolStripButtonAddForm";
            this.toolStripButtonAddForm.Click += new EventHandler(this.toolStripButtonAddForm_Click);
            // 
            // toolStripButtonModForm
            // 
            this.toolStripButtonModForm.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonModForm.Image = Resources.FormImage;
            resources.ApplyResources(this.toolStripButtonModForm, "toolStripButtonModForm");
            this.toolStripButtonModForm.Name = "toolStripButtonModForm";
            this.toolStripButtonModForm.Click += new EventHandler(this.toolStripButtonModNode_Click);
            // 
            // toolStripButtonDelForm
            // 
            this.toolStripButtonDelForm.DisplayStyle = ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelForm.Image = Resources.DelFormImage;
            resources.ApplyResources(this.toolStripButtonDelForm, "toolStripButtonDelForm");
            this.toolStripButtonDelForm.Name = "toolStripButtonDelForm";
            this.toolStripButtonDelForm.Click += new EventHandler(this.toolStripButtonDelNode_Click);
            // 
            // splitter1
            // 
            resources.ApplyResources(this.splitter1, "splitter1");
            this.splitter1.Name = "splitter1";
            this.splitter1.TabStop = false;
            // 
            // panelRights
            // 
            this.panelRights.Controls.Add(this.treeViewRights);
            this.panelRights.Controls.Add(this.toolStripRights);
            resources.ApplyResources(this.panelRights, "panelRights");
            this.panelRights.Name = "panelRights";
            // 
            // treeViewRights
            // 
            resources.ApplyResources(this.treeViewRights, "treeViewRights");
            this.treeViewRights.Name = "treeViewRights";
            // 
            // toolStripRights
            // 
            resources.ApplyResources(this.toolStripRights, "toolStripRights");
            this.toolStripRights.Name = "toolStripRights";
            // 
            // MenuEditorForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.panelRights);
            this.Controls.Add(this.splitter1);
            this.Controls.Add(this.panelMenu);
            this.Name = "MenuEditorForm";
            this.FormClosing += new FormClosingEventHandler(this.MenuEditorForm_FormClosing);
            this.panelMenu.ResumeLayout(false);
            this.panelMenu.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStripMenu.ResumeLayout(false);
            this.toolStripMenu.PerformLayout();
            this.panelRights.ResumeLayout(false);
            this.panelRights.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
