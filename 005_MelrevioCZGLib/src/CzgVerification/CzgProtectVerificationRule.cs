using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGLib.CzgVerification
{
    /// <summary>
    /// Правило проверки, по одному на каждую защиту в конфигурации
    /// </summary>
    public abstract class CzgProtectVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Правило проверки защиты
        /// </summary>
        protected abstract void VerifyProtect(CZGProtect protect, CzgConfigVerificationResult verificationResult);

        /// <summary>
        /// Sealed, so derived rules only check one protect at a time and can't change how protects
        /// are walked.
        /// </summary>
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The cast means this rule only works on a CZGConfig; any other ICzgConfig throws
            // InvalidCastException here.
            foreach (var protect in ((CZGConfig) czgConfig).ProtectList)
            {
                VerifyProtect(protect, verificationResult);
            }
        }
    }
}
