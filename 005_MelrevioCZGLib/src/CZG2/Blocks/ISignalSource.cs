namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Источник сигнала.
    /// </summary>
    public interface ISignalSource
    {
        /// <summary>
        /// Идентификатор источника.
        /// </summary>
        string IdSource { get; }
        /// <summary>
        /// Имя источника.
        /// </summary>
        string SourceName { get; }
        /// <summary>
        /// Тип источника.
        /// </summary>
        SignalSourceType SourceType { get; }
        /// <summary>
        /// Номер.
        /// </summary>
        int NumberIndex { get; }
        /// <summary>
        /// Второй номер.
        /// </summary>
        int NumberIndex2 { get; }
        /// <summary>
        /// Создает идентификатор источника для цепи.
        /// </summary>
        string CreateCircuitIdSource(int sourceParam);
    }
}
