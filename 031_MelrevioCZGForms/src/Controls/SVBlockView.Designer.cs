namespace Melrevio.CZGForms.Controls {
    partial class SVBlockView {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if(disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent() {
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SVBlockView));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.toolStrip = new System.Windows.Forms.ToolStrip();
            this.tsbAdd = new System.Windows.Forms.ToolStripButton();
            this.tsbDel = new System.Windows.Forms.ToolStripButton();
            this.dataGridView = new System.Windows.Forms.DataGridView();
            this.colAsduNo = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colSVID = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.colMAC = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.clmnSliceCount = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSelectID = new System.Windows.Forms.DataGridViewButtonColumn();
            this.colDataSet = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.colSelectDataSet = new System.Windows.Forms.DataGridViewButtonColumn();
            this.contextMenuStrip1 = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemCopy = new System.Windows.Forms.ToolStripMenuItem();
            this.toolStripMenuItemPaste = new System.Windows.Forms.ToolStripMenuItem();
            this.actCopy = new Crad.Windows.Forms.Actions.Action();
            this.actPaste = new Crad.Windows.Forms.Actions.Action();
            this.toolStrip.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).BeginInit();
            this.contextMenuStrip1.SuspendLayout();
            this.SuspendLayout();
            // 
            // toolStrip
            // 
            this.toolStrip.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.tsbAdd,
            this.tsbDel});
            resources.ApplyResources(this.toolStrip, "toolStrip");
            this.toolStrip.Name = "toolStrip";
            // 
            // tsbAdd
            // 
            this.tsbAdd.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.tsbAdd.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            resources.ApplyResources(this.tsbAdd, "tsbAdd");
            this.tsbAdd.Name = "tsbAdd";
            this.tsbAdd.Click += new System.EventHandler(this.tsbAdd_Click);
            // 
            // tsbDel
            // 
            this.tsbDel.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            resources.ApplyResources(this.tsbDel, "tsbDel");
            this.tsbDel.Image = global::Melrevio.CZGForms.Properties.Resources.Delete;
            this.tsbDel.Name = "tsbDel";
            this.tsbDel.Click += new System.EventHandler(this.tsbDel_Click);
            // 
            // dataGridView
            // 
            this.dataGridView.AllowUserToAddRows = false;
            this.dataGridView.AllowUserToDeleteRows = false;
            this.dataGridView.ClipboardCopyMode = System.Windows.Forms.DataGridViewClipboardCopyMode.EnableWithoutHeaderText;
            this.dataGridView.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridView.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.colAsduNo,
            this.colSVID,
            this.colMAC,
            this.clmnSliceCount,
            this.colSelectID,
            this.colDataSet,
            this.colSelectDataSet});
            this.dataGridView.ContextMenuStrip = this.contextMenuStrip1;
            resources.ApplyResources(this.dataGridView, "dataGridView");
            this.dataGridView.MultiSelect = false;
            this.dataGridView.Name = "dataGridView";
            this.dataGridView.SelectionMode = System.Windows.Forms.DataGridViewSelectionMode.CellSelect;
            this.dataGridView.CellClick += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellClick);
            this.dataGridView.CellEndEdit += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridView_CellEndEdit);
            this.dataGridView.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridView_CellValidating);
            this.dataGridView.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridView_DataError);
            this.dataGridView.SelectionChanged += new System.EventHandler(this.dataGridView_SelectionChanged);
            // 
            // colAsduNo
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.colAsduNo.DefaultCellStyle = dataGridViewCellStyle1;
            this.colAsduNo.Frozen = true;
            resources.ApplyResources(this.colAsduNo, "colAsduNo");
            this.colAsduNo.Name = "colAsduNo";
            this.colAsduNo.ReadOnly = true;
            // 
            // colSVID
            // 
            resources.ApplyResources(this.colSVID, "colSVID");
            this.colSVID.Name = "colSVID";
            // 
            // colMAC
            // 
            resources.ApplyResources(this.colMAC, "colMAC");
            this.colMAC.Name = "colMAC";
            // 
            // clmnSliceCount
            // 
            this.clmnSliceCount.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.clmnSliceCount, "clmnSliceCount");
            this.clmnSliceCount.Name = "clmnSliceCount";
            this.clmnSliceCount.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            // 
            // colSelectID
            // 
            dataGridViewCellStyle2.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle2.NullValue = "...";
            this.colSelectID.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.colSelectID, "colSelectID");
            this.colSelectID.Name = "colSelectID";
            this.colSelectID.Text = "...";
            // 
            // colDataSet
            // 
            this.colDataSet.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.colDataSet, "colDataSet");
            this.colDataSet.Name = "colDataSet";
            // 
            // colSelectDataSet
            // 
            dataGridViewCellStyle3.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleCenter;
            dataGridViewCellStyle3.NullValue = "...";
            this.colSelectDataSet.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.colSelectDataSet, "colSelectDataSet");
            this.colSelectDataSet.Name = "colSelectDataSet";
            this.colSelectDataSet.Text = "...";
            // 
            // contextMenuStrip1
            // 
            this.contextMenuStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemCopy,
            this.toolStripMenuItemPaste});
            this.contextMenuStrip1.Name = "contextMenuStrip1";
            resources.ApplyResources(this.contextMenuStrip1, "contextMenuStrip1");
            // 
            // toolStripMenuItemCopy
            // 
            this.toolStripMenuItemCopy.Name = "toolStripMenuItemCopy";
            resources.ApplyResources(this.toolStripMenuItemCopy, "toolStripMenuItemCopy");
            this.toolStripMenuItemCopy.Click += new System.EventHandler(this.actCopy_Execute);
            // 
            // toolStripMenuItemPaste
            // 
            this.toolStripMenuItemPaste.Name = "toolStripMenuItemPaste";
            resources.ApplyResources(this.toolStripMenuItemPaste, "toolStripMenuItemPaste");
            this.toolStripMenuItemPaste.Click += new System.EventHandler(this.actPaste_Execute);
            // 
            // actCopy
            // 
            resources.ApplyResources(this.actCopy, "actCopy");
            this.actCopy.Execute += new System.EventHandler(this.actCopy_Execute);
            this.actCopy.Update += new System.EventHandler(this.actCopy_Update);
            // 
            // actPaste
            // 
            resources.ApplyResources(this.actPaste, "actPaste");
            this.actPaste.Execute += new System.EventHandler(this.actPaste_Execute);
            // 
            // SVBlockView
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridView);
            this.Controls.Add(this.toolStrip);
            this.Name = "SVBlockView";
            this.toolStrip.ResumeLayout(false);
            this.toolStrip.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridView)).EndInit();
            this.contextMenuStrip1.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.ToolStrip toolStrip;
        private System.Windows.Forms.ToolStripButton tsbAdd;
        private System.Windows.Forms.ToolStripButton tsbDel;
        private System.Windows.Forms.DataGridView dataGridView;
        private System.Windows.Forms.ContextMenuStrip contextMenuStrip1;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemCopy;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemPaste;
        private Crad.Windows.Forms.Actions.Action actCopy;
        private Crad.Windows.Forms.Actions.Action actPaste;
        private System.Windows.Forms.DataGridViewTextBoxColumn colAsduNo;
        private System.Windows.Forms.DataGridViewTextBoxColumn colSVID;
        private System.Windows.Forms.DataGridViewTextBoxColumn colMAC;
        private System.Windows.Forms.DataGridViewComboBoxColumn clmnSliceCount;
        private System.Windows.Forms.DataGridViewButtonColumn colSelectID;
        private System.Windows.Forms.DataGridViewComboBoxColumn colDataSet;
        private System.Windows.Forms.DataGridViewButtonColumn colSelectDataSet;
    }
}
