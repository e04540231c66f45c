/*
 * Validates each user data item of a CZG2 configuration, but only when the client has IsSKI set.
 * Each item whose Validate returns a non-null error is reported as a separate verification error.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правило проверки пользовательских данных.
    /// </summary>
    internal class CzgUserDataVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правила.
        /// </summary>
        /// <param name="czgConfig">ЦЗГ-конфигурация.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = (CzgConfig2)czgConfig;

            if (czg.Client.IsSKI)
                foreach (var dataItem in czg.UserData.DataItems)
                {
                    var error = dataItem.Validate();
                    if (error != null)
                        verificationResult.AddErrorMessage(string.Format(Resources.CzgUserDataVerificationRule_Verify, czg.UserData.DataItems.IndexOf(dataItem) + 1, error));
                }
        }
    }
}
