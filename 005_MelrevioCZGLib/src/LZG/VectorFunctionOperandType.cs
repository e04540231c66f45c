namespace Melrevio.CZGLib.LZG
{
    /// <summary>
    /// The operand kind a number is read as.
    /// </summary>
    public enum VectorFunctionOperandType
    {
        Number = 0,
        Vector = 1
    }
}
