namespace Melrevio.Registrator.TermainalRegistratorReader
{
    /// <summary>
    /// Виды типов группы событий
    /// </summary>
    public enum EventGroupTypes
    {
        /// <summary>
        /// События состояния ЦПУ
        /// </summary>
        StateDSP,

        /// <summary>
        /// События Имос
        /// </summary>
        IMOS,

        /// <summary>
        /// События ПРЦ
        /// </summary>
        Prc,

        /// <summary>
        /// События входных и выходных защит
        /// </summary>
        InOutProt,

        /// <summary>
        /// События матрицы выходов
        /// </summary>
        MatrixOut,

        /// <summary>
        /// События контроллера ССФ
        /// </summary>
        SSF,

        /// <summary>
        /// События контроллера расчетных измерений
        /// </summary>
        CalcMeas,

        /// <summary>
        /// События доступности входного каналов gseXML Goos-a
        /// </summary>
        GooseIn,

        /// <summary>
        /// События контроллера алгоритмов CpLogicBinaryOut
        /// </summary>
        CpLogicBinaryOut,

        /// <summary>
        /// События контроллера алгоритмов CpLogicDbitOut
        /// </summary>
        CpLogicDbitOut,

        /// <summary>
        /// События доступности ControlBlockREF_XmlIn
        /// </summary>
        GooseInDiag,

        /// <summary>
        /// Диагностика ведущего
        /// </summary>
        Ddt1,

        /// <summary>
        /// Диагностика ведомой системы
        /// </summary>
        Ddt2,

        /// <summary>
        /// Диагностика исполнительных блоков
        /// </summary>
        BlocksDiag,

        /// <summary>
        /// Ошибки исполнительных блоков
        /// </summary>
        BlocksErrors,

        /// <summary>
        /// Неуправляемые значения групп Goose In
        /// </summary>
        GooseInRaw,

        /// <summary>
        /// События доступности для протокола IEC 60870-5-103
        /// </summary>
        Iec60870_5_103,

        /// <summary>
        /// События доступности для протокола IEC 60870-5-104
        /// </summary>
        Iec60870_5_104
    }

    /// <summary>
    /// Состояние бита события
    /// </summary>
    public enum EventState
    {
        /// <summary>
        /// Промежуточное состояние
        /// </summary>
        Intermediate,

        /// <summary>
        /// Состояние "Выключен"
        /// </summary>
        Off,

        /// <summary>
        /// Состояние "Включен"
        /// </summary>
        On,

        /// <summary>
        /// Бит не функционирует
        /// </summary>
        Bad
    }

    /// <summary>
    /// Типы качества временной метки из спецификации МЭК 61850-8-1
    /// </summary>
    public enum QualityType
    {
        /// <summary>
        /// Достоверные данные
        /// </summary>
        GOOD = 0,
        /// <summary>
        /// Недостоверные
        /// </summary>
        INVALID = 1,
        /// <summary>
        /// Зарезервиовано
        /// </summary>
        RESERVED = 2,
        /// <summary>
        /// Вопрос
        /// </summary>
        QUESTIONABLE = 3
    }

    /// <summary>
    /// Типы слайсов
    /// </summary>
    public enum SliceType
    {
        /// <summary>
        /// Для битовых событий
        /// </summary>
        OneBit,
        /// <summary>
        /// Для двубитовых событий
        /// </summary>
        TwoBits,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        OnOff = 2
    }
}
