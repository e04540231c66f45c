namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Loads the same layout as 4.5.0.7.
    /// </summary>
    internal class CzgBlocksLoadAlgorithm_4_5_0_8 : CzgBlocksLoadAlgorithm_4_5_0_7
    {
    }
}
