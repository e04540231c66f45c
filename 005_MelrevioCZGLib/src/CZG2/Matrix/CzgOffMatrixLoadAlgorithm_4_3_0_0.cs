using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм загрузки строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_4_3_0_0 : CzgOffMatrixLoadAlgorithm_4_1_0_0
	{
		protected override void LoadElementData(IETALElementReader elementReader, CZGOffMatrixOutput element)
		{
			base.LoadElementData(elementReader, element);

			var document = elementReader.DocumentReader;
			var currentSection = elementReader.SectionName;
			var currentElement = elementReader.ElementKey;

			// Ru names at parameters 0 and 1, En names at 2 and 3.
			element.ShortName_Param.Ru = document.ReadElementParameterAsString(currentSection, currentElement, 0, string.Empty); //Краткое наименование
			element.Name_Param.Ru = document.ReadElementParameterAsString(currentSection, currentElement, 1, string.Empty); //Наименование
			element.ShortName_Param.En = document.ReadElementParameterAsString(currentSection, currentElement, 2, string.Empty); //Краткое наименование En
			element.Name_Param.En = document.ReadElementParameterAsString(currentSection, currentElement, 3, string.Empty); //Наименование En
		}
	}
}
