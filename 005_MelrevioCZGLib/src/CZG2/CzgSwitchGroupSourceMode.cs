namespace Melrevio.CZGLib.CZG2 {
        /// <summary>
        /// Источник управления группой выключателем
        /// </summary>
        public enum CzgSwitchGroupSourceMode { None = 0x00, ECK = 0x01, Imos = 0x02, DecoderSignal = 0x03, Button = 0x04,
    // Members the callers (012 SmartMonitor) use by name; no value shown anywhere, so the next free values.
    EckSignal = 5,
    Group = 6,
    ImosSignal = 7,
    SettingSuites = 8,
    TriggerEntry = 9,
    // Named by the configurator's views (031).
    ElectronicKey = 10,
    Setting = 11,
    // Member(s) the 031 views name; no value shown anywhere, so the next free value(s).
    Auxiliary }
}
