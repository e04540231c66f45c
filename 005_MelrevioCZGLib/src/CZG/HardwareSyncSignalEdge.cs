#region using


#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Ребро синхронизирующего сигнала (по множеству последовательно стоящих сигналов)
    /// </summary>
    public enum HardwareSyncSignalEdge {
        /// <summary>
        /// Отрицательное ребро
        /// </summary>
        Negative = 0,

        /// <summary>
        /// Положительное ребро
        /// </summary>
        Positive = 1,
    }
}
