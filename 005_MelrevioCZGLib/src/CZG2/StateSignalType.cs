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
        External = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        ExternalSignalization = 3,
        Informational = 4,
        WarningSignalization = 5
    }
}
