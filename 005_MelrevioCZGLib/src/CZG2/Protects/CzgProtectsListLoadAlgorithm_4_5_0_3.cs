using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListLoadAlgorithm_4_5_0_3 : CzgProtectsListLoadAlgorithm_4_2_0_0
	{
		protected override void LoadElementData(IETALElementReader elementReader, CzgProtect2 element)
		{
			base.LoadElementData(elementReader, element);

			element.Id = elementReader.ParameterAsInt(9);
			element.Description_Param.Ru = elementReader.ParameterAsString(10);
			element.Description_Param.En = elementReader.ParameterAsString(11);
		}

		protected override void LoadProtectSetting(IETALReader czgLoader, string componentName, string elementKey, CzgProtectSetting2 setting)
		{
			base.LoadProtectSetting(czgLoader, componentName, elementKey, setting);
			// An absent parameter yields the string.Empty passed as the default, so the
			// description stays empty.
			setting.Description_Param.Ru = czgLoader.ReadElementParameterAsString(componentName, elementKey, 6, string.Empty);
			setting.Description_Param.En = czgLoader.ReadElementParameterAsString(componentName, elementKey, 7, string.Empty);
		}
	}
}
