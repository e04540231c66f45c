namespace Melrevio.CZGLib.LZG
{
    public enum BlockCircuitDirection
    {
        /// <summary>
        /// Zero is the value of an unassigned field.
        /// </summary>
        None = 0,
        Input = 1,
        Output = 2,
        // Named by the configurator's views (031).
        Outside = 3
    }
}
