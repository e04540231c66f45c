/*
 * When the config is a CzgConfig2 with the automatic IEC 61850 data model enabled, warns about
 * control-mode bays that have no Lockey, quoting each bay's description.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgBayVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            CzgConfig2 czg;
            // The as-cast means other config types are skipped without any message.
            if ((czg = czgConfig as CzgConfig2) != null &&
              CzgConfigExtension.IsAuto61850DataModelEnabled(czg))
            {
                List<string> list =
                    czg.ControlModeSource.CzgBays.Where(bay => bay.Lockey == null)
                    .Select(bay => string.Format(CultureInfo.CurrentCulture, "\"{0}\"", bay.Description))
                    .ToList();
                // One bay gives the singular message. Several bays are joined with ", " into the
                // plural message, for example "A", "B". No bays gives no warning.
                if (list.Count == 1)
                    verificationResult.AddWarningMessage(
                      string.Format(CultureInfo.CurrentCulture, Resources.CzgBayVerificationRule_Verify_Bay_Error, list[0]));
                else if (list.Count > 1)
                    verificationResult.AddWarningMessage(
                      string.Format(CultureInfo.CurrentCulture, Resources.CzgBayVerificationRule_Verify_BayError, string.Join(", ", list)));
            }
        }
    }
}
