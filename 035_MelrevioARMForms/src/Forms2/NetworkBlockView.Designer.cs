namespace Melrevio.ARMForms.Forms2
{
	partial class NetworkBlockView
	{
		private System.ComponentModel.IContainer components = null;

		protected override void Dispose(bool disposing)
		{
			if (disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		private void InitializeComponent()
		{
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(NetworkBlockView));
			this.labelCurrentScaleFactor = new System.Windows.Forms.Label();
			this.labelVoltageScaleFactor = new System.Windows.Forms.Label();
			this.labelEthernetPortsMode = new System.Windows.Forms.Label();
			this.labelID = new System.Windows.Forms.Label();
			this.numericCurrent = new System.Windows.Forms.NumericUpDown();
			this.numericVoltage = new System.Windows.Forms.NumericUpDown();
			this.comboBoxMode = new System.Windows.Forms.ComboBox();
			this.textBoxID = new System.Windows.Forms.TextBox();
			this.labelMacAdress = new System.Windows.Forms.Label();
			this.textBoxMacAdress = new System.Windows.Forms.TextBox();
			((System.ComponentModel.ISupportInitialize)(this.numericCurrent)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericVoltage)).BeginInit();
			this.SuspendLayout();
			// 
			// labelCurrentScaleFactor
			// 
			resources.ApplyResources(this.labelCurrentScaleFactor, "labelCurrentScaleFactor");
			this.labelCurrentScaleFactor.Name = "labelCurrentScaleFactor";
			// 
			// labelVoltageScaleFactor
			// 
			resources.ApplyResources(this.labelVoltageScaleFactor, "labelVoltageScaleFactor");
			this.labelVoltageScaleFactor.Name = "labelVoltageScaleFactor";
			// 
			// labelEthernetPortsMode
			// 
			resources.ApplyResources(this.labelEthernetPortsMode, "labelEthernetPortsMode");
			this.labelEthernetPortsMode.Name = "labelEthernetPortsMode";
			// 
			// labelID
			// 
			resources.ApplyResources(this.labelID, "labelID");
			this.labelID.Name = "labelID";
			// 
			// numericCurrent
			// 
			resources.ApplyResources(this.numericCurrent, "numericCurrent");
			this.numericCurrent.Maximum = new decimal(new int[] {
			999999999,
			0,
			0,
			0});
			this.numericCurrent.Name = "numericCurrent";
			this.numericCurrent.ValueChanged += new System.EventHandler(this.numericCurrent_ValueChanged);
			this.numericCurrent.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// numericVoltage
			// 
			resources.ApplyResources(this.numericVoltage, "numericVoltage");
			this.numericVoltage.Maximum = new decimal(new int[] {
			999999999,
			0,
			0,
			0});
			this.numericVoltage.Name = "numericVoltage";
			this.numericVoltage.ValueChanged += new System.EventHandler(this.numericVoltage_ValueChanged);
			this.numericVoltage.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
			// 
			// comboBoxMode
			// 
			resources.ApplyResources(this.comboBoxMode, "comboBoxMode");
			this.comboBoxMode.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
			this.comboBoxMode.FormattingEnabled = true;
			this.comboBoxMode.Items.AddRange(new object[] {
			resources.GetString("comboBoxMode.Items"),
			resources.GetString("comboBoxMode.Items1"),
			resources.GetString("comboBoxMode.Items2")});
			this.comboBoxMode.Name = "comboBoxMode";
			this.comboBoxMode.SelectedIndexChanged += new System.EventHandler(this.comboBoxMode_SelectedIndexChanged);
			// 
			// textBoxID
			// 
			resources.ApplyResources(this.textBoxID, "textBoxID");
			this.textBoxID.Name = "textBoxID";
			this.textBoxID.TextChanged += new System.EventHandler(this.textBoxID_TextChanged);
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
			// NetworkBlockView
			// 
			resources.ApplyResources(this, "$this");
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.Controls.Add(this.textBoxMacAdress);
			this.Controls.Add(this.labelMacAdress);
			this.Controls.Add(this.textBoxID);
			this.Controls.Add(this.comboBoxMode);
			this.Controls.Add(this.numericVoltage);
			this.Controls.Add(this.numericCurrent);
			this.Controls.Add(this.labelID);
			this.Controls.Add(this.labelEthernetPortsMode);
			this.Controls.Add(this.labelVoltageScaleFactor);
			this.Controls.Add(this.labelCurrentScaleFactor);
			this.Name = "NetworkBlockView";
			((System.ComponentModel.ISupportInitialize)(this.numericCurrent)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericVoltage)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();
		}

		private System.Windows.Forms.Label labelCurrentScaleFactor;
		private System.Windows.Forms.Label labelVoltageScaleFactor;
		private System.Windows.Forms.Label labelEthernetPortsMode;
		private System.Windows.Forms.Label labelID;
		private System.Windows.Forms.NumericUpDown numericCurrent;
		private System.Windows.Forms.NumericUpDown numericVoltage;
		private System.Windows.Forms.ComboBox comboBoxMode;
		private System.Windows.Forms.TextBox textBoxID;
		private System.Windows.Forms.Label labelMacAdress;
		private System.Windows.Forms.TextBox textBoxMacAdress;
	}
}
