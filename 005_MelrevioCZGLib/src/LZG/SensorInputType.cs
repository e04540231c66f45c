namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// Starts at 0, unlike ChainInputType where Voltage is 1; do not convert between the two by
    /// casting.
    /// </summary>
    public enum SensorInputType
    {
        /// <summary>
        /// -1 marks no type.
        /// </summary>
        None = -1,
        Voltage = 0,
        Current = 1,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        InputCurrent = 2,
        // Named by the configurator's views (031).
        InputA = 3,
        InputB = 4,
        ADC = 5,
        Switch = 6,
        Tc = 7,
        Tn = 8
    }
}
