using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_4_0_1 : CzgMatrixSaveAlgorithm_4_3_0_0
	{
		protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
		{
			base.SaveImosProperties(elementWriter, imos);

			// Flexible output flag at parameter 19.
			elementWriter.WriteParameter(19, imos.IsFlex); // Гибкий выходной сигнал
		}
	}
}
