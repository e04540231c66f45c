/*
 * Shows and drives the LED test of a terminal's indication block through memory block 109: word 0
 * holds the test-mode status, LED on/off bits follow, and LED color bits sit after the digital and
 * virtual output words. Setting Term builds the matrix from the block's columns and reads the
 * status word. Read results come back through ISubscriber.Handle, keyed by RequestCodes. A status
 * of 1 starts reads of both bitmaps, and the matrix is repainted once both have arrived. Clicks in
 * test mode change the bitmaps and write both back. Each write completion starts a fresh read, so
 * the display follows the device.
 */
using System;
using System.Collections;
using System.Drawing;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;

using Melrevio.ARMLib;
using Melrevio.Common;
using Melrevio.CZGForms;
using Melrevio.CZGForms.Controls;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.ARMLib.MemoryMap;

namespace Melrevio.ARM.Forms2
{
    public sealed partial class IndicationTestForm : BaseForm, ITerminalSupport, ISubscriber, ISubscriberWrite, IFontSupport
    {
        /// <summary>
        /// Values are passed as client ids to the memory reader and writer, and completions are
        /// routed back by them (Status=0, LedState=1, LedColor=2).
        /// </summary>
        private enum RequestCodes
        {
            Status,
            LedState,
            LedColor,
        }

        private const int IndicationMemoryBlockId = 109;

        private bool _testMode;
        /// <summary>
        /// Bit k is LED k, counted column by column in block order; a state bit of false means off,
        /// and color picks red (true) or lime (false) when the LED is on.
        /// </summary>
        private BitArray _ledState, _ledColor;
        /// <summary>
        /// Word counts of real and virtual output blocks; they give the gap between the state
        /// bitmap and the color bitmap in block 109.
        /// </summary>
        private int _countOfWord;
        private int _countOfVirtualWord;
        private Terminal _term;
        private Font _userFont;

        /// <summary>
        /// The setter only updates the label and button; the device is switched by SetTestMode, and
        /// this flag follows once the status word is read back.
        /// </summary>
        private bool TestMode
        {
            get { return _testMode; }
            set
            {
                _testMode = value;
                label2.Text = _testMode ? ARM.Properties.Resources.IndicationTestForm_TestMode_On : ARM.Properties.Resources.IndicationTestForm_TestMode_Off;
                SwitchButton.Text = _testMode ? ARM.Properties.Resources.IndicationTestForm_TestMode_SwitchOff : ARM.Properties.Resources.IndicationTestForm_TestMode_SwitchOn;
                label2.BackColor = _testMode ? Color.FromKnownColor(KnownColor.Lime) : Color.FromKnownColor(KnownColor.Silver);
            }
        }

        private CzgIndicationBlock IndicationBlock { get { return _term.Config91.BlockList.IndicationBlock; } }

        /// <summary>
        /// Zero when the configuration has no indication block.
        /// </summary>
        private int LedCount { get { return IndicationBlock == null ? 0 : IndicationBlock.CircuitCount; } }

        public IndicationTestForm()
        {
            InitializeComponent();
            // The panel stays hidden until InitializeConfig finds a usable indication block; index
            // 0 of the mode list edits a single LED per click.
            panel1.Visible = false;
            TestMode = false;
            comboBoxMode.SelectedIndex = 0;
            TabText = Text;
        }

        public Terminal Term { get { return _term; } set { if (_term == value) return; _term = value; if (_term != null) InitializeConfig(_term, _term.Config91); } }

        public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
        {
            // Drops this form's pending requests from the reader before the config is rebuilt.
            if (terminal != null && terminal.MemoryReader != null) _term.MemoryReader.ExplicitRemove(this);
            InitializeConfig(terminal, newconfig as CzgConfig2);
        }

        void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
        {
            // The first four bytes of each response are dropped and the rest are treated as the
            // data read.
            byte[] buf = data.Skip(4).ToArray();
            int count = buf.Count();
            if (clientid == (int)RequestCodes.Status)
            {
                // A reply shorter than two bytes leaves TestMode as it was.
                if (count >= sizeof(ushort)) 
                {
                    var status = BitConverter.ToInt16(buf, 0);
                    TestMode = status == 1;
                }
                if (TestMode)
                {
                    // The state and color reads are only started while test mode is on, so the
                    // bitmaps stay as last read when it is off.
                    RequestLedState();
                    RequestLedColor();
                }
            }
            if (clientid == (int)RequestCodes.LedState) 
            {
                // BitArray takes bit 0 of byte 0 as LED 0. The matrix is only repainted when the
                // bitmap covers every LED, and UpdateLedMatrix also waits for the other bitmap.
                _ledState = new BitArray(buf);
                if (_ledState.Length >= LedCount) 
                {
                    UpdateLedMatrix();
                }
            }
            if (clientid == (int)RequestCodes.LedColor) 
            {
                _ledColor = new BitArray(buf);
                if (_ledColor.Length >= LedCount) 
                {
                    UpdateLedMatrix();
                }
            }
        }

