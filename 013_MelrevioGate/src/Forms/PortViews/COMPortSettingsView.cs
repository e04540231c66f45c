/*
 * Edits a COMPortSettings object through the IPortSettingsView interface. The constructor fills
 * the lists once: serial port names plus USB serial numbers, fixed speeds, parity and stop-bit
 * enum names, and 7 or 8 data bits. The Settings setter selects the stored values, and the getter
 * writes the current selections back into that same object and returns it. The setter has to run
 * before the getter, because the getter writes into the held object.
 */
#region using

using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Linq;
using System.IO.Ports;
using Melrevio.Gate.DeviceConnection.PhysicalPort;
using Melrevio.Gate.DeviceConnection.PhysicalPort.COM;
using Melrevio.Gate.DeviceConnection.PhysicalPort.USB;

#endregion

namespace Melrevio.Gate.Forms.PortViews
{
    public partial class COMPortSettingsView : UserControl, IPortSettingsView
    {
        COMPortSettings m_Settings;
        PortSettings IPortSettingsView.Settings
        {
            get
            {
                // With no port selected, the name keeps its previous value.
                if (comboBoxPorts.SelectedValue != null)
                    m_Settings.Name.Value = comboBoxPorts.SelectedValue.ToString();
                m_Settings.Baudrate.Value = Convert.ToInt32(comboBoxSpeed.SelectedItem);
                // Parity and stop bits are listed as enum names, so they are parsed back from the
                // selected string, and the setter matches them by ToString.
                m_Settings.Paritet.Value = (Parity)Enum.Parse(typeof(Parity), comboBoxParity.SelectedItem.ToString());
                m_Settings.Stops.Value = (StopBits)Enum.Parse(typeof(StopBits), comboBoxStopBits.SelectedItem.ToString());
                m_Settings.Datas.Value = Convert.ToInt32(comboBoxDataBits.SelectedItem);
                m_Settings.Timeout.Value = (int)numericUpDownTimeOut.Value;
                return m_Settings;
            }
            set
            {
                // Any other settings type is rejected before the held object is replaced.
                if (!(value is COMPortSettings))
                    throw new ArgumentException(Melrevio.Gate.Properties.Resources.COMPortSettingsView_Settings);

                m_Settings = value as COMPortSettings;
                comboBoxPorts.SelectedValue = m_Settings.Name.Value;
                comboBoxSpeed.SelectedItem = m_Settings.Baudrate.Value;
                comboBoxParity.SelectedItem = m_Settings.Paritet.Value.ToString();
                comboBoxStopBits.SelectedItem = m_Settings.Stops.Value.ToString();
                comboBoxDataBits.SelectedItem = m_Settings.Datas.Value;
                numericUpDownTimeOut.Value = m_Settings.Timeout.Value;
            }
        }

        public COMPortSettingsView()
        {
            InitializeComponent();
            // These are set before DataSource is assigned, so each PortName shows Display and
            // SelectedValue returns Value.
            comboBoxPorts.DisplayMember = @"Display";
            comboBoxPorts.ValueMember = @"Value";
            Initialize();
        }

        private void Initialize()
        {
            Dock = DockStyle.Fill;
            var ports = new List<PortName>();

            ports.AddRange(SerialPort.GetPortNames().Select(item => new PortName
            {
                Display = item,
                Value = item
            }));

            // USB devices appear as "USB (serial)" but store the bare serial number as the port
            // name.
            ports.AddRange(USBPort.GetUSBSerialNumbers().Select(item =>
            {
                var portName = new PortName();
                portName.Display = string.Format(System.Globalization.CultureInfo.InvariantCulture, "USB ({0})", item);
                portName.Value = item;
                return portName;
            }));
            comboBoxPorts.DataSource = ports;

            comboBoxSpeed.Items.AddRange
                (new object[] { 110, 300, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 });
            comboBoxParity.Items.AddRange(Enum.GetNames(typeof(Parity)).ToArray());
            comboBoxStopBits.Items.AddRange(Enum.GetNames(typeof(StopBits)).Cast<object>().ToArray());
            comboBoxDataBits.Items.AddRange(new object[] { 7, 8 });

            // Sets the default timeout for a new view, which is replaced when Settings is set.
            numericUpDownTimeOut.Value = 1000;
        }

        private class PortName
        {
            public string Display { get; set; }
            public string Value { get; set; }
        }
    }
}
