/*
 * Adds a warning naming each IEC 61850 report block whose data set is unset. The warnings do not
 * stop verification.
 */
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class BlockReportVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The cast throws InvalidCastException if any other ICzgConfig implementation is
            // passed.
            CzgConfig2 czgConfig2 = (CzgConfig2)czgConfig;
            foreach (ReportBlock reportBlock in czgConfig2.Iec61850Settings.ReportBlocks)
            {
                if (reportBlock.DataSet == null)
                {
                    verificationResult.AddWarningMessage(
                      string.Format(Resources.BlockReportVerificationRule_Verify_Блок_отчетов__0__не_привязан_к_набору_данных, reportBlock.Name));
                }
            }
        }
    }
}
