/*
 * Stores four substitution-state signal slots per switch control, flattened into one
 * "SubstitutionIdx" part at parameter index i * 4 + j. For example, item 2 slot 3 is at index 11.
 * Each value is the imos Index + 1, with 0 meaning an empty slot. On load, a value is turned back
 * into a position in the owner matrix's ImosList, so that list must be in the same order as the
 * saved Index values.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
	internal class CzgSwitchControlsLoadAlgorithm_4_5_1_3 : CzgSwitchControlsLoadAlgorithm_4_5_1_1
	{
		protected override void LoadComponentData(IETALReader czgLoader, string componentName, CzgSwitchControls component)
		{
			base.LoadComponentData(czgLoader, componentName, component);
			// The number of switch controls to read is taken from the "Count" parameter, not from
			// component.Count.
			int savedItems = czgLoader.ReadElementParameterAsInt(componentName, "Count", 0, 0);

			// paramIndex runs on across all items, so the slots must be read in the same
			// item-then-slot order as they were saved.
			int paramIndex = 0;
			for (int i = 0; i < savedItems; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					// Subtracting 1 undoes the save offset, so a stored 0 becomes -1 and leaves
					// that slot unchanged.
					int substitutionStateSignalIndex = czgLoader.ReadElementParameterAsInt(
						componentName, "SubstitutionIdx", paramIndex++, 0) - 1;

					if (substitutionStateSignalIndex >= 0)
						component[i].SubstitutionStateSignals[j] = component.Owner.Matrix.ImosList[substitutionStateSignalIndex];
				}

            }
		}
	}

	internal class CzgSwitchControlsSaveAlgorithm_4_5_1_3 : CzgSwitchControlsSaveAlgorithm_4_5_1_1
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSwitchControls czgComponent)
		{
			base.SaveComponentData(componentWriter, czgComponent);

			string componentName = componentWriter.SectionName;
			int savedItems = czgComponent.Count;

			int paramIndex = 0;
			for (int i = 0; i < savedItems; i++)
			{
				for (int j = 0; j < 4; j++)
				{
					componentWriter.DocumentWriter.WriteElementParameter(
						componentName,
						"SubstitutionIdx",
						paramIndex++,
						(czgComponent[i].SubstitutionStateSignals[j] as Matrix.CzgImos2) == null 
						? 0
						: (czgComponent[i].SubstitutionStateSignals[j] as Matrix.CzgImos2).Index + 1);
				}
				                    
			}
		}
	}
}
