namespace Arm4.Model
{
    /// <summary>
    /// Logic buffer kinds, numbered to match the device. Members marked unused still reserve their
    /// numbers.
    /// </summary>
    public enum LogicBufferType
    {
        /// <summary>
        /// Не используется
        /// </summary>
        None = 0,
        /// <summary>
        /// Входы
        /// </summary>
        Input = 1,
        /// <summary>
        /// Пороговые органы
        /// </summary>
        RecChain = 2,
        /// <summary>
        /// ПИО
        /// </summary>
        PIO = 3,
        /// <summary>
        /// Команды ВЗ
        /// </summary>
        Output = 4,
        /// <summary>
        /// Не используется
        /// </summary>
        InputDT = 5,
        /// <summary>
        /// Не используется
        /// </summary>
        OutputDT = 6,
        /// <summary>
        /// Временные биты
        /// </summary>
        Temp = 7,
        /// <summary>
        /// Матрица
        /// </summary>
        Matrix = 8,
        /// <summary>
        /// Пользовательские функции
        /// </summary>
        User = 9,
        /// <summary>
        /// Константы(1/0)
        /// </summary>
        Constant = 10,
        /// <summary>
        /// Устройства пользовательской логики
        /// </summary>
        UstLogicBuffer = 11,
        /// <summary>
        /// Не используется
        /// </summary>
        MeasuringOrgansOutputs = 12,
        /// <summary>
        /// Сервисные сигналы
        /// </summary>
        ServiceSignals = 13,
        /// <summary>
        /// Не используется
        /// </summary>
        ProtectCalculatedOutputs = 14,   // Не используется 
        /// <summary>
        /// Не используется
        /// </summary>
        KeyboardEvents = 15,             // Не используется 
        /// <summary>
        /// Не используется
        /// </summary>
        NonvolatileElementsState = 16,   // Не используется 
        /// <summary>
        /// Не используется
        /// </summary>
        MnemoSwitchesControl = 17,       // Не используется 
        /// <summary>
        /// Готовность к действию
        /// </summary>
        VirtualBufferReady = 18,
        /// <summary>
        /// Values 19..30 continue without gaps. Keep the numbers even for unused entries.
        /// </summary>
        SettingsFlexLogicBuffer = 19,    // Не используется 
        TempFlexLogicBuffer = 20,
        AccessMatrix = 21,
        CalculationResultBuffer = 22,
        SmvInputProperties = 23,         // Не используется 
        DspStates = 24,
        SsfStates = 25,
        BitSwitchResourceBuffer = 26,
        TempBitLogicBuffer = 27,
        TempBitFlexLogicBuffer = 28,
        NonvolatileFlexElementsState = 29,
        SettingGroupsBuffer = 30,
        // -------------------------------------------------
        // Начало переменных DPU
        // -------------------------------------------------
        
        // Трансиверы 
        ReceiverStateBuffer = 31,
        /// <summary>
        /// Values 31..49 are the DPU block. Keep them contiguous.
        /// </summary>
        TransmitterStateBuffer = 32,
        ReceiverSignalsBuffer = 33,
        TransmitterSignalsBuffer = 34,
        ReceiverDigitalBuffer = 35,
        TransmitterDigitalBuffer = 36,
        // Простые интерфейсы
        FirstLineInterfaceStateBuffer = 37,
        SecondLineInterfaceStateBuffer = 38,
        FirstTransmitterLineInterfaceSignalsBuffer = 39,
        SecondTransmitterLineInterfaceSignalsBuffer = 40,
        FirstReceiverLineInterfaceSignalsBuffer = 41,
        SecondReceiverLineInterfaceSignalsBuffer = 42,
        
        DPU_StateLogicBuffer = 43,
        DPU_LogicBuffer = 44,
        DPU_StateAkBuffer = 45,
        DPU_RemoteControlBuffer = 46,
        DPU_StateFlagBuffer = 47,
        DPU_StateFlagBufferTwo = 48,
        DPU_MeasureIndicationBuffer = 49,

        /// <summary>
        /// Values 50 and 51 are block state buffers that follow the DPU range.
        /// </summary>
        BlockSDtateDiagBuffer = 50,       
        BlockExtStateBuffer = 51,
    }
}
