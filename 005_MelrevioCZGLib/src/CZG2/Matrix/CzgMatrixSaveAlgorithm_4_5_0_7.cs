/*
 * Saves matrix words per setting group when more than one group exists and the groups do not share
 * a common matrix; otherwise the base format is used. Words are written in the order the 4_5_0_7
 * loader reads them: the indication block first, rounded up to 16-bit words, then every other
 * digital-output block.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	/// <summary>
	/// Алгоритм сохранения строки выходных дискретных сигналов
	/// </summary>
	internal class CzgMatrixSaveAlgorithm_4_5_0_7 : CzgMatrixSaveAlgorithm_4_5_0_6
	{
		protected override void SaveMatrixValues(IETALElementWriter elementWriter, CzgMatrixRow2 matrixRow, ref int paramIndex)
		{
			var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(matrixRow);
			// для срабатываний Формат отличается, даем его перегрузку - для каждой со своим отношением к группам.
			if (czgConfig.SettingSuiteList.Count <= 1 || czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups)
				base.SaveMatrixValues(elementWriter, matrixRow, ref paramIndex);
			else
			{
				var blocksList = matrixRow.Owner.Owner.BlockList;
				var indicationBlock = blocksList.IndicationBlock;
				if (indicationBlock != null)
				{
					var values = matrixRow.GetBlockMatrixValues(indicationBlock);
					int wordsCount = indicationBlock.CircuitCount / 16;
					if (indicationBlock.CircuitCount % 16 != 0)
						wordsCount++;

					saveMatrix(elementWriter, czgConfig, values, wordsCount, ref paramIndex);
				}

				var block = blocksList.DigitalOutputCircuitBlockList.Except(new CzgDigitalBlock[] {indicationBlock});

				foreach (var digitalBlock in block)
				{
					var values = matrixRow.GetBlockMatrixValues(digitalBlock);

					saveMatrix(elementWriter, czgConfig, values, digitalBlock.OutputsWordsCount, ref paramIndex);
				}
			}
		}

		private static void saveMatrix(IETALElementWriter elementWriter, CzgConfig2 czgConfig2, CzgOutputBlockMatrixRowValues blockMatrixValues, int wordsCount, ref int paramIndex)
		{
			foreach (var word in Enumerable.Range(0, wordsCount))
			{
				var allValues = new List<string>();
				Enumerable.Range(0, czgConfig2.SettingSuiteList.Count).Each(group => allValues.Add(String.Format(CultureInfo.InvariantCulture, "0x{0:X4}", blockMatrixValues.GetUInt16(word, group))));
				// Each group's word is formatted as four uppercase hex digits after 0x. If all
				// groups agree, one value is written, since the loader copies a single value to
				// every group; otherwise the values are joined by ValueSeparator. For example,
				// 0x00FF for both groups gives "0x00FF", while 0x00FF and 0x0001 are written
				// joined.
				string value = allValues.All(x => x.Equals(allValues[0])) ? allValues[0] : String.Join(czgConfig2.ValueSeparator.ToString(), allValues);
				elementWriter.WriteParameter(paramIndex++, value);
			}
		}
	}
}
