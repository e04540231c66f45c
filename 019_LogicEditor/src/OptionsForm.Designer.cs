namespace LogicEditor
{
    partial class OptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(OptionsForm));
            System.Windows.Forms.DataGridViewCellStyle dataGridViewCellStyle1 = new System.Windows.Forms.DataGridViewCellStyle();
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonOK = new System.Windows.Forms.Button();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.panelOptionsAll = new System.Windows.Forms.Panel();
            this.tabControlOptions = new System.Windows.Forms.TabControl();
            this.tabPageSchemeProperties = new System.Windows.Forms.TabPage();
            this.groupBoxGrid = new System.Windows.Forms.GroupBox();
            this.checkBoxUseGrid = new System.Windows.Forms.CheckBox();
            this.numericUpDownVerticalStep = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownHorizStep = new System.Windows.Forms.NumericUpDown();
            this.labelVertStep = new System.Windows.Forms.Label();
            this.labelHorizStep = new System.Windows.Forms.Label();
            this.groupBoxFonts = new System.Windows.Forms.GroupBox();
            this.buttonTextFont = new System.Windows.Forms.Button();
            this.buttonBlockFont = new System.Windows.Forms.Button();
            this.buttonConnectorFont = new System.Windows.Forms.Button();
            this.groupBoxColors = new System.Windows.Forms.GroupBox();
            this.buttonLineColor = new System.Windows.Forms.Button();
            this.buttonElementColor = new System.Windows.Forms.Button();
            this.buttonGridColor = new System.Windows.Forms.Button();
            this.labelLineColor = new System.Windows.Forms.Label();
            this.buttonBackColor = new System.Windows.Forms.Button();
            this.labelElementColor = new System.Windows.Forms.Label();
            this.labelGridColor = new System.Windows.Forms.Label();
            this.labelBackColor = new System.Windows.Forms.Label();
            this.tabPageAddressOptions = new System.Windows.Forms.TabPage();
            this.groupBoxVersion = new System.Windows.Forms.GroupBox();
            this.radioButtonVersion2 = new System.Windows.Forms.RadioButton();
            this.radioButtonVersion1 = new System.Windows.Forms.RadioButton();
            this.panel1 = new System.Windows.Forms.Panel();
            this.labelPIOBuffer = new System.Windows.Forms.Label();
            this.textBoxPIOBuffer = new System.Windows.Forms.TextBox();
            this.labelMatrixBuffer = new System.Windows.Forms.Label();
            this.textBoxMatrixBuffer = new System.Windows.Forms.TextBox();
            this.labelRecChainsBuffer = new System.Windows.Forms.Label();
            this.textBoxRecChainsBuffer = new System.Windows.Forms.TextBox();
            this.labelTempBuffer = new System.Windows.Forms.Label();
            this.textBoxTempBuffer = new System.Windows.Forms.TextBox();
            this.labelOutputsBufferDT = new System.Windows.Forms.Label();
            this.textBoxOutputsBufferDT = new System.Windows.Forms.TextBox();
            this.labelInputsBufferDT = new System.Windows.Forms.Label();
            this.textBoxInputsBufferDT = new System.Windows.Forms.TextBox();
            this.labelOutputsBuffer = new System.Windows.Forms.Label();
            this.textBoxOutputsBuffer = new System.Windows.Forms.TextBox();
            this.labelInputsBuffer = new System.Windows.Forms.Label();
            this.textBoxInputsBuffer = new System.Windows.Forms.TextBox();
            this.checkBoxUseRelatedAddresses = new System.Windows.Forms.CheckBox();
            this.tabPagePathes = new System.Windows.Forms.TabPage();
            this.textBoxLicense = new System.Windows.Forms.TextBox();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.textBoxDAT = new System.Windows.Forms.TextBox();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDAT = new System.Windows.Forms.Label();
            this.buttonLicense = new System.Windows.Forms.Button();
            this.buttonDAT = new System.Windows.Forms.Button();
            this.textBoxLZG = new System.Windows.Forms.TextBox();
            this.labelLZG = new System.Windows.Forms.Label();
            this.buttonLZG = new System.Windows.Forms.Button();
            this.textBoxCZG = new System.Windows.Forms.TextBox();
            this.labelCZG = new System.Windows.Forms.Label();
            this.buttonBrowseCZG = new System.Windows.Forms.Button();
            this.tabPageLogicBufferSizes = new System.Windows.Forms.TabPage();
            this.dataGridViewLogicBufferSizes = new System.Windows.Forms.DataGridView();
            this.colorDialog = new System.Windows.Forms.ColorDialog();
            this.fontDialog = new System.Windows.Forms.FontDialog();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.dataGridViewTextBoxColumn1 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.dataGridViewTextBoxColumn2 = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnBufferName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.ColumnCountWords = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.panelControl.SuspendLayout();
            this.panelOptionsAll.SuspendLayout();
            this.tabControlOptions.SuspendLayout();
            this.tabPageSchemeProperties.SuspendLayout();
            this.groupBoxGrid.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVerticalStep)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHorizStep)).BeginInit();
            this.groupBoxFonts.SuspendLayout();
            this.groupBoxColors.SuspendLayout();
            this.tabPageAddressOptions.SuspendLayout();
            this.groupBoxVersion.SuspendLayout();
            this.panel1.SuspendLayout();
            this.tabPagePathes.SuspendLayout();
            this.tabPageLogicBufferSizes.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogicBufferSizes)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Controls.Add(this.buttonOK);
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Name = "panelControl";
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            // 
            // panelOptionsAll
            // 
            resources.ApplyResources(this.panelOptionsAll, "panelOptionsAll");
            this.panelOptionsAll.Controls.Add(this.tabControlOptions);
            this.panelOptionsAll.Name = "panelOptionsAll";
            // 
            // tabControlOptions
            // 
            resources.ApplyResources(this.tabControlOptions, "tabControlOptions");
            this.tabControlOptions.Controls.Add(this.tabPageSchemeProperties);
            this.tabControlOptions.Controls.Add(this.tabPageAddressOptions);
            this.tabControlOptions.Controls.Add(this.tabPagePathes);
            this.tabControlOptions.Controls.Add(this.tabPageLogicBufferSizes);
            this.tabControlOptions.Name = "tabControlOptions";
            this.tabControlOptions.SelectedIndex = 0;
            // 
            // tabPageSchemeProperties
            // 
            resources.ApplyResources(this.tabPageSchemeProperties, "tabPageSchemeProperties");
            this.tabPageSchemeProperties.Controls.Add(this.groupBoxGrid);
            this.tabPageSchemeProperties.Controls.Add(this.groupBoxFonts);
            this.tabPageSchemeProperties.Controls.Add(this.groupBoxColors);
            this.tabPageSchemeProperties.Name = "tabPageSchemeProperties";
            // 
            // groupBoxGrid
            // 
            resources.ApplyResources(this.groupBoxGrid, "groupBoxGrid");
            this.groupBoxGrid.Controls.Add(this.checkBoxUseGrid);
            this.groupBoxGrid.Controls.Add(this.numericUpDownVerticalStep);
            this.groupBoxGrid.Controls.Add(this.numericUpDownHorizStep);
            this.groupBoxGrid.Controls.Add(this.labelVertStep);
            this.groupBoxGrid.Controls.Add(this.labelHorizStep);
            this.groupBoxGrid.Name = "groupBoxGrid";
            this.groupBoxGrid.TabStop = false;
            // 
            // checkBoxUseGrid
            // 
            resources.ApplyResources(this.checkBoxUseGrid, "checkBoxUseGrid");
            this.checkBoxUseGrid.Checked = true;
            this.checkBoxUseGrid.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseGrid.Name = "checkBoxUseGrid";
            // 
            // numericUpDownVerticalStep
            // 
            resources.ApplyResources(this.numericUpDownVerticalStep, "numericUpDownVerticalStep");
            this.numericUpDownVerticalStep.Name = "numericUpDownVerticalStep";
            this.numericUpDownVerticalStep.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // numericUpDownHorizStep
            // 
            resources.ApplyResources(this.numericUpDownHorizStep, "numericUpDownHorizStep");
            this.numericUpDownHorizStep.Name = "numericUpDownHorizStep";
            this.numericUpDownHorizStep.Value = new decimal(new int[] {
            10,
            0,
            0,
            0});
            // 
            // labelVertStep
            // 
            resources.ApplyResources(this.labelVertStep, "labelVertStep");
            this.labelVertStep.Name = "labelVertStep";
            // 
            // labelHorizStep
            // 
            resources.ApplyResources(this.labelHorizStep, "labelHorizStep");
            this.labelHorizStep.Name = "labelHorizStep";
            // 
            // groupBoxFonts
            // 
            resources.ApplyResources(this.groupBoxFonts, "groupBoxFonts");
            this.groupBoxFonts.Controls.Add(this.buttonTextFont);
            this.groupBoxFonts.Controls.Add(this.buttonBlockFont);
            this.groupBoxFonts.Controls.Add(this.buttonConnectorFont);
            this.groupBoxFonts.Name = "groupBoxFonts";
            this.groupBoxFonts.TabStop = false;
            // 
            // buttonTextFont
            // 
            resources.ApplyResources(this.buttonTextFont, "buttonTextFont");
            this.buttonTextFont.Name = "buttonTextFont";
            this.buttonTextFont.Click += new System.EventHandler(this.buttonConnectorFont_Click);
            // 
            // buttonBlockFont
            // 
            resources.ApplyResources(this.buttonBlockFont, "buttonBlockFont");
            this.buttonBlockFont.Name = "buttonBlockFont";
            this.buttonBlockFont.Click += new System.EventHandler(this.buttonConnectorFont_Click);
            // 
            // buttonConnectorFont
            // 
            resources.ApplyResources(this.buttonConnectorFont, "buttonConnectorFont");
            this.buttonConnectorFont.BackColor = System.Drawing.Color.Transparent;
            this.buttonConnectorFont.Name = "buttonConnectorFont";
            this.buttonConnectorFont.UseVisualStyleBackColor = false;
            this.buttonConnectorFont.Click += new System.EventHandler(this.buttonConnectorFont_Click);
            // 
            // groupBoxColors
            // 
            resources.ApplyResources(this.groupBoxColors, "groupBoxColors");
            this.groupBoxColors.Controls.Add(this.buttonLineColor);
            this.groupBoxColors.Controls.Add(this.buttonElementColor);
            this.groupBoxColors.Controls.Add(this.buttonGridColor);
            this.groupBoxColors.Controls.Add(this.labelLineColor);
            this.groupBoxColors.Controls.Add(this.buttonBackColor);
            this.groupBoxColors.Controls.Add(this.labelElementColor);
            this.groupBoxColors.Controls.Add(this.labelGridColor);
            this.groupBoxColors.Controls.Add(this.labelBackColor);
            this.groupBoxColors.Name = "groupBoxColors";
            this.groupBoxColors.TabStop = false;
            // 
            // buttonLineColor
            // 
            resources.ApplyResources(this.buttonLineColor, "buttonLineColor");
            this.buttonLineColor.Name = "buttonLineColor";
            this.buttonLineColor.Click += new System.EventHandler(this.buttonBackColor_Click);
            // 
            // buttonElementColor
            // 
            resources.ApplyResources(this.buttonElementColor, "buttonElementColor");
            this.buttonElementColor.Name = "buttonElementColor";
            this.buttonElementColor.Click += new System.EventHandler(this.buttonBackColor_Click);
            // 
            // buttonGridColor
            // 
            resources.ApplyResources(this.buttonGridColor, "buttonGridColor");
            this.buttonGridColor.Name = "buttonGridColor";
            this.buttonGridColor.Click += new System.EventHandler(this.buttonBackColor_Click);
            // 
            // labelLineColor
            // 
            resources.ApplyResources(this.labelLineColor, "labelLineColor");
            this.labelLineColor.Name = "labelLineColor";
            // 
            // buttonBackColor
            // 
            resources.ApplyResources(this.buttonBackColor, "buttonBackColor");
            this.buttonBackColor.BackColor = System.Drawing.Color.Transparent;
            this.buttonBackColor.Name = "buttonBackColor";
            this.buttonBackColor.UseVisualStyleBackColor = false;
            this.buttonBackColor.Click += new System.EventHandler(this.buttonBackColor_Click);
            // 
            // labelElementColor
            // 
            resources.ApplyResources(this.labelElementColor, "labelElementColor");
            this.labelElementColor.Name = "labelElementColor";
            // 
            // labelGridColor
            // 
            resources.ApplyResources(this.labelGridColor, "labelGridColor");
            this.labelGridColor.Name = "labelGridColor";
            // 
            // labelBackColor
            // 
            resources.ApplyResources(this.labelBackColor, "labelBackColor");
            this.labelBackColor.Name = "labelBackColor";
            // 
            // tabPageAddressOptions
            // 
            resources.ApplyResources(this.tabPageAddressOptions, "tabPageAddressOptions");
            this.tabPageAddressOptions.Controls.Add(this.groupBoxVersion);
            this.tabPageAddressOptions.Controls.Add(this.panel1);
            this.tabPageAddressOptions.Controls.Add(this.checkBoxUseRelatedAddresses);
            this.tabPageAddressOptions.Name = "tabPageAddressOptions";
            // 
            // groupBoxVersion
            // 
            resources.ApplyResources(this.groupBoxVersion, "groupBoxVersion");
            this.groupBoxVersion.Controls.Add(this.radioButtonVersion2);
            this.groupBoxVersion.Controls.Add(this.radioButtonVersion1);
            this.groupBoxVersion.Name = "groupBoxVersion";
            this.groupBoxVersion.TabStop = false;
            // 
            // radioButtonVersion2
            // 
            resources.ApplyResources(this.radioButtonVersion2, "radioButtonVersion2");
            this.radioButtonVersion2.Checked = true;
            this.radioButtonVersion2.Name = "radioButtonVersion2";
            this.radioButtonVersion2.TabStop = true;
            // 
            // radioButtonVersion1
            // 
            resources.ApplyResources(this.radioButtonVersion1, "radioButtonVersion1");
            this.radioButtonVersion1.Name = "radioButtonVersion1";
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.labelPIOBuffer);
            this.panel1.Controls.Add(this.textBoxPIOBuffer);
            this.panel1.Controls.Add(this.labelMatrixBuffer);
            this.panel1.Controls.Add(this.textBoxMatrixBuffer);
            this.panel1.Controls.Add(this.labelRecChainsBuffer);
            this.panel1.Controls.Add(this.textBoxRecChainsBuffer);
            this.panel1.Controls.Add(this.labelTempBuffer);
            this.panel1.Controls.Add(this.textBoxTempBuffer);
            this.panel1.Controls.Add(this.labelOutputsBufferDT);
            this.panel1.Controls.Add(this.textBoxOutputsBufferDT);
            this.panel1.Controls.Add(this.labelInputsBufferDT);
            this.panel1.Controls.Add(this.textBoxInputsBufferDT);
            this.panel1.Controls.Add(this.labelOutputsBuffer);
            this.panel1.Controls.Add(this.textBoxOutputsBuffer);
            this.panel1.Controls.Add(this.labelInputsBuffer);
            this.panel1.Controls.Add(this.textBoxInputsBuffer);
            this.panel1.Name = "panel1";
            // 
            // labelPIOBuffer
            // 
            resources.ApplyResources(this.labelPIOBuffer, "labelPIOBuffer");
            this.labelPIOBuffer.Name = "labelPIOBuffer";
            // 
            // textBoxPIOBuffer
            // 
            resources.ApplyResources(this.textBoxPIOBuffer, "textBoxPIOBuffer");
            this.textBoxPIOBuffer.Name = "textBoxPIOBuffer";
            // 
            // labelMatrixBuffer
            // 
            resources.ApplyResources(this.labelMatrixBuffer, "labelMatrixBuffer");
            this.labelMatrixBuffer.Name = "labelMatrixBuffer";
            // 
            // textBoxMatrixBuffer
            // 
            resources.ApplyResources(this.textBoxMatrixBuffer, "textBoxMatrixBuffer");
            this.textBoxMatrixBuffer.Name = "textBoxMatrixBuffer";
            // 
            // labelRecChainsBuffer
            // 
            resources.ApplyResources(this.labelRecChainsBuffer, "labelRecChainsBuffer");
            this.labelRecChainsBuffer.Name = "labelRecChainsBuffer";
            // 
            // textBoxRecChainsBuffer
            // 
            resources.ApplyResources(this.textBoxRecChainsBuffer, "textBoxRecChainsBuffer");
            this.textBoxRecChainsBuffer.Name = "textBoxRecChainsBuffer";
            // 
            // labelTempBuffer
            // 
            resources.ApplyResources(this.labelTempBuffer, "labelTempBuffer");
            this.labelTempBuffer.Name = "labelTempBuffer";
            // 
            // textBoxTempBuffer
            // 
            resources.ApplyResources(this.textBoxTempBuffer, "textBoxTempBuffer");
            this.textBoxTempBuffer.Name = "textBoxTempBuffer";
            // 
            // labelOutputsBufferDT
            // 
            resources.ApplyResources(this.labelOutputsBufferDT, "labelOutputsBufferDT");
            this.labelOutputsBufferDT.Name = "labelOutputsBufferDT";
            // 
            // textBoxOutputsBufferDT
            // 
            resources.ApplyResources(this.textBoxOutputsBufferDT, "textBoxOutputsBufferDT");
            this.textBoxOutputsBufferDT.Name = "textBoxOutputsBufferDT";
            // 
            // labelInputsBufferDT
            // 
            resources.ApplyResources(this.labelInputsBufferDT, "labelInputsBufferDT");
            this.labelInputsBufferDT.Name = "labelInputsBufferDT";
            // 
            // textBoxInputsBufferDT
            // 
            resources.ApplyResources(this.textBoxInputsBufferDT, "textBoxInputsBufferDT");
            this.textBoxInputsBufferDT.Name = "textBoxInputsBufferDT";
            // 
            // labelOutputsBuffer
            // 
            resources.ApplyResources(this.labelOutputsBuffer, "labelOutputsBuffer");
            this.labelOutputsBuffer.Name = "labelOutputsBuffer";
            // 
            // textBoxOutputsBuffer
            // 
            resources.ApplyResources(this.textBoxOutputsBuffer, "textBoxOutputsBuffer");
            this.textBoxOutputsBuffer.Name = "textBoxOutputsBuffer";
            // 
            // labelInputsBuffer
            // 
            resources.ApplyResources(this.labelInputsBuffer, "labelInputsBuffer");
            this.labelInputsBuffer.Name = "labelInputsBuffer";
            // 
            // textBoxInputsBuffer
            // 
            resources.ApplyResources(this.textBoxInputsBuffer, "textBoxInputsBuffer");
            this.textBoxInputsBuffer.Name = "textBoxInputsBuffer";
            // 
            // checkBoxUseRelatedAddresses
            // 
            resources.ApplyResources(this.checkBoxUseRelatedAddresses, "checkBoxUseRelatedAddresses");
            this.checkBoxUseRelatedAddresses.Checked = true;
            this.checkBoxUseRelatedAddresses.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxUseRelatedAddresses.Name = "checkBoxUseRelatedAddresses";
            // 
            // tabPagePathes
            // 
            resources.ApplyResources(this.tabPagePathes, "tabPagePathes");
            this.tabPagePathes.Controls.Add(this.textBoxLicense);
            this.tabPagePathes.Controls.Add(this.textBox1);
            this.tabPagePathes.Controls.Add(this.textBoxDAT);
            this.tabPagePathes.Controls.Add(this.label1);
            this.tabPagePathes.Controls.Add(this.labelDAT);
            this.tabPagePathes.Controls.Add(this.buttonLicense);
            this.tabPagePathes.Controls.Add(this.buttonDAT);
            this.tabPagePathes.Controls.Add(this.textBoxLZG);
            this.tabPagePathes.Controls.Add(this.labelLZG);
            this.tabPagePathes.Controls.Add(this.buttonLZG);
            this.tabPagePathes.Controls.Add(this.textBoxCZG);
            this.tabPagePathes.Controls.Add(this.labelCZG);
            this.tabPagePathes.Controls.Add(this.buttonBrowseCZG);
            this.tabPagePathes.Name = "tabPagePathes";
            // 
            // textBoxLicense
            // 
            resources.ApplyResources(this.textBoxLicense, "textBoxLicense");
            this.textBoxLicense.Name = "textBoxLicense";
            // 
            // textBox1
            // 
            resources.ApplyResources(this.textBox1, "textBox1");
            this.textBox1.Name = "textBox1";
            // 
            // textBoxDAT
            // 
            resources.ApplyResources(this.textBoxDAT, "textBoxDAT");
            this.textBoxDAT.Name = "textBoxDAT";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelDAT
            // 
            resources.ApplyResources(this.labelDAT, "labelDAT");
            this.labelDAT.Name = "labelDAT";
            // 
            // buttonLicense
            // 
            resources.ApplyResources(this.buttonLicense, "buttonLicense");
            this.buttonLicense.Name = "buttonLicense";
            this.buttonLicense.Click += new System.EventHandler(this.buttonLicense_Click);
            // 
            // buttonDAT
            // 
            resources.ApplyResources(this.buttonDAT, "buttonDAT");
            this.buttonDAT.Name = "buttonDAT";
            this.buttonDAT.Click += new System.EventHandler(this.buttonDAT_Click);
            // 
            // textBoxLZG
            // 
            resources.ApplyResources(this.textBoxLZG, "textBoxLZG");
            this.textBoxLZG.Name = "textBoxLZG";
            // 
            // labelLZG
            // 
            resources.ApplyResources(this.labelLZG, "labelLZG");
            this.labelLZG.Name = "labelLZG";
            // 
            // buttonLZG
            // 
            resources.ApplyResources(this.buttonLZG, "buttonLZG");
            this.buttonLZG.Name = "buttonLZG";
            this.buttonLZG.Click += new System.EventHandler(this.buttonLZG_Click);
            // 
            // textBoxCZG
            // 
            resources.ApplyResources(this.textBoxCZG, "textBoxCZG");
            this.textBoxCZG.Name = "textBoxCZG";
            // 
            // labelCZG
            // 
            resources.ApplyResources(this.labelCZG, "labelCZG");
            this.labelCZG.Name = "labelCZG";
            // 
            // buttonBrowseCZG
            // 
            resources.ApplyResources(this.buttonBrowseCZG, "buttonBrowseCZG");
            this.buttonBrowseCZG.Name = "buttonBrowseCZG";
            this.buttonBrowseCZG.Click += new System.EventHandler(this.buttonBrowseCZG_Click);
            // 
            // tabPageLogicBufferSizes
            // 
            resources.ApplyResources(this.tabPageLogicBufferSizes, "tabPageLogicBufferSizes");
            this.tabPageLogicBufferSizes.Controls.Add(this.dataGridViewLogicBufferSizes);
            this.tabPageLogicBufferSizes.Name = "tabPageLogicBufferSizes";
            this.tabPageLogicBufferSizes.UseVisualStyleBackColor = true;
            // 
            // dataGridViewLogicBufferSizes
            // 
            resources.ApplyResources(this.dataGridViewLogicBufferSizes, "dataGridViewLogicBufferSizes");
            this.dataGridViewLogicBufferSizes.AllowUserToAddRows = false;
            this.dataGridViewLogicBufferSizes.AllowUserToDeleteRows = false;
            this.dataGridViewLogicBufferSizes.AutoSizeRowsMode = System.Windows.Forms.DataGridViewAutoSizeRowsMode.AllCells;
            this.dataGridViewLogicBufferSizes.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dataGridViewLogicBufferSizes.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnBufferName,
            this.ColumnCountWords});
            dataGridViewCellStyle1.Alignment = System.Windows.Forms.DataGridViewContentAlignment.MiddleLeft;
            dataGridViewCellStyle1.BackColor = System.Drawing.SystemColors.Window;
            dataGridViewCellStyle1.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(204)));
            dataGridViewCellStyle1.ForeColor = System.Drawing.SystemColors.ControlText;
            dataGridViewCellStyle1.SelectionBackColor = System.Drawing.SystemColors.Highlight;
            dataGridViewCellStyle1.SelectionForeColor = System.Drawing.SystemColors.HighlightText;
            dataGridViewCellStyle1.WrapMode = System.Windows.Forms.DataGridViewTriState.True;
            this.dataGridViewLogicBufferSizes.DefaultCellStyle = dataGridViewCellStyle1;
            this.dataGridViewLogicBufferSizes.Name = "dataGridViewLogicBufferSizes";
            this.dataGridViewLogicBufferSizes.RowHeadersVisible = false;
            // 
            // fontDialog
            // 
            this.fontDialog.Color = System.Drawing.SystemColors.ControlText;
            // 
            // openFileDialog
            // 
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // dataGridViewTextBoxColumn1
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn1, "dataGridViewTextBoxColumn1");
            this.dataGridViewTextBoxColumn1.Name = "dataGridViewTextBoxColumn1";
            this.dataGridViewTextBoxColumn1.ReadOnly = true;
            // 
            // dataGridViewTextBoxColumn2
            // 
            resources.ApplyResources(this.dataGridViewTextBoxColumn2, "dataGridViewTextBoxColumn2");
            this.dataGridViewTextBoxColumn2.Name = "dataGridViewTextBoxColumn2";
            // 
            // ColumnBufferName
            // 
            resources.ApplyResources(this.ColumnBufferName, "ColumnBufferName");
            this.ColumnBufferName.Name = "ColumnBufferName";
            this.ColumnBufferName.ReadOnly = true;
            this.ColumnBufferName.DefaultCellStyle.BackColor = System.Drawing.SystemColors.Control;
            // 
            // ColumnCountWords
            // 
            resources.ApplyResources(this.ColumnCountWords, "ColumnCountWords");
            this.ColumnCountWords.Name = "ColumnCountWords";
            // 
            // OptionsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelOptionsAll);
            this.Controls.Add(this.panelControl);
            this.Name = "OptionsForm";
            this.ShowInTaskbar = false;
            this.Load += new System.EventHandler(this.OptionsForm_Load);
            this.panelControl.ResumeLayout(false);
            this.panelOptionsAll.ResumeLayout(false);
            this.tabControlOptions.ResumeLayout(false);
            this.tabPageSchemeProperties.ResumeLayout(false);
            this.groupBoxGrid.ResumeLayout(false);
            this.groupBoxGrid.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownVerticalStep)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownHorizStep)).EndInit();
            this.groupBoxFonts.ResumeLayout(false);
            this.groupBoxColors.ResumeLayout(false);
            this.groupBoxColors.PerformLayout();
            this.tabPageAddressOptions.ResumeLayout(false);
            this.tabPageAddressOptions.PerformLayout();
            this.groupBoxVersion.ResumeLayout(false);
            this.groupBoxVersion.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.tabPagePathes.ResumeLayout(false);
            this.tabPagePathes.PerformLayout();
            this.tabPageLogicBufferSizes.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.dataGridViewLogicBufferSizes)).EndInit();
            this.ResumeLayout(false);

        }

        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelOptionsAll;
        private System.Windows.Forms.TabControl tabControlOptions;
        private System.Windows.Forms.TabPage tabPageAddressOptions;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.TabPage tabPageSchemeProperties;
        private System.Windows.Forms.Label labelBackColor;
        private System.Windows.Forms.ColorDialog colorDialog;
        private System.Windows.Forms.FontDialog fontDialog;
        private System.Windows.Forms.GroupBox groupBoxColors;
        private System.Windows.Forms.Button buttonBackColor;
        private System.Windows.Forms.Label labelElementColor;
        private System.Windows.Forms.Label labelGridColor;
        private System.Windows.Forms.Label labelLineColor;
        private System.Windows.Forms.Button buttonLineColor;
        private System.Windows.Forms.Button buttonElementColor;
        private System.Windows.Forms.Button buttonGridColor;
        private System.Windows.Forms.GroupBox groupBoxFonts;
        private System.Windows.Forms.Button buttonTextFont;
        private System.Windows.Forms.Button buttonBlockFont;
        private System.Windows.Forms.Button buttonConnectorFont;
        private System.Windows.Forms.GroupBox groupBoxGrid;
        private System.Windows.Forms.Label labelHorizStep;
        private System.Windows.Forms.Label labelVertStep;
        private System.Windows.Forms.NumericUpDown numericUpDownVerticalStep;
        private System.Windows.Forms.NumericUpDown numericUpDownHorizStep;
        private System.Windows.Forms.CheckBox checkBoxUseGrid;
        private System.Windows.Forms.CheckBox checkBoxUseRelatedAddresses;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label labelPIOBuffer;
        private System.Windows.Forms.TextBox textBoxPIOBuffer;
        private System.Windows.Forms.Label labelMatrixBuffer;
        private System.Windows.Forms.TextBox textBoxMatrixBuffer;
        private System.Windows.Forms.Label labelRecChainsBuffer;
        private System.Windows.Forms.TextBox textBoxRecChainsBuffer;
        private System.Windows.Forms.Label labelTempBuffer;
        private System.Windows.Forms.TextBox textBoxTempBuffer;
        private System.Windows.Forms.Label labelOutputsBufferDT;
        private System.Windows.Forms.TextBox textBoxOutputsBufferDT;
        private System.Windows.Forms.Label labelInputsBufferDT;
        private System.Windows.Forms.TextBox textBoxInputsBufferDT;
        private System.Windows.Forms.Label labelOutputsBuffer;
        private System.Windows.Forms.TextBox textBoxOutputsBuffer;
        private System.Windows.Forms.Label labelInputsBuffer;
        private System.Windows.Forms.TextBox textBoxInputsBuffer;
        private System.Windows.Forms.GroupBox groupBoxVersion;
        private System.Windows.Forms.RadioButton radioButtonVersion2;
        private System.Windows.Forms.RadioButton radioButtonVersion1;
        private System.Windows.Forms.TabPage tabPagePathes;
        private System.Windows.Forms.TextBox textBoxCZG;
        private System.Windows.Forms.Label labelCZG;
        private System.Windows.Forms.Button buttonBrowseCZG;
        private System.Windows.Forms.TextBox textBoxLZG;
        private System.Windows.Forms.Label labelLZG;
        private System.Windows.Forms.Button buttonLZG;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.TextBox textBoxDAT;
        private System.Windows.Forms.Label labelDAT;
        private System.Windows.Forms.Button buttonDAT;
        private System.Windows.Forms.TextBox textBoxLicense;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonLicense;
        private System.Windows.Forms.TabPage tabPageLogicBufferSizes;
        private System.Windows.Forms.DataGridView dataGridViewLogicBufferSizes;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn1;
        private System.Windows.Forms.DataGridViewTextBoxColumn dataGridViewTextBoxColumn2;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnBufferName;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnCountWords;
    }
}
