/*
 * Feeds the terminal information page. The constructor fills identity fields from the live
 * connection's description or, without a connection, from the loaded configuration. OnUpdate
 * decides whether the receiver and transmitter fields are visible. On each tick, OnUpdateTimer
 * reads the terminal's memory blocks to refresh the clock, oscilloscope state, system info, DSP
 * idle share, control mode, work state and transceiver states. Most refreshed values are assigned
 * and then announced one by one with OnPropertyChanged. A failed block read is reported through
 * ErrorManager and either skips that block or ends the tick.
 */
using static Melrevio.Common.Types;
using Properties = Cfg.Properties;
using Telerik.Windows.Controls;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Globalization;
using Arm4.Model;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.LZG;
using Cfg.Modbus;
using Cfg;

namespace Arm4.View
{
    internal class TerminalInfoViewModel : PageViewModel
    {
        /// <summary>
        /// Terminal clock decoded on the last tick; the three time strings are all formatted from
        /// it.
        /// </summary>
        private DateTime _termDateTime;
        public bool _simulationMode;
        private string _mode;
        public DateTime _dateRelease;

        #region Properties

        public TermDescription Description { get; }

        /// <summary>
        /// A fixed pattern with the invariant culture gives the same text on every locale.
        /// </summary>
        public string TermDateTime => _termDateTime.ToString("dd.MM.yyyy HH:mm:ss", CultureInfo.InvariantCulture);

        public string TerminalTimeShort { get; set; }

        public string TerminalTime { get; set; }
        
        public SystemInfo SystemInfo { get; }

        public string TerminalWorkTime { get; set; }

        public string TemperatureCPU { get; set; }

        public string TemperatureBoard { get; set; }

        public string Mode
        {
            get { return _mode; }
            set
            {
                _mode = value;
                OnPropertyChanged(nameof(Mode));
            }
        }

        public bool SimulationMode
        {
            get { return _simulationMode; }
            set
            {
                _simulationMode = value;
                OnPropertyChanged(nameof(SimulationMode));
                OnPropertyChanged(nameof(SimulationModeStr));
            }
        }

        /// <summary>
        /// Text form of SimulationMode; the SimulationMode setter also raises the change for this
        /// property.
        /// </summary>
        public string SimulationModeStr => SimulationMode ? Properties.Resources.ModeIsOn : Properties.Resources.ModeIsOff;

        public string CabinetNameSerialNumber { get; set; }

        public string FreeMem { get; set; }

        public string FreeHdd { get; set; }

        public bool ControlModeVisible { get; set; }

        public bool TempAmplifierBlocksVisible { get; set; }

        public bool LocalRemoteControl { get; set; }

        /// <summary>
        /// Derived text. The timer raises its change after refreshing LocalRemoteControl, because
        /// that auto-property raises nothing itself.
        /// </summary>
        public string ControlMode =>  LocalRemoteControl ? 
                                      Properties.Resources.Local : 
                                      Properties.Resources.Remote;
        
        public string DspIdleTime { get; set; }

        public int BuildNum { get; set; }

        public string OscState { get; set; }

        public string WorkState { get; set; }

        public string Operation { get; set; }

        public string TempAmplifierBlock { get; set; }

        public string TempAmplifierBlockTwo { get; set; }

        #region Transeiver
        public string RecieverState { get; set; }
        public string TransmitterState { get; set; }
        public bool RecieverStateVisible { get; set; }
        public bool TransmitterStateVisible { get; set; }
        #endregion

        public string DataFactoryTerm { get; set; }
        public string LastConfigUpdateData { get; set; }

        public string LastCoreUpdateData { get; set; }

        /// <summary>
        /// The date is first written to the terminal configuration as the release date. Without a
        /// configuration the value is dropped and no notification is raised.
        /// </summary>
        public DateTime DataRelease
        {
            get => _dateRelease;
            set
            {
                var config = MainViewModel.T200Static?.Config;
                if (config == null) return;
                config.Client.ChangeTerminalDate(Melrevio.CZGLib.CZG.TypeDate.Release, value);
                _dateRelease = value;
                OnPropertyChanged(nameof(DataRelease));
            }
        }


        public string Caption { get; set; }

        public string Name { get; set; }

        public string ProtectedObj { get; set; }

        public CzgAdditionalInformationList AdditionalInformationList { get; set; }

        public List<string> ManufacterInformationList { get; set; }

        public bool is4511Version { get; set; }

        public static bool LocalControl { get; set; }

