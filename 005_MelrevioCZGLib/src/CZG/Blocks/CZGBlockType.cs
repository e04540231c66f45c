namespace Melrevio.CZGLib.CZG.Blocks
{
    /// <summary>
    /// Memory-map block numbers of CZG hardware blocks, as 011's GraphMatrixForm asks MemMapManager for them.
    /// No file shows the number of the discrete block 8 in / 9 out V / 16 out R, so it lies past any map:
    /// MemMapManager[BLOCK_DS08B] reports the block as absent (null).
    /// </summary>
    public static class CZGBlockType
    {
        public const int BLOCK_DS08B = int.MaxValue;
    }
}
