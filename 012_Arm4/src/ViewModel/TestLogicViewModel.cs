/*
 * Drives the logic test page: a tree of logic points, a list of settings and the terminal's
 * test-relay mode. OnUpdate rebuilds the tree and the parameter objects from the configuration and
 * sets feature flags from the firmware version. The periodic OnUpdateTimer reads the test-mode
 * word, the oscillograph-block word and the test-relay parameters from terminal memory. From them
 * it picks the selected point and the Logic diagram. Choosing a tree item or pressing the write
 * command encodes the choice into a test-relay block and writes it back.
 */
using Arm4.View;
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Cfg;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Telerik.Windows.Controls;

namespace Arm4.ViewModel
{
    internal class TestLogicViewModel : TestPageViewModel
    {
        public const int OnTestMode = 1;

        public List<LogicItem> LogicItems { get; protected set; }
        public List<ParameterViewModelBase> Settings { get; protected set; }
        public TestModeParam TestModeParam { get; private set; }
        public override bool TestMode
        {
            get { return (bool)TestModeParam.Val && IsVers7111 && MainViewModel.T200Static.Modes[3].State || ((bool)TestModeParam.Val && !IsVers7111); }
        }
        public override string TestModeMsg { get { return Cfg.Properties.Resources.TestModeSpace + (TestMode ? Cfg.Properties.Resources.ModeIsOn : Cfg.Properties.Resources.ModeIsOff); } }
        public override string TestModeBtn { get { return TestMode ? Cfg.Properties.Resources.Disable : Cfg.Properties.Resources.Enable; } }
        public BlockOscillModeParam BlockOscillMode { get; private set; }

        private bool _ver7105;
        private LogicItem _selectedItem;
        public LogicItem SelectedItem
        {
            get { return _selectedItem; }
            set
            {
                // A null value is ignored, so the tree losing its selection neither clears the
                // point nor triggers a write.
                if (value == null) return;
                _selectedItem = value;
                // Each non-null selection immediately writes test-relay parameters to the
                // terminal.
                WriteTestParams();
            }
        }

        public SignalParam Signal { get; private set; }
        public ParameterViewModel TestSignalParam { get; private set; }
        public bool UnitsVisible { get { return false; } }
        public bool DescrVisible { get { return false; } }
        public LogicViewModel Logic { get; private set; }
        public DelegateCommand WriteSettingsClickCommand { get; }

        private bool _loadSignal;
        public override string AlertMsg { get { return IsVers7111 ? string.Format(System.Globalization.CultureInfo.CurrentCulture, IsVers7111AndTestMode?Cfg.Properties.Resources.TerminalModeRequired_:Cfg.Properties.Resources.ExcellentTerminalModeRequired, MainViewModel.T200Static.Modes[3].Name.Trim()) : string.Empty; } }

