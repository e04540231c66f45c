using System.Collections.Generic;

namespace Melrevio.CZGLib.CZGConceptModel.Blocks
{
    /// <summary>
    /// Цифровой блок.
    /// </summary>
    public interface ICzgDigitalBlock : ICzgBlock
    {
        /// <summary>
        /// Количество цепей.
        /// </summary>
        int CircuitCount { get; }
        /// <summary>
        /// Цепь по индексу.
        /// </summary>
        /// <param name="index">Индекс цепи.</param>
        /// <returns>Цепь или нул, если индекс вне диапазона.</returns>
        ICzgBlockCircuit GetCircuit(int index);
        /// <summary>
        /// Список цепей.
        /// </summary>
        IEnumerable<ICzgBlockCircuit> Circuits { get; }
    }
}
