namespace Melrevio.CZGLib.CZG.Matrix {
    /// <summary>
    /// Значение выходного сигнала матрицы
    /// </summary>
    public enum CZGOffMatrixValue {

        /// <summary>
        /// Истинное
        /// </summary>
        True = 0,

        /// <summary>
        /// Ложное
        /// </summary>
        False = 1,

        /// <summary>
        /// 3-е сост. (не используется)
        /// </summary>
        ThirdState = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Off = 3,
        On = 4,
        Reset = 5,
        Set = 6,
        Toggle = 7,
        Unknown = 8,
        // Named by the configurator's views (031).
        ToCircuit = 9,
        NotFixation = 10,
        NotToCircuit = 11
    }
}
