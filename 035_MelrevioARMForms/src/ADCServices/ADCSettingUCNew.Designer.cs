namespace Melrevio.ARMForms.ADCServices
{
    partial class ADCSettingUCNew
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
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADCSettingUCNew));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            this.groupBoxADC = new System.Windows.Forms.GroupBox();
            this.dataGridViewADC = new System.Windows.Forms.DataGridView();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.btnSelectAll = new System.Windows.Forms.ToolStripButton();
            this.btnSelectNone = new System.Windows.Forms.ToolStripButton();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCheck = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.ColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnRough = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnPrecise = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxADC.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewADC)).BeginInit();
            this.toolStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxADC
            // 
            this.groupBoxADC.Controls.Add(this.dataGridViewADC);
            this.groupBoxADC.Controls.Add(this.toolStrip1);
            resources.ApplyResources(this.groupBoxADC, "groupBoxADC");
            this.groupBoxADC.Name = "groupBoxADC";
            this.groupBoxADC.TabStop = false;
            // 
            // dataGridViewADC
            // 
            this.dataGridViewADC.AllowUserToAddRows = false;
            this.dataGridViewADC.AllowUserToDeleteRows = false;
            this.dataGridViewADC.AllowUserToResizeRows = false;
            this.dataGridViewADC.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewADC.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnCheck,
            this.ColumnNo,
            this.ColumnRough,
            this.ColumnPrecise});
            resources.ApplyResources(this.dataGridViewADC, "dataGridViewADC");
            this.dataGridViewADC.MultiSelect = false;
            this.dataGridViewADC.Name = "dataGridViewADC";
            this.dataGridViewADC.RowHeadersVisible = false;
            this.dataGridViewADC.RowTemplate.Height = 20;
            this.dataGridViewADC.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridViewADC.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewADC_CellEndEdit);
            this.dataGridViewADC.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewADC_CellFormatting);
            this.dataGridViewADC.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewADC_CellParsing);
            // 
            // toolStrip1
            // 
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.btnSelectAll,
            this.btnSelectNone});
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Name = "toolStrip1";
            // 
            // btnSelectAll
            // 
            this.btnSelectAll.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSelectAll.Image = global::Melrevio.ARMForms.Properties.Resources.CheckAll;
            resources.ApplyResources(this.btnSelectAll, "btnSelectAll");
            this.btnSelectAll.Name = "btnSelectAll";
            this.btnSelectAll.Click += new System.EventHandler(this.btnSelectAll_Click);
            // 
            // btnSelectNone
            // 
            this.btnSelectNone.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.btnSelectNone.Image = global::Melrevio.ARMForms.Properties.Resources.UnCheckAll;
            resources.ApplyResources(this.btnSelectNone, "btnSelectNone");
            this.btnSelectNone.Name = "btnSelectNone";
            this.btnSelectNone.Click += new System.EventHandler(this.btnSelectNone_Click);
            // 
            // dataGridViewTextBoxColumn1
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // ColumnCheck
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.BackColor = System.Drawing.Color.White;
            dataGridViewCellStyle2.NullValue = false;
            this.ColumnCheck.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnCheck, "ColumnCheck");
            this.ColumnCheck.Name = "ColumnCheck";
            this.ColumnCheck.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // ColumnNo
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            this.ColumnNo.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.ColumnNo, "ColumnNo");
            this.ColumnNo.Name = "ColumnNo";
            this.ColumnNo.ReadOnly = true;
            this.ColumnNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnRough
            // 
            dataGridViewCellStyle4.Format = "N4";
            this.ColumnRough.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.ColumnRough, "ColumnRough");
            this.ColumnRough.Name = "ColumnRough";
            this.ColumnRough.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ColumnPrecise
            // 
            dataGridViewCellStyle5.Format = "N4";
            dataGridViewCellStyle5.NullValue = null;
            this.ColumnPrecise.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.ColumnPrecise, "ColumnPrecise");
            this.ColumnPrecise.Name = "ColumnPrecise";
            this.ColumnPrecise.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ADCSettingUCNew
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxADC);
            this.Name = "ADCSettingUCNew";
            this.groupBoxADC.ResumeLayout(false);
            this.groupBoxADC.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewADC)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxADC;
        private System.Windows.Forms.DataGridView dataGridViewADC;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton btnSelectAll;
        private System.Windows.Forms.ToolStripButton btnSelectNone;
        private System.Windows.Forms.DataGridViewCheckBoxColumn ColumnCheck;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRough;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPrecise;
    }
}
