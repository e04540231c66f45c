using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2.Protects
{
	class CzgProtectsListLoadAlgorithm_4_5_0_7 : CzgProtectsListLoadAlgorithm_4_5_0_3
	{
		protected override void LoadLogicalInputs(IETALReader czgLoader, string componentName, CzgProtect2 protect)
		{
			base.LoadLogicalInputs(czgLoader, componentName, protect);
			string protectSettingGroupsKey = czgLoader.ReadElementParameterAsString(componentName, "B2", 0, "");
			SettingGroupsKeyHelper.GetValueFromKey(protect.ProtectEnabled_Param, protectSettingGroupsKey);

			var czgConfig = protect.GetOwner<CzgConfig2>();
			// A flag with only one value is the same in every group, so only multi-value flags are
			// subscribed to the config.
			if (czgConfig != null && protect.ProtectEnabled_Param.ValuesCount > 1)
				czgConfig.SubscribeParam(protect.ProtectEnabled_Param);
		}

		protected override void LoadProtectSetting(IETALReader czgLoader, string componentName, string elementKey, CzgProtectSetting2 setting)
		{
			base.LoadProtectSetting(czgLoader, componentName, elementKey, setting);
			string settingGroupsKey = czgLoader.ReadElementParameterAsString(componentName, elementKey, 1, "");
			SettingGroupsKeyHelper.GetValueFromKey(setting.Value_Param, settingGroupsKey);

			// Decoding the same key into NominalValue_Param gives it as many slots as Value_Param,
			// so CopyTo can overwrite them with each value converted by ValueInNominal.
			SettingGroupsKeyHelper.GetValueFromKey(setting.NominalValue_Param, settingGroupsKey);
			setting.Value_Param.Values.Select(setting.ValueInNominal).ToArray().CopyTo(setting.NominalValue_Param.Values, 0);
		}

		protected override void DefineComponentsRequiredForLoad(CzgConfig2 czgConfig, IRequiredComponentForLoadAccepter required)
		{
			base.DefineComponentsRequiredForLoad(czgConfig, required);
			// Group keys are decoded against the setting suites, so those suites must already be
			// loaded.
			required.ComponentWithState(czgConfig.SettingSuiteList, CzgComponentLoadState.Loaded);
		}
	}
}
