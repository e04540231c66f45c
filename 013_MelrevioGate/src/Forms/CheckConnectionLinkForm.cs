/*
 * Runs a connection test against one terminal through a DeviceConnectionObj and shows its progress
 * in a three-row grid: requests sent, responses received and the result. Start reads the count,
 * pause and timeout, locks those inputs and calls ConnectionTestTerminals. The connection then
 * reports through ConnectionTestProcessHandler until a disconnect or end flag unlocks the controls
 * and shows the outcome. The break button or closing the form requests a stop by setting
 * TestBreakFlag.
 */
using System;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.Gate.DeviceConnection;
using Melrevio.Gate.Properties;
using Melrevio.UUtils;

namespace Melrevio.Gate.Forms
{
    internal partial class CheckConnectionLinkForm : Form
    {
        private readonly DeviceConnectionObj deviceConnection;

        private readonly int terminalID;

        public CheckConnectionLinkForm(DeviceConnectionObj _deviceConnection, int _terminalID)
        {
            deviceConnection = _deviceConnection;
            terminalID = _terminalID;
            InitializeComponent();
            // The handlers address these rows by index, so their order must stay sent, received,
            // result.
            dataGridViewProcessTest.RowCount = 3;
            dataGridViewProcessTest.Rows[0].SetValues(Resources.ConnectionTestRequestSentCount, "0");
            dataGridViewProcessTest.Rows[1].SetValues(Resources.ConnectionTestRequestReceivedCount, "0");
            dataGridViewProcessTest.Rows[2].SetValues(Resources.ConnectionTestResult, "");
        }

        private void testStartButton_Click(object sender, EventArgs e)
        {
            testBreakButton.Enabled = true;
            testCountNumericUpDown.Enabled = testStartButton.Enabled = timePauseNumericUpDown.Enabled = timeOutNumericUpDown.Enabled = false;
            var testCount = HandleUpDownValue(testCountNumericUpDown);
            var timePauseMS = HandleUpDownValue(timePauseNumericUpDown);
            var timeOutMS = HandleUpDownValue(timeOutNumericUpDown);
            dataGridViewProcessTest.Rows[0].Cells[1].Value = @"0";
            dataGridViewProcessTest.Rows[1].Cells[1].Value = @"0";
            dataGridViewProcessTest.Rows[2].Cells[1].Value = string.Empty;
            // Removing before adding keeps a single subscription across repeated starts.
            deviceConnection.ConnectionTestProcessHandler -= ConnectionTestProcessHandler;
            deviceConnection.ConnectionTestProcessHandler += ConnectionTestProcessHandler;
            // The timeout is passed before the pause, unlike the order in which they are read
            // above.
            deviceConnection.ConnectionTestTerminals(terminalID, testCount, timeOutMS, timePauseMS);
        }

        /// <summary>
        /// Parses the displayed Text, so an empty field is first replaced by Minimum.
        /// </summary>
        private int HandleUpDownValue(NumericUpDown numericUpDown)
        {
            HandleIsNullNumericUpDown(numericUpDown);
            numericUpDown.Select(0, numericUpDown.Text.Length);
            return Convert.ToInt32(numericUpDown.Text);
        }

        private static void HandleIsNullNumericUpDown(NumericUpDown numericUpDown)
        {
            // Minimum is 1 for the count and timeout and 0 for the pause, which keeps the default
            // Minimum.
            if (numericUpDown.Text.Trim() == string.Empty)
                numericUpDown.Text = numericUpDown.Minimum.ToString();
        }

        private void ConnectionTestProcessHandler(object sender, ConnectionTestTerminalsEventArgs e)
        {
            ControlUtils.InvokeControlAction(this, () =>
                {
                    dataGridViewProcessTest.Rows[0].Cells[1].Value = e.TestPacketsSentCount.ToString();
                    dataGridViewProcessTest.Rows[1].Cells[1].Value = e.TestPacketsReceivedCount.ToString();

                    // Disconnect is checked first, so an event carrying both flags reports a
                    // break.
                    if (e.DisconnectFlag)
                    {
                        UpdateControlAfterTest();
                        dataGridViewProcessTest.Rows[2].Cells[1].Value = Resources.ConnectionTestBreak;
                        Common.Common.ShowInfo(Resources.ConnectionTestBreak);
                    }
                    else if (e.EndFlag)
                    {
                        UpdateControlAfterTest();
                        // Success requires every request to be answered; for example, 1000 sent
                        // and 998 received reports failure.
                        if (e.TestPacketsReceivedCount == e.TestPacketsSentCount)
                        {
                            dataGridViewProcessTest.Rows[2].Cells[1].Value = Resources.ConnectionTestSuccess;
                            Common.Common.ShowInfo(Resources.ConnectionTestSuccess);
                        }
                        else
                        {
                            dataGridViewProcessTest.Rows[2].Cells[1].Value = Resources.ConnectionTestFails;
                            Common.Common.ShowInfo(Resources.ConnectionTestFails);   
                        }
                    }
                });
        }

        private void UpdateControlAfterTest()
        {
            ControlUtils.InvokeControlAction(this, () =>
                {
                    testCountNumericUpDown.Enabled = testStartButton.Enabled = timePauseNumericUpDown.Enabled = timeOutNumericUpDown.Enabled = true;
                    testBreakButton.Enabled = false;
                });
        }

        private void testBreakButton_Click(object sender, EventArgs e)
        {
            // Unlocks the controls at once, and later events still update the grid while the
            // handler stays subscribed.
            deviceConnection.TestBreakFlag = true;
            UpdateControlAfterTest();
        }

        private void CheckConnectionLinkForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            deviceConnection.TestBreakFlag = true;
            // Unsubscribing stops progress events from reaching the form after it closes.
            deviceConnection.ConnectionTestProcessHandler -= ConnectionTestProcessHandler;
        }
    }
}
