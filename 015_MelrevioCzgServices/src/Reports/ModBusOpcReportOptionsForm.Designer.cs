namespace Melrevio.CzgServices.Reports
{
    partial class ModBusOpcReportOptionsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ModBusOpcReportOptionsForm));
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.chkBxShowOPCTags = new System.Windows.Forms.CheckBox();
            this.chkBxShowModBusRTUData = new System.Windows.Forms.CheckBox();
            this.groupBox2 = new System.Windows.Forms.GroupBox();
            this.rdBtnShowOnlyCircuitsWithRelay = new System.Windows.Forms.RadioButton();
            this.rdBtnShowAllOutputCircuits = new System.Windows.Forms.RadioButton();
            this.btnCancel = new System.Windows.Forms.Button();
            this.btnOk = new System.Windows.Forms.Button();
            this.groupBox1.SuspendLayout();
            this.groupBox2.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBox1
            // 
            resources.ApplyResources(this.groupBox1, "groupBox1");
            this.groupBox1.Controls.Add(this.chkBxShowOPCTags);
            this.groupBox1.Controls.Add(this.chkBxShowModBusRTUData);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.TabStop = false;
            // 
            // chkBxShowOPCTags
            // 
            resources.ApplyResources(this.chkBxShowOPCTags, "chkBxShowOPCTags");
            this.chkBxShowOPCTags.Name = "chkBxShowOPCTags";
            this.chkBxShowOPCTags.UseVisualStyleBackColor = true;
            this.chkBxShowOPCTags.CheckedChanged += new System.EventHandler(this.chkBxShowOPCTags_CheckedChanged);
            // 
            // chkBxShowModBusRTUData
            // 
            resources.ApplyResources(this.chkBxShowModBusRTUData, "chkBxShowModBusRTUData");
            this.chkBxShowModBusRTUData.Name = "chkBxShowModBusRTUData";
            this.chkBxShowModBusRTUData.UseVisualStyleBackColor = true;
            this.chkBxShowModBusRTUData.CheckedChanged += new System.EventHandler(this.chkBxShowModBusRTUData_CheckedChanged);
            // 
            // groupBox2
            // 
            resources.ApplyResources(this.groupBox2, "groupBox2");
            this.groupBox2.Controls.Add(this.rdBtnShowOnlyCircuitsWithRelay);
            this.groupBox2.Controls.Add(this.rdBtnShowAllOutputCircuits);
            this.groupBox2.Name = "groupBox2";
            this.groupBox2.TabStop = false;
            // 
            // rdBtnShowOnlyCircuitsWithRelay
            // 
            resources.ApplyResources(this.rdBtnShowOnlyCircuitsWithRelay, "rdBtnShowOnlyCircuitsWithRelay");
            this.rdBtnShowOnlyCircuitsWithRelay.Name = "rdBtnShowOnlyCircuitsWithRelay";
            this.rdBtnShowOnlyCircuitsWithRelay.UseVisualStyleBackColor = true;
            // 
            // rdBtnShowAllOutputCircuits
            // 
            resources.ApplyResources(this.rdBtnShowAllOutputCircuits, "rdBtnShowAllOutputCircuits");
            this.rdBtnShowAllOutputCircuits.Name = "rdBtnShowAllOutputCircuits";
            this.rdBtnShowAllOutputCircuits.UseVisualStyleBackColor = true;
            // 
            // btnCancel
            // 
            resources.ApplyResources(this.btnCancel, "btnCancel");
            this.btnCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.btnCancel.Name = "btnCancel";
            this.btnCancel.UseVisualStyleBackColor = true;
            // 
            // btnOk
            // 
            resources.ApplyResources(this.btnOk, "btnOk");
            this.btnOk.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.btnOk.Name = "btnOk";
            this.btnOk.UseVisualStyleBackColor = true;
            // 
            // ModBusOpcReportOptionsForm
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.AcceptButton = this.btnOk;
            this.CancelButton = this.btnCancel;
            this.Controls.Add(this.btnOk);
            this.Controls.Add(this.btnCancel);
            this.Controls.Add(this.groupBox2);
            this.Controls.Add(this.groupBox1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.Name = "ModBusOpcReportOptionsForm";
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2.ResumeLayout(false);
            this.groupBox2.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox chkBxShowModBusRTUData;
        private System.Windows.Forms.CheckBox chkBxShowOPCTags;
        private System.Windows.Forms.GroupBox groupBox2;
        private System.Windows.Forms.RadioButton rdBtnShowOnlyCircuitsWithRelay;
        private System.Windows.Forms.RadioButton rdBtnShowAllOutputCircuits;
        private System.Windows.Forms.Button btnCancel;
        private System.Windows.Forms.Button btnOk;
    }
}
