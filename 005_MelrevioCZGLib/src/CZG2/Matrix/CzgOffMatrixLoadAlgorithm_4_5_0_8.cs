/*
 * After the 4_4_0_1 base loader, reads the short name and name again from positions 0 to 3, Ru at
 * 0 and 1 and En at 2 and 3, matching the 4_3_0_0 saver's layout.
 */
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм загрузки строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixLoadAlgorithm_4_5_0_8 : CzgOffMatrixLoadAlgorithm_4_4_0_1
	{
		protected override void LoadElementData(IETALElementReader elementReader, CZGOffMatrixOutput element)
		{
			base.LoadElementData(elementReader, element);

			var document = elementReader.DocumentReader;
			var currentSection = elementReader.SectionName;
			var currentElement = elementReader.ElementKey;

			element.ShortName_Param.Ru = document.ReadElementParameterAsString(currentSection, currentElement, 0, string.Empty);
			element.Name_Param.Ru = document.ReadElementParameterAsString(currentSection, currentElement, 1, string.Empty);
			element.ShortName_Param.En = document.ReadElementParameterAsString(currentSection, currentElement, 2, string.Empty);
			element.Name_Param.En = document.ReadElementParameterAsString(currentSection, currentElement, 3, string.Empty);
			// Only the short name goes through CheckLanguage; the full name is kept as read.
			element.ShortName_Param.CheckLanguage();
		}
	}
}
