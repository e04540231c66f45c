/*
 * Writes the off-matrix element's short name and name into the first four parameters after the
 * base data, Ru at 0 and 1 and En at 2 and 3, which is the layout the 4_3_0_0 loader reads back.
 */
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов элемента release реле в матрице проекта
	/// </summary>
	internal class CzgOffMatrixSaveAlgorithm_4_3_0_0 : CzgOffMatrixSaveAlgorithm_4_1_0_0
	{
		/// <summary>
		/// Adds left alignment for the En columns 2 and 3 on top of the alignment set by the base.
		/// </summary>
		protected override void AlignParameters(IETALWriter saver, string componentName)
		{
			base.AlignParameters(saver, componentName);
			saver.SetElementParameterAlignment(componentName, 2, ETALParameterAlignment.Left);
			saver.SetElementParameterAlignment(componentName, 3, ETALParameterAlignment.Left);
		}
		/// <summary>
		/// The 4_4_0_1 saver writes IsFlex at 4 + blocks * 2 + 1, which is always at least 5, so it
		/// never lands on these four slots.
		/// </summary>
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGOffMatrixOutput element)
		{
			base.SaveElementData(elementWriter, element);
			var document = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;

			document.WriteElementParameter(currentSection, currentElement, 0, element.ShortName_Param.Ru); // Краткое наименование			
			document.WriteElementParameter(currentSection, currentElement, 1, element.Name_Param.Ru); // Наименование
			document.WriteElementParameter(currentSection, currentElement, 2, element.ShortName_Param.En); // Краткое наименование En
			document.WriteElementParameter(currentSection, currentElement, 3, element.Name_Param.En); // Наименование En
		}
	}
}
