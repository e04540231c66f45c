/*
 * Adds nothing to the 4_5_0_9 setting-suite list save algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CZGSettingSuiteListSaveAlgorithm_5_0_0_2 : CZGSettingSuiteListSaveAlgorithm_4_5_0_9
	{
	}
}
