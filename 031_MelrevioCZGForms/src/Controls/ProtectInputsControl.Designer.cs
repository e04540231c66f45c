namespace Melrevio.CZGForms.Controls
{
    partial class ProtectInputsControl
    {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            if (disposing && CzgConfig != null)
            {
                CzgConfig.ProtectList.ProtectUstavkaParametersChanged -= ProtectList_ProtectUstavkaParametersChanged;
                CzgConfig.VectorList.VectorAdded -= VectorList_VectorAdded;
                CzgConfig.VectorList.VectorRemoved -= VectorList_VectorRemoved;
                CzgConfig.VectorList.VectorNameChanged -= VectorList_VectorNameChanged;
                CzgConfig.VectorList.VectorMoved -= VectorList_VectorMoved;
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProtectInputsControl));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dtGrdVwProtectInputs = new System.Windows.Forms.DataGridView();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column4 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.Column5 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectInputs)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdVwProtectInputs
            // 
            resources.ApplyResources(this.dtGrdVwProtectInputs, "dtGrdVwProtectInputs");
            this.dtGrdVwProtectInputs.AllowUserToAddRows = false;
            this.dtGrdVwProtectInputs.AllowUserToDeleteRows = false;
            this.dtGrdVwProtectInputs.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.dtGrdVwProtectInputs.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.dtGrdVwProtectInputs.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwProtectInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column3,
            this.Column4,
            this.Column5});
            this.dtGrdVwProtectInputs.MultiSelect = false;
            this.dtGrdVwProtectInputs.Name = "dtGrdVwProtectInputs";
            this.dtGrdVwProtectInputs.RowHeadersVisible = false;
            this.dtGrdVwProtectInputs.RowTemplate.Height = 18;
            this.dtGrdVwProtectInputs.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVwProtectInputs_CellEndEdit);
            this.dtGrdVwProtectInputs.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dtGrdVwProtectInputs_EditingControlShowing);
            // 
            // Column3
            // 
            this.Column3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.Column3.DefaultCellStyle = dataGridViewCellStyle2;
            this.Column3.Frozen = true;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.Name = "Column3";
            this.Column3.ReadOnly = true;
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column4
            // 
            this.Column4.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.Column4, "Column4");
            this.Column4.Name = "Column4";
            // 
            // Column5
            // 
            resources.ApplyResources(this.Column5, "Column5");
            this.Column5.Name = "Column5";
            // 
            // ProtectInputsControl
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dtGrdVwProtectInputs);
            this.Name = "ProtectInputsControl";
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwProtectInputs)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dtGrdVwProtectInputs;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
        private System.Windows.Forms.DataGridViewComboBoxColumn Column4;
        private System.Windows.Forms.DataGridViewCheckBoxColumn Column5;
    }
}
