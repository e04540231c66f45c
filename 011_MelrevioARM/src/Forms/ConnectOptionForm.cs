/*
 * Edits a ServerInfo in a modal dialog through an IP text box and two numeric boxes, one for the
 * TCP port and one for the line count. The ServerInfo setter copies an object into the controls,
 * and the getter writes the controls back into that same stored object. The OK handler checks the
 * IP text and sets DialogResult only when the check passes. The numeric handlers limit how many
 * characters can be typed, refill blank text, and keep the port plus the line count at or below
 * 0x10000.
 */
using System;
using System.Net;
using System.ComponentModel;
using System.Windows.Forms;

using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.UUtils;

namespace Melrevio.ARM.Forms
{
	/// <summary>
	/// Форма подключения к серверу
	/// </summary>
	public class ConnectOptionForm : Form
	{
		private IContainer components;
        private System.Windows.Forms.Panel panelControl;
        private System.Windows.Forms.Panel panelWork;
        private System.Windows.Forms.NumericUpDown numericUpDownLines;
        private System.Windows.Forms.NumericUpDown numericUpDownTCPPort;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.Button buttonCancel;
        private System.Windows.Forms.Button buttonOK;
        private System.Windows.Forms.TextBox textBoxIP;

        /// <summary>
        /// The getter returns this same instance after overwriting its fields, so a caller that
        /// assigned an object through the setter gets that object back, now changed.
        /// </summary>
        private ServerInfo m_ServerInfo = new ServerInfo();

		/// <summary>
		/// Конструктор
		/// </summary>
		public ConnectOptionForm()
		{
			InitializeComponent();
		}

		/// <summary>
		/// Информация по серверу
		/// </summary>
		public ServerInfo ServerInfo
		{
			get
			{
				// Reading the property parses the text again on each call and stores the address
				// in the form produced by IPAddress.ToString.
				m_ServerInfo.IPAdress = Utils.TextToIPAddress(textBoxIP.Text).ToString();
				m_ServerInfo.TCPPort = (int)numericUpDownTCPPort.Value;
				m_ServerInfo.LineCount = (int) numericUpDownLines.Value;
				if (!m_ServerInfo.IPAdress.Equals("127.0.0.1"))
					m_ServerInfo.HostName = string.Empty;
				return m_ServerInfo;
			}
			set
			{
				m_ServerInfo = value;

				textBoxIP.Text = m_ServerInfo.IPAdress;
				// The port is not clamped, so it must already lie in 1..65535, because
				// NumericUpDown.Value throws outside Minimum..Maximum.
				numericUpDownTCPPort.Value = m_ServerInfo.TCPPort;
				// The line count is clamped into 1..255, so 0 becomes 1 and 300 becomes 255.
				numericUpDownLines.Value =
					Math.Min(
						Math.Max(
							m_ServerInfo.LineCount, 
							numericUpDownLines.Minimum), 
						numericUpDownLines.Maximum);
			}
		}

		private void buttonOK_Click(object sender, EventArgs e)
		{
			bool ExceptionCatched = false;

			try
			{
				IPAddress ip = Utils.TextToIPAddress(textBoxIP.Text);
				if (ip.GetAddressBytes()[0] == 0)
				{
					Common.Common.ShowError( Properties.Resources.IPAddressFormatError );
					textBoxIP.Focus();
					return;
				}
			}
			catch(Exception exc)
			{
				ExceptionCatched = true;
				Common.Common.ShowError(exc);
			}

			// A parse exception or blank text shows the empty-fields message, and because
			// DialogResult is left unset the form does not close.
			if(ExceptionCatched || textBoxIP.Text.Trim() == string.Empty)
			{
                Common.Common.ShowInfo(Common.Properties.Resources.Melrevio_ARM_EmptyFieldsExists);
				textBoxIP.Focus();
				return;
			}

			// Setting DialogResult on a modal form closes it and returns OK to the caller.
			this.DialogResult = DialogResult.OK;
		}
		/// <summary>
		/// Фокус
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void ConnectOptionForm_Shown(object sender, EventArgs e)
		{
			textBoxIP.Focus();
		}

