namespace HFTUIClasses.Controls
{
    partial class TermOscillCtrl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(TermOscillCtrl));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            this.gvOscills = new Telerik.WinControls.UI.RadGridView();
            this.cmOscGrid = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.miOpen = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenWith = new System.Windows.Forms.ToolStripMenuItem();
            this.miSave = new System.Windows.Forms.ToolStripMenuItem();
            this.miOpenFolder = new System.Windows.Forms.ToolStripMenuItem();
            this.btnReadAllParams = new Telerik.WinControls.UI.RadButton();
            this.radPanel2 = new Telerik.WinControls.UI.RadPanel();
            this.btnSaveAllAs = new Telerik.WinControls.UI.RadButton();
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.radLabel2 = new Telerik.WinControls.UI.RadLabel();
            ((System.ComponentModel.ISupportInitialize)(this.gvOscills)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOscills.MasterTemplate)).BeginInit();
            this.cmOscGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnReadAllParams)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).BeginInit();
            this.radPanel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveAllAs)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).BeginInit();
            this.SuspendLayout();
            // 
            // gvOscills
            // 
            resources.ApplyResources(this.gvOscills, "gvOscills");
            this.gvOscills.ContextMenuStrip = this.cmOscGrid;
            // 
            // 
            // 
            this.gvOscills.MasterTemplate.AllowAddNewRow = false;
            this.gvOscills.MasterTemplate.AllowCellContextMenu = false;
            this.gvOscills.MasterTemplate.AllowColumnChooser = false;
            this.gvOscills.MasterTemplate.AllowColumnReorder = false;
            this.gvOscills.MasterTemplate.AllowDeleteRow = false;
            this.gvOscills.MasterTemplate.AllowDragToGroup = false;
            this.gvOscills.MasterTemplate.AllowEditRow = false;
            this.gvOscills.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gvOscills.MasterTemplate.AllowRowReorder = true;
            this.gvOscills.MasterTemplate.AllowRowResize = false;
            resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn1.Name = "Num";
            gridViewCheckBoxColumn1.MaxWidth = 30;
            gridViewCheckBoxColumn1.MinWidth = 30;
            gridViewCheckBoxColumn1.Name = "Loaded";
            gridViewCheckBoxColumn1.Width = 30;
            resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn2.Name = "DateTime";
            gridViewTextBoxColumn2.Width = 200;
            resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn3.Name = "Duration";
            gridViewTextBoxColumn3.Width = 150;
            this.gvOscills.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn2,
            gridViewTextBoxColumn3});
            this.gvOscills.MasterTemplate.ShowFilteringRow = false;
            this.gvOscills.MasterTemplate.ShowRowHeaderColumn = false;
            this.gvOscills.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gvOscills.Name = "gvOscills";
            // 
            // 
            // 
            this.gvOscills.RootElement.ControlBounds = new System.Drawing.Rectangle(3, 86, 883, 431);
            this.gvOscills.ShowGroupPanel = false;
            this.gvOscills.DoubleClick += new System.EventHandler(this.gvOscills_DoubleClick);
            // 
            // cmOscGrid
            // 
            this.cmOscGrid.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.miOpen,
            this.miOpenWith,
            this.miSave,
            this.miOpenFolder});
            this.cmOscGrid.Name = "cmOscGrid";
            resources.ApplyResources(this.cmOscGrid, "cmOscGrid");
            this.cmOscGrid.Opening += new System.ComponentModel.CancelEventHandler(this.cmOscGrid_Opening);
            // 
            // miOpen
            // 
            this.miOpen.Name = "miOpen";
            resources.ApplyResources(this.miOpen, "miOpen");
            this.miOpen.Click += new System.EventHandler(this.gvOscills_DoubleClick);
            // 
            // miOpenWith
            // 
            this.miOpenWith.Name = "miOpenWith";
            resources.ApplyResources(this.miOpenWith, "miOpenWith");
            this.miOpenWith.Tag = "OpenWith";
            this.miOpenWith.Click += new System.EventHandler(this.gvOscills_DoubleClick);
            // 
            // miSave
            // 
            this.miSave.Name = "miSave";
            resources.ApplyResources(this.miSave, "miSave");
            this.miSave.Click += new System.EventHandler(this.miSave_Click);
            // 
            // miOpenFolder
            // 
            this.miOpenFolder.Name = "miOpenFolder";
            resources.ApplyResources(this.miOpenFolder, "miOpenFolder");
            this.miOpenFolder.Click += new System.EventHandler(this.miOpenFolder_Click);
            // 
            // btnReadAllParams
            // 
            resources.ApplyResources(this.btnReadAllParams, "btnReadAllParams");
            this.btnReadAllParams.Name = "btnReadAllParams";
            // 
            // 
            // 
            this.btnReadAllParams.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 66, 80);
            this.btnReadAllParams.TextWrap = true;
            this.btnReadAllParams.Click += new System.EventHandler(this.btnReadAll_Click);
            // 
            // radPanel2
            // 
            this.radPanel2.Controls.Add(this.btnSaveAllAs);
            this.radPanel2.Controls.Add(this.btnReadAllParams);
            resources.ApplyResources(this.radPanel2, "radPanel2");
            this.radPanel2.Name = "radPanel2";
            // 
            // 
            // 
            this.radPanel2.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 889, 80);
            // 
            // btnSaveAllAs
            // 
            resources.ApplyResources(this.btnSaveAllAs, "btnSaveAllAs");
            this.btnSaveAllAs.Name = "btnSaveAllAs";
            // 
            // 
            // 
            this.btnSaveAllAs.RootElement.ControlBounds = new System.Drawing.Rectangle(66, 0, 71, 80);
            this.btnSaveAllAs.TextWrap = true;
            this.btnSaveAllAs.Click += new System.EventHandler(this.btnSaveAllAs_Click);
            // 
            // radLabel1
            // 
            this.radLabel1.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(11, 523, 229, 18);
            // 
            // radLabel2
            // 
            this.radLabel2.ForeColor = System.Drawing.Color.Gray;
            resources.ApplyResources(this.radLabel2, "radLabel2");
            this.radLabel2.Name = "radLabel2";
            // 
            // 
            // 
            this.radLabel2.RootElement.ControlBounds = new System.Drawing.Rectangle(11, 547, 138, 18);
            // 
            // TermOscillCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.radLabel2);
            this.Controls.Add(this.radLabel1);
            this.Controls.Add(this.radPanel2);
            this.Controls.Add(this.gvOscills);
            this.Name = "TermOscillCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gvOscills.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvOscills)).EndInit();
            this.cmOscGrid.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnReadAllParams)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radPanel2)).EndInit();
            this.radPanel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.btnSaveAllAs)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel2)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }
        #endregion

        private Telerik.WinControls.UI.RadGridView gvOscills;
        private Telerik.WinControls.UI.RadButton btnReadAllParams;
        private System.Windows.Forms.ContextMenuStrip cmOscGrid;
        private System.Windows.Forms.ToolStripMenuItem miSave;
        private System.Windows.Forms.ToolStripMenuItem miOpen;
        private System.Windows.Forms.ToolStripMenuItem miOpenFolder;
        private Telerik.WinControls.UI.RadPanel radPanel2;
        private Telerik.WinControls.UI.RadButton btnSaveAllAs;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadLabel radLabel2;
        private System.Windows.Forms.ToolStripMenuItem miOpenWith;
    }
}
