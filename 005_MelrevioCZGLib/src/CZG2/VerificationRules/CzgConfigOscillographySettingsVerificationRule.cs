/*
 * Checks a CzgConfig2's oscillography settings against two limits and records errors. An
 * oscillogram count above the maximum computed by the settings comes with an
 * OscillographySettingsResolver that lowers the count to that maximum. A total recording time
 * above the maximum time is reported with no resolver offered.
 */
using System;

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigOscillographySettingsVerificationRule : CzgConfigVerificationRule
    {
        public override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czgConfig2 = (CzgConfig2) czgConfig;
            var oscillographySettings = czgConfig2.Soft.OscillographySettings;

            int requiredOscillograms = oscillographySettings.OscillogramsCount; // задано
            // The same argument, 1048576, is passed here and in
            // OscillographySettingsResolver.Resolve, so the reported maximum and the value the
            // resolver writes come from the same call on the same settings.
            var maxOsc = oscillographySettings.GetMaximumOscillogrammsCount(1048576);
            if (oscillographySettings.OscillogramsCount > maxOsc)
            {
                verificationResult.AddErrorMessage(
                    string.Format(Resources.CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_кол_ва_осциллограмм__Задано__0___максимум__1__, requiredOscillograms, maxOsc),
                    new OscillographySettingsResolver(maxOsc));
            }

            // The total is the sum of the three intervals: for example, 2 s before, 3 s maximum
            // crash time and 1 s after give 6 s. That fails if GetMaxOscillographyTime returns 5,
            // which TimeSpan.FromSeconds reads as seconds.
            TimeSpan time = oscillographySettings.MaximumCrashTime + oscillographySettings.TimeAfterCrash +
                            oscillographySettings.TimeBeforeCrash;
            if (time > TimeSpan.FromSeconds(oscillographySettings.GetMaxOscillographyTime()))
            {
                verificationResult.AddErrorMessage(
                    string.Format(Resources.CzgConfigOscillographySettingsVerificationRule_Verify_Превышение_максимального_времени_записи_осциллограммы__Задано_общее_время_записи__0___максимум__1__,
                                  time, TimeSpan.FromSeconds(oscillographySettings.GetMaxOscillographyTime())));
            }
        }
    }

    /// <summary>
    /// Keeps the maximum found during verification only for its Description text. Resolve works the
    /// maximum out again from the current settings and does not use the stored value.
    /// </summary>
    internal class OscillographySettingsResolver : CzgConfigVerificationErrorResolver
    {
        private readonly int maximumOscillogrammsCount;

        public override string Description
        {
            get
            {
                return string.Format(Resources.OscillographySettingsResolver_Description,
                                                    maximumOscillogrammsCount);
            }
        }

        public OscillographySettingsResolver(int _maximumOscillogrammsCount)
        {
            maximumOscillogrammsCount = _maximumOscillogrammsCount;
        }

        public override void Resolve(CZG.ICzgConfig czgConfig)
        {
            var czg = (CzgConfig2)czgConfig;
            CzgOscillographySettings oSet = czg.Soft.OscillographySettings;
            oSet.OscillogramsCount = oSet.GetMaximumOscillogrammsCount(1048576);
        }
    }
}
