using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CzgVerification;
using Properties = Melrevio.CZGLib.Properties;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgControlPermissionVerificationRule 
        : CzgConfigVerificationRule
    {
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = czgConfig as CzgConfig2;
            if (czgConfig.CzgVersion >= (Melrevio.CZGLib.CZG.Version.CZGVersion)@"4.5.0.9"
                    && cfg != null && cfg.CzgControlPermissions != null
                    && cfg.CzgControlPermissions.Any())
            {
                // The condition cp1 != cp2 keeps an entry from matching itself. At most one error
                // is added, however many entries repeat an address, and it does not name the
                // address.
                if (cfg.CzgControlPermissions.Any(cp1 => cfg.CzgControlPermissions.Any(cp2 => cp1.IpAddress.Equals(cp2.IpAddress) && cp1 != cp2)))
                    verificationResult.AddErrorMessage(Properties.Resources.CzgControlPermissionVerificationRule_DuplicateIPAddressesError);
            }
        }
    }
}
