namespace LogicEditor.Views.LogicElementPropertiesViews
{
    partial class ReceptionChainsPropertiesForm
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
            this.components = new System.ComponentModel.Container();
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ReceptionChainsPropertiesForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle2 = new System.Windows.Forms.DataGridViewCellStyle();
            this.contextMenuStripPrc = new System.Windows.Forms.ContextMenuStrip(this.components);
            this.toolStripMenuItemAutoForm = new System.Windows.Forms.ToolStripMenuItem();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn3 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelData = new System.Windows.Forms.Panel();
            this.numericUpDownOutputCount = new System.Windows.Forms.NumericUpDown();
            this.labelCount = new System.Windows.Forms.Label();
            this.labelReceptionElementType = new System.Windows.Forms.Label();
            this.comboBoxReceptionElementType = new System.Windows.Forms.ComboBox();
            this.numericUpDownWord = new System.Windows.Forms.NumericUpDown();
            this.labelWord = new System.Windows.Forms.Label();
            this.textBoxLabelsString = new System.Windows.Forms.TextBox();
            this.groupBoxOutputs = new System.Windows.Forms.GroupBox();
            this.dataGridViewOutputs = new System.Windows.Forms.DataGridView();
            this.ColumnOutNumber = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.BitNumberColumn = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutputName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnOutLabel = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.textBoxName = new System.Windows.Forms.TextBox();
            this.labelName = new System.Windows.Forms.Label();
            this.panelControl = new System.Windows.Forms.Panel();
            this.contextMenuStripPrc.SuspendLayout();
            this.panelData.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutputCount)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWord)).BeginInit();
            this.groupBoxOutputs.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).BeginInit();
            this.panelControl.SuspendLayout();
            this.SuspendLayout();
            // 
            // contextMenuStripPrc
            // 
            this.contextMenuStripPrc.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripMenuItemAutoForm});
            this.contextMenuStripPrc.Name = "contextMenuStripPrc";
            resources.ApplyResources(this.contextMenuStripPrc, "contextMenuStripPrc");
            this.contextMenuStripPrc.Opening += new System.ComponentModel.CancelEventHandler(this.contextMenuStripPrc_Opening);
            // 
            // toolStripMenuItemAutoForm
            // 
            this.toolStripMenuItemAutoForm.Name = "toolStripMenuItemAutoForm";
            resources.ApplyResources(this.toolStripMenuItemAutoForm, "toolStripMenuItemAutoForm");
            this.toolStripMenuItemAutoForm.Click += new System.EventHandler(this.toolStripMenuItemAutoForm_Click);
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
            // 
            // dataGridViewTextBoxColumn3
            // 
            this.dataGridViewTextBoxColumn3.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.dataGridViewTextBoxColumn3, "dataGridViewTextBoxColumn3");
            this.dataGridViewTextBoxColumn3.Name = "dataGridViewTextBoxColumn3";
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
            this.panelData.Controls.Add(this.numericUpDownOutputCount);
            this.panelData.Controls.Add(this.labelCount);
            this.panelData.Controls.Add(this.labelReceptionElementType);
            this.panelData.Controls.Add(this.comboBoxReceptionElementType);
            this.panelData.Controls.Add(this.numericUpDownWord);
            this.panelData.Controls.Add(this.labelWord);
            this.panelData.Controls.Add(this.textBoxLabelsString);
            this.panelData.Controls.Add(this.groupBoxOutputs);
            this.panelData.Controls.Add(this.textBoxName);
            this.panelData.Controls.Add(this.labelName);
            resources.ApplyResources(this.panelData, "panelData");
            this.panelData.Name = "panelData";
            // 
            // numericUpDownOutputCount
            // 
            resources.ApplyResources(this.numericUpDownOutputCount, "numericUpDownOutputCount");
            this.numericUpDownOutputCount.Maximum = new decimal(new int[] {
            100000,
            0,
            0,
            0});
            this.numericUpDownOutputCount.Name = "numericUpDownOutputCount";
            this.numericUpDownOutputCount.ValueChanged += new System.EventHandler(this.numericUpDownOutputCount_ValueChanged);
            // 
            // labelCount
            // 
            resources.ApplyResources(this.labelCount, "labelCount");
            this.labelCount.Name = "labelCount";
            // 
            // labelReceptionElementType
            // 
            resources.ApplyResources(this.labelReceptionElementType, "labelReceptionElementType");
            this.labelReceptionElementType.Name = "labelReceptionElementType";
            // 
            // comboBoxReceptionElementType
            // 
            resources.ApplyResources(this.comboBoxReceptionElementType, "comboBoxReceptionElementType");
            this.comboBoxReceptionElementType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxReceptionElementType.FormattingEnabled = true;
            this.comboBoxReceptionElementType.Name = "comboBoxReceptionElementType";
            this.comboBoxReceptionElementType.SelectedIndexChanged += new System.EventHandler(this.comboBoxReceptionElementType_SelectedIndexChanged);
            // 
            // numericUpDownWord
            // 
            resources.ApplyResources(this.numericUpDownWord, "numericUpDownWord");
            this.numericUpDownWord.Name = "numericUpDownWord";
            // 
            // labelWord
            // 
            resources.ApplyResources(this.labelWord, "labelWord");
            this.labelWord.Name = "labelWord";
            // 
            // textBoxLabelsString
            // 
            resources.ApplyResources(this.textBoxLabelsString, "textBoxLabelsString");
            this.textBoxLabelsString.Name = "textBoxLabelsString";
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
            resources.ApplyResources(this.dataGridViewOutputs, "dataGridViewOutputs");
            this.dataGridViewOutputs.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnOutNumber,
            this.BitNumberColumn,
            this.ColumnOutputName,
            this.ColumnOutLabel});
            this.dataGridViewOutputs.ContextMenuStrip = this.contextMenuStripPrc;
            this.dataGridViewOutputs.Name = "dataGridViewOutputs";
            this.dataGridViewOutputs.CellValueChanged += new System.Windows.Forms.DataGridViewCellEventHandler(this.dataGridViewOutputs_CellValueChanged);
            this.dataGridViewOutputs.RowsAdded += new System.Windows.Forms.DataGridViewRowsAddedEventHandler(this.dataGridViewOutputs_RowsAdded);
            this.dataGridViewOutputs.UserDeletingRow += new System.Windows.Forms.DataGridViewRowCancelEventHandler(this.dataGridViewOutputs_UserDeletingRow);
            this.dataGridViewOutputs.Leave += new System.EventHandler(this.dataGridViewOutputs_Leave);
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
            // BitNumberColumn
            // 
            resources.ApplyResources(this.BitNumberColumn, "BitNumberColumn");
            this.BitNumberColumn.Name = "BitNumberColumn";
            // 
            // ColumnOutputName
            // 
            dataGridViewCellStyle2.BackColor = System.Drawing.SystemColors.ControlLight;
            this.ColumnOutputName.DefaultCellStyle = dataGridViewCellStyle2;
            resources.ApplyResources(this.ColumnOutputName, "ColumnOutputName");
            this.ColumnOutputName.Name = "ColumnOutputName";
            this.ColumnOutputName.ReadOnly = true;
            // 
            // ColumnOutLabel
            // 
            this.ColumnOutLabel.AutoSizeMode = System.Windows.Forms.DataGridViewAutoSizeColumnMode.Fill;
            resources.ApplyResources(this.ColumnOutLabel, "ColumnOutLabel");
            this.ColumnOutLabel.Name = "ColumnOutLabel";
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
            // ReceptionChainsPropertiesForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelData);
            this.Controls.Add(this.panelControl);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ReceptionChainsPropertiesForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.contextMenuStripPrc.ResumeLayout(false);
            this.panelData.ResumeLayout(false);
            this.panelData.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOutputCount)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownWord)).EndInit();
            this.groupBoxOutputs.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewOutputs)).EndInit();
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
        private System.Windows.Forms.GroupBox groupBoxOutputs;
        private System.Windows.Forms.DataGridView dataGridViewOutputs;
        private System.Windows.Forms.Label labelWord;
        private System.Windows.Forms.TextBox textBoxLabelsString;
        private System.Windows.Forms.NumericUpDown numericUpDownWord;
        private System.Windows.Forms.Label labelReceptionElementType;
        private System.Windows.Forms.ComboBox comboBoxReceptionElementType;
        private System.Windows.Forms.NumericUpDown numericUpDownOutputCount;
        private System.Windows.Forms.Label labelCount;
        private System.Windows.Forms.ContextMenuStrip contextMenuStripPrc;
        private System.Windows.Forms.ToolStripMenuItem toolStripMenuItemAutoForm;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn3;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutNumber;
        private System.Windows.Forms.DataGridViewTextBoxColumn BitNumberColumn;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutputName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnOutLabel;
    }
}
