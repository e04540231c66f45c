namespace Melrevio.ARMForms.Forms2
{
	partial class ADCSettingUC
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
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ADCSettingUC));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
			this.groupBoxADC = new System.Windows.Forms.GroupBox();
			this.dataGridViewADC = new System.Windows.Forms.DataGridView();
			this.ColumnNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnRough = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.ColumnPrecise = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
			this.groupBoxADC.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewADC)).BeginInit();
			this.SuspendLayout();
			// 
			// groupBoxADC
			// 
			this.groupBoxADC.Controls.Add(this.dataGridViewADC);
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
			this.ColumnNo,
			this.ColumnRough,
			this.ColumnPrecise});
			resources.ApplyResources(this.dataGridViewADC, "dataGridViewADC");
			this.dataGridViewADC.Name = "dataGridViewADC";
			this.dataGridViewADC.RowHeadersVisible = false;
			this.dataGridViewADC.RowTemplate.Height = 20;
			this.dataGridViewADC.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewADC_CellEndEdit);
			this.dataGridViewADC.CellFormatting += new System.Windows.Forms.DataGridViewCellFormattingEventHandler(this.dataGridViewADC_CellFormatting);
			this.dataGridViewADC.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dataGridViewADC_CellParsing);
			this.dataGridViewADC.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewADC_CellValidating);
			// 
			// ColumnNo
			// 
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
			this.ColumnNo.DefaultCellStyle = dataGridViewCellStyle1;
			this.ColumnNo.Frozen = true;
			resources.ApplyResources(this.ColumnNo, "ColumnNo");
			this.ColumnNo.Name = "ColumnNo";
			this.ColumnNo.ReadOnly = true;
			this.ColumnNo.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnRough
			// 
			dataGridViewCellStyle2.Format = "N4";
			this.ColumnRough.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.ColumnRough, "ColumnRough");
			this.ColumnRough.Name = "ColumnRough";
			this.ColumnRough.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// ColumnPrecise
			// 
			dataGridViewCellStyle3.Format = "N4";
			dataGridViewCellStyle3.NullValue = null;
			this.ColumnPrecise.DefaultCellStyle = dataGridViewCellStyle3;
			resources.ApplyResources(this.ColumnPrecise, "ColumnPrecise");
			this.ColumnPrecise.Name = "ColumnPrecise";
			this.ColumnPrecise.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
			// 
			// dataGridViewTextBoxColumn1
			// 
			dataGridViewCellStyle4.BackColor = System.Drawing.SystemColors.Control;
			this.dataGridViewTextBoxColumn1.DefaultCellStyle = dataGridViewCellStyle4;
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
			// ADCSettingUC
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.groupBoxADC);
			this.Name = "ADCSettingUC";
			this.groupBoxADC.ResumeLayout(false);
			((System.ComponentModel.ISupportInitialize)(this.dataGridViewADC)).EndInit();
			this.ResumeLayout(false);
		}

		private System.Windows.Forms.GroupBox groupBoxADC;
		private System.Windows.Forms.DataGridView dataGridViewADC;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
		private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNo;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnRough;
		private System.Windows.Forms.DataGridViewTextBoxColumn ColumnPrecise;
	}
}
