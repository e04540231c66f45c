namespace LogicEditor.Views.LogicElementPropertiesViews {
    partial class CommonElementPropertiesForm {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CommonElementPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle3 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.labelName = new System.Windows.Forms.Label();
            this.labelElemName = new System.Windows.Forms.Label();
            this.groupBoxInputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewInputs = new System.Windows.Forms.DataGridView();
            this.ColumnInNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxElemName = new System.Windows.Forms.TextBox();
            this.labelCommonElementType = new System.Windows.Forms.Label();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.comboBoxCommonElemTypes = new System.Windows.Forms.ComboBox();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutputMode = new System.Windows.Forms.DataGridViewComboBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelControl.SuspendLayout();
            this.panelData.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.groupBoxInputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).BeginInit();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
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
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.labelName, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.labelElemName, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxInputs, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxElemName, 1, 2);
            this.tableLayoutPanel1.Controls.Add(this.labelCommonElementType, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.textBoxName, 1, 0);
            this.tableLayoutPanel1.Controls.Add(this.comboBoxCommonElemTypes, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.groupBoxOutputs, 0, 4);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // labelName
            // 
            resources.ApplyResources(this.labelName, "labelName");
            this.labelName.Name = "labelName";
            // 
            // labelElemName
            // 
            resources.ApplyResources(this.labelElemName, "labelElemName");
            this.labelElemName.Name = "labelElemName";
            // 
            // groupBoxInputs
            // 
            resources.ApplyResources(this.groupBoxInputs, "groupBoxInputs");
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxInputs, 2);
            this.groupBoxInputs.Controls.Add(this.dataGridViewInputs);
            this.groupBoxInputs.Name = "groupBoxInputs";
            this.groupBoxInputs.TabStop = false;
            // 
            // dataGridViewInputs
            // 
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
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnInNumber.DefaultCellStyle = dataGridViewCellStyle1;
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
            // textBoxElemName
            // 
            resources.ApplyResources(this.textBoxElemName, "textBoxElemName");
            this.textBoxElemName.Name = "textBoxElemName";
            // 
            // labelCommonElementType
            // 
            resources.ApplyResources(this.labelCommonElementType, "labelCommonElementType");
            this.labelCommonElementType.Name = "labelCommonElementType";
            // 
            // textBoxName
            // 
            resources.ApplyResources(this.textBoxName, "textBoxName");
            this.textBoxName.Name = "textBoxName";
            // 
            // comboBoxCommonElemTypes
            // 
            resources.ApplyResources(this.comboBoxCommonElemTypes, "comboBoxCommonElemTypes");
            this.comboBoxCommonElemTypes.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxCommonElemTypes.FormattingEnabled = true;
            this.comboBoxCommonElemTypes.Name = "comboBoxCommonElemTypes";
            // 
            // groupBoxOutputs
            // 
            this.tableLayoutPanel1.SetColumnSpan(this.groupBoxOutputs, 2);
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
            this.ColumnOutputMode,
            this.ColumnOutLabel});
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            // 
            // ColumnOutNumber
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutNumber.DefaultCellStyle = dataGridViewCellStyle2;
            this.ColumnOutNumber.Frozen = true;
            resources.ApplyResources(this.ColumnOutNumber, "ColumnOutNumber");
            this.ColumnOutNumber.Name = "ColumnOutNumber";
            this.ColumnOutNumber.ReadOnly = true;
            // 
            // ColumnOutputMode
            // 
            dataGridViewCellStyle3.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutputMode.DefaultCellStyle = dataGridViewCellStyle3;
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
            // CommonElementPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CommonElementPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CommonElementPropertiesForm_FormClosing);
            this.panelControl.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.groupBoxInputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewInputs)).EndInit();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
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
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnOutputMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
        private System.Windows.Forms.DataGridView dataGridViewInputs;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnInNumber;
        private System.Windows.Forms.DataGridViewComboBoxColumn ColumnMode;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabel;
        private System.Windows.Forms.Label labelCommonElementType;
        private System.Windows.Forms.ComboBox comboBoxCommonElemTypes;
        private System.Windows.Forms.TextBox textBoxElemName;
        private System.Windows.Forms.Label labelElemName;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
    }
}
