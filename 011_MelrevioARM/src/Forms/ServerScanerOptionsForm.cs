/*
 * Edits two port numbers kept in application settings. On load, ScanerAnswerPort and
 * ScanerListenPort are copied into two spinners. OK refuses equal ports, otherwise stores both
 * values and closes the dialog with OK, and Validating restores the text when it is not an
 * integer.
 */
using System;
using System.Windows.Forms;
using Melrevio.ARM.Properties;
using Melrevio.Common;

namespace Melrevio.ARM.Forms
{
    public partial class ServerScanerOptionsForm : Form
    {
        public ServerScanerOptionsForm()
        {
            InitializeComponent();
        }

        private void ServerScanerOptionsForm_Load(object sender, EventArgs e)
        {
            // The setting is clamped to 1..65535 because setting Value outside that range throws.
            // For example, 0 becomes 1 and 70000 becomes 65535.
            numericUpDownScaner.Value = Math.Max(Math.Min(Settings.Default.ScanerAnswerPort, numericUpDownScaner.Maximum), numericUpDownScaner.Minimum);
            numericUpDownServer.Value = Math.Max(Math.Min(Settings.Default.ScanerListenPort, numericUpDownServer.Maximum), numericUpDownServer.Minimum);
        }

        private void buttonOK_Click(object sender, EventArgs e)
        {
            // The dialog stays open when the two ports are equal.
            if (numericUpDownScaner.Value == numericUpDownServer.Value)
            {
                Common.Common.ShowError(Melrevio.ARM.Properties.Resources.ServerScanerPortsMustBeDifferent);
                return;
            }
            Settings.Default.ScanerAnswerPort = (int)numericUpDownScaner.Value;
            Settings.Default.ScanerListenPort = (int)numericUpDownServer.Value;
            // The OK button has no DialogResult of its own, so the dialog closes only here, after
            // the check has passed.
            DialogResult = DialogResult.OK;
        }

        private void numericUpDown_Validating(object sender, System.ComponentModel.CancelEventArgs e)
        {
            NumericUpDown numericUpDown = (NumericUpDown)sender;
            int value;
            // Text such as "12a" is replaced by the last accepted Value.
            if (!int.TryParse(numericUpDown.Text, out value))
                numericUpDown.Text = numericUpDown.Value.ToString();
        }
    }
}
