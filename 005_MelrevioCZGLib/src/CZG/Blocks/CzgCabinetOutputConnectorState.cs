namespace Melrevio.CZGLib.CZG.Blocks {
    /// <summary>
    /// None is the default (0) value, separate from Off.
    /// </summary>
    public enum CzgCabinetOutputConnectorState {
        None,
        Off,
        On,
    }
}
