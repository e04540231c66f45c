/*
 * Lists fifteen signal kinds plus NotSelected, stored in a byte, each with a Description attribute
 * holding its display text. It shares its name with the Hdr SignalType, so the namespace a file
 * imports decides which one it gets.
 */
using System.ComponentModel;

namespace Melrevio.CZGLib.CZG2.Inf
{
    /// <summary>
    /// Тип сигнала
    /// </summary>
    public enum SignalType : byte
    {
        /// <summary>
        /// NotSelected is 0 in both SignalType enums, the only member that keeps the same name and
        /// number in each.
        /// </summary>
        [Description("Не выбрано")]
        NotSelected = 0,
        [Description("Срабатывание пусковых органов")]
        Tripping = 1,
        [Description("Cрабатывание/пуск измерительных органов")]
        TrippingStarting = 2,
        [Description("Cрабатывание выходных реле")]
        OutputRelay = 3,
        [Description("Положение переключающих устройств РЗА")]
        SwitchingStatus = 4,
        [Description("Неисправности устройств (отдельных функций и обобщенный сигнал)")]
        DeviceFailure = 5,
        [Description("Неисправности внешних цепей, контролируемых устройствами РЗА")]
        FailureExternal = 6,
        /// <summary>
        /// Test is 7 here and 6 in the Hdr enum. A stored byte of 7 reads as Test here but as
        /// Blocking there.
        /// </summary>
        [Description("Режим тестирования устройства РЗА")]
        Test = 7,
        [Description("Ручной пуск")]
        ManualStart = 8,
        [Description("Положение высоковольтных выключателей")]
        StatusBreaker = 9,
        [Description("Готовность привода высоковольтного выключателя")]
        AvailabilityBreaker = 10,
        [Description("Неготовность привода высоковольтного выключателя")]
        NonAvailability = 11,
        [Description("Технологические датчики высоковольтных выключателей и оборудования (предупредительная сигнализация)")]
        SafetyAlarm = 12,
        [Description("Технологические датчики высоковольтных выключателей и оборудования (аварийная сигнализация)")]
        FaultSignaling = 13,
        [Description("Срабатывание измерительных органов")]
        Starting = 14,
        /// <summary>
        /// ProtectionOutage at 15 is the highest value here; the byte underlying type allows values
        /// up to 255.
        /// </summary>
        [Description("Отключение защитных")]
        ProtectionOutage = 15
    }
}
