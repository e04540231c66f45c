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
  };
}
