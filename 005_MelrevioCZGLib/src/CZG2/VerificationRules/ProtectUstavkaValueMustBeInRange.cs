using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ProtectUstavkaValueMustBeInRange : CzgProtectVerificationRule2
    {
        protected override void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(protect);
            var czgConfigVersion = czgConfig.CzgVersion;
            foreach (var setting in protect.Settings.Where(x => x.Visible))
            {
                if (czgConfigVersion >= "4.5.0.9")
                {
                    // Runs once per suite and adds one error for each suite whose value fails the
                    // formula.
                    for (int i = 0; i < czgConfig.SettingSuiteList.Count; i++)
                    {
                        var value = setting.Value_Param.GetValue(i);
                        var IsApplySettingValue = setting.IsApplySettingValue(setting.Index, i, value);
                        if (!IsApplySettingValue)
                            verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaValueMustBeApplyFormula,
                                                                          setting.Index + 1, setting.Name,
                                                                          protect.Index + 1, protect,
                                                                          i + 1, czgConfig.SettingSuiteList[i].Name,
                                                                          value));
                    }
                }

                if (czgConfigVersion >= "4.5.0.7" && czgConfig.SettingSuiteList.Count > 1 && setting.Value_Param.HasGroups)
                {
                    // For example, suite values 10, 10 and 12 give two distinct values, which is
                    // an error when DisableUniqueValues is set.
                    var distinct = setting.Value_Param.Values.ToList().Distinct();
                    if (setting.LzgSetting.DisableUniqueValues && distinct.Count() > 1)
                        verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaValueCanNotBeUnique, setting.Index + 1, setting.Name, protect.Index + 1, protect.Name));

                    for (int i = 0; i < czgConfig.SettingSuiteList.Count; i++)
                    {
                        var setValue = setting.Value_Param.GetValue(i);
                        if ((setValue < setting.Minimum || setValue > setting.Maximum) && setting.Value_Param.HasGroups)
                        {
                            verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, 
                                                                              Resources.ProtectUstavkaValueMustBeInRange_VerifyProtect_Setting_value__0_____1___of_protect__2_____3___in_setting_group__4_____5___is_out_of_range__Setting_value___6___Range___7______8__,
                                                                              setting.Index + 1, setting.Name,
                                                                              protect.Index + 1, protect,
                                                                              i + 1, czgConfig.SettingSuiteList[i].Name,
                                                                              setValue, setting.Minimum, setting.Maximum));
                        }
                    }
                }
                else if (setting.Value < setting.Minimum || setting.Value > setting.Maximum)
                {
                    verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture, Resources.ProtectUstavkaValueMustBeInRange_VerifyProtect_Значение_уставки__0____1___защиты__2____3___не_входит_в_установленный_диапазон__Значение_уставки___4___Диапазон___5____6__, setting.Index + 1, setting.Name, protect.Index + 1, protect, setting.Value, setting.LimitMinimum(), setting.LimitMaximum()));
                }
            }
        }
    }
}
