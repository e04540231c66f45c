namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  ///   Тип логического входа
  /// </summary>
  public enum LogicBufferType
  {
    /// <summary>
    /// Values are explicit and contiguous up to 0x41; a new member takes 0x42 to avoid a collision.
    /// </summary>
    None = 0,
    /// <summary>
    ///   Тип входного логического входа
    /// </summary>
    Input = 1,
    /// <summary>
    ///   Тип логического входа для элементов цепочки приёма
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.ReceptionChainBuffer
    /// </summary>
    RecChain = 2,
    /// <summary>
    ///   Тип логического входа ПИО
    /// </summary>
    PIO = 3,
    /// <summary>
    ///   Тип логического входа для элементов матрицы выходных сигналов
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.MatrixRelayBuffer
    /// </summary>
    Output = 4,
    /// <summary>
    ///   Тип логического входа для элементов ДТ(входные)
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.DTInputBuffer
    /// </summary>
    InputDT = 5,
    /// <summary>
    ///   Тип логического входа для элементов ДТ(выходные)
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.DTOutputBuffer
    /// </summary>
    OutputDT = 6,
    /// <summary>
    ///   Тип логического входа временных сигналов
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.TempLogicBuffer
    /// </summary>
    Temp = 7,
    /// <summary>
    ///   Тип логического входа для элементов матрицы входных тг-сигналов
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.MatrixInputBuffer
    /// </summary>
    Matrix = 8,
    /// <summary>
    ///   Тип логического входа для пользовательских тг-сигналов
    ///   Выбор нужного сигнала осуществляется через свойство LogicScheme.UserLogicBuffer
    /// </summary>
    User = 0x09,

    /// <summary>
    /// Constant and UstLogicBuffer keep their numbers so the values after them are not shifted.
    /// </summary>
    Constant = 0x0A, //Заглушка, использования не имеет.
    UstLogicBuffer = 0x0B, // Заглушка, использования не имеет
    MeasuringOrgansOutputs = 0x0C, // Вход для выходов измерительных органов
    ServiceSignals = 0x0D, // Вход для сервсиных сигналов
    ProtectCalculatedOutputs = 0x0E, // Выходы измерительных органов
    KeyboardEvents = 0x0F, // Вход для событий клавиатуры
    NonvolatileElementsState = 0x10,
    MnemoSwitchesControl = 0x11, // Вход для сигналов управления мнемосхемными выключателями
    VirtualBufferReady = 0x12, // Вход для входов-выходов ПИО
    SettingsFlexLogicBuffer = 0x13, // Вход для плавающей логики с размещением в области БНУ
    TempFlexLogicBuffer = 0x14, // Вход для временных сигналов ПЛОади
    AccessMatrix = 0x15,
    CalculationResultBuffer = 0x16, // Вход для  буффера сигналов РасчетногоБлока
    SmvInputProperties = 0x17, // Вход буфера параметров микропроцессоров ввода СМВ
    DspStates = 0x18, // Вход буфера состояний ЦСП 
    SsfStates = 0x19, // Вход буфера состояний модуля ССФ
    BitSwitchResourceBuffer = 0x1A, // Вход для логических ресурсов битовых переключателей
    TempBitLogicBuffer = 0x1B, // Вход битового буфера временных сигналов
    TempBitFlexLogicBuffer = 0x1C, // Вход битового буфера временных сигналов ПЛОади
    NonvolatileFlexElementsState = 0x1D,
    SettingGroupsBuffer = 0x1E, // Вход для сигналов активных групп уставок
    ReceiverStateBuffer = 0x1F, // Вход СОСТОЯНИЯ ПРИЕМНИКОВ ПИО
    TransmitterStateBuffer = 0x20, // Вход СОСТОЯНИЯ ПЕРЕДАТЧИКОВ ПИО
    ReceiverSignalsBuffer = 0x21, // Вход ПРИНИМАЕМЫХ СИГНАЛОВ ПИО
    TransmitterSignalsBuffer = 0x22, // Вход ПЕРЕДАВАЕМЫХ СИГНАЛОВ ПИО
    SwitchingDevicesBuffer = 0x23, // Вход СОСТОЯНИЙ КОММУТАЦИОННЫХ АППАРАТОВ
    TransmitterDigitalBuffer = 0x24, // Вход ПЕРЕДАВАЕМЫХ ДИСКРЕТНЫХ СИГНАЛОВ ПИО
    ReceiverDigitalBuffer = 0x25, // Вход ПРИНИМАЕМЫХ ДИСКРЕТНЫХ СИГНАЛОВ ПИО
    InSignalsBuffer = 0x26, // Вход ВВОДИМЫХ СИГНАЛОВ ПИО
    SlowLogicBool = 0x27, // Вход нечетких сигналов дискретных быстрой логики
    SlowLogicDP = 0x28, // Вход нечетких сигналов ДП быстрой логики
    SlowLogicAnalog = 0x29, // Вход нечетких сигналов аналоговых быстрой логики
    ESwitchBuffer = 0x2A, // Вход нечетких сигналов с виртуального мнемосхемного выключателя
    LcdESwitchBuffer = 0x2B, // Вход нечетких сигналов с виртуального мнемосхемного выключателя ПТ840
    SignalsFromCP = 0x2C, // Вход для тг-сигналов подчиненных устройств
    FirstLineInterfaceStateBuffer = 0x2D, // Вход для состояния витой пары
    SecondLineInterfaceStateBuffer = 0x2E, // Вход для состояния оптического интерфейса
    FirstTransmitterLineInterfaceSignalsBuffer = 0x2F, // Вход для входных сигналов передачи витой пары
    SecondTransmitterLineInterfaceSignalsBuffer = 0x30, // Вход для входных сигналов передачи оптического интерфейса
    FirstReceiverLineInterfaceSignalsBuffer = 0x31, // Вход для входных сигналов приема витой пары
    SecondReceiverLineInterfaceSignalsBuffer = 0x32, // Вход для входных сигналов приема оптического интерфейса
    DPU_StateLogicBuffer = 0x33,
    DPU_LogicBuffer = 0x34,
    DPU_ReceiverSignalLogicBuffer = 0x35,
    DPU_TransmitterSignalLogicBuffer = 0x36,
    DPU_ReceiverDigSignalLogicBuffer = 0x37,
    DPU_TransmitterDigSignalLogicBuffer = 0x38,
    DPU_StateAkBuffer = 0x39,
    DPU_RemoteControlBuffer = 0x3A,
    DPU_StateFlagBuffer = 0x3B,
    DPU_StateFlagBufferTwo = 0x3C,
    DPU_MeasureIndicationBuffer = 0x3D, // Вход для индикации срабатывания измерительных органов ДЗЛ
    DPU_StateBlockRSZ = 0x3E, // Вход состояния блоков РЗ диф. защит в блоке
    InputDetectorState = 0x3F, // Вход для состояния детектора повреждений
    BlockStateDiagBuffer = 0x40, // Вход для состояния блоков релейной защиты(диагностичиские функции)
    BlockExtStateBuffer =0x41, // Вход для для сигналов новых блоков из сигналов Модификакции устройства \ Блоки расширения
    // named by 019 LogicEditor; only a name is known
    InputBufferEx = 66,
    OutputBufferEx = 67,
    SwitchBuffer = 68,
    TempBuffer = 69,
    Macrobuffer = 70,
    Parameter = 71,
    DtBuffer = 72,
    InputBufferExX = 73,
    OutputBufferExX = 74,
    TempBufferEx = 75,
    BOIMessages = 76,
    Variables = 77,
    OutputVariables = 78,
    OutputMessages = 79,
    ExternalModule = 80,
    ExternalModuleOut = 81,
    ExtensionVariables = 82,
    ExtensionTempBuffer = 83,
    SynchroVariables = 84,
    SynchroCounter = 85,
    RuntimeMessage = 86,
    ModeMessage = 87,
    ModulesMessages = 88,
    BOIVariables = 89,
    TempBoiVariables = 90,
    ReservedBuffer = 91,
    ExtBuffer = 92,
    DoutBuffer = 93,
    DinBuffer = 94,
    Tm5Buffer = 95,
    ExtInputBuffer = 96,
    MutedError = 97,
    Tm5TransitErrors = 98,
    SybenorBus2Errors = 99,
    SybenorBus3Errors = 100,
    NoCalcDac103 = 101,
    NoCalcNetworkVolt = 102,
    NoCalcPhaseVolt = 103,
    NoCalcSeqVolt = 104,
    NoCalcFreq = 105,
    NoCalcUcontrol = 106,
    PL2303_Errors = 107,
    SybenorBus5Errors = 108,
    SybenorBus7Errors = 109,
    SybenorBus6Errors = 110,
    SybenorBus8Errors = 111,
    NoCalcDac105 = 112,
    NoCalcDac102 = 113,
    NoCalcDac104 = 114,
    SybenorBusNI_SCPIErrors = 115,
    Dac101ErrohrsMask = 116,
    Dac101ExtErrohrsMask = 117,
    Dac101Aux3ErrohrsMask = 118,
    NoCalcFreq76 = 119,
    RealConstantBuffer = 120,
    FunctionBlockBuffer = 121,
    EthernetBuffer = 122,
    UserProgStat = 123,
    LogicConstant = 124,
    RCChain = 125,
    MeasuringOrgans = 126,
    VirtualReady = 127,
    MSCtoDAT = 128,
    MSCAlarm = 129,
    ProtectRGSInput = 130,
    SystDT = 131,
    UserDT = 132,
    ESwitchKeyButton = 133,
    LcdEswitchButton = 134,
    MAIN = 135,
    ONLY_GLOBAL = 136,
    SIGNALLING_05 = 137,
    TRIGGER_01 = 138,
    TRIGGER_02 = 139,
    FlexInputBuffer = 140,
    OscillographicControlInBuffer = 141,
    CommonOutputBuffer = 142,
    COMTRADEBuffer = 143,
    AlarmCOMTRADEBuffer = 144,
    InputEmulation = 145,
    ReceptionBuffer = 146,
    SwitchGroupReby = 147,
    SwitchKeybordBlockReby = 148,
    SwitchKeybordStopReby = 149,
    SwitchKeybordStartReby = 150,
    SwitchKeybordOscillographReby = 151,
    SwitchKeybordResetReby = 152,
    MatrixInputBuffer = 153,
    MatrixOutputBuffer = 154,
    TriggerSchemeReceptionBuffer = 155,
    TriggerSchemeOutputBuffer = 156,
    TriggerSchemeCOMTRADEBuffer = 157,
    INSBuffer = 158,
    INSRBuffer = 159,
    OscillographicControlOutBuffer = 160,
    IndicatorCombinationBuffer = 161,
    DKI3OutputBuffer = 162,
    SwitchKeybordСhoiceReby = 163,
    SwitchKeyboardIndicationEmulation = 164,
    OverloadCOMTRADEBuffer = 165,
    DevelopmentGroupOutput = 166,
    SwitchKeybordСhoiceEmulation = 167,
    SwitchKeybordBlockEmulation = 168,
    SwitchKeybordStopEmulation = 169,
    SwitchKeybordStartEmulation = 170,
    SwitchKeybordOscillographEmulation = 171,
    SwitchKeybordResetEmulation = 172,
    ExtendedInputBuffer1 = 173,
    ExtendedInputBuffer2 = 174,
    ExtendedInputBuffer3 = 175,
    ExtendedInputBuffer4 = 176,
    ExtendedOutputBuffer1 = 177,
    ExtendedOutputBuffer2 = 178,
    ExtendedOutputBuffer3 = 179,
    ExtendedOutputBuffer4 = 180,
    ExtendedFlagBuffer1 = 181,
    ExtendedFlagBuffer2 = 182,
    ExtendedFlagBuffer3 = 183,
    ExtendedFlagBuffer4 = 184,
    ExtendedFlagBuffer5 = 185,
    Program = 186,
    InputMatrix = 196,
    DiscreteLine = 198,
    DiscreteDLine = 199,
    AnalogLine = 200,
    // named by 011 LogicTestForm2 (discrete inputs of a subgroup / group, discrete outputs without / with zero); next free values
    DISubGroup = 201,
    DIGroup = 202,
    DOWithoutZero = 203,
    DOWithZero = 204,
  }
}
