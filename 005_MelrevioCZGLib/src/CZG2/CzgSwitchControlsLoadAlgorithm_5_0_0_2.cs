/*
 * Adds nothing to the 4_5_1_0 switch controls load algorithm it inherits.
 */
namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSwitchControlsLoadAlgorithm_5_0_0_2 : CzgSwitchControlsLoadAlgorithm_4_5_1_0
	{
	}
}
