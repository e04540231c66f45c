using System;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Информация о сигнализации состояния.
    /// </summary>
    public interface IStateSignal
    {
        /// <summary>
        /// Получает имя сигнализации состояния.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Используется в логике.
        /// </summary>
        bool UseInLogic { get; set; }
        /// <summary>
        /// Идентификатор.
        /// </summary>
        int Id { get; set; }
        /// <summary>
        /// Данные для IMoS.
        /// </summary>
        bool IsCustomParams { get; set; }
        /// <summary>
        /// Вид сигнализации.
        /// </summary>
        int Type { get; set; }
        /// <summary>
        /// Фиксация.
        /// </summary>
        bool Fixation { get; set; }
        /// <summary>
        /// Тип.
        /// </summary>
        StateSignalType StateSignalType { get; }
    }
}
