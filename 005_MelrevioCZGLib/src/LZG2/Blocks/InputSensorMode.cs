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
        Ext
    }
}
