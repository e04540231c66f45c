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
        DoubleFreqParallel = 3
    }
}
