using System.Collections.Generic;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Выход датчика.
    /// </summary>
    public interface ICzgSensorOutput2
    {
        /// <summary>
        /// Имя.
        /// </summary>
        string Name { get; set; }
        /// <summary>
        /// Датчик, которому принадлежит выход.
        /// </summary>
        CzgSensorBlock2 Sensor { get; set; }
        /// <summary>
        /// Диапазоны.
        /// </summary>
        IList<LzgSensorOutputDiapason> Diapasons { get; }
        /// <summary>
        /// Индекс.
        /// </summary>
        int Index { get; }
        /// <summary>
        /// Выход датчика в LZG2.
        /// </summary>
        LzgSensorOutput2 LzgSensorOutput { get; set; }
        /// <summary>
        /// Путь к выходу.
        /// </summary>
        string GetPath();
    }
}
