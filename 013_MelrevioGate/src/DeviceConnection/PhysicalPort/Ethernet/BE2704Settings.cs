using System.Windows.Forms;

namespace Melrevio.Gate.DeviceConnection.PhysicalPort.Ethernet
{
    /// <summary>
    /// Settings of a BE2704 line (an IEC 61850 device reached over MMS, port 102): the device's
    /// dcf name (its factory number), the path of its dcf file and its IP address, kept as typed
    /// fields and as string entries in Parameters under the keys Dcf, DcfPath and Ip.
    /// </summary>
    public class BE2704Settings : PortSettings
    {
        public ChangableParameter<string> Dcf = new ChangableParameter<string>("Dcf", string.Empty);
        public ChangableParameter<string> DcfPath = new ChangableParameter<string>("DcfPath", string.Empty);
        public ChangableParameter<string> Ip = new ChangableParameter<string>("Ip", "127.0.0.1");

        public BE2704Settings()
        {
            if (!Parameters.ContainsKey("Dcf")) Parameters.Add("Dcf", new ChangableParameter<string>("Dcf", string.Empty));
            if (!Parameters.ContainsKey("DcfPath")) Parameters.Add("DcfPath", new ChangableParameter<string>("DcfPath", string.Empty));
            if (!Parameters.ContainsKey("Ip")) Parameters.Add("Ip", new ChangableParameter<string>("Ip", "127.0.0.1"));
        }

        /// <summary>The dcf name identifies the device.</summary>
        public override string ID
        {
            get { return Dcf.Value; }
        }

        public override bool IsChanged
        {
            get { return Dcf.IsChanged || DcfPath.IsChanged || Ip.IsChanged; }
        }

        /// <summary>No settings view; the line's properties form edits these.</summary>
        public override UserControl SettingsView
        {
            get { return null; }
        }

        public override void AcceptChanges()
        {
            InternalSave();
            Dcf.AcceptChanges();
            DcfPath.AcceptChanges();
            Ip.AcceptChanges();
            base.AcceptChanges();
        }

        public override void InitParameters()
        {
            Dcf.Value = (string)Parameters["Dcf"];
            DcfPath.Value = (string)Parameters["DcfPath"];
            Ip.Value = (string)Parameters["Ip"];
        }

        public override void InternalSave()
        {
            Parameters["Dcf"].Value = Dcf.Value;
            Parameters["DcfPath"].Value = DcfPath.Value;
            Parameters["Ip"].Value = Ip.Value;
        }

        public override void InternalCancel()
        {
            Dcf.DeclineChanges();
            DcfPath.DeclineChanges();
            Ip.DeclineChanges();
        }

        public override string ToString()
        {
            return (string)Parameters["Dcf"];
        }
    }
}