		/// <summary>
		/// Валидация
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDown_Validating(object sender, CancelEventArgs e)
		{
			NumericUpDown ud = (NumericUpDown)sender;
			if(ud.Text.Trim() == string.Empty)
			{
				// Blank text would leave a stale Value behind, so it is reset to Minimum, which is
				// 1 for both boxes.
				ud.Value = ud.Minimum;
				ud.Text = ud.Value.ToString();
			}
		}
		/// <summary>
		/// Валидация
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownTCPPort_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Вводим не более 5 символов
			if(numericUpDownTCPPort.Text.Length >= 5)
			{
				// Once 5 characters are present, every key except backspace (code 8) is swallowed
				// by replacing it with '\0'.
				if(e.KeyChar != 8)
					e.KeyChar = '\x0';
			}
		}
		/// <summary>
		/// Валидация
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDownLines_KeyPress(object sender, KeyPressEventArgs e)
		{
			// Вводим не более 3 символов
			if(numericUpDownLines.Text.Length >= 3)
			{
				if(e.KeyChar != 8)
					e.KeyChar = '\x0';
			}
		}
		/// <summary>
		/// Валидация
		/// </summary>
		/// <param name="sender"></param>
		/// <param name="e"></param>
		private void numericUpDown_Validated(object sender, EventArgs e)
		{
			// For example, port 65500 with 100 lines sums to 65600, so the line count becomes 36.
			if(numericUpDownTCPPort.Value + numericUpDownLines.Value > 0x10000)
				numericUpDownLines.Value = (0x10000)-numericUpDownTCPPort.Value;
		}
		/// <summary>
		/// Уничтожение объектов
		/// </summary>
		/// <param name="disposing"></param>
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		/// <summary>
		/// Инициализация компонентов формы
		/// </summary>
		private void InitializeComponent() {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(ConnectOptionForm));
            this.panelControl = new System.Windows.Forms.Panel();
            this.buttonCancel = new System.Windows.Forms.Button();
            this.buttonOK = new System.Windows.Forms.Button();
            this.panelWork = new System.Windows.Forms.Panel();
            this.numericUpDownLines = new System.Windows.Forms.NumericUpDown();
            this.numericUpDownTCPPort = new System.Windows.Forms.NumericUpDown();
            this.label3 = new System.Windows.Forms.Label();
            this.label2 = new System.Windows.Forms.Label();
            this.label1 = new System.Windows.Forms.Label();
            this.textBoxIP = new System.Windows.Forms.TextBox();
            this.panelControl.SuspendLayout();
            this.panelWork.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLines)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPPort)).BeginInit();
            this.SuspendLayout();
            // 
            // panelControl
            // 
            this.panelControl.Controls.Add(this.buttonCancel);
            this.panelControl.Controls.Add(this.buttonOK);
            resources.ApplyResources(this.panelControl, "panelControl");
            this.panelControl.Name = "panelControl";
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
            resources.ApplyResources(this.buttonOK, "buttonOK");
            this.buttonOK.Name = "buttonOK";
            this.buttonOK.UseVisualStyleBackColor = true;
            this.buttonOK.Click += new System.EventHandler(this.buttonOK_Click);
            // 
            // panelWork
            // 
            this.panelWork.Controls.Add(this.textBoxIP);
            this.panelWork.Controls.Add(this.numericUpDownLines);
            this.panelWork.Controls.Add(this.numericUpDownTCPPort);
            this.panelWork.Controls.Add(this.label3);
            this.panelWork.Controls.Add(this.label2);
            this.panelWork.Controls.Add(this.label1);
            resources.ApplyResources(this.panelWork, "panelWork");
            this.panelWork.Name = "panelWork";
            // 
            // numericUpDownLines
            // 
            resources.ApplyResources(this.numericUpDownLines, "numericUpDownLines");
            this.numericUpDownLines.Maximum = new decimal(new int[] {
            255,
            0,
            0,
            0});
            this.numericUpDownLines.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLines.Name = "numericUpDownLines";
            this.numericUpDownLines.Value = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownLines.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownLines_KeyPress);
            this.numericUpDownLines.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDown_Validating);
            this.numericUpDownLines.Validated += new System.EventHandler(this.numericUpDown_Validated);
            this.numericUpDownLines.GotFocus += new System.EventHandler(NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // numericUpDownTCPPort
            // 
            resources.ApplyResources(this.numericUpDownTCPPort, "numericUpDownTCPPort");
            this.numericUpDownTCPPort.Maximum = new decimal(new int[] {
            65535,
            0,
            0,
            0});
            this.numericUpDownTCPPort.Minimum = new decimal(new int[] {
            1,
            0,
            0,
            0});
            this.numericUpDownTCPPort.Name = "numericUpDownTCPPort";
            this.numericUpDownTCPPort.Value = new decimal(new int[] {
            7500,
            0,
            0,
            0});
            this.numericUpDownTCPPort.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.numericUpDownTCPPort_KeyPress);
            this.numericUpDownTCPPort.Validating += new System.ComponentModel.CancelEventHandler(this.numericUpDown_Validating);
            this.numericUpDownTCPPort.Validated += new System.EventHandler(this.numericUpDown_Validated);
            this.numericUpDownTCPPort.GotFocus += new System.EventHandler(NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // label3
            // 
            resources.ApplyResources(this.label3, "label3");
            this.label3.Name = "label3";
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            this.label2.Name = "label2";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // textBoxIP
            // 
            resources.ApplyResources(this.textBoxIP, "textBoxIP");
            this.textBoxIP.Name = "textBoxIP";
            // 
            // ConnectOptionForm
            // 
            this.AcceptButton = this.buttonOK;
            resources.ApplyResources(this, "$this");
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.CancelButton = this.buttonCancel;
            this.Controls.Add(this.panelWork);
            this.Controls.Add(this.panelControl);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedDialog;
            this.MaximizeBox = false;
            this.MinimizeBox = false;
            this.Name = "ConnectOptionForm";
            this.ShowInTaskbar = false;
            this.Shown += new System.EventHandler(this.ConnectOptionForm_Shown);
            this.panelControl.ResumeLayout(false);
            this.panelWork.ResumeLayout(false);
            this.panelWork.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownLines)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTCPPort)).EndInit();
            this.ResumeLayout(false);
        }
	}
}
