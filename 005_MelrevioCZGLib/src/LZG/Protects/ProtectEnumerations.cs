namespace Melrevio.CZGLib.LZG.Protects
{
    /// <summary>
    /// Number of phases the input uses.
    /// </summary>
    public enum ProtectInputPhaseUsingType
    {
        One = 0,
        Three = 1,
        OneOrThree = 2,
        // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
        BinaryPhaseInput3Phase = 3,
        IsThreeUsing = 4,
        // Named by the configurator's views (031).
        Phases = 5,
        Static = 6,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        PhaseAB,
        PhaseABC,
        PhaseAB_PhaseABC
    }

    /// <summary>
    /// Which range limits are in use.
    /// </summary>
    public enum ProtectMeasuringRangeUsing
    {
        NotUse = 0,
        UseMax = 1,
        UseMin = 2,
        UseMinMax = 3,
        UseSetting = 4
    }

    /// <summary>
    /// Whether the setting can be edited; Hidden is 3.
    /// </summary>
    public enum ProtectUstavkaEditPermission
    {
        NotEnable = 0,
        Enable = 1,
        DependsOnProtect = 2,
        Hidden = 3,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Bind
    }

    /// <summary>
    /// Whether the setting is expressed in nominal or absolute units.
    /// </summary>
    public enum ProtectUstavkaUnitType
    {
        Nominal = 0,
        Absolute = 1,
        NominalOrAbsolute = 2,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Primary,
        Secondary
    }

    /// <summary>
    /// Same numbering as ProtectUstavkaUnitType and UnitMode.
    /// </summary>
    public enum MeasurandViewType
    {
        Nominal = 0,
        Absolte = 1,
        NominalOrAbsolute = 2
    }

    /// <summary>
    /// Whether binding a signal to the input is required.
    /// </summary>
    public enum ProtectInputSignalBindingNecessity
    {
        Necessery = 0,
        Optional = 1
    }

    /// <summary>
    /// Whether the output is shown on the LCD.
    /// </summary>
    public enum ProtectOutputLCDShowing
    {
        NotShow = 0,
        Show = 1,

        /// <summary>
        /// Отображать в ЖКИ, если защита трёхфазная
        /// </summary>
        ShowIfThreePhase = 2
    }

    /// <summary>
    /// -1 marks no type; 2 allows either voltage or current.
    /// </summary>
    public enum ProtectInputMeasurandType
    {
        None = -1,
        Voltage = 0,
        Current = 1,
        VoltageOrCurrent = 2,
        Resistance = 3,
        ABC = 4,
        // Named by the configurator's views (031).
        DigitalQuantity = 5,
        Percents = 6,
        Primary = 7,
        // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
        Analog,
        Power
    }

    /// <summary>
    /// Whether a vector, an average, or either is bound.
    /// </summary>
    public enum ProtectInputBindVectorType
    {
        Vector = 0,
        Avarage = 1,
        VectorOrAvarage = 2,
        // Named by the configurator's views (031).
        Module = 3,
        Both = 4,
        Phase = 5
    }
}
