namespace Melrevio.CZGForms
{
    partial class ProgramLiningsForm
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ProgramLiningsForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.dtGrdProgramLinings = new System.Windows.Forms.DataGridView();
			this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.Column3 = new Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn();
			this.label1 = new System.Windows.Forms.Label();
			this.numUpDwnProgramLiningsCount = new Melrevio.Windows.Forms.NumericUpDownEx();
			this.panel1 = new System.Windows.Forms.Panel();
			((System.ComponentModel.ISupportInitialize)(this.dtGrdProgramLinings)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDwnProgramLiningsCount)).BeginInit();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// dtGrdProgramLinings
			// 
			this.dtGrdProgramLinings.AllowUserToAddRows = false;
			this.dtGrdProgramLinings.AllowUserToDeleteRows = false;
			this.dtGrdProgramLinings.AllowUserToResizeRows = false;
			this.dtGrdProgramLinings.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
			this.dtGrdProgramLinings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
			this.dtGrdProgramLinings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
			resources.ApplyResources(this.dtGrdProgramLinings, "dtGrdProgramLinings");
			this.dtGrdProgramLinings.Name = "dtGrdProgramLinings";
			this.dtGrdProgramLinings.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProgramLinings_CellEndEdit);
			this.dtGrdProgramLinings.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdProgramLinings_CellParsing);
			this.dtGrdProgramLinings.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdProgramLinings_CellValueChanged);
			// 
			// Column1
			// 
			dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
			this.Column1.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.Column1, "Column1");
			this.Column1.Name = "Column1";
			this.Column1.ReadOnly = true;
			this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column2
			// 
			resources.ApplyResources(this.Column2, "Column2");
			this.Column2.Name = "Column2";
			this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// Column3
			// 
			dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
			this.Column3.DefaultCellStyle = dataGridViewCellStyle4;
			resources.ApplyResources(this.Column3, "Column3");
			this.Column3.Name = "Column3";
			// 
			// label1
			// 
			resources.ApplyResources(this.label1, "label1");
			this.label1.Name = "label1";
			// 
			// numUpDwnProgramLiningsCount
			// 
			this.numUpDwnProgramLiningsCount.InterceptArrowKeys = false;
			this.numUpDwnProgramLiningsCount.InterceptMouseWheel = false;
			resources.ApplyResources(this.numUpDwnProgramLiningsCount, "numUpDwnProgramLiningsCount");
			this.numUpDwnProgramLiningsCount.Name = "numUpDwnProgramLiningsCount";
			this.numUpDwnProgramLiningsCount.ValueChanged += new System.EventHandler(this.numUpDwnProgramLiningsCount_ValueChanged);
			// 
			// panel1
			// 
			this.panel1.Controls.Add(this.label1);
			this.panel1.Controls.Add(this.numUpDwnProgramLiningsCount);
			resources.ApplyResources(this.panel1, "panel1");
			this.panel1.Name = "panel1";
			// 
			// ProgramLiningsForm
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.dtGrdProgramLinings);
			this.Controls.Add(this.panel1);
			this.Name = "ProgramLiningsForm";
			((System.ComponentModel.ISupportInitialize)(this.dtGrdProgramLinings)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numUpDwnProgramLiningsCount)).EndInit();
			this.panel1.ResumeLayout(false);
			this.panel1.PerformLayout();
			this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dtGrdProgramLinings;
        private System.Windows.Forms.Label label1;
        private Melrevio.Windows.Forms.NumericUpDownEx numUpDwnProgramLiningsCount;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private Melrevio.CZGForms.Controls.DataGridViewCheckBoxNoCacheColumn Column3;
        private System.Windows.Forms.Panel panel1;
    }
}