        public bool IsCollapsed { get; set; }

        public DelegateCommand GroupNameOnMouseDownDlgCommand { get; }
        #endregion

        public TerminalInfoViewModel()
        {
            var config = MainViewModel.T200Static?.Config;

            // With a live connection, the description comes from the connection and only its Func
            // is replaced. Otherwise it is built from the configuration, and with neither source
            // Description stays null.
            if (MainViewModel.Instance.HasConnection)
            {
                Description = MainViewModel.Instance.TerminalBase.Connection.Description;
                BuildNum = MainViewModel.T200Static?.VersionFile.Build ?? 0;
                // Translates the configuration's functionality code into its display name.
                Description.Func = GetFuncOfConfig(config);
            }
            else if (config != null)
            {
                Description = new TermDescription
                {
                    Name = config.Client.Name,
                    ConfigFile = config.CzgFileName,
                    Num = config.Client.Num.ToString(),
                    Caption = config.Client.DeliveryName,
                    CoreVersion = VersionHistory.GetCoreByCzg(config.CzgVersion.ToString()),
                    Func = GetFuncOfConfig(config),
                    ProtectedObj = config.Client.ProtectObject
                };
            }

            SystemInfo = new SystemInfo();

            if (config != null)
            {
                is4511Version = MainViewModel.T200Static.Cfg11AndNot8000;
                Caption = config.Client.DeliveryName;
                Name = config.Client.Name;
                ProtectedObj = config.Client.ProtectObject;

                if (is4511Version)
                {
                    // A stored release date with day 0 counts as unset, and today's date is used
                    // instead.
                    _dateRelease = config.Client.czgDateReleaseTerm.Day == 0 ? DateTime.Now.Date : config.Client.DateReleaseTerm.Date;
                    Description.CoreVersionStr = $"{Description.CoreVersion}.{BuildNum}";
                    Name = config.Client.Name + " № " + config.Client.Num;
                    // The number is appended only when it is non-zero; cubicle "C1" with number 12
                    // shows "C1 № 12".
                    CabinetNameSerialNumber = config.Client.UniqueNum != 0
                        ? config.Client.CubicleName + " № " + config.Client.UniqueNum
                        : config.Client.CubicleName;

                    AdditionalInformationList = config.AdditionalInformationList;
                    ManufacterInformationList = config.ManufacterInformationList.Select(manufacture => manufacture.Data).ToList();

                    DataFactoryTerm = config.Client.DateFactoryTerm.ToString("MM.yyyy");
                }

                ControlModeVisible = MainViewModel.T200Static.Cfg07 && config.ControlModeSource.ControlMode != CzgControlSourceMode.NotUsed;
                // Amplifier temperatures show only when the configuration supports them, the
                // client has one of the two unit kinds, and at least one power amplifier block
                // exists. The timer relies on this when it reads TempAmplifierBlock[0].
                TempAmplifierBlocksVisible = config.UpaskSupported() && (config.Client.IsUPASK || config.Client.IsDigitalInterfaceUnit) && config.BlockList.PowerAmplifierBlock.Any();
            }
            else
                ControlModeVisible = TempAmplifierBlocksVisible = false;
            
            // The command only toggles IsCollapsed and announces it.
            GroupNameOnMouseDownDlgCommand = new DelegateCommand(GroupName_OnMouseDownCommand);
        }

        private void GroupName_OnMouseDownCommand(object obj)
        {
            IsCollapsed = !IsCollapsed;
            OnPropertyChanged(nameof(IsCollapsed));
        }

        private static string GetFuncOfConfig(CzgConfig2 config)
        {
            if (config == null) return string.Empty;

            // Looks up the decrypted functionality code in the configuration's list and returns
            // that entry's name, or the code itself when no entry matches.
            var func = config.LZGConfig.FunctionalityCodeList.FirstOrDefault(f => f.FunctionalityCode == config.Client.FunctionalityCodeDecrypted);

            return func == null ? config.Client.FunctionalityCodeDecrypted : func.Name;
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Both transceiver fields stay hidden for clients that are not UPASK; the timer reads
            // the transceiver block only when one of them is visible.
            RecieverStateVisible = config.Client.IsUPASK && config.UpaskSettings.HasReceiver;
            TransmitterStateVisible = config.Client.IsUPASK && config.UpaskSettings.HasTransmitter;
        }

