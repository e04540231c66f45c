namespace Melrevio.ARMForms.Switch
{
    partial class SwitchReportForm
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
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SwitchReportForm));
            this.SuspendLayout();
            // 
            // SwitchReportForm
            // 
            this.AccessibleDescription = null;
            this.AccessibleName = null;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.BackgroundImage = null;
            this.Font = null;
            this.Icon = null;
            this.Name = RootTagName;
            this.ToolTipText = null;
            this.FormClosing += new System.Windows.Forms.FormClosingEventHandler(this.SwitchReportForm_FormClosing);
            this.ResumeLayout(false);
        }

        #endregion
    }
}
