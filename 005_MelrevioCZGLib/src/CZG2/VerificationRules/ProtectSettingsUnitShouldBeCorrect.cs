/*
 * Reports every visible-relevant protect setting whose unit mode differs from the LZG default,
 * unless the setting allows both nominal and absolute units, and resets its UnitMode to that
 * default. Verification therefore changes the protect as well as reporting on it.
 */
using System.Linq;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ProtectSettingsUnitShouldBeCorrect : CzgProtectVerificationRule2
    {
        protected override void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult)
        {
            //Проверяем единицу измерения в уставках перед их изменениями
            foreach (var neededSetting in protect.Settings.Where(x => x.AvailableUnitModes != LZG.Units.UnitMode.NominalOrAbsolute)
                                                         .Where(x => x.UnitMode != x.LzgSetting.UnitMode))
            {
                verificationResult.AddErrorMessage(string.Format(Properties.Resources.ProtectSettingsUnitShouldBeCorrect_VerifyProtect_Неверное_значение_единицы_измерения_уставки__0__защиты__1___Единица_измерения_уставки_будет_исправлена_, neededSetting.Name, protect.Name));
                neededSetting.UnitMode = neededSetting.LzgSetting.UnitMode; //исправляем на значение по умолчанию
            }
        }
    }
}