        public TestLogicViewModel()
        {
            // Deactivate turns test mode off when it is on.
            DeactivateAction = Deactivate;
            WriteSettingsClickCommand = new DelegateCommand(CommandWriteSettingsButtonClick);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Parameter objects are also disposed in OnUpdate before being replaced.
            TestModeParam?.Dispose();
            BlockOscillMode?.Dispose();
            Signal?.Dispose();
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // With _loadSignal set, the next timer tick in relay mode 3 copies the terminal's
            // input signal into Signal once.
            _loadSignal = true;
            _ver7105 = config.CzgVersion >= (CZGVersion)"4.5.0.5";
            IsVers7111 = config.CzgVersion >= (CZGVersion)"4.5.1.1";
            // GetTreeItems also fills _logicPoints, the flat list that SetSelectedPoint searches.
            LogicItems = LogicPointList.GetTreeItems(out _logicPoints);
            OnPropertyChanged("LogicItems");

            Settings = new List<ParameterViewModelBase>();

            TestModeParam?.Dispose();
            TestModeParam = new TestModeParam();
            // On older firmware BlockOscillMode stays null; OnUpdateTimer returns before using it
            // in that case.
            if (_ver7105)
            {
                Settings.Add(BlockOscillMode = new BlockOscillModeParam());
                BlockOscillMode.Enabled = false;
            }

            Signal?.Dispose();
            Settings.Add(Signal = new SignalParam(this));
            // Signal starts disabled; OnUpdateTimer enables it only in relay mode 3 while test
            // mode is on.
            Signal.Enabled = false;

            Settings.Add(TestSignalParam = new ParameterViewModel("", Cfg.Properties.Resources.ControlOutput, null));
            TestSignalParam.Enabled = false;

            // Shows the configured test relay output as "input - output" terminal names, or an
            // empty string when none is configured.
            var state = config.Soft.TestRelayDigitalCabinetOutput != null ? $"{config.Soft.TestRelayDigitalCabinetOutput.Terminals.InputTerminalName} - {config.Soft.TestRelayDigitalCabinetOutput.Terminals.OutputTerminalName}" : "";
            Settings.Add(new ParameterViewModel("", Cfg.Properties.Resources.State, state) { Enabled = false });
            OnPropertyChanged("Settings");

            // Clearing both selection fields lets the next tick adopt the point the terminal
            // reports and rebuild Logic.
            _selectedItem = _selectedPoint = null;
            OnPropertyChanged("SelectedItem");

            Logic = null;
            OnPropertyChanged("Logic");

            OnPropertyChanged("IsVers7111");
            OnPropertyChanged("IsVers7111AndTestMode");
            OnPropertyChanged("AlertMsg");
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (memoryMap == null) return;
            // A failed read logs the error and ends the whole tick, leaving the previous values on
            // screen.
            if (!connection.ReadMemoryIntoBlock(memoryMap.AutoTestMode)) { ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.AutoTestMode); return; }
            if (memoryMap.AutoTestMode.Data.Length == 0) { ErrorManager.ErrorUpdateTimer("memoryMap.AutoTestMode empty"); return; }
            // TestModeParam uses only bit 0 of this word.
            var testMode = BitConverter.ToUInt16(memoryMap.AutoTestMode.Data, 0);
            TestModeParam.Update(testMode);
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            OnPropertyChanged("AlertMsg");
            // Older firmware stops after the test-mode word; the remaining blocks and
            // Logic.UpdateState are not read.
            if (!_ver7105) return;

            if (!connection.ReadMemoryIntoBlock(memoryMap.AutoTestModeParams)) { ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.AutoTestModeParams); return; }
            // Bit 1 (value 2) of this word is the oscillograph-block flag; BlockOscillMode keeps
            // the whole word for rewriting.
            var oscModeWord = BitConverter.ToUInt16(memoryMap.AutoTestModeParams.Data, 0);
            BlockOscillMode.Update(oscModeWord);

