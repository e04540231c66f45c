/*
 * Runs the LED diagnostics test page. It reads a terminal's test memory block and decodes each
 * indication circuit's on/off bit and colour bits. It also lets the user cycle LEDs or pick a mode
 * for each ECK console, then writes the result back to the device. OnUpdate derives the block
 * layout from the configuration and builds the grid of row and cell models plus one option group
 * per console. UpdateData must follow it, because the cell getters index the LedState, LedColor
 * and Led_Color arrays that UpdateData fills. Cell clicks and option selections write to the
 * device and then call UpdateData to reload and re-notify.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.LZG2.Blocks;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    /// <summary>
    /// Test block layout in words: word 0 holds the test-mode flag and words 1 to _countWord hold
    /// the LED state bits. The real and virtual output words come next, then the colour words from
    /// _countSkipWord, then one mode word per ECK console.
    /// </summary>
    class LedDiagnosticsViewModel : TestPageViewModel
    {
        public const int OnTestMode = 1;
        public string[] Modes { get; } = new string[] { Cfg.Properties.Resources.Cell, Cfg.Properties.Resources.Column, Cfg.Properties.Resources.All };
        /// <summary>
        /// Index into Modes used by SetValue: 1 widens a click to the clicked column, 2 (the
        /// default) widens it to every circuit, and any other value keeps only the clicked LED.
        /// </summary>
        public int SelectedMode { get; set; } = 2;
        public CzgConfig2 Config;
        public LedDiagnosticsRowViewModel[] Rows { get; set; }
        public CzgIndicationBlock Block { get; private set; }
        /// <summary>
        /// One bit per circuit, taken from words 1 to _countWord; a clear bit is shown as off.
        /// </summary>
        public BitArray LedState;
        /// <summary>
        /// One colour bit per circuit, or two per circuit (even bit, then odd bit) when yellow is
        /// supported.
        /// </summary>
        public BitArray LedColor;
        /// <summary>
        /// Decoded colour per circuit, sized like LedState; entries the decode loop does not reach
        /// keep the enum's default.
        /// </summary>
        public IndicationBlockLedColor[] Led_Color;
        public List<ESwitchKeyLedsDiagnosticsModel> LedsConsoleEck { get; private set; }
        public List<CzgESwitchKeysBlock> EckBlocks { get; set; }
        public bool IsEckSupported { get; set; }
        private int _circuitCount = 0;
        private int _countWord;
        /// <summary>
        /// Word offset of the colour region, after the flag word, the state words and all output
        /// words.
        /// </summary>
        private int _countSkipWord;
        /// <summary>
        /// Words up to the end of the colour region; the console mode words sit at this offset plus
        /// 1, plus 2 and so on.
        /// </summary>
        private int _sizeLedEck;
        public int GetSizeLedEck => _sizeLedEck;
        public int GetEckCount => Config.BlockList.ESwitchKeysBlocksNotLcd.Count;
        public bool IsYellowLedColorSupported { get; set; }

        public LedDiagnosticsViewModel()
        {
            // Leaving the page runs Deactivate, which turns test mode off if it is on.
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Config = config;
            IsEckSupported = config.ECKPasswordSupported();
            IsVers7111 = config.CzgVersion >= (CZGVersion)"4.5.1.1";
            IsYellowLedColorSupported = Config.IsYellowLedColorSupported();
            Block = Config.BlockList.IndicationBlock;

            // One row per LED position, from 1 up to the largest LedsCount among the columns;
            // shorter columns get placeholder cells in the deeper rows.
            Rows = Enumerable.Range(1, Block.LzgBlock.Columns.Max(c => c.LedsCount))
                .Select(i => new LedDiagnosticsRowViewModel(this, i))
                .ToArray();

            EckBlocks = Config.BlockList.ESwitchKeysBlocksNotLcd.ToList();

            LedsConsoleEck = new List<ESwitchKeyLedsDiagnosticsModel>();

            // ChangeTestMode sorts by ConsoleAddress in the same way, so LedsConsoleEck[i] stays
            // paired with the i-th sorted block.
            foreach (var block in EckBlocks.OrderBy(x => x.ConsoleAddress))
                LedsConsoleEck.Add(new ESwitchKeyLedsDiagnosticsModel(block, this));

            var digitalOutputBlocks = config.BlockList.GetRealDigitalOutputsBlocks;
            var outputVirtual = config.BlockList.OfType<CzgOutputVirtualBlock>();
            var cntOutputsWordsCount = digitalOutputBlocks.Sum(b => b.OutputsWordsCount);
            var outputVirtualCount = outputVirtual.Sum(b => b.OutputsWordsCount);

            _circuitCount = Block.CircuitCount;
            _countWord = WordsCount(Block.CircuitCount);
            // Example: with _countWord 2, three real output words and one virtual, colour starts
            // at word 1+2+3+1 = 7. _sizeLedEck is then 9, or 11 with yellow, because yellow
            // doubles the colour words.
            _countSkipWord = 1 + _countWord + cntOutputsWordsCount + outputVirtualCount;
            _sizeLedEck = _countSkipWord + _countWord;
            if (IsYellowLedColorSupported)
                _sizeLedEck += _countWord;

            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            UpdateData();
        }

        public override bool CheckReadonly() => !MainViewModel.AllowUserPermission(Terminal200Permissions.T_Led);

        public void ChangeTestMode()
        {
            // CheckTestMode can refuse the toggle; nothing is logged or written then.
            if (!CheckTestMode())
                return;

            // Logs the state being entered, which is the opposite of the current TestMode.
            MainViewModel.WriteUserAction(!TestMode ? Cfg.Properties.Resources.LedTestModeOn : Cfg.Properties.Resources.LedTestModeOff, null);
            var device = MainViewModel.T200Static;
            // When leaving, the console mode words are cleared before the flag word. When
            // entering, the flag is set first and each console is then set to mode 1, the all-off
            // option that Reset checks.
            if (TestMode)
            {
                for (int i = 1; i <= device.Config.BlockList.ESwitchKeysBlocksNotLcd.Count; i++)
                    device.Connection.Client.WriteWord(device.MemoryMap.BlockTest.Address + _sizeLedEck + i, 0);
                device.Connection.Client.WriteWord(device.MemoryMap.BlockTest.Address, 0);
            }
            else
            {
                for (var i = 0; i < LedsConsoleEck.Count; i++)
                {
                    // Rebuilding the options before entering makes each console's checked option
                    // match the mode 1 written below.
                    LedsConsoleEck[i].Reset(EckBlocks.OrderBy(x => x.ConsoleAddress).ElementAt(i));
                }

                device.Connection.Client.WriteWord(device.MemoryMap.BlockTest.Address, 1);
                for (int i = 1; i <= device.Config.BlockList.ESwitchKeysBlocksNotLcd.Count; i++)
                    device.Connection.Client.WriteWord(device.MemoryMap.BlockTest.Address + _sizeLedEck + i, 1);
            }
            // TestMode itself is not flipped here: older firmware reports it back in word 0, and
            // newer firmware gets it through OnUpdateTimer.
            UpdateData();
        }

        public void UpdateData()
        {
            var device = MainViewModel.T200Static;
            var block = device.MemoryMap?.BlockTest;
            // Returns without touching the arrays or notifying when the map has no test block or
            // the read fails.
            if (block == null || !device.Connection.ReadMemoryWithSize(block, _sizeLedEck))
                return;

            // Older firmware reports test mode in word 0; on newer firmware the current TestMode
            // is written to word 0 instead.
            if (!IsVers7111)
            {
                var res = BitConverter.ToInt16(block.Data, 0);
                TestMode = res == 1;
            }
            else
            {
                device.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.BlockTest.Address, TestMode ? (short)1 : (short)0);
            }

            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            // Byte length of the state region at two bytes per word; reading starts at byte 2 to
            // skip the flag word.
            var WLength = _countWord << 1;
            LedState = new BitArray(block.Data.Skip(2).Take(WLength).ToArray());
            var data = block.Data.Skip(_countSkipWord << 1).Take(IsYellowLedColorSupported ? (WLength << 1) : WLength).ToArray();
            LedColor = new BitArray(data);
            Led_Color = new IndicationBlockLedColor[LedState.Length];
            // Limited by the circuit count and, with yellow, also by the number of colour bit
            // pairs actually read.
            int maxcircle = IsYellowLedColorSupported ? Math.Min(LedColor.Count / 2, _circuitCount) : _circuitCount;
            for (var i = 0; i < maxcircle; i++)
            {
                var inverseOff = LedState[i];
                if (IsYellowLedColorSupported)
                {
                    var b2 = LedColor[i * 2];
                    var b1 = LedColor[i * 2 + 1];
                    // With the state bit set, a set odd bit means green, otherwise a set even bit
                    // means red, otherwise yellow. For an unlit LED both colour bits are set in
                    // memory only, which lets SetValue's next click produce green.
                    if (inverseOff)
                        Led_Color[i] = b1 ? IndicationBlockLedColor.Green : (b2 ? IndicationBlockLedColor.Red : IndicationBlockLedColor.Yellow);
                    else
                        LedColor[i * 2] = LedColor[i * 2 + 1] = true;
                }
                else
                {
                    var inverse = LedColor[i];
                    // With two colours, a clear state bit shows red; otherwise a set colour bit
                    // picks red and a clear one green.
                    Led_Color[i] = inverseOff
                        ? (inverse ? IndicationBlockLedColor.Red : IndicationBlockLedColor.Green)
                        : IndicationBlockLedColor.Red;
                }
            }
            foreach (LedDiagnosticsRowViewModel rowModel in Rows)
            {
                foreach (var colViewModel in rowModel.Columns)
                    colViewModel.NotifyUpdate();
            }

            if (IsEckSupported)
            {
                foreach (var viewModel in LedsConsoleEck)
                {
                    viewModel.Update();
                    OnPropertyChanged("eSwitchKeyLedDiagnosticsModel");
                }
            }
            OnPropertyChanged(nameof(IsEckSupported));
            OnPropertyChanged(nameof(IsYellowLedColorSupported));
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (!IsVers7111)
                return;
            // True when the first mode whose State is set is Test or TestBlock; false when no mode
            // is set.
            TestMode = StartTerminalModeViewModel.Modes.FirstOrDefault(mod => mod.State)
                ?.Mode.In(TerminalModes.Test, TerminalModes.TestBlock) == true;
            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            OnPropertyChanged(nameof(AlertMsg));
        }

        public void SetValue(LedDiagColViewModel led)
        {
            // Ignores clicks outside test mode and offsets past the circuit count; the Value
            // setter already stops placeholders.
            if (!TestMode || led.Offset >= _circuitCount)
                return;

            // The clicked LED's state decides the next step for every selected LED, so a column or
            // all-LED click moves them all to the same step.
            var newValue = LedState[led.Offset];
            LedDiagColViewModel[] leds = { led };
            switch (SelectedMode)
            {
                case 1:
                    // Placeholder cells have offset -1 and pass this bound, so the loops below
                    // also filter on Offset >= 0.
                    leds = Rows.SelectMany(r => r.Columns).Where(c => c.Column == led.Column && c.Offset < _circuitCount).ToArray();
                    break;
                case 2:
                    leds = Rows.SelectMany(r => r.Columns).Where(c => c.Offset < _circuitCount).ToArray();
                    break;
            }
            // Four-step cycle through the decode in UpdateData. Off (colour bits forced to 1,1)
            // becomes 0,1, lit green. Then 1,0 is red and 0,0 is yellow. After that 1,1 with the
            // state bit cleared is off again.
            if (IsYellowLedColorSupported)
            {
                var d1 = led.Offset * 2;
                var b2 = !LedColor[d1];
                var b1 = b2 ? !LedColor[d1 + 1] : LedColor[d1 + 1];

                foreach (var led1 in leds.Where(x => x.Offset >= 0 && x.Offset * 2 < LedColor.Count))
                {
                    var num = led1.Offset * 2;
                    LedColor[num] = b2;
                    LedColor[num + 1] = b1;
                    LedState[led1.Offset] = !(newValue & b2 & b1);
                }
            }
            else
            {
                // Three-step cycle: state 0 becomes state 1 with colour 0 (green), then state 1
                // with colour 1 (red), then both 0, which shows as off.
                var oldValue = LedColor[led.Offset];
                foreach (var led1 in leds.Where(x => x.Offset >= 0))
                {
                    LedState[led1.Offset] = !newValue || !oldValue;
                    LedColor[led1.Offset] = newValue && !oldValue;
                }
            }
            var device = MainViewModel.T200Static;
            var bloc = device.MemoryMap.BlockTest;
            // Packs the bits into whole bytes, e.g. 20 bits give 19/8+1 = 3 bytes. State is
            // written at word 1 and colour at word _countSkipWord.
            var data = new byte[(LedState.Length - 1) / 8 + 1];
            LedState.CopyTo(data, 0);
            device.Connection.WriteMemoryLaddr(bloc.Address + 1, data);
            data = new byte[(LedColor.Length - 1) / 8 + 1];
            LedColor.CopyTo(data, 0);
            device.Connection.WriteMemoryLaddr(bloc.Address + _countSkipWord, data);
            // Reloads from the device so the arrays and cells show what was stored.
            UpdateData();
        }

        public void Deactivate()
        {
            if (TestMode)
                ChangeTestMode();
        }
    }

    class LedDiagnosticsRowViewModel : ViewModelBase<LedDiagnosticsViewModel>
    {
        public int Index { get; }
        public List<LedDiagColViewModel> Columns { get; } = new List<LedDiagColViewModel>();

        public LedDiagnosticsRowViewModel(LedDiagnosticsViewModel owner, int index) : base(owner)
        {
            Index = index;
            int ioffset = 0;
            // Cells are numbered column by column, using the LED counts of the earlier columns as
            // the base. With columns of 3 and 5 LEDs, row 4 gets a placeholder (-1) in column 0
            // and offset 3+4-1 = 6 in column 1.
            for (var i = 0; i < Owner.Block.LzgBlock.ColumnsCount; i++)
            {
                if (Index > Owner.Block.LzgBlock.Columns[i].LedsCount)
                {
                    Columns.Add(new LedDiagColViewModel(Owner, -1, i));
                    // The base still advances past a skipped column so that later columns keep
                    // correct offsets.
                    ioffset += Owner.Block.LzgBlock.Columns[i].LedsCount;
                    continue;
                }
                Columns.Add(new LedDiagColViewModel(Owner, ioffset + Index - 1, i));
                ioffset += Owner.Block.LzgBlock.Columns[i].LedsCount;
            }
        }
    }

    class LedDiagColViewModel : ViewModelBase<LedDiagnosticsViewModel>
    {
        public readonly int Column;
        public readonly int Offset;
        public bool Value
        {
            // Reads the shared state bit; placeholders and offsets beyond the loaded bits read as
            // false.
            get => Offset >= 0 && Offset < Owner.LedState.Length && Owner.LedState[Offset];
            set
            {
                // The assigned value is not used: each set sends the cell to SetValue, which moves
                // it to its next colour step.
                if (Offset == -1)
                    return;
                Owner.SetValue(this);
            }
        }
        public bool IsRed
        {
            // Without yellow support this is true when the colour bit is set or the decoded colour
            // is red; with it, only a decoded red counts.
            get => Offset != -1 && Offset < Owner.LedState.Length && (!(Owner.IsYellowLedColorSupported || !Owner.LedColor[Offset]) || Owner.Led_Color[Offset] == IndicationBlockLedColor.Red);
        }
        public bool IsYellow
        {
            get => Offset != -1 && Offset < Owner.LedState.Length && Owner.IsYellowLedColorSupported && Owner.Led_Color[Offset] == IndicationBlockLedColor.Yellow;
        }
        public LedDiagColViewModel(LedDiagnosticsViewModel owner, int offset, int column) : base(owner)
        {
            Offset = offset;
            Column = column;
        }

        public void NotifyUpdate()
        {
            OnPropertyChanged(nameof(Value));
            OnPropertyChanged(nameof(IsRed));
            OnPropertyChanged(nameof(IsYellow));
        }
    }

    class ESwitchKeyLedsDiagnosticsModel : ViewModelBase<LedDiagnosticsViewModel>
    {
        public string HeaderConsoleEck { get; private set; }

        public CustomObservableCollection<ESwitchKeyLedDiagnosticsModel> LedConsoleEck { get; set; }

        public LedDiagnosticsViewModel Owner { get; set; }

        public ESwitchKeyLedsDiagnosticsModel(CzgESwitchKeysBlock block, LedDiagnosticsViewModel ledOnwer)
        {
            Owner = ledOnwer;
            // The console address is added to the header only when the configuration has more than
            // one such console.
            string t = block.Owner.ESwitchKeysBlocksNotLcd.Count == 1 ? string.Empty : block.ConsoleAddress.ToString();
            HeaderConsoleEck = $"{Cfg.Properties.Resources.ConsoleEck} {t}";
            Reset(block);
        }

        public void Update() => LedConsoleEck.Each(x => x.NotifyUpdate());

        public void Reset(CzgESwitchKeysBlock block)
        {
            // Builds a fresh set of three options with all-off checked; an option's position plus
            // one is the mode value written when it is selected.
            LedConsoleEck = new CustomObservableCollection<ESwitchKeyLedDiagnosticsModel>();
            LedConsoleEck.Add(new ESwitchKeyLedDiagnosticsModel(1, Cfg.Properties.Resources.LedDiagnisticksEck_AllLedOff, true, block.ConsoleAddress, this));
            LedConsoleEck.Add(new ESwitchKeyLedDiagnosticsModel(2, Cfg.Properties.Resources.LedDiagnisticksEck_AllLedColorGreen, false, block.ConsoleAddress, this));
            LedConsoleEck.Add(new ESwitchKeyLedDiagnosticsModel(3, Cfg.Properties.Resources.LedDiagnisticksEck_AllLedColorRed, false, block.ConsoleAddress, this));
            OnPropertyChanged(nameof(LedConsoleEck));
            Update();
        }
    }

    class ESwitchKeyLedDiagnosticsModel : ViewModelBase<LedDiagnosticsViewModel>
    {
        public int Number { get; set; }
        public int ConsoleAdr { get; private set; }
        public string Text { get; set; }
        public ESwitchKeyLedsDiagnosticsModel Owner { get; set; }
        private bool _radioButton;
        public bool RadioButton
        {
            get => _radioButton;
            set
            {
                if (_radioButton.Equals(value))
                    return;
                // Selecting one option clears the others' backing fields directly; UpdateData at
                // the end refreshes their views through Update when ECK is supported.
                if (value)
                    Owner.LedConsoleEck.Each(x => x._radioButton = false);
                _radioButton = value;

                if (Owner.Owner.TestMode)
                {
                    // Writes the checked option's position plus one as a 16-bit value. With one
                    // console it goes to offset _sizeLedEck + 1; otherwise it goes to _sizeLedEck
                    // plus this console's address.
                    var mode = Convert.ToByte(Owner.LedConsoleEck.IndexOf(Owner.LedConsoleEck.FirstOrDefault(x => x.RadioButton.Equals(true)))) + 1;
                    var device = MainViewModel.T200Static;
                    device.Connection.WriteMemoryLaddr(device.MemoryMap.BlockTest.Address + Owner.Owner.GetSizeLedEck + (Owner.Owner.EckBlocks.Count == 1 ? 1 : ConsoleAdr), BitConverter.GetBytes((short)mode));
                }

                Owner.Owner.UpdateData();
            }
        }

        public ESwitchKeyLedDiagnosticsModel(int number, string name, bool radioButton, int adr, ESwitchKeyLedsDiagnosticsModel owner)
        {
            Number = number;
            Text = name;
            _radioButton = radioButton;
            ConsoleAdr = adr;
            Owner = owner;
        }

        public void NotifyUpdate()
        {
            OnPropertyChanged(nameof(RadioButton));
        }
    }
}
