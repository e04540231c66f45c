namespace Melrevio.CZGForms.Views
{
    partial class ProtocolIec104ClientView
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtocolIec104ClientView));
            this.PanelGeneral = new System.Windows.Forms.Panel();
            this.PanelAllParams = new System.Windows.Forms.Panel();
            this.PanelSignalAddr = new System.Windows.Forms.Panel();
            this.groupBox4 = new System.Windows.Forms.GroupBox();
            this.dataGridViewServerSignals = new System.Windows.Forms.DataGridView();
            this.clmnNumeric = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnAddress = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnType = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.clmnSendFlag = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.cmsDgvSignals = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.tsmiCopyNames = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiPasteNames = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.removeSignalBtn = new System.Windows.Forms.ToolStripButton();
            this.toolStripSeparator1 = new System.Windows.Forms.ToolStripSeparator();
            this.moveSignalUp = new System.Windows.Forms.ToolStripButton();
            this.moveSignalDown = new System.Windows.Forms.ToolStripButton();
            this.PanelAdditionalParam = new System.Windows.Forms.Panel();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.PropertiesViewAdditionalOptions = new Melrevio.CZGForms.Controls.PropertiesView();
            this.PanelParamSurvey = new System.Windows.Forms.Panel();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.PropertiesViewParamSurvey = new Melrevio.CZGForms.Controls.PropertiesView();
            this.PanelParamServer = new System.Windows.Forms.Panel();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.PropertiesViewParamServer = new Melrevio.CZGForms.Controls.PropertiesView();
            this.PanelTreeView = new System.Windows.Forms.Panel();
            this.treeView1 = new System.Windows.Forms.TreeView();
            this.ContextMenuTreeView = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.ToolStripMenuItemAdd = new System.Windows.Forms.ToolStripMenuItem();
            this.tsmiDublicateServer = new System.Windows.Forms.ToolStripMenuItem();
            this.ToolStripMenuItemRemove = new System.Windows.Forms.ToolStripMenuItem();
            this.actRemoveSignal = new Crad.Windows.Forms.Actions.Action();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actMoveSignalUp = new Crad.Windows.Forms.Actions.Action();
            this.actMoveSignalDown = new Crad.Windows.Forms.Actions.Action();
            this.PanelGeneral.SuspendLayout();
            this.PanelAllParams.SuspendLayout();
            this.PanelSignalAddr.SuspendLayout();
            this.groupBox4.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewServerSignals)).BeginInit();
            this.cmsDgvSignals.SuspendLayout();
            this.toolStrip1.SuspendLayout();
            this.PanelAdditionalParam.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.PanelParamSurvey.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.PanelParamServer.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.PanelTreeView.SuspendLayout();
            this.ContextMenuTreeView.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // PanelGeneral
            // 
            this.PanelGeneral.Controls.Add(this.PanelAllParams);
            this.PanelGeneral.Controls.Add(this.PanelTreeView);
            resources.ApplyResources(this.PanelGeneral, "PanelGeneral");
            this.PanelGeneral.Name = "PanelGeneral";
            // 
            // PanelAllParams
            // 
            this.PanelAllParams.Controls.Add(this.PanelSignalAddr);
            this.PanelAllParams.Controls.Add(this.PanelAdditionalParam);
            this.PanelAllParams.Controls.Add(this.PanelParamSurvey);
            this.PanelAllParams.Controls.Add(this.PanelParamServer);
            resources.ApplyResources(this.PanelAllParams, "PanelAllParams");
            this.PanelAllParams.Name = "PanelAllParams";
            // 
            // PanelSignalAddr
            // 
            this.PanelSignalAddr.Controls.Add(this.groupBox4);
            this.PanelSignalAddr.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.PanelSignalAddr, "PanelSignalAddr");
            this.PanelSignalAddr.Name = "PanelSignalAddr";
            // 
            // groupBox4
            // 
            this.groupBox4.Controls.Add(this.dataGridViewServerSignals);
            resources.ApplyResources(this.groupBox4, "groupBox4");
            this.groupBox4.Name = "groupBox4";
            this.groupBox4.TabStop = false;
            // 
            // dataGridViewServerSignals
            // 
            this.dataGridViewServerSignals.AllowUserToAddRows = false;
            this.dataGridViewServerSignals.AllowUserToDeleteRows = false;
            this.dataGridViewServerSignals.AllowUserToResizeRows = false;
            this.dataGridViewServerSignals.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewServerSignals.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnNumeric,
            this.clmnName,
            this.clmnAddress,
            this.clmnType,
            this.clmnSendFlag});
            this.dataGridViewServerSignals.ContextMenuStrip = this.cmsDgvSignals;
            resources.ApplyResources(this.dataGridViewServerSignals, "dataGridViewServerSignals");
            this.dataGridViewServerSignals.Name = "dataGridViewServerSignals";
            this.dataGridViewServerSignals.CellBeginEdit += new System.Windows.Forms.DataGridViewCellCancelEventHandler(this.dataGridViewServerSignals_CellBeginEdit);
            this.dataGridViewServerSignals.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewServerSignals_CellEndEdit);
            this.dataGridViewServerSignals.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewServerSignals_CellValidating);
            // 
            // clmnNumeric
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.clmnNumeric.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.clmnNumeric, "clmnNumeric");
            this.clmnNumeric.Name = "clmnNumeric";
            this.clmnNumeric.ReadOnly = true;
            this.clmnNumeric.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnName
            // 
            resources.ApplyResources(this.clmnName, "clmnName");
            this.clmnName.Name = "clmnName";
            this.clmnName.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnAddress
            // 
            resources.ApplyResources(this.clmnAddress, "clmnAddress");
            this.clmnAddress.Name = "clmnAddress";
            this.clmnAddress.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.clmnAddress.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnType
            // 
            resources.ApplyResources(this.clmnType, "clmnType");
            this.clmnType.Items.AddRange(new object[] {
            "bool",
            "float32"});
            this.clmnType.Name = "clmnType";
            this.clmnType.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // clmnSendFlag
            // 
            resources.ApplyResources(this.clmnSendFlag, "clmnSendFlag");
            this.clmnSendFlag.Name = "clmnSendFlag";
            this.clmnSendFlag.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // cmsDgvSignals
            // 
            this.cmsDgvSignals.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsmiCopyNames,
            this.tsmiPasteNames});
            this.cmsDgvSignals.Name = "cmsDgvSignals";
            this.cmsDgvSignals.ShowImageMargin = false;
            resources.ApplyResources(this.cmsDgvSignals, "cmsDgvSignals");
            this.cmsDgvSignals.Opening += new System.ComponentModel.CancelEventHandler(this.cmsDgvSignals_Opening);
            // 
            // tsmiCopyNames
            // 
            this.tsmiCopyNames.Name = "tsmiCopyNames";
            resources.ApplyResources(this.tsmiCopyNames, "tsmiCopyNames");
            this.tsmiCopyNames.Click += new System.EventHandler(this.tsmiCopyNames_Click);
            // 
            // tsmiPasteNames
            // 
            this.tsmiPasteNames.Name = "tsmiPasteNames";
            resources.ApplyResources(this.tsmiPasteNames, "tsmiPasteNames");
            this.tsmiPasteNames.Click += new System.EventHandler(this.tsmiPasteNames_Click);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.removeSignalBtn,
            this.toolStripSeparator1,
            this.moveSignalUp,
            this.moveSignalDown});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.toolStripButton1.Name = "toolStripButton1";
            this.toolStripButton1.Click += new System.EventHandler(this.toolStripButton1_Click);
            // 
            // removeSignalBtn
            // 
            this.actionList1.SetAction(this.removeSignalBtn, this.actRemoveSignal);
            this.removeSignalBtn.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.removeSignalBtn, "removeSignalBtn");
            this.removeSignalBtn.Image = global::Melrevio.CZGForms.Properties.Resources.Delete1;
            this.removeSignalBtn.Name = "removeSignalBtn";
            // 
            // toolStripSeparator1
            // 
            this.toolStripSeparator1.Name = "toolStripSeparator1";
            resources.ApplyResources(this.toolStripSeparator1, "toolStripSeparator1");
            // 
            // moveSignalUp
            // 
            this.actionList1.SetAction(this.moveSignalUp, this.actMoveSignalUp);
            this.moveSignalUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.moveSignalUp, "moveSignalUp");
            this.moveSignalUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.moveSignalUp.Name = "moveSignalUp";
            // 
            // moveSignalDown
            // 
            this.actionList1.SetAction(this.moveSignalDown, this.actMoveSignalDown);
            this.moveSignalDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.moveSignalDown, "moveSignalDown");
            this.moveSignalDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.moveSignalDown.Name = "moveSignalDown";
            // 
            // PanelAdditionalParam
            // 
            this.PanelAdditionalParam.Controls.Add(this.groupBox3);
            resources.ApplyResources(this.PanelAdditionalParam, "PanelAdditionalParam");
            this.PanelAdditionalParam.Name = "PanelAdditionalParam";
            // 
            // groupBox3
            // 
            this.groupBox3.Controls.Add(this.PropertiesViewAdditionalOptions);
            resources.ApplyResources(this.groupBox3, "groupBox3");
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.TabStop = false;
            // 
            // PropertiesViewAdditionalOptions
            // 
            this.PropertiesViewAdditionalOptions.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.PropertiesViewAdditionalOptions, "PropertiesViewAdditionalOptions");
            this.PropertiesViewAdditionalOptions.Name = "PropertiesViewAdditionalOptions";
            this.PropertiesViewAdditionalOptions.PropertyValueColumnWidth = 124;
            this.PropertiesViewAdditionalOptions.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PropertiesViewAdditionalOptions.SelectedObject = null;
            this.PropertiesViewAdditionalOptions.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PropertiesViewAdditionalOptions.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.PropertiesViewAdditionalOptions.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.PropertiesViewAdditionalOptions_PropertyValueCellValidating);
            // 
            // PanelParamSurvey
            // 
            this.PanelParamSurvey.Controls.Add(this.groupBox2);
            resources.ApplyResources(this.PanelParamSurvey, "PanelParamSurvey");
            this.PanelParamSurvey.Name = "PanelParamSurvey";
            // 
            // groupBox2
            // 
            this.groupBox2.Controls.Add(this.PropertiesViewParamSurvey);
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // PropertiesViewParamSurvey
            // 
            this.PropertiesViewParamSurvey.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.PropertiesViewParamSurvey, "PropertiesViewParamSurvey");
            this.PropertiesViewParamSurvey.Name = "PropertiesViewParamSurvey";
            this.PropertiesViewParamSurvey.PropertyValueColumnWidth = 124;
            this.PropertiesViewParamSurvey.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PropertiesViewParamSurvey.SelectedObject = null;
            this.PropertiesViewParamSurvey.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PropertiesViewParamSurvey.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.PropertiesViewParamSurvey.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.PropertiesViewParamSurvey_PropertyValueCellValidating);
            // 
            // PanelParamServer
            // 
            this.PanelParamServer.Controls.Add(this.groupBox1);
            resources.ApplyResources(this.PanelParamServer, "PanelParamServer");
            this.PanelParamServer.Name = "PanelParamServer";
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.PropertiesViewParamServer);
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // PropertiesViewParamServer
            // 
            this.PropertiesViewParamServer.BackgroundColor = System.Drawing.SystemColors.AppWorkspace;
            resources.ApplyResources(this.PropertiesViewParamServer, "PropertiesViewParamServer");
            this.PropertiesViewParamServer.Name = "PropertiesViewParamServer";
            this.PropertiesViewParamServer.PropertyValueColumnWidth = 124;
            this.PropertiesViewParamServer.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.PropertiesViewParamServer.SelectedObject = null;
            this.PropertiesViewParamServer.ValueColumnAutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.None;
            this.PropertiesViewParamServer.ValueColumnContentAlignment = System.Windows.Forms.DataGridViewContentAlignment.NotSet;
            this.PropertiesViewParamServer.PropertyValueCellValidating += new System.EventHandler<Melrevio.CZGForms.Controls.PropertiesViewCellValidatingEventArgs>(this.PropertiesViewParamServer_PropertyValueCellValidating);
            // 
            // PanelTreeView
            // 
            this.PanelTreeView.Controls.Add(this.treeView1);
            resources.ApplyResources(this.PanelTreeView, "PanelTreeView");
            this.PanelTreeView.Name = "PanelTreeView";
            // 
            // treeView1
            // 
            this.treeView1.ContextMenuStrip = this.ContextMenuTreeView;
            resources.ApplyResources(this.treeView1, "treeView1");
            this.treeView1.HideSelection = false;
            this.treeView1.Name = "treeView1";
            this.treeView1.Nodes.AddRange(new System.Windows.Forms.TreeNode[] {
            ((System.Windows.Forms.TreeNode)(resources.GetObject("treeView1.Nodes")))});
            this.treeView1.NodeMouseClick += new System.Windows.Forms.TreeNodeMouseClickEventHandler(this.treeView1_NodeMouseClick);
            this.treeView1.MouseDown += new System.Windows.Forms.MouseEventHandler(this.treeView1_MouseDown);
            // 
            // ContextMenuTreeView
            // 
            this.ContextMenuTreeView.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.ToolStripMenuItemAdd,
            this.tsmiDublicateServer,
            this.ToolStripMenuItemRemove});
            this.ContextMenuTreeView.Name = "ContextMenuTreeView";
            this.ContextMenuTreeView.ShowImageMargin = false;
            resources.ApplyResources(this.ContextMenuTreeView, "ContextMenuTreeView");
            this.ContextMenuTreeView.Opening += new System.ComponentModel.CancelEventHandler(this.ContextMenuTreeView_Opening);
            // 
            // ToolStripMenuItemAdd
            // 
            this.ToolStripMenuItemAdd.Name = "ToolStripMenuItemAdd";
            resources.ApplyResources(this.ToolStripMenuItemAdd, "ToolStripMenuItemAdd");
            this.ToolStripMenuItemAdd.Click += new System.EventHandler(this.ToolStripMenuItemAdd_Click);
            // 
            // tsmiDublicateServer
            // 
            this.tsmiDublicateServer.Name = "tsmiDublicateServer";
            resources.ApplyResources(this.tsmiDublicateServer, "tsmiDublicateServer");
            this.tsmiDublicateServer.Click += new System.EventHandler(this.tsmiDublicateServer_Click);
            // 
            // ToolStripMenuItemRemove
            // 
            this.ToolStripMenuItemRemove.Name = "ToolStripMenuItemRemove";
            resources.ApplyResources(this.ToolStripMenuItemRemove, "ToolStripMenuItemRemove");
            this.ToolStripMenuItemRemove.Click += new System.EventHandler(this.ToolStripMenuItemRemove_Click);
            // 
            // actRemoveSignal
            // 
            this.actRemoveSignal.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong;
            this.actRemoveSignal.Execute += new System.EventHandler(this.actRemoveSignal_Execute);
            this.actRemoveSignal.Update += new System.EventHandler(this.actRemoveSignal_Update);
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actRemoveSignal);
            this.actionList1.Actions.Add(this.actMoveSignalUp);
            this.actionList1.Actions.Add(this.actMoveSignalDown);
            this.actionList1.ContainerControl = this;
            // 
            // actMoveSignalUp
            // 
            this.actMoveSignalUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            this.actMoveSignalUp.Execute += new System.EventHandler(this.actMoveSignalUp_Execute);
            this.actMoveSignalUp.Update += new System.EventHandler(this.actMoveSignalUp_Update);
            // 
            // actMoveSignalDown
            // 
            this.actMoveSignalDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            this.actMoveSignalDown.Execute += new System.EventHandler(this.actMoveSignalDown_Execute);
            this.actMoveSignalDown.Update += new System.EventHandler(this.actMoveSignalDown_Update);
            // 
            // ProtocolIec104ClientView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.PanelGeneral);
            this.Name = "ProtocolIec104ClientView";
            this.PanelGeneral.ResumeLayout(false);
            this.PanelAllParams.ResumeLayout(false);
            this.PanelSignalAddr.ResumeLayout(false);
            this.PanelSignalAddr.PerformLayout();
            this.groupBox4.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewServerSignals)).EndInit();
            this.cmsDgvSignals.ResumeLayout(false);
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.PanelAdditionalParam.ResumeLayout(false);
            this.groupBox3.ResumeLayout(false);
            this.PanelParamSurvey.ResumeLayout(false);
            this.groupBox2.ResumeLayout(false);
            this.PanelParamServer.ResumeLayout(false);
            this.groupBox1.ResumeLayout(false);
            this.PanelTreeView.ResumeLayout(false);
            this.ContextMenuTreeView.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.Panel PanelGeneral;
        private System.Windows.Forms.Panel PanelAllParams;
        private System.Windows.Forms.Panel PanelSignalAddr;
        private System.Windows.Forms.GroupBox groupBox4;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton removeSignalBtn;
        private System.Windows.Forms.ToolStripSeparator toolStripSeparator1;
        private System.Windows.Forms.Panel PanelAdditionalParam;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Panel PanelParamSurvey;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Panel PanelParamServer;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.Panel PanelTreeView;
        private System.Windows.Forms.TreeView treeView1;
        private System.Windows.Forms.DataGridView dataGridViewServerSignals;
        private Melrevio.CZGForms.Controls.PropertiesView PropertiesViewAdditionalOptions;
        private Melrevio.CZGForms.Controls.PropertiesView PropertiesViewParamSurvey;
        private Melrevio.CZGForms.Controls.PropertiesView PropertiesViewParamServer;
        private System.Windows.Forms.ContextMenuStrip ContextMenuTreeView;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemAdd;
        private System.Windows.Forms.ToolStripMenuItem ToolStripMenuItemRemove;
        private Crad.Windows.Forms.Actions.Action actRemoveSignal;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private System.Windows.Forms.ToolStripButton moveSignalUp;
        private System.Windows.Forms.ToolStripButton moveSignalDown;
        private Crad.Windows.Forms.Actions.Action actMoveSignalUp;
        private Crad.Windows.Forms.Actions.Action actMoveSignalDown;
        private System.Windows.Forms.ToolStripMenuItem tsmiDublicateServer;
        private System.Windows.Forms.ContextMenuStrip cmsDgvSignals;
        private System.Windows.Forms.ToolStripMenuItem tsmiCopyNames;
        private System.Windows.Forms.ToolStripMenuItem tsmiPasteNames;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnNumeric;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnAddress;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnType;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnSendFlag;
    }
}
