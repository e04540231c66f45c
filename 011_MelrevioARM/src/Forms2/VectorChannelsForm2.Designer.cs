using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using WeifenLuo.WinFormsUI.Docking;

namespace Melrevio.ARM.Forms2 {
    partial class VectorChannelsForm2 {
        private IContainer components;
        private DataGridView dataGridViewChanells;
        private ColorDialog colorDialog;
        private DataGridViewTextBoxColumn ColumnNo;
        private DataGridViewTextBoxColumn ColumnName;
        private DataGridViewTextBoxColumn ColumnProtect;
        private DataGridViewTextBoxColumn ColumnValue;
        private DataGridViewTextBoxColumn ColumnAngle;
        private DataGridViewComboBoxColumn ColumnNoGraph;
        private DataGridViewButtonColumn ColumnColor;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            DataGridViewCellStyle gridCellStyle = new DataGridViewCellStyle();
            DataGridViewCellStyle noCellStyle = new DataGridViewCellStyle();
            ComponentResourceManager resources = new ComponentResourceManager(typeof(VectorChannelsForm2));
            this.dataGridViewChanells = new DataGridView();
            this.ColumnNo = new DataGridViewTextBoxColumn();
            this.ColumnName = new DataGridViewTextBoxColumn();
            this.ColumnProtect = new DataGridViewTextBoxColumn();
            this.ColumnValue = new DataGridViewTextBoxColumn();
            this.ColumnAngle = new DataGridViewTextBoxColumn();
            this.ColumnNoGraph = new DataGridViewComboBoxColumn();
            this.ColumnColor = new DataGridViewButtonColumn();
            this.colorDialog = new ColorDialog();
            ((ISupportInitialize)(this.dataGridViewChanells)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewChanells
            // 
            this.dataGridViewChanells.AllowUserToAddRows = false;
            this.dataGridViewChanells.AllowUserToDeleteRows = false;
            this.dataGridViewChanells.AutoSizeRowsMode = DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewChanells.BackgroundColor = Color.White;
            this.dataGridViewChanells.ColumnHeadersHeightSizeMode = DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewChanells.Columns.AddRange(new DataGridViewColumn[] {
                this.ColumnNo,
                this.ColumnName,
                this.ColumnProtect,
                this.ColumnValue,
                this.ColumnAngle,
                this.ColumnNoGraph,
                this.ColumnColor});
            gridCellStyle.Alignment = DataGridViewContentAlignment.MiddleLeft;
            gridCellStyle.BackColor = Color.LightGray;
            gridCellStyle.Font = new Font("Microsoft Sans Serif", 8.25F);
            gridCellStyle.ForeColor = SystemColors.ControlText;
            gridCellStyle.SelectionBackColor = SystemColors.Highlight;
            gridCellStyle.SelectionForeColor = SystemColors.HighlightText;
            gridCellStyle.WrapMode = DataGridViewTriState.False;
            this.dataGridViewChanells.DefaultCellStyle = gridCellStyle;
            resources.ApplyResources(this.dataGridViewChanells, "dataGridViewChanells");
            this.dataGridViewChanells.Name = "dataGridViewChanells";
            this.dataGridViewChanells.RowHeadersVisible = false;
            this.dataGridViewChanells.CellBeginEdit += new DataGridViewCellCancelEventHandler(this.dataGridViewChanells_CellBeginEdit);
            this.dataGridViewChanells.CellContentClick += new DataGridViewCellEventHandler(this.dataGridViewChanells_CellContentClick);
            this.dataGridViewChanells.CellFormatting += new DataGridViewCellFormattingEventHandler(this.dataGridViewChanells_CellFormatting);
            this.dataGridViewChanells.CellValueChanged += new DataGridViewCellEventHandler(this.dataGridViewChanells_CellValueChanged);
            this.dataGridViewChanells.SortCompare += new DataGridViewSortCompareEventHandler(this.dataGridViewChanells_SortCompare);
            // 
            // ColumnNo
            // 
            noCellStyle.NullValue = null;
            this.ColumnNo.DefaultCellStyle = noCellStyle;
            resources.ApplyResources(this.ColumnNo, "ColumnNo");
            this.ColumnNo.Name = "ColumnNo";
            this.ColumnNo.ReadOnly = true;
            // 
            // ColumnName
            // 
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnProtect
            // 
            resources.ApplyResources(this.ColumnProtect, "ColumnProtect");
            this.ColumnProtect.Name = "ColumnProtect";
            this.ColumnProtect.ReadOnly = true;
            // 
            // ColumnValue
            // 
            resources.ApplyResources(this.ColumnValue, "ColumnValue");
            this.ColumnValue.Name = "ColumnValue";
            this.ColumnValue.ReadOnly = true;
            // 
            // ColumnAngle
            // 
            resources.ApplyResources(this.ColumnAngle, "ColumnAngle");
            this.ColumnAngle.Name = "ColumnAngle";
            this.ColumnAngle.ReadOnly = true;
            // 
            // ColumnNoGraph
            // 
            this.ColumnNoGraph.DisplayStyleForCurrentCellOnly = true;
            resources.ApplyResources(this.ColumnNoGraph, "ColumnNoGraph");
            this.ColumnNoGraph.Items.AddRange(new object[] {
                "(none)",
                "graphic #1",
                "graphic #2",
                "graphic #3",
                "graphic #4"});
            this.ColumnNoGraph.Name = "ColumnNoGraph";
            // 
            // ColumnColor
            // 
            resources.ApplyResources(this.ColumnColor, "ColumnColor");
            this.ColumnColor.Name = "ColumnColor";
            this.ColumnColor.Text = "...";
            // 
            // VectorChannelsForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewChanells);
            this.DockAreas = DockAreas.DockRight | DockAreas.DockBottom;
            this.Name = "VectorChannelsForm2";
            this.FormClosing += new FormClosingEventHandler(this.VectorChannelsForm_FormClosing);
            ((ISupportInitialize)(this.dataGridViewChanells)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
