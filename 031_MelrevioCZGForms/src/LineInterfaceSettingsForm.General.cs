/*
 * Fills the general tab for two line interfaces and keeps the state the time-slot grid is tuned
 * with. LoadSettingsForm binds each pair of combo boxes to its list and sets the loopback
 * threshold limits. It then calls UpdateGeneralParameters, which copies GeneralParams[0] and
 * GeneralParams[1] into the first and second sets of controls. Only after that does it attach the
 * change handlers. The lists and limits must exist before the values are shown, because the
 * selections and the threshold are checked against them.
 */
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.LineInterface;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm
    {
        /// <summary>
        /// Slot type the time-slot settings grid is tuned for (TuneSettingsGridView): ТУ or ТС leave
        /// the telemechanics cell of the source row editable, ТУ+ТС the one of the matrix row.
        /// </summary>
        class TimeSlotSettingsParameter
        {
            public LineInterfaceTimeSlotType SelectedSlotType { get; set; }
        }

        /// <summary>
        /// A single instance for the form's lifetime; readonly fixes the reference while its
        /// SelectedSlotType changes.
        /// </summary>
        readonly TimeSlotSettingsParameter sett_parameter = new TimeSlotSettingsParameter();

        /// <summary>
        /// Time slots the settings grid shows: those of the first line interface.
        /// </summary>
        LineInterfaceTimeSlotList sett_timeslots => TimeSlots?.FirstOrDefault();

        /// <summary>
        /// Fills the lists and limits of the general tab and shows the parameters; the change
        /// handlers are attached last, so filling writes nothing back. The speed lists get their
        /// handlers in InitializeSFPModuleControlEvents.
        /// </summary>
        public void LoadSettingsForm()
        {
            // The configured limits supply both the sync list and the loopback threshold range
            // used below.
            var limits = CzgConfig.LZGConfig.LimitsList;
            // Each combo box gets its own list, so the two interfaces do not share a selection.
            new[] { cbTypeLineInterface, cbTypeLineInterfaceTwo }.Each(cb =>
            {
                // The list items are matched by Key, because UpdateGeneralParameters sets
                // SelectedValue to the stored TypeLineInterface.
                cb.DisplayMember = "Value";
                cb.ValueMember = "Key";
                cb.DataSource = LineInterfaceData.DIO_TypeLineInterface.ToList();
            });
            new[] { cbSyncLineInterface, cbSyncLineInterfaceTwo }.Each(cb =>
            {
                // The sync setting is restored by SelectedIndex, not by Value, so the order of
                // these Values decides which entry a stored number selects.
                cb.DisplayMember = "Name";
                cb.ValueMember = "Value";
                cb.DataSource = limits.DIO_SyncLineInterface.Values.ToList();
            });
            new[] { cbSpeed, cbSpeedInterfTwo }.Each(cb =>
            {
                cb.DisplayMember = "Value";
                cb.ValueMember = "Key";
                // The stored Speed is matched against these Keys through SelectedValue.
                cb.DataSource = LineInterfaceData.SpeedValues.ToList();
            });
            // Data bits are shown as the real count, 5 to 8.
            new[] { cbDataBytes, cbDataBytesInterfTwo }.Each(cb =>
                cb.DataSource = Enumerable.Range((int)LineInterfaceData.DataBytesLimit.Min, 4).ToList());
            // Parity is restored by SelectedIndex, so a stored ControlParity of 1 selects the
            // second pair in this list's order.
            new[] { cbControlParity, cbControlParityTwo }.Each(cb =>
            {
                cb.DisplayMember = "Value";
                cb.ValueMember = "Key";
                cb.DataSource = LineInterfaceData.DIO_ControlParity.ToList();
            });
            // The interface type is also restored by SelectedIndex, so list order matters here as
            // well.
            new[] { cbTypeInterface, cbTypeInterfaceTwo }.Each(cb =>
            {
                cb.DisplayMember = "Value";
                cb.ValueMember = "Key";
                cb.DataSource = LineInterfaceData.DIO_TypeInterface.ToList();
            });
            // These bounds must be set before UpdateGeneralParameters assigns Value, since
            // NumericUpDown throws on a value outside Minimum and Maximum.
            new[] { nbLoopbackTimeThresHold, nbLoopbackTimeThresHoldInterfTwo }.Each(nb =>
            {
                nb.Minimum = (decimal)limits.DIU_TimeThresholdLoopTesting.Min;
                nb.Maximum = (decimal)limits.DIU_TimeThresholdLoopTesting.Max;
            });

            // This runs after every list and limit is set, and before any handler is attached.
            UpdateGeneralParameters();

            // Removing before adding keeps exactly one subscription when LoadSettingsForm runs
            // again; removing a handler that is not attached does nothing.
            cbEnableLineInterface.CheckedChanged -= cbEnableLineInterface_CheckedChanged;
            cbEnableLineInterface.CheckedChanged += cbEnableLineInterface_CheckedChanged;
            cbTypeLineInterface.SelectedIndexChanged -= cbTypeLineInterface_SelectedIndexChanged;
            cbTypeLineInterface.SelectedIndexChanged += cbTypeLineInterface_SelectedIndexChanged;
            cbSyncLineInterface.SelectedIndexChanged -= cbSyncLineInterface_SelectedIndexChanged;
            cbSyncLineInterface.SelectedIndexChanged += cbSyncLineInterface_SelectedIndexChanged;
            cbEnableLoopbackTest.CheckedChanged -= cbEnableLoopbackTest_CheckedChanged;
            cbEnableLoopbackTest.CheckedChanged += cbEnableLoopbackTest_CheckedChanged;
            nbLoopbackTimeThresHold.ValueChanged -= nbLoopbackTimeThresHold_ValueChanged;
            nbLoopbackTimeThresHold.ValueChanged += nbLoopbackTimeThresHold_ValueChanged;
            cbDataBytes.SelectedIndexChanged -= cbDataBytes_SelectedIndexChanged;
            cbDataBytes.SelectedIndexChanged += cbDataBytes_SelectedIndexChanged;
            cbControlParity.SelectedIndexChanged -= cbControlParity_SelectedIndexChanged;
            cbControlParity.SelectedIndexChanged += cbControlParity_SelectedIndexChanged;
            cbTypeInterface.SelectedIndexChanged -= cbTypeInterface_SelectedIndexChanged;
            cbTypeInterface.SelectedIndexChanged += cbTypeInterface_SelectedIndexChanged;
            cbByteShift.CheckedChanged -= cbByteShift_CheckedChanged;
            cbByteShift.CheckedChanged += cbByteShift_CheckedChanged;

            // Same pattern for the second interface, with its own handlers so its edits stay apart
            // from the first one's.
            cbEnableLineInterfaceTwo.CheckedChanged -= cbEnableLineInterfaceTwo_CheckedChanged;
            cbEnableLineInterfaceTwo.CheckedChanged += cbEnableLineInterfaceTwo_CheckedChanged;
            cbTypeLineInterfaceTwo.SelectedIndexChanged -= cbTypeLineInterfaceTwo_SelectedIndexChanged;
            cbTypeLineInterfaceTwo.SelectedIndexChanged += cbTypeLineInterfaceTwo_SelectedIndexChanged;
            cbSyncLineInterfaceTwo.SelectedIndexChanged -= cbSyncLineInterfaceTwo_SelectedIndexChanged;
            cbSyncLineInterfaceTwo.SelectedIndexChanged += cbSyncLineInterfaceTwo_SelectedIndexChanged;
            cbEnableLoopbackTestInterfTwo.CheckedChanged -= cbEnableLoopbackTestTwo_CheckedChanged;
            cbEnableLoopbackTestInterfTwo.CheckedChanged += cbEnableLoopbackTestTwo_CheckedChanged;
            nbLoopbackTimeThresHoldInterfTwo.ValueChanged -= nbLoopbackTimeThresHoldTwo_ValueChanged;
            nbLoopbackTimeThresHoldInterfTwo.ValueChanged += nbLoopbackTimeThresHoldTwo_ValueChanged;
            cbDataBytesInterfTwo.SelectedIndexChanged -= cbDataBytesTwo_SelectedIndexChanged;
            cbDataBytesInterfTwo.SelectedIndexChanged += cbDataBytesTwo_SelectedIndexChanged;
            cbControlParityTwo.SelectedIndexChanged -= cbControlParityTwo_SelectedIndexChanged;
            cbControlParityTwo.SelectedIndexChanged += cbControlParityTwo_SelectedIndexChanged;
            cbTypeInterfaceTwo.SelectedIndexChanged -= cbTypeInterfaceTwo_SelectedIndexChanged;
            cbTypeInterfaceTwo.SelectedIndexChanged += cbTypeInterfaceTwo_SelectedIndexChanged;
            cbByteShiftTwo.CheckedChanged -= cbByteShiftTwo_CheckedChanged;
            cbByteShiftTwo.CheckedChanged += cbByteShiftTwo_CheckedChanged;
        }

        /// <summary>
        /// Shows the general parameters of both line interfaces and refreshes which of their
        /// controls are enabled. Values equal to the shown ones raise no change.
        /// </summary>
        private void UpdateGeneralParameters()
        {
            // With no parameters, the controls keep whatever the lists selected on binding.
            // Otherwise entries 0 and 1 are both read, so at least two are required.
            if (GeneralParams == null) return;
            var first = GeneralParams[0];
            cbEnableLineInterface.Checked = first.EnableLineInterface;
            cbTypeLineInterface.SelectedValue = first.TypeLineInterface;
            // The stored number is a position in the sync list, not one of its Values.
            cbSyncLineInterface.SelectedIndex = first.SyncLineInterface;
            cbEnableLoopbackTest.Checked = first.EnableLoopbackTest;
            // This must lie within the limits set in LoadSettingsForm, or the assignment throws.
            nbLoopbackTimeThresHold.Value = first.TimeThresHold;
            cbSpeed.SelectedValue = first.Speed;
            // The stored count is matched against the integers in the list, so it must fall in the
            // range that list holds.
            cbDataBytes.SelectedItem = first.DataBytes;
            cbControlParity.SelectedIndex = first.ControlParity;
            cbTypeInterface.SelectedIndex = first.TypeInterface;
            cbByteShift.Checked = first.ByteShift;

            // The second interface mirrors the first control for control, reading entry 1.
            var second = GeneralParams[1];
            cbEnableLineInterfaceTwo.Checked = second.EnableLineInterface;
            cbTypeLineInterfaceTwo.SelectedValue = second.TypeLineInterface;
            cbSyncLineInterfaceTwo.SelectedIndex = second.SyncLineInterface;
            cbEnableLoopbackTestInterfTwo.Checked = second.EnableLoopbackTest;
            nbLoopbackTimeThresHoldInterfTwo.Value = second.TimeThresHold;
            cbSpeedInterfTwo.SelectedValue = second.Speed;
            cbDataBytesInterfTwo.SelectedItem = second.DataBytes;
            cbControlParityTwo.SelectedIndex = second.ControlParity;
            cbTypeInterfaceTwo.SelectedIndex = second.TypeInterface;
            cbByteShiftTwo.Checked = second.ByteShift;

            // Called only after both sets of controls hold their new values.
            UpdateEnableGeneralParameters();
        }
    }
}
