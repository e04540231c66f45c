namespace LogicEditor
{
    partial class ElementPropertiesForm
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
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ElementPropertiesForm));
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
			System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
			this.buttonOK = new System.Windows.Forms.Button();
			this.buttonCancel = new System.Windows.Forms.Button();
			this.panelData = new System.Windows.Forms.Panel();
			this.comboBoxCommonElemTypes = new System.Windows.Forms.ComboBox();
			this.labelCommonElementType = new System.Windows.Forms.Label();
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
			this.panelControl = new System.Windows.Forms.Panel();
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
			this.panelData.Controls.Add(this.comboBoxCommonElemTypes);
			this.panelData.Controls.Add(this.labelCommonElementType);
			this.panelData.Controls.Add(this.groupBoxOutputs);
			this.panelData.Controls.Add(this.groupBoxInputs);
			this.panelData.Controls.Add(this.textBoxName);
			this.panelData.Controls.Add(this.labelName);
			resources.ApplyResources(this.panelData, "panelData");
			this.panelData.Name = "panelData";
			// 
			// comboBoxCommonElemTypes
			// 
			resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
			this.comboBoxCommonElemTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxCommonElemTypes.FormattingEnabled = true;
			this.comboBoxCommonElemTypes.Name = "comboBoxCommonElemTypes";
			// 
			// labelCommonElementType
			// 
			resources.ApplyResources(this.labelCommonElementType, "labelCommonElementType");
			this.labelCommonElementType.Name = "labelCommonElementType";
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
            this.ColumnOutLabel});
			resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
			this.dataGridViewOutputs.Name = "dataGridViewOutputs";
			dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle1;
			this.ColumnOutNumber.Frozen = true;
			resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
			this.ColumnOutNumber.Name = "ColumnOutNumber";
			this.ColumnOutNumber.ReadOnly = true;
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
            this.ColumnLabel});
			resources.ApplyResources(this.dataGridViewInputs, "dataGridViewInputs");
			this.dataGridViewInputs.Name = "dataGridViewInputs";
			dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
			this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle2;
			resources.ApplyResources(this.ColumnInNumber, "ColumnInNumber");
			this.ColumnInNumber.Name = "ColumnInNumber";
			this.ColumnInNumber.ReadOnly = true;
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
			// ElementPropertiesForm
			// 
			this.AcceptButton = this.buttonOK;
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.panelData);
			this.Controls.Add(this.panelControl);
			this.KeyPreview = true;
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "ElementPropertiesForm";
			this.ShowIcon = false;
			this.ShowInTaskbar = false;
			this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.ElementPropertiesForm_FormClosing);
			this.Shown += new System.EventHandler(this.ElementPropertiesForm_Shown);
			this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.ElementPropertiesForm_KeyDown);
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

        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.DataGridView dataGridViewOutputs;
        private System.Windows.Forms.DataGridView dataGridViewInputs;
        private System.Windows.Forms.Panel panelControl;

        protected System.Windows.Forms.ComboBox comboBoxCommonElemTypes;
        protected System.Windows.Forms.Label labelCommonElementType;
        protected System.Windows.Forms.GroupBox groupBoxOutputs;
        protected System.Windows.Forms.GroupBox groupBoxInputs;
        protected System.Windows.Forms.TextBox textBoxName;
        protected System.Windows.Forms.Label labelName;
        protected System.Windows.Forms.Panel panelData;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
    }
}
