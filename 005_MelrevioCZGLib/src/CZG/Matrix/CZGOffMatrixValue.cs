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
        ThirdState = 2
    }
}
