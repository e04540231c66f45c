namespace Melrevio.CZGGenerator
{
    internal partial class AboutBox
    {
        private System.Windows.Forms.Button okButton;
        private System.Windows.Forms.OpenFileDialog openFileDialog;
        private System.Windows.Forms.SaveFileDialog saveFileDialog;
        private System.Windows.Forms.Button btnSybenorKey;
        private System.Windows.Forms.Label labelProductName;
        private System.Windows.Forms.Label labelVersion;
        private System.Windows.Forms.Label labelCompanyName;
        private System.Windows.Forms.Label labelCopyright;
        private System.Windows.Forms.GroupBox gbActivatedKeys;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Label labelDevId;
        private System.Windows.Forms.Button btnCopyDevId;
        private System.Windows.Forms.Panel panelMaps;
        private System.Windows.Forms.Button btnClearAllMaps;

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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(AboutBox));
            this.okButton = new System.Windows.Forms.Button();
            this.btnSybenorKey = new System.Windows.Forms.Button();
            this.openFileDialog = new System.Windows.Forms.OpenFileDialog();
            this.saveFileDialog = new System.Windows.Forms.SaveFileDialog();
            this.labelProductName = new System.Windows.Forms.Label();
            this.labelVersion = new System.Windows.Forms.Label();
            this.labelCompanyName = new System.Windows.Forms.Label();
            this.labelCopyright = new System.Windows.Forms.Label();
            this.gbActivatedKeys = new System.Windows.Forms.GroupBox();
            this.panelMaps = new System.Windows.Forms.Panel();
            this.label1 = new System.Windows.Forms.Label();
            this.labelDevId = new System.Windows.Forms.Label();
            this.btnCopyDevId = new System.Windows.Forms.Button();
            this.btnClearAllMaps = new System.Windows.Forms.Button();
            this.gbActivatedKeys.SuspendLayout();
            this.SuspendLayout();
            // 
            // okButton
            // 
            resources.ApplyResources(this.okButton, "okButton");
            this.okButton.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.okButton.Name = "okButton";
            // 
            // btnSybenorKey
            // 
            resources.ApplyResources(this.btnSybenorKey, "btnSybenorKey");
            this.btnSybenorKey.Name = "btnSybenorKey";
            this.btnSybenorKey.UseVisualStyleBackColor = true;
            this.btnSybenorKey.Click += new System.EventHandler(this.btnSybenorKey_Click);
            // 
            // openFileDialog
            // 
            this.openFileDialog.FileName = "openFileDialog1";
            resources.ApplyResources(this.openFileDialog, "openFileDialog");
            // 
            // saveFileDialog
            // 
            resources.ApplyResources(this.saveFileDialog, "saveFileDialog");
            // 
            // labelProductName
            // 
            resources.ApplyResources(this.labelProductName, "labelProductName");
            this.labelProductName.Name = "labelProductName";
            // 
            // labelVersion
            // 
            resources.ApplyResources(this.labelVersion, "labelVersion");
            this.labelVersion.Name = "labelVersion";
            // 
            // labelCompanyName
            // 
            resources.ApplyResources(this.labelCompanyName, "labelCompanyName");
            this.labelCompanyName.Name = "labelCompanyName";
            // 
            // labelCopyright
            // 
            resources.ApplyResources(this.labelCopyright, "labelCopyright");
            this.labelCopyright.Name = "labelCopyright";
            // 
            // gbActivatedKeys
            // 
            resources.ApplyResources(this.gbActivatedKeys, "gbActivatedKeys");
            this.gbActivatedKeys.Controls.Add(this.panelMaps);
            this.gbActivatedKeys.Name = "gbActivatedKeys";
            this.gbActivatedKeys.TabStop = false;
            // 
            // panelMaps
            // 
            resources.ApplyResources(this.panelMaps, "panelMaps");
            this.panelMaps.Name = "panelMaps";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // labelDevId
            // 
            resources.ApplyResources(this.labelDevId, "labelDevId");
            this.labelDevId.Name = "labelDevId";
            // 
            // btnCopyDevId
            // 
            resources.ApplyResources(this.btnCopyDevId, "btnCopyDevId");
            this.btnCopyDevId.Name = "btnCopyDevId";
            this.btnCopyDevId.UseVisualStyleBackColor = true;
            this.btnCopyDevId.Click += new System.EventHandler(this.btnCopyDevId_Click);
            // 
            // btnClearAllMaps
            // 
            resources.ApplyResources(this.btnClearAllMaps, "btnClearAllMaps");
            this.btnClearAllMaps.Name = "btnClearAllMaps";
            this.btnClearAllMaps.UseVisualStyleBackColor = true;
            this.btnClearAllMaps.Click += new System.EventHandler(this.btnClearAllMaps_Click);
            // 
            // AboutBox
            // 
            this.AcceptButton = this.okButton;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.btnClearAllMaps);
            this.Controls.Add(this.btnCopyDevId);
            this.Controls.Add(this.labelDevId);
            this.Controls.Add(this.label1);
            this.Controls.Add(this.gbActivatedKeys);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelCompanyName);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelProductName);
            this.Controls.Add(this.btnSybenorKey);
            this.Controls.Add(this.okButton);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "AboutBox";
            this.ShowIcon = false;
            this.ShowInTaskbar = false;
            this.gbActivatedKeys.ResumeLayout(false);
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion
    }
}
