using System.ComponentModel;

namespace Melrevio.CZGGenerator
{
    partial class CZGConfigOpenOptionsForm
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

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Melrevio.CZGGenerator.CZGConfigOpenOptionsForm));
            this.btnOK = new System.Windows.Forms.Button();
            this.btnCancel = new System.Windows.Forms.Button();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.flowLayoutPanel1 = new System.Windows.Forms.FlowLayoutPanel();
            this.chkBxLoadDZG = new System.Windows.Forms.CheckBox();
            this.chkBxConvertCzgConfig = new System.Windows.Forms.CheckBox();
            this.panelTargetAdv = new System.Windows.Forms.Panel();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.cmbBxTargetCZGConfigType = new System.Windows.Forms.ComboBox();
            this.comboBoxTargetCore = new System.Windows.Forms.ComboBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.btnChangePathLZGFile = new System.Windows.Forms.Button();
            this.btnChangeLZGPath = new System.Windows.Forms.Button();
            this.labelLzgPath = new System.Windows.Forms.Label();
            this.textBoxLzgPath = new System.Windows.Forms.TextBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxCurrentVer = new System.Windows.Forms.TextBox();
            this.txtBxCurrentCzgConfigType = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.cmbBxCZGConfigLanguage = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.groupBox1.SuspendLayout();
            this.flowLayoutPanel1.SuspendLayout();
            this.panelTargetAdv.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnOK
            // 
            resources.ApplyResources(this.btnOK, "btnOK");
            this.btnOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOK.Name = "btnOK";
            this.btnOK.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.flowLayoutPanel1);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // flowLayoutPanel1
            // 
            this.flowLayoutPanel1.Controls.Add(this.chkBxLoadDZG);
            this.flowLayoutPanel1.Controls.Add(this.chkBxConvertCzgConfig);
            this.flowLayoutPanel1.Controls.Add(this.panelTargetAdv);
            resources.ApplyResources(this.flowLayoutPanel1, "flowLayoutPanel1");
            this.flowLayoutPanel1.Name = "flowLayoutPanel1";
            // 
            // chkBxLoadDZG
            // 
            resources.ApplyResources(this.chkBxLoadDZG, "chkBxLoadDZG");
            this.chkBxLoadDZG.Name = "chkBxLoadDZG";
            this.chkBxLoadDZG.UseVisualStyleBackColor = true;
            // 
            // chkBxConvertCzgConfig
            // 
            resources.ApplyResources(this.chkBxConvertCzgConfig, "chkBxConvertCzgConfig");
            this.chkBxConvertCzgConfig.Name = "chkBxConvertCzgConfig";
            this.chkBxConvertCzgConfig.UseVisualStyleBackColor = true;
            this.chkBxConvertCzgConfig.CheckedChanged += new System.EventHandler(this.chkBxConvertCZGConfigToLastVersion_CheckedChanged);
            // 
            // panelTargetAdv
            // 
            this.panelTargetAdv.Controls.Add(this.label3);
            this.panelTargetAdv.Controls.Add(this.label4);
            this.panelTargetAdv.Controls.Add(this.cmbBxTargetCZGConfigType);
            this.panelTargetAdv.Controls.Add(this.comboBoxTargetCore);
            resources.ApplyResources(this.panelTargetAdv, "panelTargetAdv");
            this.panelTargetAdv.Name = "panelTargetAdv";
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label4
            // 
            resources.ApplyResources(this.label4, "label4");
            this.label4.Name = "label4";
            // 
            // cmbBxTargetCZGConfigType
            // 
            this.cmbBxTargetCZGConfigType.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxTargetCZGConfigType.FormattingEnabled = true;
            resources.ApplyResources(this.cmbBxTargetCZGConfigType, "cmbBxTargetCZGConfigType");
            this.cmbBxTargetCZGConfigType.Name = "cmbBxTargetCZGConfigType";
            this.cmbBxTargetCZGConfigType.SelectedIndexChanged += new System.EventHandler(this.cmbBxTargetCZGConfigType_SelectedIndexChanged);
            // 
            // comboBoxTargetCore
            // 
            this.comboBoxTargetCore.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxTargetCore.FormattingEnabled = true;
            resources.ApplyResources(this.comboBoxTargetCore, "comboBoxTargetCore");
            this.comboBoxTargetCore.Name = "comboBoxTargetCore";
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.btnChangePathLZGFile);
            this.groupBox2.Controls.Add(this.btnChangeLZGPath);
            this.groupBox2.Controls.Add(this.labelLzgPath);
            this.groupBox2.Controls.Add(this.textBoxLzgPath);
            this.groupBox2.Controls.Add(this.label5);
            this.groupBox2.Controls.Add(this.textBoxCurrentVer);
            this.groupBox2.Controls.Add(this.txtBxCurrentCzgConfigType);
            this.groupBox2.Controls.Add(this.label2);
            this.groupBox2.Controls.Add(this.cmbBxCZGConfigLanguage);
            this.groupBox2.Controls.Add(this.label1);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // btnChangePathLZGFile
            // 
            resources.ApplyResources(this.btnChangePathLZGFile, "btnChangePathLZGFile");
            this.btnChangePathLZGFile.Name = "btnChangePathLZGFile";
            this.btnChangePathLZGFile.UseVisualStyleBackColor = true;
            this.btnChangePathLZGFile.Click += new System.EventHandler(this.btnChangeLZGFileDirectory_Click);
            // 
            // btnChangeLZGPath
            // 
            resources.ApplyResources(this.btnChangeLZGPath, "btnChangeLZGPath");
            this.btnChangeLZGPath.Name = "btnChangeLZGPath";
            this.btnChangeLZGPath.UseVisualStyleBackColor = true;
            this.btnChangeLZGPath.Click += new System.EventHandler(this.btnChangeLZGPath_Click);
            // 
            // labelLzgPath
            // 
            resources.ApplyResources(this.labelLzgPath, "labelLzgPath");
            this.labelLzgPath.Name = "labelLzgPath";
            // 
            // textBoxLzgPath
            // 
            resources.ApplyResources(this.textBoxLzgPath, "textBoxLzgPath");
            this.textBoxLzgPath.Name = "textBoxLzgPath";
            this.textBoxLzgPath.ReadOnly = true;
            this.textBoxLzgPath.MouseClick += new System.Windows.Forms.MouseEventHandler(this.textBoxLzgPath_MouseClick);
            // 
            // label5
            // 
            resources.ApplyResources(this.label5, "label5");
            this.label5.Name = "label5";
            // 
            // textBoxCurrentVer
            // 
            resources.ApplyResources(this.textBoxCurrentVer, "textBoxCurrentVer");
            this.textBoxCurrentVer.Name = "textBoxCurrentVer";
            this.textBoxCurrentVer.ReadOnly = true;
            // 
            // txtBxCurrentCzgConfigType
            // 
            resources.ApplyResources(this.txtBxCurrentCzgConfigType, "txtBxCurrentCzgConfigType");
            this.txtBxCurrentCzgConfigType.Name = "txtBxCurrentCzgConfigType";
            this.txtBxCurrentCzgConfigType.ReadOnly = true;
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // cmbBxCZGConfigLanguage
            // 
            this.cmbBxCZGConfigLanguage.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.cmbBxCZGConfigLanguage.FormattingEnabled = true;
            this.cmbBxCZGConfigLanguage.Items.AddRange(new object[] {
            resources.GetString("cmbBxCZGConfigLanguage.Items"),
            resources.GetString("cmbBxCZGConfigLanguage.Items1"),
            resources.GetString("cmbBxCZGConfigLanguage.Items2")});
            resources.ApplyResources(this.cmbBxCZGConfigLanguage, "cmbBxCZGConfigLanguage");
            this.cmbBxCZGConfigLanguage.Name = "cmbBxCZGConfigLanguage";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // CZGConfigOpenOptionsForm
            // 
            this.AcceptButton = this.btnOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.btnOK);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedSingle;
            this.KeyPreview = true;
            this.Name = "CZGConfigOpenOptionsForm";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.CZGConfigOpenOptionsForm_Shown);
            this.KeyDown += new System.Windows.Forms.KeyEventHandler(this.CZGConfigOpenOptionsForm_KeyDown);
            this.groupBox1.ResumeLayout(false);
            this.flowLayoutPanel1.ResumeLayout(false);
            this.flowLayoutPanel1.PerformLayout();
            this.panelTargetAdv.ResumeLayout(false);
            this.panelTargetAdv.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnOK;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.ComboBox cmbBxTargetCZGConfigType;
        private System.Windows.Forms.CheckBox chkBxConvertCzgConfig;
        private System.Windows.Forms.CheckBox chkBxLoadDZG;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox cmbBxCZGConfigLanguage;
        private System.Windows.Forms.Label label1;        
        private System.Windows.Forms.TextBox txtBxCurrentCzgConfigType;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label3;        
        private System.Windows.Forms.ComboBox comboBoxTargetCore;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxCurrentVer;
        private System.Windows.Forms.FlowLayoutPanel flowLayoutPanel1;
        private System.Windows.Forms.Panel panelTargetAdv;
        private System.Windows.Forms.TextBox textBoxLzgPath;
        private System.Windows.Forms.Button btnChangeLZGPath;
        private System.Windows.Forms.Label labelLzgPath;
        private System.Windows.Forms.Button btnChangePathLZGFile;
    }
}
