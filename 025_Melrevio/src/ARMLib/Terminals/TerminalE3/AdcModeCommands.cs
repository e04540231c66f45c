namespace Melrevio.ARMLib.Terminals.TerminalE3
{
    /// <summary>
    /// Values of the ADC calibration tags that CalibrationAdcManager offers; the tags' Range text
    /// lists them in this order, from None (0) up.
    /// </summary>
    public enum AdcMode
    {
        None,
        CoeffsAdc,
        ZeroOffsets
    }

    public enum CoefficientsAdcCmd
    {
        None,
        Undo,
        WriteTobuffer,
        Write
    }

    public enum ZeroOffsetCmd
    {
        None,
        Calculate,
        Undo,
        WriteTobuffer,
        Write
    }
}
