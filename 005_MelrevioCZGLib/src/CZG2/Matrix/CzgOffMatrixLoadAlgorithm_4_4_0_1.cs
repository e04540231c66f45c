using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм загрузки строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_4_4_0_1 : CzgOffMatrixLoadAlgorithm_4_3_0_0
	{
		protected override void LoadElementData(IETALElementReader elementReader, CZGOffMatrixOutput element)
		{
			base.LoadElementData(elementReader, element);

			var document = elementReader.DocumentReader;
			var currentSection = elementReader.SectionName;
			var currentElement = elementReader.ElementKey;

			// Parameter 4 holds the block count, each block then takes two parameters, so the flex
			// flag sits at 4 + 2*count + 1; for 3 blocks, parameter 11.
			var blocksCount = document.ReadElementParameterAsInt(currentSection, currentElement, 4, 0); // исходя из кол-ва блоков сдвигаем остал. параметры
			element.IsFlex = document.ReadElementParameterAsBool(currentSection, currentElement, 4 + blocksCount * 2 + 1, false);
		}
	}
}
