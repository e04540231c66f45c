namespace Arm4.Model
{
    /// <summary>
    /// Адрес блока памяти устройства.
    /// </summary>
    public enum MemoryMapBuffers
    {
        /// <summary>
        /// Device memory block numbers. They are addresses on the terminal, not positions, so the
        /// order here does not matter but the values do.
        /// </summary>
        None = 0,

        /// <summary>
        /// Блок входных сигналов (ДС) и выходных модулей (ПЗ), в том числе данные для отображения диаграмм МТЗ
        /// </summary>
        InOutProtect = 2,
        DspTime = 3,
        /// <summary>
        /// Команды управления страницей памяти настроек
        /// </summary>
        WriteSettingsCmd = 4,
        /// <summary>
        /// ЦУ, ДЗ, УРОВ
        /// </summary>
        ProtectsOut = 5,

        LogicOut = 6,
        LogicOutEmulFlag = 9,
        OscState = 10,
        /// <summary>
        /// Оперативная информация входных сигналов без обработки внешних команд и регистратор дискретных входов
        /// </summary>
        Input = 12,
        Temp = 13,
        OutMatr = 14,
        LogicCountersFlex = 16,
        LogicCountersHard = 18,
        LogicEmulFlag = 21,
        /// <summary>
        /// Cостояний дискретных входов
        /// </summary>
        DiscreteInputs = 23,
        MeasuringOrgansOutputs = 24,
        AdcMeasuring = 25,

        OscStartAndState = 32,
        OpcData = 37,
        SyncTime = 38,


        HardwareDiagnosis = 39,
        /// <summary>
        /// Сброс БМРС
        /// </summary>
        ResetErrors = 40,
        /// <summary>
        /// количество тактов ожидания DSP
        /// </summary>
        DspIdleTime = 44,

        // Регистратор ключей
        SwitchRegCount = 47,
        SwitchRegEvents = 48,
        SwitchRegInfo = 49,
        SwitchRegPtr = 56,

        User = 57,

        // Версии терминала
        SystemInfo = 58,

        /// <summary>
        /// Сброс ШСВ и ЭЖ
        /// </summary>
        SwitchReset = 63,

        /// <summary>
        /// Управление регистраторами ступеней ДЗ, УРОВ
        /// </summary>
        LogicServiceSignals = 67,

        /// <summary>
        /// Команда смена группы уставок 
        /// </summary>
        ChangeSettingsGroupCmd = 68,

        /// <summary>
        /// Сигналы кнопок терминала
        /// </summary>
        KeyboardEvents = 69,

        /// <summary>
        /// Параметры общих настроек
        /// </summary>
        ConfigDescription = 70,

        AnalogDescription = 71,
        /// <summary>
        /// Состояния аналоговых входов
        /// </summary>
        AnalogInputs = 72,

        ProtectVectors = 73,

        ProtectDescription = 74,

        DiscreteInputsEmul = 75,
        /// <summary>
        /// буфера BMRS
        /// </summary>
        LogicRam = 80,
        /// <summary>
        /// Listed before 84 but numbered 85. Values are set explicitly, so order is irrelevant.
        /// </summary>
        IGReset = 85,

        /// <summary>
        /// Команды управления страницей памяти тестирования реле
        /// </summary>
        TestRelayParams = 84,
        PrepareAnalogInputs = 86,
        /// <summary>
        /// время выполнения кода разными задачами DSP (задачи расчета по подстанции (ПУ или КУ))
        /// </summary>
        DspExecutingTimes = 87,
        InterruptsTime = 88,
        SwitchesBuffer = 90,
        SwitchesEmulationBuffer = 91,
        HardwareConfig = 96,
        VirtualBufferReady = 98,
        /// <summary>
        /// The write variant is 99, next to VirtualBufferReady at 98.
        /// </summary>
        VirtualBufferReadyToWrite = 99,
        /// <summary>
        /// Пусковые органы
        /// </summary>
        ProtectsAlarms = 100,
        Constant = 105,
        AclBuffer = 106,
        TempFlexLogicBuffer = 108,
        /// <summary>
        /// Cостояния режима "Авто"
        /// </summary>
        AutoTestMode = 109,
        BlockTest = 110,
        // идентификатор блока
        ArmIdentificator = 111,
        PermissionsMatrix = 112,
        CalculationResultBuffer = 114,
        GooseTest = 116,
        TerminalDocuments = 118,

        /// <summary>
        /// Cостояния входных сигналов mSv терминала
        /// </summary>
        SvStates = 119,

        /// <summary>
        /// Emulation blocks sit directly after their state blocks: 119/120, 123/124, 125/126.
        /// </summary>
        SvStatesEmulation = 120,

        /// <summary>
        /// входных сигналов nDSP терминала
        /// </summary>
        DspStates = 123,

        DspStatesEmulation = 124,

        /// <summary>
        /// входных сигналов nSSF терминала
        /// </summary>
        SsfStates = 125,

        SSFStatesEmulation = 126,

        /// <summary>
        /// Управление протоколом МЭК-103
        /// </summary>
        Iec103Master = 127,

        BitSwitchResourceBuffer = 132,

        /// <summary>
        /// Команда обновления прошивки плат интерфейсного модуля
        /// </summary>
        SoftwareUpdate = 134,

        TempBitLogicBuffer = 135,

        TempBitFlexLogicBuffer = 136,

        LogicRamFlex = 138,

        /// <summary>
        /// Cостояния параметров режима "Авто"
        /// </summary>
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

        /// <summary>
        /// Digital tranceiver blocks occupy 183..185.
        /// </summary>
        DigitalTranceiverBlock = 183,

        DigitalReceiverTest = 184,

        DigitalUpaskState = 185,
        LineInterfaceTerminalModeState = 186,
        /// <summary>
        /// Line interface test and state blocks occupy 186..192.
        /// </summary>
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

        SlowLogicSignalsBuffer = 44,

        DigitalControlModeState = 199,

        BlockStateDiagBuffer = 200,

        BlockExtStateBuffer = 201,

        /// <summary>
        /// The slow logic buffers are 175..177. Their sizes are at 179.
        /// </summary>
        BinarySlowLogicBuffer = 175,
        DoublePointSlowLogicBuffer = 176,
        AnalogSlowLogicBuffer = 177,
        /// <summary>
        /// состояние триггеров МЭК протокола
        /// </summary>
        BoolCPSignalsBuffer = 181,
        SlowLogicBufferSizes = 179,

        /// <summary>
        /// Transmitter and receiver command blocks for the two line interfaces occupy 202..205.
        /// </summary>
        FirstLineInterfaceTransmitterCommands = 202,

        SecondLineInterfaceTransmitterCommands = 203,

        FirstLineInterfaceReceiverCommands = 204,

        SecondLineInterfaceReceiverCommands = 205,

        /// <summary>
        /// Буфер проверок входного дискретного сигнала Вывода готовности
        /// </summary>
        OpControlWriteConfirmBuffer = 193,
    }
}
