using System;
using System.Windows.Forms;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.USB
{
    /// <summary>
    /// USB line settings (an FTDI device by serial number, or a MicroChip device seen as a COM
    /// port), kept as typed fields and as string entries in Parameters under the keys Name,
    /// DisplayName, ComName, Type, Speed and Timeout.
    /// </summary>
    public class USBSettings : PortSettings
    {
        /// <summary>The serial number (FTDI) or the device name (MicroChip) identifies the link.</summary>
        public override string ID
        {
            get { return Name.Value; }
        }

        public override bool IsChanged
        {
            get { return Name.IsChanged || DisplayName.IsChanged || ComName.IsChanged || Type.IsChanged || Baudrate.IsChanged || Timeout.IsChanged; }
        }

        /// <summary>No settings view for USB; the line's properties form shows the devices.</summary>
        public override UserControl SettingsView
        {
            get { return null; }
        }

        public ChangableParameter<string> Name = new ChangableParameter<string>(Resources.COMPortSettings_Name1, string.Empty);
        public ChangableParameter<string> DisplayName = new ChangableParameter<string>(Resources.COMPortSettings_Name1, string.Empty);
        public ChangableParameter<string> ComName = new ChangableParameter<string>(Resources.COMPortSettings_Name1, string.Empty);
        internal ChangableParameter<USBPortType> Type = new ChangableParameter<USBPortType>("Type", USBPortType.FTDI);
        public ChangableParameter<int> Baudrate = new ChangableParameter<int>(Resources.COMPortSettings_Baudrate, 115200);
        public ChangableParameter<int> Timeout = new ChangableParameter<int>(Resources.COMPortSettings_Timeout, 3000);

        public USBSettings()
        {
            if (!Parameters.ContainsKey("Name")) Parameters.Add("Name", new ChangableParameter<string>(Resources.COMPortSettings_Name1, string.Empty));
            if (!Parameters.ContainsKey("DisplayName")) Parameters.Add("DisplayName", new ChangableParameter<string>("DisplayName", string.Empty));
            if (!Parameters.ContainsKey("ComName")) Parameters.Add("ComName", new ChangableParameter<string>("ComName", string.Empty));
            if (!Parameters.ContainsKey("Type")) Parameters.Add("Type", new ChangableParameter<string>("Type", USBPortType.FTDI.ToString()));
            if (!Parameters.ContainsKey("Speed")) Parameters.Add("Speed", new ChangableParameter<string>(Resources.COMPortSettings_Baudrate, "115200"));
            if (!Parameters.ContainsKey("Timeout")) Parameters.Add("Timeout", new ChangableParameter<string>(Resources.COMPortSettings_Timeout, "3000"));
        }

        public override void AcceptChanges()
        {
            InternalSave();
            Name.AcceptChanges();
            DisplayName.AcceptChanges();
            ComName.AcceptChanges();
            Type.AcceptChanges();
            Baudrate.AcceptChanges();
            Timeout.AcceptChanges();
            base.AcceptChanges();
        }

        public override void InitParameters()
        {
            Name.Value = (string)Parameters["Name"];
            DisplayName.Value = (string)Parameters["DisplayName"];
            ComName.Value = (string)Parameters["ComName"];
            Type.Value = (USBPortType)Enum.Parse(typeof(USBPortType), (string)Parameters["Type"]);
            Baudrate.Value = Convert.ToInt32((string)Parameters["Speed"]);
            Timeout.Value = Convert.ToInt32((string)Parameters["Timeout"]);
        }

        public override void InternalSave()
        {
            Parameters["Name"].Value = Name.Value;
            Parameters["DisplayName"].Value = DisplayName.Value;
            Parameters["ComName"].Value = ComName.Value;
            Parameters["Type"].Value = Type.Value.ToString();
            Parameters["Speed"].Value = Baudrate.Value.ToString();
            Parameters["Timeout"].Value = Timeout.Value.ToString();
        }

        public override void InternalCancel()
        {
            Name.DeclineChanges();
            DisplayName.DeclineChanges();
            ComName.DeclineChanges();
            Type.DeclineChanges();
            Baudrate.DeclineChanges();
            Timeout.DeclineChanges();
        }

        public override string ToString()
        {
            return DisplayName.Value;
        }
    }
}
