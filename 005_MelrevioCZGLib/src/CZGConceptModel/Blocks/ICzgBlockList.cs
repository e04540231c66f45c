using System.Collections.Generic;

namespace Melrevio.CZGLib.CZGConceptModel.Blocks
{
    /// <summary>
    /// Интерфейс списка блоков.
    /// </summary>
    public interface ICzgBlockList
    {
        /// <summary>
        /// Количество.
        /// </summary>
        int Count { get; }
        /// <summary>
        /// Блок по индексу.
        /// </summary>
        /// <param name="index">Индекс.</param>
        /// <returns>Блок или null, если не найден.</returns>
        ICzgBlock this[int index] { get; }
        /// <summary>
        /// Коллекция.
        /// </summary>
        IEnumerable<ICzgBlock> Items { get; }
    }
}
