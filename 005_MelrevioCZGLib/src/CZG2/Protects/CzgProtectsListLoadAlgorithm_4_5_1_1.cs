using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListLoadAlgorithm_4_5_1_1 : CzgProtectsListLoadAlgorithm_4_5_0_9
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
		{
			base.LoadElementData(elementReader, element);

			string protectSectionName = GetProtectSectionName(element);

			int physInputsCount = elementReader.DocumentReader.GetElementsCount(protectSectionName, "X");

			foreach (var czgProtectPhysInput in element.PhysInputs)
			{
				// Inputs whose Index is at or beyond the count reported for "X" are skipped; with
				// a count of 2, inputs 0 and 1 read X1 and X2.
				if (czgProtectPhysInput.Index < physInputsCount)
					LoadPhysicalInputSetting(elementReader.DocumentReader, protectSectionName, "X" + (czgProtectPhysInput.Index + 1), czgProtectPhysInput);
			}
		}

		protected virtual void LoadPhysicalInputSetting(IETALReader czgLoader, string componentName, string elementKey,
		                                                CzgProtectPhysInput input)
		{
			// A key with no elements leaves PhysValueNumber as it was; otherwise parameter 0 is
			// read, with 0 as the default.
			if (czgLoader.Section(componentName).GetElementsCount(elementKey) == 0) return;
			input.PhysValueNumber = czgLoader.ReadElementParameterAsInt(componentName, elementKey, 0, 0);
		}
	}

	class CzgProtectsListLoadAlgorithm_5_0_0_2 : CzgProtectsListLoadAlgorithm_4_5_1_2 { }
}
