namespace Melrevio.ARM.Forms
{
    partial class SelectColumnsForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SelectColumnsForm));
            this.labelCaption = new System.Windows.Forms.Label();
            this.checkBoxName = new System.Windows.Forms.CheckBox();
            this.checkBoxPrimary = new System.Windows.Forms.CheckBox();
            this.checkBoxSecondary = new System.Windows.Forms.CheckBox();
            this.checkBoxRelated = new System.Windows.Forms.CheckBox();
            this.checkBoxAngle = new System.Windows.Forms.CheckBox();
            this.checkBoxFreq = new System.Windows.Forms.CheckBox();
            this.checkBoxAverage = new System.Windows.Forms.CheckBox();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // labelCaption
            // 
            resources.ApplyResources(this.labelCaption, "labelCaption");
            this.labelCaption.Name = "labelCaption";
            // 
            // checkBoxName
            // 
            resources.ApplyResources(this.checkBoxName, "checkBoxName");
            this.checkBoxName.Checked = true;
            this.checkBoxName.CheckState = System.Windows.Forms.CheckState.Checked;
            this.checkBoxName.Name = "checkBoxName";
            this.checkBoxName.UseVisualStyleBackColor = true;
            // 
            // checkBoxPrimary
            // 
            resources.ApplyResources(this.checkBoxPrimary, "checkBoxPrimary");
            this.checkBoxPrimary.Name = "checkBoxPrimary";
            this.checkBoxPrimary.UseVisualStyleBackColor = true;
            // 
            // checkBoxSecondary
            // 
            resources.ApplyResources(this.checkBoxSecondary, "checkBoxSecondary");
            this.checkBoxSecondary.Name = "checkBoxSecondary";
            this.checkBoxSecondary.UseVisualStyleBackColor = true;
            // 
            // checkBoxRelated
            // 
            resources.ApplyResources(this.checkBoxRelated, "checkBoxRelated");
            this.checkBoxRelated.Name = "checkBoxRelated";
            this.checkBoxRelated.UseVisualStyleBackColor = true;
            // 
            // checkBoxAngle
            // 
            resources.ApplyResources(this.checkBoxAngle, "checkBoxAngle");
            this.checkBoxAngle.Name = "checkBoxAngle";
            this.checkBoxAngle.UseVisualStyleBackColor = true;
            // 
            // checkBoxFreq
            // 
            resources.ApplyResources(this.checkBoxFreq, "checkBoxFreq");
            this.checkBoxFreq.Name = "checkBoxFreq";
            this.checkBoxFreq.UseVisualStyleBackColor = true;
            // 
            // checkBoxAverage
            // 
            resources.ApplyResources(this.checkBoxAverage, "checkBoxAverage");
            this.checkBoxAverage.Name = "checkBoxAverage";
            this.checkBoxAverage.UseVisualStyleBackColor = true;
            // 
            // buttonCancel
            // 
            this.buttonCancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
            resources.ApplyResources(this.buttonCancel, "buttonCancel");
            this.buttonCancel.Name = "buttonCancel";
            this.buttonCancel.UseVisualStyleBackColor = true;
            // 
            // buttonOK
            // 
            this.buttonOK.DialogResult = System.Windows.Forms.DialogResult.OK;
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            // 
            // SelectColumnsForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.buttonOK);
            this.Controls.Add(this.buttonCancel);
            this.Controls.Add(this.checkBoxAverage);
            this.Controls.Add(this.checkBoxFreq);
            this.Controls.Add(this.checkBoxAngle);
            this.Controls.Add(this.checkBoxRelated);
            this.Controls.Add(this.checkBoxSecondary);
            this.Controls.Add(this.checkBoxPrimary);
            this.Controls.Add(this.checkBoxName);
            this.Controls.Add(this.labelCaption);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "SelectColumnsForm";
            this.ShowInTaskbar = false;
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        private System.Windows.Forms.Label labelCaption;
        private System.Windows.Forms.CheckBox checkBoxName;
        private System.Windows.Forms.CheckBox checkBoxPrimary;
        private System.Windows.Forms.CheckBox checkBoxSecondary;
        private System.Windows.Forms.CheckBox checkBoxRelated;
        private System.Windows.Forms.CheckBox checkBoxAngle;
        private System.Windows.Forms.CheckBox checkBoxFreq;
        private System.Windows.Forms.CheckBox checkBoxAverage;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
    }
}
