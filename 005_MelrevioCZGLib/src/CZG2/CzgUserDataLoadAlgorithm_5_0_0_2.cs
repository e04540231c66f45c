namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Adds nothing to the 4_5_0_9 user data load algorithm it inherits.
	/// </summary>
	internal class CzgUserDataLoadAlgorithm_5_0_0_2 : CzgUserDataLoadAlgorithm_4_5_0_9
	{
	}
}
