namespace Melrevio.ARM.Forms2
{
    partial class VectorGraphParamsForm2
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(VectorGraphParamsForm2));
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.ColumnNoGraph = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnU1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnU2 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnGraphColors = new System.Windows.Forms.DataGridViewComboBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridView.BackgroundColor = System.Drawing.Color.White;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnNoGraph,
            this.ColumnU1,
            this.ColumnU2,
            this.ColumnGraphColors});
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.RowHeadersVisible = false;
            this.dataGridView.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellValueChanged);
            this.dataGridView.EditingControlShowing += new System.Windows.Forms.DataGridViewEditingControlShowingEventHandler(this.dataGridView_EditingControlShowing);
            // 
            // ColumnNoGraph
            // 
            this.ColumnNoGraph.Frozen = true;
            resources.ApplyResources(this.ColumnNoGraph, "ColumnNoGraph");
            this.ColumnNoGraph.Name = "ColumnNoGraph";
            this.ColumnNoGraph.ReadOnly = true;
            // 
            // ColumnU1
            // 
            this.ColumnU1.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnU1, "ColumnU1");
            this.ColumnU1.Name = "ColumnU1";
            this.ColumnU1.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnU1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnU2
            // 
            this.ColumnU2.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnU2, "ColumnU2");
            this.ColumnU2.Name = "ColumnU2";
            this.ColumnU2.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnU2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnGraphColors
            // 
            this.ColumnGraphColors.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnGraphColors, "ColumnGraphColors");
            this.ColumnGraphColors.Name = "ColumnGraphColors";
            this.ColumnGraphColors.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // VectorGraphParamsForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.DockAreas = WeifenLuo.WinFormsUI.Docking.DockAreas.DockRight
                | WeifenLuo.WinFormsUI.Docking.DockAreas.DockBottom
                | WeifenLuo.WinFormsUI.Docking.DockAreas.Document;
            this.Name = "VectorGraphParamsForm2";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.VectorGraphParamsForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnNoGraph;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnU1;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnU2;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnGraphColors;
    }
}
