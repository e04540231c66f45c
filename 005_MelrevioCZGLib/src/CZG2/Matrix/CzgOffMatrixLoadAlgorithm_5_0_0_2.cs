namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// This version's off-matrix format is unchanged from 4.5.0.9.
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_5_0_0_2 : CzgOffMatrixLoadAlgorithm_4_5_0_9
	{
	}
}
