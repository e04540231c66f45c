/*
 * Adds a manage control to the inherited UPASK settings form and runs a measurer-correction
 * exchange with the terminal through memory-map block 164. Pressing the correction button reads
 * that block. The read handler checks the busy word and writes request word 1, and that write's
 * completion triggers a second read. Unless the second read reports state 3, a correction dialog
 * opens; its correction button writes word 2 with voltage and current, then word 3, while closing
 * the dialog any other way writes word 4. Reader and writer callbacks use separate client-id sets,
 * told apart by which interface method receives them.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARM.ARMCZGForms {
    public partial class ARMUpaskSettingsForm : Melrevio.CZGForms.UPASKSettingsForm, ITerminalSupport, IFontSupport, ISubscriber, ISubscriberWrite {
        private Font m_UserFont;
        /// <summary>
        /// Setting the font also applies it to the whole form, so child controls that inherit the
        /// form font follow it.
        /// </summary>
        public Font UserFont {
            get {
                return m_UserFont;
            }

            set {
                m_UserFont = value;
                this.Font = value;
            }
        }

        /// <summary>
        /// Block taken from the terminal's memory map in the Term setter; every correction read and
        /// write targets its address.
        /// </summary>
        private LZGMemoryBlock memBlock;

        private UpaskManageControl upaskManageControl;

        /// <summary>
        /// Open correction dialog, or null when none is shown; CorrectClick uses this null check to
        /// ignore clicks once the dialog is gone.
        /// </summary>
        private MeasurerCorrectionForm measCorrectForm;

        public ARMUpaskSettingsForm() {
            this.upaskManageControl = new UpaskManageControl();
            this.mainTableLayoutPanel.Controls.Add(this.upaskManageControl, 1, 0);
            this.mainTableLayoutPanel.SetRowSpan(this.upaskManageControl, 2);
            
            // _term is still null during construction, so this leaves the button disabled until
            // the Term setter re-evaluates it.
            btnMeasurerCorrection.Enabled = Term != null && (Term.WorkMode == TerminalWorkMode.Factory || Term.WorkMode == TerminalWorkMode.Control);
            btnMeasurerCorrection.Click += MeasurerCorrectionButton_Click;
        }

        private void MeasurerCorrectionButton_Click(object sender, EventArgs e) {
            if (Term == null) {
                return;
            }

            // Reads the whole block; the reply arrives in ISubscriber.Handle with client id
            // REQ_READ_HR.
            MemReaderInfo meminfo = new MemReaderInfo(memBlock.Address, memBlock.Size);
            _term.MemoryReader.Add(meminfo, this, REQ_READ_HR);
        }

        private void CorrectClick(object sender, EventArgs e) {
            if (measCorrectForm == null) {
                return;
            }

            measCorrectForm.DialogResult = DialogResult.OK;

            // Payload is word 2 followed by the raw bytes of Voltage and Curent, all written from
            // the block's start address.
            List<byte> bytesToWrite = BitConverter.GetBytes((short)2).ToList();
            bytesToWrite.AddRange(BitConverter.GetBytes(measCorrectForm.Voltage));
            bytesToWrite.AddRange(BitConverter.GetBytes(measCorrectForm.Curent));

            // The writer is given a count of 16-bit words, so the byte count is halved, e.g. 6
            // bytes become 3 words.
            MemWriterInfo memWriterInfo = new MemWriterInfo(memBlock.Address, bytesToWrite.Count / 2, bytesToWrite);
            _term.MemoryWriter.Add(memWriterInfo, this, REQ_WRITE_CORRECTION1);
        }

        #region ISubscriber Members

        private const int REQ_READ_HR = 0;
        private const int REQ_READ_HR_2 = 1;

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid) {
            // The first 4 bytes of the reply are skipped; the next two 16-bit values are the busy
            // flag and the state.
            byte[] value = data.Skip(4).ToArray();

            // With fewer than 4 payload bytes neither value can be read, so the reply is ignored.
            if (value.Length < 4) {
                return;
            }

            short busy = BitConverter.ToInt16(value, 0);
            // Any nonzero busy flag stops the exchange for both read ids with an error message.
            if (busy != 0) {
                Common.Common.ShowError(Resources.ARMUpaskSettingsForm_BusyAnotherUser);
                return;
            }

            short lzgState = BitConverter.ToInt16(value, 2);

            switch (clientid) {
                case REQ_READ_HR:
                    // First read passed the busy check, so write the 16-bit value 1, low byte
                    // first, as a one-word request; its completion starts the second read.
                    MemWriterInfo memWriterInfo = new MemWriterInfo(memBlock.Address, 1, new List<byte> { 1, 0 });
                    _term.MemoryWriter.Add(memWriterInfo, this, REQ_WRITE_REQUEST);
                    break;

                case REQ_READ_HR_2:

                    // State 3 blocks the dialog and asks the user to switch modes instead.
                    if (lzgState == 3) {
                        Common.Common.ShowError(Resources.ARMUpaskSettingsForm_SwitchToExitMode);
                        return;
                    }

                    // The dialog runs modally on a new thread, and the current and UI cultures are
                    // copied to it so its text and number formats match the caller's thread.
                    Thread t2 = new Thread(() => {
                        using (measCorrectForm = new MeasurerCorrectionForm()) {
                            measCorrectForm.CorrectionButton.Click += CorrectClick;
                            
                            // CorrectClick sets DialogResult to OK, which closes the modal dialog;
                            // only a close without correction reaches this branch and writes word
                            // 4.
                            if (measCorrectForm.ShowDialog() != DialogResult.OK) {
                                List<byte> getin = new List<byte> { 4, 0 };
                                MemWriterInfo getinmeminfo = new MemWriterInfo(memBlock.Address, 1, getin);
                                _term.MemoryWriter.Add(getinmeminfo, this, REQ_WRITE_EXIT);
                            }
                        }
                        // Cleared after disposal so later clicks or callbacks do not touch a
                        // disposed form.
                        measCorrectForm = null;
                    }) {
                        CurrentCulture = Thread.CurrentThread.CurrentCulture,
                        CurrentUICulture = Thread.CurrentThread.CurrentUICulture
                    };

                    t2.Start();
                    break;
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid) {
        }

        #endregion

        #region ISubscriberWrite Members

        private const int REQ_WRITE_REQUEST = 0;
        private const int REQ_WRITE_CORRECTION1 = 1;
        private const int REQ_WRITE_CORRECTION2 = 2;
        private const int REQ_WRITE_EXIT = 3;

        /// <summary>
        /// Write completions chain the exchange: the request write starts the second read, and the
        /// first correction write sends word 3.
        /// </summary>
        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid) {
            switch (clientid) {
                case REQ_WRITE_REQUEST:
                    MemReaderInfo meminfo = new MemReaderInfo(memBlock.Address, memBlock.Size);
                    _term.MemoryReader.Add(meminfo, this, REQ_READ_HR_2);
                    break;

                case REQ_WRITE_CORRECTION1:
                    MemWriterInfo memwritinfo = new MemWriterInfo(memBlock.Address, 1, new List<byte> { 3, 0 });
                    _term.MemoryWriter.Add(memwritinfo, this, REQ_WRITE_CORRECTION2);
                break;

                case REQ_WRITE_CORRECTION2:
                    // Reached only after both correction writes have completed.
                    Common.Common.ShowInfo(Resources.ARMUpaskSettingsForm_DataWasEntered);
                    break;
            }
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid) {
        }

        #endregion

        #region Terminal

        private Terminal _term;

        public Terminal Term {
            get {
                return _term;
            }

            set {
                // The manage control receives the same terminal, so both stay bound to one device.
                this.upaskManageControl.Term = _term = value;
                // Correction is offered only in the Factory and Control work modes of a non-null
                // terminal.
                btnMeasurerCorrection.Enabled = _term != null && (_term.WorkMode == TerminalWorkMode.Factory || _term.WorkMode == TerminalWorkMode.Control);

                // Without a terminal or memory map, memBlock keeps whatever it held before.
                if (_term == null || _term.MemMapManager == null) {
                    return;
                }

                memBlock = _term.MemMapManager[164];
            }
        }

        /// <summary>
        /// A new configuration from the terminal re-initializes the inherited form with it.
        /// </summary>
        void ITerminalSupport.UpdateConfig(Terminal terminal, CzgConfigBase newconfig) {
            this.Initialize(newconfig);
        }

        #endregion Terminal

        /// <summary>
        /// Users and Adjusters may edit levels, switches, delays and command names, but never
        /// frequencies. Every other role gets a fully read-only form.
        /// </summary>
        protected override void SetAvailabilityIU() {
            UserGroupRole role = Common.Common.ArmUserRole;
            switch (role) {
                case UserGroupRole.User:
                case UserGroupRole.Adjuster:
                    cbReceiverOn.Enabled = cbReceiverSpectr.Enabled = udReceiverSensitivity.Enabled = cbAttenuator.Enabled = udReceiverCalibrationLevel.Enabled = cbRecTelemech.Enabled = cbDigitTrans.Enabled = true;
                    udReceiverCentralFreq.Enabled = cbReceiverFreqWidth.Enabled = udReceiverSecurityFreq.Enabled = udReceiverTelemechanicFreq.Enabled = false;
                    cbTransmOn.Enabled = cbTransmSpectr.Enabled = udTransmCommandSignalLevel.Enabled = cbSecureSignCmdLevel.Enabled = cbTransTelemech.Enabled = cbDigitRecieve.Enabled = btnResieverResetDefault.Enabled = btnReciverSetDelayForCommands.Enabled = udReciverDelayForAllCommands.Enabled = true;
                    udTransmCentralFreq.Enabled = cbTransmFreqWidth.Enabled = udTransmSecureFreq.Enabled = udTransTelemechanicFreq.Enabled = false;

                    // These locals are only aliases for designer columns; assigning through them
                    // changes the columns themselves.
                    DataGridViewTextBoxColumn rCmdNameColumn = clmnRCmdName, rSrabDelayColumn = clmnRSrabDelay;
                    DataGridViewCheckBoxNoCacheColumn rInOutColumn = clmnRInOut;
                    clmnRFreq1.ReadOnly = clmnRFreq2.ReadOnly = clmnTInputName.ReadOnly = clmnTFreq1.ReadOnly = clmnTFreq2.ReadOnly = true;
                    rSrabDelayColumn.ReadOnly = false;
                    rCmdNameColumn.ReadOnly = rInOutColumn.ReadOnly = false;
                    // Locked frequency columns are shaded in the control colour so they look
                    // read-only; the default branch applies the same shading.
                    clmnRFreq1.DefaultCellStyle.BackColor = clmnRFreq2.DefaultCellStyle.BackColor = clmnTInputName.DefaultCellStyle.BackColor = clmnTFreq1.DefaultCellStyle.BackColor = clmnTFreq2.DefaultCellStyle.BackColor = SystemColors.Control;
                    clmnRDigitalTransmission.ReadOnly = false;
                    EnableLinkColumn = true;

                    DataGridViewTextBoxColumn tCmdNameColumn = clmnTCmdName;
                    DataGridViewCheckBoxNoCacheColumn tInOutColumn = clmnTInOut;
                    DataGridViewComboBoxColumn tGroupColumn = clmnTGroup;
                    DataGridViewComboBoxColumn priorityGroupColumn = clmnTPriorityInGroup;
                    DataGridViewTextBoxColumn tDurationColumn = clmnTDuration;
                    DataGridViewPaintCheckBoxColumn trackingCmdColumn = clmnTTrackingCmd;
                    clmnTDigitalRecieve.ReadOnly = false;
                    trackingCmdColumn.ReadOnly = tDurationColumn.ReadOnly = priorityGroupColumn.ReadOnly = tGroupColumn.ReadOnly = tInOutColumn.ReadOnly = tCmdNameColumn.ReadOnly = false;
                    CheckBox cbTracking = cbTrackingCmdWithoutLimit;

                    udTransmDelayForAllCommands.Enabled = btnReciverSetDelayForCommands.Enabled = btnResieverResetDefault.Enabled = cbTracking.Enabled = true;
                    break;

                // Any role besides User and Adjuster lands here, including roles added to the enum
                // later.
                default:

                    cbTransmOn.Enabled = cbDigitTrans.Enabled = cbReceiverOn.Enabled = cbReceiverSpectr.Enabled = cbTransmSpectr.Enabled = cbTransTelemech.Enabled = cbRecTelemech.Enabled = false;
                    udReceiverCentralFreq.Enabled = udTransmCentralFreq.Enabled = udTransmCommandSignalLevel.Enabled = udReceiverCalibrationLevel.Enabled = udReceiverSensitivity.Enabled = udReceiverSecurityFreq.Enabled = udReceiverTelemechanicFreq.Enabled = udTransTelemechanicFreq.Enabled = udTransmSecureFreq.Enabled = false;
                    cbAttenuator.Enabled = cbReceiverFreqWidth.Enabled = cbTransmFreqWidth.Enabled = cbDigitRecieve.Enabled = cbSecureSignCmdLevel.Enabled = btnResieverResetDefault.Enabled = btnReciverSetDelayForCommands.Enabled = false;
                    udReciverDelayForAllCommands.Enabled = false;

                    clmnRFreq1.ReadOnly = clmnRFreq2.ReadOnly = clmnTCmdName.ReadOnly = clmnTInputName.ReadOnly = clmnTInOut.ReadOnly = clmnTFreq1.ReadOnly = clmnTGroup.ReadOnly = clmnTPriorityInGroup.ReadOnly = clmnTDuration.ReadOnly = clmnTTrackingCmd.ReadOnly = clmnTFreq2.ReadOnly = true;
                    clmnRSrabDelay.ReadOnly = clmnRInOut.ReadOnly = clmnRCmdName.ReadOnly = true;
                    clmnRFreq1.DefaultCellStyle.BackColor = clmnRFreq2.DefaultCellStyle.BackColor = clmnTInputName.DefaultCellStyle.BackColor = clmnTFreq1.DefaultCellStyle.BackColor = clmnTFreq2.DefaultCellStyle.BackColor = SystemColors.Control;
                    clmnRDigitalTransmission.ReadOnly = true;
                    EnableLinkColumn = false;

                    // This repeats some ReadOnly settings from the line above and adds the
                    // digital-receive column, so every transmit-side column ends up locked.
                    clmnTCmdName.ReadOnly = clmnTInOut.ReadOnly = clmnTGroup.ReadOnly = clmnTPriorityInGroup.ReadOnly = clmnTDuration.ReadOnly = clmnTTrackingCmd.ReadOnly = clmnTDigitalRecieve.ReadOnly = true;

                    udTransmDelayForAllCommands.Enabled = btnReciverSetDelayForCommands.Enabled = btnResieverResetDefault.Enabled = cbTrackingCmdWithoutLimit.Enabled = false;
                    break;
            }
        }
    }
}
