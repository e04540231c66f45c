namespace Melrevio.CZGLib.CZG2 {
    /// <summary>
    /// None is the default (0) value.
    /// </summary>
    public enum Attribute61850InfoType { None, ConfigRev, HwRev,
        // Named by the configurator's views (031).
        NotIecSupported }
}
