namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Способ передачи.
    /// </summary>
    public enum TransferMethod
    {
        /// <summary>
        /// The explicit values may be stored numerically. None, at zero, is the default.
        /// </summary>
        None = 0,
        SingleFreq = 1,
        DoubleFreqSerial = 2,
        DoubleFreqParallel = 3,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        DoubleFrequencyProtectionChannel = 4,
        DoubleFrequencyTelemechanicChannel = 5
    }
}
