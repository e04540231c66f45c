namespace HFTUIClasses.Controls
{
    partial class TermWorkModeCtrl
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

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HFTUIClasses.Controls.TermWorkModeCtrl));
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn1 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewImageColumn gridViewImageColumn1 = new Telerik.WinControls.UI.GridViewImageColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn2 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition1 = new Telerik.WinControls.UI.TableViewDefinition();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn3 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.GridViewCheckBoxColumn gridViewCheckBoxColumn1 = new Telerik.WinControls.UI.GridViewCheckBoxColumn();
            Telerik.WinControls.UI.GridViewTextBoxColumn gridViewTextBoxColumn4 = new Telerik.WinControls.UI.GridViewTextBoxColumn();
            Telerik.WinControls.UI.TableViewDefinition tableViewDefinition2 = new Telerik.WinControls.UI.TableViewDefinition();
            this.gbReceiver = new Telerik.WinControls.UI.RadGroupBox();
            this.gvReceiveSignals = new Telerik.WinControls.UI.RadGridView();
            this.gvTransmitSignals = new Telerik.WinControls.UI.RadGridView();
            this.imgList = new System.Windows.Forms.ImageList(this.components);
            this.radLabel1 = new Telerik.WinControls.UI.RadLabel();
            this.gbTransmitter = new Telerik.WinControls.UI.RadGroupBox();
            this.timer = new System.Windows.Forms.Timer(this.components);
            ((System.ComponentModel.ISupportInitialize)(this.gbReceiver)).BeginInit();
            this.gbReceiver.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceiveSignals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceiveSignals.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTransmitSignals)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTransmitSignals.MasterTemplate)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTransmitter)).BeginInit();
            this.gbTransmitter.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbReceiver
            // 
            resources.ApplyResources(this.gbReceiver, "gbReceiver");
            this.gbReceiver.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbReceiver.Controls.Add(this.gvReceiveSignals);
            this.gbReceiver.Name = "gbReceiver";
            // 
            // 
            // 
            this.gbReceiver.RootElement.ControlBounds = new System.Drawing.Rectangle(0, 0, 824, 258);
            // 
            // gvReceiveSignals
            // 
            resources.ApplyResources(this.gvReceiveSignals, "gvReceiveSignals");
            // 
            // 
            // 
            this.gvReceiveSignals.EnableCustomDrawing = true;
            this.gvReceiveSignals.MasterTemplate.AllowAddNewRow = false;
            this.gvReceiveSignals.MasterTemplate.AllowCellContextMenu = false;
            this.gvReceiveSignals.MasterTemplate.AllowColumnChooser = false;
            this.gvReceiveSignals.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gvReceiveSignals.MasterTemplate.AllowColumnReorder = false;
            this.gvReceiveSignals.MasterTemplate.AllowColumnResize = false;
            this.gvReceiveSignals.MasterTemplate.AllowDeleteRow = false;
            this.gvReceiveSignals.MasterTemplate.AllowDragToGroup = false;
            this.gvReceiveSignals.MasterTemplate.AllowEditRow = false;
            this.gvReceiveSignals.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gvReceiveSignals.MasterTemplate.AllowRowResize = false;
            this.gvReceiveSignals.MasterTemplate.AutoGenerateColumns = false;
            this.gvReceiveSignals.MasterTemplate.Caption = resources.GetString("gvReceiveSignals.MasterTemplate.Caption");
            gridViewTextBoxColumn1.AllowFiltering = false;
            gridViewTextBoxColumn1.AllowGroup = false;
            gridViewTextBoxColumn1.AllowHide = false;
            gridViewTextBoxColumn1.AllowNaturalSort = false;
            gridViewTextBoxColumn1.AllowReorder = false;
            gridViewTextBoxColumn1.AllowResize = false;
            gridViewTextBoxColumn1.AllowSearching = false;
            gridViewTextBoxColumn1.AllowSort = false;
            resources.ApplyResources(gridViewTextBoxColumn1, "gridViewTextBoxColumn1");
            gridViewTextBoxColumn1.Name = "Num";
            gridViewTextBoxColumn1.ReadOnly = true;
            gridViewTextBoxColumn1.Width = 30;
            resources.ApplyResources(gridViewImageColumn1, "gridViewImageColumn1");
            gridViewImageColumn1.ImageLayout = System.Windows.Forms.ImageLayout.Center;
            gridViewImageColumn1.Name = "column1";
            gridViewImageColumn1.Width = 70;
            gridViewTextBoxColumn2.AllowGroup = false;
            gridViewTextBoxColumn2.AllowHide = false;
            gridViewTextBoxColumn2.AllowNaturalSort = false;
            gridViewTextBoxColumn2.AllowReorder = false;
            gridViewTextBoxColumn2.AllowResize = false;
            gridViewTextBoxColumn2.AllowSearching = false;
            gridViewTextBoxColumn2.AllowSort = false;
            resources.ApplyResources(gridViewTextBoxColumn2, "gridViewTextBoxColumn2");
            gridViewTextBoxColumn2.Name = "column3";
            gridViewTextBoxColumn2.ReadOnly = true;
            gridViewTextBoxColumn2.Width = 250;
            this.gvReceiveSignals.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn1,
            gridViewImageColumn1,
            gridViewTextBoxColumn2});
            this.gvReceiveSignals.MasterTemplate.ShowFilteringRow = false;
            this.gvReceiveSignals.MasterTemplate.ShowRowHeaderColumn = false;
            this.gvReceiveSignals.MasterTemplate.ViewDefinition = tableViewDefinition1;
            this.gvReceiveSignals.Name = "gvReceiveSignals";
            // 
            // 
            // 
            this.gvReceiveSignals.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 820, 238);
            // 
            // gvTransmitSignals
            // 
            resources.ApplyResources(this.gvTransmitSignals, "gvTransmitSignals");
            // 
            // 
            // 
            this.gvTransmitSignals.MasterTemplate.AllowAddNewRow = false;
            this.gvTransmitSignals.MasterTemplate.AllowCellContextMenu = false;
            this.gvTransmitSignals.MasterTemplate.AllowColumnChooser = false;
            this.gvTransmitSignals.MasterTemplate.AllowColumnHeaderContextMenu = false;
            this.gvTransmitSignals.MasterTemplate.AllowColumnReorder = false;
            this.gvTransmitSignals.MasterTemplate.AllowColumnResize = false;
            this.gvTransmitSignals.MasterTemplate.AllowDeleteRow = false;
            this.gvTransmitSignals.MasterTemplate.AllowDragToGroup = false;
            this.gvTransmitSignals.MasterTemplate.AllowRowHeaderContextMenu = false;
            this.gvTransmitSignals.MasterTemplate.AllowRowResize = false;
            this.gvTransmitSignals.MasterTemplate.Caption = resources.GetString("gvTransmitSignals.MasterTemplate.Caption");
            resources.ApplyResources(gridViewTextBoxColumn3, "gridViewTextBoxColumn3");
            gridViewTextBoxColumn3.Name = "Num";
            gridViewTextBoxColumn3.ReadOnly = true;
            gridViewCheckBoxColumn1.AllowFiltering = false;
            gridViewCheckBoxColumn1.AllowGroup = false;
            gridViewCheckBoxColumn1.AllowNaturalSort = false;
            gridViewCheckBoxColumn1.AllowReorder = false;
            gridViewCheckBoxColumn1.AllowResize = false;
            gridViewCheckBoxColumn1.AllowSearching = false;
            gridViewCheckBoxColumn1.AllowSort = false;
            gridViewCheckBoxColumn1.EditMode = Telerik.WinControls.UI.EditMode.OnValueChange;
            resources.ApplyResources(gridViewCheckBoxColumn1, "gridViewCheckBoxColumn1");
            gridViewCheckBoxColumn1.Name = "Check";
            gridViewCheckBoxColumn1.Width = 70;
            resources.ApplyResources(gridViewTextBoxColumn4, "gridViewTextBoxColumn4");
            gridViewTextBoxColumn4.Name = "Name";
            gridViewTextBoxColumn4.ReadOnly = true;
            gridViewTextBoxColumn4.Width = 250;
            this.gvTransmitSignals.MasterTemplate.Columns.AddRange(new Telerik.WinControls.UI.GridViewDataColumn[] {
            gridViewTextBoxColumn3,
            gridViewCheckBoxColumn1,
            gridViewTextBoxColumn4});
            this.gvTransmitSignals.MasterTemplate.ShowFilteringRow = false;
            this.gvTransmitSignals.MasterTemplate.ShowRowHeaderColumn = false;
            this.gvTransmitSignals.MasterTemplate.ViewDefinition = tableViewDefinition2;
            this.gvTransmitSignals.Name = "gvTransmitSignals";
            // 
            // 
            // 
            this.gvTransmitSignals.RootElement.ControlBounds = new System.Drawing.Rectangle(2, 18, 483, 238);
            this.gvTransmitSignals.CellValueChanged += new Telerik.WinControls.UI.GridViewCellEventHandler(this.gvTransmitSignals_CellValueChanged);
            // 
            // imgList
            // 
            this.imgList.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imgList.ImageStream")));
            this.imgList.TransparentColor = System.Drawing.Color.Transparent;
            this.imgList.Images.SetKeyName(0, "NoSignal.png");
            this.imgList.Images.SetKeyName(1, "Signal.png");
            // 
            // radLabel1
            // 
            resources.ApplyResources(this.radLabel1, "radLabel1");
            this.radLabel1.ForeColor = System.Drawing.Color.Gray;
            this.radLabel1.Name = "radLabel1";
            // 
            // 
            // 
            this.radLabel1.RootElement.ControlBounds = new System.Drawing.Rectangle(24, 24, 450, 21);
            // 
            // gbTransmitter
            // 
            resources.ApplyResources(this.gbTransmitter, "gbTransmitter");
            this.gbTransmitter.AccessibleRole = System.Windows.Forms.AccessibleRole.Grouping;
            this.gbTransmitter.Controls.Add(this.gvTransmitSignals);
            this.gbTransmitter.Name = "gbTransmitter";
            // 
            // timer
            // 
            this.timer.Interval = 1000;
            this.timer.Tick += new System.EventHandler(this.timer_Tick);
            // 
            // TermWorkModeCtrl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.gbTransmitter);
            this.Controls.Add(this.gbReceiver);
            this.Controls.Add(this.radLabel1);
            this.Name = "TermWorkModeCtrl";
            ((System.ComponentModel.ISupportInitialize)(this.gbReceiver)).EndInit();
            this.gbReceiver.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.gvReceiveSignals.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvReceiveSignals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTransmitSignals.MasterTemplate)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gvTransmitSignals)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.radLabel1)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.gbTransmitter)).EndInit();
            this.gbTransmitter.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private Telerik.WinControls.UI.RadGroupBox gbReceiver;
        private Telerik.WinControls.UI.RadGridView gvTransmitSignals;
        private Telerik.WinControls.UI.RadGridView gvReceiveSignals;
        private System.Windows.Forms.ImageList imgList;
        private Telerik.WinControls.UI.RadLabel radLabel1;
        private Telerik.WinControls.UI.RadGroupBox gbTransmitter;
        private System.Windows.Forms.Timer timer;


    }
}
