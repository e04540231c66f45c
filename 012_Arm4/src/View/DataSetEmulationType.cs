namespace Arm4.View
{
    /// <summary>
    /// Emulated measurement source: IMOS or inputs.
    /// </summary>
    public enum DataSetEmulationType
    {
        /// <summary>
        /// Эмуляция сигналов измерения ИМОС
        /// </summary>
        Imos,
        /// <summary>
        /// Эмуляция сигналов измерения входов
        /// </summary>
        Inputs
    }
}
