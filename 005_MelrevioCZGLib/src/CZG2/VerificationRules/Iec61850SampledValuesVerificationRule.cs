/*
 * Warns when the configuration has a Module_CPU_SV block but no enabled Ethernet protocol marked
 * Is61850_SV_IN whose first additional parameter contains "3". The warning is added together with
 * a new Iec61850SampledValuesVerificationWarningResolver.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class Iec61850SampledValuesVerificationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        private const int EthernetProtocolInd = 0;

        private const string Ethernet3CzgValue = "3";

        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var cfg = (CzgConfig2)czgConfig;

            var iec = cfg.EthernetProtocols.FirstOrDefault(x => x.Is61850_SV_IN);

            var iec61850SampledValuesVerificationWarningResolver = new Iec61850SampledValuesVerificationWarningResolver();

            // Contains matches "3" anywhere in the value text, so a value such as "13" also
            // passes.
            if (cfg.BlockList.Any(x => x.BlockType == LzgBlockType2.Module_CPU_SV) &&
                !(iec != null && (iec.Enabled && iec.AdditionalParameters[EthernetProtocolInd].Value.ToString().Contains(Ethernet3CzgValue))))
            {
                verificationResult.AddWarningMessage(Resources.IEC61850SampledValues_ProtocolMissingOrDisabled, iec61850SampledValuesVerificationWarningResolver);
            }
        }

        #endregion
    }
}
