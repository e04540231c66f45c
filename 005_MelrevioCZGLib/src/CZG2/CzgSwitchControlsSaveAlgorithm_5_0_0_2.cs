namespace Melrevio.CZGLib.CZG2
{
	/// <summary>
	/// Reuses the 4_5_1_0 switch controls save algorithm unchanged.
	/// </summary>
	internal class CzgSwitchControlsSaveAlgorithm_5_0_0_2 : CzgSwitchControlsSaveAlgorithm_4_5_1_0
	{
	}
}
