namespace Melrevio.ARMForms.Controls
{
    partial class SwitchReportControl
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
            this.collapsablePanel = new Melrevio.CZGForms.Controls.CollapsablePanel();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.collapsablePanel.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.SuspendLayout();
            // 
            // collapsablePanel
            // 
            this.collapsablePanel.CollapsableHeight = 358;
            this.collapsablePanel.Collapsed = false;
            this.collapsablePanel.Controls.Add(this.dataGridView);
            this.collapsablePanel.Dock = System.Windows.Forms.DockStyle.Top;
            this.collapsablePanel.Location = new System.Drawing.Point(0, 0);
            this.collapsablePanel.Name = "collapsablePanel";
            this.collapsablePanel.Padding = new System.Windows.Forms.Padding(0);
            this.collapsablePanel.Size = new System.Drawing.Size(417, 358);
            this.collapsablePanel.TabIndex = 0;
            this.collapsablePanel.Title = "Title";
            this.collapsablePanel.Resize += new System.EventHandler(this.collapsablePanel_Resize);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.AllowUserToResizeRows = false;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Dock = System.Windows.Forms.DockStyle.Top;
            this.dataGridView.Location = new System.Drawing.Point(0, 20);
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.ReadOnly = true;
            this.dataGridView.Size = new System.Drawing.Size(417, 338);
            this.dataGridView.TabIndex = 1;
            this.dataGridView.CellStateChanged += new System.Windows.Forms.DataGridViewCellStateChangedEventHandler(this.dataGridView_CellStateChanged);
            this.dataGridView.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridView_RowsAdded);
            this.dataGridView.CellPainting += new System.Windows.Forms.DataGridViewCellPaintingEventHandler(this.dataGridView_CellPainting);
            this.dataGridView.CurrentCellChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            this.dataGridView.Resize += new System.EventHandler(this.dataGridView_Resize);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // SwitchReportControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.collapsablePanel);
            this.Name = "SwitchReportControl";
            this.Size = new System.Drawing.Size(417, 361);
            this.FontChanged += new System.EventHandler(this.SwitchReportControl_FontChanged);
            this.Resize += new System.EventHandler(this.collapsablePanel_Resize);
            this.collapsablePanel.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.ResumeLayout(false);

        }

        #endregion

        private Melrevio.CZGForms.Controls.CollapsablePanel collapsablePanel;
        private System.Windows.Forms.DataGridView dataGridView;
    }
}
