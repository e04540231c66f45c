using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListSaveAlgorithm_4_5_0_7 : CzgProtectsListSaveAlgorithm_4_5_0_3
	{
		protected override void SaveProtectLogicInputs(IETALWriter etalSaver, string componentName, CzgProtect2 protect)
		{
			base.SaveProtectLogicInputs(etalSaver, componentName, protect);
			etalSaver.WriteElementParameter(componentName, "B2", 0, SettingGroupsKeyHelper.GetKeyFromValue(protect.ProtectEnabled_Param, 4));
		}

		protected override void SaveProtectSetting(IETALElementWriter elementWriter, CzgProtectSetting2 setting)
		{
			base.SaveProtectSetting(elementWriter, setting);
			var documentWriter = elementWriter.DocumentWriter;
			var sectionName = elementWriter.SectionName;
			var elementKey = elementWriter.ElementKey;
			const int cSettingNumberPrecision = 2;
			// The key is written through the document writer at the element's own section and key.
			// A setting with Precision 1 passes 3 as the second argument.
			documentWriter.WriteElementParameter(sectionName, elementKey, 1, SettingGroupsKeyHelper.GetKeyFromValue(setting.Value_Param, setting.Precision + cSettingNumberPrecision));
		}
	}
}
