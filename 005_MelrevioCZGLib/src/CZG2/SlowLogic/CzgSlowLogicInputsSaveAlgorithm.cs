/*
 * Writes a slow-logic input list. First it adds a CpInputsCount part holding the number of bool,
 * dp and float items at parameters 0, 1 and 2. Then it adds an empty CpInputsSettings part and
 * lets the base class write one element per item. Each element stores the type, address, 1-based
 * matrix row, position within its type, oscillography flag and two labels.
 */
namespace Melrevio.CZGLib.CZG2.SlowLogic
{
	using System;
	using System.Linq;
	using CZG;
	using ETAL;
	using LogicOutputs;

	internal class CzgSlowLogicInputsSaveAlgorithm : CzgElementListComponentSaveAlgorithm<CzgSlowLogicInputItemList, CzgSlowLogicInputItem>
	{
		protected override void SaveComponentData(IETALSectionWriter componentWriter, CzgSlowLogicInputItemList component)
		{
			var czg = component?.Owner;
			// Nothing is written for a list with no owner, not even the base element data.
			if (czg is null) return;

			var listSizes = componentWriter.DocumentWriter;

			var listSectionName = componentWriter.SectionName;

			var sizesPartName = "CpInputsCount";
			listSizes.NewComponentPart(listSectionName, sizesPartName);

			listSizes.WriteElementParameter(listSectionName, sizesPartName, 0, component.Count(x => x.SignalType == LogicSignalType.@bool));
			listSizes.WriteElementParameter(listSectionName, sizesPartName, 1, component.Count(x => x.SignalType == LogicSignalType.dp));
			listSizes.WriteElementParameter(listSectionName, sizesPartName, 2, component.Count(x => x.SignalType == LogicSignalType.@float));

			var settingsSectionName = "CpInputsSettings";
			listSizes.NewComponentPart(settingsSectionName, sizesPartName);

			listSizes.NewComponentPart(listSectionName, settingsSectionName);

			base.SaveComponentData(componentWriter, component);
			
		}

		protected override void SaveElementData(IETALElementWriter elementWriter, CzgSlowLogicInputItem element)
		{
			elementWriter.WriteParameter(0, (int) element.SignalType)
				.WriteParameter(1, element.Address)
				.WriteParameter(2, (element.Imos?.Index ?? -1) + 1);
			// Placeholder at the slot where the 4_5_1_3 subclass writes the service flag.
			elementWriter.WriteParameter(3, "r");
			// Position among items of the same type. For example, in [bool, dp, dp] the second dp
			// item gets 1.
			elementWriter.WriteParameter(4, element.Owner.Where(x => x.SignalType == element.SignalType).ToList().IndexOf(element));
			elementWriter.WriteParameter(5, element.Oscillography);
			// The label number is the item's 1-based index in the whole list, not within its type.
			elementWriter.WriteParameter(6, string.Format(System.Globalization.CultureInfo.CurrentCulture, "ВМЛ{0}:{1}", element.Index + 1, element.Imos?.Name_Param.Ru ?? string.Empty));
            elementWriter.WriteParameter(7, string.Format(System.Globalization.CultureInfo.CurrentCulture, "SLI{0}:{1}", element.Index + 1, element.Imos?.Name_Param.En ?? string.Empty));
		}
	}
}
