namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// This version's off-matrix format is unchanged from 4.5.0.9.
	/// </summary>
	class CzgOffMatrixSaveAlgorithm_5_0_0_2 : CzgOffMatrixSaveAlgorithm_4_5_0_9
	{
	}
}
