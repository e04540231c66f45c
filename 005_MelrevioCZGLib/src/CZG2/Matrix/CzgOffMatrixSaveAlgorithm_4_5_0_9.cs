using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixSaveAlgorithm_4_5_0_9 : CzgOffMatrixSaveAlgorithm_4_4_0_1
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGOffMatrixOutput element)
		{
			base.SaveElementData(elementWriter, element);
			elementWriter.WriteNamedParameterToResource(0, element.ShortName_Param);
			elementWriter.WriteNamedParameterToResource(1, element.Name_Param);
		}
	}
}
