using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Verifies a configuration for identifiers consistency.
    /// </summary>
    class IdVerificationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        /// <summary>
        /// Verifies a configuration for consistency. Stores the result into <paramref name="verificationResult"/>.
        /// </summary>
        /// <param name="czgConfig">Configuration for verification.</param>
        /// <param name="verificationResult">Verification result.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // Other configuration types get no identifier assignment.
            CzgConfig2 cfg = czgConfig as CzgConfig2;
            if (cfg == null)
                return;

            ((CzgConfigIntegrityManager2)cfg.IntegrityManager).AssignIdentifiers();
        }

        #endregion
    }
}
