/*
 * Adds errors when CheckProtectsVersions fails on a CzgConfig2. The first message lists each
 * returned protect as its name followed by its base protect name in parentheses. The second
 * message gives Versions.LzgBuildNumber as the revision to use.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
  public class CzgProtectVersionsVerificationRule : CzgConfigVerificationRule
  {
    public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
    {
      var czgConfig2 = czgConfig as CzgConfig2;
      if (czgConfig2 != null)
      {
        Protects.CzgProtect2[] protects;
        if (!czgConfig2.CheckProtectsVersions(out protects))
        {
          verificationResult.AddErrorMessage(Resources.ProtectVersionsInfo + ": " +
                                             GetJoinString(protects.Select(x => $"{x.Name} ({x.LzgProtect.BaseProtectName})")));
          verificationResult.AddErrorMessage(string.Format(Resources.UseValidRevision, czgConfig2.Versions.LzgBuildNumber));
        }
      }
    }
  }
}
