using System;

namespace Melrevio.CZGLib.CZGConceptModel.Blocks
{
    /// <summary>
    /// Интерфейс цепи в блоке.
    /// </summary>
    public interface ICzgBlockCircuit
    {
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Индекс (абсолютный индекс цепи в блоке).
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Блок, которому принадлежит эта цепь.
        /// </summary>
        ICzgBlock Block { get; }
        /// <summary>
        /// Индекс выхода.
        /// </summary>
        int OutputIndex { get; }
        /// <summary>
        /// Индекс входа.
        /// </summary>
        int InputIndex { get; }
    }
}
