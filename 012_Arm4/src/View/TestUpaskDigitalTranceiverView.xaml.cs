/*
 * Drives a device test page for a digital transceiver and for separate receiver and transmitter
 * pages. The page switches test mode by writing mode words into the device memory exposed by
 * MainViewModel.T200Static. It then reads test blocks back and shows each signal as one bit of a
 * BitArray. The digital page model rebuilds its receiver and transmitter sub-models on each
 * configuration update. On each timer tick it re-reads the mode word to derive TestMode, then
 * refreshes both sub-models. Every row model holds a bit index and reads that bit from its owner's
 * shared State, so rows only change after the owner replaces State and calls NotifyUpdate.
 */
using Cfg.Properties;
#region Using Directives

using System;
using System.CodeDom.Compiler;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using System.Windows.Controls;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.DigitalProcessUnit;
using Melrevio.CZGLib.CZG2.UPASK;
using Melrevio.CZGLib.LZG2.DigitalProcessUnit;
using Telerik.Windows.Controls;
using Telerik.Windows.Controls.GridView;

#endregion

namespace Arm4.View
{
    public partial class TestUpaskDigitalTranceiverView
    {
        /// <summary>
        /// A DataContext of another type throws InvalidCastException here. An unset DataContext
        /// yields null, so the click handlers would then fail on the call.
        /// </summary>
        private TestUpaskDigitalTranceiverViewModel ViewModel
        {
            get { return (TestUpaskDigitalTranceiverViewModel) DataContext; }
        }

        public TestUpaskDigitalTranceiverView()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Both buttons call the same toggle, so the device's current TestMode decides the
        /// direction, not which button was pressed.
        /// </summary>
        private void ReceiverButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }

        private void TransmitterButton_Click(object sender, RoutedEventArgs e)
        {
            ViewModel.ChangeTestMode();
        }

