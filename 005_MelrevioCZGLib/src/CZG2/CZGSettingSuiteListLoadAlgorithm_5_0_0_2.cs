/*
 * Adds nothing to the 4_5_0_9 setting-suite list load algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CZGSettingSuiteListLoadAlgorithm_5_0_0_2 : CZGSettingSuiteListLoadAlgorithm_4_5_0_9
	{
	}
}
