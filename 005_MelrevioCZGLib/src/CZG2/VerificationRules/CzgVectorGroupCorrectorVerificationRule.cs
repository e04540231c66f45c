/*
 * Checks transformer vector group correctors on each side, and does so only when the configuration
 * is a CZG2 one that supports them. Failing corrector names are gathered into one error list, and
 * failing corrector-side pairs into one warning list. Each list is then reported as a single
 * comma-separated message.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правила проверки элементов сравнения векторных групп трансформаторов.
    /// </summary>
    internal class CzgVectorGroupCorrectorVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правил конфигурации.
        /// </summary>
        /// <param name="czgConfig">ЦЗГ-конфигурация.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
          
            var czg =czgConfig as CzgConfig2;
            // The as cast yields null for other configuration types, and the rule then returns
            // without adding anything.
            if (czg == null || !czg.IsVectorGroupCorrectorSupported()) return;

            var vectorCorrectorsWithErrors = new List<string>();
            var vectorCorrectorsWithWarning = new List<string>();

            foreach (var vectorCorrector in czg.VectorGroupCorrectorList)
            foreach (var side in vectorCorrector.SidesCorrectors)
            {
                // A grounded side with a zero-sequence current and an input chain whose
                // transformation is within Features.Tolerance of zero marks the whole corrector as
                // an error.
                if (side.GroundingTT && side.ZeroSequenceCurrent != null && side.InputChain != null &&
                    Math.Abs(side.InputChain.Transformation) < Features.Tolerance)
                {
                    vectorCorrectorsWithErrors.Add(vectorCorrector.Name);
                    // The break leaves this corrector's side loop, so its name is added only once
                    // and its remaining sides are not checked for the warning.
                    break;
                }

                // A grounded side with no zero-sequence current is warned on as "corrector side",
                // built from the two names joined by a space.
                if (side.GroundingTT && side.ZeroSequenceCurrent == null)
                    vectorCorrectorsWithWarning.Add(
                        string.Format(CultureInfo.CurrentCulture, "{0} {1}", vectorCorrector.Name, side.Name));
            }

            if (vectorCorrectorsWithErrors.Count > 0)
                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.VerificationRule_CorrectorErrorPhsCTrat,
                    string.Join(", ", vectorCorrectorsWithErrors)));

            if (vectorCorrectorsWithWarning.Count > 0)
                verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.VectorGroupCorrectorVerificationRule_ZeroSequenceCurrent_ErrorMsg,
                    string.Join(", ", vectorCorrectorsWithWarning)));
        }
    }
}
