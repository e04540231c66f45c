/*
 * A WinForms settings page for a device line reached over TCP, built on the shared PortProperties
 * page. Loading runs a terminal scan that holds the dialog thread until it ends, then fills the
 * address list with the terminals found. It clamps the stored timeouts and flags addresses that
 * other TCP lines already use; those entries are drawn with a warning image and refused when
 * picked. Validation rejects an address and port pair taken by another line, a malformed dotted
 * IPv4 address or a port outside 0–65535. Saving writes the control values back into the line's
 * TCP settings after the base page has saved.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Melrevio.CZGLib;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;
using Melrevio.Gate.ScanerService;

namespace Melrevio.Gate.Forms
{
    public class PortPropertiesTCP : PortProperties
	{
		/// <summary>
		/// Host value at load time; restored when the user picks an address that another line
		/// holds.
		/// </summary>
		private string _defaultAddress;
		private GroupBox groupBox;
		private TextBox textBoxTCPPort;
		private Label label3;
		private Label labelTCPTimeout;
		private NumericUpDown numericUpDownTimeout;
		private ComboBox comboBoxIPAddress;
		private Label label5;
		private TextBox tbFTPUserName;
		private Label label4;
		private TextBox tbFTPPassword;
		private GroupBox groupBoxFTP;
		private CheckBox cbFtpEnable;
		private NumericUpDown numericUpDownFtpTimeout;
		private Label label6;
		private Label labelPort;

		private System.ComponentModel.IContainer components = null;

		public PortPropertiesTCP()
		{
			InitializeComponent();
		}

		protected override void LoadProperties()
		{
			TerminalIPScaner scaner = new TerminalIPScaner(50001, 50000);
			try
			{
				using (scaner)
				{
					scaner.Start();
					// Polls every 500 ms until the scanner clears IsWork, so the dialog cannot
					// respond during the scan.
					while (scaner.IsWork)
					{
						System.Threading.Thread.Sleep(500);
					}
				}
			}
			catch (Exception)
			{
				// On any scan failure the list is emptied and the error is logged, and loading
				// carries on.
				scaner.IsWork = false;
				comboBoxIPAddress.Items.Clear();
				Gate.Log.Info(Resources.AutoAddingTerminals_Error);
			}
			comboBoxIPAddress.Items.Clear();
			if (scaner.FindedTerminalIPs.Count > 0)
				comboBoxIPAddress.Items.AddRange(scaner.FindedTerminalIPs.ToArray());

			base.LoadProperties();
			TCPSettings tcpPortSettings = (TCPSettings)LineSettings.PortSettings;
			// Each timeout is forced into range: a value below the minimum becomes the minimum and
			// a value above MaxTimeOut becomes MaxTimeOut. The FTP timeout uses its own lower
			// bound but shares the upper one.
			tcpPortSettings.Timeout.Value = Math.Min(Math.Max(tcpPortSettings.Timeout.Value, Features.MinTimeOut), Features.MaxTimeOut);
			tcpPortSettings.FtpTimeout.Value = Math.Min(Math.Max(tcpPortSettings.FtpTimeout.Value, Features.MinFtpTimeOut), Features.MaxTimeOut);

			_defaultAddress = tcpPortSettings.Host.Value;
			// A stored host that the scan did not find is added to the list, built from the line's
			// first terminal, so it still appears. An empty host adds nothing.
			TerminalAddrInfo existedAddressInComboBox =
				comboBoxIPAddress.Items.Cast<TerminalAddrInfo>()
					.FirstOrDefault(ip => ip.ToString().Equals(tcpPortSettings.Host.Value));
			if (existedAddressInComboBox == null && !string.IsNullOrEmpty(tcpPortSettings.Host.Value))
			{
				comboBoxIPAddress.Items.Add(new TerminalAddrInfo(System.Net.IPAddress.Parse(tcpPortSettings.Host.Value), LineSettings.TeminalList.First(), 0, ""));
			}
			// Deferred query over the other TCP lines' Host values; it is evaluated again on each
			// Contains call below.
			var usedTcpIPs = from x in LineSettings.Owner.LineSettingList
					where !ReferenceEquals(x, LineSettings) && x.PortSettings is TCPSettings
					select x.PortSettings.Parameters["Host"].Value;
			// Only scanned entries get a flag. An address is marked in use when another line holds
			// it and it is not this line's own host. A host added above keeps whatever flag it was
			// built with.
			scaner.FindedTerminalIPs.ForEach(addr =>
			                                 	{
			                                 		addr.IsActive = 
			                                 			addr.ToString() != tcpPortSettings.Host.Value && usedTcpIPs.Contains(addr.ToString());
			                                 	});
			comboBoxIPAddress.Text = tcpPortSettings.Host.Value;
			textBoxTCPPort.Text = tcpPortSettings.RemotePort.Value.ToString();
			numericUpDownTimeout.Value = tcpPortSettings.Timeout.Value;

			tbFTPUserName.Text = tcpPortSettings.FtpUserName.Value;
			tbFTPPassword.Text = tcpPortSettings.FtpPassword.Value;
			cbFtpEnable.Checked = tcpPortSettings.FtpEnable.Value;
			numericUpDownFtpTimeout.Value = (int)tcpPortSettings.FtpTimeout;

			// Runs after the fields are filled because it may overwrite the port with 502 and
			// uncheck FTP to suit the loaded protocol.
			comboBoxDeviceProtocol_SelectedIndexChanged(this, null);
			cbFtpEnable_CheckedChanged(null, null);
		}

		protected override void SaveProperties()
		{
			base.SaveProperties();
			TCPSettings tcpPortSettings = (TCPSettings)this.LineSettings.PortSettings;
			tcpPortSettings.Host.Value = System.Net.IPAddress.Parse(comboBoxIPAddress.Text.Replace(" ", string.Empty)).ToString();
			tcpPortSettings.RemotePort.Value = Convert.ToInt32(textBoxTCPPort.Text);
			LineSettings.OscLoadTeminalListStr = textBoxTerminalAddress.Text;
			tcpPortSettings.Timeout.Value = (int)numericUpDownTimeout.Value;
			// The same timeout is written to both the port settings and the line settings.
			LineSettings.Timeout.Value = (int)numericUpDownTimeout.Value;
			tcpPortSettings.FtpUserName.Value = tbFTPUserName.Text;
			tcpPortSettings.FtpPassword.Value = tbFTPPassword.Text;
			tcpPortSettings.FtpEnable.Value = cbFtpEnable.Checked;
			tcpPortSettings.FtpTimeout.Value = (int)numericUpDownFtpTimeout.Value;
		}

		protected override bool ValidateProperties(out string errorMsg)
		{
			if (!base.ValidateProperties(out errorMsg))
				return false;

			// The busy check compares the address and port text as typed, before spaces are
			// stripped.
			var busyPort = (from x in LineSettings.Owner.LineSettingList
						   where !ReferenceEquals(x, LineSettings) && x.PortSettings is TCPSettings
						   where (comboBoxIPAddress.Text.Equals(x.PortSettings.Parameters["Host"].Value) &&
							   textBoxTCPPort.Text.Equals(x.PortSettings.Parameters["RemotePort"].Value))
						   select x).FirstOrDefault();
			if (busyPort != null)
			{
				errorMsg = Resources.PortPropertiesTCP_ValidateProperties_1;
				return false;
			}

			bool error = false;
			// For example, "192.168.1. 7" splits into four parts, each 0–255, and passes. "10.0.0"
			// has three parts and fails.
			string[] items = comboBoxIPAddress.Text.Replace(" ", string.Empty).Split(new char[] {'.'});
			if (items.Length == 4)
			{
				foreach (var item in items)
				{
					int nItem;
					if (!int.TryParse(item, out nItem) || nItem > 255 || nItem < 0)
					{
						error = true;
						break;
					}
				}
			}
			else
			{
				error = true;
			}

			if (error)
			{
				errorMsg = Resources.PortPropertiesTCP_ValidateProperties_2;
				return false;
			}
			 
		    comboBoxIPAddress.Text = string.Join(".", items.Select(int.Parse));

			ushort value;
			// Any value from 0 to 65535 parses; anything else is rejected.
			if (!ushort.TryParse(textBoxTCPPort.Text, out value))
			{
				errorMsg = Resources.PortPropertiesTCP_ValidateProperties_3;
				return false;
			}


			errorMsg = string.Empty;
			return true;
		}

		protected override IEnumerable<DevProtocolType> GetSupportedDeviceProtocols()
		{
			yield return DevProtocolType.ModbusTCP;
			yield return DevProtocolType.ModbusRtuByTCP;
			yield return DevProtocolType.Iec103;
		}

		private void comboBoxDeviceProtocol_SelectedIndexChanged(object sender, EventArgs e)
		{
			DevProtocolType protocol = (DevProtocolType)comboBoxDeviceProtocol.SelectedItem;
			// ModbusTCP fixes the port at 502 and enables FTP. Other protocols make the port
			// editable, disable the FTP group and clear the FTP checkbox.
			textBoxTCPPort.ReadOnly = groupBoxFTP.Enabled = (protocol == DevProtocolType.ModbusTCP);
			if (textBoxTCPPort.ReadOnly)
				textBoxTCPPort.Text = "502";
			if (protocol != DevProtocolType.ModbusTCP)
				cbFtpEnable.Checked = false;
		}

		/// <summary>
		/// Draws a square image the height of the item at the left for addresses in use. The text
		/// always starts at height + 4 pixels, so entries line up with or without the image.
		/// </summary>
		private void comboBoxIPAddress_DrawItem(object sender, DrawItemEventArgs e)
		{
			if (e.Index < 0)
				return;
			e.DrawBackground();

			TerminalAddrInfo addrInfo = (TerminalAddrInfo)comboBoxIPAddress.Items[e.Index];
			if (addrInfo.IsActive)
				e.Graphics.DrawImage(Resources.Wrong, e.Bounds.Left + 2, e.Bounds.Top + 1, e.Bounds.Height - 1, e.Bounds.Height - 1);
			using (var textBrush = new SolidBrush(comboBoxIPAddress.ForeColor))
			{
				e.Graphics.DrawString(addrInfo.ToString(), comboBoxIPAddress.Font, textBrush, e.Bounds.Left + 4 + e.Bounds.Height, e.Bounds.Top + 1);
			}
			
			e.DrawFocusRectangle();
		}

		/// <summary>
		/// Choosing an address flagged as in use shows an error and puts back the address that was
		/// loaded.
		/// </summary>
		private void comboBoxIPAddress_SelectedIndexChanged(object sender, EventArgs e)
		{
			var addrList = comboBoxIPAddress.Items.Cast<TerminalAddrInfo>();
			TerminalAddrInfo current = addrList.FirstOrDefault(item => item.ToString().Equals(comboBoxIPAddress.Text));
			if (current != null && current.IsActive == true)
			{
				Common.Common.ShowError(Resources.PortPropertiesTCP_ValidateProperties_1);
				comboBoxIPAddress.Text = _defaultAddress;
			}
		}

		private void cbFtpEnable_CheckedChanged(object sender, EventArgs e)
		{
			// The FTP fields are editable only while FTP is checked.
			tbFTPPassword.Enabled = tbFTPUserName.Enabled = numericUpDownFtpTimeout.Enabled = cbFtpEnable.Checked;
		}
        #region Component Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortPropertiesTCP));
			this.groupBox = new System.Windows.Forms.GroupBox();
			this.comboBoxIPAddress = new System.Windows.Forms.ComboBox();
			this.labelTCPTimeout = new System.Windows.Forms.Label();
			this.numericUpDownTimeout = new System.Windows.Forms.NumericUpDown();
			this.textBoxTCPPort = new System.Windows.Forms.TextBox();
			this.label3 = new System.Windows.Forms.Label();
			this.tbFTPPassword = new System.Windows.Forms.TextBox();
			this.label5 = new System.Windows.Forms.Label();
			this.tbFTPUserName = new System.Windows.Forms.TextBox();
			this.label4 = new System.Windows.Forms.Label();
			this.groupBoxFTP = new System.Windows.Forms.GroupBox();
			this.numericUpDownFtpTimeout = new System.Windows.Forms.NumericUpDown();
			this.label6 = new System.Windows.Forms.Label();
			this.cbFtpEnable = new System.Windows.Forms.CheckBox();
			this.labelPort = new System.Windows.Forms.Label();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOscDlPeriod)).BeginInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequestPeriod)).BeginInit();
			this.groupBox.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).BeginInit();
			this.groupBoxFTP.SuspendLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFtpTimeout)).BeginInit();
			this.SuspendLayout();
			// 
			// ButtonCancel
			// 
			resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
			// 
			// OkButton
			// 
			resources.ApplyResources(this.OkButton, "OkButton");
			// 
			// comboBoxDeviceProtocol
			// 
			this.comboBoxDeviceProtocol.SelectedIndexChanged += new System.EventHandler(this.comboBoxDeviceProtocol_SelectedIndexChanged);
			// 
			// groupBox
			// 
			resources.ApplyResources(this.groupBox, "groupBox");
			this.groupBox.Controls.Add(this.labelPort);
			this.groupBox.Controls.Add(this.comboBoxIPAddress);
			this.groupBox.Controls.Add(this.labelTCPTimeout);
			this.groupBox.Controls.Add(this.numericUpDownTimeout);
			this.groupBox.Controls.Add(this.textBoxTCPPort);
			this.groupBox.Controls.Add(this.label3);
			this.groupBox.Name = "groupBox";
			this.groupBox.TabStop = false;
			// 
			// comboBoxIPAddress
			// 
			resources.ApplyResources(this.comboBoxIPAddress, "comboBoxIPAddress");
			this.comboBoxIPAddress.DrawMode = System.Windows.Forms.DrawMode.OwnerDrawFixed;
			this.comboBoxIPAddress.FormattingEnabled = true;
			this.comboBoxIPAddress.Name = "comboBoxIPAddress";
			this.comboBoxIPAddress.DrawItem += new System.Windows.Forms.DrawItemEventHandler(this.comboBoxIPAddress_DrawItem);
			this.comboBoxIPAddress.SelectedIndexChanged += new System.EventHandler(this.comboBoxIPAddress_SelectedIndexChanged);
			// 
			// labelTCPTimeout
			// 
			resources.ApplyResources(this.labelTCPTimeout, "labelTCPTimeout");
			this.labelTCPTimeout.Cursor = System.Windows.Forms.Cursors.Default;
			this.labelTCPTimeout.Name = "labelTCPTimeout";
			// 
			// numericUpDownTimeout
			// 
			resources.ApplyResources(this.numericUpDownTimeout, "numericUpDownTimeout");
			this.numericUpDownTimeout.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numericUpDownTimeout.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
			this.numericUpDownTimeout.Name = "numericUpDownTimeout";
			this.numericUpDownTimeout.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
			// 
			// textBoxTCPPort
			// 
			resources.ApplyResources(this.textBoxTCPPort, "textBoxTCPPort");
			this.textBoxTCPPort.Name = "textBoxTCPPort";
			this.textBoxTCPPort.ReadOnly = true;
			// 
			// label3
			// 
			resources.ApplyResources(this.label3, "label3");
			this.label3.Name = "label3";
			// 
			// tbFTPPassword
			// 
			resources.ApplyResources(this.tbFTPPassword, "tbFTPPassword");
			this.tbFTPPassword.Name = "tbFTPPassword";
			// 
			// label5
			// 
			resources.ApplyResources(this.label5, "label5");
			this.label5.Name = "label5";
			// 
			// tbFTPUserName
			// 
			resources.ApplyResources(this.tbFTPUserName, "tbFTPUserName");
			this.tbFTPUserName.ForeColor = System.Drawing.SystemColors.WindowText;
			this.tbFTPUserName.Name = "tbFTPUserName";
			// 
			// label4
			// 
			resources.ApplyResources(this.label4, "label4");
			this.label4.Name = "label4";
			// 
			// groupBoxFTP
			// 
			resources.ApplyResources(this.groupBoxFTP, "groupBoxFTP");
			this.groupBoxFTP.Controls.Add(this.numericUpDownFtpTimeout);
			this.groupBoxFTP.Controls.Add(this.label6);
			this.groupBoxFTP.Controls.Add(this.tbFTPPassword);
			this.groupBoxFTP.Controls.Add(this.cbFtpEnable);
			this.groupBoxFTP.Controls.Add(this.label5);
			this.groupBoxFTP.Controls.Add(this.tbFTPUserName);
			this.groupBoxFTP.Controls.Add(this.label4);
			this.groupBoxFTP.Name = "groupBoxFTP";
			this.groupBoxFTP.TabStop = false;
			// 
			// numericUpDownFtpTimeout
			// 
			resources.ApplyResources(this.numericUpDownFtpTimeout, "numericUpDownFtpTimeout");
			this.numericUpDownFtpTimeout.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
			this.numericUpDownFtpTimeout.Minimum = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			this.numericUpDownFtpTimeout.Name = "numericUpDownFtpTimeout";
			this.numericUpDownFtpTimeout.Value = new decimal(new int[] {
            5000,
            0,
            0,
            0});
			// 
			// label6
			// 
			resources.ApplyResources(this.label6, "label6");
			this.label6.Cursor = System.Windows.Forms.Cursors.Default;
			this.label6.Name = "label6";
			// 
			// cbFtpEnable
			// 
			resources.ApplyResources(this.cbFtpEnable, "cbFtpEnable");
			this.cbFtpEnable.Name = "cbFtpEnable";
			this.cbFtpEnable.UseVisualStyleBackColor = true;
			this.cbFtpEnable.CheckedChanged += new System.EventHandler(this.cbFtpEnable_CheckedChanged);
			// 
			// labelPort
			// 
			resources.ApplyResources(this.labelPort, "labelPort");
			this.labelPort.Name = "labelPort";
			// 
			// PortPropertiesTCP
			// 
			resources.ApplyResources(this, "$this");
			this.Controls.Add(this.groupBoxFTP);
			this.Controls.Add(this.groupBox);
			this.Name = "PortPropertiesTCP";
			this.Controls.SetChildIndex(this.groupBox, 0);
			this.Controls.SetChildIndex(this.groupBoxFTP, 0);
			this.Controls.SetChildIndex(this.panel3, 0);
			this.Controls.SetChildIndex(this.checkBoxOscillDownload, 0);
			this.Controls.SetChildIndex(this.labelSyncTerminalAddress, 0);
			this.Controls.SetChildIndex(this.textBoxSyncTerminalAddress, 0);
			this.Controls.SetChildIndex(this.numericUpDownRequestPeriod, 0);
			this.Controls.SetChildIndex(this.labelTerminalAddress, 0);
			this.Controls.SetChildIndex(this.labelRequestPeriod, 0);
			this.Controls.SetChildIndex(this.textBoxTerminalAddress, 0);
			this.Controls.SetChildIndex(this.numericUpDownOscDlPeriod, 0);
			this.Controls.SetChildIndex(this.labelOscPeriod, 0);
			this.Controls.SetChildIndex(this.panel2, 0);
			this.Controls.SetChildIndex(this.labelSyncMethod, 0);
			this.Controls.SetChildIndex(this.comboBoxSyncMethod, 0);
			this.Controls.SetChildIndex(this.ButtonCancel, 0);
			this.Controls.SetChildIndex(this.OkButton, 0);
			this.Controls.SetChildIndex(this.checkBoxEnable, 0);
			this.Controls.SetChildIndex(this.comboBoxDeviceProtocol, 0);
			this.Controls.SetChildIndex(this.label22, 0);
			this.Controls.SetChildIndex(this.checkBoxTimeSync, 0);
			this.Controls.SetChildIndex(this.numericUpDown2, 0);
			this.Controls.SetChildIndex(this.label2, 0);
			this.Controls.SetChildIndex(this.panel1, 0);
			((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownOscDlPeriod)).EndInit();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequestPeriod)).EndInit();
			this.groupBox.ResumeLayout(false);
			this.groupBox.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeout)).EndInit();
			this.groupBoxFTP.ResumeLayout(false);
			this.groupBoxFTP.PerformLayout();
			((System.ComponentModel.ISupportInitialize)(this.numericUpDownFtpTimeout)).EndInit();
			this.ResumeLayout(false);
			this.PerformLayout();

        }
        #endregion

        protected override void Dispose( bool disposing )
        {
            if( disposing && components != null )
            {
                components.Dispose();
            }
            base.Dispose( disposing );
        }
    }
}