            if (!connection.ReadMemoryIntoBlock(memoryMap.TestRelayParams)) { ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.TestRelayParams); return; }
            var testRelayMode = BitConverter.ToUInt16(memoryMap.TestRelayParams.Data, 0);
            // The 16-bit fields sit at byte offsets 0 (mode), 2 and 4 (first buffer and bit), and
            // 10 and 12 (second buffer and bit). Bytes 6–9 are skipped. This is the same layout
            // WriteTestParams sends in mode 3.
            var imosOn = BitConverter.ToUInt16(memoryMap.TestRelayParams.Data, 2);
            var imosOff = BitConverter.ToUInt16(memoryMap.TestRelayParams.Data, 4);
            var tsOn = BitConverter.ToUInt16(memoryMap.TestRelayParams.Data, 10);
            var tsOff = BitConverter.ToUInt16(memoryMap.TestRelayParams.Data, 12);

            // Modes 0 and 1, or test mode off, treat the first pair as the selected point and lock
            // the Signal combo. Mode 3 treats the first pair as the input signal and the second
            // pair as the point. Any other mode changes nothing here.
            var directMode = testRelayMode == 0 || testRelayMode == 1 || !TestMode;
            if (directMode)
            {
                SetSelectedPoint(imosOn, imosOff);
                Signal.SetEnabled(false);
            }
            else if (testRelayMode == 3)
            {
                // The input signal is taken from the terminal only once after a reload or write,
                // so later ticks do not overwrite a choice made in the combo.
                if (_loadSignal) { Signal.Update(imosOn, imosOff); _loadSignal = false; }
                SetSelectedPoint(tsOn, tsOff);
                if (!Signal.Enabled && TestMode) Signal.SetEnabled(true);
            }

            // Once a diagram exists, it refreshes its state from the terminal on every tick.
            Logic?.UpdateState(connection);
        }

        private void SetSelectedPoint(ushort buf, ushort bit)
        {
            // A point is matched by buffer and bit. With no match, the displayed name becomes null
            // and Logic is cleared below.
            var pt = _logicPoints.FirstOrDefault(p => p.Buffer == buf && p.Bit == bit);
            TestSignalParam.Val = pt?.Name;

            // The terminal's point becomes the tree selection only when nothing is selected. Its
            // ancestors are expanded, and the field is set directly so the setter's write to the
            // terminal is skipped.
            if (_selectedItem == null && pt != null)
            {
                _selectedItem = pt;
                _selectedItem.XpandPath();
                OnPropertyChanged("SelectedItem");
            }

            // Logic is rebuilt only when the point changes, which is why OnUpdate and
            // WriteTestParams reset _selectedPoint.
            if (_selectedPoint == pt) return;
            if (pt == null) Logic = null;
            else Logic = pt.IsDt ? new LogicViewModel(pt.LogicScheme, pt.Element, Signal.Val as LogicPointInfo) : new LogicViewModel(pt);
            OnPropertyChanged("Logic");
            _selectedPoint = pt;
        }

        private List<LogicPointInfo> _logicPoints;
        private LogicPointInfo _selectedPoint;

        public void WriteTestParams()
        {
            // Forgetting the point forces the next tick to rebuild Logic, and _loadSignal makes it
            // re-read the input signal.
            _selectedPoint = null;
            _loadSignal = true;
            var data = new List<byte>();

            LogicPointInfo pt;
            // Folders and items that are not LogicPointInfo go to the else branch, which clears
            // the relay block.
            if (_selectedItem != null && !_selectedItem.IsFolder && (pt = _selectedItem as LogicPointInfo) != null)
            {
                if (pt.IsDt)
                {
                    LogicPointInfo parent;
                    // An IsDt point needs an input signal; without one, nothing is written.
                    if ((parent = Signal.Val as LogicPointInfo) == null) return;
                    // The mode-3 block is 14 bytes: 3, input buffer, input bit, four zero bytes,
                    // point buffer, point bit, each as a ushort in machine byte order. Input 2/5
                    // with point 7/1 gives 03 00 02 00 05 00 00 00 00 00 07 00 01 00 on a
                    // little-endian machine.
                    data.AddRange(BitConverter.GetBytes((ushort)3));
                    data.AddRange(BitConverter.GetBytes((ushort)parent.Buffer));
                    data.AddRange(BitConverter.GetBytes((ushort)parent.Bit));
                    data.AddRange(BitConverter.GetBytes((int)0));
                    data.AddRange(BitConverter.GetBytes((ushort)pt.Buffer));
                    data.AddRange(BitConverter.GetBytes((ushort)pt.Bit));
                }
                else
                {
                    // The mode-1 block is six bytes: 1, buffer, bit.
                    data.AddRange(BitConverter.GetBytes((ushort)1));
                    data.AddRange(BitConverter.GetBytes((ushort)pt.Buffer));
                    data.AddRange(BitConverter.GetBytes((ushort)pt.Bit));
                }
            }
            else
            {
                if (!TestMode) return;
                // With no point to select, 14 zero bytes set mode 0 and clear both pairs, but only
                // while test mode is on.
                data.AddRange(Enumerable.Repeat((byte)0, 14));
            }

            // A built block is sent only when test mode is on and the configuration has a test
            // relay; otherwise an error message is shown instead.
            if (!TestMode)
                Message.Error(Cfg.Properties.Resources.TestModeDisabled);
            else if (MainViewModel.T200Static.Config.Soft.TestRelay == null)
                Message.Error(Cfg.Properties.Resources.NoTestRelaySetInTerminalParameters);
            else
            ProgressView.Execute(Cfg.Properties.Resources.InstallationParameters, () =>
            {
                // A failed write throws InfoException with the relay-parameter error text.
                if (!MainViewModel.T200Static.Connection.WriteMemoryLaddr(MainViewModel.T200Static.MemoryMap.TestRelayParams.Address, data.ToArray()))
                    throw new InfoException(Cfg.Properties.Resources.ErrorWritingTestRelayParameters);
            });
        }

        public void ChangeTestMode(bool hasProgress = true)
        {
            // Turning test mode on requires CheckTestMode to pass; turning it off is never
            // blocked.
            if (!TestMode && !CheckTestMode()) return;
            // Deactivate passes false, so the toggle runs directly without a progress window.
            if (hasProgress)
                ProgressView.Execute(Cfg.Properties.Resources.ChangeMode,
                    () => { TestModeParam.Val = !(bool)TestModeParam.Val; });
            else TestModeParam.Val = !(bool)TestModeParam.Val;
        }

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode(false);
        }


        private void CommandWriteSettingsButtonClick(object obj)
        {
            // The current selection is written first, then Update runs.
            WriteTestParams();
            Update();
        }
    }

    internal class TestModeParam : ParameterViewModel, ICheckboxSetting
    {
        public TestModeParam() : base("", Cfg.Properties.Resources.TestMode, false)
        {
        }

        public void Update(ushort mode)
        {
            // Bit 0 of the mode word is the flag: words 1 or 3 mean on, 0 or 2 mean off. Only the
            // field changes, so nothing is written back.
            _value = (mode & 1) > 0;
            OnPropertyChanged("Value");
        }

        public override void SetValue(int index, object value)
        {
            // The whole auto-test-mode word is written as 1 or 0 before the stored value changes.
            int word = (bool)value ? 1 : 0;
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.AutoTestMode.Address, word);
            base.SetValue(index, value);
        }
    }

    internal class BlockOscillModeParam : ParameterViewModel, ICheckboxSetting
    {
        public BlockOscillModeParam() : base("", Cfg.Properties.Resources.OscilloscopeLock, false)
        {
        }

        /// <summary>
        /// Holds the last word read from the terminal, so SetValue can change only bit 1.
        /// </summary>
        private ushort _mode;
        public void Update(ushort mode)
        {
            _mode = mode;
            _value = (mode & 2) > 0;
            OnPropertyChanged("Value");
        }

        public override void SetValue(int index, object value)
        {
            // With _mode 5, checking gives 7 and unchecking gives 5; with _mode 7, unchecking
            // gives 5.
            var word = (bool) value ? _mode | 2 : _mode & ~2;
            ProgressView.Execute(Cfg.Properties.Resources.ChangeMode, () =>
            {
                MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.AutoTestModeParams.Address, word);
                base.SetValue(index, value);
            });
        }
    }

    internal class SignalParam : ParameterViewModel, IComboboxSetting
    {
        private readonly TestLogicViewModel _owner;
        private readonly List<LogicPointInfo> _points;
        public System.Collections.IEnumerable Values { get { return _points; } }

        public SignalParam(TestLogicViewModel owner) : base("", Cfg.Properties.Resources.InputSignal, null)
        {
            _owner = owner;
            // The combo offers these points. The initial value is the first one, or null when the
            // list is empty.
            _points = LogicPointList.GetImosItems();

            Val = _points.FirstOrDefault();
        }

        public void Update(ushort buf, ushort bit)
        {
            // When the matching point already equals Val, nothing happens; otherwise Val becomes
            // the match, or null when no point matches.
            var pt = _points.FirstOrDefault(p => p.Buffer == buf && p.Bit == bit);
            if (Val == pt) return;
            SetValue(-1, pt);
            OnPropertyChanged("Value");
        }

        public override void SetValue(int index, object value)
        {
            base.SetValue(index, value);
        }

        public void SetEnabled(bool enabled)
        {
            Enabled = enabled;
            OnPropertyChanged("Enabled");
        }
    }

    internal class LogicItem : ViewModelBase
    {
        public LogicItem Parent { get; }
        public string Name { get; }
        public bool IsFolder { get; protected set; }
        private bool _isExpanded;
        public bool IsExpanded { get { return _isExpanded; } set { _isExpanded = value; OnPropertyChanged("IsExpanded"); } }
        public List<LogicItem> Items { get; set; } = new List<LogicItem>();

        /// <summary>
        /// An item adds itself to its parent's Items. Roots start expanded and children start
        /// collapsed. Every item begins as a folder, and subclasses can clear IsFolder.
        /// </summary>
        public LogicItem(LogicItem parent, string name)
        {
            Parent = parent;
            parent?.Items.Add(this);
            IsExpanded = parent == null;
            IsFolder = true;
            Name = name;
        }

        /// <summary>
        /// Expands ancestors upward from the parent and stops at the first one already expanded,
        /// treating everything above it as open.
        /// </summary>
        public void XpandPath() { for (var p = Parent; p != null && !p.IsExpanded; p = p.Parent) p.IsExpanded = true; }
    }
}
