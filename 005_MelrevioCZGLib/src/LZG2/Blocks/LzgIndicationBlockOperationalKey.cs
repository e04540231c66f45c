namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Values of LzgIndicationBlock.OperationalKey: the one-based number of the block's operational
    /// key in the LZG's key list; None (0) means the block has no key.
    /// </summary>
    public static class LzgIndicationBlockOperationalKey
    {
        public const int None = 0;
    }
}
