#region using


#endregion

namespace Melrevio.CZGLib.CZG {
    /// <summary>
    /// Индекс COM-порта
    /// </summary>
    public enum COMPortIndex {
        /// <summary>
        /// Порт COM1
        /// </summary>
        COM1 = 0,

        /// <summary>
        /// Порт COM2
        /// </summary>
        COM2 = 1
    }
}
