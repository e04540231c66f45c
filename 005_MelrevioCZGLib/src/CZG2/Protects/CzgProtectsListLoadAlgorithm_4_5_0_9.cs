/*
 * Replaces the plain Russian and English strings with resource-backed named parameters. The
 * protect description comes from parameter 10 and its name from parameter 0. The setting
 * description comes from parameter 6. These reads run after the base, so they override the
 * Description_Param text the base loaded from those slots.
 */
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListLoadAlgorithm_4_5_0_9 : CzgProtectsListLoadAlgorithm_4_5_0_7
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
		{
			base.LoadElementData(elementReader, element);

			element.Id = elementReader.ParameterAsInt(9);
			elementReader.ReadNamedParameterFromResource(10, string.Empty, element.Description_Param);
			elementReader.ReadNamedParameterFromResource(0, string.Empty, element.Name_Param);
			element.Name_Param.CheckLanguage();
		}

		protected override void LoadProtectSetting(IETALReader czgLoader, string componentName, string elementKey, CzgProtectSetting2 setting)
		{
			base.LoadProtectSetting(czgLoader, componentName, elementKey, setting);
			czgLoader.ReadElementNamedParameterFromResource(componentName, elementKey, 6, string.Empty, setting.Description_Param);
		}
	}
}
