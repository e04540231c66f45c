namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Тип блока
    /// </summary>
    public enum BlockType
    {
        /// <summary>
        /// Реальный блок
        /// </summary>
        Real = 0,

        /// <summary>
        /// Виртуальный блок
        /// </summary>
        Virtual = 1,

        /// <summary>
        /// Логический блок
        /// </summary>
        Logical = 2,

        /// <summary>
        /// Аналоговый блок
        /// </summary>
        ADC = 3
    }
}
