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
        Ext,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Harmonic = 4,
        IndependantUniversalInput = 5,
        Match = 6,
        Normal = 7,
        NormalFilter = 8,
        Satisfy = 9,
        // Named by the configurator's views (031).
        ThreePhase = 10,
        NuetralGround = 11,
        Alternative = 12,
        IAllHarmonics = 13,
        MNoHarmonic = 14,
        INoHarmonic = 15,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        AmplitudeMode,
        CurrentDift,
        // Named by 011 AnalogueMeasuresForm2 (an arccosine-mode input has no angle to show); next free value.
        Arccosine
    }
}
