/*
 * Reports an error for RAS clients when a calculated measurement with an oscillogram channel name
 * has a name longer than 31 characters.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;
using System.Linq;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigCalcMeasureVerificationRule : CzgConfigVerificationRule
    {
        public sealed override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var config = (CzgConfig2)czgConfig;
            // Blank or whitespace channel names are exempt, and a name of exactly 31 characters
            // passes.
            if (config.Client.IsRAS && config.CalculatedMeasuringList.Any(calcMeasure => !string.IsNullOrWhiteSpace(calcMeasure.OscillChannelName) && calcMeasure.Name.Length > 31))
            {
                verificationResult.AddErrorMessage(Resources.CzgCalcMeasure_lengthNameExceeded);
            }
        }
    }
}
