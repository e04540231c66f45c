/*
 * Dialog for a serial-port line that adds port, speed, parity, stop bits, data bits, timeout and a
 * terminal address list to the settings its base form handles. LoadProperties offers only the
 * system ports not held by another COM line, disables OK when none are free and fixes the protocol
 * to Modbus RTU. SaveProperties writes the controls back and also copies the timeout into the line
 * settings. ValidateProperties runs the base checks first, then checks the address list.
 */
using System;
using System.Collections.Generic;
using System.IO.Ports;
using System.Linq;
using System.Windows.Forms;
using Melrevio.Gate.DeviceConnection.PhysicalPort.COM;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;

namespace Melrevio.Gate.Forms
{
  public class PortPropertiesCOM : PortProperties
  {
    private GroupBox groupBox;
    private NumericUpDown numericUpDownTimeOut;
    private Label label6;
    private ComboBox comboBoxDataBits;
    private Label label5;
    private ComboBox comboBoxStopBits;
    private Label label4;
    private ComboBox comboBoxParity;
    private Label label3;
    private ComboBox comboBoxSpeed;
    private Label label1;
    private ComboBox comboBoxPorts;
    private Label label8;
    private Label labelTerminalAddressesOsc;
    private TextBox textBoxTermAddrOsc;
    private System.ComponentModel.IContainer components = null;

    // Поддерживаемые скорости COM-порта
    private static readonly List<int> IEC103COMPortSpeeds = new List<int> { 9600, 19200, 115200 };

    /// <summary>
    /// Full speed list, used for every protocol except IEC 103, which uses the shorter list above.
    /// </summary>
    private static readonly List<int> COMPortSpeeds = new List<int> {
      110, 300, 1200, 2400, 4800, 9600, 19200, 38400, 57600, 115200, 230400, 460800, 921600 
    };

    // Полный список доступных наименоаний COM-портов
    private readonly List<string> _comPortName = SerialPort.GetPortNames().ToList();

    public PortPropertiesCOM()
    {
      InitializeComponent();
      comboBoxPorts.DataSource = _comPortName;
      comboBoxSpeed.DataSource = COMPortSpeeds;
      comboBoxParity.DataSource = Enum.GetValues(typeof(Parity)).Cast<Parity>().ToList();
      comboBoxStopBits.DataSource = Enum.GetValues(typeof(StopBits)).Cast<StopBits>().ToList();
      comboBoxDataBits.DataSource = new List<int> { 7, 8 };
      textBoxTermAddrOsc.KeyPress += textBoxTerminalAddress_KeyPress;

      // Called with nulls so the address box's enabled state matches the checkbox's starting state
      // before the form is shown.
      checkBoxOscillDownload_CheckedChanged(null, null);
    }

    protected override void LoadProperties()
    {
      base.LoadProperties();

      var port = (COMPortSettings) LineSettings.PortSettings;

      /* Необходимо исключить порты, уже используемые другими линиями, - гонка за ресурсами связи. */
      var systemPorts = SerialPort.GetPortNames().ToList();
      // Pairs each system port name with the first other line whose COM settings use that name.
      // Ports with such a line are removed below, so a port held by this line itself stays
      // available.
      var systemPortsWithLs = SerialPort.GetPortNames().ToList()
        .Select(portName => new {
          portName,
          ls = LineSettings.Owner.LineSettingList
            .Where(x => x != LineSettings && x.PortSettings is COMPortSettings && x.PortSettings.Parameters["Name"].Value.Equals(portName))
            .FirstOrDefault()
        });
      foreach (string usedPort in systemPortsWithLs.Where(a => a.ls != null).Select(a => a.portName))
        systemPorts.Remove(usedPort);

      comboBoxPorts.DataSource = systemPorts;
      comboBoxPorts.SelectedItem = port.Name.Value;
      comboBoxSpeed.SelectedItem = port.Baudrate.Value;
      comboBoxParity.SelectedItem = port.Paritet.Value;
      comboBoxStopBits.SelectedItem = port.Stops.Value;
      comboBoxDataBits.SelectedItem = port.Datas.Value;
      numericUpDownTimeOut.Value = port.Timeout.Value;
      textBoxTermAddrOsc.Text = LineSettings.OscLoadTeminalListStr;

      if (systemPorts.Count == 0)
      {
        OkButton.Enabled = false;
      }

      // When this changes the selection, comboBoxDeviceProtocol_SelectedValueChanged runs, which
      // enables the framing combos and rebinds the speed list with 115200 selected.
      comboBoxDeviceProtocol.SelectedItem = DevProtocolType.ModbusRTU;
      comboBoxDeviceProtocol.Enabled = false;
    }

