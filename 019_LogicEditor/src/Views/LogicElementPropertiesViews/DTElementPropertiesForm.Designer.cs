namespace LogicEditor.Views.LogicElementPropertiesViews
{
    partial class DTElementPropertiesForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(DTElementPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.logicElementOwningProtectEditor = new LogicEditor.Views.LogicElementPropertiesViews.LogicElementOwningProtectEditor();
            this.cmbBxDTType = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxUstavka = new System.Windows.Forms.TextBox();
            this.labelUstavka = new System.Windows.Forms.Label();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn4 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panelControl.SuspendLayout();
            this.panelData.SuspendLayout();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            this.groupBoxInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelData
            // 
            this.panelData.Controls.Add(this.tableLayoutPanel1);
            this.panelData.Controls.Add(this.logicElementOwningProtectEditor);
            this.panelData.Controls.Add(this.cmbBxDTType);
            this.panelData.Controls.Add(this.label1);
            this.panelData.Controls.Add(this.textBoxUstavka);
            this.panelData.Controls.Add(this.labelUstavka);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // logicElementOwningProtectEditor
            // 
            resources.ApplyResources(this.logicElementOwningProtectEditor, "logicElementOwningProtectEditor");
            this.logicElementOwningProtectEditor.Name = "logicElementOwningProtectEditor";
            // 
            // cmbBxDTType
            // 
            resources.ApplyResources(this.cmbBxDTType, "cmbBxDTType");
            this.cmbBxDTType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxDTType.FormattingEnabled = true;
            this.cmbBxDTType.Items.AddRange(new object[] {
            resources.GetString("cmbBxDTType.Items"),
            resources.GetString("cmbBxDTType.Items1")});
            this.cmbBxDTType.Name = "cmbBxDTType";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxUstavka
            // 
            resources.ApplyResources(this.textBoxUstavka, "textBoxUstavka");
            this.textBoxUstavka.Name = "textBoxUstavka";
            this.textBoxUstavka.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxUstavka_Validating);
            // 
            // labelUstavka
            // 
            resources.ApplyResources(this.labelUstavka, "labelUstavka");
            this.labelUstavka.Name = "labelUstavka";
            // 
            // groupBoxOutputs
            // 
            this.groupBoxOutputs.Controls.Add(this.dataGridViewOutputs);
            resources.ApplyResources(this.groupBoxOutputs, "groupBoxOutputs");
            this.groupBoxOutputs.Name = "groupBoxOutputs";
            this.groupBoxOutputs.TabStop = false;
            // 
            // dataGridViewOutputs
            // 
            this.dataGridViewOutputs.AllowUserToAddRows = false;
            this.dataGridViewOutputs.AllowUserToDeleteRows = false;
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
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
            // ColumnOutLabel
            // 
            this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
            // 
            // groupBoxInputs
            // 
            this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.TabStop = false;
            // 
            // dataGridViewInputs
            // 
            this.dataGridViewInputs.AllowUserToAddRows = false;
            this.dataGridViewInputs.AllowUserToDeleteRows = false;
            this.dataGridViewInputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnInNumber,
            this.ColumnLabel});
            resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
            this.dataGridViewInputs.Name = "dataGridViewInputs";
            // 
            // ColumnInNumber
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
            this.ColumnInNumber.Name = "ColumnInNumber";
            this.ColumnInNumber.ReadOnly = true;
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
            // dataGridViewTextBoxColumn1
            // 
            this.dataGridViewTextBoxColumn1.Frozen = true;
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            this.dataGridViewTextBoxColumn2.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // dataGridViewTextBoxColumn3
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
            this.dataGridViewTextBoxColumn3.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn4
            // 
            this.dataGridViewTextBoxColumn4.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn4, "dataGridViewTextBoxColumn4");
            this.dataGridViewTextBoxColumn4.Name = "dataGridViewTextBoxColumn4";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.groupBoxOutputs, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxInputs, 0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // DTElementPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "DTElementPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.panelControl.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.tableLayoutPanel1.ResumeLayout(false);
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
        private System.Windows.Forms.TextBox textBoxUstavka;
        private System.Windows.Forms.Label labelUstavka;
        private System.Windows.Forms.ComboBox cmbBxDTType;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn4;
        private LogicElementOwningProtectEditor logicElementOwningProtectEditor;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
