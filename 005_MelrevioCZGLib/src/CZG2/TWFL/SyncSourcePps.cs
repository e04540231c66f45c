using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using MementoMaster;

namespace Melrevio.CZGLib.CZG2.TWFL
{
    /// <summary>
    /// Интерфейс сигнла синхронизации.
    /// </summary>
    public enum SyncSourcePps
    {
        /// <summary>
        /// None is zero and is the default, meaning there is no PPS source.
        /// </summary>
        None,
        /// <summary>
        /// GPS
        /// </summary>
        GPS
    }
}