        protected override void OnUpdateTimer(TermConnection connection, MemoryMap memoryMap)
        {
            // Without a configuration the tick does nothing. If the clock block cannot be read,
            // the tick ends before anything else is refreshed.
            var config = MainViewModel.T200Static.Config;
            if (config == null)
                return;

            if (!connection.ReadMemoryIntoBlock(memoryMap.DspTime))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.DspTime);
                return;
            }

            // The first 8 bytes of the clock block are a sample count, which is turned into a date
            // using the working frequency.
            long samples = BitConverter.ToInt64(memoryMap.DspTime.Data, 0);

            _termDateTime = Melrevio.UUtils.DspHelper.SamplesDsp2Time(samples, 0, config.WorkingFrequency.Frequency);

            OnPropertyChanged(nameof(TermDateTime));

            TerminalTime = _termDateTime.ToString("f", CultureInfo.CurrentCulture);
            OnPropertyChanged(nameof(TerminalTime));

            TerminalTimeShort = _termDateTime.ToString("dd.MM.yyyy HH:mm:ss", System.Globalization.CultureInfo.InvariantCulture);
            OnPropertyChanged(nameof(TerminalTimeShort));
           
            if (connection.ReadMemoryIntoBlock(memoryMap.OscStartAndState))
            {
                // The first 16-bit value selects the oscilloscope state text; any value other than
                // 0, 1 or 2 shows an empty string.
                switch (BitConverter.ToUInt16(memoryMap.OscStartAndState.Data, 0))
                {
                    case 0:
                        OscState = Properties.Resources.Ready;
                        break;
                    case 1:
                        OscState = Properties.Resources.Write;
                        break;
                    case 2:
                        OscState = Properties.Resources.Saving;
                        break;
                    default:
                        OscState = "";
                        break;
                }
                OnPropertyChanged(nameof(OscState));
            }
            else
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.OscStartAndState);
            }

            if (connection.ReadMemoryIntoBlock(memoryMap.SystemInfo))
            {
                SystemInfo.Parse(memoryMap.SystemInfo.Data, config);
            }
            else
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.SystemInfo);
            }

            // Uptime is the terminal clock minus the turn-on time, so 1 day and 2 hours shows as
            // "01.02:00:00". It is empty when no turn-on time is known.
            TerminalWorkTime = SystemInfo.TurnOnTime.HasValue ? (_termDateTime - SystemInfo.TurnOnTime.Value).ToString(@"dd\.hh\:mm\:ss") : string.Empty;
            OnPropertyChanged(nameof(TerminalWorkTime));

            TemperatureCPU = SystemInfo.CPUTemperature.ToString(CultureInfo.InvariantCulture);
            OnPropertyChanged(nameof(TemperatureCPU));

            TemperatureBoard = SystemInfo.BoardTemperature.ToString(CultureInfo.InvariantCulture);
            OnPropertyChanged(nameof(TemperatureBoard));

            // Byte counts are divided by 1024 twice before formatting, so 52428800 bytes becomes
            // 50.
            FreeMem = string.Format(Properties.Resources.Value0F3OfValue1F2, 
                SystemInfo.FreeMemory / 1024.0 / 1024.0, 
                SystemInfo.MemSize / 1024.0 / 1024.0);
            OnPropertyChanged(nameof(FreeMem));

            FreeHdd = string.Format(Properties.Resources.Value0F3OfValue1F2, 
                SystemInfo.FreeCFSpace / 1024.0 / 1024.0, 
                SystemInfo.CFSize / 1024.0 / 1024.0);
            OnPropertyChanged(nameof(FreeHdd));

            // A null date leaves the matching string null.
            LastCoreUpdateData = SystemInfo.LastCoreUpdateData?.ToString("dd.MM.yyyy HH:mm:ss");
            LastConfigUpdateData = SystemInfo.LastConfigUpdateData?.ToString("dd.MM.yyyy HH:mm:ss");
            OnPropertyChanged(nameof(LastCoreUpdateData));
            OnPropertyChanged(nameof(LastConfigUpdateData));

            if (TempAmplifierBlocksVisible)
            {
                TempAmplifierBlock = SystemInfo.TempAmplifierBlock[0].ToString(CultureInfo.InvariantCulture);
                OnPropertyChanged(nameof(TempAmplifierBlock));

                // The second temperature is shown only when the list has more than one entry;
                // otherwise it is null.
                TempAmplifierBlockTwo = SystemInfo.TempAmplifierBlock.Count>1? SystemInfo.TempAmplifierBlock[1].ToString(CultureInfo.InvariantCulture): null;
                OnPropertyChanged(nameof(TempAmplifierBlockTwo));
            }

            // Failures inside this step return silently and are not reported through ErrorManager.
            ReadDspTime(connection, memoryMap, config);

            var isTerminalModeSupported = config.IsTerminalModeSupported();

            // The control mode is read from the terminal only when it is visible and ECK is not
            // supported. In computer-used mode it is bit 16 of the ECK control block; otherwise it
            // is the configured logic output's bit. In every other case it comes from
            // StartTerminalModeViewModel.LocalControl. A failed read, or a missing logic output,
            // keeps the previous value.
            if (ControlModeVisible && !config.ECKSupported())
            {
                if (config.ControlModeSource.ControlMode == CzgControlSourceMode.CompUsed)
                {
                    if (connection.ReadMemoryIntoBlock(memoryMap.EckControl))
                    {
                        LocalRemoteControl = memoryMap.EckControl.GetBitValue(16);
                    }
                    else
                    {
                        ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.EckControl);
                    }
                }
                else if (config.ControlModeSource.LocalControlImos != null)
                {
                    if (connection.ReadMemoryIntoBlock(memoryMap.LogicOut))
                    {
                        LocalRemoteControl = memoryMap.LogicOut.GetBitValue(config.ControlModeSource.LocalControlImos.Index);
                    }
                    else
                    {
                        ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.LogicOut);
                    }
                }
            }
            else
                LocalRemoteControl = StartTerminalModeViewModel.LocalControl;

            // Mode is the name of the first mode whose State is set, or empty when none is set.
            if (config.IsTerminalModeSupported())
                Mode = StartTerminalModeViewModel.Modes.FirstOrDefault(mode => mode.State)?.Name ?? String.Empty;

            // Uses bit 0 of a block that already holds data; this method never reads that block
            // itself.
            if (isTerminalModeSupported && (memoryMap.SimulationMode?.Data?.Any() ?? false))
                SimulationMode = memoryMap.SimulationMode.GetBitValue(0);

            OnPropertyChanged(nameof(ControlMode));

            // Both PSW and DspStates must be read. Either failure ends the tick and leaves the
            // work state, operation and transceiver texts unchanged.
            if (!connection.ReadMemoryIntoBlock(memoryMap.PSW))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.PSW);
                return;
            }

            if (!connection.ReadMemoryIntoBlock(memoryMap.DspStates))
            {
                ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.DspStates);
                return;
            }
            
            // Each flag comes from the DspStates bytes when terminal modes are supported, and from
            // the PSW bytes otherwise.
            bool isWork =        isTerminalModeSupported ?  (memoryMap.DspStates.Data[10] & 0x01) != 0 : (memoryMap.PSW.Data[0] & 0x01) != 0;
            bool isWarningMode = isTerminalModeSupported ?  (memoryMap.DspStates.Data[0] & 0x04) != 0 : (memoryMap.PSW.Data[0] & 0x80) != 0;
            bool isSetPointOff = isTerminalModeSupported ?  (memoryMap.DspStates.Data[3] & 0x01) != 0 : ((memoryMap.PSW.Data[1] & 0x01) != 0);
            bool isOscEnable =   isTerminalModeSupported ?  (memoryMap.DspStates.Data[0] & 0x10) != 0 : (memoryMap.PSW.Data[1] & 0x02) != 0;

            // Here two more PSW bits choose the text. With isScheme set, isNotOff takes priority,
            // then malfunction, warning, work and not-ready. Without it, a set isNotOff gives
            // out-of-work or not-ready by isWork, and a clear one gives the combined state. Other
            // configurations use malfunction, warning, work, not-ready in that order.
            if (MainViewModel.T200Static.Cfg8001Or8002)
            {
                //Если терминал 8001 или 8002
                bool isScheme = (memoryMap.PSW.Data[0] & 0x02) != 0;
                bool isNotOff = (memoryMap.PSW.Data[0] & 0x04) != 0;

                if (isScheme)
                    WorkState = isNotOff ? Properties.Resources.Work_and_out_of_work : 
                                          isSetPointOff ? Properties.Resources.Malfunction :
                                          isWarningMode ? Properties.Resources.WarState :
                                          isWork? Properties.Resources.Work : Properties.Resources.NotReady;
                else
                    WorkState = isNotOff ? isWork ? Properties.Resources.Out_of_work : Properties.Resources.NotReady :
                        Properties.Resources.Not_Work_and_not_out_of_work;
            }
            else
                WorkState = isSetPointOff ? Properties.Resources.Malfunction :
                            isWarningMode ? Properties.Resources.WarState :
                            isWork ?        Properties.Resources.Work : Properties.Resources.NotReady;
                    
            Operation = isOscEnable ? Properties.Resources.IsAvailable : Properties.Resources.Not;

            OnPropertyChanged(nameof(WorkState));
            OnPropertyChanged(nameof(Operation));

            // Both byte positions come from TransceiverStates, and each byte is cast to its state
            // enum to get its name.
            if (RecieverStateVisible || TransmitterStateVisible)
            {
                if (!connection.ReadMemoryIntoBlock(memoryMap.TranceiverBlock))
                {
                    ErrorManager.ErrorReadMemoryBlockUpdateTimer(memoryMap.TranceiverBlock);
                    return;
                }
                RecieverState = TransceiverStates.GetName((RecieverStates)memoryMap.TranceiverBlock.Data[TransceiverStates.RecieverStateBufferIndex]);

                TransmitterState = TransceiverStates.GetName((TransmitterStates)memoryMap.TranceiverBlock.Data[TransceiverStates.TransmitterStateBufferIndex]);

                OnPropertyChanged(nameof(RecieverState));
                OnPropertyChanged(nameof(TransmitterState));
            }
        }

        /// <summary>
        /// Formats the DSP idle share as a percentage. A null map or a failed read leaves
        /// DspIdleTime unchanged and raises nothing.
        /// </summary>
        private void ReadDspTime(TermConnection connection, MemoryMap memoryMap, CzgConfig2 config)
        {
            if (memoryMap == null)
                return;

            if (!connection.ReadMemoryIntoBlock(memoryMap.DspIdleTime))
                return;

            var isNewTerminal = config.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)"5.0.0.0";

            var count = config.WorkingFrequency.CountSamples;

            if (isNewTerminal)
            {
                // On each call a new diagnostics model is built, configured and polled with its
                // error display turned off. The row right after the program sections holds the
                // timing values.
                var st = new DspDiagnosticsViewModel();
                st.ErrorManager.IsErrorVisible = false;
                st.Update(config);
                st.OnUpdateTimer(MainViewModel.T200Static);
                if (st.Rows[config.LZGConfig.ProgramSectionList.Count].Values != null)
                {
                    // The row minimum is taken as a share of 1000000 / Frequency: at 1000 this is
                    // 1000, so a minimum of 250 shows "25.0%".
                    var dspCurrTime = st.Rows[config.LZGConfig.ProgramSectionList.Count].Values.Select(v => Convert.ToInt32(v)).Min();
                    var dspFullFreqTime = 1000000.0 / config.WorkingFrequency.Frequency;
                    DspIdleTime = $"{dspCurrTime * 100 / dspFullFreqTime:F1}%";
                }
            }
            else
            {
                if (memoryMap.DspIdleTime.Data == null)
                    return;
                // Holds one 16-bit value per sample at byte offset 2*i. Slots beyond the data
                // length stay 0 and then become the minimum.
                var dspSummTime = new uint[count];
                for (var i = 0; i < count; i++)
                {
                    var ix = i << 1;
                    if (ix >= memoryMap.DspIdleTime.Data.Length)
                        break;

                    dspSummTime[i] = BitConverter.ToUInt16(memoryMap.DspIdleTime.Data, ix);
                }
                var dspIdleMin = dspSummTime.Min();

                double dspTime;
                if (config.CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.4")
                {
                    var cpuFreq = config.BlockList.CpuBlock?.LzgBlock?.DspType?.CpuFreq ?? 160.0;

                    dspTime = dspIdleMin * 4.0 / cpuFreq;
                }
                else
                {
                    if (!connection.ReadMemoryIntoBlock(memoryMap.InterruptsTime))
                        return;
                    var interruptsCnt = BitConverter.ToUInt16(memoryMap.InterruptsTime.Data, 2);
                    var interruptTime = BitConverter.ToUInt16(memoryMap.InterruptsTime.Data, 4);
                    var timePart = (double)interruptsCnt / interruptTime;

                    dspTime = dspIdleMin * timePart;
                }
                // Expressed as a share of 1000000 / Frequency, the same base as the newer branch.
                DspIdleTime = $"{dspTime / (1.0 / config.WorkingFrequency.Frequency * 1000000.0) * 100.0:F1}%";
            }
            OnPropertyChanged(nameof(DspIdleTime));
        }
    }
}
