namespace Melrevio.ARMForms.Diagnostic
{
    /// <summary>
    /// Форма отображения состояний входов блока выборки.
    /// </summary>
    public sealed partial class SmvBlockStatesForm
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

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle4 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle5 = new System.Windows.Forms.DataGridViewCellStyle();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SmvBlockStatesForm));
            this.diagnosticSVDataGridView = new System.Windows.Forms.DataGridView();
            this.dataGridViewTextBoxColumnEx1 = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.dataGridViewTextBoxColumnEx2 = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewCheckBoxColumn1 = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.asduNameColumn = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.GroupChannelColumn = new Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx();
            this.FlagNameColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FlagDescriptionColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.FlagStateColumn = new Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.diagnosticSVDataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // diagnosticSVDataGridView
            // 
            this.diagnosticSVDataGridView.AllowUserToAddRows = false;
            this.diagnosticSVDataGridView.AllowUserToDeleteRows = false;
            this.diagnosticSVDataGridView.AllowUserToResizeRows = false;
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.diagnosticSVDataGridView.ColumnHeadersDefaultCellStyle = dataGridViewCellStyle1;
            this.diagnosticSVDataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.diagnosticSVDataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.asduNameColumn,
            this.GroupChannelColumn,
            this.FlagNameColumn,
            this.FlagDescriptionColumn,
            this.FlagStateColumn});
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle2.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle2.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle2.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle2.WrapMode = System.Windows.Forms.DataGridViewTriState.False;
            this.diagnosticSVDataGridView.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.diagnosticSVDataGridView, "diagnosticSVDataGridView");
            this.diagnosticSVDataGridView.Name = "diagnosticSVDataGridView";
            this.diagnosticSVDataGridView.ReadOnly = true;
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.Control;
            dataGridViewCellStyle3.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle3.ForeColor = System.Drawing.SystemColors.WindowText;
            dataGridViewCellStyle3.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle3.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle3.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.diagnosticSVDataGridView.RowHeadersDefaultCellStyle = dataGridViewCellStyle3;
            this.diagnosticSVDataGridView.RowHeadersVisible = false;
            // 
            // dataGridViewTextBoxColumnEx1
            // 
            dataGridViewCellStyle4.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.dataGridViewTextBoxColumnEx1.DefaultCellStyle = dataGridViewCellStyle4;
            resources.ApplyResources(this.dataGridViewTextBoxColumnEx1, "dataGridViewTextBoxColumnEx1");
            this.dataGridViewTextBoxColumnEx1.Name = "dataGridViewTextBoxColumnEx1";
            this.dataGridViewTextBoxColumnEx1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumnEx2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumnEx2, "dataGridViewTextBoxColumnEx2");
            this.dataGridViewTextBoxColumnEx2.Name = "dataGridViewTextBoxColumnEx2";
            this.dataGridViewTextBoxColumnEx2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn1.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.dataGridViewTextBoxColumn2.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // dataGridViewCheckBoxColumn1
            // 
            this.dataGridViewCheckBoxColumn1.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.dataGridViewCheckBoxColumn1, "dataGridViewCheckBoxColumn1");
            this.dataGridViewCheckBoxColumn1.Name = "dataGridViewCheckBoxColumn1";
            this.dataGridViewCheckBoxColumn1.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // asduNameColumn
            // 
            dataGridViewCellStyle5.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            this.asduNameColumn.DefaultCellStyle = dataGridViewCellStyle5;
            resources.ApplyResources(this.asduNameColumn, "asduNameColumn");
            this.asduNameColumn.Name = "asduNameColumn";
            this.asduNameColumn.ReadOnly = true;
            this.asduNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // GroupChannelColumn
            // 
            this.GroupChannelColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.GroupChannelColumn, "GroupChannelColumn");
            this.GroupChannelColumn.Name = "GroupChannelColumn";
            this.GroupChannelColumn.ReadOnly = true;
            // 
            // FlagNameColumn
            // 
            this.FlagNameColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.FlagNameColumn, "FlagNameColumn");
            this.FlagNameColumn.Name = "FlagNameColumn";
            this.FlagNameColumn.ReadOnly = true;
            this.FlagNameColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.FlagNameColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FlagDescriptionColumn
            // 
            this.FlagDescriptionColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.FlagDescriptionColumn, "FlagDescriptionColumn");
            this.FlagDescriptionColumn.Name = "FlagDescriptionColumn";
            this.FlagDescriptionColumn.ReadOnly = true;
            this.FlagDescriptionColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            this.FlagDescriptionColumn.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.NotSortable;
            // 
            // FlagStateColumn
            // 
            this.FlagStateColumn.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.AllCells;
            resources.ApplyResources(this.FlagStateColumn, "FlagStateColumn");
            this.FlagStateColumn.Name = "FlagStateColumn";
            this.FlagStateColumn.ReadOnly = true;
            this.FlagStateColumn.Resizable = System.Windows.Forms.DataGridViewTriState.False;
            // 
            // $this
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.diagnosticSVDataGridView);
            this.Name = "SmvBlockStatesForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SmvBlockStatesForm_FormClosing);
            ((System.ComponentModel.ISupportInitialize)(this.diagnosticSVDataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.DataGridView diagnosticSVDataGridView;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx dataGridViewTextBoxColumnEx1;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx dataGridViewTextBoxColumnEx2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewCheckBoxColumn dataGridViewCheckBoxColumn1;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx asduNameColumn;
        private Melrevio.CZGForms.Controls.DataGridViewTextBoxColumnEx GroupChannelColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FlagNameColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn FlagDescriptionColumn;
        private Melrevio.CZGForms.Controls.DataGridViewPaintCheckBoxColumn FlagStateColumn;
    }
}
