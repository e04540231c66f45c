namespace Melrevio.CZGLib.CZG2.Protocols.Iec104Client
{
    /// <summary>
    /// Сигнал клиента МЭК-104.
    /// </summary>
    public interface IIec104ClientSignal
    {
        /// <summary>
        /// Сервер, от которого принимается сигнал.
        /// </summary>
        CzgIec104ClientServer Server { get; }
        /// <summary>
        /// Индекс в дискретных сигналах.
        /// </summary>
        int IndexInDiscreteSignal { get; }
        /// <summary>
        /// Тип сигнала.
        /// </summary>
        SignalType SignalType { get; }
    }
}
