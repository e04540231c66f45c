namespace Arm4.View
{
    /// <summary>
    /// Type of a scheme signal: bool, double-point or float.
    /// </summary>
    public enum SchemeSignalType
    {
        /// <summary>
        /// Логический тип
        /// </summary>
        @bool,
        /// <summary>
        /// Двухпозиционный тип
        /// </summary>
        dp,
        /// <summary>
        /// Вещественное число
        /// </summary>
        @float
    }
}
