using System;

namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Server
{
    /// <summary>
    /// Сигнал, передаваемый клиенту.
    /// </summary>
    public interface IClientSignal
    {
        /// <summary>
        /// Индекс.
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Описание сигнала.
        /// </summary>
        string SignalDescription { get; }
        /// <summary>
        /// Сигнал.
        /// </summary>
        object Signal { get; }
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Имя изменено.
        /// </summary>
        bool NameIsChanged { get; }
        /// <summary>
        /// Тип сигнала.
        /// </summary>
        Type SignalType { get; }
    }
}
