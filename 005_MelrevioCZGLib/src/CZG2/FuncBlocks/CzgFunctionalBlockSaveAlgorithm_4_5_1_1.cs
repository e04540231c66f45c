/*
 * Writes a logic element's visibility flag after the base data, at the same parameter index the
 * 4_5_1_1 loader reads it from.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
	class CzgFunctionalBlockSaveAlgorithm_4_5_1_1 : CzgFunctionalBlockSaveAlgorithm_4_5_0_9
	{
		protected override void SaveLogicElementData(IETALElementWriter elementWriter, CzgFunctionalBlockLogicElement element)
		{
			base.SaveLogicElementData(elementWriter, element);

			if (element.Parent != null)
			{
				IETALWriter documentWriter = elementWriter.DocumentWriter;
				// Keys follow on from the parent's base index, so base index 10 and Index 2 give
				// key 13; an element without a parent writes no flag.
				int key = element.Parent.BaseLogicElementIndex + element.Index + 1;
				documentWriter.WriteElementParameter(SectionFuncBlockLE, key, 9 + element.LogicElement.SettingCount, element.LogicElement.SettingVisible);
			}
		}
	}
}
