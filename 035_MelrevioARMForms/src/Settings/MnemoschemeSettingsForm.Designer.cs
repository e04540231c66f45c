namespace Melrevio.ARMForms.Settings
{
    partial class MnemoschemeSettingsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(MnemoschemeSettingsForm));
            this.dtGrdVwMnemoLabels = new System.Windows.Forms.DataGridView();
            this.ColumnLabelName = new System.Windows.Forms.DataGridViewTextBoxColumn();
            this.bindingSource = new System.Windows.Forms.BindingSource(this.components);
            this.panelBottomControls = new System.Windows.Forms.Panel();
            this.labelWriteAndReboot = new System.Windows.Forms.Label();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwMnemoLabels)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).BeginInit();
            this.panelBottomControls.SuspendLayout();
            this.SuspendLayout();
            // 
            // dtGrdVwMnemoLabels
            // 
            this.dtGrdVwMnemoLabels.AllowUserToAddRows = false;
            this.dtGrdVwMnemoLabels.AllowUserToDeleteRows = false;
            this.dtGrdVwMnemoLabels.AutoGenerateColumns = false;
            this.dtGrdVwMnemoLabels.ColumnHeadersHeightSizeMode = System.Windows.Forms.DataGridViewColumnHeadersHeightSizeMode.AutoSize;
            this.dtGrdVwMnemoLabels.Columns.AddRange(new System.Windows.Forms.DataGridViewColumn[] {
            this.ColumnLabelName});
            this.dtGrdVwMnemoLabels.DataSource = this.bindingSource;
            resources.ApplyResources(this.dtGrdVwMnemoLabels, "dtGrdVwMnemoLabels");
            this.dtGrdVwMnemoLabels.Name = "dtGrdVwMnemoLabels";
            // 
            // ColumnLabelName
            // 
            this.ColumnLabelName.DataPropertyName = "LabelName";
            resources.ApplyResources(this.ColumnLabelName, "ColumnLabelName");
            this.ColumnLabelName.Name = "ColumnLabelName";
            // 
            // panelBottomControls
            // 
            this.panelBottomControls.Controls.Add(this.labelWriteAndReboot);
            this.panelBottomControls.Controls.Add(this.buttonCancel);
            this.panelBottomControls.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelBottomControls, "panelBottomControls");
            this.panelBottomControls.Name = "panelBottomControls";
            // 
            // labelWriteAndReboot
            // 
            resources.ApplyResources(this.labelWriteAndReboot, "labelWriteAndReboot");
            this.labelWriteAndReboot.Name = "labelWriteAndReboot";
            // 
            // buttonCancel
            // 
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // MnemoschemeSettingsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.dtGrdVwMnemoLabels);
            this.Controls.Add(this.panelBottomControls);
            this.Name = "MnemoschemeSettingsForm";
            this.ShowInTaskbar = false;
            ((System.ComponentModel.ISupportInitialize)(this.dtGrdVwMnemoLabels)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.bindingSource)).EndInit();
            this.panelBottomControls.ResumeLayout(false);
            this.ResumeLayout(false);
        }

        #endregion

        private System.Windows.Forms.DataGridView dtGrdVwMnemoLabels;
        private System.Windows.Forms.BindingSource bindingSource;
        private System.Windows.Forms.Panel panelBottomControls;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.Label labelWriteAndReboot;
        private System.Windows.Forms.DataGridViewTextBoxColumn ColumnLabelName;
    }
}
