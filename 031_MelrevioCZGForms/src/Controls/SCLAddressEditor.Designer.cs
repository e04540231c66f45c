namespace Melrevio.CZGForms.Controls
{
    partial class SCLAddressEditor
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SCLAddressEditor));
            this.dataGridViewPNodes = new System.Windows.Forms.DataGridView();
            this.TypeColumn = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ValueColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.toolStrip1 = new System.Windows.Forms.ToolStrip();
            this.toolStripButton1 = new System.Windows.Forms.ToolStripButton();
            this.toolStripButton2 = new System.Windows.Forms.ToolStripButton();
            this.actList = new Crad.Windows.Forms.Actions.ActionList(this.components);
            this.actAdd = new Crad.Windows.Forms.Actions.Action();
            this.actRemove = new Crad.Windows.Forms.Actions.Action();
            this.dataGridViewComboBoxColumn1 = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPNodes)).BeginInit();
            this.toolStrip1.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).BeginInit();
            this.SuspendLayout();
            // 
            // dataGridViewPNodes
            // 
            resources.ApplyResources(this.dataGridViewPNodes, "dataGridViewPNodes");
            this.dataGridViewPNodes.AllowUserToAddRows = false;
            this.dataGridViewPNodes.AllowUserToDeleteRows = false;
            this.dataGridViewPNodes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewPNodes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.TypeColumn,
            this.ValueColumn});
            this.dataGridViewPNodes.Name = "dataGridViewPNodes";
            this.dataGridViewPNodes.DataError += new System.Windows.Forms.DataGridViewDataErrorEventHandler(this.dataGridViewPNodes_DataError);
            // 
            // TypeColumn
            // 
            this.TypeColumn.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.TypeColumn, "TypeColumn");
            this.TypeColumn.Name = "TypeColumn";
            // 
            // ValueColumn
            // 
            resources.ApplyResources(this.ValueColumn, "ValueColumn");
            this.ValueColumn.Name = "ValueColumn";
            // 
            // toolStrip1
            // 
            resources.ApplyResources(this.toolStrip1, "toolStrip1");
            this.toolStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripButton1,
            this.toolStripButton2});
            this.toolStrip1.Name = "toolStrip1";
            // 
            // toolStripButton1
            // 
            resources.ApplyResources(this.toolStripButton1, "toolStripButton1");
            this.actList.SetAction(this.toolStripButton1, this.actAdd);
            this.toolStripButton1.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton1.Image = global::Melrevio.CZGForms.Properties.Resources.AddPlus;
            this.toolStripButton1.Name = "toolStripButton1";
            // 
            // toolStripButton2
            // 
            resources.ApplyResources(this.toolStripButton2, "toolStripButton2");
            this.actList.SetAction(this.toolStripButton2, this.actRemove);
            this.toolStripButton2.DisplayStyle = System.Windows.Forms.ToolStripItemDisplayStyle.Image;
            this.toolStripButton2.Image = global::Melrevio.CZGForms.Properties.Resources.Wrong;
            this.toolStripButton2.Name = "toolStripButton2";
            // 
            // actList
            // 
            this.actList.Actions.Add(this.actAdd);
            this.actList.Actions.Add(this.actRemove);
            this.actList.ContainerControl = null;
            // 
            // actAdd
            // 
            this.actAdd.Image = ((System.Drawing.Image)(resources.GetObject("actAdd.Image")));
            resources.ApplyResources(this.actAdd, "actAdd");
            this.actAdd.Execute += new System.EventHandler(this.actAdd_Execute);
            // 
            // actRemove
            // 
            this.actRemove.Image = ((System.Drawing.Image)(resources.GetObject("actRemove.Image")));
            resources.ApplyResources(this.actRemove, "actRemove");
            this.actRemove.Execute += new System.EventHandler(this.actRemove_Execute);
            this.actRemove.Update += new System.EventHandler(this.actRemove_Update);
            // 
            // dataGridViewComboBoxColumn1
            // 
            this.dataGridViewComboBoxColumn1.DisplayStyle = System.Windows.Forms.DataGridViewComboBoxDisplayStyle.ComboBox;
            resources.ApplyResources(this.dataGridViewComboBoxColumn1, "dataGridViewComboBoxColumn1");
            this.dataGridViewComboBoxColumn1.Name = "dataGridViewComboBoxColumn1";
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            // 
            // SCLAddressEditor
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.dataGridViewPNodes);
            this.Controls.Add(this.toolStrip1);
            Name = "SCLAddressEditor";
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewPNodes)).EndInit();
            this.toolStrip1.ResumeLayout(false);
            this.toolStrip1.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.actList)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.DataGridView dataGridViewPNodes;
        private System.Windows.Forms.ToolStrip toolStrip1;
        private System.Windows.Forms.ToolStripButton toolStripButton1;
        private System.Windows.Forms.ToolStripButton toolStripButton2;
        private System.Windows.Forms.DataGridViewComboBoxColumn TypeColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ValueColumn;
        private System.Windows.Forms.DataGridViewComboBoxColumn dataGridViewComboBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private Crad.Windows.Forms.Actions.ActionList actList;
        private Crad.Windows.Forms.Actions.Action actAdd;
        private Crad.Windows.Forms.Actions.Action actRemove;
    }
}
