namespace Melrevio.CZGLib.CZG2 {
    /// <summary>
    /// Режим управления
    /// </summary>
    public enum CzgControlModelMode { Undefined, Remote, Local }

    /// <summary>
    /// Источник управления выключателем
    /// </summary>
    public enum CzgControlSourceMode { Undefined, ECK1, Imos, Button, LogicSignalsByConnections }
}
