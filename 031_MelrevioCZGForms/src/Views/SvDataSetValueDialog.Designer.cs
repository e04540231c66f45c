namespace Melrevio.CZGForms.Views
{
    partial class SvDataSetValueDialog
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

        #region Windows Form Designer generated code

        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SvDataSetValueDialog));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle7 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle8 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle9 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.panelButtons = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonSave = new System.Windows.Forms.Button();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxNoCacheColumn1 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.paneldataGrid = new System.Windows.Forms.Panel();
            this.colName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colConst = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
            this.ReceiverColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.SelectExtRefsButtonColumn = new System.Windows.Forms.DataGridViewButtonColumn();
            this.iedNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ldinstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.prefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lnClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.lninstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.doNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.daNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.intAddrColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.descColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.serviceTypeColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLDinstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcPrefixColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNClassColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcLNinstColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.srcCBNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pLNColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pDOColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pDAColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.pServTColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.panelButtons.SuspendLayout();
            this.paneldataGrid.SuspendLayout();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colName,
            this.colConst,
            this.ReceiverColumn,
            this.SelectExtRefsButtonColumn,
            this.iedNameColumn,
            this.ldinstColumn,
            this.prefixColumn,
            this.lnClassColumn,
            this.lninstColumn,
            this.doNameColumn,
            this.daNameColumn,
            this.intAddrColumn,
            this.descColumn,
            this.serviceTypeColumn,
            this.srcLDinstColumn,
            this.srcPrefixColumn,
            this.srcLNClassColumn,
            this.srcLNinstColumn,
            this.srcCBNameColumn,
            this.pLNColumn,
            this.pDOColumn,
            this.pDAColumn,
            this.pServTColumn});
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            // 
            // panelButtons
            // 
            this.panelButtons.Controls.Add(this.buttonCancel);
            this.panelButtons.Controls.Add(this.buttonSave);
            resources.ApplyResources(this.panelButtons, "panelButtons");
            this.panelButtons.Name = "panelButtons";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonSave
            // 
            resources.ApplyResources(this.buttonSave, "buttonSave");
            this.buttonSave.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonSave.Name = "buttonSave";
            this.buttonSave.UseVisualStyleBackColor = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.DataPropertyName = "Name";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewCheckBoxNoCacheColumn1
            // 
            this.dataGridViewCheckBoxNoCacheColumn1.DataPropertyName = "IsConst";
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewCheckBoxNoCacheColumn1.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.dataGridViewCheckBoxNoCacheColumn1, "dataGridViewCheckBoxNoCacheColumn1");
            this.dataGridViewCheckBoxNoCacheColumn1.Name = "dataGridViewCheckBoxNoCacheColumn1";
            this.dataGridViewCheckBoxNoCacheColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewCheckBoxNoCacheColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // paneldataGrid
            // 
            this.paneldataGrid.Controls.Add(this.dataGridView);
            resources.ApplyResources(this.paneldataGrid, "paneldataGrid");
            this.paneldataGrid.Name = "paneldataGrid";
            // 
            // colName
            // 
            this.colName.DataPropertyName = "Name";
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.colName.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colName, "colName");
            this.colName.Name = "colName";
            this.colName.ReadOnly = true;
            // 
            // colConst
            // 
            this.colConst.DataPropertyName = "IsConst";
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.colConst.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.colConst, "colConst");
            this.colConst.Name = "colConst";
            this.colConst.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.colConst.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ReceiverColumn
            // 
            this.ReceiverColumn.DataPropertyName = "ReceiversPath";
            resources.ApplyResources(this.ReceiverColumn, "ReceiverColumn");
            this.ReceiverColumn.Name = "ReceiverColumn";
            this.ReceiverColumn.ReadOnly = true;
            // 
            // SelectExtRefsButtonColumn
            // 
            resources.ApplyResources(this.SelectExtRefsButtonColumn, "SelectExtRefsButtonColumn");
            this.SelectExtRefsButtonColumn.Name = "SelectExtRefsButtonColumn";
            this.SelectExtRefsButtonColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.SelectExtRefsButtonColumn.Text = "...";
            // 
            // iedNameColumn
            // 
            this.iedNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.iedNameColumn.DataPropertyName = "IedName";
            resources.ApplyResources(this.iedNameColumn, "iedNameColumn");
            this.iedNameColumn.MaxInputLength = 64;
            this.iedNameColumn.Name = "iedNameColumn";
            // 
            // ldinstColumn
            // 
            this.ldinstColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.ldinstColumn.DataPropertyName = "LdInst";
            resources.ApplyResources(this.ldinstColumn, "ldinstColumn");
            this.ldinstColumn.MaxInputLength = 64;
            this.ldinstColumn.Name = "ldinstColumn";
            // 
            // prefixColumn
            // 
            this.prefixColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.prefixColumn.DataPropertyName = "Prefix";
            resources.ApplyResources(this.prefixColumn, "prefixColumn");
            this.prefixColumn.MaxInputLength = 11;
            this.prefixColumn.Name = "prefixColumn";
            // 
            // lnClassColumn
            // 
            this.lnClassColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.lnClassColumn.DataPropertyName = "LnClass";
            resources.ApplyResources(this.lnClassColumn, "lnClassColumn");
            this.lnClassColumn.MaxInputLength = 200;
            this.lnClassColumn.Name = "lnClassColumn";
            // 
            // lninstColumn
            // 
            this.lninstColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.lninstColumn.DataPropertyName = "LnInst";
            resources.ApplyResources(this.lninstColumn, "lninstColumn");
            this.lninstColumn.MaxInputLength = 12;
            this.lninstColumn.Name = "lninstColumn";
            // 
            // doNameColumn
            // 
            this.doNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.doNameColumn.DataPropertyName = "DoName";
            resources.ApplyResources(this.doNameColumn, "doNameColumn");
            this.doNameColumn.MaxInputLength = 200;
            this.doNameColumn.Name = "doNameColumn";
            // 
            // daNameColumn
            // 
            this.daNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.daNameColumn.DataPropertyName = "DaName";
            resources.ApplyResources(this.daNameColumn, "daNameColumn");
            this.daNameColumn.MaxInputLength = 200;
            this.daNameColumn.Name = "daNameColumn";
            // 
            // intAddrColumn
            // 
            this.intAddrColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.intAddrColumn.DataPropertyName = "IntAddr";
            resources.ApplyResources(this.intAddrColumn, "intAddrColumn");
            this.intAddrColumn.Name = "intAddrColumn";
            // 
            // descColumn
            // 
            this.descColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.descColumn.DataPropertyName = "Desc";
            resources.ApplyResources(this.descColumn, "descColumn");
            this.descColumn.MaxInputLength = 200;
            this.descColumn.Name = "descColumn";
            // 
            // serviceTypeColumn
            // 
            this.serviceTypeColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.serviceTypeColumn.DataPropertyName = "ServiceType";
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            this.serviceTypeColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.serviceTypeColumn, "serviceTypeColumn");
            this.serviceTypeColumn.Name = "serviceTypeColumn";
            // 
            // srcLDinstColumn
            // 
            this.srcLDinstColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.srcLDinstColumn.DataPropertyName = "SrcLDInst";
            resources.ApplyResources(this.srcLDinstColumn, "srcLDinstColumn");
            this.srcLDinstColumn.MaxInputLength = 64;
            this.srcLDinstColumn.Name = "srcLDinstColumn";
            // 
            // srcPrefixColumn
            // 
            this.srcPrefixColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.srcPrefixColumn.DataPropertyName = "SrcPrefix";
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            this.srcPrefixColumn.DefaultCellStyle = dataGridViewCellStyle6;
            resources.ApplyResources(this.srcPrefixColumn, "srcPrefixColumn");
            this.srcPrefixColumn.MaxInputLength = 11;
            this.srcPrefixColumn.Name = "srcPrefixColumn";
            this.srcPrefixColumn.ReadOnly = true;
            // 
            // srcLNClassColumn
            // 
            this.srcLNClassColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.srcLNClassColumn.DataPropertyName = "SrcLNClass";
            dataGridViewCellStyle7.BackColor = System.Drawing.SystemColors.Control;
            this.srcLNClassColumn.DefaultCellStyle = dataGridViewCellStyle7;
            resources.ApplyResources(this.srcLNClassColumn, "srcLNClassColumn");
            this.srcLNClassColumn.MaxInputLength = 200;
            this.srcLNClassColumn.Name = "srcLNClassColumn";
            this.srcLNClassColumn.ReadOnly = true;
            // 
            // srcLNinstColumn
            // 
            this.srcLNinstColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.srcLNinstColumn.DataPropertyName = "SrcLNInst";
            dataGridViewCellStyle8.BackColor = System.Drawing.SystemColors.Control;
            this.srcLNinstColumn.DefaultCellStyle = dataGridViewCellStyle8;
            resources.ApplyResources(this.srcLNinstColumn, "srcLNinstColumn");
            this.srcLNinstColumn.MaxInputLength = 12;
            this.srcLNinstColumn.Name = "srcLNinstColumn";
            this.srcLNinstColumn.ReadOnly = true;
            // 
            // srcCBNameColumn
            // 
            this.srcCBNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.srcCBNameColumn.DataPropertyName = "SrcCBName";
            resources.ApplyResources(this.srcCBNameColumn, "srcCBNameColumn");
            this.srcCBNameColumn.Name = "srcCBNameColumn";
            // 
            // pLNColumn
            // 
            this.pLNColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.pLNColumn.DataPropertyName = "PLn";
            resources.ApplyResources(this.pLNColumn, "pLNColumn");
            this.pLNColumn.Name = "pLNColumn";
            // 
            // pDOColumn
            // 
            this.pDOColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.pDOColumn.DataPropertyName = "PDo";
            resources.ApplyResources(this.pDOColumn, "pDOColumn");
            this.pDOColumn.Name = "pDOColumn";
            // 
            // pDAColumn
            // 
            this.pDAColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.pDAColumn.DataPropertyName = "PDa";
            resources.ApplyResources(this.pDAColumn, "pDAColumn");
            this.pDAColumn.Name = "pDAColumn";
            // 
            // pServTColumn
            // 
            this.pServTColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.pServTColumn.DataPropertyName = "PServT";
            dataGridViewCellStyle9.BackColor = System.Drawing.SystemColors.Control;
            this.pServTColumn.DefaultCellStyle = dataGridViewCellStyle9;
            resources.ApplyResources(this.pServTColumn, "pServTColumn");
            this.pServTColumn.Name = "pServTColumn";
            this.pServTColumn.ReadOnly = true;
            // 
            // SvDataSetValueDialog
            // 
            this.AcceptButton = this.buttonSave;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.paneldataGrid);
            this.Controls.Add(this.panelButtons);
            this.Name = "SvDataSetValueDialog";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.panelButtons.ResumeLayout(false);
            this.paneldataGrid.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.Panel panelButtons;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonSave;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn dataGridViewCheckBoxNoCacheColumn1;
        private System.Windows.Forms.Panel paneldataGrid;
        private System.Windows.Forms.DataGridViewTextBoxColumn colName;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn colConst;
        private System.Windows.Forms.DataGridViewTextBoxColumn ReceiverColumn;
        private System.Windows.Forms.DataGridViewButtonColumn SelectExtRefsButtonColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn iedNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ldinstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn prefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lnClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn lninstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn doNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn daNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn intAddrColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn descColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn serviceTypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLDinstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcPrefixColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNClassColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcLNinstColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn srcCBNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pLNColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pDOColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pDAColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn pServTColumn;
    }
}
