namespace Melrevio.ARMForms.Switch
{
    partial class SwitchParamsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchParamsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.gbTestMode = new System.Windows.Forms.GroupBox();
            this.dataGridViewTestSettings = new System.Windows.Forms.DataGridView();
            this.ColumnName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnStartResource = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.gbSwitchResetSate = new System.Windows.Forms.GroupBox();
            this.dataGridViewResetState = new System.Windows.Forms.DataGridView();
            this.columnSwitchName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.columnResetState = new System.Windows.Forms.DataGridViewCheckBoxColumn();
            this.panel1 = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.gbTestMode.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTestSettings)).BeginInit();
            this.gbSwitchResetSate.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResetState)).BeginInit();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // gbTestMode
            // 
            resources.ApplyResources(this.gbTestMode, "gbTestMode");
            this.gbTestMode.Controls.Add(this.dataGridViewTestSettings);
            this.gbTestMode.Name = "gbTestMode";
            this.gbTestMode.TabStop = false;
            // 
            // dataGridViewTestSettings
            // 
            resources.ApplyResources(this.dataGridViewTestSettings, "dataGridViewTestSettings");
            this.dataGridViewTestSettings.AllowUserToAddRows = false;
            this.dataGridViewTestSettings.AllowUserToDeleteRows = false;
            this.dataGridViewTestSettings.AllowUserToResizeRows = false;
            this.dataGridViewTestSettings.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewTestSettings.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnName,
            this.ColumnStartResource});
            this.dataGridViewTestSettings.Name = "dataGridViewTestSettings";
            this.dataGridViewTestSettings.RowHeadersVisible = false;
            this.dataGridViewTestSettings.CellValidating += new System.Windows.Forms.DataGridViewCellValidatingEventHandler(this.dataGridViewTestSettings_CellValidating);
            // 
            // ColumnName
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Control;
            this.ColumnName.DefaultCellStyle = dataGridViewCellStyle1;
            resources.ApplyResources(this.ColumnName, "ColumnName");
            this.ColumnName.Name = "ColumnName";
            this.ColumnName.ReadOnly = true;
            // 
            // ColumnStartResource
            // 
            resources.ApplyResources(this.ColumnStartResource, "ColumnStartResource");
            this.ColumnStartResource.MaxInputLength = 8;
            this.ColumnStartResource.Name = "ColumnStartResource";
            // 
            // gbSwitchResetSate
            // 
            resources.ApplyResources(this.gbSwitchResetSate, "gbSwitchResetSate");
            this.gbSwitchResetSate.Controls.Add(this.dataGridViewResetState);
            this.gbSwitchResetSate.Name = "gbSwitchResetSate";
            this.gbSwitchResetSate.TabStop = false;
            // 
            // dataGridViewResetState
            // 
            resources.ApplyResources(this.dataGridViewResetState, "dataGridViewResetState");
            this.dataGridViewResetState.AllowUserToAddRows = false;
            this.dataGridViewResetState.AllowUserToDeleteRows = false;
            this.dataGridViewResetState.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewResetState.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.columnSwitchName,
            this.columnResetState});
            this.dataGridViewResetState.Name = "dataGridViewResetState";
            this.dataGridViewResetState.RowHeadersVisible = false;
            // 
            // columnSwitchName
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.Control;
            this.columnSwitchName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.columnSwitchName, "columnSwitchName");
            this.columnSwitchName.Name = "columnSwitchName";
            this.columnSwitchName.ReadOnly = true;
            // 
            // columnResetState
            // 
            resources.ApplyResources(this.columnResetState, "columnResetState");
            this.columnResetState.Name = "columnResetState";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.buttonOK);
            this.panel1.Controls.Add(this.buttonCancel);
            this.panel1.Name = "panel1";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // SwitchParamsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.gbSwitchResetSate);
            this.Controls.Add(this.gbTestMode);
            this.Controls.Add(this.panel1);
            this.Cursor = System.Windows.Forms.Cursors.Default;
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SwitchParamsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.SwitchParamsForm_Shown);
            this.gbTestMode.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewTestSettings)).EndInit();
            this.gbSwitchResetSate.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewResetState)).EndInit();
            this.panel1.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        private System.Windows.Forms.GroupBox gbTestMode;
        private System.Windows.Forms.DataGridView dataGridViewTestSettings;
        private System.Windows.Forms.GroupBox gbSwitchResetSate;
        private System.Windows.Forms.DataGridView dataGridViewResetState;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridViewTextBoxColumn columnSwitchName;
        private System.Windows.Forms.DataGridViewCheckBoxColumn columnResetState;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnStartResource;
    }
}
