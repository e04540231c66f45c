/*
 * Dialog that sets up a BE2704 port. LoadProperties forces the IEC 61850 protocol, lists device
 * configuration files from a folder under the user's application data, and restores the saved file
 * name and IP address. Picking a file looks up a matching device in the current user's registry
 * and fills in the IP address from its connection entry. On OK, FormClosing validates and then
 * calls SaveProperties. If checkBoxAll is ticked, neither runs, and a failed check keeps the
 * dialog open.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Windows.Forms;
using Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet;
using Melrevio.Gate.DeviceProtocols;
using Melrevio.Gate.Properties;
using Microsoft.Win32;

namespace Melrevio.Gate.Forms
{
  public class PortPropertiesBE2704 : PortPropertiesBase
  {
    /// <summary>
    /// Maps each file name without extension to its full path. It is filled in the same loop as
    /// comboBox1, so both hold the names in the same order, and the save and validate methods look
    /// up paths by the selected name.
    /// </summary>
    public readonly Dictionary<string, string> DcfFiles = new Dictionary<string, string>();
    protected System.Windows.Forms.Button OkButton;
    protected System.Windows.Forms.Button ButtonCancel;
    private System.Windows.Forms.Label label1;
    private ComboBox comboBox1;
    private Label label2;
    public CheckBox checkBoxAll;
    private Label label3;
    private TextBox textBox1;
    private System.ComponentModel.IContainer components = null;

    public PortPropertiesBE2704()
    {
      InitializeComponent();
    }

    protected override void LoadProperties()
    {
      _lineSettings.ProtocolType.Value = DevProtocolType.Iec61850;

      var path = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.ApplicationData), "SYBENOR", "Common", "Devices");
      DcfFiles.Clear();
      comboBox1.Items.Clear();
      if (Directory.Exists(path))
      {
        foreach (var file in Directory.EnumerateFiles(path, "*.*cf"))
        {
          var name = Path.GetFileNameWithoutExtension(file);
          // Files that differ only in extension share a key, so only the first one enumerated is
          // listed.
          if (DcfFiles.ContainsKey(name)) continue;
          DcfFiles.Add(name, file);
          comboBox1.Items.Add(name);
        }
      }

      var settings = (BE2704Settings)LineSettings.PortSettings;
      if (DcfFiles.ContainsKey((string)settings.Dcf))
      {
        // The index comes from the dictionary's key order, which mirrors the combo items added
        // above. A saved name whose file is gone leaves nothing selected.
        comboBox1.SelectedIndex = DcfFiles.Keys.ToList().IndexOf((string)settings.Dcf);
      }
      textBox1.Text = (string)settings.Ip;
    }
    protected override void SaveProperties()
    {
      var settings = (BE2704Settings)LineSettings.PortSettings;
      settings.Dcf.Value = (string)comboBox1.SelectedItem;
      settings.DcfPath.Value = DcfFiles[(string)comboBox1.SelectedItem];
      settings.Ip.Value = textBox1.Text;
    }
    protected virtual bool ValidateProperties(out string errorMsg)
    {
      errorMsg = string.Empty;

      if (string.IsNullOrEmpty(comboBox1.SelectedItem as string))
      {
        errorMsg = Resources.PortPropertiesBE2704_ValidateProperties_Terminal_must_be_selected_;
        return false;
      }
      // Checked again here because the file may have been removed after the list was built.
      if (!File.Exists(DcfFiles[(string)comboBox1.SelectedItem]))
      {
        errorMsg = Resources.PortPropertiesBE2704_ValidateProperties_DCF_file_not_found_;
        return false;
      }
      // The IP address is optional, so an empty box passes.
      if (!string.IsNullOrEmpty(textBox1.Text))
      {
        if (!IsIPv4(textBox1.Text))
        {
          errorMsg = Resources.PortPropertiesBE2704_ValidateProperties_Неправильно_задан_IP_адрес_;
          return false;
        }
      }

      return true;
    }

    public static bool IsIPv4(string value)
    {
      IPAddress address;
      return IPAddress.TryParse(value, out address);
    }
    private void PortPropertiesBE2704_FormClosing(object sender, FormClosingEventArgs e)
    {
      // Only an OK close validates and saves. Any other close leaves the settings untouched.
      if (DialogResult != DialogResult.OK) return;
      if (!checkBoxAll.Checked)
      {
        if (_lineSettings != null)
        {
          string error;
          if (!ValidateProperties(out error))
          {
            // Удалось сформировать ошибку?
            if (string.IsNullOrEmpty(error))
            {
              error = Resources.PortProperties_OnFormClosing;
            }
            Common.Common.ShowError(error);
            // Cancelling the close keeps the dialog open so the user can correct the input.
            e.Cancel = true;
          }
          else SaveProperties();
        }
      }
    }
    private void checkBoxAll_CheckedChanged(object sender, EventArgs e)
    {
      comboBox1.Enabled = !checkBoxAll.Checked;
      textBox1.Enabled = !checkBoxAll.Checked;
    }
    private void comboBox1_SelectedIndexChanged(object sender, EventArgs e)
    {
      var selected = (string)comboBox1.SelectedItem;
      if (string.IsNullOrEmpty(selected)) return;
      // Searches the device subkeys for one whose Number value equals the selected file name, then
      // reads RemoteIPAddress from the subkey of the same name under the sibling Connections key.
      // The loop stops at the first match even if that connection key is missing, and no match
      // leaves textBox1 as it is.
      using (var reg = Registry.CurrentUser.OpenSubKey(@"Software\Sybenor\SMS\2.0\Server\Configuration 1\Devices"))
      {
        if (reg != null)
        {
          foreach (string sb in reg.GetSubKeyNames())
          {
            using (RegistryKey regDevice = reg.OpenSubKey(sb))
            {
              if (regDevice != null)
              {
                string num = Convert.ToString(regDevice.GetValue("Number"));
                if (num == selected)
                {
                  using (var regConnect = Registry.CurrentUser.OpenSubKey(@"Software\Sybenor\SMS\2.0\Server\Configuration 1\Devices".Replace("Devices", "Connections") + Path.DirectorySeparatorChar + sb))
                  {
                    if (regConnect != null)
                      textBox1.Text = Convert.ToString(regConnect.GetValue("RemoteIPAddress"));
                    break;
                  }
                }
              }
            }
          }
        }
      }
    }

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
      var resources = new System.ComponentModel.ComponentResourceManager(typeof(PortPropertiesBE2704));
      OkButton = new System.Windows.Forms.Button();
      ButtonCancel = new System.Windows.Forms.Button();
      label1 = new System.Windows.Forms.Label();
      comboBox1 = new ComboBox();
      label2 = new Label();
      checkBoxAll = new CheckBox();
      label3 = new Label();
      textBox1 = new TextBox();
      SuspendLayout();
      // 
      // OkButton
      // 
      resources.ApplyResources(OkButton, "OkButton");
      OkButton.DialogResult = DialogResult.OK;
      OkButton.Name = "OkButton";
      OkButton.UseVisualStyleBackColor = true;
      // 
      // ButtonCancel
      // 
      resources.ApplyResources(ButtonCancel, "ButtonCancel");
      ButtonCancel.DialogResult = DialogResult.Cancel;
      ButtonCancel.Name = "ButtonCancel";
      ButtonCancel.UseVisualStyleBackColor = true;
      // 
      // label1
      // 
      resources.ApplyResources(label1, "label1");
      label1.Name = "label1";
      // 
      // comboBox1
      // 
      comboBox1.DropDownStyle = ComboBoxStyle.DropDownList;
      comboBox1.FormattingEnabled = true;
      resources.ApplyResources(comboBox1, "comboBox1");
      comboBox1.Name = "comboBox1";
      comboBox1.SelectedIndexChanged += comboBox1_SelectedIndexChanged;
      // 
      // label2
      // 
      resources.ApplyResources(label2, "label2");
      label2.Name = "label2";
      // 
      // checkBoxAll
      // 
      resources.ApplyResources(checkBoxAll, "checkBoxAll");
      checkBoxAll.Name = "checkBoxAll";
      checkBoxAll.UseVisualStyleBackColor = true;
      checkBoxAll.CheckedChanged += checkBoxAll_CheckedChanged;
      // 
      // label3
      // 
      resources.ApplyResources(label3, "label3");
      label3.Name = "label3";
      // 
      // textBox1
      // 
      resources.ApplyResources(textBox1, "textBox1");
      textBox1.Name = "textBox1";
      // 
      // PortPropertiesBE2704
      // 
      AcceptButton = OkButton;
      resources.ApplyResources(this, "$this");
      AutoScaleMode = AutoScaleMode.Font;
      CancelButton = ButtonCancel;
      Controls.Add(textBox1);
      Controls.Add(label3);
      Controls.Add(checkBoxAll);
      Controls.Add(label2);
      Controls.Add(comboBox1);
      Controls.Add(label1);
      Controls.Add(OkButton);
      Controls.Add(ButtonCancel);
      FormBorderStyle = FormBorderStyle.FixedDialog;
      MaximizeBox = false;
      MinimizeBox = false;
      Name = "PortPropertiesBE2704";
      ShowInTaskbar = false;
      FormClosing += PortPropertiesBE2704_FormClosing;
      ResumeLayout(false);
      PerformLayout();
    }
  }
}
