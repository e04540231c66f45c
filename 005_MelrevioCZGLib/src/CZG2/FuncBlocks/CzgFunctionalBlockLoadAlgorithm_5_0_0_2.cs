/*
 * Keeps the 4_5_0_9 block loading as is, so no visibility flag is read.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
	class CzgFunctionalBlockLoadAlgorithm_5_0_0_2 : CzgFunctionalBlockLoadAlgorithm_4_5_0_9
	{
	}
}
