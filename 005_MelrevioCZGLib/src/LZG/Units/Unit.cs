namespace Melrevio.CZGLib.LZG.Units
{
    /// <summary>
    /// Единица измерения
    /// </summary>
    public enum Unit
    {
        /// <summary>
        /// Stored codes with gaps: 8 to 11 are not members, and the logic codes start at 12.
        /// </summary>
        V = 0,
        A = 1,
        Second = 2,
        Degree = 3,
        Ohm = 4,
        Watt = 5,
        DimensionlessQuantity = 6,
        Hz = 7,
        /// <summary>
        /// The logic codes 12, 50, 58 and 59 are not consecutive; do not compute them.
        /// </summary>
        Logic = 12,
        Logic8 = 50,
        Logic2 = 58,
        Logic4 = 59,
        // Named by the configurator's views (031).
        I = 60,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Code,
        Discrete,
        MultUnits,
        Relative,
        State,
        LogicUnit, // named by 031's LogicView2
        MathUnit1,
        MathUnit2,
        LogFunctionalUnit,
        // Named by SmartMonitor (012): settings in this unit show as whole numbers; next free value.
        MostSignificantSection
    }

    /// <summary>
    /// Nominal, absolute, or either.
    /// </summary>
    public enum UnitMode
    {
        Nominal = 0,
        Absolute = 1,
        NominalOrAbsolute = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        Abslt = 3,
        All = 4,
        Alt = 5,
        MainOnly = 6,
        Percent = 7,
        Primary = 8,
        SingleValue = 9,
        // Named by the configurator's views (031).
        Both = 10,
        Secondary = 11,
        UnitMode_Both = 12
    }
}
