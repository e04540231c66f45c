namespace Melrevio.CZGForms.Controls {
    partial class NetworkSensorBlock {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing) {
            if (disposing && (components != null)) {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkSensorBlock));
            this.labelCurrentScaleFactror = new System.Windows.Forms.Label();
            this.labelVoltageScaleFactor = new System.Windows.Forms.Label();
            this.labelSMV_ID = new System.Windows.Forms.Label();
            this.labelEthernetPortsMode = new System.Windows.Forms.Label();
            this.numericCurrentScaleFactror = new System.Windows.Forms.NumericUpDown();
            this.numericVoltageScaleFactror = new System.Windows.Forms.NumericUpDown();
            this.comboBoxEthernetPortsMode = new System.Windows.Forms.ComboBox();
            this.textBoxSMV_ID = new System.Windows.Forms.TextBox();
            this.labelMacAdress = new System.Windows.Forms.Label();
            this.textBoxMacAdress = new System.Windows.Forms.TextBox();
            ((System.ComponentModel.ISupportInitialize)(this.numericCurrentScaleFactror)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericVoltageScaleFactror)).BeginInit();
            this.SuspendLayout();
            // 
            // labelCurrentScaleFactror
            // 
            resources.ApplyResources(this.labelCurrentScaleFactror, "labelCurrentScaleFactror");
            this.labelCurrentScaleFactror.Name = "labelCurrentScaleFactror";
            // 
            // labelVoltageScaleFactor
            // 
            resources.ApplyResources(this.labelVoltageScaleFactor, "labelVoltageScaleFactor");
            this.labelVoltageScaleFactor.Name = "labelVoltageScaleFactor";
            // 
            // labelSMV_ID
            // 
            resources.ApplyResources(this.labelSMV_ID, "labelSMV_ID");
            this.labelSMV_ID.Name = "labelSMV_ID";
            // 
            // labelEthernetPortsMode
            // 
            resources.ApplyResources(this.labelEthernetPortsMode, "labelEthernetPortsMode");
            this.labelEthernetPortsMode.Name = "labelEthernetPortsMode";
            // 
            // numericCurrentScaleFactror
            // 
            resources.ApplyResources(this.numericCurrentScaleFactror, "numericCurrentScaleFactror");
            this.numericCurrentScaleFactror.Maximum = new decimal(new int[] {
            1000000000,
            0,
            0,
            0});
            this.numericCurrentScaleFactror.Name = "numericCurrentScaleFactror";
            this.numericCurrentScaleFactror.ValueChanged += new System.EventHandler(this.numericCurrentScaleFactror_ValueChanged);
            this.numericCurrentScaleFactror.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // numericVoltageScaleFactror
            // 
            resources.ApplyResources(this.numericVoltageScaleFactror, "numericVoltageScaleFactror");
            this.numericVoltageScaleFactror.Maximum = new decimal(new int[] {
            100000000,
            0,
            0,
            0});
            this.numericVoltageScaleFactror.Name = "numericVoltageScaleFactror";
            this.numericVoltageScaleFactror.ValueChanged += new System.EventHandler(this.numericVoltageScaleFactror_ValueChanged);
            this.numericVoltageScaleFactror.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // comboBoxEthernetPortsMode
            // 
            resources.ApplyResources(this.comboBoxEthernetPortsMode, "comboBoxEthernetPortsMode");
            this.comboBoxEthernetPortsMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxEthernetPortsMode.FormattingEnabled = true;
            this.comboBoxEthernetPortsMode.Items.AddRange(new object[] {
            resources.GetString("comboBoxEthernetPortsMode.Items"),
            resources.GetString("comboBoxEthernetPortsMode.Items1"),
            resources.GetString("comboBoxEthernetPortsMode.Items2")});
            this.comboBoxEthernetPortsMode.Name = "comboBoxEthernetPortsMode";
            this.comboBoxEthernetPortsMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxEthernetPortsMode_SelectedIndexChanged);
            // 
            // textBoxSMV_ID
            // 
            resources.ApplyResources(this.textBoxSMV_ID, "textBoxSMV_ID");
            this.textBoxSMV_ID.Name = "textBoxSMV_ID";
            this.textBoxSMV_ID.TextChanged += new System.EventHandler(this.textBoxSMV_ID_TextChanged);
            // 
            // labelMacAdress
            // 
            resources.ApplyResources(this.labelMacAdress, "labelMacAdress");
            this.labelMacAdress.Name = "labelMacAdress";
            // 
            // textBoxMacAdress
            // 
            resources.ApplyResources(this.textBoxMacAdress, "textBoxMacAdress");
            this.textBoxMacAdress.Name = "textBoxMacAdress";
            this.textBoxMacAdress.TextChanged += new System.EventHandler(this.textBoxMacAdress_TextChanged);
            this.textBoxMacAdress.Validating += new System.ComponentModel.CancelEventHandler(this.textBoxMacAdress_Validating);
            // 
            // NetworkSensorBlock
            // 
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.textBoxMacAdress);
            this.Controls.Add(this.labelMacAdress);
            this.Controls.Add(this.textBoxSMV_ID);
            this.Controls.Add(this.comboBoxEthernetPortsMode);
            this.Controls.Add(this.numericVoltageScaleFactror);
            this.Controls.Add(this.numericCurrentScaleFactror);
            this.Controls.Add(this.labelSMV_ID);
            this.Controls.Add(this.labelEthernetPortsMode);
            this.Controls.Add(this.labelVoltageScaleFactor);
            this.Controls.Add(this.labelCurrentScaleFactror);
            this.Name = "NetworkSensorBlock";
            ((System.ComponentModel.ISupportInitialize)(this.numericCurrentScaleFactror)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericVoltageScaleFactror)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();

        }

        #endregion

        private System.Windows.Forms.Label labelCurrentScaleFactror;
        private System.Windows.Forms.Label labelVoltageScaleFactor;
        private System.Windows.Forms.Label labelSMV_ID;
        private System.Windows.Forms.Label labelEthernetPortsMode;
        private System.Windows.Forms.NumericUpDown numericCurrentScaleFactror;
        private System.Windows.Forms.NumericUpDown numericVoltageScaleFactror;
        private System.Windows.Forms.ComboBox comboBoxEthernetPortsMode;
        private System.Windows.Forms.TextBox textBoxSMV_ID;
        private System.Windows.Forms.Label labelMacAdress;
        private System.Windows.Forms.TextBox textBoxMacAdress;
    }
}
