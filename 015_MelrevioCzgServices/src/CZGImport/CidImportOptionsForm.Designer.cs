namespace Melrevio.CzgServices.CZGImport
{
    partial class CidImportOptionsForm
    {
        /// <summary>
        /// Обязательная переменная конструктора.
        /// </summary>
        private System.ComponentModel.IContainer components = null;
        
        #region Поля

        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Button btnOk;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Label lblChooseFile;
        private System.Windows.Forms.GroupBox grpBxImportObjects;
        private System.Windows.Forms.LinkLabel linkLblDeselectAll;
        private System.Windows.Forms.LinkLabel linkLblSelectAll;
        private System.Windows.Forms.Label lblChooseComponents;
        private System.Windows.Forms.Button buttonOpenDialogCid;
        private System.Windows.Forms.TextBox txtBxFileName;
        private System.Windows.Forms.CheckBox cbInputGoose;
        private System.Windows.Forms.TextBox textBoxSignalsDescription;
        private System.Windows.Forms.Label labelSignalSelect;
        private System.Windows.Forms.Button buttonOpenDialogXml;
        private System.Windows.Forms.TableLayoutPanel tableLayoutPanel1;
        private System.Windows.Forms.CheckBox cbDataSet;
        #endregion

        /// <summary>
        /// Освободить все используемые ресурсы.
        /// </summary>
        /// <param name="disposing"> истинно, если управляемый ресурс должен быть удален; иначе ложно. </param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }
        
        #region Код, автоматически созданный конструктором форм Windows

        /// <summary>
        /// Требуемый метод для поддержки конструктора — не изменяйте 
        /// содержимое этого метода с помощью редактора кода.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(CidImportOptionsForm));
            this.panel1 = new System.Windows.Forms.Panel();
            this.label2 = new System.Windows.Forms.Label();
            this.btnOk = new System.Windows.Forms.Button();
            this.button2 = new System.Windows.Forms.Button();
            this.lblChooseFile = new System.Windows.Forms.Label();
            this.grpBxImportObjects = new System.Windows.Forms.GroupBox();
            this.cbDataSet = new System.Windows.Forms.CheckBox();
            this.linkLblDeselectAll = new System.Windows.Forms.LinkLabel();
            this.linkLblSelectAll = new System.Windows.Forms.LinkLabel();
            this.lblChooseComponents = new System.Windows.Forms.Label();
            this.cbInputGoose = new System.Windows.Forms.CheckBox();
            this.buttonOpenDialogCid = new System.Windows.Forms.Button();
            this.txtBxFileName = new System.Windows.Forms.TextBox();
            this.textBoxSignalsDescription = new System.Windows.Forms.TextBox();
            this.labelSignalSelect = new System.Windows.Forms.Label();
            this.buttonOpenDialogXml = new System.Windows.Forms.Button();
            this.tableLayoutPanel1 = new System.Windows.Forms.TableLayoutPanel();
            this.panel1.SuspendLayout();
            this.grpBxImportObjects.SuspendLayout();
            this.tableLayoutPanel1.SuspendLayout();
            this.SuspendLayout();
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
            this.tableLayoutPanel1.SetColumnSpan(this.grpBxImportObjects, 2);
            this.grpBxImportObjects.Controls.Add(this.cbDataSet);
            this.grpBxImportObjects.Controls.Add(this.linkLblDeselectAll);
            this.grpBxImportObjects.Controls.Add(this.linkLblSelectAll);
            this.grpBxImportObjects.Controls.Add(this.lblChooseComponents);
            this.grpBxImportObjects.Controls.Add(this.cbInputGoose);
            this.grpBxImportObjects.Name = "grpBxImportObjects";
            this.grpBxImportObjects.TabStop = false;
            // 
            // cbDataSet
            // 
            resources.ApplyResources(this.cbDataSet, "cbDataSet");
            this.cbDataSet.Name = "cbDataSet";
            this.cbDataSet.UseVisualStyleBackColor = true;
            this.cbDataSet.CheckedChanged += new System.EventHandler(this.cbDataSet_CheckedChanged);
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
            // cbInputGoose
            // 
            resources.ApplyResources(this.cbInputGoose, "cbInputGoose");
            this.cbInputGoose.Name = "cbInputGoose";
            this.cbInputGoose.UseVisualStyleBackColor = true;
            // 
            // buttonOpenDialogCid
            // 
            resources.ApplyResources(this.buttonOpenDialogCid, "buttonOpenDialogCid");
            this.buttonOpenDialogCid.Name = "buttonOpenDialogCid";
            this.buttonOpenDialogCid.UseVisualStyleBackColor = true;
            this.buttonOpenDialogCid.Click += new System.EventHandler(this.buttonOpenDialog_Click);
            // 
            // txtBxFileName
            // 
            resources.ApplyResources(this.txtBxFileName, "txtBxFileName");
            this.txtBxFileName.Name = "txtBxFileName";
            // 
            // textBoxSignalsDescription
            // 
            resources.ApplyResources(this.textBoxSignalsDescription, "textBoxSignalsDescription");
            this.textBoxSignalsDescription.Name = "textBoxSignalsDescription";
            // 
            // labelSignalSelect
            // 
            resources.ApplyResources(this.labelSignalSelect, "labelSignalSelect");
            this.labelSignalSelect.Name = "labelSignalSelect";
            // 
            // buttonOpenDialogXml
            // 
            resources.ApplyResources(this.buttonOpenDialogXml, "buttonOpenDialogXml");
            this.buttonOpenDialogXml.Name = "buttonOpenDialogXml";
            this.buttonOpenDialogXml.UseVisualStyleBackColor = true;
            this.buttonOpenDialogXml.Click += new System.EventHandler(this.buttonOpenDialogXml_Click);
            // 
            // tableLayoutPanel1
            // 
            resources.ApplyResources(this.tableLayoutPanel1, "tableLayoutPanel1");
            this.tableLayoutPanel1.Controls.Add(this.txtBxFileName, 0, 1);
            this.tableLayoutPanel1.Controls.Add(this.buttonOpenDialogXml, 1, 3);
            this.tableLayoutPanel1.Controls.Add(this.textBoxSignalsDescription, 0, 3);
            this.tableLayoutPanel1.Controls.Add(this.labelSignalSelect, 0, 2);
            this.tableLayoutPanel1.Controls.Add(this.grpBxImportObjects, 0, 4);
            this.tableLayoutPanel1.Controls.Add(this.lblChooseFile, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.buttonOpenDialogCid, 1, 1);
            this.tableLayoutPanel1.Controls.Add(this.btnOk, 0, 5);
            this.tableLayoutPanel1.Controls.Add(this.button2, 1, 5);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            // 
            // CidImportOptionsForm
            // 
            this.AcceptButton = this.btnOk;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.button2;
            this.Controls.Add(this.tableLayoutPanel1);
            this.Controls.Add(this.panel1);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "CidImportOptionsForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.CidImportOptionsForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.grpBxImportObjects.ResumeLayout(false);
            this.grpBxImportObjects.PerformLayout();
            this.tableLayoutPanel1.ResumeLayout(false);
            this.tableLayoutPanel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
