using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigFlashVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
		{
			var czg2 = (CzgConfig2)czgConfig;
			// A memory card type is required only from version 4.2.0.0.
			if (czg2.CzgVersion >= (CZGVersion)"4.2.0.0" && czg2.Soft.Flash == null)
			    verificationResult.AddErrorMessage(Resources.CzgConfigFlashVerificationRule_Verify_Не_задан_тип_CompactFlash_, null);
		}
    }
}
