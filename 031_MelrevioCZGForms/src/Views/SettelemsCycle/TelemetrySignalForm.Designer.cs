namespace Melrevio.CZGForms.Views.SettelemsCycle
{
    partial class TelemetrySignalForm
    {
        /// <summary>
        ///  Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        private void InitializeComponent()
        {
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).BeginInit();
            this.tcMain.SuspendLayout();
            this.SuspendLayout();
            // 
            // tcMain
            // 
            this.tcMain.Size = new System.Drawing.Size(753, 26);
            // 
            // tpReception
            // 
            this.tpReception.Size = new System.Drawing.Size(745, 0);
            // 
            // TelemetrySignalForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1070, 482);
            this.Name = "TeleMeasurementForm";
            this.Text = "TeleMeasurementForm";
            ((System.ComponentModel.ISupportInitialize)(this.actionList)).EndInit();
            this.tcMain.ResumeLayout(false);
            this.ResumeLayout(false);
        }
    }
}
