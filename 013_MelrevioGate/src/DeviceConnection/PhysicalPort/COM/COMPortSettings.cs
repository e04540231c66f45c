/*
 * Holds serial line settings in two forms: typed ChangableParameter fields read by the port, and
 * string entries in the inherited Parameters table under the keys Name, Speed, Parity, StopBits,
 * Databits and Timeout. InitParameters parses the strings into the typed fields, InternalSave
 * writes the typed values back as strings, and AcceptChanges saves before committing each field,
 * while InternalCancel reverts the fields. The port name doubles as the settings ID, and an editor
 * view is created lazily for the UI.
 */
using System;
using System.IO.Ports;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.Gate.Forms.PortViews;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.COM
{
    public class COMPortSettings : PortSettings
    {
        /// <summary>
        /// Cached editor view, cleared when the view is disposed so the next SettingsView access
        /// builds a fresh one.
        /// </summary>
        private COMPortSettingsView m_COMPortSettingsView;

        public override string ID
        {
            // The port name, such as COM1, serves as the identity of these settings.
            get { return Name.Value; }
        }

        public override bool IsChanged
        {
            get { return Name.IsChanged || Baudrate.IsChanged || Paritet.IsChanged || Stops.IsChanged || Datas.IsChanged || Timeout.IsChanged; }
        }

        public override UserControl SettingsView
        {
            get
            {
                if (m_COMPortSettingsView == null)
                {
                    m_COMPortSettingsView = new COMPortSettingsView();

                }
                m_COMPortSettingsView.Disposed += m_COMPortSettingsView_Disposed;
                return m_COMPortSettingsView;
            }
        }
        public override void AcceptChanges()
        {
            // Runs first so the Parameters table takes the current typed values before each
            // field's changes are committed.
            InternalSave();
            Name.AcceptChanges();
            Baudrate.AcceptChanges();
            Paritet.AcceptChanges();
            Stops.AcceptChanges();
            Datas.AcceptChanges();
            Timeout.AcceptChanges();
            base.AcceptChanges();
        }

        /// <summary>
        /// Typed values read by COMPort when it builds its SerialPort; the defaults describe COM1
        /// at 115200 baud, 8 data bits, no parity, one stop bit and a 3000 ms timeout.
        /// </summary>
        public ChangableParameter<int> Baudrate = new ChangableParameter<int>(Resources.COMPortSettings_Baudrate, 115200);
        public ChangableParameter<int> Datas = new ChangableParameter<int>(Resources.COMPortSettings_Datas, 8);
        public ChangableParameter<string> Name = new ChangableParameter<string>(Resources.COMPortSettings_Name1, "COM1");
        public ChangableParameter<Parity> Paritet = new ChangableParameter<Parity>(Resources.COMPortSettings_Paritet1, Parity.None);
        public ChangableParameter<StopBits> Stops = new ChangableParameter<StopBits>(Resources.COMPortSettings_Stops, StopBits.One);
        public ChangableParameter<int> Timeout = new ChangableParameter<int>(Resources.COMPortSettings_Timeout, 3000);

        public COMPortSettings()
        {
            // Each string entry is added only when its key is missing, so entries already present
            // keep their values. Keys differ from field names: Speed holds Baudrate, Databits
            // holds Datas and StopBits holds Stops.
            if (!Parameters.ContainsKey("Name")) Parameters.Add("Name", new ChangableParameter<string>(Resources.COMPortSettings_Name1, "COM1"));
            if (!Parameters.ContainsKey("Speed")) Parameters.Add("Speed", new ChangableParameter<string>(Resources.COMPortSettings_Baudrate, "115200"));
            if (!Parameters.ContainsKey("Parity")) Parameters.Add("Parity", new ChangableParameter<string>(Resources.COMPortSettings_Paritet1, "None"));
            if (!Parameters.ContainsKey("StopBits")) Parameters.Add("StopBits", new ChangableParameter<string>(Resources.COMPortSettings_Stops, "One"));
            if (!Parameters.ContainsKey("Databits")) Parameters.Add("Databits", new ChangableParameter<string>(Resources.COMPortSettings_Datas, "8"));
            if (!Parameters.ContainsKey("Timeout")) Parameters.Add("Timeout", new ChangableParameter<string>(Resources.COMPortSettings_Timeout, "3000"));
        }

        public COMPortSettings(string name, int baudrate, Parity parity, int databits, StopBits stopbits, int timeout)
            : this()
        {
            Name.Value = name;
            Baudrate.Value = baudrate;
            Paritet.Value = parity;
            Datas.Value = databits;
            Stops.Value = stopbits;
            Timeout.Value = timeout;
        }

        void m_COMPortSettingsView_Disposed(object sender, EventArgs e)
        {
            m_COMPortSettingsView = null;
        }

        public override void InitParameters()
        {
            // Parses the string table into the typed fields: Speed "9600" gives 9600 and Parity
            // "Even" gives Parity.Even; a non-numeric or unknown name throws FormatException or
            // ArgumentException.
            Name.Value = (string)Parameters["Name"];
            Baudrate.Value = Convert.ToInt32((string)Parameters["Speed"]);
            Paritet.Value = (Parity)Enum.Parse(typeof(Parity), (string)Parameters["Parity"]);
            Stops.Value = (StopBits)Enum.Parse(typeof(StopBits), (string)Parameters["StopBits"]);
            Datas.Value = Convert.ToInt32((string)Parameters["Databits"]);
            Timeout.Value = Convert.ToInt32((string)Parameters["Timeout"]);
        }

        public override void InternalSave()
        {
            // Stores values as text that InitParameters can parse back: enums by name, so
            // StopBits.Two becomes "Two", and numbers in decimal.
            Parameters["Name"].Value = Name.Value;
            Parameters["Speed"].Value = Baudrate.Value.ToString();
            Parameters["Parity"].Value = Paritet.Value.ToString();
            Parameters["StopBits"].Value = Stops.Value.ToString();
            Parameters["Databits"].Value = Datas.Value.ToString();
            Parameters["Timeout"].Value = Timeout.Value.ToString();
        }

        public override void InternalCancel()
        {
            // Reverts all six typed fields; the Parameters table is left as it is.
            Name.DeclineChanges();
            Baudrate.DeclineChanges();
            Paritet.DeclineChanges();
            Stops.DeclineChanges();
            Datas.DeclineChanges();
            Timeout.DeclineChanges();
        }

        public override string ToString()
        {
            // Taken from the Parameters table rather than the typed Name field, so unsaved edits
            // do not show.
            return (string)Parameters["Name"];
        }
    }
}
