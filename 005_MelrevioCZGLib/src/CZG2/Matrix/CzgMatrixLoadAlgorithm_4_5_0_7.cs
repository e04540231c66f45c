/*
 * Loads the hex words of one output matrix row, one parameter per word starting at paramIndex:
 * first the indication block's words, then those of every other digital-output block. A parameter
 * holds either one value shared by all setting groups or one value per group separated by
 * ValueSeparator. Seeing several values while more than one group exists switches off the shared
 * CommonMatrixForAllSettingGroups flag for the whole config. The group list must therefore be
 * loaded first, which the last override requires.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Matrix
{
	internal class CzgMatrixLoadAlgorithm_4_5_0_7 : CzgMatrixLoadAlgorithm_4_5_0_6
	{
		protected override void LoadMatrixValues(IETALElementReader elementReader,
			CzgMatrixRow2 matrixRow, CzgConfig2 czgConfig, ref int paramIndex)
		{
			CzgBlocksList2 blocksList = czgConfig.BlockList;

			var indicationBlock = (CzgIndicationBlock)blocksList.GetBlocksOfType(LzgBlockType2.Module_Indication).FirstOrDefault();

			// Taking the indication block out keeps its words from being read twice; Except also
			// yields each remaining block only once.
			var digitalBlockList = blocksList.DigitalOutputCircuitBlockList.Except(new CzgDigitalBlock[] {indicationBlock});

			if (indicationBlock != null)
			{
				// Rounds up to whole 16-bit words: 40 circuits need 3 words, 32 need 2.
				int indicationWords = indicationBlock.CircuitCount / 16;
				if (indicationBlock.CircuitCount % 16 != 0)
					indicationWords++;
				foreach (var word in Enumerable.Range(0, indicationWords))
				{
					// A missing parameter reads as "0", giving a zero word.
					string wordValuesToParse = elementReader.ParameterAsString(paramIndex, "0");
					string[] wordValues = wordValuesToParse.Split(new[] { czgConfig.ValueSeparator }, StringSplitOptions.RemoveEmptyEntries);
					
					if (czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups && wordValues.Count() > 1 && czgConfig.SettingSuiteList.Count > 1)
						czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups = false;

					if (!czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups)
					{
						for (int group = 0; group < czgConfig.SettingSuiteList.Count; group++)
						{
							// With several values, group g takes wordValues[g]; a single value is
							// copied to every group. For example, "0x00FF" and "0x0001" give 255
							// for group 0 and 1 for group 1.
							ushort value = wordValues.Count() > 1 ? Convert.ToUInt16(wordValues[group], 16) : Convert.ToUInt16(wordValues[0], 16);
							matrixRow.GetBlockMatrixValues(indicationBlock).SetUInt16(word, value, group);
						}
					}
					else
					{
						// In the common layout only group 0 stores the word.
						ushort value = Convert.ToUInt16(wordValues[0], 16);
						matrixRow.GetBlockMatrixValues(indicationBlock).SetUInt16(word, value, 0);
					}

					paramIndex++;
				}
			}
			else // такое возможно только для старого конфига
			{
				// Without an indication block, 12 leading parameters are skipped only if enough
				// remain for every digital word after them. With paramIndex 20, 6 words and 38
				// parameters, it skips to 32; with 37 parameters nothing is skipped.
				int newFormatParamCount = digitalBlockList.ToList().Sum(block => block.OutputsWordsCount);
				int paramCount = elementReader.ParametersCount();
				if (paramIndex + 12 + newFormatParamCount <= paramCount)
					paramIndex += 12;
			}

			// Block order must match the order in which the 4_5_0_7 saver writes the words.
			foreach (var digitalBlock in digitalBlockList)
			{
				foreach (var word in Enumerable.Range(0, digitalBlock.OutputsWordsCount))
				{
					string wordValuesToParse = elementReader.ParameterAsString(paramIndex, "0");
					string[] wordValues = wordValuesToParse.Split(new[] { czgConfig.ValueSeparator }, StringSplitOptions.RemoveEmptyEntries);
					
					if (czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups && wordValues.Count() > 1 && czgConfig.SettingSuiteList.Count > 1)
						czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups = false;

					if (!czgConfig.SettingSuiteList.CommonMatrixForAllSettingGroups)
					{
						for (int group = 0; group < czgConfig.SettingSuiteList.Count; group++)
						{
							ushort value = wordValues.Count() > 1 ? Convert.ToUInt16(wordValues[group], 16) : Convert.ToUInt16(wordValues[0], 16);
							matrixRow.GetBlockMatrixValues(digitalBlock).SetUInt16(word, value, group);
						}
					}
					else
					{
						ushort value = Convert.ToUInt16(wordValues[0], 16);
						matrixRow.GetBlockMatrixValues(digitalBlock).SetUInt16(word, value, 0);
					}
					paramIndex++;
				}
			}
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig,
			IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			required.ComponentWithState(czgConfig.SettingSuiteList, CzgComponentLoadState.Loaded);
		}
	}
}
