namespace Melrevio.CZGForms
{
    partial class HdrView2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(HdrView2));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle6 = new System.Windows.Forms.DataGridViewCellStyle();
            this.splitContainer2 = new System.Windows.Forms.SplitContainer();
            this.panel1 = new System.Windows.Forms.Panel();
            this.dgvImoses = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnLogicalSignal = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvChains = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnThreePhaseChain = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dgvElectricalEquipments = new System.Windows.Forms.DataGridView();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStripElectricalEquipmentButtons = new System.Windows.Forms.ToolStrip();
            this.tsBtnAdd = new System.Windows.Forms.ToolStripButton();
            this.tsBtnDelete = new System.Windows.Forms.ToolStripButton();
            this.tsUp = new System.Windows.Forms.ToolStripButton();
            this.tsDown = new System.Windows.Forms.ToolStripButton();
            this.panel2 = new System.Windows.Forms.Panel();
            this.dGVImosToHdr = new Melrevio.CZGForms.Controls.DataGridViewMatrixWithCombobox();
            this.toolStripFreeSpace = new System.Windows.Forms.ToolStrip();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.actionList1 = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actDelete = new Crad.Windows.Forms.Actions.Action();
            this.actUp = new Crad.Windows.Forms.Actions.Action();
            this.actDown = new Crad.Windows.Forms.Actions.Action();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).BeginInit();
            this.splitContainer2.Panel1.SuspendLayout();
            this.splitContainer2.Panel2.SuspendLayout();
            this.splitContainer2.SuspendLayout();
            this.panel1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImoses)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChains)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElectricalEquipments)).BeginInit();
            this.toolStripElectricalEquipmentButtons.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dGVImosToHdr)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).BeginInit();
            this.SuspendLayout();
            // 
            // splitContainer2
            // 
            resources.ApplyResources(this.splitContainer2, "splitContainer2");
            this.splitContainer2.Name = "splitContainer2";
            // 
            // splitContainer2.Panel1
            // 
            this.splitContainer2.Panel1.Controls.Add(this.panel1);
            // 
            // splitContainer2.Panel2
            // 
            this.splitContainer2.Panel2.Controls.Add(this.panel2);
            this.splitContainer2.Panel2.Controls.Add(this.toolStripFreeSpace);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.dgvImoses);
            this.panel1.Controls.Add(this.dgvChains);
            this.panel1.Controls.Add(this.dgvElectricalEquipments);
            this.panel1.Controls.Add(this.toolStripElectricalEquipmentButtons);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // dgvImoses
            // 
            this.dgvImoses.AllowUserToAddRows = false;
            this.dgvImoses.AllowUserToDeleteRows = false;
            this.dgvImoses.AllowUserToResizeRows = false;
            this.dgvImoses.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvImoses.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvImoses.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn6,
            this.clmnLogicalSignal});
            resources.ApplyResources(this.dgvImoses, "dgvImoses");
            this.dgvImoses.Name = "dgvImoses";
            this.dgvImoses.RowHeadersVisible = false;
            this.dgvImoses.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvImoses_CellValueChanged);
            this.dgvImoses.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvImoses_DataError);
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn6.DataPropertyName = "ImosName";
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn6.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn6.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            this.dataGridViewTextBoxColumn6.ReadOnly = true;
            this.dataGridViewTextBoxColumn6.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnLogicalSignal
            // 
            this.clmnLogicalSignal.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmnLogicalSignal.DataPropertyName = "SelectedImosIndex";
            resources.ApplyResources(this.clmnLogicalSignal, "clmnLogicalSignal");
            this.clmnLogicalSignal.Name = "clmnLogicalSignal";
            // 
            // dgvChains
            // 
            this.dgvChains.AllowUserToAddRows = false;
            this.dgvChains.AllowUserToDeleteRows = false;
            this.dgvChains.AllowUserToResizeRows = false;
            this.dgvChains.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvChains.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvChains.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.dataGridViewTextBoxColumn4,
            this.clmnThreePhaseChain});
            resources.ApplyResources(this.dgvChains, "dgvChains");
            this.dgvChains.Name = "dgvChains";
            this.dgvChains.RowHeadersVisible = false;
            this.dgvChains.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvChains_CellValueChanged);
            this.dgvChains.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvChains_DataError);
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.dataGridViewTextBoxColumn4.DataPropertyName = "ChainName";
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn4.DefaultCellStyle = dataGridViewCellStyle2;
            this.dataGridViewTextBoxColumn4.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            this.dataGridViewTextBoxColumn4.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // clmnThreePhaseChain
            // 
            this.clmnThreePhaseChain.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.clmnThreePhaseChain.DataPropertyName = "SelectedSingleChainIndex";
            resources.ApplyResources(this.clmnThreePhaseChain, "clmnThreePhaseChain");
            this.clmnThreePhaseChain.Name = "clmnThreePhaseChain";
            this.clmnThreePhaseChain.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // dgvElectricalEquipments
            // 
            this.dgvElectricalEquipments.AllowUserToAddRows = false;
            this.dgvElectricalEquipments.AllowUserToDeleteRows = false;
            this.dgvElectricalEquipments.AllowUserToResizeRows = false;
            this.dgvElectricalEquipments.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dgvElectricalEquipments.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvElectricalEquipments.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column2,
            this.Column3});
            resources.ApplyResources(this.dgvElectricalEquipments, "dgvElectricalEquipments");
            this.dgvElectricalEquipments.MultiSelect = false;
            this.dgvElectricalEquipments.Name = "dgvElectricalEquipments";
            this.dgvElectricalEquipments.RowHeadersVisible = false;
            this.dgvElectricalEquipments.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.FullRowSelect;
            this.dgvElectricalEquipments.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvElectricalEquipments_CellClick);
            this.dgvElectricalEquipments.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dgvElectricalEquipments_DataError);
            this.dgvElectricalEquipments.KeyDown += new System.Windows.Forms.KeyEventHandler(this.dgvElectricalEquipments_KeyDown);
            // 
            // Column2
            // 
            this.Column2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            this.Column2.DataPropertyName = "Index";
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.Column2.DefaultCellStyle = dataGridViewCellStyle3;
            this.Column2.Frozen = true;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.Name = "Column2";
            this.Column2.ReadOnly = true;
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            this.Column3.DataPropertyName = "Name";
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.MaxInputLength = 128;
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // toolStripElectricalEquipmentButtons
            // 
            this.toolStripElectricalEquipmentButtons.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsBtnAdd,
            this.tsBtnDelete,
            this.tsUp,
            this.tsDown});
            resources.ApplyResources(this.toolStripElectricalEquipmentButtons, "toolStripElectricalEquipmentButtons");
            this.toolStripElectricalEquipmentButtons.Name = "toolStripElectricalEquipmentButtons";
            // 
            // tsBtnAdd
            // 
            this.actionList1.SetAction(this.tsBtnAdd, this.actAdd);
            this.tsBtnAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsBtnAdd, "tsBtnAdd");
            this.tsBtnAdd.Name = "tsBtnAdd";
            // 
            // tsBtnDelete
            // 
            this.actionList1.SetAction(this.tsBtnDelete, this.actDelete);
            this.tsBtnDelete.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsBtnDelete.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong;
            resources.ApplyResources(this.tsBtnDelete, "tsBtnDelete");
            this.tsBtnDelete.Name = "tsBtnDelete";
            // 
            // tsUp
            // 
            this.actionList1.SetAction(this.tsUp, this.actUp);
            this.tsUp.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsUp.Image = global::Melrevio.CZGForms.Properties.Resources.Up_Strelka;
            resources.ApplyResources(this.tsUp, "tsUp");
            this.tsUp.Name = "tsUp";
            // 
            // tsDown
            // 
            this.actionList1.SetAction(this.tsDown, this.actDown);
            this.tsDown.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsDown.Image = global::Melrevio.CZGForms.Properties.Resources.Down_Strelka;
            resources.ApplyResources(this.tsDown, "tsDown");
            this.tsDown.Name = "tsDown";
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.dGVImosToHdr);
            resources.ApplyResources(this.panel2, "panel2");
            this.panel2.Name = "panel2";
            // 
            // dGVImosToHdr
            // 
            resources.ApplyResources(this.dGVImosToHdr, "dGVImosToHdr");
            this.dGVImosToHdr.Name = "dGVImosToHdr";
            this.dGVImosToHdr.MatrixCellContentPainting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellContentPaintingEventArgs>(this.dGVImosToHdr_MatrixCellContentPainting);
            this.dGVImosToHdr.MatrixCellFormatting += new System.EventHandler<Melrevio.CZGForms.Controls.MatrixCellFormattingEventArgs>(this.dGVImosToHdr_MatrixCellFormatting);
            // 
            // toolStripFreeSpace
            // 
            this.toolStripFreeSpace.GripStyle = System.Windows.Forms.ToolStripGripStyle.Hidden;
            resources.ApplyResources(this.toolStripFreeSpace, "toolStripFreeSpace");
            this.toolStripFreeSpace.Name = "toolStripFreeSpace";
            // 
            // dataGridViewTextBoxColumn3
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle4.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle4.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle4.FormatProvider = new System.Globalization.CultureInfo("ru");
            dataGridViewCellStyle4.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle4.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle4.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn3.DefaultCellStyle = dataGridViewCellStyle4;
            this.dataGridViewTextBoxColumn3.Frozen = true;
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle5.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle5.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle5.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle5.FormatProvider = new System.Globalization.CultureInfo("ru");
            dataGridViewCellStyle5.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle5.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle5.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle5;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            dataGridViewCellStyle6.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle6.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle6.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle6.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle6.FormatProvider = new System.Globalization.CultureInfo("ru");
            dataGridViewCellStyle6.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle6.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle6.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewTextBoxColumn2.DefaultCellStyle = dataGridViewCellStyle6;
            this.dataGridViewTextBoxColumn2.Frozen = true;
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // actionList1
            // 
            this.actionList1.Actions.Add(this.actAdd);
            this.actionList1.Actions.Add(this.actDelete);
            this.actionList1.Actions.Add(this.actUp);
            this.actionList1.Actions.Add(this.actDown);
            this.actionList1.ContainerControl = this;
            // 
            // actAdd
            // 
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            this.actAdd.Update += new System.EventHandler(this.actAdd_Update);
            // 
            // actDelete
            // 
            this.actDelete.Execute += new System.EventHandler(this.actDelete_Execute);
            this.actDelete.Update += new System.EventHandler(this.actDelete_Update);
            // 
            // actUp
            // 
            this.actUp.Execute += new System.EventHandler(this.actUp_Execute);
            this.actUp.Update += new System.EventHandler(this.actUp_Update);
            // 
            // actDown
            // 
            this.actDown.Execute += new System.EventHandler(this.actDown_Execute);
            this.actDown.Update += new System.EventHandler(this.actDown_Update);
            // 
            // HdrView2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.splitContainer2);
            this.Name = "HdrView2";
            this.splitContainer2.Panel1.ResumeLayout(false);
            this.splitContainer2.Panel2.ResumeLayout(false);
            this.splitContainer2.Panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.splitContainer2)).EndInit();
            this.splitContainer2.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dgvImoses)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvChains)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.dgvElectricalEquipments)).EndInit();
            this.toolStripElectricalEquipmentButtons.ResumeLayout(false);
            this.toolStripElectricalEquipmentButtons.PerformLayout();
            this.panel2.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dGVImosToHdr)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.actionList1)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.SplitContainer splitContainer2;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Panel panel2;
        private Melrevio.CZGForms.Controls.DataGridViewMatrixWithCombobox dGVImosToHdr;
        private System.Windows.Forms.ToolStrip toolStripElectricalEquipmentButtons;
        private System.Windows.Forms.ToolStripButton tsBtnAdd;
        private System.Windows.Forms.ToolStripButton tsBtnDelete;
        private System.Windows.Forms.ToolStripButton tsUp;
        private System.Windows.Forms.ToolStripButton tsDown;
        private System.Windows.Forms.ToolStrip toolStripFreeSpace;
        private System.Windows.Forms.DataGridView dgvChains;
        private System.Windows.Forms.DataGridView dgvElectricalEquipments;
        private Crad.Windows.Forms.Actions.ActionList actionList1;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actDelete;
        private Crad.Windows.Forms.Actions.Action actUp;
        private Crad.Windows.Forms.Actions.Action actDown;
        private System.Windows.Forms.DataGridView dgvImoses;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnLogicalSignal;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnThreePhaseChain;
    }
}
