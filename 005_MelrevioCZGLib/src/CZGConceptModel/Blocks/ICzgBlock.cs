using System;

namespace Melrevio.CZGLib.CZGConceptModel.Blocks
{
    /// <summary>
    /// Интерфейс блока конфигурации.
    /// </summary>
    public interface ICzgBlock
    {
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Имя блока в LZG2.
        /// </summary>
        string LzgName { get; }
        /// <summary>
        /// Индекс.
        /// </summary>
        int Index { get; }
    }
}
