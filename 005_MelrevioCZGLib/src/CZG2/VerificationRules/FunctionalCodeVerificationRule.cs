/*
 * Adds errors about the client's functionality code and station code and the oscilloscope
 * frequency, but only for a CzgConfig2 that has a client, an LZG configuration and at least one
 * functionality code to choose from.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Verifies a configuration for functionality code consistency.
    /// </summary>
    class FunctionalCodeVerificationRule : CzgConfigVerificationRule
    {
        #region Overrides of CzgConfigVerificationRule

        /// <summary>
        /// Verifies a configuration for consistency. Stores the result into <paramref name="verificationResult"/>.
        /// </summary>
        /// <param name="czgConfig">Configuration for verification.</param>
        /// <param name="verificationResult">Verification result.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            CzgConfig2 cfg = czgConfig as CzgConfig2;
            if (cfg == null || cfg.Client == null || cfg.LZGConfig == null || !cfg.LZGConfig.FunctionalityCodeList.Any())
                return;

            // Each check adds its own error independently, so one run can report all three.
            if (cfg.Client.IsEmptyFunctionalityCode)
                verificationResult.AddErrorMessage(Resources.FunctionalCodeVerificationRule_Verify_Не_выбран_код_функционального_назначения);

            // A station code of "0" is treated as no object name having been chosen.
            if (cfg.Client.StationCode == "0")
                verificationResult.AddErrorMessage(Resources.FunctionalCodeVerificationRule_Verify_Не_выбрано_наименование_объекта_);

            if (cfg.Soft.OscillFrequency == 2 && cfg.LZGConfig.VerCore < "8.0.0.0")
                verificationResult.AddErrorMessage(Resources.CzgConfig_IncorrectOscilloscopeFrequency);
        }

        #endregion
    }
}
