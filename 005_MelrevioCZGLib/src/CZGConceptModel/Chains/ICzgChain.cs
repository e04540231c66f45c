using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZGConceptModel.Chains
{
    /// <summary>
    /// Интерфейс канала
    /// </summary>
    public interface ICzgChain
    {
        /// <summary>
        /// Индекс канала (с одной позиции)
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Имя канала
        /// </summary>
        string Name { get; }
        /// <summary>
        /// Вычислительное устройство
        /// Осциллограмма записывает данные входного сигнала канала.
        /// </summary>
        bool Oscillography { get; }

        /// <summary>
        /// Тип блока датчика для маркировки (*.vgd)
        /// </summary>
        SensorInputType SensorInputType { get; }
        /// <summary>
        /// Значения сигнала на входе (для гармонического сигнала)
        /// </summary>
        double SensorInputValue { get; }
        /// <summary>
        /// Значения сигнала на выходе (для гармонического сигнала)
        /// </summary>
        double SensorOutputValue { get; }
    }
}
