/*
 * Checks the wave fault location line parameters of a CZG2 configuration. It runs only when there
 * are lines and the client has IsWaveFaultOrRAS or IsRZA set. Each line is tested for a start
 * item, per-group configuration files and, for RAS or RZA clients, three links. Results go into
 * separate name lists, and each non-empty list becomes one message: missing files and start items
 * are warnings, missing links are errors.
 */
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Правила для проверки очереди определения места повреждения.
    /// </summary>
    internal class CzgWaveFaultLocationVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку правил конфигурации.
        /// </summary>
        /// <param name="czgConfig">ЦЗГ-конфигурация.</param>
        /// <param name="verificationResult">Результат проверки.</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var config = (CzgConfig2)czgConfig;
            var parametersLines = config.WaveFaultLocationParameters.ParametersLines;
            // Returns with no messages when the line list is null or empty, or when the client has
            // neither flag set.
            if (parametersLines == null || !parametersLines.Any() ||
                (!config.Client.IsWaveFaultOrRAS && !config.Client.IsRZA)) return;

            var missingFileConfigLines = new List<string>();
            var notAddedImosLink = new List<string>();
            var notAddedInputCurrLink = new List<string>();
            var notAddedInputVoltageLink = new List<string>();
            var notAddedStartImos = new List<string>();


            foreach (var parameter in parametersLines)
            {
                if (parameter.StartVFLSelectItemImos == null)
                    notAddedStartImos.Add(parameter.LineName);

                var lineFileconfigList = new List<string>();
                // FileNameConfigFlc is read by the same index as SettingSuiteList, so an empty
                // name at position i reports setting group i. For example, line L1 with groups A
                // and B and file names "f" and "" produces an entry for L1 listing B.
                for (var i = 0; i < parameter.FileNameConfigFlc.Count; i++)
                {
                    if (string.IsNullOrEmpty(parameter.FileNameConfigFlc[i])) 
                        lineFileconfigList.Add(config.SettingSuiteList[i].Name);
                }
                if(lineFileconfigList.Any())
                    missingFileConfigLines.Add(string.Format("{0}: {1}", parameter.LineName, GetJoinString(lineFileconfigList)));

                // These link checks apply only to RAS or RZA clients. The ?. operator makes a
                // missing selection count the same as one with an empty name, so a line with no
                // start item gets both the earlier warning and this error.
                if (config.Client.IsRASOrRZA && string.IsNullOrEmpty(parameter.StartVFLSelectItemImos?.Name))
                    notAddedImosLink.Add(parameter.LineName);

                if (config.Client.IsRASOrRZA && string.IsNullOrEmpty(parameter.ThreePhaseCurrSelectAnalogInp?.Name))
                    notAddedInputCurrLink.Add(parameter.LineName);

                if (config.Client.IsRASOrRZA && string.IsNullOrEmpty(parameter.ThreePhaseVoltSelectAnalogInp?.Name))
                    notAddedInputVoltageLink.Add(parameter.LineName);
            }

            // Each list is reported once with its names joined by GetJoinString, so many failing
            // lines still give a single message per kind.
            if (missingFileConfigLines.Any())
            {
                verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.WaveFaultLocationVerificationRule_NotAddedFileConfig, GetJoinString(missingFileConfigLines)));
            }
            
            if (notAddedImosLink.Any())
            {
                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.WaveFaultLocationVerificationRule_NotAddedImosLink, GetJoinString(notAddedImosLink)));
            }

            if (notAddedInputCurrLink.Any())
            {
                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.WaveFaultLocationVerificationRule_NotAddedAnalogInputCurrentLink, GetJoinString(notAddedInputCurrLink)));
            }

            if (notAddedInputVoltageLink.Any())
            {
                verificationResult.AddErrorMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.WaveFaultLocationVerificationRule_NotAddedAnalogInputVoltageLink, GetJoinString(notAddedInputVoltageLink)));
            }

            if (notAddedStartImos.Any())
            {
                verificationResult.AddWarningMessage(string.Format(CultureInfo.CurrentCulture,
                    Resources.WaveFaultLocationVerificationRule_StartVFLSelectItemImos, GetJoinString(notAddedStartImos)));
            }
        }
    }
}
