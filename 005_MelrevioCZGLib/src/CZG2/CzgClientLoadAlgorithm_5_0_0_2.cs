/*
 * Adds nothing to the 4_5_0_9 client load algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CzgClientLoadAlgorithm_5_0_0_2 : CzgClientLoadAlgorithm_4_5_0_9
	{
	}
}