        void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid) {}

        void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid) 
        {
            // Each finished write reads back the same area, so the screen shows what the device
            // now holds, not what was sent.
            if (clientid == (int)RequestCodes.Status) 
            {
                RequestStatus();
            }
            if (clientid == (int)RequestCodes.LedState)
            {
                RequestLedState();
            }
            if (clientid == (int)RequestCodes.LedColor)
            {
                RequestLedColor();
            }
        }

        void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid) {}

        public Font UserFont
        {
            get { return _userFont; }
            set
            {
                _userFont = value;
                Font = value;
                // Row header widths and row heights are refitted to the new font.
                matrix.AdjustRowsHeaderColumnWidth(Font);
                matrix.AdjustDataRowsHeigths();
            }
        }

        private void InitializeConfig(Terminal terminal, CzgConfig2 config)
        {
            // Any missing piece shows the unavailable message and hides the panel.
            if (config == null || config.BlockList == null || config.BlockList.IndicationBlock == null || terminal == null || _term.MemMapManager[IndicationMemoryBlockId] == null) 
            {
                label1.Text = ARM.Properties.Resources.IndicationTestForm_InitializeConfig_IndicationTestUnavailable;
                panel1.Visible = false;
                return; 
            }
            label1.Text = String.Format(ARM.Properties.Resources.IndicationTestForm_InitializeConfig_TestIndicationBlock, config.BlockList.IndicationBlock.LzgName);
            panel1.Visible = true;

            CzgIndicationBlock indBlock = config.BlockList.IndicationBlock;
            int count = indBlock.LzgBlock.ColumnsCount;
            matrix.MatrixColumnsCount = count;
            for (int i = 0; i < count; i++)
            {
                // The row count is only raised here, up to the largest LedsCount among the
                // columns.
                if (matrix.MatrixRowsCount < indBlock.LzgBlock.Columns[i].LedsCount) matrix.MatrixRowsCount = indBlock.LzgBlock.Columns[i].LedsCount;
                matrix.SetMatrixColumnHeader(i, indBlock.GetLedColumnName(i), 0);
            }
            // Row headers are numbered from 1.
            for (int i = 0; i < matrix.MatrixRowsCount; i++) matrix.SetMatrixRowHeader(i, (i + 1).ToString(), "", 0);
            matrix.SetMatrixRowHeightWidth();

            // Example: 5 real output words and 2 virtual ones give _countOfWord=5 and
            // _countOfVirtualWord=2.
            _countOfWord = config.BlockList.GetRealDigitalOutputsBlocks.Sum(b => b.OutputsWordsCount);
            _countOfVirtualWord = config.BlockList.OfType<CzgOutputVirtualBlock>().Sum(b => b.OutputsWordsCount);
            RequestStatus();
        }

        private void UpdateLedMatrix()
        {
            // Nothing is drawn until both bitmaps have been read.
            if (_ledState == null || _ledColor == null) return;
            // k walks the LEDs in the order of the bitmaps, column by column, so it only moves on
            // for cells that hold a real LED.
            int k = 0;
            for (var i = 0; i < matrix.MatrixColumnsCount; i++)
            {
                var rows = IndicationBlock.LzgBlock.Columns[i].LedsCount;
                for (var j = 0; j < matrix.MatrixRowsCount; j++)
                {
                    if (j < rows)
                    {
                        // Off is white, on with color false is lime, and on with color true is
                        // red.
                        matrix.GetMatrixCell(i, j).Style.BackColor = _ledState[k] ? _ledColor[k] ? Color.FromKnownColor(KnownColor.Red) : Color.FromKnownColor(KnownColor.Lime) : Color.FromKnownColor(KnownColor.White);
                        ++k;
                    }
                    else
                    {
                        // Rows past a column's own LED count are shown silver.
                        matrix.GetMatrixCell(i, j).Style.BackColor = Color.FromKnownColor(KnownColor.Silver);
                    }
                }
            }
        }

        private void RequestStatus()
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];
            _term.MemoryReader.Add(new MemReaderInfo(ledmem.Address, 1), this, (int)RequestCodes.Status);
        }

        private void RequestLedState()
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];
            // One 16-bit word per 16 LEDs, rounded up: 40 LEDs give 3 words, read from address+1.
            int ledsCount = (int)Math.Ceiling(LedCount / 16.0);
            _term.MemoryReader.Add(new MemReaderInfo(ledmem.Address + 1, ledsCount), this, (int)RequestCodes.LedState);
        }

        private void RequestLedColor()
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];

            int ledsCount = (int)Math.Ceiling(LedCount / 16.0);
            // Color words come after the status word, the state words and all output words: with
            // 40 LEDs, 5 real and 2 virtual output words, the offset is 1+3+5+2=11.
            int offset = 1 + ledsCount + _countOfWord + _countOfVirtualWord;
            _term.MemoryReader.Add(new MemReaderInfo(ledmem.Address + offset, ledsCount), this, (int)RequestCodes.LedColor);
        }

        private void SetLedState()
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];
            // Bytes needed for the bitmap, rounded up: 48 bits give 6 bytes, written as 6/2=3
            // words.
            byte[] arr = new byte[(_ledState.Length-1)/8+1];
            _ledState.CopyTo(arr, 0);
            _term.MemoryWriter.Add(new MemWriterInfo(ledmem.Address + 1, arr.Length / 2, arr.ToList()), this, (int)RequestCodes.LedState);
        }

        private void SetLedColor()
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];

            byte[] arr = new byte[(_ledColor.Length - 1) / 8 + 1];
            _ledColor.CopyTo(arr, 0);
            int ledsCount = (int)Math.Ceiling(LedCount / 16.0);
            int offset = 1 + ledsCount + _countOfWord + _countOfVirtualWord;
            _term.MemoryWriter.Add(new MemWriterInfo(ledmem.Address + offset, ledsCount, arr.ToList()), this, (int)RequestCodes.LedColor);
        }

        private void SetTestMode(bool testMode)
        {
            LZGMemoryBlock ledmem = _term.MemMapManager[IndicationMemoryBlockId];
            // The status is written as one 16-bit word, 1 for on and 0 for off.
            List<byte> buf = BitConverter.GetBytes((ushort)(testMode ? 1 : 0)).ToList();
            _term.MemoryWriter.Add(new MemWriterInfo(ledmem.Address, buf.Count / 2, buf), this, (int)RequestCodes.Status);
        }
        private void IndicationTestFormClosing(object sender, FormClosingEventArgs e)
        {
            // Test mode is switched off on the device when the form closes.
            if (TestMode) SetTestMode(false);
        }

        private void SwitchButtonClick(object sender, EventArgs e)
        {
            // Only the write is started here; TestMode changes after the status is read back.
            SetTestMode(!TestMode);
        }

        private void MatrixCellClick(object sender, MatrixCellClickEventArgs e)
        {
            // Clicks do nothing outside test mode or before both bitmaps are known.
            if (!TestMode || _ledState == null || _ledColor == null) return;
            if (comboBoxMode.SelectedIndex == 0)
            {
                // k becomes the index of the first LED in the clicked column, summed over the
                // columns before it.
                int k = 0;
                for (int i = 0; i < e.ColumnIndex; i++)
                {
                    k += IndicationBlock.LzgBlock.Columns[i].LedsCount;
                }
                // ничего не делаем, если количество светодиодов в катушке меньше количества строк
                if (IndicationBlock.LzgBlock.Columns[e.ColumnIndex].LedsCount <= e.RowIndex) return;
                k += e.RowIndex;
                // Clicks that land past the last LED are ignored.
                if (k >= LedCount) return;
                bool vl = _ledState[k];
                bool vc = _ledColor[k];
                // Each click steps the LED from white to lime to red and back to white:
                // (off,false) becomes (on,false), (on,false) becomes (on,true), and (on,true)
                // becomes (off,false).
                _ledState[k] = !vl || !vc;
                _ledColor[k] = vl && !vc;
            }
            else if (comboBoxMode.SelectedIndex == 1)
            {
                int k = 0;
                for (int i = 0; i < e.ColumnIndex; i++)
                {
                    k += IndicationBlock.LzgBlock.Columns[i].LedsCount;
                }
                // In column mode, r is the end of the clicked column's LED range, and every LED in
                // it takes the next step from the clicked LED's value.
                int r = k + IndicationBlock.LzgBlock.Columns[e.ColumnIndex].LedsCount;
                // ничего не делаем, если количество светодиодов в катушке меньше количества строк
                if (IndicationBlock.LzgBlock.Columns[e.ColumnIndex].LedsCount <= e.RowIndex) return;
                bool vl = _ledState[k + e.RowIndex];
                bool vc = _ledColor[k + e.RowIndex];
                for (int i = k; i < r; i++)
                {
                    _ledState[i] = !vl || !vc;
                    _ledColor[i] = vl && !vc;
                }
            }
            else if (comboBoxMode.SelectedIndex == 2)
            {
                int k = 0;
                for (int i = 0; i < e.ColumnIndex; i++)
                {
                    k += IndicationBlock.LzgBlock.Columns[i].LedsCount;
                }
                // ничего не делаем, если количество светодиодов в катушке меньше количества строк
                if (IndicationBlock.LzgBlock.Columns[e.ColumnIndex].LedsCount <= e.RowIndex) return;
                k += e.RowIndex;
                if (k >= LedCount) return;
                bool vl = _ledState[k];
                bool vc = _ledColor[k];
                // In mode 2, every bit in the arrays, including the padding bits of the last word,
                // takes the next step from the clicked LED's value.
                for (int i = 0; i < _ledState.Length; i++)
                {
                    _ledState[i] = !vl || !vc;
                    _ledColor[i] = vl && !vc;
                }
            }
            // Both bitmaps are written even when only one of them changed.
            SetLedState();
            SetLedColor();
        }

    }
}
