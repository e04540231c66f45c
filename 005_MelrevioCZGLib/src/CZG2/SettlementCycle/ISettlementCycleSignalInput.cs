using static IEC61850.CidEnums;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// Интерфейс описывает основные параметры подготовки сигнала (не сигнала в расчетном цикле!)
    /// </summary>
    public interface ISettlementCycleSignalInput
    {
        /// <summary>
        /// The name under which this prepared signal appears as a settlement cycle input.
        /// </summary>
        string SettlementCycleInputName { get; }
        /// <summary>
        /// Типа подготавливаемого сигнала (IEC.CidEnum). Ему же соответствует и тип принимаемого сигнала 
        /// (IEC.CidEnum::fромSignalToSlSignalType)
        /// </summary>
        TypeSignal SettlementCycleTypeSignal { get; }
    }
}
