namespace Melrevio.ARMForms.User
{
    partial class UserAdminForm
    {
        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(UserAdminForm));
            this.panel2 = new System.Windows.Forms.Panel();
            this.treeViewUsers = new System.Windows.Forms.TreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemModUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelUser = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripMenuItemAddUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemModUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDelUserGroup = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelUser = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddUserGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonModUserGroup = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelUserGroup = new System.Windows.Forms.ToolStripButton();
            this.panel2.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.toolStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.treeViewUsers);
            this.panel2.Controls.Add(this.toolStrip);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // treeViewUsers
            // 
            this.treeViewUsers.ContextMenuStrip = this.contextMenuStrip;
            resources.ApplyResources(this.treeViewUsers, "treeViewUsers");
            this.treeViewUsers.FullRowSelect = true;
            this.treeViewUsers.HideSelection = false;
            this.treeViewUsers.ImageList = this.imageList;
            this.treeViewUsers.Name = "treeViewUsers";
            this.treeViewUsers.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewUsers_AfterLabelEdit);
            this.treeViewUsers.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewUsers_AfterSelect);
            this.treeViewUsers.DoubleClick += new System.EventHandler(this.treeViewUsers_DoubleClick);
            this.treeViewUsers.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeViewUsers_MouseDown);
            // 
            // contextMenuStrip
            // 
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddUser,
            this.toolStripMenuItemModUser,
            this.toolStripMenuItemDelUser,
            this.toolStripSeparator1,
            this.toolStripMenuItemAddUserGroup,
            this.toolStripMenuItemModUserGroup,
            this.toolStripMenuItemDelUserGroup});
            this.contextMenuStrip.Name = "contextMenuStrip";
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            // 
            // toolStripMenuItemAddUser
            // 
            this.toolStripMenuItemAddUser.Image = global::Melrevio.ARMForms.Properties.Resources.AddUserImage;
            resources.ApplyResources(this.toolStripMenuItemAddUser, "toolStripMenuItemAddUser");
            this.toolStripMenuItemAddUser.Name = "toolStripMenuItemAddUser";
            this.toolStripMenuItemAddUser.Click += new System.EventHandler(this.toolStripMenuItemAddUser_Click);
            // 
            // toolStripMenuItemModUser
            // 
            this.toolStripMenuItemModUser.Image = global::Melrevio.ARMForms.Properties.Resources.UserImage;
            resources.ApplyResources(this.toolStripMenuItemModUser, "toolStripMenuItemModUser");
            this.toolStripMenuItemModUser.Name = "toolStripMenuItemModUser";
            this.toolStripMenuItemModUser.Click += new System.EventHandler(this.toolStripMenuItemModUser_Click);
            // 
            // toolStripMenuItemDelUser
            // 
            this.toolStripMenuItemDelUser.Image = global::Melrevio.ARMForms.Properties.Resources.DelUserImage;
            resources.ApplyResources(this.toolStripMenuItemDelUser, "toolStripMenuItemDelUser");
            this.toolStripMenuItemDelUser.Name = "toolStripMenuItemDelUser";
            this.toolStripMenuItemDelUser.Click += new System.EventHandler(this.toolStripMenuItemDelUser_Click);
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // toolStripMenuItemAddUserGroup
            // 
            this.toolStripMenuItemAddUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.AddUserGroupImage;
            resources.ApplyResources(this.toolStripMenuItemAddUserGroup, "toolStripMenuItemAddUserGroup");
            this.toolStripMenuItemAddUserGroup.Name = "toolStripMenuItemAddUserGroup";
            this.toolStripMenuItemAddUserGroup.Click += new System.EventHandler(this.toolStripMenuItemAddUserGroup_Click);
            // 
            // toolStripMenuItemModUserGroup
            // 
            this.toolStripMenuItemModUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.UserGroupImage;
            resources.ApplyResources(this.toolStripMenuItemModUserGroup, "toolStripMenuItemModUserGroup");
            this.toolStripMenuItemModUserGroup.Name = "toolStripMenuItemModUserGroup";
            this.toolStripMenuItemModUserGroup.Click += new System.EventHandler(this.toolStripMenuItemModUserGroup_Click);
            // 
            // toolStripMenuItemDelUserGroup
            // 
            this.toolStripMenuItemDelUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.DelUserGroupImage;
            resources.ApplyResources(this.toolStripMenuItemDelUserGroup, "toolStripMenuItemDelUserGroup");
            this.toolStripMenuItemDelUserGroup.Name = "toolStripMenuItemDelUserGroup";
            this.toolStripMenuItemDelUserGroup.Click += new System.EventHandler(this.toolStripMenuItemDelUserGroup_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Fuchsia;
            this.imageList.Images.SetKeyName(0, "AddUserImage.bmp");
            this.imageList.Images.SetKeyName(1, "UserImage.bmp");
            this.imageList.Images.SetKeyName(2, "DelUserImage.bmp");
            this.imageList.Images.SetKeyName(3, "AddUserGroupImage.bmp");
            this.imageList.Images.SetKeyName(4, "UserGroupImage.bmp");
            this.imageList.Images.SetKeyName(5, "DelUserGroupImage.bmp");
            // 
            // toolStrip
            // 
            this.toolStrip.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddUser,
            this.toolStripButtonModUser,
            this.toolStripButtonDelUser,
            this.toolStripSeparator2,
            this.toolStripButtonAddUserGroup,
            this.toolStripButtonModUserGroup,
            this.toolStripButtonDelUserGroup});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // toolStripButtonAddUser
            // 
            this.toolStripButtonAddUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAddUser, "toolStripButtonAddUser");
            this.toolStripButtonAddUser.Image = global::Melrevio.ARMForms.Properties.Resources.AddUserImage;
            this.toolStripButtonAddUser.Name = "toolStripButtonAddUser";
            this.toolStripButtonAddUser.Click += new System.EventHandler(this.toolStripMenuItemAddUser_Click);
            // 
            // toolStripButtonModUser
            // 
            this.toolStripButtonModUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonModUser, "toolStripButtonModUser");
            this.toolStripButtonModUser.Image = global::Melrevio.ARMForms.Properties.Resources.UserImage;
            this.toolStripButtonModUser.Name = "toolStripButtonModUser";
            this.toolStripButtonModUser.Click += new System.EventHandler(this.toolStripMenuItemModUser_Click);
            // 
            // toolStripButtonDelUser
            // 
            this.toolStripButtonDelUser.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelUser, "toolStripButtonDelUser");
            this.toolStripButtonDelUser.Image = global::Melrevio.ARMForms.Properties.Resources.DelUserImage;
            this.toolStripButtonDelUser.Name = "toolStripButtonDelUser";
            this.toolStripButtonDelUser.Click += new System.EventHandler(this.toolStripMenuItemDelUser_Click);
            // 
            // toolStripSeparator2
            // 
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            // 
            // toolStripButtonAddUserGroup
            // 
            this.toolStripButtonAddUserGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonAddUserGroup, "toolStripButtonAddUserGroup");
            this.toolStripButtonAddUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.AddUserGroupImage;
            this.toolStripButtonAddUserGroup.Name = "toolStripButtonAddUserGroup";
            this.toolStripButtonAddUserGroup.Click += new System.EventHandler(this.toolStripMenuItemAddUserGroup_Click);
            // 
            // toolStripButtonModUserGroup
            // 
            this.toolStripButtonModUserGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonModUserGroup, "toolStripButtonModUserGroup");
            this.toolStripButtonModUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.UserGroupImage;
            this.toolStripButtonModUserGroup.Name = "toolStripButtonModUserGroup";
            this.toolStripButtonModUserGroup.Click += new System.EventHandler(this.toolStripMenuItemModUserGroup_Click);
            // 
            // toolStripButtonDelUserGroup
            // 
            this.toolStripButtonDelUserGroup.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDelUserGroup, "toolStripButtonDelUserGroup");
            this.toolStripButtonDelUserGroup.Image = global::Melrevio.ARMForms.Properties.Resources.DelUserGroupImage;
            this.toolStripButtonDelUserGroup.Name = "toolStripButtonDelUserGroup";
            this.toolStripButtonDelUserGroup.Click += new System.EventHandler(this.toolStripMenuItemDelUserGroup_Click);
            // 
            // UserAdminForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel2);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "UserAdminForm";
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.UserAdminForm_FormClosing);
            this.Resize += new System.EventHandler(this.UserAdminForm_Resize);
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddUser;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModUser;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelUser;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddUserGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemModUserGroup;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDelUserGroup;
        private System.Windows.Forms.TreeView treeViewUsers;
        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddUserGroup;
        private System.Windows.Forms.ToolStripButton toolStripButtonModUserGroup;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelUserGroup;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddUser;
        private System.Windows.Forms.ToolStripButton toolStripButtonModUser;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelUser;
    }
}
