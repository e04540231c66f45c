namespace Melrevio.CZGLib.LZG2
{
    internal class LzgUnitListLoadAlgorithm_5_0_0_2 : LzgUnitListLoadAlgorithm_4_1_0_9
    {
    }
}
