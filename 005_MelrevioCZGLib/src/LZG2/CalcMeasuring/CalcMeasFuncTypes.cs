namespace Melrevio.CZGLib.LZG2.CalcMeasuring
{
    /// <summary>
    /// Перечисление типов входных функций расчётных измерений
    /// </summary>
    public enum CalcMeasFuncTypes
    {
        /// <summary>
        /// Нет такого функционального блока
        /// </summary>
        None = 0,

        /// <summary>
        /// Функция константы типа Float
        /// </summary>
        Float = 1,

        /// <summary>
        /// Функция расчётного измерения системного типа AnyChain
        /// </summary>
        AnyChain = 2,

        /// <summary>
        /// Функция расчётного измерения системного типа DCChain
        /// </summary>
        DCChain = 3,

        /// <summary>
        /// Функция расчётного измерения системного типа DVChain
        /// </summary>
        DVChain = 4,

        /// <summary>
        /// Функция расчётного измерения системного типа PhaseACChain или PhaseACChainIM
        /// </summary>
        PhaseACChain = 5,

        /// <summary>
        /// Функция расчётного измерения системного типа LinearACChain или LinearACChainIM
        /// </summary>
        LinearACChain = 6,

        /// <summary>
        /// Функция расчётного измерения системного типа PhaseAVChain
        /// или PhaseAVChainIM, PhaseAVChainUU
        /// </summary>
        PhaseAVChain = 7,

        /// <summary>
        /// Функция расчётного измерения системного типа LinearAVChain или LinearAVChainIM, LinearAVChainUU
        /// </summary>
        LinearAVChain = 8,

        /// <summary>
        /// Функция расчётного измерения системного типа Phase3CurrentChain или Phase3CurrentChainIM
        /// </summary>
        Phase3CurrentChain = 9,

        /// <summary>
        /// Функция расчётного измерения системного типа Linear3CurrentChain или Linear3CurrentChainIM
        /// </summary>
        Linear3CurrentChain = 10,

        /// <summary>
        /// Функция расчётного измерения системного типа Phase3VoltageChain или Phase3VoltageChainIU
        /// </summary>
        Phase3VoltageChain = 11,

        /// <summary>
        /// Функция расчётного измерения системного типа Linear3VoltageChain или Linear3VoltageChainIU
        /// </summary>
        Linear3VoltageChain = 12,

        /// <summary>
        /// Функция расчётного измерения типа дискретного входа
        /// </summary>
        DiscreteInput = 13,

        /// <summary>
        /// Функция расчётного измерения типа Результат расчёта
        /// </summary>
        CalcMeasure = 14,

        /// <summary>
        /// Функция расчётного измерения типа Защита
        /// </summary>
        Protect = 15,

        /// <summary>
        /// Функция расчётного измерения типа Клавиша защиты
        /// </summary>
        ProtectKey = 16,

        /// <summary>
        /// Функция расчётного измерения типа Сигнал ModbusClient
        /// (Согласно Ведомости ПО устройства связи.doc вариант был реализован в ПО терминала)
        /// </summary>
        ModbusClient = 17,

        /// <summary>
        /// Функция расчётного измерения типа Ключ ModbusClient
        /// </summary>
        ModbusKey = 18,

        /// <summary>
        /// Функция расчётного измерения типа Ключ
        /// </summary>
        Switch = 19,

        /// <summary>
        /// Функция расчётного измерения типа фазы ключа
        /// </summary>
        SwitchPhase = 20,

        /// <summary>
        /// Функция расчётного измерения типа Набор данных
        /// </summary>
        DataSet = 21,

        /// <summary>
        /// Функция расчётного измерения типа Таблица линеаризации
        /// </summary>
        TableLines = 22,

        /// <summary>
        /// Функция расчётного измерения типа Выражение
        /// </summary>
        Formula = 23,

        /// <summary>
        /// Функция расчётного измерения типа PhaseLinearACChain
        /// или PhaseLinearACChainIM
        /// </summary>
        PhaseLinearACChain = 24,

        /// <summary>
        /// Функция расчётного измерения типа AnyACChain или AnyACChainIM
        /// </summary>
        AnyACChain = 25,

        /// <summary>
        /// Функция расчётного измерения типа Phase3LinearVChain
        /// или Phase3LinVltChainIM or Phase3LinVltChainUU
        /// </summary>
        PhaseLinearAVChain = 26,

        /// <summary>
        /// Настройка расчётного измерения
        /// </summary>
        CalcMeaSetting = 27,

        /// <summary>
        /// Вход iec103
        /// </summary>
        Iec103Var = 28,

        /// <summary>
        /// Функция расчётного измерения типа Phase3PhaseLinearCurrentChain
        /// или Phase3PhaseLinearCurrentChainIM
        /// </summary>
        Phase3PhaseLinearCurrentChain = 29,

        /// <summary>
        /// Функция расчётного измерения типа Счётчик
        /// </summary>
        Counter = 30,

        /// <summary>
        /// Функция расчетного измерения типа Счетчик NCounter
        /// </summary>
        StepsCounter = 31,

        /// <summary>
        /// Функция расчетного измерения типа Защита уставка
        /// </summary>
        ProtectSetting = 32,

        /// <summary>
        /// Phase3PhaseLinearVoltageChain
        /// или Phase3PhaseLinearVoltageChainUU
        /// </summary>
        PhaseLinear3VoltageChain = 33,
        
        /// <summary>
        /// Вход сигнала дискретного входа с установкой значения по умолчанию
        /// </summary>
        DiscreteInputWithDefault = 34,
        
        /// <summary>
        /// Функция из матрицы с сигналом равным 1
        /// </summary>
        OutputMatrixOutputs = 35,

        /// <summary>
        /// Функция из матрицы с сигналом равным 0
        /// </summary>
        OutputMatrixOff = 36,

        /// <summary>
        /// Сигнал goose, присутствующий клиенте (есть ли достоверность)
        /// </summary>
        GooseIn = 37,

        /// <summary>
        /// Сигнал Пользовательской функции
        /// </summary>
        UserFunc = 38,

        /// <summary>
        /// Смена ключа
        /// </summary>
        SwitchEventNumber = 39,

        /// <summary>
        /// Сигнал IEC61850 MMS
        /// </summary>
        Iec61850MMSSignal = 40,

        /// <summary>
        /// Сигнал DDT
        /// </summary>
        DDTSensor = 41,

        /// <summary>
        /// Вход типа IEC61850PathForVarTable
        /// </summary>
        IEC61850PathForVarTable = 42,

        /// <summary>
        /// Вход для capacity IEC61850
        /// </summary>
        Bool = 43,

        /// <summary>
        /// Вход для Logic Binary Out
        /// </summary>
        CpLogicBinaryOut = 44,

        /// <summary>
        /// Вход для Logic Dbit Out
        /// </summary>
        CpLogicDbitOut = 45,

        /// <summary>
        /// Вход для CpLogicAnalogOut
        /// </summary>
        CpLogicAnalogOut = 46,

        /// <summary>
        /// Сигнал для Iec104
        /// </summary>
        SignalIec104 = 47,

        /// <summary>
        /// Команда для Iec104
        /// </summary>
        Iec104Command = 48,
        
        ///<summary>
        /// Ссылка на настройку
        ///</summary>      
        SettingType=49,

        // OutSA, OutSP, OutSAR, OutFlex, Number: compared on in CalcMeasServices.Variables.cs (GetCalcMeasVariablesByType, GetIndexesByValue)
        OutSA = 50,
        OutSP = 51,
        OutSAR = 52,
        OutFlex = 53,
        Number = 54,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        currentSimpleName,
        transRatio,
        voltageSimpleName
    }
}
