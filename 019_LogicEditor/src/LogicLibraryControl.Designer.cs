namespace LogicEditor
{
    partial class LogicLibraryControl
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

        #region Component Designer generated code

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(LogicLibraryControl));
            this.panelLibrary = new System.Windows.Forms.Panel();
            this.panel2 = new System.Windows.Forms.Panel();
            this.panel1 = new System.Windows.Forms.Panel();
            this.panelElements = new LogicSchemeCanvas();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripLabel1 = new System.Windows.Forms.ToolStripLabel();
            this.splitterTreeView_Elements = new System.Windows.Forms.Splitter();
            this.panelLibraryTreeView = new System.Windows.Forms.Panel();
            this.LogicLibraryTreeView = new System.Windows.Forms.TreeView();
            this.imageListLibrary = new System.Windows.Forms.ImageList(this.components);
            this.toolStripLibrary = new System.Windows.Forms.ToolStrip();
            this.toolStripButtonSaveLibrary = new System.Windows.Forms.ToolStripButton();
            this.tsbImport = new System.Windows.Forms.ToolStripButton();
            this.tsbExport = new System.Windows.Forms.ToolStripButton();
            this.tsbDelete = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonUpElement = new System.Windows.Forms.ToolStripButton();
            this.toolStripButtonDownElement = new System.Windows.Forms.ToolStripButton();
            this.actList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actSave = new Crad.Windows.Forms.Actions.Action();
            this.actImport = new Crad.Windows.Forms.Actions.Action();
            this.actExport = new Crad.Windows.Forms.Actions.Action();
            this.actDeleteUserElm = new Crad.Windows.Forms.Actions.Action();
            this.panelLibrary.SuspendLayout();
            this.panel2.SuspendLayout();
            this.panel1.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.panelLibraryTreeView.SuspendLayout();
            this.toolStripLibrary.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).BeginInit();
            this.SuspendLayout();
            // 
            // panelLibrary
            // 
            this.panelLibrary.Controls.Add(this.panel2);
            this.panelLibrary.Controls.Add(this.splitterTreeView_Elements);
            this.panelLibrary.Controls.Add(this.panelLibraryTreeView);
            this.panelLibrary.Controls.Add(this.toolStripLibrary);
            resources.ApplyResources(this.panelLibrary, "panelLibrary");
            this.panelLibrary.Name = "panelLibrary";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.panel1);
            this.panel2.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
            this.panel1.Controls.Add(this.panelElements);
            this.panel1.Name = "panel1";
            // 
            // panelElements
            // 
            resources.ApplyResources(this.panelElements, "panelElements");
            this.panelElements.BackColor = System.Drawing.SystemColors.Window;
            this.panelElements.Name = "panelElements";
            this.panelElements.DragDrop += new System.Windows.Forms.DragEventHandler(this.panelElements_DragDrop);
            this.panelElements.Paint += new System.Windows.Forms.PaintEventHandler(this.panelElements_Paint);
            this.panelElements.MouseDown += new System.Windows.Forms.MouseEventHandler(this.panelElements_MouseDown);
            // 
            // toolStrip1
            // 
            this.toolStrip1.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripLabel1});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripLabel1
            // 
            this.toolStripLabel1.Name = "toolStripLabel1";
            resources.ApplyResources(this.toolStripLabel1, "toolStripLabel1");
            // 
            // splitterTreeView_Elements
            // 
            this.splitterTreeView_Elements.BackColor = System.Drawing.SystemColors.Desktop;
            resources.ApplyResources(this.splitterTreeView_Elements, "splitterTreeView_Elements");
            this.splitterTreeView_Elements.Name = "splitterTreeView_Elements";
            this.splitterTreeView_Elements.TabStop = false;
            // 
            // panelLibraryTreeView
            // 
            this.panelLibraryTreeView.Controls.Add(this.LogicLibraryTreeView);
            resources.ApplyResources(this.panelLibraryTreeView, "panelLibraryTreeView");
            this.panelLibraryTreeView.Name = "panelLibraryTreeView";
            // 
            // LogicLibraryTreeView
            // 
            this.LogicLibraryTreeView.AllowDrop = true;
            resources.ApplyResources(this.LogicLibraryTreeView, "LogicLibraryTreeView");
            this.LogicLibraryTreeView.HideSelection = false;
            this.LogicLibraryTreeView.ImageList = this.imageListLibrary;
            this.LogicLibraryTreeView.LabelEdit = true;
            this.LogicLibraryTreeView.Name = "LogicLibraryTreeView";
            this.LogicLibraryTreeView.BeforeLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.LogicLibraryTreeView_BeforeLabelEdit);
            this.LogicLibraryTreeView.AfterLabelEdit += new System.Windows.Forms.NodeLabelEditEventHandler(this.treeViewLibrary_AfterLabelEdit);
            this.LogicLibraryTreeView.ItemDrag += new System.Windows.Forms.ItemDragEventHandler(this.treeViewLibrary_ItemDrag);
            this.LogicLibraryTreeView.AfterSelect += new System.Windows.Forms.TreeViewEventHandler(this.treeViewLibrary_AfterSelect);
            // 
            // imageListLibrary
            // 
            this.imageListLibrary.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageListLibrary.ImageStream")));
            this.imageListLibrary.TransparentColor = System.Drawing.Color.Transparent;
            this.imageListLibrary.Images.SetKeyName(0, "ImgGroup.bmp");
            this.imageListLibrary.Images.SetKeyName(1, "ImgElement.bmp");
            // 
            // toolStripLibrary
            // 
            this.toolStripLibrary.AllowMerge = false;
            this.toolStripLibrary.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            this.toolStripLibrary.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButtonSaveLibrary,
            this.tsbImport,
            this.tsbExport,
            this.tsbDelete,
            this.toolStripButtonUpElement,
            this.toolStripButtonDownElement});
            resources.ApplyResources(this.toolStripLibrary, "toolStripLibrary");
            this.toolStripLibrary.Name = "toolStripLibrary";
            // 
            // toolStripButtonSaveLibrary
            // 
            this.actList.SetAction(this.toolStripButtonSaveLibrary, this.actSave);
            this.toolStripButtonSaveLibrary.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButtonSaveLibrary.Image = global::LogicEditor.Properties.Resources.ImgSave;
            resources.ApplyResources(this.toolStripButtonSaveLibrary, "toolStripButtonSaveLibrary");
            this.toolStripButtonSaveLibrary.Name = "toolStripButtonSaveLibrary";
            // 
            // tsbImport
            // 
            this.actList.SetAction(this.tsbImport, this.actImport);
            this.tsbImport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbImport, "tsbImport");
            this.tsbImport.Name = "tsbImport";
            // 
            // tsbExport
            // 
            this.actList.SetAction(this.tsbExport, this.actExport);
            this.tsbExport.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbExport, "tsbExport");
            this.tsbExport.Name = "tsbExport";
            // 
            // tsbDelete
            // 
            this.actList.SetAction(this.tsbDelete, this.actDeleteUserElm);
            this.tsbDelete.Alignment = System.Windows.Forms.ToolStripItemAlignment.Right;
            this.tsbDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDelete, "tsbDelete");
            this.tsbDelete.Name = "tsbDelete";
            // 
            // toolStripButtonUpElement
            // 
            this.toolStripButtonUpElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonUpElement, "toolStripButtonUpElement");
            this.toolStripButtonUpElement.Image = global::LogicEditor.Properties.Resources.ImgMoveUp;
            this.toolStripButtonUpElement.Name = "toolStripButtonUpElement";
            this.toolStripButtonUpElement.Click += new System.EventHandler(this.toolStripButtonUpElement_Click);
            // 
            // toolStripButtonDownElement
            // 
            this.toolStripButtonDownElement.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.toolStripButtonDownElement, "toolStripButtonDownElement");
            this.toolStripButtonDownElement.Image = global::LogicEditor.Properties.Resources.ImgMoveDown;
            this.toolStripButtonDownElement.Name = "toolStripButtonDownElement";
            this.toolStripButtonDownElement.Click += new System.EventHandler(this.toolStripButtonDownElement_Click);
            // 
            // actList
            // 
            this.actList.Actions.Add(this.actImport);
            this.actList.Actions.Add(this.actExport);
            this.actList.Actions.Add(this.actDeleteUserElm);
            this.actList.Actions.Add(this.actSave);
            // 
            // actSave
            // 
            this.actSave.Image = global::LogicEditor.Properties.Resources.ImgSave;
            resources.ApplyResources(this.actSave, "actSave");
            this.actSave.Execute += new System.EventHandler(this.actSave_Execute);
            this.actSave.Update += new System.EventHandler(this.actSave_Update);
            // 
            // actImport
            // 
            this.actImport.Image = ((System.Drawing.Image)(resources.GetObject("actImport.Image")));
            resources.ApplyResources(this.actImport, "actImport");
            this.actImport.Execute += new System.EventHandler(this.actImport_Execute);
            // 
            // actExport
            // 
            this.actExport.Image = ((System.Drawing.Image)(resources.GetObject("actExport.Image")));
            resources.ApplyResources(this.actExport, "actExport");
            this.actExport.Execute += new System.EventHandler(this.actExport_Execute);
            // 
            // actDeleteUserElm
            // 
            this.actDeleteUserElm.Image = ((System.Drawing.Image)(resources.GetObject("actDeleteUserElm.Image")));
            resources.ApplyResources(this.actDeleteUserElm, "actDeleteUserElm");
            this.actDeleteUserElm.Execute += new System.EventHandler(this.actDeleteUserElm_Execute);
            this.actDeleteUserElm.Update += new System.EventHandler(this.actDeleteUserElm_Update);
            // 
            // LogicLibraryControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panelLibrary);
            this.Name = "LogicLibraryControl";
            this.panelLibrary.ResumeLayout(false);
            this.panelLibrary.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.panelLibraryTreeView.ResumeLayout(false);
            this.toolStripLibrary.ResumeLayout(false);
            this.toolStripLibrary.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelLibrary;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Splitter splitterTreeView_Elements;
        private System.Windows.Forms.Panel panelLibraryTreeView;
        private System.Windows.Forms.ToolStrip toolStripLibrary;
        private System.Windows.Forms.ToolStripButton toolStripButtonSaveLibrary;
        private System.Windows.Forms.ToolStripButton toolStripButtonUpElement;
        private System.Windows.Forms.ToolStripButton toolStripButtonDownElement;
        private System.Windows.Forms.ImageList imageListLibrary;
        private LogicSchemeCanvas panelElements;
        private System.Windows.Forms.Panel panel2;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripLabel toolStripLabel1;
        public System.Windows.Forms.TreeView LogicLibraryTreeView;
        private System.Windows.Forms.ToolStripButton tsbImport;
        private System.Windows.Forms.ToolStripButton tsbExport;
        private System.Windows.Forms.ToolStripButton tsbDelete;
        private Crad.Windows.Forms.Actions.ActionList actList;
        private Crad.Windows.Forms.Actions.Action actImport;
        private Crad.Windows.Forms.Actions.Action actExport;
        private Crad.Windows.Forms.Actions.Action actDeleteUserElm;
        private Crad.Windows.Forms.Actions.Action actSave;
    }
}
