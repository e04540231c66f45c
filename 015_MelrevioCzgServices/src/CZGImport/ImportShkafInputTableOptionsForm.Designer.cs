using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Melrevio.CzgServices.CZGImport
{
    partial class ImportShkafInputTableOptionsForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        public string FileName
        {
            get { return txtBxFileName.Text ?? string.Empty; }
            set { txtBxFileName.Text = value ?? string.Empty; }
        }

        public bool AllowImportImos
        {
            get { return chkBxImos.Checked; }
            set { chkBxImos.Checked = value; }
        }

        public bool UseAnsiCodeInImosNames
        {
            get { return chkBxUseAnsiCodeInImosNames.Checked; }
            set { if (chkBxUseAnsiCodeInImosNames.Enabled) chkBxUseAnsiCodeInImosNames.Checked = value; }
        }

        public bool AllowImportMatrixValues
        {
            get { return chkBxMatrixValues.Checked; }
            set { chkBxMatrixValues.Checked = value; }
        }

        public bool AllowImportOffMatrixStructure
        {
            get { return chkBxOffMatrixStructure.Checked; }
            set { chkBxOffMatrixStructure.Checked = value; }
        }

        public bool AllowImportAnalogInputs
        {
            get { return chkBxAnalogInputs.Checked; }
            set { chkBxAnalogInputs.Checked = value; }
        }

        public bool AllowImportBlocks
        {
            get { return chkBxBlocks.Checked; }
            set { chkBxBlocks.Checked = value; }
        }

        public bool AllowImportClientData
        {
            get { return chkBxClient.Checked; }
            set { chkBxClient.Checked = value; }
        }

        public bool AllowImportShkafAnalogInputs
        {
            get { return chkBxShkafAnalogInputs.Checked; }
            set { chkBxShkafAnalogInputs.Checked = value; }
        }

        public bool AllowImportShkafDigitalOutputs
        {
            get { return chkBxShkafDigitalOutputs.Checked; }
            set { chkBxShkafDigitalOutputs.Checked = value; }
        }

        public ImportShkafInputTableOptionsForm()
        {
            InitializeComponent();

            chkBxUseAnsiCodeInImosNames.Enabled = chkBxImos.Checked;
            chkBxImos.CheckedChanged += (sender, e) =>
            {
                if (!chkBxImos.Checked)
                {
                    chkBxUseAnsiCodeInImosNames.Checked = false;
                }
                chkBxUseAnsiCodeInImosNames.Enabled = chkBxImos.Checked;
            };
            txtBxFileName.Text = string.Empty;
            foreach (Control control in grpBxImportObjects.Controls)
            {
                CheckBox chkBxImportObject = control as CheckBox;
                if (chkBxImportObject != null)
                    _importObjectCheckBoxes.Add(chkBxImportObject);
            }

        }

        public void SetAllComponentsForImport(bool @checked)
        {
            _importObjectCheckBoxes.ForEach(
                cb => cb.Checked = @checked);
        }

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ImportShkafInputTableOptionsForm));
            this.txtBxFileName = new System.Windows.Forms.TextBox();
            this.buttonOpenDialog = new System.Windows.Forms.Button();
            this.grpBxImportObjects = new System.Windows.Forms.GroupBox();
            this.linkLblDeselectAll = new System.Windows.Forms.LinkLabel();
            this.linkLblSelectAll = new System.Windows.Forms.LinkLabel();
            this.lblChooseComponents = new System.Windows.Forms.Label();
            this.chkBxUseAnsiCodeInImosNames = new System.Windows.Forms.CheckBox();
            this.chkBxShkafDigitalOutputs = new System.Windows.Forms.CheckBox();
            this.chkBxShkafAnalogInputs = new System.Windows.Forms.CheckBox();
            this.chkBxMatrixValues = new System.Windows.Forms.CheckBox();
            this.chkBxClient = new System.Windows.Forms.CheckBox();
            this.chkBxBlocks = new System.Windows.Forms.CheckBox();
            this.chkBxAnalogInputs = new System.Windows.Forms.CheckBox();
            this.chkBxOffMatrixStructure = new System.Windows.Forms.CheckBox();
            this.chkBxImos = new System.Windows.Forms.CheckBox();
            this.lblChooseFile = new System.Windows.Forms.Label();
            this.button2 = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.openFileDialog1 = new System.Windows.Forms.OpenFileDialog();
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.grpBxImportObjects.SuspendLayout();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // txtBxFileName
            // 
            resources.ApplyResources(this.txtBxFileName, "txtBxFileName");
            this.txtBxFileName.Name = "txtBxFileName";
            this.txtBxFileName.Validating += new System.ComponentModel.CancelEventHandler(this.txtBxFileName_Validating);
            // 
            // buttonOpenDialog
            // 
            resources.ApplyResources(this.buttonOpenDialog, "buttonOpenDialog");
            this.buttonOpenDialog.Name = "buttonOpenDialog";
            this.buttonOpenDialog.UseVisualStyleBackColor = true;
            this.buttonOpenDialog.Click += new System.EventHandler(this.button1_Click);
            // 
            // grpBxImportObjects
            // 
            resources.ApplyResources(this.grpBxImportObjects, "grpBxImportObjects");
            this.grpBxImportObjects.Controls.Add(this.linkLblDeselectAll);
            this.grpBxImportObjects.Controls.Add(this.linkLblSelectAll);
            this.grpBxImportObjects.Controls.Add(this.lblChooseComponents);
            this.grpBxImportObjects.Controls.Add(this.chkBxUseAnsiCodeInImosNames);
            this.grpBxImportObjects.Controls.Add(this.chkBxShkafDigitalOutputs);
            this.grpBxImportObjects.Controls.Add(this.chkBxShkafAnalogInputs);
            this.grpBxImportObjects.Controls.Add(this.chkBxMatrixValues);
            this.grpBxImportObjects.Controls.Add(this.chkBxClient);
            this.grpBxImportObjects.Controls.Add(this.chkBxBlocks);
            this.grpBxImportObjects.Controls.Add(this.chkBxAnalogInputs);
            this.grpBxImportObjects.Controls.Add(this.chkBxOffMatrixStructure);
            this.grpBxImportObjects.Controls.Add(this.chkBxImos);
            this.grpBxImportObjects.Name = "grpBxImportObjects";
            this.grpBxImportObjects.TabStop = false;
            this.grpBxImportObjects.Validating += new System.ComponentModel.CancelEventHandler(this.grpBxImportObjects_Validating);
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
            // chkBxUseAnsiCodeInImosNames
            // 
            resources.ApplyResources(this.chkBxUseAnsiCodeInImosNames, "chkBxUseAnsiCodeInImosNames");
            this.chkBxUseAnsiCodeInImosNames.Name = "chkBxUseAnsiCodeInImosNames";
            this.chkBxUseAnsiCodeInImosNames.UseVisualStyleBackColor = true;
            // 
            // chkBxShkafDigitalOutputs
            // 
            resources.ApplyResources(this.chkBxShkafDigitalOutputs, "chkBxShkafDigitalOutputs");
            this.chkBxShkafDigitalOutputs.Name = "chkBxShkafDigitalOutputs";
            this.chkBxShkafDigitalOutputs.UseVisualStyleBackColor = true;
            // 
            // chkBxShkafAnalogInputs
            // 
            resources.ApplyResources(this.chkBxShkafAnalogInputs, "chkBxShkafAnalogInputs");
            this.chkBxShkafAnalogInputs.Name = "chkBxShkafAnalogInputs";
            this.chkBxShkafAnalogInputs.UseVisualStyleBackColor = true;
            // 
            // chkBxMatrixValues
            // 
            resources.ApplyResources(this.chkBxMatrixValues, "chkBxMatrixValues");
            this.chkBxMatrixValues.Name = "chkBxMatrixValues";
            this.chkBxMatrixValues.UseVisualStyleBackColor = true;
            // 
            // chkBxClient
            // 
            resources.ApplyResources(this.chkBxClient, "chkBxClient");
            this.chkBxClient.Name = "chkBxClient";
            this.chkBxClient.UseVisualStyleBackColor = true;
            // 
            // chkBxBlocks
            // 
            resources.ApplyResources(this.chkBxBlocks, "chkBxBlocks");
            this.chkBxBlocks.Name = "chkBxBlocks";
            this.chkBxBlocks.UseVisualStyleBackColor = true;
            // 
            // chkBxAnalogInputs
            // 
            resources.ApplyResources(this.chkBxAnalogInputs, "chkBxAnalogInputs");
            this.chkBxAnalogInputs.Name = "chkBxAnalogInputs";
            this.chkBxAnalogInputs.UseVisualStyleBackColor = true;
            // 
            // chkBxOffMatrixStructure
            // 
            resources.ApplyResources(this.chkBxOffMatrixStructure, "chkBxOffMatrixStructure");
            this.chkBxOffMatrixStructure.Name = "chkBxOffMatrixStructure";
            this.chkBxOffMatrixStructure.UseVisualStyleBackColor = true;
            // 
            // chkBxImos
            // 
            resources.ApplyResources(this.chkBxImos, "chkBxImos");
            this.chkBxImos.Name = "chkBxImos";
            this.chkBxImos.UseVisualStyleBackColor = true;
            // 
            // lblChooseFile
            // 
            resources.ApplyResources(this.lblChooseFile, "lblChooseFile");
            this.lblChooseFile.ForeColor = System.Drawing.SystemColors.ControlText;
            this.lblChooseFile.Name = "lblChooseFile";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // openFileDialog1
            // 
            resources.ApplyResources(this.openFileDialog1, "openFileDialog1");
            // 
            // panel1
            // 
            this.panel1.BackColor = System.Drawing.SystemColors.Window;
            this.panel1.Controls.Add(this.label2);
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Name = "panel1";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.ForeColor = System.Drawing.SystemColors.ControlText;
            this.label2.Name = "label2";
            // 
            // ImportShkafInputTableOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AutoValidate = System.Windows.Forms.AutoValidate.EnableAllowFocusChange;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.button2);
            this.Controls.Add(this.lblChooseFile);
            this.Controls.Add(this.grpBxImportObjects);
            this.Controls.Add(this.buttonOpenDialog);
            this.Controls.Add(this.txtBxFileName);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ImportShkafInputTableOptionsForm";
            this.grpBxImportObjects.ResumeLayout(false);
            this.grpBxImportObjects.PerformLayout();
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.TextBox txtBxFileName;
        private System.Windows.Forms.Button buttonOpenDialog;
        private System.Windows.Forms.GroupBox grpBxImportObjects;
        private System.Windows.Forms.CheckBox chkBxAnalogInputs;
        private System.Windows.Forms.CheckBox chkBxOffMatrixStructure;
        private System.Windows.Forms.CheckBox chkBxImos;
        private System.Windows.Forms.Label lblChooseFile;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.CheckBox chkBxBlocks;
        private System.Windows.Forms.OpenFileDialog openFileDialog1;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.CheckBox chkBxClient;
        private System.Windows.Forms.CheckBox chkBxMatrixValues;
        private System.Windows.Forms.CheckBox chkBxShkafDigitalOutputs;
        private System.Windows.Forms.CheckBox chkBxShkafAnalogInputs;
        private System.Windows.Forms.CheckBox chkBxUseAnsiCodeInImosNames;
        private System.Windows.Forms.Label lblChooseComponents;
        private System.Windows.Forms.LinkLabel linkLblSelectAll;
        private System.Windows.Forms.LinkLabel linkLblDeselectAll;
    }
}
