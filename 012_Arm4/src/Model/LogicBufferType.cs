namespace Arm4.Model
{
    /// <summary>
    /// Буфера терминала для логических сигналов. Все буфера имеют доступ только загрузка/выгрузка.
    /// Значения свойств DataSet соответствуют UST.
    /// </summary>
    public enum LogicBufferType
    {
        /// <summary>
        /// No explicit values follow None. Each member's number is its position, so inserting or
        /// reordering shifts every later value.
        /// </summary>
        None = 0,
        /// <summary>
        /// используется для сигналов входов релейного сигнала.
        /// </summary>
        Input,

        ///<summary>
        /// буфер формируется из «цифровых» выходов ПО защит и автоматик
        /// </summary>
        RecChain,

        /// <summary>
        /// буфер формируется из сигналов подтверждения выполнения команд.
        /// </summary>
        PIO,

        /// <summary>
        /// Внутренний буфер терминала используется для "физического" управления выходными реле.
        /// используется в вычисления FlexLogic
        /// </summary>
        Output,

        /// <summary>
        /// FlexLogic входной.
        /// Комплекс устройств дискретных входов ТЭОС, выполняющий дополнительную проверку (валидацию) входов прибора.
        /// </summary>
        InputDT,

        /// <summary>
        /// FlexLogic выходной.
        /// Комплекс устройств управления выходными реле ТЭОС
        /// </summary>
        OutputDT,

        /// <summary>
        /// буфер формируются по параметрам защит, автоматик и измерения устройств
        /// </summary>
        Temp,

        /// <summary>
        /// виртуальный «входной периферийный блок», формируется из основного двоичного буфера «входной»
        /// и контрольного двоичного буфера «входной_dt комплекса устройств дискретных входов»
        /// </summary>
        Matrix,

        /// <summary>
        /// выходной и входной регистры, встроенные в модули комплекса устройств управления выходными реле
        /// </summary>
        User,

        /// <summary>
        /// буфер содержит константы «Есть», «Нет», «Перезапуск»
        /// </summary>
        Constant,

        /// <summary>
        /// UST Блока FlexLogic. Любой используемый выходной направленный логический сигнал терминала имеет уникальный
        /// соответствующий номер из двоичного буфера блока FlexLogic «выходной», где его значение в том числе характеризует
        /// состояние управляемого выходного направленного реле во время работы
        /// </summary>
        UstLogicBuffer,

        /// <summary>
        /// Буфер с измерениями ПС
        /// </summary>
        MeasuringOrgansOutputs,

        /// <summary>
        /// буфер формируется из сигналов индикации готовности выходных реле, смены групп уставок и т.д.
        /// </summary>
        ServiceSignals,

        /// <summary>
        /// буфер формируется по настройкам времени защит и автоматик
        /// </summary>
        ProtectCalculatedOutputs,

        /// <summary>
        /// буфер формируется из сигналов маркеров кнопок управления и кнопок переключения маркерной подсветки
        /// </summary>
        KeyboardEvents,

        /// <summary>
        /// используется для управления состоянием триггеров блока FlexLogic
        /// </summary>
        NonvolatileElementsState,

        /// <summary>
        /// используется для управления состоянием универсальных триггеров блоков mnemo и FlexLogic
        /// </summary>
        MnemoSwitchesControl,

        /// <summary>
        /// шестнадцать сигналов, характеризующих выбор символов/мнемонической схемы для активных выключателей.
        /// </summary>
        VirtualBufferReady,

        /// <summary>
        /// используется для динамического управления сигналами FlexLogic, определяемыми параметрами настройки логики
        /// </summary>
        SettingsFlexLogicBuffer,

        /// <summary>
        /// внутренний буфер терминала используется при вычислениях FlexLogic.
        /// </summary>
        TempFlexLogicBuffer,

        /// <summary>
        /// хранит матрицы прав доступа по правам пользователей
        /// </summary>
        AccessMatrix,

        /// <summary>
        /// Буфер результатов РИ
        /// </summary>
        CalculationResultBuffer,

        /// <summary>
        /// Буфер свойств выбранных сигналов nSmv
        /// </summary>
        SmvInputProperties,

        /// <summary>
        /// Буфер состояний входных сигналов DSP
        /// </summary>
        DspStates,

        /// <summary>
        /// Буфер состояний входных сигналов SSF
        /// </summary>
        SsfStates,

        /// <summary>
        /// Буфер результатов ПКС
        /// </summary>
        BitSwitchResourceBuffer,

        /// <summary>
        /// Внутренний буфер дискретных сигналов терминала
        /// </summary>
        TempBitLogicBuffer,

        /// <summary>
        /// Внутренний двоичный буфер выходных сигналов логики терминала
        /// </summary>
        TempBitFlexLogicBuffer,

        /// <summary>
        /// Состояние триггеров блока FlexLogic Bit
        /// </summary>
        NonvolatileFlexElementsState,

        /// <summary>
        /// Буфер состояния групп уставок
        /// </summary>
        SettingGroupsBuffer,

        /// <summary>
        /// Приемник: Буфер состояния
        /// </summary>
        ReceiverStateBuffer,

        /// <summary>
        /// Передатчик: Буфер состояния
        /// </summary>
        TransmitterStateBuffer,

        /// <summary>
        /// Приемник: Буфер сигналов
        /// </summary>
        ReceiverSignalsBuffer,

        /// <summary>
        /// Передатчик: Буфер сигналов
        /// </summary>
        TransmitterSignalsBuffer,

        /// <summary>
        /// Приемник: Буфер дискретных сигналов
        /// </summary>
        ReceiverDigitalBuffer,

        /// <summary>
        /// Передатчик: Буфер дискретных сигналов
        /// </summary>
        TransmitterDigitalBuffer,

        /// <summary>
        /// Состояние 1-ой линейной интерфейсной платы
        /// </summary>
        FirstLineInterfaceStateBuffer,

        /// <summary>
        /// Состояние 2-ой линейной интерфейсной платы
        /// </summary>
        SecondLineInterfaceStateBuffer,

        /// <summary>
        /// Сигналы 1-го передатчика линейных интерфейсных плат
        /// </summary>
        FirstTransmitterLineInterfaceSignalsBuffer,

        /// <summary>
        /// Сигналы 2-го передатчика линейных интерфейсных плат
        /// </summary>
        SecondTransmitterLineInterfaceSignalsBuffer,

        /// <summary>
        /// Сигналы 1-го приемника линейных интерфейсных плат
        /// </summary>
        FirstReceiverLineInterfaceSignalsBuffer,

        /// <summary>
        /// Сигналы 2-го приемника линейных интерфейсных плат
        /// </summary>
        SecondReceiverLineInterfaceSignalsBuffer,

        /// <summary>
        /// состояние блока реализации дискретной составляющей логических функций устройства DPU
        /// </summary>
        DPU_StateLogicBuffer,

        /// <summary>
        /// Выходные сигналы блока реализации дискретной составляющей логических функций устройства DPU
        /// </summary>
        DPU_LogicBuffer,

        /// <summary>
        /// состояния автоматики повторного включения выключателей блока реализации дискретной составляющей логических функций устройства DPU
        /// </summary>
        DPU_StateAkBuffer,

        /// <summary>
        /// буфер управления блоком реализации дискретной составляющей логических функций устройства DPU
        /// </summary>
        DPU_RemoteControlBuffer,

        /// <summary>
        /// состояние блока реализации дискретной составляющей логических функций устройства DPU для флагов
        /// </summary>
        DPU_StateFlagBuffer,

        /// <summary>
        /// второй буфер состояний блока реализации дискретной составляющей логических функций устройства DPU для флагов
        /// </summary>
        DPU_StateFlagBufferTwo,

        /// <summary>
        /// измерения в тактах функций устройства DPU (буфер)
        /// </summary>
        DPU_MeasureIndicationBuffer,

        /// <summary>
        /// состояния диагностики блоков
        /// </summary>
        BlockSDtateDiagBuffer,

        /// <summary>
        /// буфер вывода состояний блоков
        /// </summary>
        BlockExtStateBuffer,
    }
}
