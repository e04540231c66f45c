/*
 * Keeps the 4_5_0_9 block saving as is, so no visibility flag is written.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
	class CzgFunctionalBlockSaveAlgorithm_5_0_0_2 : CzgFunctionalBlockSaveAlgorithm_4_5_0_9
	{
	}
}
