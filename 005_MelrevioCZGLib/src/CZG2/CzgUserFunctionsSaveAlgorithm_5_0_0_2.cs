namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Adds nothing to the 4_5_0_9 user functions save algorithm it inherits.
	/// </summary>
	internal class CzgUserFunctionsSaveAlgorithm_5_0_0_2 : CzgUserFunctionsSaveAlgorithm_4_5_0_9
	{
	}
}
