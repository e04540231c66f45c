namespace Melrevio.CZGLib.LZG2
{
	internal class LZGAddressTypesLoadAlgorithm_5_0_0_2 : LZGAddressTypesLoadAlgorithm_4_1_0_9
    {
    }
}
