namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Default zero offsets of a sensor output when the file has none; the same values
    /// CzgSensorOutput2 starts with and CzgBlocksSaveAlgorithm_4_1_1_0 writes for absent outputs.
    /// </summary>
    public enum SensorParameterFields
    {
        PreciseAdcChannelZeroOffset = 0,
        RoughAdcChannelZeroOffset = 6
    }
}
