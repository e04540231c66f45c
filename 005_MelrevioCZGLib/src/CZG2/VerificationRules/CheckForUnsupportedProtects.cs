/*
 * Reports an error naming the protect when its LZG protect is marked unsupported. The check runs
 * per protect through the CzgProtectVerificationRule2 base.
 */
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  internal class CheckForUnsupportedProtects : CzgProtectVerificationRule2
  {
    protected override void VerifyProtect(CzgProtect2 protect, CzgConfigVerificationResult verificationResult)
    {
      if (protect.LzgProtect.IsUnsupported)
        verificationResult.AddErrorMessage(string.Format(Resources.CheckForUnsupportedProtects_UnsupportedProtect, protect.Name));
    }
  }
}
