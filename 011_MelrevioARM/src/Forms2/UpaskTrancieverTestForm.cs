/*
 * Shows a terminal's receiver and transmitter test signals and lets the user switch each side into
 * test mode. Setting Term calls InitializeConfig, which takes three memory blocks from the
 * terminal's map and starts a timer that queues a read of the state block every 3 seconds.
 * ISubscriber.Handle decodes that reply and, while the receiver is in test, queues a read of the
 * test block; each reply ends in UpdateView, which redraws both grids from the shared flag lists.
 * The checkbox handlers and the transmitter grid's cell handler queue writes to the state-control
 * and test blocks.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Threading;
using System.Windows.Forms;

using Melrevio.ARM.Properties;
using Melrevio.ARMLib;
using Melrevio.ARMLib.MemoryMap;
using Melrevio.ARMLib.Terminals.TerminalE3;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG.Memory;
using Melrevio.Common;
using FunctionEnum = Melrevio.CZGLib.CZG2.Blocks.UPASKFunction;


namespace Melrevio.ARM.Forms2
{
	public sealed partial class UpaskTrancieverTestForm : BaseForm, ITerminalSupport, ISubscriber, ISubscriberWrite, IFontSupport
	{
		/// <summary>
		/// One flag per bit of a 64-bit signal mask; the constructor pads both lists to 64 entries,
		/// and UpdateView indexes them by grid row position, not by signal index.
		/// </summary>
		private List<bool> recSignals = new List<bool>();
		private List<bool> trSignals  = new List<bool>();
		private LZGMemoryBlock lzgMemoryBlockStateControl;
		private LZGMemoryBlock lzgMemoryBlockTest;
		private LZGMemoryBlock lzgMemoryBlockState;

		private Terminal _term;
		private bool recTestEnabled = false;
		private bool trTestEnabled  = false;
		/// <summary>
		/// Test-mode and enable flags come from the state bytes decoded in Handle and only drive
		/// the checkboxes and state column in UpdateView.
		/// </summary>
		private bool _recInTest = false;
		private bool  trInTest  = false;
		Font _userFont;
		private System.Threading.Timer _timer;
		/// <summary>
		/// Makes the transmitter test-mode message appear once per entry into test mode; it is
		/// cleared when the checkbox is unchecked.
		/// </summary>
		private bool modeWasChanged = false;

		public UpaskTrancieverTestForm()
		{
			InitializeComponent();

			// Заполнение начальных состояний
			while (this.recSignals.Count < 64)  { this.recSignals.Add(false); }
			while (this.trSignals.Count  < 64) { this.trSignals.Add(false); }

			base.TabText = this.Text;

			this.clmnTNo.ReadOnly = this.clmnTCmdName.ReadOnly = true;
		}

		#region ITerminalSupport Members

		public Terminal Term
		{
			get
			{
				return this._term;
			}
			set
			{
				// Assigning the same terminal again returns here, so the timer is not restarted;
				// assigning null only reaches UpdateView, which returns early.
				if (ReferenceEquals(this._term, value))
				{
					return;
				}
				this._term = value;
				if (this._term != null)
				{
					this.InitializeConfig(this._term, this._term.Config91);
				}
				this.UpdateView();
			}
		}

		/// <summary>
		/// The reader's queued requests for this form are removed before the blocks and timer are
		/// set up again; a config of another type arrives as null after the cast.
		/// </summary>
		public void UpdateConfig(Terminal terminal, CzgConfigBase newconfig)
		{
			if (terminal != null && terminal.MemoryReader != null)
			{
				this._term.MemoryReader.ExplicitRemove(this);
			}
			this.InitializeConfig(terminal, newconfig as CzgConfig2);
		}

		#endregion

		bool recInTest
		{
			get
			{
				return _recInTest;
			}
			set
			{
				_recInTest = value;
			}
		}



		private void RequestState()
		{
			// Client id 0 routes the reply to the state-decoding branch of Handle.
			if(lzgMemoryBlockState != null)
				this._term.MemoryReader.Add(new MemReaderInfo(lzgMemoryBlockState.Address, lzgMemoryBlockState.Size), this, 0);
		}

		void ISubscriber.Handle(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{
			// The first four bytes of each reply are skipped, so the offsets below count from the
			// start of the block data.
			byte[] bytes = data.Skip(4).ToArray();
			
			switch (clientid)
			{
				case 0: // read state
					// Receiver in test is bit 0x8 of byte 28, transmitter in test is bit 0x4 of
					// byte 29, and bit 0x2 of either enables its checkbox; being in test also
					// enables it so the user can leave test mode. Example: recState 0x0A gives in
					// test and enabled, 0x02 gives enabled only.
					byte recState = bytes[28];
					byte trState = bytes[29];
					this.recInTest    = (recState & 0x8) > 0;
					this.trInTest     = (trState & 0x4) > 0;
					this.recTestEnabled = ((recState & 0x2) > 0) | recInTest;
					this.trTestEnabled  = ((trState & 0x2) > 0) | trInTest;

					// Чтение состояний тестируемых дискретных сигналов
					if (recInTest)
					{
						if (this.lzgMemoryBlockTest != null)
							this._term.MemoryReader.Add(new MemReaderInfo(this.lzgMemoryBlockTest.Address, this.lzgMemoryBlockTest.Size), this, 1);
					}
					break;

				case 1: // read test signals
					for (int i = 0; i < 64; i++)
					{
						// Bits are unpacked low bit first: signal 10 is byte 1, mask 0x04.
						recSignals[i] = (bytes[i / 8] & (1 << (i % 8))) > 0; // разбор байтов на биты
					}
					break;
			}

			this.UpdateView(); // вывод на экран новых полученных данных
		}

		/// <summary>
		/// Read errors and all write replies are ignored; the next timer tick simply reads again.
		/// </summary>
		void ISubscriber.HandleError(List<byte> data, MemReaderInfo memreaderinfo, int clientid)
		{

		}

		void ISubscriberWrite.Handle(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
			
		}

		void ISubscriberWrite.HandleError(List<byte> data, MemWriterInfo memwriterinfo, int clientid)
		{
		
		}



		public Font UserFont
		{
			get
			{
				return this._userFont;
			}
			set
			{
				this._userFont = value;
				this.Font = value;
			}
		}

		// Main methods

		private void InitializeConfig(Terminal terminal, CzgConfig2 config)
		{
			// The guard checks the stored terminal rather than the argument, so a null Term leaves
			// the blocks and timer unchanged.
			if (this._term == null || this._term.MemMapManager == null)
			{
				return;
			}

			// получение блоков памяти
			this.lzgMemoryBlockState        = this._term.MemMapManager[143]; // чтение состояния 
			this.lzgMemoryBlockTest         = this._term.MemMapManager[145]; // чтение состояние тестируемых сигналов
			this.lzgMemoryBlockStateControl = this._term.MemMapManager[146]; // запись состояния

			// The previous timer is disposed first so that switching terminals keeps a single
			// polling timer.
			DisposeTimer();
			// Due time 0 makes the first state read happen at once, then every 3000 ms.
			this._timer = new System.Threading.Timer(TimerCallback, terminal, 0, 3000);
		}

		private void UpdateView()
		{
			// Nothing is drawn until the config has a transceiver block, because tab visibility
			// and rows depend on it.
			if (_term == null || _term.Config91 == null  || 
				_term.Config91.BlockList == null ||
				_term.Config91.BlockList.TransceiverBlock == null)
				return;

			// Прием
			this.cbRecTestMode.CheckedChanged -= new EventHandler(this.cbRecTestMode_CheckedChanged);
			// The handler is detached around these assignments so setting Checked from device
			// state does not write a mode change back to the device.
			this.cbRecTestMode.Enabled = this.recTestEnabled;
			this.cbRecTestMode.Checked = this.recInTest;
			this.cbRecTestMode.CheckedChanged += new EventHandler(this.cbRecTestMode_CheckedChanged);
			
			for (int i = 0; i < this.recSignals.Count; i++)
			{
				// Signals of a side that is not in test are cleared, so stale states are not
				// shown.
				this.recSignals[i] &= this.recInTest;
				this.trSignals[i]  &= this.trInTest;
			}

			// Передача
			this.cbTrTestMode.CheckedChanged -= new EventHandler(this.cbTrTestMode_CheckedChanged);
			this.cbTrTestMode.Enabled = this.trTestEnabled;
			this.cbTrTestMode.Checked = this.trInTest;
 			this.clmnTState.ReadOnly = !this.trInTest;
			this.cbTrTestMode.CheckedChanged += new EventHandler(this.cbTrTestMode_CheckedChanged);

			// DataViews init
			if ((_term.Config91.BlockList.TransceiverBlock.Function & FunctionEnum.Receiver) == 0)
			{
				this.tabControl.TabPages.Remove(this.tpReceiverTest);
			}
			if ((_term.Config91.BlockList.TransceiverBlock.Function & FunctionEnum.Transmitter) == 0) 
			{
				this.tabControl.TabPages.Remove(this.tpTransmitterTest);
			}

			// Rows are recreated only when the signal count changes; otherwise cells are
			// overwritten in place.
			bool rebuildTransmitterRows = this._term.Config91.UpaskSettings.Transmitter.Signals.Count != this.dgViewTransmitterCmd.Rows.Count;
			if (rebuildTransmitterRows)
			{
				this.dgViewTransmitterCmd.Rows.Clear();
			}
			int rowIndex = 0;
			foreach (UpaskTransmitterSignal signal in this._term.Config91.UpaskSettings.Transmitter.Signals)
			{
				if (rebuildTransmitterRows)
				{
					this.dgViewTransmitterCmd.Rows.Add();
				}
				// The number column shows the signal's Index plus one, while the state comes from
				// the list at the row position.
				this.dgViewTransmitterCmd.Rows[rowIndex].Cells[0].Value = (signal.Index + 1).ToString();
				this.dgViewTransmitterCmd.Rows[rowIndex].Cells[2].Value = signal.SignalName;
				DataGridViewCell stateCell = this.dgViewTransmitterCmd.Rows[rowIndex].Cells[1];
				stateCell.Value = this.trSignals[rowIndex];
				rowIndex++;
			}
			bool rebuildReceiverRows = this._term.Config91.UpaskSettings.Receiver.Signals.Count != this.dgViewReceiverCmd.Rows.Count;
			if (rebuildReceiverRows)
			{
				this.dgViewReceiverCmd.Rows.Clear();
			}
			rowIndex = 0;
			foreach (UpaskReceiverSignal signal in this._term.Config91.UpaskSettings.Receiver.Signals)
			{
				if (rebuildReceiverRows)
				{
					this.dgViewReceiverCmd.Rows.Add();
				}
				this.dgViewReceiverCmd.Rows[rowIndex].Cells[0].Value = (signal.Index + 1).ToString();
				this.dgViewReceiverCmd.Rows[rowIndex].Cells[2].Value = signal.SignalName;
				DataGridViewCell stateCell = this.dgViewReceiverCmd.Rows[rowIndex].Cells[1];
				stateCell.Value = this.recSignals[rowIndex];
				rowIndex++;
			}
		}

		private void TimerCallback(object term)
		{
			// The callback runs on a thread-pool thread and stops its own timer once the form is
			// disposed.
			if (this.IsDisposed)
			{
				this.DisposeTimer();
				return;
			}
			this.RequestState();
		}

		private void DisposeTimer()
		{
			if (this._timer == null)
			{
				return;
			}
			this._timer.Dispose();
			this._timer = null;
		}

		// Events handlers

		private void cbRecTestMode_CheckedChanged(object sender, EventArgs e)
		{
			// обновленный байт состояния для записи в ИП
			List<byte> bytes = new byte[] { (byte)(cbRecTestMode.Checked ? 1 : 0), (byte)0x2 }.ToList();
			// The write carries the checkbox state followed by 0x2 for the receiver (0x3 for the
			// transmitter); client id 2 is not handled by any reply branch.
			this._term.MemoryWriter.Add(new MemWriterInfo(this.lzgMemoryBlockStateControl.Address, this.lzgMemoryBlockStateControl.Size, bytes), this, 2);

			// Receiver rows are reset only on entering test mode.
			if (!cbRecTestMode.Checked) return;

			// после перехода в режим полигона, сброс состояний  дискретных сигналов на закладке ПРИЕМ 
			for (int row = 0; row < _term.Config91.UpaskSettings.Receiver.Signals.Count; row++)
			{
				// сбросить вид состояния
				dgViewReceiverCmd[clmnRState.Index, row].Value = recSignals[row] = false;
			}
		}
	
		private void cbTrTestMode_CheckedChanged(object sender, EventArgs e)
		{
			// обновленный байт состояния для записи в ИП
			var bytes = new byte[] { (byte)(this.cbTrTestMode.Checked ? 1 : 0), 0x3 }.ToList();
			this._term.MemoryWriter.Add(new MemWriterInfo(this.lzgMemoryBlockStateControl.Address, this.lzgMemoryBlockStateControl.Size, bytes), this, 2);

			// Transmitter states are editable only while the transmitter is in test mode.
			clmnTState.ReadOnly = !cbTrTestMode.Checked;

			if (cbTrTestMode.Checked)
			{
				for (int row = 0; row < _term.Config91.UpaskSettings.Transmitter.Signals.Count; row++)
				{
					// сбросить вид состояния				
					dgViewTransmitterCmd[clmnTState.Index, row].Value = trSignals[row] = false;
				}

				// вывод info сообщения один раз
				if (!modeWasChanged)
				{
					// Shown only on the first entry into test mode after it was last left.
					Common.Common.ShowInfo(Properties.Resources.UpaskTrancieverTestForm_ChengeTermToTestMode);
					modeWasChanged = true;
				}
			}
			else
			{
				modeWasChanged = false;
			}
		}
		
		// выбор дискретного сигнала для передачи в ИК
		private void dgViewTransmitterCmd_CellValueChanged(object sender, DataGridViewCellEventArgs e)
		{
			// Only edits of the state column select a signal to transmit.
			if (e.ColumnIndex != clmnTState.Index)
				return;

			//сбросить флаги на передачу
			dgViewTransmitterCmd.CellValueChanged -= dgViewTransmitterCmd_CellValueChanged;
			// The new value is read before the loop clears every row; with this handler detached
			// the clearing does not re-enter it, leaving at most one signal selected.
			var checkFlag = (Boolean) dgViewTransmitterCmd[clmnTState.Index, e.RowIndex].Value;
			for (int i = 0; i < _term.Config91.UpaskSettings.Transmitter.Signals.Count; i++)
			{
				dgViewTransmitterCmd[clmnTState.Index, i].Value = trSignals[i] = false;
			}
			//установить флаг выбранному состоянию
			dgViewTransmitterCmd[clmnTState.Index, e.RowIndex].Value = trSignals[e.RowIndex] = checkFlag;
			dgViewTransmitterCmd.CellValueChanged += dgViewTransmitterCmd_CellValueChanged;


			List<byte> bytes = new List<byte>();
			// A 64-byte buffer with at most one bit set: selecting index 10 gives byte 1 = 0x04,
			// and clearing the selection sends all zeros.
			while (bytes.Count < 64) { bytes.Add(0); }
			int index = this.trSignals.IndexOf(true);
			if (index >= 0)
			{
				bytes[index / 8] = (byte) (1 << (index % 8));
			}

			if(this.lzgMemoryBlockTest != null)
				this._term.MemoryWriter.Add(new MemWriterInfo(this.lzgMemoryBlockTest.Address, this.lzgMemoryBlockTest.Size, bytes), this, 2);
		}
	}
}
