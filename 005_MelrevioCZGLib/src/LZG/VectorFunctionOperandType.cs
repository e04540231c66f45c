namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// The operand kind a number is read as.
    /// </summary>
    public enum VectorFunctionOperandType
    {
        Number = 0,
        Vector = 1,
        // Named by the configurator's views (031).
        Manual = 2,
        Coefficient = 3,
        Numeric = 4
    }
}
