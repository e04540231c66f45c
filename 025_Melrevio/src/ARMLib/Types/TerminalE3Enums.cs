using System;

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// What the emulator reports to its forms (Emulator.EmulatorCommandHandler).
    /// </summary>
    public enum EmulatorResult
    {
        None,
        Success,
        Started,
        StartSucces,
        StartError,
        StartedButBufferInitError,
        Stop,
        Stoped,
        AlreadyRunning,
        AlreadyStoped,
        NoResponse,
        NotEmualte,
        LogicNotFound,
        HardwareError,
        HardwareNotSupported,
        EmulationImos,
        EmulationImosError,
        EmulationLogic,
        EmulationLogicError,
        EmulationReseted,
        EmulationBuffersReaded,
        EmulationBuffersWritten,
        EmulationBuffersWrittenError,
        BufferWritten,
        BufferWrittenError,
        BitWritten,
        BitWriteError
    }

    public delegate void EmulatorCommandEventHandler(object sender, EmulatorResult result);

    /// <summary>
    /// Terminal buffers the emulator reads before it starts; one bit each.
    /// </summary>
    [Flags]
    public enum BufferWaitFlags
    {
        None = 0,
        InOutProtectClient = 1 << 0,
        VXNBufferClient = 1 << 1,
        VXNFlexBufferClient = 1 << 2,
        ServiceBufferClient = 1 << 3,
        KeybdBufferClient = 1 << 4,
        SwitchBufferClient = 1 << 5,
        PermMatrixBufferClient = 1 << 6,
        SmvPropertiesBuffer = 1 << 7,
        DspStatesBuffer = 1 << 8,
        SsfStatesBuffer = 1 << 9,
        SwitchResBuffer = 1 << 10,
        VirtualInputReadyBuffer = 1 << 11,
        SettingsGroupBuffer = 1 << 12,
        All = InOutProtectClient | VXNBufferClient | VXNFlexBufferClient | ServiceBufferClient | KeybdBufferClient |
              SwitchBufferClient | PermMatrixBufferClient | SmvPropertiesBuffer | DspStatesBuffer | SsfStatesBuffer |
              SwitchResBuffer | VirtualInputReadyBuffer | SettingsGroupBuffer
    }

    /// <summary>
    /// State word of the terminal's oscillograph (TerminalState reads it as a UInt16); the order
    /// follows Terminal.OscillStates: ready, writing, saving.
    /// </summary>
    public enum OscillState : ushort
    {
        Ready = 0,
        Write = 1,
        Save = 2,
        ReadingCompleteSuccess = 3
    }

    /// <summary>
    /// Files and memory blocks a report waits for (ReportWaitObject); one bit each.
    /// </summary>
    [Flags]
    public enum ReportWaitType
    {
        None = 0,
        MainPrj = 1 << 0,
        ShExe = 1 << 1,
        ShRtb = 1 << 2,
        ShLib = 1 << 3,
        MainRun = 1 << 4,
        MainMap = 1 << 5,
        Mnu = 1 << 6,
        Mvn = 1 << 7,
        Log = 1 << 8,
        Lsf = 1 << 9,
        Xml = 1 << 10,
        Czg = 1 << 11,
        Dzg = 1 << 12,
        AdcBnm = 1 << 13,
        LoadADCRun = 1 << 14,
        StartLcdExe = 1 << 15,
        CoreArh = 1 << 16,
        ShChipLoader = 1 << 17,
        MinDspIdle = 1 << 18,
        DspIdleTimes = 1 << 19,
        HardwareConfigurationOfBlocks = 1 << 20,
        /// <summary>All files the settings report asks of a terminal whose logic is a .log file (with its .lsf, and its .dzg file).</summary>
        ReportAllObjectsE22 = MainPrj | ShExe | ShRtb | ShLib | MainRun | MainMap | Mnu | Mvn | Log | Lsf | Czg | Dzg |
                              AdcBnm | LoadADCRun | StartLcdExe,
        /// <summary>All files the settings report asks of a terminal whose logic is an .xml file (no .log, .lsf, .dzg; its core.arh).</summary>
        ReportAllObjectsE24 = ReportAllObjectsE22 & ~(Log | Lsf | Dzg) | Xml | CoreArh
    }

    /// <summary>
    /// Lines of the terminal's state tree (Terminal.SetTerminalState).
    /// </summary>
    public enum TermStates
    {
        Terminal,
        Time,
        ControlMode,
        ActiveGroupSettings,
        Oscill,
        MinDSPTime,
        FreeMemSpace,
        CPUTemp,
        BoardTemp,
        AmplifierTemp,
        TwoAmplifierTemp,
        ReceiverState,
        TransmitterSate
    }

    /// <summary>
    /// How the ARM works with a terminal.
    /// </summary>
    public enum TerminalWorkMode
    {
        None,
        Online,
        Offline,
        DebugSh,
        IncorrectConfiguration,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Autotest,
        Emulation,
        // Members the ARM main form (011 MainForm.MenuState and MainForm.TerminalMenu) names; no value shown anywhere, so the next free values.
        Presentation,
        Backup,
        Manual,
        eDemo,
        eMiniLogic,
        eDyn,
        // Named by the ARM's emulation screens (011 EmulIMOSForm/EmulIMOSForm2): the terminal's own run state.
        Run,
        WorkModeNotReady,
        // Named by 011 ARMUpaskSettingsForm (measurer correction allowed in the factory and control modes); next free values.
        Factory,
        Control
    }

    /// <summary>Raised by CalibrationAdcManager when its reads or writes end.</summary>
    public delegate void AdcManagerStatusChanged(AdcManagerStatusCode state);
}