    protected override void SaveProperties()
    {
      base.SaveProperties();
      var port = (COMPortSettings) LineSettings.PortSettings;
      port.Name.Value = (string) comboBoxPorts.SelectedItem;
      port.Baudrate.Value = (int) comboBoxSpeed.SelectedItem;
      port.Paritet.Value = (Parity) comboBoxParity.SelectedItem;
      port.Stops.Value = (StopBits) comboBoxStopBits.SelectedItem;
      port.Datas.Value = (int) comboBoxDataBits.SelectedItem;
      // The NumericUpDown range of 100 to 1,000,000 keeps this cast within int.
      port.Timeout.Value = (int) numericUpDownTimeOut.Value;
      LineSettings.OscLoadTeminalListStr = textBoxTermAddrOsc.Text;
      LineSettings.Timeout.Value = (int) numericUpDownTimeOut.Value;
    }

    protected override IEnumerable<DevProtocolType> GetSupportedDeviceProtocols()
    {
      return new[] {DevProtocolType.ModbusRTU, DevProtocolType.Iec103};
    }

    private void textBoxTerminalAddress_TextChanged(object sender, EventArgs e)
    {
      // Copies the terminal address into textBoxTermAddrOsc as it is typed, overwriting anything
      // entered there.
      textBoxTermAddrOsc.Text = textBoxTerminalAddress.Text;
    }

    private void comboBoxDeviceProtocol_SelectedValueChanged(object sender, EventArgs e)
    {
      if (((ComboBox) sender).SelectedItem.Equals(DevProtocolType.Iec103))
      {
        // IEC 103 fixes framing at even parity, one stop bit and 8 data bits, and shrinks the
        // speed list to three values with 19200 chosen. Other protocols restore the full list at
        // 115200 but keep the last parity, stop and data bit choices.
        comboBoxParity.Enabled = comboBoxStopBits.Enabled = comboBoxDataBits.Enabled = false;
        comboBoxParity.SelectedItem = Parity.Even;
        comboBoxStopBits.SelectedItem = StopBits.One;
        comboBoxDataBits.SelectedItem = 8;
        comboBoxSpeed.DataSource = IEC103COMPortSpeeds;
        comboBoxSpeed.SelectedItem = 19200;
      }
      else
      {
        comboBoxParity.Enabled = comboBoxStopBits.Enabled = comboBoxDataBits.Enabled = true;
        comboBoxSpeed.DataSource = COMPortSpeeds;
        comboBoxSpeed.SelectedItem = 115200;
      }
    }

    protected override bool ValidateProperties(out string errorMsg)
    {
      if (!base.ValidateProperties(out errorMsg))
        return false;

      errorMsg = null;

      if (textBoxTermAddrOsc.Text.Trim().Equals(string.Empty))
      {
        errorMsg = Resources.PortProperties_ValidateProperties_1;
        return false;
      }
      byte tmpByte;
      // Each comma-separated entry must parse as a byte of at least 1. For "1, 5,,12" the empty
      // piece is dropped and the rest pass, while "0", "256" or "a" fail.
      string[] addrs = textBoxTermAddrOsc.Text.Trim().Split(new[] {','}, StringSplitOptions.RemoveEmptyEntries);
      foreach (string addr in addrs)
      {
        if (!byte.TryParse(addr, out tmpByte) || tmpByte < 1)
        {
          errorMsg = Resources.PortProperties_ValidateProperties_2;
          return false;
        }
      }

      return true;
    }

    private void checkBoxOscillDownload_CheckedChanged(object sender, EventArgs e)
    {
      // The address list can be edited only while checkBoxOscillDownload is ticked.
      textBoxTermAddrOsc.Enabled = checkBoxOscillDownload.Checked;
    }

    protected override void Dispose(bool disposing)
    {
      if (disposing && components != null)
      {
        components.Dispose();
      }
      base.Dispose(disposing);
    }

