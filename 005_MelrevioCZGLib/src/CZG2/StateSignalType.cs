namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Тип сигнализации состояния.
    /// </summary>
    public enum StateSignalType
    {
        /// <summary>
        /// The values are explicit and may be stored or compared as integers, so they must not be
        /// renumbered.
        /// </summary>
        Info = 0,
        Warning = 1,
        External = 2
    }
}
