namespace Melrevio.CzgServices.CZGImport
{
    partial class SCLImportForm
    {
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
            System.ComponentModel.ComponentResourceManager resources  = new System.ComponentModel.ComponentResourceManager(typeof(SCLImportForm));
            this.btnSelectFile = new System.Windows.Forms.Button();
            this.cbDS          = new System.Windows.Forms.CheckBox();
            this.tbFileName    = new System.Windows.Forms.TextBox();
            this.button2       = new System.Windows.Forms.Button();
            this.button3       = new System.Windows.Forms.Button();
            this.cbAP          = new System.Windows.Forms.CheckBox();
            this.cbGI          = new System.Windows.Forms.CheckBox();
            this.cbGO          = new System.Windows.Forms.CheckBox();
            this.panel1        = new System.Windows.Forms.Panel();
            this.cbReports     = new System.Windows.Forms.CheckBox();
            this.label1        = new System.Windows.Forms.Label();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnSelectFile
            // 
            resources.ApplyResources(this.btnSelectFile, "btnSelectFile");
            this.btnSelectFile.Name = "btnSelectFile";
            this.btnSelectFile.UseVisualStyleBackColor = true;
            this.btnSelectFile.Click += btnSelectFile_Click;
            // 
            // cbDS
            // 
            resources.ApplyResources(this.cbDS, "cbDS");
            this.cbDS.Checked = true;
            this.cbDS.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbDS.Name = "cbDS";
            this.cbDS.UseVisualStyleBackColor = true;
            // 
            // tbFileName
            // 
            resources.ApplyResources(this.tbFileName, "tbFileName");
            this.tbFileName.Name = "tbFileName";
            // 
            // button2
            // 
            resources.ApplyResources(this.button2, "button2");
            this.button2.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.button2.Name = "button2";
            this.button2.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            resources.ApplyResources(this.button3, "button3");
            this.button3.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.button3.Name = "button3";
            this.button3.UseVisualStyleBackColor = true;
            // 
            // cbAP
            // 
            resources.ApplyResources(this.cbAP, "cbAP");
            this.cbAP.Checked = true;
            this.cbAP.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbAP.Name = "cbAP";
            this.cbAP.UseVisualStyleBackColor = true;
            // 
            // cbGI
            // 
            resources.ApplyResources(this.cbGI, "cbGI");
            this.cbGI.Checked = true;
            this.cbGI.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGI.Name = "cbGI";
            this.cbGI.UseVisualStyleBackColor = true;
            // 
            // cbGO
            // 
            resources.ApplyResources(this.cbGO, "cbGO");
            this.cbGO.Checked = true;
            this.cbGO.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbGO.Name = "cbGO";
            this.cbGO.UseVisualStyleBackColor = true;
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            this.panel1.Controls.Add(this.cbReports);
            this.panel1.Controls.Add(this.label1);
            this.panel1.Controls.Add(this.tbFileName);
            this.panel1.Controls.Add(this.cbGO);
            this.panel1.Controls.Add(this.btnSelectFile);
            this.panel1.Controls.Add(this.cbGI);
            this.panel1.Controls.Add(this.cbDS);
            this.panel1.Controls.Add(this.cbAP);
            this.panel1.Name = "panel1";
            // 
            // cbReports
            // 
            resources.ApplyResources(this.cbReports, "cbReports");
            this.cbReports.Checked = true;
            this.cbReports.CheckState = System.Windows.Forms.CheckState.Checked;
            this.cbReports.Name = "cbReports";
            this.cbReports.UseVisualStyleBackColor = true;
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // SCLImportForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.panel1);
            this.Controls.Add(this.button3);
            this.Controls.Add(this.button2);
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SCLImportForm";
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SCLImportForm_FormClosing);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.Button btnSelectFile;
        private System.Windows.Forms.CheckBox cbDS;
        private System.Windows.Forms.TextBox tbFileName;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.CheckBox cbAP;
        private System.Windows.Forms.CheckBox cbGI;
        private System.Windows.Forms.CheckBox cbGO;
        private System.Windows.Forms.Panel panel1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.CheckBox cbReports;
    }
}
