/*
 * Edits the USB port of one line in a properties dialog built on PortProperties. LoadProperties
 * fills a drop-down with the USB devices that USBPort.GetUSBSettingsList reports, minus those
 * whose ID another line of the same owner already uses, and selects the line's current device.
 * SaveProperties writes the chosen device, timeout and terminal address back to LineSettings. The
 * device protocol is fixed to ModbusRTU, and OK closes the dialog only from its click handler.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;

using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;
using Melrevio.Gate.DeviceProtocols;

using Melrevio.UUtils;

namespace Melrevio.Gate.Forms
{
    public class PortPropertiesUSB : PortProperties
    {
        public PortPropertiesUSB()
        {
            this.InitializeComponent();
        }

        protected override void LoadProperties()
        {
            base.LoadProperties();

            // LineSettings.PortSettings must already be a USBSettings, or this cast throws.
            var portSettings = (USBSettings)this.LineSettings.PortSettings;

            var usbSettingsExisting = this.LineSettings.Owner.LineSettingList
                                                .Where(x => x.PortSettings is USBSettings)
                                                .Select(l => l.PortSettings)
                                                .OfType<USBSettings>()
                                                .ToList();

            // A detected device is kept when every existing USB setting is either this line's own
            // or has a different ID. For example, if this line has ID 1, another line has ID 2,
            // and devices 1, 2 and 3 are detected, the list becomes 1 and 3.
            this.usbSettingsList = USBPort.GetUSBSettingsList()
                                          .Where(s => usbSettingsExisting.All(s1 => s1 == portSettings || !s1.ID.Equals(s.ID)))
                                          .ToList();

            this.comboBoxUSBDevices.Items.Clear();

            // Matching is by ToString, not ID. A match is swapped for the line's own settings
            // object, which moves to the end of the list, so that object (with its timeout) is
            // bound and selected.
            var settingsItem = this.usbSettingsList.FirstOrDefault(setting => setting.ToString() == portSettings.ToString());
            if (settingsItem != null)
            {
                this.usbSettingsList.Remove(settingsItem);
                this.usbSettingsList.Add(portSettings);
            }

            this.comboBoxUSBDevices.DataSource = this.usbSettingsList;
            // With no match, the first free device is selected. If the list is empty, nothing is
            // selected.
            this.comboBoxUSBDevices.SelectedItem = settingsItem != null
                                                       ? this.usbSettingsList.FirstOrDefault(x => x.ToString() == portSettings.ToString())
                                                       : this.usbSettingsList.FirstOrDefault();

            this.numericUpDownTimeOut.Value = portSettings.Timeout.Value;

            // OK stays disabled when no free device is left.
            this.OkButton.Enabled = this.usbSettingsList.Any();
            this.comboBoxDeviceProtocol.SelectedItem = DevProtocolType.ModbusRTU;
            this.comboBoxDeviceProtocol.Enabled = false;
        }

        protected override void SaveProperties()
        {
            base.SaveProperties();

            // If nothing is selected, the line keeps its previous port settings.
            if (this.comboBoxUSBDevices.SelectedItem is USBSettings)
                this.LineSettings.PortSettings = (USBSettings)this.comboBoxUSBDevices.SelectedItem;

            ((USBSettings)this.LineSettings.PortSettings).Timeout.Value = (int)this.numericUpDownTimeOut.Value;
            this.LineSettings.OscLoadTeminalListStr = this.textBoxTerminalAddress.Text;
            // The timeout is stored both on the port settings and on the line itself.
            this.LineSettings.Timeout.Value = (int)this.numericUpDownTimeOut.Value;
        }

        protected override IEnumerable<DevProtocolType> GetSupportedDeviceProtocols()
        {
            yield return DevProtocolType.ModbusRTU;
        }

        private void OkButton_Click(object sender, EventArgs e)
        {
            // OkButton.DialogResult is set to None in InitializeComponent, so the dialog closes
            // only when this sets OK for an item with non-empty text.
            if (!this.comboBoxUSBDevices.SelectedItem.ToString().Equals(string.Empty))
                this.DialogResult = DialogResult.OK;
        }

        private void OkButton_KeyPress(object sender, KeyPressEventArgs e)
        {
            // A key press on OK runs the same check as a click.
            this.OkButton_Click(sender, e);
        }

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (this.components != null))
            {
                this.components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(PortPropertiesUSB));
            this.groupBox = new System.Windows.Forms.GroupBox();
            this.numericUpDownTimeOut = new System.Windows.Forms.NumericUpDown();
            this.labelTimeout = new System.Windows.Forms.Label();
            this.comboBoxUSBDevices = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOscDlPeriod)).BeginInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequestPeriod)).BeginInit();
            this.groupBox.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).BeginInit();
            this.SuspendLayout();
            // 
            // ButtonCancel
            // 
            resources.ApplyResources(this.ButtonCancel, "ButtonCancel");
            // 
            // OkButton
            // 
            resources.ApplyResources(this.OkButton, "OkButton");
            this.OkButton.DialogResult = System.Windows.Forms.DialogResult.None;
            this.OkButton.Click += new System.EventHandler(this.OkButton_Click);
            this.OkButton.KeyPress += new System.Windows.Forms.KeyPressEventHandler(this.OkButton_KeyPress);
            // 
            // textBoxSyncTerminalAddress
            // 
            resources.ApplyResources(this.textBoxSyncTerminalAddress, "textBoxSyncTerminalAddress");
            // 
            // labelSyncTerminalAddress
            // 
            resources.ApplyResources(this.labelSyncTerminalAddress, "labelSyncTerminalAddress");
            // 
            // checkBoxEnable
            // 
            resources.ApplyResources(this.checkBoxEnable, "checkBoxEnable");
            // 
            // comboBoxDeviceProtocol
            // 
            resources.ApplyResources(this.comboBoxDeviceProtocol, "comboBoxDeviceProtocol");
            // 
            // label22
            // 
            resources.ApplyResources(this.label22, "label22");
            // 
            // checkBoxTimeSync
            // 
            resources.ApplyResources(this.checkBoxTimeSync, "checkBoxTimeSync");
            // 
            // numericUpDown2
            // 
            resources.ApplyResources(this.numericUpDown2, "numericUpDown2");
            // 
            // label2
            // 
            resources.ApplyResources(this.label2, "label2");
            // 
            // panel1
            // 
            resources.ApplyResources(this.panel1, "panel1");
            // 
            // panel2
            // 
            resources.ApplyResources(this.panel2, "panel2");
            // 
            // labelSyncMethod
            // 
            resources.ApplyResources(this.labelSyncMethod, "labelSyncMethod");
            // 
            // comboBoxSyncMethod
            // 
            resources.ApplyResources(this.comboBoxSyncMethod, "comboBoxSyncMethod");
            // 
            // checkBoxOscillDownload
            // 
            resources.ApplyResources(this.checkBoxOscillDownload, "checkBoxOscillDownload");
            // 
            // labelOscPeriod
            // 
            resources.ApplyResources(this.labelOscPeriod, "labelOscPeriod");
            // 
            // numericUpDownOscDlPeriod
            // 
            resources.ApplyResources(this.numericUpDownOscDlPeriod, "numericUpDownOscDlPeriod");
            // 
            // panel3
            // 
            resources.ApplyResources(this.panel3, "panel3");
            // 
            // labelTerminalAddress
            // 
            resources.ApplyResources(this.labelTerminalAddress, "labelTerminalAddress");
            // 
            // textBoxTerminalAddress
            // 
            resources.ApplyResources(this.textBoxTerminalAddress, "textBoxTerminalAddress");
            // 
            // labelRequestPeriod
            // 
            resources.ApplyResources(this.labelRequestPeriod, "labelRequestPeriod");
            // 
            // numericUpDownRequestPeriod
            // 
            resources.ApplyResources(this.numericUpDownRequestPeriod, "numericUpDownRequestPeriod");
            // 
            // groupBox
            // 
            resources.ApplyResources(this.groupBox, "groupBox");
            this.groupBox.Controls.Add(this.numericUpDownTimeOut);
            this.groupBox.Controls.Add(this.labelTimeout);
            this.groupBox.Controls.Add(this.comboBoxUSBDevices);
            this.groupBox.Controls.Add(this.label1);
            this.groupBox.Name = "groupBox";
            this.groupBox.TabStop = false;
            // 
            // numericUpDownTimeOut
            // 
            resources.ApplyResources(this.numericUpDownTimeOut, "numericUpDownTimeOut");
            this.numericUpDownTimeOut.Maximum = new decimal(new int[] {
            1000000,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Minimum = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownTimeOut.Name = "numericUpDownTimeOut";
            this.numericUpDownTimeOut.Value = new decimal(new int[] {
            100,
            0,
            0,
            0});
            this.numericUpDownTimeOut.GotFocus += new System.EventHandler(Melrevio.UUtils.NumericUpDownHelper.SetupCursorAtEnd);
            // 
            // labelTimeout
            // 
            resources.ApplyResources(this.labelTimeout, "labelTimeout");
            this.labelTimeout.Name = "labelTimeout";
            // 
            // comboBoxUSBDevices
            // 
            resources.ApplyResources(this.comboBoxUSBDevices, "comboBoxUSBDevices");
            this.comboBoxUSBDevices.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.comboBoxUSBDevices.FormattingEnabled = true;
            this.comboBoxUSBDevices.Name = "comboBoxUSBDevices";
            // 
            // label1
            // 
            resources.ApplyResources(this.label1, "label1");
            this.label1.Name = "label1";
            // 
            // PortPropertiesUSB
            // 
            resources.ApplyResources(this, "$this");
            this.Controls.Add(this.groupBox);
            this.Name = "PortPropertiesUSB";
            this.Controls.SetChildIndex(this.checkBoxOscillDownload, 0);
            this.Controls.SetChildIndex(this.labelSyncTerminalAddress, 0);
            this.Controls.SetChildIndex(this.textBoxSyncTerminalAddress, 0);
            this.Controls.SetChildIndex(this.numericUpDownRequestPeriod, 0);
            this.Controls.SetChildIndex(this.labelRequestPeriod, 0);
            this.Controls.SetChildIndex(this.labelTerminalAddress, 0);
            this.Controls.SetChildIndex(this.textBoxTerminalAddress, 0);
            this.Controls.SetChildIndex(this.numericUpDownOscDlPeriod, 0);
            this.Controls.SetChildIndex(this.labelOscPeriod, 0);
            this.Controls.SetChildIndex(this.panel3, 0);
            this.Controls.SetChildIndex(this.ButtonCancel, 0);
            this.Controls.SetChildIndex(this.OkButton, 0);
            this.Controls.SetChildIndex(this.checkBoxEnable, 0);
            this.Controls.SetChildIndex(this.comboBoxDeviceProtocol, 0);
            this.Controls.SetChildIndex(this.label22, 0);
            this.Controls.SetChildIndex(this.checkBoxTimeSync, 0);
            this.Controls.SetChildIndex(this.numericUpDown2, 0);
            this.Controls.SetChildIndex(this.label2, 0);
            this.Controls.SetChildIndex(this.panel1, 0);
            this.Controls.SetChildIndex(this.panel2, 0);
            this.Controls.SetChildIndex(this.labelSyncMethod, 0);
            this.Controls.SetChildIndex(this.comboBoxSyncMethod, 0);
            this.Controls.SetChildIndex(this.groupBox, 0);
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDown2)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownOscDlPeriod)).EndInit();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownRequestPeriod)).EndInit();
            this.groupBox.ResumeLayout(false);
            this.groupBox.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.numericUpDownTimeOut)).EndInit();
            this.ResumeLayout(false);
            this.PerformLayout();
        }

        #endregion

        /// <summary>
        /// Holds the free detected devices plus this line's current settings, and serves as the
        /// combo box DataSource. It is rebuilt on each LoadProperties.
        /// </summary>
        private List<USBSettings> usbSettingsList;
        private GroupBox groupBox;
        private ComboBox comboBoxUSBDevices;
        private Label label1;
        private Label labelTimeout;
        private NumericUpDown numericUpDownTimeOut;
        private System.ComponentModel.IContainer components = null;
    }
}
