namespace Melrevio.CzgServices.CZGImport
{
    partial class ImportOptionsForm2
    {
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportOptionsForm2));
            this.btnOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lblChooseFile = new System.Windows.Forms.Label();
            this.grpBxImportObjects = new System.Windows.Forms.GroupBox();
            this.matrixCheckBox = new System.Windows.Forms.CheckBox();
            this.terminalBlockCheckBox = new System.Windows.Forms.CheckBox();
            this.analogInputsCheckBox = new System.Windows.Forms.CheckBox();
            this.blocksCheckBox = new System.Windows.Forms.CheckBox();
            this.chkBxProtectsAndDiscreteInputs = new System.Windows.Forms.CheckBox();
            this.linkLblDeselectAll = new System.Windows.Forms.LinkLabel();
            this.linkLblSelectAll = new System.Windows.Forms.LinkLabel();
            this.lblChooseComponents = new System.Windows.Forms.Label();
            this.buttonOpenFileDialog = new System.Windows.Forms.Button();
            this.txtBxFileName = new System.Windows.Forms.TextBox();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.grpBxImportObjects.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // lblChooseFile
            // 
            resources.ApplyResources(this.lblChooseFile, "lblChooseFile");
            this.lblChooseFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChooseFile.Name = "lblChooseFile";
            // 
            // grpBxImportObjects
            // 
            resources.ApplyResources(this.grpBxImportObjects, "grpBxImportObjects");
            this.grpBxImportObjects.Controls.Add(this.matrixCheckBox);
            this.grpBxImportObjects.Controls.Add(this.terminalBlockCheckBox);
            this.grpBxImportObjects.Controls.Add(this.analogInputsCheckBox);
            this.grpBxImportObjects.Controls.Add(this.blocksCheckBox);
            this.grpBxImportObjects.Controls.Add(this.chkBxProtectsAndDiscreteInputs);
            this.grpBxImportObjects.Controls.Add(this.linkLblDeselectAll);
            this.grpBxImportObjects.Controls.Add(this.linkLblSelectAll);
            this.grpBxImportObjects.Controls.Add(this.lblChooseComponents);
            this.grpBxImportObjects.Name = "grpBxImportObjects";
            this.grpBxImportObjects.TabStop = false;
            this.grpBxImportObjects.Validating += new System.ComponentModel.CancelEventHandler(this.grpBxImportObjects_Validating);
            // 
            // matrixCheckBox
            // 
            resources.ApplyResources(this.matrixCheckBox, "matrixCheckBox");
            this.matrixCheckBox.Checked = true;
            this.matrixCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.matrixCheckBox.Name = "matrixCheckBox";
            this.matrixCheckBox.UseVisualStyleBackColor = true;
            // 
            // terminalBlockCheckBox
            // 
            resources.ApplyResources(this.terminalBlockCheckBox, "terminalBlockCheckBox");
            this.terminalBlockCheckBox.Checked = true;
            this.terminalBlockCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.terminalBlockCheckBox.Name = "terminalBlockCheckBox";
            this.terminalBlockCheckBox.UseVisualStyleBackColor = true;
            // 
            // analogInputsCheckBox
            // 
            resources.ApplyResources(this.analogInputsCheckBox, "analogInputsCheckBox");
            this.analogInputsCheckBox.Checked = true;
            this.analogInputsCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.analogInputsCheckBox.Name = "analogInputsCheckBox";
            this.analogInputsCheckBox.UseVisualStyleBackColor = true;
            // 
            // blocksCheckBox
            // 
            resources.ApplyResources(this.blocksCheckBox, "blocksCheckBox");
            this.blocksCheckBox.Checked = true;
            this.blocksCheckBox.CheckState = System.Windows.Forms.CheckState.Checked;
            this.blocksCheckBox.Name = "blocksCheckBox";
            this.blocksCheckBox.UseVisualStyleBackColor = true;
            // 
            // chkBxProtectsAndDiscreteInputs
            // 
            resources.ApplyResources(this.chkBxProtectsAndDiscreteInputs, "chkBxProtectsAndDiscreteInputs");
            this.chkBxProtectsAndDiscreteInputs.Checked = true;
            this.chkBxProtectsAndDiscreteInputs.CheckState = System.Windows.Forms.CheckState.Checked;
            this.chkBxProtectsAndDiscreteInputs.Name = "chkBxProtectsAndDiscreteInputs";
            this.chkBxProtectsAndDiscreteInputs.UseVisualStyleBackColor = true;
            // 
            // linkLblDeselectAll
            // 
            resources.ApplyResources(this.linkLblDeselectAll, "linkLblDeselectAll");
            this.linkLblDeselectAll.Name = "linkLblDeselectAll";
            this.linkLblDeselectAll.TabStop = true;
            this.linkLblDeselectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblDeselectAll_LinkClicked);
            // 
            // linkLblSelectAll
            // 
            resources.ApplyResources(this.linkLblSelectAll, "linkLblSelectAll");
            this.linkLblSelectAll.Name = "linkLblSelectAll";
            this.linkLblSelectAll.TabStop = true;
            this.linkLblSelectAll.LinkClicked += new System.Windows.Forms.LinkLabelLinkClickedEventHandler(this.linkLblSelectAll_LinkClicked);
            // 
            // lblChooseComponents
            // 
            resources.ApplyResources(this.lblChooseComponents, "lblChooseComponents");
            this.lblChooseComponents.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChooseComponents.Name = "lblChooseComponents";
            // 
            // buttonOpenFileDialog
            // 
            resources.ApplyResources(this.buttonOpenFileDialog, "buttonOpenFileDialog");
            this.buttonOpenFileDialog.Name = "buttonOpenFileDialog";
            this.buttonOpenFileDialog.UseVisualStyleBackColor = true;
            this.buttonOpenFileDialog.Click += new System.EventHandler(this.button1_Click);
            // 
            // txtBxFileName
            // 
            resources.ApplyResources(this.txtBxFileName, "txtBxFileName");
            this.txtBxFileName.Name = "txtBxFileName";
            this.txtBxFileName.TextChanged += new System.EventHandler(this.txtBxFileName_TextChanged);
            this.txtBxFileName.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxFileName_Validating);
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label2);
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // ImportOptionsForm2
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblChooseFile);
            this.Controls.Add(this.grpBxImportObjects);
            this.Controls.Add(this.buttonOpenFileDialog);
            this.Controls.Add(this.txtBxFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportOptionsForm2";
            this.grpBxImportObjects.ResumeLayout(false);
            this.grpBxImportObjects.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label lblChooseFile;
        private System.Windows.Forms.GroupBox grpBxImportObjects;
        private System.Windows.Forms.LinkLabel linkLblDeselectAll;
        private System.Windows.Forms.LinkLabel linkLblSelectAll;
        private System.Windows.Forms.Label lblChooseComponents;
        private System.Windows.Forms.Button buttonOpenFileDialog;
        private System.Windows.Forms.TextBox txtBxFileName;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkBxProtectsAndDiscreteInputs;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.CheckBox matrixCheckBox;
        private System.Windows.Forms.CheckBox terminalBlockCheckBox;
        private System.Windows.Forms.CheckBox analogInputsCheckBox;
        private System.Windows.Forms.CheckBox blocksCheckBox;
    }
}
