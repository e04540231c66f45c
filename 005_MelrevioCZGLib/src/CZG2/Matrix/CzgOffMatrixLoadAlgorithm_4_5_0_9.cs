using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм загрузки строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_4_5_0_9 : CzgOffMatrixLoadAlgorithm_4_5_0_8
	{
		protected override void LoadElementData(IETALElementReader elementReader, CZGOffMatrixOutput element)
		{
			base.LoadElementData(elementReader, element);
			// Resource entries may override the names read above.
			elementReader.ReadNamedParameterFromResource(0, string.Empty, element.ShortName_Param);
			elementReader.ReadNamedParameterFromResource(1, string.Empty, element.Name_Param);
		}
	}
}
