/*
 * Sets up and refreshes the controls of a settings form for two line interfaces, with index 0 for
 * the first interface and index 1 for the second throughout. The Load methods run once per page:
 * they bind the command grid columns, fill the combo box sources, set numeric limits, create empty
 * per-interface lists, and gather the SFP module controls into flat lists. The UpdateEnable
 * methods and SetEnabledTimeSlotParameters then recompute which controls are enabled, visible or
 * read-only from GeneralParams, CommandSetParams, SfpModules and TimeSlots.
 * UpdateEnableSfpModuleParameters indexes gbSFPModuleList, so it needs LoadSfpModuleParameters to
 * have filled that list first.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Windows.Forms;
using Syrotec.AltFXtension;
using Melrevio.CZGForms.ViewModels;
using Melrevio.CZGLib;
using Melrevio.CZGLib.CZG2.LineInterface;
using Melrevio.Common;

namespace Melrevio.CZGForms
{
    public partial class LineInterfaceSettingsForm : CzgDocumentViewBase
    {

        /// <summary>
        /// Prepares both command grids, which share one column layout. Each DataPropertyName comes
        /// from a lambda over a LineInterfaceSignalItem property rather than a string literal, so
        /// the binding follows that property's name.
        /// </summary>
        public void LoadCommandSettings()
        {
            clmnCmdNo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.Number);
            clmnRecInOut.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.RecInOut);
            clmnTransferInOut.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferInOut);
            clmnTransferMode.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferMode);
            clmnTransferDuration.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferDuration);
            clmnInputBinding.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.IsInputBinding);

            clmnCmdNoTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.Number);
            clmnRecInOutTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.RecInOut);
            clmnTransferInOutTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferInOut);
            clmnTransferModeTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferMode);
            clmnTransferDurationTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.TransferDuration);
            clmnInputBindingTwo.DataPropertyName = StaticReflection.GetMemberName<LineInterfaceSignalItem>(e => e.IsInputBinding);

            // With AutoGenerateColumns off, binding a data source adds no extra column for each
            // public property of LineInterfaceSignalItem. Only the designer columns, bound by
            // DataPropertyName above, are shown.
            dtGrdViewCommandsLineInterface.AutoGenerateColumns = 
                dtGrdViewCommandsSecondLineInterface.AutoGenerateColumns = 
                    false;

            // Each combo column shows an item's "Value" and stores its "Key". Each column gets its
            // own ToList copy, so the two grids never share one list instance as a data source.
            clmnTransferMode.DisplayMember = clmnTransferModeTwo.DisplayMember = "Value";
            clmnTransferMode.ValueMember = clmnTransferModeTwo.ValueMember = "Key";
            clmnTransferMode.DataSource = LineInterfaceData.TransferMode.ToList();
            clmnTransferModeTwo.DataSource = LineInterfaceData.TransferMode.ToList();

            // Both "all commands" duration spin boxes take their bounds from the same
            // tracking-command transfer-duration limit.
            udDurationAllCommandLine1.Minimum =
                udDurationAllCommandLine2.Minimum = (decimal)CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Min;
            udDurationAllCommandLine1.Maximum =
                udDurationAllCommandLine2.Maximum = (decimal)CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Max;
            
            // Clamps each interface's stored duration into [Min, Max] so it fits the spin box
            // bounds set above, because a NumericUpDown throws when given a Value outside its
            // range. With limits of 1 and 10, a stored 0 becomes Min(Max(0,1),10) = 1 and a stored
            // 15 becomes 10. The int casts drop any fraction in the limits.
            GeneralParams.Each(param => param.TransferDurationAllCommand = Math.Min(
                Math.Max(param.TransferDurationAllCommand, (int) CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Min),
                (int)CzgConfig.LZGConfig.LimitsList.TransferDurationWithTrackingCmdLimit.Max));

            TabText = Text;

            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdViewCommandsLineInterface, true);
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdViewCommandsSecondLineInterface, true);

            // Freezing the number column keeps it in view when the grid scrolls horizontally.
            dtGrdViewCommandsLineInterface.Columns[clmnCmdNo.Index].Frozen = true;
            dtGrdViewCommandsSecondLineInterface.Columns[clmnCmdNoTwo.Index].Frozen = true;

            // Each line interface index, from 0 to LineInterfaceCount - 1, starts with an empty
            // command list in the view model.
            Enumerable.Range(0, CzgConfig.UpaskInterfaceSettings.LineInterfaceCount).Each(x =>
            {
                _viewModel.LineInterfaceCommands[x] = new List<LineInterfaceSignalItem>();
            });
        }

        /// <summary>
        /// Only sets the matrix grid font; the matrix's visibility is handled in
        /// UpdateEnableLineInterfaceParameters.
        /// </summary>
        public void LoadMatrixCommand()
        {
            dataGridViewMatrix.SetFont = Features.SansSerif9;
        }


        /// <summary>
        /// Prepares both time-slot grids and starts every interface with empty reserve-command
        /// lists in _firstReservCommands and _secondReservCommands.
        /// </summary>
        public void LoadTimeSlots()
        {
            TabText = Text;

            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwFirstInterfaceTimeSlot, true);
            Melrevio.Common.SetControlDoubleBuffered.SetDoubleBufferedValue(dtGrdVwSecondInterfaceTimeSlot, true);

            Enumerable.Range(0, CzgConfig.UpaskInterfaceSettings.LineInterfaceCount).Each(lineInterface =>
            {
                _firstReservCommands[lineInterface] = new List<int>(0);
                _secondReservCommands[lineInterface] = new List<int>(0);
            });

            // The time-slot column stays frozen, so it remains visible while other columns scroll.
            dtGrdVwFirstInterfaceTimeSlot.Columns[clmnFirstTimeSlot.Index].Frozen = true;
            dtGrdVwSecondInterfaceTimeSlot.Columns[clmnSecondTimeSlot.Index].Frozen = true;
        }

        /// <summary>
        /// Gathers the SFP controls into parallel flat lists. In each list, entries for the first
        /// and second interface alternate for every monitored parameter: temperature, voltage,
        /// current, transmitter power, receiver power. For flat index i, i % 2 is the interface and
        /// i / 2 is the parameter. For example, i = 5 gives the second interface's current
        /// controls.
        /// </summary>
        public void LoadSfpModuleParameters()
        {
            cbControlList.Add(cbFirstTempControl);
            cbControlList.Add(cbSecondTempControl);
            cbControlList.Add(cbFirstVoltageControl);
            cbControlList.Add(cbSecondVoltageControl);
            cbControlList.Add(cbFirstCurrentControl);
            cbControlList.Add(cbSecondCurrentControl);
            cbControlList.Add(cbFirstTransmitterPowerControl);
            cbControlList.Add(cbSecondTransmitterPowerControl);
            cbControlList.Add(cbFirstReceiverPowerControl);
            cbControlList.Add(cbSecondReceiverPowerControl);

            cbSettingList.Add(cbFirstTempSetting);
            cbSettingList.Add(cbSecondTempSetting);
            cbSettingList.Add(cbFirstVoltageSetting);
            cbSettingList.Add(cbSecondVoltageSetting);
            cbSettingList.Add(cbFirstCurrentSetting);
            cbSettingList.Add(cbSecondCurrentSetting);
            cbSettingList.Add(cbFirstTransmitterPowerSetting);
            cbSettingList.Add(cbSecondTransmitterPowerSetting);
            cbSettingList.Add(cbFirstReceiverPowerSetting);
            cbSettingList.Add(cbSecondReceiverPowerSetting);

            nbThresHoldUpErrList.Add(nbFirstTempThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbSecondTempThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbFirstVoltageThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbSecondVoltageThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbFirstCurrentThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbSecondCurrentThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbFirstTransmitterPowerThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbSecondTransmitterPowerThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbFirstReceiverPowerThresHoldUpErr);
            nbThresHoldUpErrList.Add(nbSecondReceiverPowerThresHoldUpErr);

            nbThresHoldDownErrList.Add(nbFirstTempThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbSecondTempThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbFirstVoltageThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbSecondVoltageThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbFirstCurrentThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbSecondCurrentThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbFirstTransmitterPowerThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbSecondTransmitterPowerThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbFirstReceiverPowerThresHoldDownErr);
            nbThresHoldDownErrList.Add(nbSecondReceiverPowerThresHoldDownErr);

            nbThresHoldUpWarnList.Add(nbFirstTempThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbSecondTempThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbFirstVoltageThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbSecondVoltageThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbFirstCurrentThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbSecondCurrentThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbFirstTransmitterPowerThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbSecondTransmitterPowerThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbFirstReceiverPowerThresHoldUpWarn);
            nbThresHoldUpWarnList.Add(nbSecondReceiverPowerThresHoldUpWarn);

            nbThresHoldDownWarnList.Add(nbFirstTempThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbSecondTempThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbFirstVoltageThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbSecondVoltageThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbFirstCurrentThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbSecondCurrentThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbFirstTransmitterPowerThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbSecondTransmitterPowerThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbFirstReceiverPowerThresHoldDownWarn);
            nbThresHoldDownWarnList.Add(nbSecondReceiverPowerThresHoldDownWarn);

            gbSFPModuleList.Add(gbTempFirstLineInterface);
            gbSFPModuleList.Add(gbTempSecondLineInterface);
            gbSFPModuleList.Add(gbVoltageFirstLineInterface);
            gbSFPModuleList.Add(gbVoltageSecondLineInterface);
            gbSFPModuleList.Add(gbCurrentFirstLineInterface);
            gbSFPModuleList.Add(gbCurrentSecondLineInterface);
            gbSFPModuleList.Add(gbTransmitterPowerFirstLineInterface);
            gbSFPModuleList.Add(gbTransmitterPowerSecondLineInterface);
            gbSFPModuleList.Add(gbReceiverPowerFirstLineInterface);
            gbSFPModuleList.Add(gbReceiverPowerSecondLineInterface);

            // Each list holds ten entries, so the loop reads indexes 0 through SfpModuleCount * 2
            // - 1 within them.
            for (var i = 0; i < CzgConfig.UpaskInterfaceSettings.SfpModuleCount * 2; i++)
            {
                var itemIndex = i % 2;
                var paramIndex = i / 2;

                // Every control in one parameter group gets the same flat index in its Tag, so the
                // interface (Tag % 2) and parameter (Tag / 2) can be recovered from the control
                // alone.
                cbSettingList[i].Tag = cbControlList[i].Tag =
                    nbThresHoldUpErrList[i].Tag = nbThresHoldDownErrList[i].Tag = 
                        nbThresHoldUpWarnList[i].Tag = nbThresHoldDownWarnList[i].Tag = i;

                cbSettingList[i].DisplayMember = "Value";
                cbSettingList[i].ValueMember = "Key";
                // The data source is set before SelectedIndex because a selection needs items. The
                // stored Setting is used as a position in this list, so it must be below the item
                // count.
                cbSettingList[i].DataSource = LineInterfaceData.SfpModuleSignalizationSettings.ToList();

                // Each value is read from SfpModules[interface].SfpParameterList[parameter] using
                // the two indexes derived from i.
                cbSettingList[i].SelectedIndex = SfpModules[itemIndex].SfpParameterList[paramIndex].Setting;

                // A threshold assigned to a NumericUpDown must lie within that control's Minimum
                // and Maximum, or the assignment throws.
                nbThresHoldUpErrList[i].Value = (decimal)SfpModules[itemIndex].SfpParameterList[paramIndex].ThresHoldUpErr;
                nbThresHoldDownErrList[i].Value = (decimal)SfpModules[itemIndex].SfpParameterList[paramIndex].ThresHoldDownErr;

                nbThresHoldUpWarnList[i].Value = (decimal)SfpModules[itemIndex].SfpParameterList[paramIndex].ThresHoldUpWarn;
                nbThresHoldDownWarnList[i].Value = (decimal)SfpModules[itemIndex].SfpParameterList[paramIndex].ThresHoldDownWarn;
            }

            // Runs after all values are assigned, so handlers subscribed in this call are not
            // raised by the assignments above.
            InitializeSFPModuleControlEvents();
        }

        /// <summary>
        /// Public entry point so code outside the form can ask it to refresh through UpdateView.
        /// </summary>
        public void RequestUpdateView()
        {
            UpdateView();
        }

        /// <summary>
        /// Recomputes which controls are enabled and visible from each interface's
        /// EnableLineInterface flag. Grids and panels are shown for an enabled interface; for a
        /// disabled one, a label and link label are shown in their place.
        /// </summary>
        public void UpdateEnableLineInterfaceParameters()
        {
            var isLineInterfaceEnabled = GeneralParams[0].EnableLineInterface;
            var isSecondLineInterfaceEnabled = GeneralParams[1].EnableLineInterface;

            cbTypeLineInterface.Enabled = 
                gbLoopTest.Enabled = cbSyncLineInterface.Enabled = isLineInterfaceEnabled;

            // A disabled interface has its speed combo reset to the first entry.
            if (!isLineInterfaceEnabled) cbSpeed.SelectedIndex = 0;
            if (!isSecondLineInterfaceEnabled) cbSpeedInterfTwo.SelectedIndex = 0;

            // The first interface's speed group is editable only while the second interface's
            // Speed is 0, and the reverse holds at the speed group for the second interface.
            // Through this form, at most one interface can therefore set a nonzero speed.
            gbSpeed.Enabled = isLineInterfaceEnabled && GeneralParams[1].Speed == 0;

            cbTypeLineInterfaceTwo.Enabled =
                gbLoopTestTwo.Enabled = cbSyncLineInterfaceTwo.Enabled = isSecondLineInterfaceEnabled;

            gbSpeedTwo.Enabled = isSecondLineInterfaceEnabled && GeneralParams[0].Speed == 0;

            // Byte shift is only offered for interface types other than
            // TypeLineInterface.Emulation.
            cbByteShift.Enabled = isLineInterfaceEnabled && GeneralParams[0].TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation;
            cbByteShiftTwo.Enabled = isSecondLineInterfaceEnabled && GeneralParams[1].TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation;

            // groupCommandList alternates interfaces like the SFP lists: even indexes follow the
            // first interface's flag, odd indexes the second's.
            Enumerable.Range(0, CzgConfig.UpaskInterfaceSettings.MaxPartCount * 2)
                      .Each(i => groupCommandList[i].Enabled = GeneralParams[i % 2].EnableLineInterface);

            dtGrdViewCommandsLineInterface.Visible = dtGrdVwFirstInterfaceTimeSlot.Visible = isLineInterfaceEnabled;
            dtGrdViewCommandsSecondLineInterface.Visible = dtGrdVwSecondInterfaceTimeSlot.Visible = isSecondLineInterfaceEnabled;
            // The shared command and time-slot panels stay visible while at least one interface is
            // enabled.
            pnCommandTable.Visible = pnSettingsTimeSlot.Visible = isLineInterfaceEnabled || isSecondLineInterfaceEnabled;

            lbFirstCommand.Visible = linkLbFirstCommand.Visible = lbFirstTimeSlot.Visible =
                linkLbFirstTimeSlot.Visible = !isLineInterfaceEnabled;

            lbSecondCommand.Visible = linkLbSecondCommand.Visible = lbSecondTimeSlot.Visible =
                linkLbSecondTimeSlot.Visible = !isSecondLineInterfaceEnabled;

            panelLineInterfaceTransferDuration.Visible = panelLineInterfaceSettings.Visible = pnFirstSettingsTimeSlot.Visible =
                isLineInterfaceEnabled;

            panelSecondLineInterfaceTransferDuration.Visible = panelSecondLineInterfaceSettings.Visible = pnSecondSettingsTimeSlot.Visible
                = isSecondLineInterfaceEnabled;

            // The matrix grid is shown when either interface is enabled; otherwise its label and
            // link are shown instead.
            dataGridViewMatrix.Visible = isLineInterfaceEnabled || isSecondLineInterfaceEnabled;
            lbMatrix.Visible = linkMatrix.Visible = !(isLineInterfaceEnabled || isSecondLineInterfaceEnabled);
        }

        /// <summary>
        /// Applies the dependencies inside the general settings. A loopback threshold is editable
        /// only while that interface's loopback test is on. Interface type, parity and data bytes
        /// need a Speed above 0.
        /// </summary>
        private void UpdateEnableGeneralParameters()
        {
            var isLineInterfaceEnabled = GeneralParams[0].EnableLineInterface;
            var isSecondLineInterfaceEnabled = GeneralParams[1].EnableLineInterface;

            nbLoopbackTimeThresHold.Enabled = GeneralParams[0].EnableLoopbackTest;
            nbLoopbackTimeThresHoldInterfTwo.Enabled = GeneralParams[1].EnableLoopbackTest;
            // Repeats the speed-group rule from UpdateEnableLineInterfaceParameters, so both entry
            // points leave the speed groups in the same state.
            gbSpeedTwo.Enabled = isSecondLineInterfaceEnabled && GeneralParams[0].Speed == 0;
            gbSpeed.Enabled = isLineInterfaceEnabled && GeneralParams[1].Speed == 0;
            cbTypeInterface.Enabled = 
                cbControlParity.Enabled = 
                    cbDataBytes.Enabled = GeneralParams[0].Speed > 0;

            cbTypeInterfaceTwo.Enabled =
                cbControlParityTwo.Enabled =
                    cbDataBytesInterfTwo.Enabled = GeneralParams[1].Speed > 0;

            // The first interface's loopback test checkbox is always enabled here, whatever the
            // other flags are.
            cbEnableLoopbackTest.Enabled = true;

            cbByteShift.Enabled = isLineInterfaceEnabled && GeneralParams[0].TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation;
            cbByteShiftTwo.Enabled = isSecondLineInterfaceEnabled && GeneralParams[1].TypeLineInterface != LineInterfaceData.TypeLineInterface.Emulation;
        }

        /// <summary>
        /// For each command group i, the interface is i % 2 and the part is i / 2. The reserve
        /// receive and transmit address fields unlock only when that part's CmdReserv_Param value
        /// is above 0.
        /// </summary>
        private void UpdateEnableCommandSetParameters()
        {
            for (int i = 0; i < CzgConfig.UpaskInterfaceSettings.MaxPartCount * 2; i++)
            {
                groupCommandList[i].Enabled = GeneralParams[i % 2].EnableLineInterface;

                nbRecAddrReservList[i].Enabled = nbTransmAddrReservList[i].Enabled =
                    (CommandSetParams[i%2].CmdReserv_Param[i/2].Value > 0);
            }
        }

        /// <summary>
        /// An SFP group is enabled only when its interface is enabled, supports SFP modules, and
        /// has the DDM in/out function enabled. Inside each group, the child controls are addressed
        /// by position, so this depends on their order in the designer.
        /// </summary>
        private void UpdateEnableSfpModuleParameters()
        {
            var elementsGroupCount = CzgConfig.UpaskInterfaceSettings.SfpElementsGroupCount;

            for (int i = 0; i < CzgConfig.UpaskInterfaceSettings.SfpModuleCount * 2; i++)
            {
                gbSFPModuleList[i].Enabled =
                    GeneralParams[i % 2].EnableLineInterface && GeneralParams[i % 2].IsSFPModuleSupported &&
                        SfpModules[i % 2].DDMInOutFunctionEnabled;

                var settingActive = SfpModules[i % 2].SfpParameterList[i / 2].Control;

                // Child 1 follows the parameter's Control flag; child 0 is left unchanged here.
                gbSFPModuleList[i].Controls[1].Enabled = settingActive;

                // Children from 2 to elementsGroupCount - 1 need both Control and a Setting above
                // 0. With elementsGroupCount = 6, that covers children 2, 3, 4 and 5.
                Enumerable.Range(2, elementsGroupCount - 2).Each(j => 
                    gbSFPModuleList[i].Controls[j].Enabled = 
                        settingActive && SfpModules[i % 2].SfpParameterList[i / 2].Setting > 0);
            }

            gbFirstInOutFunction.Enabled = GeneralParams[0].EnableLineInterface && GeneralParams[0].IsSFPModuleSupported;

            gbSecondInOutFunction.Enabled = GeneralParams[1].EnableLineInterface && GeneralParams[1].IsSFPModuleSupported;
        }

        /// <summary>
        /// Locks every row with the read-only color, then unlocks only the row at the given index.
        /// An index outside 0..RowCount-1, such as -1, leaves every row locked.
        /// </summary>
        private void SetReadOnlyRows(DataGridView dt, int row = 0)
        {
            Enumerable.Range(0, dt.RowCount).Each(ind =>
            {
                dt.Rows[ind].ReadOnly = true;
                dt.Rows[ind].DefaultCellStyle.BackColor = Features.ReadOnlyCellBackColor;
            });
            
            if (row >= 0 && row < dt.RowCount)
            {
                dt.Rows[row].ReadOnly = false;
                dt.Rows[row].DefaultCellStyle.BackColor = Features.ReadWriteCellBackColor;
            }
        }

        /// <summary>
        /// Sets which time-slot rows and cells of one interface can be edited, depending on whether
        /// that interface supports time-slot updates. For the first interface it also locks the
        /// input-resource cell on the telemechanic row.
        /// </summary>
        private void SetEnabledTimeSlotParameters(int lineInterface)
        {
            var isTimeSlotSupportUpdate = GeneralParams[lineInterface].IsTimeSlotUpdateSupported;
            var isFirstInteface = lineInterface == 0;
            var dt = isFirstInteface ? dtGrdVwFirstInterfaceTimeSlot : dtGrdVwSecondInterfaceTimeSlot;
            var timeSlots = TimeSlots[lineInterface];

            if (isTimeSlotSupportUpdate)
            {
                // startIndex is the Index of the last slot with EnableTransferBslkAuto, plus 1; it
                // is 0 when no slot has the flag. If slots 0 and 2 have the flag, startIndex is 3,
                // so only row 3 stays editable.
                var startIndex = timeSlots.LastOrDefault(e => e.EnableTransferBslkAuto)?.Index +1 ?? 0;

                SetReadOnlyRows(dt, startIndex);

                if (startIndex > 0)
                {
                    // Picks the first column from index 1 onward that is not read-only, which is
                    // then unlocked in the row just above startIndex. When FirstOrDefault finds no
                    // such column, it yields 0.
                    var columnReadOnlyIndex = Enumerable.Range(1, dt.Columns.Count - 1)
                                                 .FirstOrDefault(i => dt.Columns[i].ReadOnly == false);

                    dt[columnReadOnlyIndex, startIndex - 1].ReadOnly = false;
                }

            }
            else
            {
                // Without update support, each row is refilled from its slot, using the slot's
                // indexer once per column. TimeSlots therefore needs at least RowCount entries.
                var copiedIndexator = timeSlots.Where(e => e.EnableTransferBslkAuto).Select(d => d.Index).ToList();

                for (var ind = 0; ind < dt.RowCount; ind++)
                {
                    var isRowReadOnly = copiedIndexator.Contains(ind);

                    Enumerable.Range(0, dt.Columns.Count).Each(j =>
                    {
                        dt[j, ind].Value = timeSlots[ind][j];
                        // For a row whose slot has the flag, every column except column 0 is
                        // marked read-only, and the row-level read-only flag is cleared.
                        dt.Columns[j].ReadOnly = isRowReadOnly && j != 0;
                        dt.Rows[ind].ReadOnly = false;
                    });

                    dt.Rows[ind].DefaultCellStyle.BackColor = isRowReadOnly ? Features.ReadOnlyCellBackColor : Features.ReadWriteCellBackColor;

                    if (isRowReadOnly)
                    {
                        // Same column search as above, applied to the current row's flagged
                        // columns; it yields 0 when none is editable.
                        var columnReadOnlyIndex = Enumerable.Range(1, dt.Columns.Count - 1)
                            .FirstOrDefault(i => dt.Columns[i].ReadOnly == false);

                        dt.Rows[ind].Cells[columnReadOnlyIndex].ReadOnly = false;
                    }
                }
            }

            if (isFirstInteface)
            {
                // Only the first Telemechanic slot is considered. When there is none, -1 matches
                // no row, so every input-resource cell stays editable.
                var rowTelemehanic = timeSlots.FirstOrDefault(e => e.CommandLinkType == TimeSlotCommandLinkType.Telemechanic)?.Index ?? -1;

                Enumerable.Range(0, dt.RowCount).Each(ind =>
                {
                    dt.Rows[ind].Cells[clmnInputResource.Index].ReadOnly = (ind == rowTelemehanic);
                });
            }
        }
    }
}
