using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
using static IEC61850.CidEnums;
using MementoMaster;
using Melrevio.CZGLib.Helpers;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Класс сигнала в расчетном цикле: сигнализация и измерения аналоговых величин
    /// </summary>
    public enum CycleSignalClass
    {
        //Сигнализация (binary output control)
        Signalization,
        //Измерения аналоговых величин (analog output setpoint command)
        Measurements,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Telealarm
    }

    /// <summary>
    /// Тип сигнала в расчетном цикле: принимаемый ИМОС'ом и рассчитываемый.
    /// </summary>
    public enum CycleSignalType
    {
        /// <summary>
        /// Принимаемые ИМОС'ом сигналы
        /// </summary>
        Receiving,
        /// <summary>
        /// Рассчитываемые сигналы
        /// </summary>
        Calculated,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Main
    }

    /// <summary>
    /// 0 - Неверный сигнал (иконка «песочные часы» при настройке расчетного цикла)
    /// 1 - «Отказ источника» (иконка «песочные часы» + крест на черном фоне) (подмена источника)
    /// 2 - «Плохое качество» (иконка «молния» на желтом фоне)
    /// 3 - «Состояние 0» (иконка «0 (ноль)» на белом фоне)
    /// 4 - «Недостоверность 0» (иконка «0 (ноль)» на белом фоне + серый бланк)
    /// 5 - «Состояние 1» (иконка «1 (единица)» на белом фоне)
    /// 6 - «Недостоверность 1» (иконка «1 (единица)» на белом фоне + серый бланк)
    /// 7 - «Состояние 2» (иконка «2 (двоичка)» на белом фоне)
    /// 8 - «Недостоверность 2» (иконка «2 (двоичка)» на белом фоне + серый бланк)
    /// 9 - Регистрация последнего достоверного состояния
    /// 10 - Задание уставки состояния
    /// 11 - Ручная задание состояния
    /// 12 - «Вне диапазона» (Только для аналоговых сигналов)
    /// 13 - «Отсутствие изменения значения за период» (Только для аналоговых сигналов)
    /// 14 - «Разница между комплектами» (Только для аналоговых сигналов)
    /// </summary>
    public enum CycleSignalsImosType
    {
        /// <summary>
        /// The implicit positions 0–14 match the numbered list in the summary above, so the order
        /// must stay aligned with it. The last three apply only to analog signals.
        /// </summary>
        InvalidSignal,
        SourceFailure,
        PoorQuality,
        Status0,
        Inauthenticity0,
        Status1,
        Inauthenticity1,
        Status2,
        Inauthenticity2,
        RecordingLastValidState,
        SettingPresetState,
        ManualStateSetting,
        OutOfRange,
        NoChangeInValue,
        /// <summary>
        /// This is value 14. Any new entry must also be added to the numbered summary list.
        /// </summary>
        DifferenceBetweenSets,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        CurrentCtl,
        GenerationOsc,
        StartCtl,
        VoltageCtl
    }
}
