/*
 * Reports each protection setting whose value lies outside its allowed range, naming its index,
 * name, value and bounds. Every error carries a resolver that brings out-of-range settings of the
 * protect list back into range.
 */
using Melrevio.CZGLib.CZG.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.VerificationRules
{
    public class ProtectUstavkaValueMustBeInRange : CzgProtectVerificationRule
    {
        protected override void VerifyProtect(CZGProtect protect, CzgConfigVerificationResult verificationResult)
        {
            foreach (var ustavka in protect.UstavkaList)
            {
                // The range test is delegated to the setting's ValueInRange property.
                if (!ustavka.ValueInRange)
                {
                    verificationResult.AddErrorMessage(string.Format(Resources.ProtectUstavkaValueMustBeInRange_VerifyProtect_Значение_уставки__0____1___защиты__2____3___не_входит_в_установленный_диапазон__Значение_уставки___4___Диапазон___5____6__,
                                                        ustavka.Index + 1, ustavka.Name, protect.Index + 1, protect,
                                                        ustavka.Value, ustavka.Min, ustavka.Max),
                                                       GetProblemResolver());
                }
            }
        }

        /// <summary>
        /// A new resolver for each error; applying it acts on the whole protect list, not only this
        /// setting.
        /// </summary>
        private static CzgConfigVerificationErrorResolver GetProblemResolver()
        {
            return new DelegateCzgConfigVerificationErrorResolver(
                czg => czg.ProtectList.ResolveSettingRangeProblems(),
                Resources.ProtectUstavkaValueMustBeInRange_GetProblemResolver_Значение_уставки_приводится_к_диапазону_);
        }
    }
}
