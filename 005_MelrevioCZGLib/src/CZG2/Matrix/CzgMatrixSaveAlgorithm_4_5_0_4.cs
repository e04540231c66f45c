/*
 * After the base writes its properties, sets parameter 2 to 5 when the row is linked to a
 * LogicalCalcMeasSignal. Any other signal, or none, leaves parameter 2 as the base wrote it, and
 * the 4_5_0_6 saver keeps this 5 because its switch returns early for that type.
 */
using System;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_5_0_4 : CzgMatrixSaveAlgorithm_4_5_0_3
	{
		protected override void SaveImosProperties(IETALElementWriter elementWriter, CzgImos2 imos)
		{
			base.SaveImosProperties(elementWriter, imos);
			var doc = elementWriter.DocumentWriter;
			var currentSection = elementWriter.SectionName;
			var currentElement = elementWriter.ElementKey;

			if (imos.DiscreteSignal != null && imos.DiscreteSignal.SignalType == CzgDiscreteSignalType.LogicalCalcMeasSignal)
			{
				doc.WriteElementParameter(currentSection, currentElement, 2, 5); // код вида структурного параметра (Baseblock Type)				
			}
		}
	}
}
