/*
 * Holds TCP connection and FTP options both as typed ChangableParameter fields and as string
 * entries in the inherited Parameters table, keyed by the matching field names. InitParameters
 * converts the strings to typed values and InternalSave writes them back. AcceptChanges saves
 * first and then commits the fields, while InternalCancel reverts them. Host serves as the ID, and
 * no settings view is offered.
 */
using System;
using System.Windows.Forms;
using Melrevio.Gate.Forms.PortViews;
using Melrevio.Gate.Properties;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet
{
    internal class TCPSettings : PortSettings
    {
        /// <summary>
        /// The host name or address serves as the identity of these settings.
        /// </summary>
        public override string ID { get { return Host.Value; } }

        /// <summary>
        /// Typed fields read by the port: defaults are an empty host, remote port 502, local port
        /// 50000 and a 3000 ms timeout, while FTP use defaults to off with a 5000 ms command
        /// timeout.
        /// </summary>
        public ChangableParameter<string> Host = new ChangableParameter<string>(Resources.TCPSettings_Host, "");
        public ChangableParameter<int> LocalPort = new ChangableParameter<int>(Resources.TCPSettings_LocalPort, 50000);
        public ChangableParameter<int> RemotePort = new ChangableParameter<int>(Resources.TCPSettings_RemotePort, 502);
        public ChangableParameter<int> Timeout = new ChangableParameter<int>(Resources.TCPSettings_Timeout, 3000);

        public ChangableParameter<string> FtpUserName = new ChangableParameter<string>(Resources.TCPSettings_FtpUserName, "admin");
        public ChangableParameter<string> FtpPassword = new ChangableParameter<string>(Resources.TCPSettings_FtpPassword, "admin");
        public ChangableParameter<bool> FtpEnable = new ChangableParameter<bool>(Resources.CommonSettings_FileTransferFromFtp_Использовать_FTP_при_файловых_операциях, false);
        public ChangableParameter<int> FtpTimeout = new ChangableParameter<int>(Resources.TCPSettings_FtpTimeout_Тайм_аут_команд_Ftp, 5000);

        public TCPSettings()
        {
            // Each string entry uses the same key as its field, and values are kept as text that
            // InitParameters converts back.
            Parameters.Add("Host", new ChangableParameter<string>(Resources.TCPSettings_Host, ""));
            Parameters.Add("RemotePort", new ChangableParameter<string>(Resources.TCPSettings_RemotePort, "502"));
            Parameters.Add("LocalPort", new ChangableParameter<string>(Resources.TCPSettings_LocalPort, "50000"));
            Parameters.Add("Timeout", new ChangableParameter<string>(Resources.TCPSettings_Timeout, "3000"));

            Parameters.Add("FtpUserName", new ChangableParameter<string>(Resources.TCPSettings_FtpUserName, "admin"));
            Parameters.Add("FtpPassword", new ChangableParameter<string>(Resources.TCPSettings_FtpPassword, "admin"));
            Parameters.Add("FtpEnable", new ChangableParameter<string>(Resources.CommonSettings_FileTransferFromFtp_Использовать_FTP_при_файловых_операциях, "False"));
            Parameters.Add("FtpTimeout", new ChangableParameter<string>(Resources.TCPSettings_FtpTimeout_Тайм_аут_команд_Ftp, "5000"));
        }

        public override bool IsChanged
        {
            get
            {
                // Only Host, RemotePort and LocalPort count here; changing Timeout or any FTP
                // field alone leaves IsChanged false.
                return Host.IsChanged || RemotePort.IsChanged || LocalPort.IsChanged;
            }
        }

        public override UserControl SettingsView
        {
            get
            {
                // No editor view is provided; callers receive null.
                return null;
            }
        }

        public override void AcceptChanges()
        {
            // Copies the typed values into the Parameters table before the fields' changes are
            // committed.
            InternalSave();
            Host.AcceptChanges();
            RemotePort.AcceptChanges();
            LocalPort.AcceptChanges();
            Timeout.AcceptChanges();

            FtpUserName.AcceptChanges();
            FtpPassword.AcceptChanges();
            FtpEnable.AcceptChanges();
            
            base.AcceptChanges();
        }

        public override void InitParameters()
        {
            // Converts stored text to typed values: RemotePort "502" gives 502 and FtpEnable
            // "False" gives false; Convert.ToInt32 and Convert.ToBoolean throw FormatException on
            // text they cannot parse.
            Host.Value = Parameters["Host"].Value;
            RemotePort.Value = Convert.ToInt32(Parameters["RemotePort"].Value);
            LocalPort.Value = Convert.ToInt32(Parameters["LocalPort"].Value);
            Timeout.Value = Convert.ToInt32(Parameters["Timeout"].Value);

            FtpUserName.Value = Parameters["FtpUserName"].Value;
            FtpPassword.Value = Parameters["FtpPassword"].Value;
            FtpEnable.Value = Convert.ToBoolean(Parameters["FtpEnable"].Value);
            FtpTimeout.Value = Convert.ToInt32(Parameters["FtpTimeout"].Value);
        }

        public override void InternalSave()
        {
            Parameters["Host"].Value = Host.Value;
            Parameters["RemotePort"].Value = RemotePort.Value.ToString();
            Parameters["LocalPort"].Value = LocalPort.Value.ToString();
            Parameters["Timeout"].Value = Timeout.Value.ToString();

            Parameters["FtpUserName"].Value = FtpUserName.Value;
            Parameters["FtpPassword"].Value = FtpPassword.Value;
            // bool.ToString writes "True" or "False", which Convert.ToBoolean accepts when
            // InitParameters reads it back.
            Parameters["FtpEnable"].Value = FtpEnable.Value.ToString();
            Parameters["FtpTimeout"].Value = FtpTimeout.Value.ToString();
        }

        public override void InternalCancel()
        {
            // Reverts every typed field, FtpTimeout included; the Parameters table keeps its
            // stored text.
            Host.DeclineChanges();
            RemotePort.DeclineChanges();
            LocalPort.DeclineChanges();
            Timeout.DeclineChanges();

            FtpUserName.DeclineChanges();
            FtpPassword.DeclineChanges();
            FtpEnable.DeclineChanges();
            FtpTimeout.DeclineChanges();
        }

        public override string ToString()
        {
            // Built from the Parameters entries rather than the typed fields, so unsaved edits are
            // not reflected.
            return string.Format("TCP/IP {0}:{1}", Parameters["Host"], Parameters["RemotePort"]);
        }
    }
}
