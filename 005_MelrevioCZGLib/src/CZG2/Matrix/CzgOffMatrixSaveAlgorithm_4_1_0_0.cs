using System;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Matrix;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Логика сохранения отключающей матрицы 4.1.0.0
	/// </summary>
	internal class CzgOffMatrixSaveAlgorithm_4_1_0_0 : CzgElementListComponentSaveAlgorithm<CZGOffMatrix, CZGOffMatrixOutput>
	{
		#region Overrides of ComponentSaveAlgorithmBase<CZGOffMatrix,CzgConfig2>

		protected override void AlignParameters(IETALWriter saver, string componentName)
		{
			// Both name columns are left-aligned, in addition to whatever alignment the base class
			// sets.
			base.AlignParameters(saver, componentName);

			// Ширина определяется по короткому имени
			saver.SetElementParameterAlignment(componentName, 0, ETALParameterAlignment.Left);
			// Ширина определяется по длинному имени
			saver.SetElementParameterAlignment(componentName, 1, ETALParameterAlignment.Left);
		}

		/// <summary>
		/// Сохранить данные элемента.
		/// </summary>
		/// <param name="elementWriter">Сохранятель данных элемента.</param><param name="element">Элемент.</param>
		protected override void SaveElementData(IETALElementWriter elementWriter, CZGOffMatrixOutput element)
		{
			IETALWriter saver = elementWriter.DocumentWriter;
			string section = elementWriter.SectionName;
			string element_key = elementWriter.ElementKey;

			saver.WriteElementParameter(section, element_key, 0, element.ShortName);
			saver.WriteElementParameter(section, element_key, 1, element.Name);
			// Цветовой индикатор
			saver.WriteElementParameter(section, element_key, 2, "r");
			// Управление
			saver.WriteElementParameter(section, element_key, 3, "r");

			// Количество цепей
			saver.WriteElementParameter(section, element_key, 4, element.BlockCircuits.Count);
			// Indexes are written 1-based because the loader treats 0 as an empty slot and
			// subtracts 1. For example, circuit Index 2 in block Index 0 is written as 1 and 3.
			int z = 5;
			for (int j = 0; j < element.BlockCircuits.Count; ++j)
			{
				// The cast throws InvalidCastException if a list item is not a digital output
				// circuit.
				CzgDigitalOutputBlockCircuit elem =
					(CzgDigitalOutputBlockCircuit)element.BlockCircuits[j];
				saver.WriteElementParameter(section, element_key, z++, elem.Owner.Index + 1);
				saver.WriteElementParameter(section, element_key, z++, elem.Index + 1);
			}
		}

		#endregion
	}
}
