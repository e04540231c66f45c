using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class ProtectExecutionPeriodCorrect : CzgProtectVerificationRule2
    {
        protected override void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult)
        {
            if (!(protect.Owner.CzgConfig.LZGConfig.LZGVersion >= (CZGVersion)"4.0.3.1") || protect.Samples.DefaultSamplesCount() == protect.Samples.Count)
                return;

            verificationResult.AddWarningMessage(string.Format(Resources.CzgProtect_SecuritySampleParametersIncorrect, protect.Name), ExecutionPeriodProblemResolver(protect), false, true);
        }

        private static CzgConfigVerificationErrorResolver ExecutionPeriodProblemResolver(CzgProtect2 protect)
        {
            // The delegate ignores the configuration it receives and works on the captured
            // protect.
            return new DelegateCzgConfigVerificationErrorResolver((CzgConfig2 conf) => protect.Samples.InitializeDefaultSamples(), Resources.CzgProtect_CorrectionParametersProtectionSamples);
        }
    }
}
