using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListSaveAlgorithm_4_5_0_3 : CzgProtectsListSaveAlgorithm_4_2_0_0
	{
		protected override void SaveProtectGeneralParameters(IETALWriter etalSaver, string componentName, string elementKey, CzgProtect2 protect)
		{
			base.SaveProtectGeneralParameters(etalSaver, componentName, elementKey, protect);
			etalSaver.WriteElementParameter(componentName, elementKey, 9, protect.Id);
			etalSaver.WriteElementParameter(componentName, elementKey, 10, protect.Description_Param.Ru);
			etalSaver.WriteElementParameter(componentName, elementKey, 11, protect.Description_Param.En);
		}

		/// <summary>
		/// Parameters 6 and 7 hold the Russian and English setting descriptions and must match the
		/// loader's slots.
		/// </summary>
		protected override void SaveProtectSetting(IETALElementWriter elementWriter, CzgProtectSetting2 setting)
		{
			base.SaveProtectSetting(elementWriter, setting);
			elementWriter.WriteParameter(6, setting.Description_Param.Ru);
			elementWriter.WriteParameter(7, setting.Description_Param.En);
		}
	}
}
