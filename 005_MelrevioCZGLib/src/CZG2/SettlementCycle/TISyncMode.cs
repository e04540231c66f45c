using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.LZG2;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    /// <summary>
    /// представляет функцию синхронизации ТИ для группы сигналов
    /// </summary>
    public enum TISyncMode : byte
    {
        /// <summary>
        /// The enum is byte-backed, with None as zero meaning no synchronization for the group.
        /// </summary>
        None,
        /// <summary>
        /// Усреднение
        /// </summary>
        averaging,
        /// <summary>
        /// По максимальному по модулю
        /// </summary>
        maximumAbs
    }
}
