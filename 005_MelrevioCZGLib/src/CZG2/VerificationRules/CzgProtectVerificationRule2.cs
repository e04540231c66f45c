using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Базовый класс правил проверки защит.
    /// </summary>
    internal abstract class CzgProtectVerificationRule2: CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правил конфигурации.
        /// </summary>
        /// <param name="protect">Защита.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        protected abstract void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult);

        /// <summary>
        /// Выполняет проверку правил конфигурации.
        /// </summary>
        /// <param name="czgConfig">ЦЗГ-конфигурация.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Each protection is checked by the subclass first, and the collected protection
            // changes are reported afterwards.
            var protects = czgConfig.GetComponent<CzgProtectsList2>();

            foreach (var protect in protects)
                VerifyProtect(protect, verificationResult);
            
            // The config is found through the owner of the protects list, not through czgConfig.
            var config = OwnerHelper.GetOwner<CzgConfig2>(protects);
            if (config.ChangeProtect.Any())
            {
                foreach (var result in config.ChangeProtect)
                {
                    // Each stored message is passed to string.Format with no arguments, so literal
                    // braces in a message will make it throw FormatException.
                    verificationResult.AddErrorMessage(string.Format(result));
                }
                // The list is cleared once reported, so the same changes are not reported again on
                // the next verification run.
                config.ChangeProtect.Clear();
            }
        }
    }
}
