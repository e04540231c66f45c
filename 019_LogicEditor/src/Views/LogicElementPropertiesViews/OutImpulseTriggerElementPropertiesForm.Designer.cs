namespace LogicEditor.Views.LogicElementPropertiesViews
{
    partial class OutImpulseTriggerElementPropertiesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OutImpulseTriggerElementPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutputMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelControl = new System.Windows.Forms.Panel();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn5 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn6 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelData.SuspendLayout();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            this.groupBoxInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.groupBoxOutputs);
            this.panelData.Controls.Add(this.groupBoxInputs);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // groupBoxOutputs
            // 
            resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
            this.groupBoxOutputs.Controls.Add(this.dataGridViewOutputs);
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.TabStop = false;
            // 
            // dataGridViewOutputs
            // 
            this.dataGridViewOutputs.AllowUserToAddRows = false;
            this.dataGridViewOutputs.AllowUserToDeleteRows = false;
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.ColumnOutputMode,
            this.ColumnOutLabel});
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            // 
            // ColumnOutNumber
            // 
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle1;
            this.ColumnOutNumber.Frozen = true;
            resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
            this.ColumnOutNumber.Name = "ColumnOutNumber";
            this.ColumnOutNumber.ReadOnly = true;
            // 
            // ColumnOutputMode
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutputMode.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnOutputMode, "ColumnOutputMode");
            this.ColumnOutputMode.Name = "ColumnOutputMode";
            this.ColumnOutputMode.ReadOnly = true;
            this.ColumnOutputMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnOutputMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnOutLabel
            // 
            this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
            // 
            // groupBoxInputs
            // 
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.TabStop = false;
            // 
            // dataGridViewInputs
            // 
            this.dataGridViewInputs.AllowUserToAddRows = false;
            this.dataGridViewInputs.AllowUserToDeleteRows = false;
            this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnMode,
            this.ColumnLabel});
            resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
            this.dataGridViewInputs.Name = "dataGridViewInputs";
            this.dataGridViewInputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewInputs_RowsAdded);
            this.dataGridViewInputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewInputs_UserDeletingRow);
            // 
            // ColumnInNumber
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle3;
            resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
            this.ColumnInNumber.Name = "ColumnInNumber";
            this.ColumnInNumber.ReadOnly = true;
            // 
            // ColumnMode
            // 
            resources.ApplyResources(this.ColumnMode, "ColumnMode");
            this.ColumnMode.Name = "ColumnMode";
            this.ColumnMode.Resizable = System.Windows.Forms.DataGridViewTriState.True;
            this.ColumnMode.SortMode = System.Windows.Forms.DataGridViewColumnSortMode.Automatic;
            // 
            // ColumnLabel
            // 
            this.ColumnLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnLabel, "ColumnLabel");
            this.ColumnLabel.Name = "ColumnLabel";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            this.dataGridViewTextBoxColumn2.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            // 
            // dataGridViewTextBoxColumn4
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            this.dataGridViewTextBoxColumn4.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn5
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn5, "dataGridViewTextBoxColumn5");
            this.dataGridViewTextBoxColumn5.Name = "dataGridViewTextBoxColumn5";
            // 
            // dataGridViewTextBoxColumn6
            // 
            this.dataGridViewTextBoxColumn6.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn6, "dataGridViewTextBoxColumn6");
            this.dataGridViewTextBoxColumn6.Name = "dataGridViewTextBoxColumn6";
            // 
            // OutImpulseTriggerElementPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "OutImpulseTriggerElementPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommonElementPropertiesForm_FormClosing);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.panelControl.ResumeLayout(false);
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Label labelName;
        private System.Windows.Forms.TextBox textBoxName;
        private System.Windows.Forms.GroupBox groupBoxInputs;
        private System.Windows.Forms.GroupBox groupBoxOutputs;
        private System.Windows.Forms.DataGridView dataGridViewOutputs;
        private System.Windows.Forms.DataGridView dataGridViewInputs;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn5;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn6;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnOutputMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
    }
}
