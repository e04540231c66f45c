namespace Melrevio.CZGForms
{
    partial class ARMVectorsForm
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

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ARMVectorsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.dtGrdVectors = new System.Windows.Forms.DataGridView();
            this.imageList1 = new System.Windows.Forms.ImageList(this.components);
            this.Column1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.Column3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVectors)).BeginInit();
            this.SuspendLayout();
            // 
            // dtGrdVectors
            // 
            resources.ApplyResources(this.dtGrdVectors, "dtGrdVectors");
            this.dtGrdVectors.AllowUserToAddRows = false;
            this.dtGrdVectors.AllowUserToDeleteRows = false;
            this.dtGrdVectors.AllowUserToResizeRows = false;
            this.dtGrdVectors.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVectors.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.Column1,
            this.Column2,
            this.Column3});
            this.dtGrdVectors.MultiSelect = false;
            this.dtGrdVectors.Name = "dtGrdVectors";
            this.dtGrdVectors.RowHeadersVisible = false;
            this.dtGrdVectors.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dtGrdVectors_CellEndEdit);
            this.dtGrdVectors.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dtGrdVectors_CellPainting);
            this.dtGrdVectors.CellParsing += new System.Windows.Forms.DataGridViewCellParsingEventHandler(this.dtGrdVectors_CellParsing);
            this.dtGrdVectors.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dtGrdVectors_CellValidating);
            // 
            // imageList1
            // 
            this.imageList1.ImageStream = ((System.Windows.Forms.ImageListStreamer)(resources.GetObject("imageList1.ImageStream")));
            this.imageList1.TransparentColor = System.Drawing.Color.Magenta;
            this.imageList1.Images.SetKeyName(0, "");
            this.imageList1.Images.SetKeyName(1, "");
            // 
            // Column1
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.Column1.DefaultCellStyle = dataGridViewCellStyle1;
            this.Column1.Frozen = true;
            resources.ApplyResources(this.Column1, "Column1");
            this.Column1.Name = "Column1";
            this.Column1.ReadOnly = true;
            this.Column1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column2
            // 
            dataGridViewCellStyle2.Format = "N4";
            this.Column2.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.Column2, "Column2");
            this.Column2.MaxInputLength = 16;
            this.Column2.Name = "Column2";
            this.Column2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // Column3
            // 
            dataGridViewCellStyle3.Format = "N4";
            this.Column3.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.Column3, "Column3");
            this.Column3.MaxInputLength = 16;
            this.Column3.Name = "Column3";
            this.Column3.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // ARMVectorsForm
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.dtGrdVectors);
            this.Name = "ARMVectorsForm";
            this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.ARMVectorsForm_FormClosed);
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVectors)).EndInit();
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.DataGridView dtGrdVectors;
        private System.Windows.Forms.ImageList imageList1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column1;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column2;
        private System.Windows.Forms.DataGridViewTextBoxColumn Column3;
    }
}
