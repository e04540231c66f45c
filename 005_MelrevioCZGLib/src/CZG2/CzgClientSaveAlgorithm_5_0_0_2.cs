/*
 * Adds nothing to the 4_5_0_9 client save algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CzgClientSaveAlgorithm_5_0_0_2 : CzgClientSaveAlgorithm_4_5_0_9
	{
	}
}
