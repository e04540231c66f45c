using System;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CZGLib.CZGConceptModel.Matrix
{
    /// <summary>
    /// Интерфейс ИМОСа
    /// </summary>
    public interface ICzgImos
    {
        /// <summary>
        /// Индекс (с одной позиции)
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Имя
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Использовать в маске терминала (*.off)
        /// </summary>
        bool UsedByOffMatrix { get; set; }
        /// <summary>
        /// Адрес (буквенный)
        /// </summary>
        string FSAddress { get; set; }
        /// <summary>
        /// Осциллограмма записывает входной сигнал ИМОСа.
        /// </summary>
        bool Oscillography { get; }
    }
}
