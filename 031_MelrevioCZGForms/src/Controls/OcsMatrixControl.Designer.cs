namespace Melrevio.CZGForms.Controls
{
    partial class OcsMatrixControl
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

        private void InitializeComponent()
        {
            this.dgvBits = new System.Windows.Forms.DataGridView();
            this.clmnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dgvBits)).BeginInit();
            this.SuspendLayout();
            // 
            // dgvBits
            // 
            this.dgvBits.AllowUserToAddRows = false;
            this.dgvBits.AllowUserToDeleteRows = false;
            this.dgvBits.AllowUserToResizeColumns = false;
            this.dgvBits.AllowUserToResizeRows = false;
            this.dgvBits.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dgvBits.ColumnHeadersVisible = false;
            this.dgvBits.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.clmnName});
            this.dgvBits.Dock = System.Windows.Forms.DockStyle.Fill;
            this.dgvBits.Location = new System.Drawing.Point(0, 0);
            this.dgvBits.Name = "dgvBits";
            this.dgvBits.RowHeadersVisible = false;
            this.dgvBits.Size = new System.Drawing.Size(390, 416);
            this.dgvBits.TabIndex = 0;
            this.dgvBits.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBits_CellClick);
            this.dgvBits.CellMouseEnter += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBits_CellMouseEnter);
            this.dgvBits.CellMouseLeave += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBits_CellMouseLeave);
            this.dgvBits.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dgvBits_CellPainting);
            this.dgvBits.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dgvBits_CellValidating);
            this.dgvBits.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dgvBits_CellValueChanged);
            // 
            // clmnName
            // 
            this.clmnName.HeaderText = "Наименование";
            this.clmnName.Name = "clmnName";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.HeaderText = "Наименование";
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // OcsMatrixControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dgvBits);
            this.Name = "OcsMatrixControl";
            this.Size = new System.Drawing.Size(390, 416);
            ((System.ComponentModel.ISupportInitialize)(this.dgvBits)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dgvBits;
        private System.Windows.Forms.DataGridViewTextBoxColumn clmnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
    }
}
