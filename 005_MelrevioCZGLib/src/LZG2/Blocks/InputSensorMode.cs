namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// AC, DC, or both.
    /// </summary>
    public enum InputSensorMode
    {
        AC = 0,
        DC = 1,
        DC_AC = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Harmonic = 3,
        IndependantUniversalInput = 4,
        Match = 5,
        Normal = 6,
        NormalFilter = 7,
        Satisfy = 8
    }
}
