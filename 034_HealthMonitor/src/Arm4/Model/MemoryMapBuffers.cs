/*
 * Gives each memory-map buffer name a fixed integer identifier. The values are sparse, are not in
 * numeric order in the source, and some are written in hexadecimal. Check any new member against
 * every existing value by number, not by its position in the list.
 */
namespace Arm4.Model
{
    //ВНИМАНИЕ!!! Если преполагается изменение, соответствующие изменения нужно внести и в 
    //файл /ES3/MemoryMap.h
    public enum MemoryMapBuffers
    {
        /// <summary>
        /// None is first and has no initializer, so it takes the value 0.
        /// </summary>
        None,
        InOutProtect = 2,
        DspTime = 3,
        WriteSettingsCmd = 4,
        ProtectsOut = 5,
        LogicOut = 6,
        LogicOutEmulFlag = 9,
        OscState = 10,
        Input = 12,
        Temp = 13,
        OutMatr = 14,
        LogicCountersFlex = 16,
        LogicCountersHard = 18,
        LogicEmulFlag = 21,
        DiscreteInputs = 23,
        MeasuringOrgansOutputs = 24,
        AdcMeasuring = 25,
        OscStartAndState = 32,
        OpcData = 37,
        SyncTime = 38,
        HardwareDiagnosis = 39,
        ResetErrors = 40,
        DspIdleTime = 44,
        SwitchRegCount = 47,
        SwitchRegEvents = 48,
        SwitchRegInfo = 49,
        SwitchRegPtr = 56,
        User = 57,
        SystemInfo = 58,
        SwitchReset = 63,
        LogicServiceSignals = 67,
        ChangeSettingsGroupCmd = 68,
        KeyboardEvents = 69,
        ConfigDescription = 70,
        AnalogDescription = 71,
        AnalogInputs = 72,
        ProtectVectors = 73,
        ProtectDescription = 74,
        DiscreteInputsEmul = 75,
        LogicRam = 80,
        /// <summary>
        /// IGReset (85) is declared before TestRelayParams (84). Enum.GetValues sorts by value, so
        /// it returns them in the opposite order to the source.
        /// </summary>
        IGReset = 85,
        TestRelayParams = 84,
        PrepareAnalogInputs = 86,
        DspExecutingTimes = 87,
        InterruptsTime = 88,
        SwitchesBuffer = 90,
        SwitchesEmulationBuffer = 91,
        HardwareConfig = 96,
        VirtualBufferReady = 98,
        VirtualBufferReadyToWrite = 99,//Ready buffer for filling with virtual bits
        ProtectsAlarms = 100,
        Constant = 105,
        AclBuffer = 106,
        TempFlexLogicBuffer = 108,
        AutoTestMode = 109,
        BlockTest = 110,
        ArmIdentificator = 111,
        PermissionsMatrix = 112,
        CalculationResultBuffer = 114,
        GooseTest = 116,
        TerminalDocuments = 118,
        SvStates = 119,
        SvStatesEmulation = 120,
        DspStates = 123,
        DspStatesEmulation = 124,
        SsfStates = 125,
        SSFStatesEmulation = 126,
        Iec103Master = 127,
        BitSwitchResourceBuffer = 132,
        SoftwareUpdate = 134,
        TempBitLogicBuffer = 135,
        TempBitFlexLogicBuffer = 136,
        LogicRamFlex = 138,
        AutoTestModeParams = 139,
        ADCService = 141,
        SettingsGroups = 142,
        TranceiverBlock = 144,
        DiagnosticRSTarget = 145,
        TranceiverTest = 146,
        UpaskState = 147,
        ADCMasks = 148,
        ADCZeroOffsets = 149,
        EckControl = 150,
        SvTest = 154,
        CalibrationLineFilterBuffer = 165,
        SwitchingDevicesBuffer = 166,
        StartRecordingPcap = 168,
        SimulationMode = 172,
        GooseSignalValues = 173,
        DigitalTranceiverBlock = 183,
        DigitalReceiverTest = 184,
        DigitalUpaskState = 185,
        LineInterfaceTerminalModeState = 186,
        LineInterfaceLoopTestState = 187,
        LineInterfaceTestFirstStateReceiver = 188,
        LineInterfaceTestSecondStateReceiver = 189,
        LineInterfaceStateMessage = 190,
        LineInterfaceTestTransmitterCommands = 191,
        LineInterfaceTestReceiverCommands = 192,
        InputValidityDetectorBuffer = 194,
        DigitalTransmitterTest = 196,
        DigitalRemoteControlBuffer = 197,
        DigitalStateFlagBuffer = 198,
        /// <summary>
        /// 0x2c is 44, the same value as DspIdleTime, so the two names are equal at runtime.
        /// Turning 44 back into a name, as ToString does, can yield either name.
        /// </summary>
        SlowLogicSignalsBuffer = 0x2c,
        DigitalControlModeState = 199,
        BlockStateDiagBuffer = 200,
        BlockExtStateBuffer = 201,

        /// <summary>
        /// The hexadecimal entries here are 0xaf = 175, 0xb0 = 176 and 0xb1 = 177. They fall
        /// between 173 and 183, not after 201.
        /// </summary>
        BinarySlowLogicBuffer = 0xaf,
        DoublePointSlowLogicBuffer  = 0xb0,
        AnalogSlowLogicBuffer = 0xb1,
        BoolCPSignalsBuffer = 0xb5,
        /// <summary>
        /// 0xb3 is 179, declared after BoolCPSignalsBuffer at 0xb5 = 181. No member in this list
        /// takes 178 or 180.
        /// </summary>
        SlowLogicBufferSizes = 0xb3,
        FirstLineInterfaceTransmitterCommands = 202,
        SecondLineInterfaceTransmitterCommands = 203,
        FirstLineInterfaceReceiverCommands = 204,
        SecondLineInterfaceReceiverCommands = 205,

        /// <summary>
        /// 193 falls numerically between LineInterfaceTestReceiverCommands (192) and
        /// InputValidityDetectorBuffer (194), although it is listed last.
        /// </summary>
        OpControlWriteConfirmBuffer = 193
    }
}
