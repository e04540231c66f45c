namespace Melrevio.ARM.ARMCZGForms {
    partial class ARMUpaskSettingsForm {
        private System.ComponentModel.IContainer components = null;

        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        private void InitializeComponent() {
            ((System.ComponentModel.ISupportInitialize)(this.udTransmCommandSignalLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmCentralFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverCalibrationLevel)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverCentralFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSensitivity)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSecurityFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverTelemechanicFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReciverDelayForAllCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransTelemechanicFreq)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayForAllCommands)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmSecureFreq)).BeginInit();
            this.SuspendLayout();
            // 
            // btnMeasurerCorrection
            // 
            this.btnMeasurerCorrection.Enabled = false;
            // 
            // ARMUpaskSettingsForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(1357, 694);
            this.Name = "ARMUpaskSettingsForm";
            this.Text = "ARMUpaskSettingsForm";
            ((System.ComponentModel.ISupportInitialize)(this.udTransmCommandSignalLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmCentralFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverCalibrationLevel)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverCentralFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSensitivity)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverSecurityFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReceiverTelemechanicFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udReciverDelayForAllCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransTelemechanicFreq)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmDelayForAllCommands)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.udTransmSecureFreq)).EndInit();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
