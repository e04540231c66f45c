using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixSaveAlgorithm_4_4_0_1 : CzgOffMatrixSaveAlgorithm_4_3_0_0
	{
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGOffMatrixOutput element)
		{
			base.SaveElementData(elementWriter, element);

			var document = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;

			var blocksCount = element.BlockCircuits.Count; // исходя из кол-ва блоков сдвигаем оставшиеся параметры
			// Same position rule as the loader: 4 + 2*count + 1, with count taken from
			// BlockCircuits.
			document.WriteElementParameter(currentSection, currentElement, 4 + blocksCount * 2 + 1, element.IsFlex); // Гибкий выходной сигнал
		}
	}
}
