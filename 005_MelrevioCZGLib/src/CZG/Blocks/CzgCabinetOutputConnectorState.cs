namespace Melrevio.CZGLib.CZG.Blocks {
    /// <summary>
    /// None is the default (0) value, separate from Off.
    /// </summary>
    public enum CzgCabinetOutputConnectorState {
        None,
        Off,
        On,
        // Named by the configurator's views (031).
        NormalOpen,
        NormalClosed
    }
}
