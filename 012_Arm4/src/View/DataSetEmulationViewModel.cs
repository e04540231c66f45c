/*
 * Emulates IEC 61850 data set signals on the connected device. One row is built per data set
 * signal: discrete commands are given the LogicOut buffer, input signals the discrete input
 * buffer, and two device flag words switch emulation on or off for each type. OnUpdate rebuilds
 * the rows and both buffers from the configuration, and it must run before the other members.
 * TestMode mirrors the flags; if either flag was already set at load, AlreadyRunning disables
 * every row. An automatic mode, stepped by the timer, pulses each enabled row of the current data
 * set in turn.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Arm4.Model;

namespace Arm4.View
{
    internal class DataSetEmulationViewModel : TestPageViewModel, IEmulatin
    {
        /// <summary>
        /// Rebuilt by each OnUpdate with one row per data set signal, including signals that got no
        /// emulation item.
        /// </summary>
        public List<DataSetItemEmulationViewModel> Signals { get; private set; }
        private DataSetEmulationType _testType;
        /// <summary>
        /// Setting the type re-raises the derived flags and refreshes every row, because each row's
        /// IsEnabled depends on it; Signals must already exist.
        /// </summary>
        public DataSetEmulationType TestType
        {
            get { return _testType; }
            set
            {
                _testType = value;
                OnPropertyChanged("IsImosType");
                OnPropertyChanged("IsInputsType");
                OnPropertyChanged("HasAutoItem");
                UpdateSignals();
            }
        }

        public bool AlreadyRunning { get; private set; }
        public List<Iec61850DataSetViewModel> DataSets { get; set; }
        private Iec61850DataSetViewModel _currentDataSet;

        /// <summary>
        /// A new data set restarts the automatic sequence: clearing _autoItems makes
        /// CurrentAutoItem begin again at the first enabled row of that set.
        /// </summary>
        public Iec61850DataSetViewModel CurrentDataSet
        {
            get { return _currentDataSet; }
            set
            {
                if (_currentDataSet != value)
                {
                    _currentDataSet = value;
                    _autoItems.Clear();
                    OnPropertyChanged("CurrentDataSet");
                    OnPropertyChanged("HasAutoItem");
                }
            }
        }

        public bool AutoMode { get; private set; }
        public bool IsImosType { get { return TestType == DataSetEmulationType.Imos; } }
        public bool IsInputsType { get { return TestType == DataSetEmulationType.Inputs; } }
        public override string TestModeMsg { get { return Cfg.Properties.Resources.EmulationModeSpace + (TestMode ? AlreadyRunning ? Cfg.Properties.Resources.RunningOnAnotherComputer: Cfg.Properties.Resources.ModeIsOn : Cfg.Properties.Resources.ModeIsOff); } }
        public override string TestModeBtn { get { return TestMode && !AlreadyRunning ? Cfg.Properties.Resources.Disable : Cfg.Properties.Resources.Enable; } }
        public bool StartEnabled { get { return TestMode && !AutoMode; } }
        public bool StopEnabled { get { return TestMode && AutoMode; } }
        /// <summary>
        /// The next row to pulse: the first enabled row of the current data set that is not yet in
        /// _autoItems, or null once every such row is done.
        /// </summary>
        public DataSetItemEmulationViewModel CurrentAutoItem { get { return Signals.FirstOrDefault(s => !_autoItems.Contains(s) && s.IsEnabled && s.Iec61850DataSetViewModel == CurrentDataSet); } }
        public bool HasAutoItem { get { return CurrentAutoItem != null; } }

        /// <summary>
        /// Rows already pulsed and turned off in the current automatic run; cleared by Start and by
        /// a data set change.
        /// </summary>
        readonly List<DataSetItemEmulationViewModel> _autoItems = new List<DataSetItemEmulationViewModel>();

        private LogicEmulationViewModel _logicEmulation;
        EmulationMemoryBlockData _logicOutMemoryBlockData;
        EmulationMemoryBlockData _discreteInputsMemoryBlockData;

        public DataSetEmulationViewModel()
        {
            DeactivateAction = Deactivate;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            IsVers7111 = config.CzgVersion >= (CZGVersion) "4.5.1.1";
            Signals = new List<DataSetItemEmulationViewModel>();
            _logicOutMemoryBlockData = new EmulationMemoryBlockData(MainViewModel.T200Static.MemoryMap.LogicOut, MainViewModel.T200Static.MemoryMap.LogicOutEmulWrite);
            _discreteInputsMemoryBlockData = new EmulationMemoryBlockData(MainViewModel.T200Static.MemoryMap.DiscreteInputs, MainViewModel.T200Static.MemoryMap[0x4B]);

            _logicEmulation = new LogicEmulationViewModel();
            _logicEmulation.Update(config);

            // One view model per configured data set; CurrentDataSet later takes the first one, or
            // null when there are none.
            DataSets = new List<Iec61850DataSetViewModel>(config.Iec61850Settings.DataSets.Select(ds => new Iec61850DataSetViewModel(ds)));

            foreach (var iec61850DataSetVM in DataSets)
            {
                foreach (var iec61850DataSetSignalVM in iec61850DataSetVM.DsSignals)
                {
                    IEmulatinItem emulatinItem = null;
                    // Discrete commands get an ImosSignalViewModel only for CzgImos2 signals with
                    // Index 4 or above; any other discrete command gets no item.
                    if (iec61850DataSetSignalVM.Type == IecSignalType.DiscreteCommands)
                    {
                        var imos = iec61850DataSetSignalVM.Signal as CzgImos2;
                        if ((imos != null) && !(imos.Index < 4)) emulatinItem = new ImosSignalViewModel(this, imos, _logicOutMemoryBlockData);
                    }
                    else
                    {
                        // Receive-block circuits are located among the digital input blocks by
                        // test, while relay-block circuits are passed their Index in the supply
                        // and control block directly.
                        var driblirovka = iec61850DataSetSignalVM.Signal as CzgReceptBlockCircuit2;
                        if (driblirovka != null)
                            emulatinItem = test(driblirovka);

                        var driblirovka1 = iec61850DataSetSignalVM.Signal as CzgRelayBlockCircuit;
                        if (driblirovka1 != null)
                            emulatinItem = new LogicEmulSignalViewModel(this, Cfg.Properties.Resources.ControlUnitAndPowerSupply, config.BlockList.SupplyAndControlBlock.Circuits[driblirovka1.Index].Name, driblirovka1.Index, _discreteInputsMemoryBlockData);
                    }

                    // Rows are added even with a null item; such rows stay disabled and read
                    // false.
                    Signals.Add(new DataSetItemEmulationViewModel(this, iec61850DataSetVM, iec61850DataSetSignalVM, emulatinItem));
                }
            }

           

            // The buffers are loaded from the device before the flags are read, so later bit
            // writes start from the device's current values.
            SynchData();
            UpdateData();
            // Emulation that is already on at load is treated as running elsewhere, which disables
            // every row.
            AlreadyRunning = TestMode;
            OnPropertyChanged("AlreadyRunning");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            OnPropertyChanged("HasAutoItem");
            OnPropertyChanged("IsVers7111");
            OnPropertyChanged("IsVers7111AndTestMode");
            OnPropertyChanged("AlertMsg");

            CurrentDataSet = DataSets.FirstOrDefault();
            UpdateSignals();
        }
        /// <summary>
        /// In automatic mode each tick takes one half-step: the pending row is turned on, then on
        /// the next tick turned off and recorded. With rows A and B, tick 1 sets A, tick 2 clears
        /// A, tick 3 sets B, tick 4 clears B, and tick 5 finds no row and calls Stop.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (TestMode && AutoMode)
            {
                if (CurrentAutoItem == null)
                {
                    Stop();
                }
                else
                {
                    if (CurrentAutoItem.Value)
                    {
                        CurrentAutoItem.Value = false;
                        _autoItems.Add(CurrentAutoItem);
                    }
                    else
                    {
                        CurrentAutoItem.Value = true;
                    }
                }

            }

            // Emulation found running at load is polled here; once both flags read off, OnUpdate
            // is called again. A failed read ends the tick early without raising AlertMsg.
            if (AlreadyRunning)
            {
                bool? b = RequestEmuationsOn();
                if (!b.HasValue) return;
                if (!b.Value)
                    OnUpdate();
            }
            OnPropertyChanged("AlertMsg");
        }

        void UpdateSignals()
        {
            foreach (var signal in Signals)
                signal.NotifyUpdate();
        }

        private LogicEmulSignalViewModel test(CzgReceptBlockCircuit2 searchCircut)
        {
            var config = MainViewModel.T200Static.Config;
            bool v5 = config.CzgVersion >= (CZGVersion) "5.0.0.0";
            int start = config.BlockList.IsSupplyAndControlContainsDigitalInputs ?  0 : v5 ? 32: 16; 
            List<CzgDigitalBlock> digitalInputsBLocks = config.BlockList.GetDigitalInputsBlocksWithControlBlock.ToList();
            for (int i = 0; i < digitalInputsBLocks.Count; i++)
            {
                int j = 1;
                for (int j1 = 0; j1 < digitalInputsBLocks[i].InputBufferCircuits.Count; j1++)
                {
                    var circut = digitalInputsBLocks[i].InputBufferCircuits[j1] as CzgReceptBlockCircuit2;
                    if (circut == null || circut != searchCircut) continue;

                    string name = string.Format("{0}.{1} {2}", i + 1, j++, digitalInputsBLocks[i].InputBufferCircuits[j1].Name);
                    return new LogicEmulSignalViewModel(this,Cfg.Properties.Resources.DiscreteInputs, name, start + j1, _discreteInputsMemoryBlockData);
                }

                //добавить слова
                if (digitalInputsBLocks[i] is CzgSupplyAndControlBlock)
                    start = v5 ? 32 : 16;
                else
                    start += WordsCount(digitalInputsBLocks[i].InputBufferCircuits.Count, 16) << 4;
            }
            return null;
        }

        /// <summary>
        /// Toggles emulation for the selected type. Before enabling, both flags are re-read: a
        /// failed read aborts, and if either flag is already set the page is reloaded instead of
        /// writing.
        /// </summary>
        public void ChangeTestMode()
        {
            var t200 = MainViewModel.T200Static;
            if (!TestMode)
            {
                if (!CheckTestMode())
                    return;

                var b = RequestCurrentMode(DataSetEmulationType.Imos);
                var b2 = RequestCurrentMode(DataSetEmulationType.Inputs);
                if ((!b.HasValue) || (!b2.HasValue)) return;
                if (b.Value || b2.Value)
                {
                    OnUpdate();
                    return;
                }
            }

            MainViewModel.WriteUserAction(!TestMode ? Cfg.Properties.Resources.MatrixInputEmulationEnabled : Cfg.Properties.Resources.MatrixInputsEmulationDisabled, null);
            // Enabling writes only the flag for the selected type; disabling clears both flags.
            if (TestMode) t200.Connection.Client.WriteWord(IsImosType ? t200.MemoryMap.LogicEmulFlag.Address : t200.MemoryMap.LogicOutEmulFlag.Address, 0);
            // Imos uses LogicOutEmulFlag and Inputs uses LogicEmulFlag, the same pairing that
            // RequestCurrentMode reads.
            t200.Connection.Client.WriteWord(IsImosType ? t200.MemoryMap.LogicOutEmulFlag.Address : t200.MemoryMap.LogicEmulFlag.Address, TestMode ? 0 : 1);
            AutoMode = false;
            UpdateData();
            // The first UpdateData reflects the flag just written; after a pause of CalcMeasurands
            // milliseconds the buffers are re-read and the state is refreshed again.
            System.Threading.Thread.Sleep(t200.Config.Soft.CalcMeasurands);
            SynchData();
            UpdateData();
        }

        /// <summary>
        /// Null when either flag read fails; otherwise true if at least one type is on.
        /// </summary>
        private bool? RequestEmuationsOn()
        {
            bool? b = RequestCurrentMode(DataSetEmulationType.Imos);
            bool? b2 = RequestCurrentMode(DataSetEmulationType.Inputs);
            if ((!b.HasValue) || (!b2.HasValue)) return null;
            return b.Value || b2.Value;
        }

        protected void UpdateData()
        {
            bool? b = RequestEmuationsOn();

            if (!b.HasValue) return;

            TestMode = b.Value;

            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            OnPropertyChanged("StartEnabled");
            OnPropertyChanged("StopEnabled");
            OnPropertyChanged("AutoMode");
            UpdateSignals();
        }

        /// <summary>
        /// Reads the flag word for the given type from the first two bytes of its block. Only the
        /// value 1 counts as on, and null means the read failed.
        /// </summary>
        private bool? RequestCurrentMode(DataSetEmulationType type)
        {

            var t200 = MainViewModel.T200Static;
            if (type == DataSetEmulationType.Imos)
            {
                var block = t200.MemoryMap.LogicOutEmulFlag;
                if (!t200.Connection.ReadMemoryIntoBlock(block)) return null;
                short data = BitConverter.ToInt16(block.Data, 0);
                return data == 1;
            }
            else
            {
                var block = t200.MemoryMap.LogicEmulFlag;
                if (!t200.Connection.ReadMemoryIntoBlock(block)) return null;
                short data = BitConverter.ToInt16(block.Data, 0);
                return data == 1;
            }
        }

        void SynchData()
        {
            _logicOutMemoryBlockData.SynchData();
            _discreteInputsMemoryBlockData.SynchData();
        }

        /// <summary>
        /// Does nothing outside test mode. The buffers are refreshed first, and then only enabled
        /// rows whose Value differs from v are set.
        /// </summary>
        internal void Reset(bool v)
        {
            if (!TestMode) return;

            SynchData();

            ProgressView.Execute(Cfg.Properties.Resources.Wait, () =>
                {
                    foreach (DataSetItemEmulationViewModel signal in Signals.Where(s => s.IsEnabled && ((v && !s.Value) || (!v && s.Value))))
                    {
                        signal.Value = v;
                    }
                }, false, false, null);
            UpdateSignals();
        }
        /// <summary>
        /// Clears every row, then starts the automatic run from the first enabled row of the
        /// current data set; the timer acts on it only while TestMode is also set.
        /// </summary>
        public void Start()
        {
            Reset(false);
            AutoMode = true;
            _autoItems.Clear();
            OnPropertyChanged("StartEnabled");
            OnPropertyChanged("StopEnabled");
            OnPropertyChanged("AutoMode");
        }

        /// <summary>
        /// Turns off the pending row, so nothing is left on when the run ends.
        /// </summary>
        public void Stop()
        {
            if (CurrentAutoItem != null)
                CurrentAutoItem.Value = false;
            AutoMode = false;
            OnPropertyChanged("StartEnabled");
            OnPropertyChanged("StopEnabled");
            OnPropertyChanged("AutoMode");
            
        }

        /// <summary>
        /// Switches emulation off only when this page turned it on; emulation found running at load
        /// is left as it is.
        /// </summary>
        public void Deactivate()
        {
            if (TestMode && !AlreadyRunning)
                ChangeTestMode();
        }
        /// <summary>
        /// Clears both flags regardless of who set them, then reloads the page.
        /// </summary>
        public void OffEmulation()
        {
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.LogicOutEmulFlag.Address, 0);
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.LogicEmulFlag.Address, 0);
            OnUpdate();
        }
    }
    
    

    /// <summary>
    /// One grid row: a data set signal paired with an optional emulation item that carries its
    /// value.
    /// </summary>
    internal class DataSetItemEmulationViewModel : ViewModelBase<DataSetEmulationViewModel>
    {
        public IEmulatinItem EmulatinItem  {get;set;}
        public Iec61850DataSetSignalViewModel Iec61850DataSetSignalVM;
        public Iec61850DataSetViewModel Iec61850DataSetViewModel;

        public bool Value
        {
            // Reads false when the row is disabled or has no item; the setter still writes to the
            // item even when the row is disabled.
            get { return IsEnabled && EmulatinItem != null && EmulatinItem.Value; }
            set
            {
                if (EmulatinItem != null)
                    EmulatinItem.Value = value;
                OnPropertyChanged("Value");
            }
        }

        public string Group { get { return Iec61850DataSetViewModel.Name; } }
        public int Index { get { return Iec61850DataSetSignalVM.DisplayIndex; } }
        public string Name { get { return Iec61850DataSetSignalVM.Name; } }
        /// <summary>
        /// A row is editable only when emulation is not running elsewhere, an item exists, and the
        /// signal kind matches TestType: discrete commands for Imos, input signals for Inputs.
        /// </summary>
        public bool IsEnabled { get { return !Owner.AlreadyRunning &&
                                            EmulatinItem != null && ((Iec61850DataSetSignalVM.Type == IecSignalType.DiscreteCommands && Owner.TestType == DataSetEmulationType.Imos) 
                                                ||  (Iec61850DataSetSignalVM.Type == IecSignalType.InputSignal && Owner.TestType == DataSetEmulationType.Inputs)); } }
       public DataSetItemEmulationViewModel(DataSetEmulationViewModel owner, Iec61850DataSetViewModel iec61850DataSetViewModel, Iec61850DataSetSignalViewModel iec61850DataSetSignalVM, IEmulatinItem emulatinItem) : base(owner)
        {
            Iec61850DataSetViewModel = iec61850DataSetViewModel;
            Iec61850DataSetSignalVM = iec61850DataSetSignalVM;
            EmulatinItem = emulatinItem;
        }

        /// <summary>
        /// Neither value is stored in the row, so owner changes must re-raise both.
        /// </summary>
        public void NotifyUpdate()
        {
            OnPropertyChanged("Value");
            OnPropertyChanged("IsEnabled");
        }
    }
}
