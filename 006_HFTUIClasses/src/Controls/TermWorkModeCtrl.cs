/*
 * A test panel for a terminal with two grids: one lists transmitter test types with checkboxes,
 * the other shows a signal image for each receiver test type. UpdateView shows at most one grid's
 * group box, chosen by the terminal's work mode and the user's role. Checking a transmitter row
 * clears the other rows and writes the transmitter test mode with the matching test type. While
 * the receiver group is visible, a one-second timer writes the receiver test mode. The command
 * callback then redraws the receiver images from a bit mask and hides the waiting form.
 */
using System;
using System.Linq;
using System.Windows.Forms;
using HFTProtocols.Classes;
using static HFTProtocols.Enums;
using HFTransceiverClasses;
using static HFTransceiverClasses.ControlEnums;
using WorkModeTypes = HFTransceiverClasses.StateEnums.WorkModeTypes;
using HFTUIClasses.Classes;
using HFTUIClasses.Forms;
using ToolsAndServices;
using HFTUIClasses.Properties;

namespace HFTUIClasses.Controls
{
    public partial class TermWorkModeCtrl : UserControl, ITerminal, IUpdatable, IUpdateSubscriber, IActivatable
    {
        public UpdateDelegate UpdateSubscriberHandler { get; set; }

        public HFTTerminal Terminal { get; }

        public static string Title => Resources.TreeBuilder_Testing;

        public TermWorkModeCtrl()
        {
            {
                InitializeComponent();

                gvTransmitSignals.Dock = gvReceiveSignals.Dock = DockStyle.Fill;
                int ind = 1;
                // Rows are numbered from 1 and start unchecked; row order follows
                // TransmitterTestTypesNames, and the row index is later turned into the test type
                // sent to the terminal.
                TransmitterTestTypesNames.ToList().ForEach(x => gvTransmitSignals.Rows.Add((ind++), false, x.Value));
                ind = 1;
                // Every receiver row starts with image 0 of imgList until UpdateReceiveGrid
                // replaces it.
                ReceiverTestTypesNames.ToList().ForEach(x => gvReceiveSignals.Rows.Add(ind++, imgList.Images[0], x.Value));
                gbTransmitter.Dock = gbReceiver.Dock = DockStyle.Fill;
            }
        }

        /// <summary>
        /// The parameterless constructor leaves Terminal null, and UpdateView, the timer and the
        /// grid handlers all read it, so this is the constructor to use at run time.
        /// </summary>
        public TermWorkModeCtrl(HFTTerminal terminal) : this()
        {
            Terminal = terminal;
        }

        
        public new void Dispose()
        {
            base.Dispose();
        }

        public void Activate()
        {
            // The timer starts only if the receiver group is already visible, so UpdateView has to
            // run first; UpdatablePageView.Activate calls them in that order.
            timer.Enabled = gbReceiver.Visible;
        }

        public void Deactivate()
        {
            timer.Enabled = false;
        }

        public void UpdateView()
        {
            // Both group boxes stay hidden unless the role is relay_engineer or admin.
            bool autoriz = Terminal.AutorizedRole == UserRoles.relay_engineer || Terminal.AutorizedRole == UserRoles.admin;
            WorkModeTypes workMode = Terminal.States.WorkMode;
            bool visible = (workMode == WorkModeTypes.TestReceiver ||
                            workMode == WorkModeTypes.TestTransmitter)
                           && autoriz;
            gbTransmitter.Visible = workMode == WorkModeTypes.TestTransmitter && visible;
            gbReceiver.Visible = workMode == WorkModeTypes.TestReceiver && visible;
            // This line can only stop the timer, never start it; starting is left to Activate.
            timer.Enabled = timer.Enabled && gbReceiver.Visible;
        }
        public void UpdateReceiveGrid()
        {
            // Row x shows image 1 when bit x of ReceiverTestState is set. For example, a state of
            // 5 (binary 101) lights rows 0 and 2 and leaves row 1 at image 0.
            Enumerable.Range(0, gvReceiveSignals.RowCount)
                .ToList()
                .ForEach(x => gvReceiveSignals.Rows[x].Cells[1].Value =
                    ((int) Terminal.Control.ReceiverTestState & (byte) (1 << x)) == 0
                        ? imgList.Images[0]
                        : imgList.Images[1]);
        }
        private void gvTransmitSignals_CellValueChanged(object sender, Telerik.WinControls.UI.GridViewCellEventArgs e)
        {
            // Only the checkbox column, index 1, triggers a command.
            if (e.ColumnIndex != 1) return;

            // The handler is detached so that clearing the other rows does not re-enter it.
            gvTransmitSignals.CellValueChanged -= gvTransmitSignals_CellValueChanged;
            int rowIndex = e.RowIndex;

            // Checking a row clears all others, so at most one row stays checked; unchecking a row
            // leaves the others unchanged.
            if ((bool)e.Value)
                Enumerable.Range(0, TransmitterTestTypesNames.Count)
                    .Except(new[] {rowIndex})
                    .ToList()
                    .ForEach(x => gvTransmitSignals.Rows[x].Cells[1].Value = false);

            gvTransmitSignals.CellValueChanged += gvTransmitSignals_CellValueChanged;

            var table = gvTransmitSignals.Rows.OfType<Telerik.WinControls.UI.GridViewRowInfo>().Select(x => (bool) x.Cells[1].Value).ToList();
            int ser = 0;
            while (ser < table.Count && !table[ser]) ser++;
            // The index i of the first checked row gives test type i + 1 when i is below 7; for
            // example, the third row (i = 2) sends 3, and an index of 7 or more sends 0.
            ser = ser < 7 ? ser + 1 : 0;
            Terminal.CommandManager.WriteWorkMode(ExecuteCmdCallBack, WorkModeTypes.TestTransmitter, (TransmitterTestTypes) ser);
        }
        private void ExecuteCmdCallBack(HFTModbusCommand cmd, bool res)
        {
            // Invoke runs the grid refresh and WaitingForm.Hide on the control's UI thread, where
            // control properties must be changed.
            this.Invoke(new Action(() =>
            {
                UpdateReceiveGrid();
                WaitingForm.Hide();
            }));
        }
        private void timer_Tick(object sender, EventArgs e)
        {
            try
            {
                // A tick is skipped while a WRITE_WORK_MODE command is still queued, so writes do
                // not pile up at the 1000 ms interval.
                if (Terminal.CommandManager.CmdInQueue(HFTModbusCommands.WRITE_WORK_MODE)) return;
                Terminal.CommandManager.WriteWorkMode(ExecuteCmdCallBack, WorkModeTypes.TestReceiver, default(TransmitterTestTypes));
            }
            catch (Exception ex)
            {
                // Errors are logged and not rethrown, so the timer keeps ticking.
                LogService.LogError("Writing command error",ex);
            }
        }
    }

}