        /// <summary>
        /// A checkbox cell is committed as soon as it enters edit mode, so the click takes effect
        /// at once instead of when the cell loses focus.
        /// </summary>
        private void SignalsList_OnPreparedCellForEdit(object sender, GridViewPreparingCellForEditEventArgs e)
        {
            if (e.Column is GridViewCheckBoxColumn)
                ((RadGridView) sender).CommitEdit();
        }
    }

    /// <summary>
    /// Page model for the digital transceiver. Receiver and transmitter sub-models take this
    /// instance as owner, so they share its TestMode and can toggle it.
    /// </summary>
    class TestUpaskDigitalTranceiverViewModel : TestPageViewModel
    {
        #region Properties

        public TestDigitalTransmitterViewModel TestTransmitter { get; set; }


        public TestDigitalReceiverViewModel TestReceiver { get; set; }


        public bool ReceiverVisible { get; set; }


        public bool TransmitterVisible { get; set; }

        public bool TestModeBtnEnabled { get; set; }

        /// <summary>
        /// Set only from the device's mode word in UpdateState. The receiver sub-model reads it
        /// through its owner.
        /// </summary>
        public override bool TestMode { get; set; }

        #endregion

        #region Ctor

        public TestUpaskDigitalTranceiverViewModel()
        {
            // Registers Deactivate as this page's DeactivateAction, so leaving the page resets
            // test mode and the control-mode word.
            DeactivateAction = Deactivate;
        }

        #endregion

        #region Methods

        /// <summary>
        /// TransmitterPMapiControl hides the receiver and ReceiverPMapiControl hides the
        /// transmitter; any other function shows both. Each visible sub-model is created afresh and
        /// filled by Update before use.
        /// </summary>
        protected override void OnUpdate(CzgConfig2 config)
        {
            ReceiverVisible = config.UpaskDigitalSettings.Function != UPASKFunction.TransmitterPMapiControl;
            if (ReceiverVisible)
            {
                TestReceiver = new TestDigitalReceiverViewModel(this, config);
                TestReceiver.Update();
            }

            TransmitterVisible = config.UpaskDigitalSettings.Function != UPASKFunction.ReceiverPMapiControl;
            if (TransmitterVisible)
            {
                TestTransmitter = new TestDigitalTransmitterViewModel(this, config);
                TestTransmitter.Update();
            }
        }

        /// <summary>
        /// Passing false writes 0 instead of 2. Nothing is written when the memory map has no
        /// DigitalControlModeState block, and the WriteWord result is not checked.
        /// </summary>
        public void EnableControlModeTest(bool isEnabledMode = true)
        {
            var memoryMap = MainViewModel.T200Static.MemoryMap;
            //значение 2 активирует режим проверки связи с устройством ТУ/ТС
            if (memoryMap.DigitalControlModeState != null)
                MainViewModel.T200Static.Connection.Client.WriteWord(memoryMap.DigitalControlModeState.Address, isEnabledMode ? 2 : 0);
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // UpdateState runs before the sub-models refresh, so the control-mode write and both
            // UpdateData calls see this tick's TestMode. While in test mode the control-mode word
            // is rewritten on every tick.
            base.OnUpdateTimer(connection, memoryMap);
            TestModeBtnEnabled = true;
            UpdateState();

            if (TestMode) EnableControlModeTest();
            TestReceiver?.UpdateData();
            TestTransmitter?.UpdateData();
        }

        /// <summary>
        /// Zeroes both digital test blocks, pulses the terminal mode word from 0x80 to 0x00, then
        /// clears the displayed values. The two Thread.Sleep calls block the calling thread for
        /// about 200 ms in total.
        /// </summary>
        public void ClearTestCommandValues()
        {
            var memoryMap = MainViewModel.T200Static.MemoryMap;
            // Twelve zero bytes; ToArray gives each write its own array.
            List<byte> memoryBytes = new List<byte>(new byte[12]);
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.DigitalReceiverTest.Address, memoryBytes.ToArray());
            MainViewModel.T200Static.Connection.WriteMemoryLaddr(memoryMap.DigitalTransmitterTest.Address, memoryBytes.ToArray());
            MainViewModel.T200Static.Connection.Client.WriteWord(memoryMap.LineInterfaceTerminalModeState.Address, 0x80);
            System.Threading.Thread.Sleep(100);
            MainViewModel.T200Static.Connection.Client.WriteWord(memoryMap.LineInterfaceTerminalModeState.Address, 0x00);
            System.Threading.Thread.Sleep(100);
            // Either sub-model may be missing. With a receiver-only or
            // transmitter-only function, one of them is never created.
            TestReceiver?.ClearValues();
            TestTransmitter?.ClearValues();
        }

        /// <summary>
        /// Toggles the device's terminal mode word. TestMode itself is not changed here, so the
        /// UpdateData calls at the end still see the old value until the next UpdateState.
        /// </summary>
        public void ChangeTestMode()
        {
            if (!CheckTestMode()) return;

            // Leaving test mode first clears the test command blocks on the device.
            if (TestMode) ClearTestCommandValues();

            MainViewModel.WriteUserAction(!TestMode
                ? Resources.ReceiverTestModeEnabled
                : Resources.ReceiverTestModeDisabled);

            var memoryMap = MainViewModel.T200Static.MemoryMap;
            // 0x80 is written to enter test mode and 0x00 to leave it; a failed write only shows
            // an error.
            if (!MainViewModel.T200Static.Connection.Client.WriteWord(memoryMap.LineInterfaceTerminalModeState.Address,
                    !TestMode ? 0x80 : 0x00))
                Message.Error(Resources.ErrorWritingToBuffer);

            TestTransmitter?.UpdateData();
            TestReceiver?.UpdateData();
        }

        /// <summary>
        /// TestMode is true only when the block has data and its first two bytes read as Int16
        /// equal 0x0080. On a little-endian machine bytes 80 00 give true, while 00 80 give 0x8000
        /// and false.
        /// </summary>
        public void UpdateState()
        {
            var lineInterfaceTerminalModeState = MainViewModel.T200Static.MemoryMap.LineInterfaceTerminalModeState;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(lineInterfaceTerminalModeState);
            TestMode = (lineInterfaceTerminalModeState.Data?.Any() == true) &&
                       BitConverter.ToInt16(lineInterfaceTerminalModeState.Data, 0) == 0x0080;

            // Outside test mode the shown values are cleared again on every tick, so stale bits
            // never stay visible.
            if (!TestMode)
            {
                TestReceiver?.ClearValues();
                TestTransmitter?.ClearValues();
            }

            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            OnPropertyChanged(nameof(TestModeBtnEnabled));
        }

        /// <summary>
        /// The receiver's Deactivate leaves test mode through the owner when needed. Afterwards the
        /// control-mode word is written as 0.
        /// </summary>
        public void Deactivate()
        {
            TestReceiver?.Deactivate();
            TestTransmitter?.Deactivate();
            EnableControlModeTest(false);
        }

        public override bool CheckReadonly()
        {
            // Read-only only when Cfg11And8003 is set and the user lacks either the S_Rx or the
            // S_Tx permission. Without that flag the page is never read-only.
            return MainViewModel.T200Static.Cfg11And8003 && (!MainViewModel.AllowUserPermission(Terminal200Permissions.S_Rx) ||
                                                             !MainViewModel.AllowUserPermission(Terminal200Permissions.S_Tx));
        }

        #endregion
    }

    /// <summary>
    /// Receiver sub-model: builds one row per received command from the configuration and maps bits
    /// of the DigitalReceiverTest block onto those rows.
    /// </summary>
    class TestDigitalReceiverViewModel : TestPageViewModel
    {
        #region Properties

        public bool ReceiverVisible { get; set; }

        public bool ISHFPPK { get; set; }

        /// <summary>
        /// Getter only, taken from the owner, so this sub-model cannot disagree with the page.
        /// </summary>
        public override bool TestMode => owner.TestMode;

        public List<TestDigitalReceiverItemViewModel> Commands { get; private set; }
        public Melrevio.CZGLib.CZG2.CzgConfig2 Config;
        /// <summary>
        /// Rotation step used in UpdateData; OnUpdate sets it to 1.
        /// </summary>
        public int Offset;
        public System.Collections.BitArray State;
        TestUpaskDigitalTranceiverViewModel owner;

        #endregion

        #region Ctor

        public TestDigitalReceiverViewModel(TestUpaskDigitalTranceiverViewModel model, CzgConfig2 _config)
        {
            DeactivateAction = Deactivate; 
            Config = _config;
            owner = model;
        }

        #endregion

        #region Methods

        protected override void OnUpdate()
        {
            ReceiverVisible = Config.UpaskDigitalSettings.Function != UPASKFunction.TransmitterPMapiControl;
            Commands = new List<TestDigitalReceiverItemViewModel>();

            var function = Config.UpaskDigitalSettings.Function;
            bool isThreeEndLine = false;

            var funcMask = function == UPASKFunction.Full;
            if (funcMask) isThreeEndLine = Config.UpaskDigitalSettings.DigitalProcessParams.LineType == Melrevio.CZGLib.CZG2.DigitalProcessUnit.DigitalProcessingData.LineType.ThreeEnd;
            ISHFPPK = Config.UpaskDigitalSettings.HasProtect;
            Offset = 1;

            // Because shift binds looser than subtraction, the mask bit is 1 << ((int)function -
            // 1). A function with integer value 3 keeps commands whose Mask has bit 2 (0b100) set.
            var commands = Config.LZGConfig.DigitalProcessBlock.ReceiverHFSignals.Where(x => (x.Mask & (1 << ((int)function) - 1)) != 0);
            // For the Full function, only commands whose IsHFTKThreeEndLine matches the configured
            // line type are kept. Other functions skip this filter.
            if (funcMask) commands = commands.Where(x => (isThreeEndLine && x.IsHFTKThreeEndLine) || (!isThreeEndLine && !x.IsHFTKThreeEndLine));

            // i runs across all rows, so each row's BitIndex is its position in Commands.
            int i = 0;
            foreach (var command in commands)
            {
                // A command with CmdCount 0 becomes a single row that keeps the command and its
                // own name.
                if (command.CmdCount == 0)
                {
                    Commands.Add(new TestDigitalReceiverItemViewModel(this, command, i++));
                    continue;
                }

                // CmdCount above 1 gives that many rows; CmdCount 1 falls back to the number of
                // configured receiver signals. With CmdCount 4 and name "Cmd" the rows are "Cmd 1"
                // to "Cmd 4".
                int line_count = command.CmdCount > 1 ? command.CmdCount : Config.UpaskDigitalSettings.Receiver.Signals.Count;
                int j = 1;

                var name = command.SignalName;
                for (int s = 0; s < line_count; s++)
                {
                    // Each row gets its own new command object, so the Name initializer sets that
                    // object's SignalName and leaves the source command unchanged. On a three-end
                    // line the name is used as a format string with j as argument.
                    Commands.Add(new TestDigitalReceiverItemViewModel(this, new LzgDigitalProcessUnitHfCommand(commands.ToList(), new Melrevio.CZGLib.LZG2.LZGLangStringParameter("", "", ""), 0, 0, false), i++)
                     { Name = (isThreeEndLine ? string.Format(name, j++) : name + " " + j++) });
                }
            }
            OnPropertyChanged(() => Commands);
        }

        /// <summary>
        /// Commands is set only by OnUpdate, so Update must have run before this. State stays null
        /// until UpdateData has read data.
        /// </summary>
        public void ClearValues()
        {
            State?.SetAll(false);
            foreach (var command in Commands)
                command.NotifyUpdate();
        }

        /// <summary>
        /// The block is read even outside test mode, but State is only replaced when in test mode
        /// and data exists.
        /// </summary>
        public void UpdateData()
        {
            var block = MainViewModel.T200Static.MemoryMap.DigitalReceiverTest;
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(block);

            if (!TestMode || block.Data == null) return;

            // Blocks longer than four bytes drop their first four bytes; a 12-byte block leaves 8
            // bytes, which is 64 bits. Shorter blocks are used whole.
            byte[] bits = (block.Data.Length > 4) ? block.Data.Skip(4).ToArray() : block.Data;

            State = new System.Collections.BitArray(bits);

            // Rotates the first Commands.Count bits up by Offset, moving the top bit to position
            // 0. With three rows, bits [a, b, c] become [c, a, b]. Skipped when there are more
            // rows than bits.
            if (Commands.Count > 0 && Commands.Count <= State.Length)
            {
                var bit0 = State[Commands.Count - 1]; //смещение
                for (int i = Commands.Count - 1; i > 0; i--)
                    State[i] = State[i - Offset];  // смещение
                State[0] = bit0; //смещение
            }

            foreach (var command in Commands) command.NotifyUpdate();
        }

        public void Deactivate()
        {
            // Leaves test mode through the owner, which writes to the device.
            if (TestMode) owner.ChangeTestMode();
        }

        #endregion
    }

    /// <summary>
    /// Row of the digital receiver list; it shows the bit at BitIndex of the owner's State.
    /// </summary>
    class TestDigitalReceiverItemViewModel : ViewModelBase<TestDigitalReceiverViewModel>
    {
        #region Properties

        private readonly
            Melrevio.CZGLib.LZG2.DigitalProcessUnit.LzgDigitalProcessUnitHfCommand
            _receiverCommand;

        public readonly int BitIndex;

        public int Count
        {
            get { return Owner.Commands.Count; }
        }

        public int Index
        {
            // One-based position found by a linear IndexOf search on each read.
            get { return Owner.Commands.IndexOf(this) + 1; }
        }

        public string Name
        {
            get { return _receiverCommand.SignalName; }
            set { _receiverCommand.SignalName = value; }
        }

        public bool Value
        {
            // The lifted comparison with a null State length is false, so the row shows false
            // before any data has been read.
            get { return BitIndex < (Owner.State?.Length) && Owner.State[BitIndex]; }
        }

        #endregion

        #region Ctor

        public TestDigitalReceiverItemViewModel(TestDigitalReceiverViewModel owner,
            Melrevio.CZGLib.LZG2.DigitalProcessUnit.LzgDigitalProcessUnitHfCommand receiverCommand, int index)
            : base(owner)
        {
            _receiverCommand = receiverCommand;
            BitIndex = index;
        }

        #endregion

        #region Methods

        public void NotifyUpdate()
        {
            OnPropertyChanged(nameof(Value));
        }

        #endregion
    }
        /// <summary>
        /// Receiver test page driven by UpaskSettings. It enters or leaves test mode with a
        /// two-byte write to UpaskState and reads its state byte from TranceiverBlock.
        /// </summary>
        class TestReceiverViewModel : TestPageViewModel
    {
        #region Properties

        public bool ReceiverVisible { get; set; }

        public bool TestModeBtnEnabled
        {
            get { return _testModeBtnEnabled; }
            set
            {
                _testModeBtnEnabled = value;
                OnPropertyChanged(nameof(TestModeBtnEnabled));
            }
        }
        public bool _testModeBtnEnabled;
        private int _countWord;
        public System.Collections.BitArray State;

        public List<TestReceiverItemViewModel> Signals { get; private set; }

        #endregion

        #region Ctor

        public TestReceiverViewModel()
        {
            DeactivateAction = Deactivate;
        }

        #endregion

        #region Methods

        protected override void OnUpdate(CzgConfig2 config)
        {
            ReceiverVisible = config.UpaskSettings.HasTransmitter;
            Signals = new List<TestReceiverItemViewModel>();
            foreach (var signal in config.UpaskSettings.Receiver.Signals)
                Signals.Add(new TestReceiverItemViewModel(this, signal));
            OnPropertyChanged(() => Signals);

            // UpdateData uses this word count times two bytes, so State holds 16 bits per word.
            _countWord = WordsCount(Signals.Count, 16);
        }

        public void ChangeTestMode()
        {
            // The base check is made against TerminalModes.Output; when it fails nothing is
            // written or logged.
            if (!CheckTestMode(TerminalModes.Output)) return;

            MainViewModel.WriteUserAction(!TestMode
                ? Resources.ReceiverTestModeEnabled
                : Resources.ReceiverTestModeDisabled);

            var t200 = MainViewModel.T200Static;
            // The first byte is 0x01 to enter test mode and 0x00 to leave it. The second byte is
            // 0x02 here, while the transmitter page writes 0x03.
            var bytes = new byte[] { (byte)(TestMode ? 0x00 : 0x01), 0x02 }.ToArray();

            if (!t200.Connection.WriteMemoryLaddr(t200.MemoryMap.UpaskState.Address, bytes))
                Message.Error(Resources.ErrorWritingToBuffer);

            // State and data are re-read right after the write, so TestMode reflects the device at
            // once rather than on the next tick.
            UpdateState();
            UpdateData();
        }

        public void UpdateState()
        {
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.TranceiverBlock);
            var buffer = MainViewModel.T200Static.MemoryMap.TranceiverBlock.Data;

            // When the block is missing or too short, the previous TestMode and button state are
            // kept.
            if (buffer == null || buffer.Length < TransceiverStates.RecieverStateBufferIndex) return;

            RecieverStates state = (RecieverStates)buffer[TransceiverStates.RecieverStateBufferIndex];

            // The state byte is treated as flags: the button is enabled when Out or Test is set,
            // and TestMode needs Test.
            TestModeBtnEnabled = (state.HasFlag(RecieverStates.Out) || state.HasFlag(RecieverStates.Test));
            TestMode = state.HasFlag(RecieverStates.Test);

            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            OnPropertyChanged(nameof(TestModeBtnEnabled));
        }

        public void UpdateData()
        {
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.TranceiverTest);
            var buffer = MainViewModel.T200Static.MemoryMap.TranceiverTest.Data;

            // Only a block of at least its declared Size is used; otherwise State keeps its
            // previous bits.
            if (buffer == null || buffer.Length < MainViewModel.T200Static.MemoryMap.TranceiverTest.Size) return;

            State = new BitArray(buffer.Take(_countWord * 2).ToArray());
            foreach (var signal in Signals)
                signal.NotifyUpdate();
        }

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode();
        }

        #endregion
    }

    /// <summary>
    /// Row of the receiver page; its bit position is the signal's own Index, shown one-based.
    /// </summary>
    class TestReceiverItemViewModel : ViewModelBase<TestReceiverViewModel>
    {
        #region Properties

        readonly UpaskReceiverSignal _receiverSignal;
        public readonly int BitIndex;

        public int Index
        {
            get { return _receiverSignal.Index + 1; }
        }

        public string Name
        {
            get { return _receiverSignal.SignalName; }
        }

        public bool Value
        {
            get { return BitIndex < Owner.State.Length && Owner.State[BitIndex]; }
        }

        #endregion

        #region Ctor

        public TestReceiverItemViewModel(TestReceiverViewModel owner, UpaskReceiverSignal receiverSignal)
            : base(owner)
        {
            _receiverSignal = receiverSignal;
            BitIndex = _receiverSignal.Index;
        }

        #endregion

        #region Methods

        public void NotifyUpdate()
        {
            OnPropertyChanged(nameof(Value));
        }

        #endregion
    }
    /// <summary>
    /// Transmitter test page. The user sets one signal at a time, and SetValue writes a pattern
    /// with a single bit set to the TranceiverTest block.
    /// </summary>
    class TestTransmitterViewModel : TestPageViewModel
    {
        #region Properties

        public bool TransmitterVisible { get; set; }

        public bool TestModeBtnEnabled
        {
            get { return _testModeBtnEnabled; }
            set
            {
                _testModeBtnEnabled = value;
                OnPropertyChanged(nameof(TestModeBtnEnabled));
            }
        }
        public bool _testModeBtnEnabled;
        private int _countWord;
        public System.Collections.BitArray State;

        public List<TestTransmitterItemViewModel> Signals { get; private set; }

        #endregion

        #region Ctor

        public TestTransmitterViewModel()
        {
            DeactivateAction = Deactivate;
            // Fixed at 32 bits, which SetValue writes as 4 bytes.
            State = new BitArray(32);
        }

        #endregion

        #region Methods

        protected override void OnUpdate(CzgConfig2 config)
        {
            TransmitterVisible = config.UpaskSettings.HasTransmitter;
            Signals = new List<TestTransmitterItemViewModel>();
            foreach (var signal in config.UpaskSettings.Transmitter.Signals)
                Signals.Add(new TestTransmitterItemViewModel(this, signal));
            OnPropertyChanged(() => Signals);
            _countWord = WordsCount(Signals.Count, 16);
            // A new configuration clears any signal still marked as set.
            State.SetAll(false);
        }

        public void ChangeTestMode()
        {
            if (!CheckTestMode(TerminalModes.Output)) return;

            MainViewModel.WriteUserAction(!TestMode
                ? Resources.TransmitterTestModeEnabled
                : Resources.TransmitterTestModeDisabled);

            var t200 = MainViewModel.T200Static;
            var bytes = new byte[] { (byte)(TestMode ? 0x00 : 0x01), 0x03 }.ToArray();

            if (!t200.Connection.WriteMemoryLaddr(t200.MemoryMap.UpaskState.Address, bytes))
                Message.Error(Resources.ErrorWritingToBuffer);

            // Cleared after toggling so no set bit carries over into or out of test mode.
            State.SetAll(false);

            UpdateState();
            UpdateData();
        }

        public void UpdateState()
        {
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.TranceiverBlock);
            var buffer = MainViewModel.T200Static.MemoryMap.TranceiverBlock.Data;

            if (buffer == null || buffer.Length < TransceiverStates.TransmitterStateBufferIndex) return;

            TransmitterStates state = (TransmitterStates)buffer[TransceiverStates.TransmitterStateBufferIndex];

            // Unlike the receiver, the state byte is compared for equality, so combined values
            // count as neither Out nor Test.
            TestModeBtnEnabled = (state == TransmitterStates.Out || state == TransmitterStates.Test);
            TestMode = (state == TransmitterStates.Test);

            OnPropertyChanged(nameof(TestMode));
            OnPropertyChanged(nameof(TestModeMsg));
            OnPropertyChanged(nameof(TestModeBtn));
            OnPropertyChanged(nameof(TestModeBtnEnabled));
        }

        /// <summary>
        /// Only re-reads the block and refreshes the rows. State is not filled from the buffer, so
        /// rows show the bits last set by SetValue.
        /// </summary>
        public void UpdateData()
        {
            MainViewModel.T200Static.Connection.ReadMemoryIntoBlock(MainViewModel.T200Static.MemoryMap.TranceiverTest);
            var buffer = MainViewModel.T200Static.MemoryMap.TranceiverTest.Data;

            if (buffer == null || buffer.Length < MainViewModel.T200Static.MemoryMap.TranceiverTest.Size) return;

            foreach (var signal in Signals)
                signal.NotifyUpdate();
        }

        /// <summary>
        /// All bits are cleared first, even when the call is then rejected, so a rejected set still
        /// unchecks every row. With BitIndex 10 and value true, (32 - 1) / 8 + 1 = 4 bytes are
        /// written, and byte 1 is 0x04 because CopyTo packs bit 0 into the lowest bit of byte 0.
        /// Setting false writes all zeros. The write result is not checked.
        /// </summary>
        public void SetValue(TestTransmitterItemViewModel transmitterCell, bool value)
        {
            //Для установки одного сигнала остается только включеный сигнал, остальные выключаются
            State.SetAll(false);

            if (!TestMode || transmitterCell.BitIndex >= State.Length) return;
            State[transmitterCell.BitIndex] = value;
            T200 t200 = MainViewModel.T200Static;
            var transmitterPages = t200.MemoryMap.TranceiverTest;
            var bytes = new byte[(State.Length - 1) / 8 + 1];
            State.CopyTo(bytes, 0);

            t200.Connection.WriteMemoryLaddr(transmitterPages.Address, bytes);
            UpdateData();
        }

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode();
        }
        #endregion
    }

    /// <summary>
    /// Row of the transmitter page. The Value setter goes through SetValue, so ticking a checkbox
    /// writes to the device at once.
    /// </summary>
    class TestTransmitterItemViewModel : ViewModelBase<TestTransmitterViewModel>
    {
        #region Properties

        readonly UpaskTransmitterSignal _transmitterSignal;
        public readonly int BitIndex;

        public int Index
        {
            get { return _transmitterSignal.Index + 1; }
        }

        public string Name
        {
            get { return _transmitterSignal.SignalName; }
        }

        public bool Value
        {
            get { return BitIndex < Owner.State.Length && Owner.State[BitIndex]; }
            set { Owner.SetValue(this, value); }
        }

        #endregion

        #region Ctor

        public TestTransmitterItemViewModel(TestTransmitterViewModel owner, UpaskTransmitterSignal transmitterSignal)
            : base(owner)
        {
            _transmitterSignal = transmitterSignal;
            BitIndex = _transmitterSignal.Index;
        }

        #endregion

        #region Methods

        public void NotifyUpdate()
        {
            OnPropertyChanged(nameof(Value));
        }

        #endregion
    }
}
