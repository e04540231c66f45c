using System;

namespace Arm4.View
{
    /// <summary>
    /// Набор свойств графика
    /// </summary>
    [Flags]
    public enum Property
    {
        /// <summary>
        /// Bit flags. MinX | MaxX is 3, and all six together are 0x3F.
        /// </summary>
        None = 0,
        /// <summary>
        /// Минимальная граница оси Х
        /// </summary>
        MinX = 1 << 0,
        /// <summary>
        /// Максимальная граница оси Х
        /// </summary>
        MaxX = 1 << 1,
        /// <summary>
        /// Минимальная граница по оси Y
        /// </summary>
        MinY = 1 << 2,
        /// <summary>
        /// Максимальная граница по оси Y
        /// </summary>
        MaxY = 1 << 3,
        /// <summary>
        /// виртуальный минимум-максимум диаграммы X
        /// </summary>
        PropNegX = 1 << 4,
        /// <summary>
        /// виртуальный минимум-максимум диаграммы Y
        /// </summary>
        PropNegY = 1 << 5
    }
}