    /// <summary>
    /// Besides building this form's own controls, it applies resources and attaches handlers to
    /// controls inherited from the base form. Each SetChildIndex call moves a control to the front,
    /// so the last one called ends up on top.
    /// </summary>
    private void InitializeComponent()
    {
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(PortPropertiesCOM));
      groupBox = new GroupBox();
      numericUpDownTimeOut = new NumericUpDown();
      label6 = new Label();
      comboBoxDataBits = new ComboBox();
      label5 = new Label();
      comboBoxStopBits = new ComboBox();
      label4 = new Label();
      comboBoxParity = new ComboBox();
      label3 = new Label();
      comboBoxSpeed = new ComboBox();
      label1 = new Label();
      comboBoxPorts = new ComboBox();
      label8 = new Label();
      labelTerminalAddressesOsc = new Label();
      textBoxTermAddrOsc = new TextBox();
      ((System.ComponentModel.ISupportInitialize) numericUpDown2).BeginInit();
      ((System.ComponentModel.ISupportInitialize) numericUpDownOscDlPeriod).BeginInit();
      ((System.ComponentModel.ISupportInitialize) numericUpDownRequestPeriod).BeginInit();
      groupBox.SuspendLayout();
      ((System.ComponentModel.ISupportInitialize) numericUpDownTimeOut).BeginInit();
      SuspendLayout();
      // 
      // base controls
      // 
      resources.ApplyResources(ButtonCancel, "ButtonCancel");
      resources.ApplyResources(OkButton, "OkButton");
      resources.ApplyResources(textBoxSyncTerminalAddress, "textBoxSyncTerminalAddress");
      resources.ApplyResources(labelSyncTerminalAddress, "labelSyncTerminalAddress");
      resources.ApplyResources(checkBoxEnable, "checkBoxEnable");
      resources.ApplyResources(comboBoxDeviceProtocol, "comboBoxDeviceProtocol");
      comboBoxDeviceProtocol.SelectedValueChanged += comboBoxDeviceProtocol_SelectedValueChanged;
      resources.ApplyResources(label22, "label22");
      resources.ApplyResources(checkBoxTimeSync, "checkBoxTimeSync");
      resources.ApplyResources(numericUpDown2, "numericUpDown2");
      resources.ApplyResources(label2, "label2");
      resources.ApplyResources(panel1, "panel1");
      resources.ApplyResources(panel2, "panel2");
      resources.ApplyResources(labelSyncMethod, "labelSyncMethod");
      resources.ApplyResources(comboBoxSyncMethod, "comboBoxSyncMethod");
      resources.ApplyResources(checkBoxOscillDownload, "checkBoxOscillDownload");
      checkBoxOscillDownload.CheckedChanged += checkBoxOscillDownload_CheckedChanged;
      resources.ApplyResources(labelOscPeriod, "labelOscPeriod");
      resources.ApplyResources(numericUpDownOscDlPeriod, "numericUpDownOscDlPeriod");
      resources.ApplyResources(panel3, "panel3");
      resources.ApplyResources(labelTerminalAddress, "labelTerminalAddress");
      resources.ApplyResources(textBoxTerminalAddress, "textBoxTerminalAddress");
      textBoxTerminalAddress.TextChanged += textBoxTerminalAddress_TextChanged;
      resources.ApplyResources(labelRequestPeriod, "labelRequestPeriod");
      resources.ApplyResources(numericUpDownRequestPeriod, "numericUpDownRequestPeriod");
      // 
      // groupBox
      // 
      resources.ApplyResources(groupBox, "groupBox");
      groupBox.Controls.Add(numericUpDownTimeOut);
      groupBox.Controls.Add(label6);
      groupBox.Controls.Add(comboBoxDataBits);
      groupBox.Controls.Add(label5);
      groupBox.Controls.Add(comboBoxStopBits);
      groupBox.Controls.Add(label4);
      groupBox.Controls.Add(comboBoxParity);
      groupBox.Controls.Add(label3);
      groupBox.Controls.Add(comboBoxSpeed);
      groupBox.Controls.Add(label1);
      groupBox.Controls.Add(comboBoxPorts);
      groupBox.Controls.Add(label8);
      groupBox.Name = "groupBox";
      groupBox.TabStop = false;
      // 
      // numericUpDownTimeOut
      // 
      resources.ApplyResources(numericUpDownTimeOut, "numericUpDownTimeOut");
      numericUpDownTimeOut.Maximum = new decimal(new[] {1000000, 0, 0, 0});
      numericUpDownTimeOut.Minimum = new decimal(new[] {100, 0, 0, 0});
      numericUpDownTimeOut.Name = "numericUpDownTimeOut";
      numericUpDownTimeOut.Value = new decimal(new[] {100, 0, 0, 0});
      numericUpDownTimeOut.GotFocus += NumericUpDownHelper.SetupCursorAtEnd;
      // 
      // label6
      // 
      resources.ApplyResources(label6, "label6");
      label6.Name = "label6";
      // 
      // comboBoxDataBits
      // 
      resources.ApplyResources(comboBoxDataBits, "comboBoxDataBits");
      comboBoxDataBits.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxDataBits.FormattingEnabled = true;
      comboBoxDataBits.Name = "comboBoxDataBits";
      // 
      // label5
      // 
      resources.ApplyResources(label5, "label5");
      label5.Name = "label5";
      // 
      // comboBoxStopBits
      // 
      resources.ApplyResources(comboBoxStopBits, "comboBoxStopBits");
      comboBoxStopBits.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxStopBits.FormattingEnabled = true;
      comboBoxStopBits.Name = "comboBoxStopBits";
      // 
      // label4
      // 
      resources.ApplyResources(label4, "label4");
      label4.Name = "label4";
      // 
      // comboBoxParity
      // 
      resources.ApplyResources(comboBoxParity, "comboBoxParity");
      comboBoxParity.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxParity.FormattingEnabled = true;
      comboBoxParity.Name = "comboBoxParity";
      // 
      // label3
      // 
      resources.ApplyResources(label3, "label3");
      label3.Name = "label3";
      // 
      // comboBoxSpeed
      // 
      resources.ApplyResources(comboBoxSpeed, "comboBoxSpeed");
      comboBoxSpeed.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxSpeed.FormattingEnabled = true;
      comboBoxSpeed.Name = "comboBoxSpeed";
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // comboBoxPorts
      // 
      resources.ApplyResources(comboBoxPorts, "comboBoxPorts");
      comboBoxPorts.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBoxPorts.FormattingEnabled = true;
      comboBoxPorts.Name = "comboBoxPorts";
      // 
      // label8
      // 
      resources.ApplyResources(label8, "label8");
      label8.Name = "label8";
      // 
      // labelTerminalAddressesOsc
      // 
      resources.ApplyResources(labelTerminalAddressesOsc, "labelTerminalAddressesOsc");
      labelTerminalAddressesOsc.Name = "labelTerminalAddressesOsc";
      // 
      // textBoxTermAddrOsc
      // 
      resources.ApplyResources(textBoxTermAddrOsc, "textBoxTermAddrOsc");
      textBoxTermAddrOsc.Name = "textBoxTermAddrOsc";
      // 
      // PortPropertiesCOM
      // 
      resources.ApplyResources(this, "$this");
      Controls.Add(textBoxTermAddrOsc);
      Controls.Add(labelTerminalAddressesOsc);
      Controls.Add(groupBox);
      Name = "PortPropertiesCOM";
      Controls.SetChildIndex(checkBoxOscillDownload, 0);
      Controls.SetChildIndex(labelSyncTerminalAddress, 0);
      Controls.SetChildIndex(textBoxSyncTerminalAddress, 0);
      Controls.SetChildIndex(numericUpDownRequestPeriod, 0);
      Controls.SetChildIndex(labelRequestPeriod, 0);
      Controls.SetChildIndex(textBoxTerminalAddress, 0);
      Controls.SetChildIndex(labelTerminalAddress, 0);
      Controls.SetChildIndex(numericUpDownOscDlPeriod, 0);
      Controls.SetChildIndex(labelOscPeriod, 0);
      Controls.SetChildIndex(panel3, 0);
      Controls.SetChildIndex(panel2, 0);
      Controls.SetChildIndex(labelSyncMethod, 0);
      Controls.SetChildIndex(comboBoxSyncMethod, 0);
      Controls.SetChildIndex(ButtonCancel, 0);
      Controls.SetChildIndex(OkButton, 0);
      Controls.SetChildIndex(checkBoxEnable, 0);
      Controls.SetChildIndex(comboBoxDeviceProtocol, 0);
      Controls.SetChildIndex(label22, 0);
      Controls.SetChildIndex(checkBoxTimeSync, 0);
      Controls.SetChildIndex(numericUpDown2, 0);
      Controls.SetChildIndex(label2, 0);
      Controls.SetChildIndex(panel1, 0);
      Controls.SetChildIndex(groupBox, 0);
      Controls.SetChildIndex(labelTerminalAddressesOsc, 0);
      Controls.SetChildIndex(textBoxTermAddrOsc, 0);
      ((System.ComponentModel.ISupportInitialize) numericUpDown2).EndInit();
      ((System.ComponentModel.ISupportInitialize) numericUpDownOscDlPeriod).EndInit();
      ((System.ComponentModel.ISupportInitialize) numericUpDownRequestPeriod).EndInit();
      groupBox.ResumeLayout(false);
      groupBox.PerformLayout();
      ((System.ComponentModel.ISupportInitialize) numericUpDownTimeOut).EndInit();
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
