namespace Melrevio.ARM.Forms
{
    partial class MemMapParamsForm
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MemMapParamsForm));
            this.toolStripMenuButtons = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonAddDiv = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelDiv = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonAddMem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonEditMem = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDelMem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator2 = new System.Windows.Forms.ToolStripSeparator();
            this.toolStripButtonPauseMem = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator3 = new System.Windows.Forms.ToolStripSeparator();
            this.treeViewDivisions = new System.Windows.Forms.TreeView();
            this.contextMenuStrip = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAddDivision = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteDevision = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemAddMemMap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemEditMemMap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemDeleteMemMap = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPauseMem = new System.Windows.Forms.ToolStripMenuItem();
            this.imageList = new System.Windows.Forms.ImageList(this.components);
            this.toolStripMenuButtons.SuspendLayout();
            this.contextMenuStrip.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStripMenuButtons
            // 
            resources.ApplyResources(this.toolStripMenuButtons, "toolStripMenuButtons");
            this.toolStripMenuButtons.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripMenuButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonAddDiv,
            this.toolStripButtonDelDiv,
            this.toolStripSeparator1,
            this.toolStripButtonAddMem,
            this.toolStripButtonEditMem,
            this.toolStripButtonDelMem,
            this.toolStripSeparator2,
            this.toolStripButtonPauseMem,
            this.toolStripSeparator3});
            this.toolStripMenuButtons.Name = "toolStripMenuButtons";
            // 
            // toolStripButtonAddDiv
            // 
            resources.ApplyResources(this.toolStripButtonAddDiv, "toolStripButtonAddDiv");
            this.toolStripButtonAddDiv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddDiv.Image = global::Melrevio.ARM.Properties.Resources.NewMemMapDivImage;
            this.toolStripButtonAddDiv.Name = "toolStripButtonAddDiv";
            this.toolStripButtonAddDiv.Click += new System.EventHandler(this.toolStripButtonAddDiv_Click);
            // 
            // toolStripButtonDelDiv
            // 
            resources.ApplyResources(this.toolStripButtonDelDiv, "toolStripButtonDelDiv");
            this.toolStripButtonDelDiv.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelDiv.Image = global::Melrevio.ARM.Properties.Resources.DelMemMapDivImage;
            this.toolStripButtonDelDiv.Name = "toolStripButtonDelDiv";
            this.toolStripButtonDelDiv.Click += new System.EventHandler(this.toolStripButtonDelDiv_Click);
            // 
            // toolStripSeparator1
            // 
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            // 
            // toolStripButtonAddMem
            // 
            resources.ApplyResources(this.toolStripButtonAddMem, "toolStripButtonAddMem");
            this.toolStripButtonAddMem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonAddMem.Image = global::Melrevio.ARM.Properties.Resources.NewMemMapImage;
            this.toolStripButtonAddMem.Name = "toolStripButtonAddMem";
            this.toolStripButtonAddMem.Click += new System.EventHandler(this.toolStripButtonAddMem_Click);
            // 
            // toolStripButtonEditMem
            // 
            resources.ApplyResources(this.toolStripButtonEditMem, "toolStripButtonEditMem");
            this.toolStripButtonEditMem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonEditMem.Image = global::Melrevio.ARM.Properties.Resources.MemMapImage;
            this.toolStripButtonEditMem.Name = "toolStripButtonEditMem";
            this.toolStripButtonEditMem.Click += new System.EventHandler(this.treeViewDivisions_DoubleClick);
            // 
            // toolStripButtonDelMem
            // 
            resources.ApplyResources(this.toolStripButtonDelMem, "toolStripButtonDelMem");
            this.toolStripButtonDelMem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonDelMem.Image = global::Melrevio.ARM.Properties.Resources.DelMemMapImage;
            this.toolStripButtonDelMem.Name = "toolStripButtonDelMem";
            this.toolStripButtonDelMem.Click += new System.EventHandler(this.toolStripButtonDelMem_Click);
            // 
            // toolStripSeparator2
            // 
            resources.ApplyResources(this.toolStripSeparator2, "toolStripSeparator2");
            this.toolStripSeparator2.Name = "toolStripSeparator2";
            // 
            // toolStripButtonPauseMem
            // 
            resources.ApplyResources(this.toolStripButtonPauseMem, "toolStripButtonPauseMem");
            this.toolStripButtonPauseMem.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonPauseMem.Image = global::Melrevio.ARM.Properties.Resources.PauseImage;
            this.toolStripButtonPauseMem.Name = "toolStripButtonPauseMem";
            this.toolStripButtonPauseMem.Click += new System.EventHandler(this.toolStripButtonPauseMem_Click);
            // 
            // toolStripSeparator3
            // 
            resources.ApplyResources(this.toolStripSeparator3, "toolStripSeparator3");
            this.toolStripSeparator3.Name = "toolStripSeparator3";
            // 
            // treeViewDivisions
            // 
            resources.ApplyResources(this.treeViewDivisions, "treeViewDivisions");
            this.treeViewDivisions.ContextMenuStrip = this.contextMenuStrip;
            this.treeViewDivisions.HideSelection = false;
            this.treeViewDivisions.ImageList = this.imageList;
            this.treeViewDivisions.Name = "treeViewDivisions";
            this.treeViewDivisions.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewDivisions_AfterSelect);
            this.treeViewDivisions.DoubleClick += new System.EventHandler(this.treeViewDivisions_DoubleClick);
            // 
            // contextMenuStrip
            // 
            resources.ApplyResources(this.contextMenuStrip, "contextMenuStrip");
            this.contextMenuStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAddDivision,
            this.toolStripMenuItemDeleteDevision,
            this.toolStripMenuItemAddMemMap,
            this.toolStripMenuItemEditMemMap,
            this.toolStripMenuItemDeleteMemMap,
            this.toolStripMenuItemPauseMem});
            this.contextMenuStrip.Name = "contextMenuStrip";
            // 
            // toolStripMenuItemAddDivision
            // 
            resources.ApplyResources(this.toolStripMenuItemAddDivision, "toolStripMenuItemAddDivision");
            this.toolStripMenuItemAddDivision.Name = "toolStripMenuItemAddDivision";
            this.toolStripMenuItemAddDivision.Click += new System.EventHandler(this.toolStripButtonAddDiv_Click);
            // 
            // toolStripMenuItemDeleteDevision
            // 
            resources.ApplyResources(this.toolStripMenuItemDeleteDevision, "toolStripMenuItemDeleteDevision");
            this.toolStripMenuItemDeleteDevision.Name = "toolStripMenuItemDeleteDevision";
            this.toolStripMenuItemDeleteDevision.Click += new System.EventHandler(this.toolStripButtonDelDiv_Click);
            // 
            // toolStripMenuItemAddMemMap
            // 
            resources.ApplyResources(this.toolStripMenuItemAddMemMap, "toolStripMenuItemAddMemMap");
            this.toolStripMenuItemAddMemMap.Name = "toolStripMenuItemAddMemMap";
            this.toolStripMenuItemAddMemMap.Click += new System.EventHandler(this.toolStripButtonAddMem_Click);
            // 
            // toolStripMenuItemEditMemMap
            // 
            resources.ApplyResources(this.toolStripMenuItemEditMemMap, "toolStripMenuItemEditMemMap");
            this.toolStripMenuItemEditMemMap.Name = "toolStripMenuItemEditMemMap";
            this.toolStripMenuItemEditMemMap.Click += new System.EventHandler(this.treeViewDivisions_DoubleClick);
            // 
            // toolStripMenuItemDeleteMemMap
            // 
            resources.ApplyResources(this.toolStripMenuItemDeleteMemMap, "toolStripMenuItemDeleteMemMap");
            this.toolStripMenuItemDeleteMemMap.Name = "toolStripMenuItemDeleteMemMap";
            this.toolStripMenuItemDeleteMemMap.Click += new System.EventHandler(this.toolStripButtonDelMem_Click);
            // 
            // toolStripMenuItemPauseMem
            // 
            resources.ApplyResources(this.toolStripMenuItemPauseMem, "toolStripMenuItemPauseMem");
            this.toolStripMenuItemPauseMem.Name = "toolStripMenuItemPauseMem";
            this.toolStripMenuItemPauseMem.Click += new System.EventHandler(this.toolStripButtonPauseMem_Click);
            // 
            // imageList
            // 
            this.imageList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList.ImageStream")));
            this.imageList.TransparentColor = System.Drawing.Color.Transparent;
            this.imageList.Images.SetKeyName(0, "memory_6070.png");
            this.imageList.Images.SetKeyName(1, "icon.ico");
            // 
            // MemMapParamsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.treeViewDivisions);
            this.Controls.Add(this.toolStripMenuButtons);
            this.DockAreas = ((WeifenLuo.WinFormsUI.Docking.DockAreas)((WeifenLuo.WinFormsUI.Docking.DockAreas.DockLeft | WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight)));
            this.Name = "MemMapParamsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.MemMapParamsForm_FormClosing);
            this.toolStripMenuButtons.ResumeLayout(false);
            this.toolStripMenuButtons.PerformLayout();
            this.contextMenuStrip.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStripMenuButtons;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddDiv;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelDiv;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.ToolStripButton toolStripButtonAddMem;
        private System.Windows.Forms.ToolStripButton toolStripButtonDelMem;
        private System.Windows.Forms.ToolStripButton toolStripButtonPauseMem;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator2;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator3;
        private System.Windows.Forms.TreeView treeViewDivisions;
        private System.Windows.Forms.ImageList imageList;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip;
        private System.Windows.Forms.ToolStripButton toolStripButtonEditMem;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddDivision;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteDevision;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAddMemMap;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemEditMemMap;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemDeleteMemMap;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPauseMem;
    }
}