namespace Melrevio.ARMLib.ADCParamCalc
{
    /// <summary>How the zero-offset calculation ended.</summary>
    public enum WorkState
    {
        None,
        OK,
        Error
    }
}

namespace Melrevio.ARMLib.MemoryMap
{
    /// <summary>
    /// Measures a subscriber asks AnMeasuresManager for; one bit each.
    /// </summary>
    [Flags]
    public enum MeasureType
    {
        None = 0,
        Analogue = 1,
        Power = 2,
        AnalogueInputs = 4,
        ProtectMeasures = 8
    }

    /// <summary>Turns memory bytes at an address into the text the memory map shows (MemMapDataConverter).</summary>
    public delegate string Parser(System.Collections.Generic.List<byte> data, int address);

    /// <summary>An analogue input of a protection in the protections description buffer.</summary>
    public class ProtectAnalogueInput
    {
        public short Number;
        /// <summary>From buffer version 2 on, whether the input is shown.</summary>
        public bool Visible = true;
    }
}

namespace Melrevio.ARMLib.Classes
{
    /// <summary>Kind of message the core reports (MessageEventArgs).</summary>
    public enum MessageType
    {
        Info,
        Error
    }
}

namespace Melrevio.ARM.Registrator
{
    /// <summary>Format of a terminal's registrator files.</summary>
    public enum RegVersion
    {
        REG_1_0_0_0,
        REG_2_0_0_0,
        REG_2_0_0_1,
        REG_3_0_0_0,
        REG_3_0_0_1,
        REG_3_0_2_2
    }
}

namespace Melrevio.ARMLib
{
    /// <summary>Gets the IED data (SCL) the server read from a terminal (IedDataReader).</summary>
    public interface IedSubscriber
    {
        void Handle(Melrevio.Common.IedData iedData, int clientid);
    }
}

namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Task ids of the file tasks a terminal queues itself (FileManager.AddTask); they lie above
    /// SysTasks.SYS_COMMAND_COUNT so they never meet the ids of the forms' and the core's tasks.
    /// </summary>
    public enum ProtocolAddressIn
    {
        GateTerminalFile = 47468,
        GateFormPSelFile = 47469,
        GateFormPRecFile = 47470,
        GateFormPSetnStat = 47471,
        RsxFileInfo = 47472
    }
}
