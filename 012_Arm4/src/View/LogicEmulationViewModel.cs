/*
 * Builds the list of emulated logic signals for the loaded terminal configuration and switches the
 * terminal's logic emulation flag on and off. OnUpdate rebuilds fifteen memory block pairs from
 * the device memory map and the signal view models that refer to them by list position, then syncs
 * block data and reads the flag. RequestCurrentMode reads the flag word, and its result sets
 * TestMode, which drives the status and button texts. AlreadyRunning is copied from TestMode at
 * the end of each rebuild, so emulation found active at rebuild time counts as started elsewhere.
 * The timer then polls the flag and rebuilds once it clears.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Arm4.Model;
using Cfg.Properties;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Arm4.View
{
    /// <summary>
    /// Model for logic emulation test page
    /// </summary>
    internal class LogicEmulationViewModel : TestPageViewModel, IEmulatin
    {
        /// <summary>
        /// Test mode of primary terminal
        /// </summary>
        public const int OnTestMode = 1;

        /// <summary>
        /// Recreated by each OnUpdate. Signals pick their block by position in this list, so
        /// inserting or reordering an entry shifts the blocks used by every index below it.
        /// </summary>
        private List<EmulationMemoryBlockData> _memoryBlockDataList;

        #region Properties

        /// <summary>
        /// Signal values
        /// </summary>
        public List<LogicEmulSignalViewModel> Signals { get; private set; }

        /// <summary>
        /// Flag: Another computer starts emulation now
        /// </summary>
        public bool AlreadyRunning { get; private set; }

        /// <summary>
        /// There are three states. TestMode false gives "off". TestMode true with AlreadyRunning
        /// gives "running on another computer". TestMode true otherwise gives "on".
        /// </summary>
        public override string TestModeMsg
        {
            get
            {
                return Resources.EmulationModeSpace +
                    (TestMode
                         ? AlreadyRunning
                               ? Resources.RunningOnAnotherComputer
                               : Resources.ModeIsOn
                         : Resources.ModeIsOff);
            }
        }

        public override string TestModeBtn
        {
            get
            {
                // The double negation equals TestMode && !AlreadyRunning. Only then is Disable
                // offered; in every other case the text is Enable.
                return !(!TestMode || AlreadyRunning)
                           ? Resources.Disable
                           : Resources.Enable;
            }
        }

        #endregion

        #region Constractors

        /// <summary>
        /// Create instance
        /// </summary>
        public LogicEmulationViewModel()
        {
            // Leaving the page runs Deactivate, which switches off emulation that this page
            // enabled.
            DeactivateAction = Deactivate;
        }

        #endregion

        #region Overrides of PageViewModelBase

        protected override void OnUpdate(CzgConfig2 config)
        {
            // The version is compared against literal version strings here and below. This flag
            // only chooses where discrete input indexes start (32 or 16).
            var useIntellectualInputsAndSignaling = config.CzgVersion >= "5.0.0.0";

            // Each rebuild discards the previous signal view models and blocks. Nothing from an
            // earlier configuration survives.
            Signals = new List<LogicEmulSignalViewModel>();
            var t200 = MainViewModel.T200Static;
            _memoryBlockDataList = new List<EmulationMemoryBlockData>
            {
                new EmulationMemoryBlockData(
                   t200.MemoryMap.DiscreteInputs,
                   t200.MemoryMap.LogicEmulDI),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulRO,
                   t200.MemoryMap.LogicEmulI),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulLamp1,
                   t200.MemoryMap.LogicEmulL3L4),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVXN,
                   t200.MemoryMap.LogicEmulVXN),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVXNFlex,
                   t200.MemoryMap.LogicEmulVXNFlex),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVirtualReady1,
                   t200.MemoryMap.LogicEmulVirtualV7),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVirtualInputPult,
                   t200.MemoryMap.LogicEmulVirtualInputPult10),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVirtualFIKR,
                   t200.MemoryMap.LogicEmulVirtualFIKR8),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVirtualPermMatrix,
                   t200.MemoryMap.LogicEmulVirtualUPR),
                new EmulationMemoryBlockData(
                   t200.MemoryMap.LogicEmulVirtualPosSwitching,
                   t200.MemoryMap.LogicEmulVirtualPosSwitching1),
                new EmulationMemoryBlockData(
                    t200.MemoryMap.LogicEmulRouteTablePositionUpdate1,
                    t200.MemoryMap.LogicEmulRouteTablePositionUpdate2),
	            new EmulationMemoryBlockData(
                    t200.MemoryMap.LogicEmulStepPermMatric1,
                    t200.MemoryMap.LogicEmulStepPermMatric2),
                new EmulationMemoryBlockData(
                    t200.MemoryMap.LogicEmulCprRs4851,
                    t200.MemoryMap.LogicEmulCprRs4852),
                new EmulationMemoryBlockData(
                    t200.MemoryMap.LogicEmulLaunchTu1,
                    t200.MemoryMap.LogicEmulLaunchTu2),
                new EmulationMemoryBlockData(
                    t200.MemoryMap.LogicEmulSynchKeys,
                    t200.MemoryMap.LogicEmulSynchKeys)
            };

            if (config.CzgVersion >= "4.5.0.2")
            {
                foreach (var signal in config.DspStates.Where(s => s.UseInLogic))
                    Signals.Add(new LogicEmulSignalViewModel(
                        this,
                        Resources.DspStates,
                        signal.Name,
                        signal.Index,
                        _memoryBlockDataList[11]) { BufferType = EmulBufferType.DspStates });
                foreach (var signal in config.SSFStates.Where(s => s.UseInLogic))
                    Signals.Add(new LogicEmulSignalViewModel(
                        this,
                        Resources.SSFStates,
                        signal.Name,
                        signal.Index,
                        _memoryBlockDataList[12]) { BufferType = EmulBufferType.SsfStates });
            }

            // "== true" turns a missing BlockList or supply block into false instead of throwing.
            // These circuits take indexes 0 upward in block 0.
            if (config.BlockList?.SupplyAndControlBlock?.ContainDigitalInputCircuits == true)
            {
                for (var i = 0; i < config.BlockList.SupplyAndControlBlock.Circuits.Count; i++)
                    Signals.Add(new LogicEmulSignalViewModel(
                        this,
                        Resources.ControlUnitAndPowerSupply,
                        config.BlockList.SupplyAndControlBlock.Circuits[i].Name,
                        i,
                        _memoryBlockDataList[0]));
            }

            // Discrete inputs share block 0 with the supply circuits and start after the first 32
            // or 16 slots.
            var avIdx = useIntellectualInputsAndSignaling ? 32 : 16;

            var inputsBlocks = config.BlockList?.GetDigitalInputsBlocks?.ToList();
            if (inputsBlocks != null)
            {
                for (var i = 0; i < inputsBlocks.Count; i++)
                {
                    // Counts only recept circuits, so displayed names are numbered 1, 2, 3… within
                    // the group even when other circuits sit between them.
                    var signalNumber = 1; // номер сигнала в группе 
                    var circuits = inputsBlocks[i].InputBufferCircuits
                        .Concat(inputsBlocks[i].ExtendedBlocks.SelectMany(x => x.InputBufferCircuits)).ToList();

                    // The index uses j, the position among all circuits including extended blocks,
                    // so non-recept circuits leave gaps in the index range.
                    for (var j = 0; j < circuits.Count; ++j)
                        if (circuits[j] is CzgReceptBlockCircuit2)
                        {
                            var signalName = string.Format("{0}.{1} {2}", i + 1, signalNumber++, circuits[j].Name);
                            Signals.Add(new LogicEmulSignalViewModel(
                                this,
                                Resources.DiscreteInputs,
                                signalName,
                                avIdx + j,
                                _memoryBlockDataList[0]) { BufferType = EmulBufferType.Recept });

                        }
                    // "<< 4" multiplies the word count by 16. A block using 2 words moves the next
                    // block's start 32 slots further. Only the block's own InputBufferCircuits
                    // count is used here, not its extended blocks.
                    avIdx += WordsCount(inputsBlocks[i].InputBufferCircuits.Count, 16) << 4;
                }
            }

            // One signal per protection at index i in block 1. NameTest carries the name without
            // the "n. " prefix.
            for (var i = 0; i < config.ProtectList.Count; i++)
            {
                Signals.Add(new LogicEmulSignalViewModel(
                    this,
                    Resources.InputOutputProtects,
                    string.Format("{0}. {1}", i + 1, config.ProtectList[i].Name),
                    i,
                    _memoryBlockDataList[1])
                {
                    BufferType = EmulBufferType.InOutProtect,
                    NameTest = config.ProtectList[i].Name
                });
            }

            // Output indexes count every output of every protection. Unused outputs still advance
            // avIdx at the increment below, so used outputs keep their fixed slots in block 2.
            avIdx = 0;
            foreach (var protect in config.ProtectList)
            {
                foreach (var output in protect.Outputs)
                {
                    if (output.Used)
                    {
                        var name = string.Format("{0} {1}", protect.Name, output.Name);
                        Signals.Add(new LogicEmulSignalViewModel(this, Resources.OutputsProtects, name, avIdx,
                                                                 _memoryBlockDataList[2])
                        { BufferType = EmulBufferType.Logic });
                    }
                    ++avIdx;
                }
            }

            avIdx = 0;
            // Non-flex program linings are numbered from 0 in block 3. Flex linings used in flex
            // logic are numbered separately from 0 in block 4.
            foreach (var pl in config.LogicElements.OfType<ProgramLining>().Where(pl => !pl.IsFlex))
                Signals.Add(new LogicEmulSignalViewModel(this, Resources.ProgramLining, pl.Name, avIdx++, _memoryBlockDataList[3])
                { BufferType = EmulBufferType.VXN });

            avIdx = 0;
            foreach (var pl in config.LogicElements.OfType<ProgramLining>().Where(pl => pl.IsFlex && pl.IsUseInFlexLogic))
                Signals.Add(new LogicEmulSignalViewModel(this, Resources.ProgramLining, pl.Name, avIdx++, _memoryBlockDataList[4])
                { BufferType = EmulBufferType.VXNFlex });

            avIdx = 0;
            // Skipped when the memory map has no LogicEmulVirtualInputPult10 block or there is no
            // block list. Each virtual input block gets the next index in block 6.
            if (t200.MemoryMap.LogicEmulVirtualInputPult10 != null && config.BlockList != null)
            {
                foreach (var block in config.BlockList.GetBlocksOfType(LzgBlockType2.VirtualInput))
                    Signals.Add(
                        new LogicEmulSignalViewModel(this, Resources.VirtualInputAvailability, block.Name, avIdx++,
                                                     //перебрали блоктипы всех особых блоков и выбрали 10-ый тип - специальный "Виртуальный выход пульту"
                                                     _memoryBlockDataList[6])
                        { BufferType = EmulBufferType.VirtualInputReady });
            }

            // Events with empty names are skipped, but the event's own Index is kept, so the
            // indexes in block 7 may have gaps.
            foreach (var e in config.LZGConfig.KeyboardEvents.Where(e => !string.IsNullOrEmpty(e.Name)))
                Signals.Add(
                    new LogicEmulSignalViewModel(this, Resources.Keyboard, e.Name, e.Index, _memoryBlockDataList[7])
                    { BufferType = EmulBufferType.KeybdEvents });

            avIdx = 0;
            // Index 0 of block 8 is the single "control in mnemoscheme" switch. Individual
            // switches start at index 16.
            Signals.Add(new LogicEmulSignalViewModel(this, Resources.MnemoschemeSwitches, Resources.ControlInMnemoscheme, 0, _memoryBlockDataList[8])
            { BufferType = EmulBufferType.Switches });
            // Switch elements come first and user dynamic elements after them. This order fixes
            // their indexes 16, 17, and so on.
            var switches = config.MnemoSchemeElements.OfType<SwitchElementBase>().Cast<MnemoSchemeElement>()
                .Concat(config.MnemoSchemeElements.OfType<UserDynamicElement>()).ToList();
            foreach (var sw in switches)
            {
                // User dynamic elements show ElementName. Other elements get "Br" for breakers or
                // "Sw" otherwise, plus their 1-based position among all switches. For example, a
                // breaker third in the list becomes "Br3" at index 18.
                Signals.Add(
                    new LogicEmulSignalViewModel(this, Resources.MnemoschemeSwitches, sw is UserDynamicElement ?
                        ((UserDynamicElement)sw).ElementName : string.Format("{0}{1}", sw is BreakerElement ? "Br" : "Sw", avIdx + 1),
                        16 + avIdx++, _memoryBlockDataList[8])
                    { BufferType = EmulBufferType.Switches });
            }

            if (config.CzgVersion >= "4.3.0.0")
            {
                avIdx = 0;
                foreach (var uf in config.UserFunctions)
                    Signals.Add(
                        new LogicEmulSignalViewModel(
                            this,
                            Resources.AccessMatrix,
                            uf.FunctionName,
                            avIdx++,
                            _memoryBlockDataList[9])
                        { BufferType = EmulBufferType.PermMatrix });
            }

            if (config.CzgVersion >= "4.5.0.0")
            {
	            // On series 300 only the first CpuSV block that is a CzgCpuSvBlock is listed. Its
	            // ASDUs are laid out one after another in block 10.
	            if (config.CzgVersion.IsSeries300())
	            {
		            var sv = config.BlockList?.GetBlocksOfType(LzgBlockType2.CpuSV).Where(block => block is CzgCpuSvBlock).Cast<CzgCpuSvBlock>().ToList();
					var cpuSv = sv?.FirstOrDefault();
		            if (cpuSv != null)
		            {
			            var lzgCpuStateList = config.LZGConfig.CpuSvStatesList;
						var dataSet = cpuSv.GetDataSetNames();
			            avIdx = 0; // номер сигнала в списке sv блоков
			            for (var m = 0; m < cpuSv.ASDUs.Count; m++)
			            {
				            // Only Type 1 states are used. This filter gives the same array on
				            // every ASDU pass.
				            var sState = lzgCpuStateList.Where(s => s.Type == 1).ToArray();
				            for (var j = 0; j < sState.Length; j++)
				            {
					            if (sState[j].ShowInArm)
					            {
						            var name = $"[{avIdx + 1}]: {cpuSv.Name} {cpuSv.LzgName} {dataSet[m]} {sState[j].Name}";
						            Signals.Add(new LogicEmulSignalViewModel(this, Resources.SmvStreamProperties, name, avIdx, _memoryBlockDataList[10])
						            {
							            BufferType = EmulBufferType.SmvProperties,
							            NameTest = $"{avIdx + 1}: {cpuSv.Name} {cpuSv.LzgName} {dataSet[m]}.{sState[j].Name}"
						            });
					            }
					            // Advances even for states hidden from the ARM, so shown states
					            // keep their device positions.
					            avIdx++;
				            }
				            // For example, with 4 Type 1 states and 2 ASDUs, the first ASDU uses
				            // 0–3, then avIdx becomes 4+28=32, and the second ASDU uses 32–35.
				            avIdx += 28; // после каждого asdu идет 28 строк состояний goose, пропускаем их.
			            }
		            }
	            }
	            else
	            {
		            avIdx = 0;
		            // Blocks are ordered by address so the first one taken below is the
		            // lowest-addressed.
		            var sv = config.BlockList?.GetBlocksOfType(LzgBlockType2.CPU_StubMK).Cast<CzgSvBlock>().OrderBy(input => input.BlockAddress).ToList();
		            if (config.CzgVersion >= "4.5.0.5")
		            {
						var cpuSv = sv?.FirstOrDefault();
			            if (cpuSv != null)
			            {
				            var d = cpuSv.GetDataSetNames();
							var smvStatusList = config.LZGConfig.SmvBlockStatesList.Where(s => s.Type == 0).ToArray();
				            for (var j = 0; j < smvStatusList.Length; j++)
				            {
					            if (smvStatusList[j].ShowInArm)
					            {
						            var name = $"[{avIdx + 1}]: {cpuSv.Name} {cpuSv.LzgName} {smvStatusList[j].Name}";
						            Signals.Add(new LogicEmulSignalViewModel(this, Resources.SmvStreamProperties, name, avIdx, _memoryBlockDataList[10])
						            {
							            BufferType = EmulBufferType.SmvProperties,
							            NameTest = $"{avIdx + 1}: {cpuSv.Name} {cpuSv.LzgName}.{smvStatusList[j].Name}"
						            });
					            }
					            avIdx++;
				            }

				            // For example, 3 Type 0 states followed by 2 datasets with 2 Type 1
				            // states each give indexes 0–2, then 3–4 for the first dataset and 5–6
				            // for the second.
				            var statesList = config.LZGConfig.SmvBlockStatesList.Where(s => s.Type == 1).ToArray();
				            for (var i = 0; i < d.Count; i++)
				            {
								for (var j = 0; j < statesList.Length; j++)
								{
					                if (statesList[j].ShowInArm)
					                {
						                var name = $"[{avIdx + 1}]: {cpuSv.Name} {cpuSv.LzgName} {d[i]} {statesList[j].Name}";
						                Signals.Add(new LogicEmulSignalViewModel(this, Resources.SmvStreamProperties, name, avIdx, _memoryBlockDataList[10])
						                {
							                BufferType = EmulBufferType.SmvProperties,
							                NameTest = $"{avIdx + 1}: {cpuSv.Name} {cpuSv.LzgName} {d[i]}.{statesList[j].Name}"
						                });
					                }
					                avIdx++;
								}
				            }
			            }
		            }
		            else
		            {
						if (sv == null)
			                return;
						// Older versions list every block with more than one dataset. Every
						// dataset except the first gets every state, with no ShowInArm filter.
						foreach (var block in sv.Where(block => block.GetDataSetNames().Count > 1))
						{
							
							foreach (var sDataset in block.GetDataSetNames().Skip(1))
							{
								foreach (var s in config.LZGConfig.SmvBlockStatesList)
								{
									// The name string is built before avIdx++ runs, so it shows
									// the old value plus 1. The NameTest initializer runs after
									// the constructor call and sees the incremented value: the
									// first signal is named "[1]…" at index 0 with NameTest
									// "[2]…".
									Signals.Add(new LogicEmulSignalViewModel(this, Resources.SmvStreamProperties,
										$"[{avIdx + 1}]: {block.Name} {block.LzgName} {sDataset}.{s.Name}",
										avIdx++, _memoryBlockDataList[10])
									{
										BufferType = EmulBufferType.SmvProperties,
										NameTest = $"[{avIdx + 1}]: {block.Name} {block.LzgName} {sDataset}.{s.Name}"
									});
								}
							}
						}
		            }
	            }
            }
            if (config.CzgVersion >= "4.5.0.3")
            {
                avIdx = 0;
                // The NameTest initializer runs after avIdx++, so its number matches the 1-based
                // number in the display name. For example, index 0 gives "[1]: x" and "1: x".
                foreach (var sw in SwitchResHelper.GetResourceOfSwitchesOutputNames(config))
                    Signals.Add(new LogicEmulSignalViewModel(this, Resources.ResourceOfSwitche, string.Format("[{0}]: {1}",
                        avIdx + 1, sw.Name), avIdx++, _memoryBlockDataList[13])
                    { BufferType = EmulBufferType.SwitchRes, NameTest = string.Format("{0}: {1}", avIdx, sw.Name) });
            }
            if (config.CzgVersion >= "4.5.0.4")
            {
                avIdx = 0;
                // One signal per settings suite in block 14, named by the Group0 format with a
                // 1-based number.
                foreach (var cs in config.SettingSuiteList)
                    Signals.Add(
                        new LogicEmulSignalViewModel(this, Resources.ActiveSettingsGroup, string.Format(Resources.Group0, avIdx + 1), avIdx++,
                                                     _memoryBlockDataList[14]) { BufferType = EmulBufferType.SettingsGroup });
            }

            // The blocks are synced from the device before signals are announced. UpdateData then
            // reads the flag and notifies each signal. AlreadyRunning is taken from the flag read
            // here, so emulation found on at rebuild is treated as another computer's.
            SynchData();
            OnPropertyChanged("Signals");
            UpdateData();
            AlreadyRunning = TestMode;
            OnPropertyChanged("AlreadyRunning");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
        }

        /// <summary>
        /// Refreshes every memory block pair from the device, in list order.
        /// </summary>
        private void SynchData()
        {
            foreach (var mbd in _memoryBlockDataList)
            {
                mbd.SynchData();
            }
        }

        /// <summary>
        /// Stops at the first block whose write fails and returns false. Blocks earlier in the list
        /// stay written.
        /// </summary>
        public bool ApplyData()
        {
            foreach (var mbd in _memoryBlockDataList)
            {
                if (!mbd.WriteValue())
                    return false;
            }
            return true;
        }

        /// <summary>
        /// Toggles the flag. When enabling, it first re-reads the device flag and aborts if the
        /// read fails or CheckTestMode rejects it. If the device is already on, it rebuilds
        /// instead, which marks the emulation as running elsewhere. Otherwise it logs the action,
        /// writes 0 or 1, and refreshes.
        /// </summary>
        public void ChangeTestMode()
        {
            var t200 = MainViewModel.T200Static;
            if (!TestMode)
            {
                var modeReaded = RequestCurrentMode();

                if (!CheckTestMode(TerminalModes.TestBlock) || modeReaded == null)
                    return;

                if ((bool)modeReaded)
                {
                    OnUpdate();
                    return;
                }

            }

            MainViewModel.WriteUserAction(TestMode ? Resources.LogicEmulationDisabled : Resources.LogicEmulationEnabled, null);

            t200.Connection.Client.WriteWord(t200.MemoryMap.LogicEmulFlag.Address, TestMode ? 0 : OnTestMode);
            // Blocks the calling thread for the CalcMeasurands delay, or 0 without a config, so
            // the device can apply the flag before it is read back.
            Thread.Sleep(t200.Config?.Soft.CalcMeasurands ?? 0);

            SynchData();
            UpdateData();
        }

        /// <summary>
        /// On press of 'Start emulation for autotest' button
        /// </summary>
        /// <returns>Test mode read back from device</returns>
        public bool StartEmulationForAutotest()
        {
            // Returns at once without writing or logging when the flag is already known to be on.
            if (TestMode)
                return true;
            var t200 = MainViewModel.T200Static;
            t200.Connection.Client.WriteWord(t200.MemoryMap.LogicEmulFlag.Address, OnTestMode);
            Thread.Sleep(t200.Config?.Soft.CalcMeasurands ?? 0);

            var modeReaded = RequestCurrentMode();
            // A failed read counts as not in test mode.
            TestMode = modeReaded != null && (bool)modeReaded;

            return TestMode;
        }

        /// <summary>
        /// Update value(s) of view model
        /// </summary>
        protected void UpdateData()
        {
            // On a failed read, TestMode and all signals keep their previous values and nothing is
            // notified.
            var modeReaded = RequestCurrentMode();
            if (modeReaded == null)
                return;
            TestMode = (bool)modeReaded;
            OnPropertyChanged("TestMode");
            OnPropertyChanged("TestModeMsg");
            OnPropertyChanged("TestModeBtn");
            foreach (var signal in Signals)
                signal.NotifyUpdate();
        }

        /// <summary>
        /// Polls only while emulation is attributed to another computer. When the flag clears,
        /// OnUpdate rebuilds and resets AlreadyRunning to false.
        /// </summary>
        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            if (AlreadyRunning)
            {
                var modeReaded = RequestCurrentMode();
                if (modeReaded == null)
                    return;
                if (!(bool)modeReaded)
                {
                    OnUpdate();
                }
            }
        }

        /// <summary>
        /// Read logic buffers and refresh view
        /// </summary>
        public void ReadAutotestLogicBuffers()
        {
            OnUpdate();
        }

        /// <summary>
        /// Request from device: are we in the test mode?
        /// </summary>
        /// <returns>current test mode or null if error</returns>
        public bool? RequestCurrentMode()
        {
            var t200 = MainViewModel.T200Static;
            var memBlock = t200.MemoryMap.LogicEmulFlag;
            if (!t200.Connection.ReadMemoryIntoBlock(memBlock))
                return null;

            // Reads the first two bytes of the block as a 16-bit integer in the machine's byte
            // order. Any value other than 1 counts as off.
            var basicMode = BitConverter.ToInt16(memBlock.Data, 0);
            return basicMode == OnTestMode;
        }
        #endregion

        public void Deactivate()
        {
            // Only emulation this page switched on is turned off. With TestMode true,
            // ChangeTestMode writes 0.
            if (TestMode && !AlreadyRunning)
                ChangeTestMode();
        }

        public void OffEmulation()
        {
            // Writes 0 directly, with no mode check or user-action log, then rebuilds to reflect
            // the new state.
            MainViewModel.T200Static.Connection.Client.WriteWord(MainViewModel.T200Static.MemoryMap.LogicEmulFlag.Address, 0);
            OnUpdate();
        }
    }
}
