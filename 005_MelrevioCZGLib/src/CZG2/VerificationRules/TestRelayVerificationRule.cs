/*
 * Adds a warning when the Soft settings name a test relay but no digital cabinet output is
 * assigned to it; configs that are not CzgConfig2 are ignored.
 */
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    class TestRelayVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig2 = czgConfig as CzgConfig2;
            if (czgConfig2 == null) return;

            if (czgConfig2.Soft.TestRelay != null &&
                czgConfig2.Soft.TestRelayDigitalCabinetOutput == null)
            {
                verificationResult.AddWarningMessage(Properties.Resources.TestRelayVerificationRule_Verify);
            }
        }
    }
}
