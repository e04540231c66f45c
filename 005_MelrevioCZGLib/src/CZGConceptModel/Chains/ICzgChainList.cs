using System.Collections.Generic;

namespace Melrevio.CZGLib.CZGConceptModel.Chains
{
    /// <summary>
    /// Интерфейс списка каналов.
    /// </summary>
    public interface ICZGChainList
    {
        /// <summary>
        /// Количество каналов.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Канал по индексу.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <returns>Канал или null, если индекс вне диапазона.</returns>
        ICzgChain this[int index] { get; }
        /// <summary>
        /// Коллекция каналов.
        /// </summary>
        IEnumerable<ICzgChain> Items { get; }
    }
}
