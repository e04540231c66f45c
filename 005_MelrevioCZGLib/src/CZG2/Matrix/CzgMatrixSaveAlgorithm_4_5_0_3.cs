/*
 * Writes imos.Id into the slot at paramIndex after the matrix values and advances paramIndex by
 * one; the base is not called, so this is the only value this hook writes.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_5_0_3 : CzgMatrixSaveAlgorithm_4_4_0_1
	{
		protected override void SaveImosPropertiesAfterMatrixValues(IETALElementWriter elementWriter, ref int paramIndex, CzgImos2 imos)
		{
			var doc = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;

			doc.WriteElementParameter(currentSection, currentElement, paramIndex++, imos.Id); // Параметр iid
		}
	}
}
