/*
 * Builds a list of outgoing GOOSE signals from the configuration and switches a device-side GOOSE
 * test mode through the word at the GooseTest memory block address. OnUpdate rebuilds the signal
 * rows, then calls UpdateData. ChangeTestMode writes the new mode word and calls UpdateData, which
 * reads the word back, so TestMode follows the device rather than the request. Deactivate switches
 * test mode off when the page is left. Each signal row holds a byte offset into the block and
 * decodes its own value in Update.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;

namespace Arm4.View
{
    class TestGooseViewModel : TestPageViewModel
    {
        /// <summary>
        /// UpdateData treats this word value as test mode on; ChangeTestMode writes it to enable
        /// and writes 4 to disable.
        /// </summary>
        public const int OnTestModeIndex = 3;

        private readonly MemoryBlock _mb;

        public List<TestGooseSignalViewModel> Signals { get; private set; }

        public int Size;

        public bool TestModeBtnEnabled { get; set; } = true;

        public TestGooseViewModel()
        {
            _mb = MainViewModel.T200Static.MemoryMap.GooseTest;
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            Signals = new List<TestGooseSignalViewModel>();
            // Byte offsets start after the leading two-byte mode word and step six bytes per
            // signal across all packets: 2, 8, 14, and so on.
            var i = 2;
            foreach (var goose in config.Iec61850Settings.OutGooseSettings.PacketSettingsList)
            {
                var set = config.Iec61850Settings.DataSets.FirstOrDefault(d => d.Name.Equals(goose.DataSetName));
                // A packet whose data set name matches nothing is skipped without advancing the
                // offset.
                if (set == null) continue;
                for (var j = 0; j < set.Signals.Count; j++)
                {
                    var sig = set.Signals[j];
                    Signals.Add(new TestGooseSignalViewModel(this, set.Name, $"{sig.Signal}", j + 1, i));
                    i += 6;
                }
            }
            // One leading unit plus three per signal, matching the six-byte step in two-byte
            // units: 4 signals give 13.
            Size = 1 + (Signals.Count * 3);
            OnPropertyChanged(() => Signals);
            UpdateData();
        }

        public void ChangeTestMode()
        {
            if (!CheckTestMode()) return;
            MainViewModel.WriteUserAction(TestMode ? Cfg.Properties.Resources.GooseTestModeDisabled : Cfg.Properties.Resources.GooseTestModeEnabled);
            var t200 = MainViewModel.T200Static;
            // If test mode is on this writes 4, otherwise 3.
            t200.Connection.Client.WriteWord(_mb.Address, TestMode ? (short)4 : OnTestModeIndex);
            UpdateData();
        }

        protected void UpdateData()
        {
            var t200 = MainViewModel.T200Static;
            // Reads only the leading mode word; on failure the button is disabled and TestMode
            // keeps its previous value.
            if (!t200.Connection.ReadMemoryWithSize(_mb, 1))
            {
                TestModeBtnEnabled = false;
                OnPropertyChanged("TestModeBtnEnabled");
            }
            else
            {
                var testMode = BitConverter.ToInt16(_mb.Data, 0);
                TestModeBtnEnabled = true;
                OnPropertyChanged("TestModeBtnEnabled");
                // Any value other than 3, including 4, counts as off.
                TestMode = testMode == OnTestModeIndex;
                OnPropertyChanged("TestMode");
                OnPropertyChanged("TestModeMsg");
                OnPropertyChanged("TestModeBtn");
            }
        }

	    public override bool CheckReadonly()
	    {
			return !MainViewModel.AllowUserPermission(Terminal200Permissions.T_Goose);
		}

        public void Deactivate()
        {
            if (TestMode) ChangeTestMode();
        }
    }

    /// <summary>
    /// Value's setter only stores the flag, with no device write and no notification; Update is
    /// what refreshes it from the block.
    /// </summary>
    class TestGooseSignalViewModel : ViewModelBase<TestGooseViewModel>
    {
        public readonly int Offset;

        private bool _value;

        public int Index { get; }

        public string Goose { get; }

        public string Name { get; }

        public bool Value
        {
            get
            {
                return _value;
            }
            set {
                _value = value;
            }
        }

        public TestGooseSignalViewModel(TestGooseViewModel owner, string goose, string name, int idx, int offset) : base(owner)
        {
            Goose = goose;
            Name = name;
            Index = idx;
            Offset = offset;
        }

        public void Update(MemoryBlock mb)
        {
            // Reads four bytes at Offset + 2, e.g. offset 8 reads bytes 10 to 13; only a positive
            // number means true.
            _value = BitConverter.ToInt32(mb.Data, Offset + 2) > 0;
            OnPropertyChanged("Value");
        }
    }
}
