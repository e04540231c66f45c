/*
 * Shows a fixed table of nine measurement rows and fills in their values by polling a memory block
 * on the terminal. Assigning Term picks the block and starts a timer. Each tick queues a read of
 * the block on the terminal's memory reader, with this form as the subscriber. The reader hands
 * the bytes to Handle, which writes each decoded value into the Value column by row index, so the
 * row order built in the constructor must match the decoding order. Setting Term to null or
 * closing the form disposes the timer, and a config update restarts it.
 */
using System;
using System.Collections.Generic;
using System.Threading;
using System.Windows.Forms;
using System.Linq;
using System.Drawing;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG2;
using Melrevio.Common;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.CZGLib.CZG;

namespace Melrevio.ARM.Forms2 {
    public sealed partial class UpaskMeasuresForm : BaseForm, ITerminalSupport, ISubscriber, IFontSupport {
        
        private LZGMemoryBlock lzgMemoryBlock;
        private Terminal _term;
        private Font _userFont;
        private List<string> measuringNames = new List<string>() {
            Properties.Resources.UpaskMeasuresForm_InputSequritySignalLevel,
            Properties.Resources.UpaskMeasuresForm_InputCmdSignalLevel,
            Properties.Resources.UpaskMeasuresForm_NoiseLevelat4kHz,
            Properties.Resources.UpaskMeasuresForm_SeqSignalStockLevel,
            Properties.Resources.UpaskMeasuresForm_CmdSignalStockLevel,
            Properties.Resources.UpaskMeasuresForm_SignalNoiseStock,
            Properties.Resources.UpaskMeasuresForm_SignalNoiseLevel
        };

        private System.Threading.Timer _timer;

        /// <summary>
        /// Builds nine rows. The first seven are signal measures: the first three in dBm and the
        /// other four in dB. Output voltage is row 7 and current is row 8. Every Value cell starts
        /// empty until Handle fills it.
        /// </summary>
        public UpaskMeasuresForm() {
            InitializeComponent();
            {
                int i = 0;
                measuringNames.ForEach(mn =>
                {
                    dtGrdViewMeasurings.Rows.Add(new string[] {
                        mn, string.Empty, i < 3 ? Properties.Resources.UpaskMeasuresForm_dBm : Properties.Resources.UpaskMeasuresForm_dB
                    });
                    i++;
                });
            }
            dtGrdViewMeasurings.Rows.Add(new string[] {
                Properties.Resources.UpaskMeasuresForm_VoltageOnOutput, string.Empty, Properties.Resources.UpaskMeasuresForm_V
            });
            dtGrdViewMeasurings.Rows.Add(new string[] {
                Properties.Resources.UpaskMeasuresForm_CurentOnOutput, string.Empty, Properties.Resources.UpaskMeasuresForm_A
            });
            TabText = Text;
        }

        public Terminal Term {
            get { return _term; }
            set {
                // Assigning the same terminal again returns early, so polling is not restarted.
                if (Equals(_term, value)) return;
                _term = value;
                if (_term != null) {
                    // Block 143 is the measurement memory that RequestState reads; setting null
                    // stops the timer and clears the block.
                    lzgMemoryBlock = _term.MemMapManager[143];
                    InitializeConfig(_term, _term.Config91);
                } else {
                    DisposeTimer();
                    lzgMemoryBlock = null;
                }
            }
        }

        private void RequestState() {
            if (lzgMemoryBlock == null) {
                return;
            }
            // Requests the whole block from offset 0 with client id 0. The reply arrives later in
            // Handle.
            _term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlock.Address, lzgMemoryBlock.Size, 0, null), this, 0);
        }

        #region IConfigSupport members
        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig) {
            if (terminal != null && terminal.MemoryReader != null) {
                // Drops the reads already queued for this form before the timer is recreated.
                _term.MemoryReader.ExplicitRemove(this);
            }
            InitializeConfig(terminal, newconfig as CzgConfig2);
        }

        #region MemMap.ISubscriber members
        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid) {
            // Skips a 34-byte header and ignores the reply if fewer than 36 bytes remain after it.
            var bytes = data.Skip(31 + 3).ToArray();
            if (bytes.Length < 36) {
                return;
            }
            // Rows 0 to 6 come from consecutive 16-bit integers at offsets 0 to 12, divided by 20.
            // For example, a raw value of 300 is shown as 15.00.
            for (int i = 0; i < 7; i++) {
                dtGrdViewMeasurings.Rows[i].Cells[1].Value = string.Format("{0:F2}",BitConverter.ToInt16(bytes, i * 2) / 20.0);
            }
            // Voltage and current are 32-bit floats at offsets 20 and 24, shown with two and three
            // decimals.
            dtGrdViewMeasurings.Rows[7].Cells[1].Value = string.Format("{0:F2}", BitConverter.ToSingle(bytes, 20));
            dtGrdViewMeasurings.Rows[8].Cells[1].Value = string.Format("{0:F3}",BitConverter.ToSingle(bytes, 24));
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid) {
        }

        #endregion
        public Font UserFont {
            get { return _userFont; }
            set {
                _userFont = value;
                Font = value;
            }
        }
        #endregion

        #region private

        private void OnTimer(object term) {
            RequestState();
        }

        /// <summary>
        /// Setting the field to null makes repeated calls do nothing.
        /// </summary>
        void DisposeTimer() {
            if (_timer != null) {
                _timer.Dispose();
                _timer = null;
            }
        }

        void InitializeConfig(Terminal terminal, CzgConfig2 config) {
            DisposeTimer();
            // The first read is queued at once and then every 2000 ms, with the callback running
            // on a thread-pool thread.
            _timer = new System.Threading.Timer(OnTimer, terminal, 0, 2000);
        }

        #endregion

        /// <summary>
        /// Stops polling so that no reads are queued after the form closes.
        /// </summary>
        void UpaskMeasuresForm_FormClosed(object sender, FormClosedEventArgs e) {
            DisposeTimer();
        }
    }
}
