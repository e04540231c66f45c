/*
 * Dialog that edits a ReportOptions object in place. Execute loads the current flags into the
 * controls and shows the form modally. The flags are written back only when the user confirms with
 * OK. The two checkbox handlers stop the user from clearing both the Modbus RTU and the OPC
 * choices.
 */
using System.Windows.Forms;

namespace Melrevio.CzgServices.Reports
{
    public partial class ModBusOpcReportOptionsForm : Form
    {
        public ModBusOpcReportOptionsForm()
        {
            InitializeComponent();
        }

        public bool Execute(ReportOptions rptOptions)
        {
            chkBxShowModBusRTUData.Checked = rptOptions.ModbusDataExist;
            chkBxShowOPCTags.Checked = rptOptions.OpcTagsExist;

            // Both radio buttons are set from the same flag as opposites, so exactly one of them
            // starts selected.
            rdBtnShowAllOutputCircuits.Checked = !rptOptions.ShowOutputCircuitsWithRelayOnly;
            rdBtnShowOnlyCircuitsWithRelay.Checked = rptOptions.ShowOutputCircuitsWithRelayOnly;

            if (ShowDialog() == DialogResult.OK)
            {
                rptOptions.ModbusDataExist = chkBxShowModBusRTUData.Checked;
                rptOptions.OpcTagsExist = chkBxShowOPCTags.Checked;
                rptOptions.ShowOutputCircuitsWithRelayOnly = rdBtnShowOnlyCircuitsWithRelay.Checked;

                return true;
            }
            else
            {
                // On Cancel or close the options object is left as it was.
                return false;
            }
        }

        private void chkBxShowModBusRTUData_CheckedChanged(object sender, System.EventArgs e)
        {
            // Clearing one checkbox turns the other on, so the two can't both end up cleared.
            if (!chkBxShowModBusRTUData.Checked)
                chkBxShowOPCTags.Checked = true;
        }

        private void chkBxShowOPCTags_CheckedChanged(object sender, System.EventArgs e)
        {
            if (!chkBxShowOPCTags.Checked)
                chkBxShowModBusRTUData.Checked = true;
        }
    }
}
