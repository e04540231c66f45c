/*
 * Lists signal kinds 0 to 12, stored in a byte. Each carries a System.ComponentModel Description
 * attribute with its display text.
 */
using System.ComponentModel;

namespace Melrevio.CZGLib.CZG2.Hdr
{
    /// <summary>
    /// Тип сигнала
    /// </summary>
    public enum SignalType : byte
    {
        [Description("Не выбрано")]
        NotSelected = 0,
        [Description("Пуск/Возврат")]
        StartReturn = 1,
        [Description("Срабатывание/Возврат")]
        TrigerReturn = 2,
        [Description("Введено/выведено")]
        AddedRemoved = 3,
        [Description("Включение/Отключение")]
        OnOff = 4,
        /// <summary>
        /// ManualStart is 5 here but 8 in the Inf SignalType enum of the same name, so values must
        /// not be carried between the two by number.
        /// </summary>
        [Description("Ручной пуск")]
        ManualStart = 5,
        [Description("Тест")]
        Test = 6,
        [Description("Блокировка")]
        Blocking = 7,
        [Description("Self-diagnosis")]
        SelfDiagnosis = 8,
        [Description("Неисправность")]
        Fault = 9,
        [Description("Авария")]
        Failure = 10,
        [Description("Предупреждение")]
        Warning = 11,
        [Description("Разрешено/Блокировано")]
        AllowedBlocked = 12
    }
}
