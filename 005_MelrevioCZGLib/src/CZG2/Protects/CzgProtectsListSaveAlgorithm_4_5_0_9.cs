/*
 * Writes the protect name (parameter 0), the protect description (parameter 10) and the setting
 * description (parameter 6) as resource-backed named parameters. The base has already written
 * plain strings to slots 10 and 6 before these calls run.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListSaveAlgorithm_4_5_0_9 : CzgProtectsListSaveAlgorithm_4_5_0_7
	{
		protected override void SaveProtectGeneralParameters(IETALWriter etalSaver, string componentName, string elementKey, CzgProtect2 protect)
		{
			base.SaveProtectGeneralParameters(etalSaver, componentName, elementKey, protect);
			etalSaver.WriteElementNamedParameterToResource(componentName, elementKey, 0, protect.Name_Param);
			etalSaver.WriteElementNamedParameterToResource(componentName, elementKey, 10, protect.Description_Param);
		}

		protected override void SaveProtectSetting(IETALElementWriter elementWriter, CzgProtectSetting2 setting)
		{
			base.SaveProtectSetting(elementWriter, setting);
			elementWriter.WriteNamedParameterToResource(6, setting.Description_Param);
		}
	}
}
