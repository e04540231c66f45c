namespace Melrevio.CZGLib.CZG2 {
    /// <summary>
    /// Режим управления
    /// </summary>
    public enum CzgControlModelMode { Undefined, Remote, Local,
 // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
 Normal }

    /// <summary>
    /// Источник управления выключателем
    /// </summary>
    public enum CzgControlSourceMode { Undefined, ECK1, Imos, Button, LogicSignalsByConnections,
    // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
    CompUsed = 5,
    KeyK1 = 6,
    LocalRelaySecondStage = 7,
    NotUsed = 8,
    SwitchGroupCommand = 9,
    // Named by the configurator's views (031).
    ElectronicKey = 10,
    Setting = 11,
    KeyLay = 12,
    Automatic = 13,
    Terminal = 14,
    // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
    Local,
    NoTemporary,
    // Named by the ARM main form (011); no value shown anywhere, so the next free value.
    LocalExternal }
}
