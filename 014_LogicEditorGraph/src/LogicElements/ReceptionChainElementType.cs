namespace LogicEditor.Graph.LogicElements
{
  /// <summary>
  /// Типы элементов цепочки приема логической схемы
  /// </summary>
  public enum ReceptionChainElementType
  {
    /// <summary>
    /// Values are explicit and contiguous from 0 to 56; a new member continues at 57.
    /// </summary>
    Reception = 0,	// - сигналы из области цепочки приёма
    MatrixOutput = 1,	// - входные элементы матрицы выходных реле
    ProtectInOut = 2,	// - входные и выходные элементы ПИО
    UserBuffer = 3,	// - пользовательские сигналы цепочки приёма
    MeasuringOrgansOutputs = 4,	// - выходы измерительных органов
    ServiceSignals = 5,	// - входы сервисных сигналов
    KeyboardEvents = 6,	// - входы сигналов кнопок
    MnemoSwitchesControl = 7, // - входные элементы управления мнемосхемными выключателями
    ResourceOfSwitches = 8, // - входы сигналов битовых ключей
    VirtualBufferReady = 9, // - входы входных-выходных сингалов ПИО
    FlexMatrixOutput = 10,	// - входные элементы матрицы плавающих выходных реле
    AccessMatrixOutput = 11, // - входыне элементы матрицы инвертрованного логического доступа ПВЗ
    CalculationResultBuffer = 12, // - входы сингалов буфера расчетных сигналов Расчетного Блока
    SmvInputProperties = 13, // - входные элементы буфера параметров входов микросхем считывания СМВ
    DspStates = 14, // - входные элементы буфера состояний ЦСП
    SsfStates = 15, // - входные элементы буфера состояний модуля ССФ
    SettingGroupsBuffer = 16, // - входы сигналов групп уставок
    RecieverStates = 17,	// - входы состояний приемников ПИО
    TransmitterStates = 18,	// - входы состояний передатчиков ПИО
    RecieverSignalsBuffer = 19,	// - входы принимаемых сигналов ПИО
    TransmitterSignalsBuffer = 20,	// - входы передаваемых сигналов ПИО
    CpuSvInputProperties = 21, // - входные элементы буфера параметров входов микросхем считывания СВ
    // Дополнения по ПИО МП11
    // Добавлены: ProtectLogicBlockType.SwitchingDevices
    // 				   ProtectLogicBlockType.DigitalInput
    // 				   ProtectLogicBlockType.DigitalOutput
    SwitchingDevices = 22,	// - входы по состоянию коммутационных аппаратов
    DigitalReceivingSignals = 23,	// - входы принимаемых дискретных сигналов ПИО
    DigitalTransmittingSignals = 24,	// - входы передаваемх дискретных сигналов ПИО
    FaultLocationBlock = 25, // - входы Блока местоопределения
    SlowLogicInputs = 26,	// - выходы слабой логики для сильной входные сигналы слабой логики
    ESwitckKeySignals = 27, // - входные элементы ключей виртуального переключателя           
    LcdESwitckKeySignals = 28, // - входные элементы ключей виртуального ключа
    SignalsFromCP = 29,	// - сигналы логики вех несущих функции серверов
    SettlementCycleBuffer = 30,	// - сигналы расчетного блока принадлежащего циклу
    LineInterface1States = 31, // состояние витой пары аппаратуры ИАС
    LineInterface2States = 32, // состояние оптического интерфейса аппаратуры ИАС
    TransmitterSignalInterface1Buffer = 33, // сигналы передачи витой пары аппаратуры ИАС 
    TransmitterSignalInterface2Buffer = 34, // сигналы передачи оптического интерфейса аппаратуры ИАС
    ReceiverSignalInterface1Buffer = 35, // сигналы приема витой пары аппаратуры ИАС 
    ReceiverSignalInterface2Buffer = 36, // сигналы приема оптического интерфейса аппаратуры ИАС
    DigitalProtectStates = 37, // состояния цифровых защит дифференциального блока
    DPU_StateLogicBuffer = 38, // для состояний устройств ДПУ
    DPU_LogicBuffer = 39, // для логических сигналов ДПУ
    DPU_ReceiverSignalLogicBuffer = 40, // для сигналов приема ДПУ
    DPU_TransmitterSignalLogicBuffer = 41, // для сигналов передачи ДПУ
    DPU_ReceiverDigSignalLogicBuffer = 42, // дискретные сигналы приема ДПУ
    DPU_TransmitterDigSignalLogicBuffer = 43, // дискретные сигналы передачи ДПУ
    DPU_StateAkBuffer = 44, // состояния автоматов контроля ДПУ
    DPU_RemoteControlBuffer = 45, // сигналы дистанционного управления ДПУ
    DPU_StateFlagBuffer = 46, // сигналы срабатывания фазной РЗ ДПУ
    DPU_StateFlagBufferTwo = 47, // сигналы срабатывания фазной РЗ ДПУ_Д
    DPU_MeasureIndicationBuffer = 48, // сигналы индикации срабатывания измерительных органов ДЗЛ
    DPU_RemoteControlBufferTwo = 49, // сигналы дистанционного управления ДПУ_Д
    DPU_StateBlockRSZ = 50, // входы состояния блоков РЗ диф. защит в блоке
           
    InputDetectorState = 51, // Входы для состояния детектора повреждений                                                                       
    /// <summary>
    /// The operational-control elements assign these values to ReceptionChainElement in their
    /// constructors.
    /// </summary>
    OpCtrlMatrix = 52, // Элемент матрицы в схеме оперативного управления
    OpCtrlVirtualKey = 53, // Элемент виртуальной кнопки в схеме оперативного управления
    OpCtrlVariable = 54, // Элемент переменной в схеме оперативного управления
    BlockStateDiagBuffer = 55, // Входы для состояния блоков релейной защиты (диагностичиские функции)
    BlockExtStateBuffer = 56,
    // named by 019 LogicEditor; only a name is known
    ProtectOutput = 57,
    RGS = 58,
    UPO = 59,
    GeneralSettings = 60,
    MO = 61,
    MSCIndication = 62,
    MSCAlarm = 63,
    SettingsOutput = 64,
    TimeSynchronizationOutput = 65,
    SwitchResourceReceiving = 66,
    TimeSynchronizationInput = 67,
    OscillographStartInput = 68,
    SettingsGroupChangingFlagOutput = 69,
    ErrorOfGeneralFunctioningFlag = 70,
    AlarmOnFlag = 71,
    ActivationFunctionOutput = 72,
    SettingsGroupChangingFlagInput = 73,
    SettingsGroupChangingOutput = 74,
    KeyOnPanelBlock = 75,
    KeyOnPanelStop = 76,
    KeyOnPanelStart = 77,
    KeyOnPanelOscillograph = 78,
    KeyOnPanelReset = 79,
    MatrixInputs = 80,
    TriggerSchemeFlagInput = 81,
    TriggerSchemeFlagOutput = 82,
    TriggerSchemeFlag = 83,
    TurnOffIndication = 84,
    IndicatorSB = 85,
    IndicatorSR = 86,
    OscillographStart = 87,
    IndicatorCombination = 88,
    DKI3Onotputs = 89,
    KeyOnPanelChoice = 90,
    KeyOnPanelIndication = 91,
    OveloadInputFlag = 92,
    DefenceFlagModuleOut = 93,
    KeypadKeyChoice = 94,
    KeypadKeyBlock = 95,
    KeypadKeyStop = 96,
    KeypadKeyStart = 97,
    KeypadKeyOscillograph = 98,
    KeypadKeyReset = 99,
    ExtendedInput1 = 100,
    ExtendedInput2 = 101,
    ExtendedInput3 = 102,
    ExtendedInput4 = 103,
    ExtendedOutput1 = 104,
    ExtendedOutput2 = 105,
    ExtendedOutput3 = 106,
    ExtendedOutput4 = 107,
    ExtendedFlag1 = 108,
    ExtendedFlag2 = 109,
    ExtendedFlag3 = 110,
    ExtendedFlag4 = 111,
    ExtendedFlag5 = 112,
    EnabledRedefine = 113,
    FlexLogicOut = 114,
    Chain = 115,
    ChainMatrix = 116,
    RxKTS = 117,
    SwitchKeys = 118,
    MeasSOutputsMatrix = 119,
    ВычисляемыеВеличины = 120,
    ReceptionChainFP = 121,
    ReceptionChainActiveSetting = 122,
    ReceptionState = 123,
    TransmitterReceptionState = 124,
    ReceptionSignals = 125,
    TransmitterReceptionSignals = 126,
    SwitchControls = 127,
    D2ReceptionSignals = 128,
    D2TransmissionSignals = 129,
    MatrixFlSignals = 130,
    SignalLcdEckAddress = 131,
    SignalLcdEckConsole = 132,
    ErrorSignals = 133,
    ErrorTransmitterSignals = 134,
    ProtectState = 135,
    ErrorReceptionSignals = 136,
    ErrorTransmissionSignals = 137,
    ErrorD2TransmissionSignals = 138,
    ErrorD2ReceptionSignals = 139,
    FaultStateLamp = 140,
    // named by 031's logic views (LogicView2, LogicViewFP)
    BricksSensor2 = 141, // входы блока датчиков 2
    EckBufferReadyBits = 142, // биты готовности буфера ЭЦК
    EckRegBits = 143, // биты регистрации ЭЦК
    KEV = 144,
    LocRem = 145, // местное/дистанционное управление
    ROMGS = 146,
    ReceivedServices = 147, // принимаемые служебные сигналы
    TransmittedServices = 148, // передаваемые служебные сигналы
    Vx = 149, // виртуальные входы
    БИ = 150, // блок индикации
    БуферРегистрации_вер4_5 = 151, // буфер регистрации (версия 4.5)
    ВходыDIUDPFP = 152,
    ВходыDIUPFP = 153,
    ВыходыDIUDPFP = 154,
    ВыходыDIUPFP = 155,
    ЗащитаКанала1 = 156, // второй буфер служебных сигналов приёмника (функция АПВ)
    ИзмеренияСтанции2 = 157,
    ИзмеренияУСТП = 158,
    ЛюдиИмеющиеДоступКматрице = 159,
    ПродолжительнаяПротектора2 = 160,
    ПротекторДвухчастотныхРазногабаритныхМультиРеле = 161,
    СлужебныеИзмеренияDIUPFP = 162,
    СлужебныеИзмеренияУПАСКПФП = 163, // первый буфер служебных сигналов приёмника
    ЭЦ = 164,
  };
}
