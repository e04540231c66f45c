namespace Melrevio.CZGLib.LZG2
{
    /// <summary>
    /// Перечисление буферов ЛС из заголовка секции 
    /// (для сегментов /h не равных /h/LOGIC)
    /// </summary>
    public enum LzgLogicBufferType
    {
        /// <summary>
        /// Входы ЛС
        /// </summary>
        LogicInputs = 0,

        /// <summary>
        /// Дискретные входы зап/откл (PGRC)
        /// </summary>
        DiscretInputs = 1,

        /// <summary>
        /// Входы и выходы защит
        /// </summary>
        ProtectsIOs = 2,

        /// <summary>
        /// Выходы ЛС
        /// </summary>
        LogicOutputs = 3,

        /// <summary>
        /// Уставки ЛС
        /// </summary>
        LogicSettings = 4,

        /// <summary>
        /// Выходы МУ
        /// </summary>
        OutputMU = 5,

        /// <summary>
        /// Временная логика
        /// </summary>
        TempLogic = 6,

        /// <summary>
        /// Выходы матрицы
        /// </summary>
        MatrixOutputs = 7,

        /// <summary>
        /// Служебные биты
        /// </summary>
        ServiceBuffer = 8,

        /// <summary>
        /// Константные биты
        /// </summary>
        BitsConst = 9,

        /// <summary>
        /// События клавиатуры
        /// </summary>
        KeybEvents = 10,

        /// <summary>
        /// Буфер для работы через ОЗУ
        /// </summary>
        RamBuffer = 11,

        /// <summary>
        /// Буфер ключей на выключателях
        /// </summary>
        SwitchBuffer = 12,

        /// <summary>
        /// Признаки достоверности входов ЛС
        /// </summary>
        FlagsValidInputs = 13,
        
        /// <summary>
        /// Входные сигналы для ЛС без учёта маски
        /// </summary>
        LogicInputsWithoutMask = 14,

        /// <summary>
        /// Уставки блока "Гибкая логика" /LOGIC/FlexLogicSettings=800
        /// </summary>
        FlexLogicSettings = 15,

        /// <summary>
        /// Временные переменные блока "Гибкая логика" /LOGIC/FlexLogicTempVars=900
        /// </summary>
        FlexLogicTempVars = 16,

        /// <summary>
        /// Биты, сформированные матрицей доступа (панельное исполнение)
        /// </summary>
        AccessMatrixOutputs = 17,

        /// <summary>
        /// Буфер для хранения результатов функций расчетных измерений
        /// </summary>
        CalculationResultBuffer = 18,

        /// <summary>
        /// Буфер свойств ЛС подписок SMV
        /// </summary>
        SmvInputPropertiesBuffer = 19,

        /// <summary>
        /// Буфер для расчётных ключей
        /// </summary>
        SwitchResourceBuffer = 22,

        //Буфер устройств на выключателях
        SwitchDevicesBuffer = 31,

        /// <summary>
        /// Битовый буфер состояния логики ДПУ
        /// </summary>
        DPU_StateLogicBuffer = 42,

        /// <summary>
        /// Битовый буфер ДПУ
        /// </summary>
        DPU_LogicBuffer = 43,

        /// <summary>
        /// Битовый буфер состояния АК для ДПУ 
        /// </summary>
        DPU_StateAkBuffer = 44,

        /// <summary>
        /// Битовый буфер синхронной дистанционной команды для ДПУ 
        /// </summary>
        DPU_RemoteControlBuffer = 45,

        /// <summary>
        /// Битовый буфер флагов состояния ДПУ
        /// </summary>
        DPU_StateFlagBuffer = 46,

        /// <summary>
        /// Битовый буфер измеренных параметров ДПУ
        /// </summary>
        DPU_MeasureIndicationBuffer = 47,

        /// <summary>
        /// These values follow 47 with gaps; 20, 21, 23 to 30 and 32 to 41 are not members.
        /// </summary>
        BlockStateDiagBuffer = 49,
        BlockExtStateBuffer = 50        
    }
}
