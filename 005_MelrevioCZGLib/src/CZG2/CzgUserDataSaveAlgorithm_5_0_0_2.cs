namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Adds nothing to the 4_5_0_9 user data save algorithm it inherits.
	/// </summary>
	internal class CzgUserDataSaveAlgorithm_5_0_0_2 : CzgUserDataSaveAlgorithm_4_5_0_9
	{
	}
}
