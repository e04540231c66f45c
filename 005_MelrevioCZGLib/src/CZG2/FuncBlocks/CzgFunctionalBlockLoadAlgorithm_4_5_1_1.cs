/*
 * Adds a visibility flag to logic element loading, read from just after the element's settings
 * once the base loader has run.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.FuncBlocks
{
	class CzgFunctionalBlockLoadAlgorithm_4_5_1_1 : CzgFunctionalBlockLoadAlgorithm_4_5_0_9
	{
		protected override void LoadLogicElement(List<CzgFunctionalBlockLogicElement> logicElements, int indexLE, IETALElementReader elementReader)
		{
			base.LoadLogicElement(logicElements, indexLE, elementReader);
			if (logicElements[indexLE].LogicElement == null)
				return;
			// The flag sits at parameter 9 plus SettingCount, so an element with 3 settings reads
			// it from parameter 12, with false as the default.
			logicElements[indexLE].LogicElement.SettingVisible = elementReader.Parameter(9 + logicElements[indexLE].LogicElement.SettingCount).AsBool(false);
		}
	}
}
