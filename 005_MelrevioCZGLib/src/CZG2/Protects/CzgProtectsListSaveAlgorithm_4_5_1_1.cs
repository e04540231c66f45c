using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListSaveAlgorithm_4_5_1_1 : CzgProtectsListSaveAlgorithm_4_5_0_9
	{
		protected override void SaveProtectParameters(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
		{
			base.SaveProtectParameters(etalSaver, componentName, protect);

			// A protect without physical inputs gets no PhysicalInputs part at all.
			if(!protect.PhysInputs.Any()) return;

			etalSaver.NewComponentPart(componentName, "PhysicalInputs");
			etalSaver.SetElementKeyAlignment(componentName, ETALParameterAlignment.Left);

			var physValueList = protect.Owner.Owner.PhysicalValueList;

			foreach (var phys in protect.PhysInputs)
			{
				string physElementKey = "X" + (phys.Index + 1);
				// The stored number comes from the configuration's physical value list for the
				// input's signal source, written under the one-based keys X1, X2 and so on.
				int valueNumber = physValueList.GetValueNumber(phys.SignalSource);
				etalSaver.WriteElementParameter(componentName, physElementKey, 0, valueNumber);
			}
		}
	}

	class CzgProtectsListSaveAlgorithm_5_0_0_2 : CzgProtectsListSaveAlgorithm_4_5_1_2 { }
}
