namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Adds nothing to the 4_5_0_9 user functions load algorithm it inherits.
	/// </summary>
	internal class CzgUserFunctionsLoadAlgorithm_5_0_0_2 : CzgUserFunctionsLoadAlgorithm_4_5_0_9
	{
	}
}
