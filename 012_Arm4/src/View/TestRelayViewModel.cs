/*
 * Drives relay outputs in test mode by writing a bit mask into the BlockTest memory block. The
 * block begins with a mode word, then the indication words to skip, then the relay output words.
 * OnUpdate computes that layout and builds one RelayViewModel per relay circuit. UpdateData reads
 * the block, derives TestMode and rebuilds State. SetValue and Reset write State back and read it
 * again, and the timer re-reads while test mode is on.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Arm4.Model;
using Cfg.Properties;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;

namespace Arm4.View
{
    class TestRelayViewModel : TestPageViewModel
    {
        /// <summary>
        /// Mode word value read as relay test on; ChangeTestMode writes 0 to switch off.
        /// </summary>
        public const int OnTestMode = 2;

        public List<RelayViewModel> Signals { get; private set; }

	    private int _countWord;

        private int _countSkipWord;

	    private int _size;

        public BitArray State;

        /// <summary>
        /// Inserts the quoted, trimmed name of terminal mode 2; the join over a single-element
        /// array yields just that name.
        /// </summary>
        public override string AlertMsg => string.Format(CultureInfo.CurrentCulture, IsVers7111AndTestMode ? Resources.TerminalModeRequired_ : Resources.ExcellentTerminalModeRequired, string.Join(Resources.TestPageViewModel__or_, new []{$"\"{MainViewModel.T200Static.Modes[OnTestMode].Name.Trim()}\""}));

        public TestRelayViewModel()
        {
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            var defList = config.BlockList.GetRealDigitalOutputsBlocks;
            IsVers7111 = config.CzgVersion >= (CZGVersion)"4.5.1.1";
            // One word for the mode value plus the indication circuits counted at 16 per word; a
            // missing indication block counts as zero circuits.
            _countSkipWord = 1 + PageViewModelBase.WordsCount(config.BlockList.IndicationBlock?.CircuitCount ?? 0, 16);
            Signals = new List<RelayViewModel>();
            _countWord = 0;
            foreach (var defBlock in defList)
            {
                // Every relay of a block gets the block's starting word, and blocks are packed
                // back to back by OutputsWordsCount.
                foreach (var output in defBlock.Circuits.OfType<CzgRelayBlockCircuit>()) Signals.Add(new RelayViewModel(this, output, _countWord));
                _countWord += defBlock.OutputsWordsCount;
            }
            // Total words UpdateData requests: header plus relay words.
            _size = _countSkipWord + _countWord;
            OnPropertyChanged(() => Signals);
            UpdateData();
            if (IsVers7111)
            {
                Message.Warning(Resources.TestingRelay_AttentiomMsg);
                // Uses TestMode as UpdateData just set it, writing 0 if on and 2 if off; no
                // read-back follows here.
                MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.BlockTest.Address, TestMode ? (short)0 : OnTestMode);
            }
        }

	    public override bool CheckReadonly()
	    {
		    return !MainViewModel.AllowUserPermission(Terminal200Permissions.T_Rel);
		}

	    public void Reset(bool v)
	    {
	        if (!TestMode) return;
	        var t200 = MainViewModel.T200Static;
            // State must already be filled by UpdateData. Bytes needed for its bits: 32 bits give
            // (31 / 8) + 1 = 4.
            var data = new byte[((State.Length - 1) / 8) + 1];
            var val = (byte) (v ? 255 : 0);
            for (var i = 0; i < data.Length; i++) data[i] = val;
            // The relay area starts _countSkipWord units past the block address, the same header
            // that UpdateData skips as _countSkipWord << 1 bytes.
            t200.Connection.WriteMemoryLaddr(t200.MemoryMap.BlockTest.Address + _countSkipWord, data);
	        UpdateData();
		}


		public void ChangeTestMode()
		{
			if (!CheckTestMode()) return;
			MainViewModel.WriteUserAction(TestMode ? Resources.RelayTestModeDisabled : Resources.RelayTestModeEnabled);
			var t200 = MainViewModel.T200Static;
            t200.Connection.Client.WriteWord(t200.MemoryMap.BlockTest.Address, TestMode ? (short)0 : OnTestMode);
			UpdateData();
		}

        protected void UpdateData()
        {
            var t200 = MainViewModel.T200Static;
            var mb = t200.MemoryMap?.BlockTest;
            if (mb == null) return;
            if (!t200.Connection.ReadMemoryWithSize(mb, _size)) return;
            var testMode = BitConverter.ToInt16(mb.Data, 0);
            // For newer configurations, test mode means the first active terminal mode is Test,
            // and no active mode gives false; otherwise the mode word must equal 2.
            TestMode = IsVers7111 ? StartTerminalModeViewModel.Modes.FirstOrDefault(mod => mod.State)?.Mode.In(TerminalModes.Test) == true : testMode == OnTestMode;
            // Skips the header bytes and keeps the relay bytes, e.g. 3 header words and 2 relay
            // words give bytes 6 to 9, which is 32 bits. BitArray numbers bits from the low bit of
            // each byte, so bit n of little-endian word w is State[w * 16 + n].
            State = new BitArray(mb.Data.Skip(_countSkipWord << 1).Take(_countWord << 1).ToArray());
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            // Each row's Value reads State, so every row is told to re-read.
            foreach (var r in Signals) r.NotifyUpdate();
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // Newer configurations also refresh TestMode from the terminal modes on every tick,
            // even when test mode is off.
            if (TestMode) UpdateData();
            if (!IsVers7111) return;
            TestMode = StartTerminalModeViewModel.Modes.FirstOrDefault(mod => mod.State)?.Mode.In(TerminalModes.Test) == true;
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            OnPropertyChanged("AlertMsg");
        }

        public void SetValue(RelayViewModel r, bool value)
        {
            if (!TestMode || !(r.BitIndex < State.Length)) return;
            // Toggles the bit instead of assigning value, then writes the whole mask, including
            // every other relay's bit. UpdateData afterwards replaces State with what the device
            // reports.
            State[r.BitIndex] = !State[r.BitIndex];
            var t200 = MainViewModel.T200Static;
            var mb = t200.MemoryMap.BlockTest;
            var data = new byte[((State.Length - 1) / 8) + 1];
            State.CopyTo(data, 0);
            t200.Connection.WriteMemoryLaddr(mb.Address + _countSkipWord, data);
            UpdateData();

        }

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode();
        }
    }

    class RelayViewModel : ViewModelBase<TestRelayViewModel>
    {
        private readonly CzgRelayBlockCircuit _circuit;
        public readonly int BitIndex;
        public int Index { get { return _circuit.OutputIndex + 1; } }

        public string Block { get; }

        public string Name { get { return _circuit.Name; } }

        public bool Value
        {
            // A bit beyond State reads as false.
            get { return BitIndex < Owner.State.Length && Owner.State[BitIndex]; }
            set { Owner.SetValue(this, value);}
        }

        public RelayViewModel(TestRelayViewModel owner, CzgRelayBlockCircuit circuit, int word) : base(owner)
        {
            _circuit = circuit;
            Block =
                $"{circuit.Owner.Name} ({circuit.Owner.LzgName}) {circuit.Owner.LzgBlock.BlockTypeDescription.Title}";
            // Word offset times 16 plus the output number, e.g. a block starting at word 2 with
            // output 5 gives 37.
            BitIndex = (word << 4) + circuit.OutputIndex;
        }

        public void NotifyUpdate()
        {
            OnPropertyChanged(() => Value);
        }
    }
}
