using System.Linq;

using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;


namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    internal class CzgConfigSettingsSetVerificationRule : CzgConfigVerificationRule
    {
        public sealed override void Verify(CZG.ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            var czg = (CzgConfig2)czgConfig;

            // иммитаторы проверяем на вхождение в список
            foreach (var setting in czg.SettingSuiteList)
            {
                // Suites with nothing to check are skipped, and a null Matrix skips every suite.
                if (setting == null || setting.IMOSActivating == null || czg.Matrix == null)
                    continue;

                if (setting.IMOSActivating.Index >= czg.Matrix.Count || setting.IMOSActivating.Index < 0)
                {
                    // The suite number is reported one-based, so Index 0 appears as 1.
                    verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigSettingsSetVerificationRule_ImosIsAbsentInImosList, setting.Index + 1), null);
                    // Verification changes the configuration here. With the reference cleared, a
                    // later pass skips this suite instead of reporting it again.
                    setting.IMOSActivating = null;
                }
            }

            if (czg.CzgVersion >= (CZGVersion)"4.5.0.7" && czg.SettingSuiteList.Count > 1)
            {
                if (czg.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.ECK
                    || czg.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.Imos)
                {
                    // Группировка по значению источника сигнала
                    if (czg.SettingSuiteList.Any(suite => suite.SourceSignalIndex == -1))
                    {
                        // -1 marks an unset source. Any unset suite gives this error, and the
                        // duplicate check is then skipped.
                        verificationResult.AddErrorMessage(Resources.CzgConfigSettingsSetVerificationRule_ActivationSignalsFilled, null);
                    }
                    else
                    {
                        // Groups the suites by source index. For example, indices 2, 5, 2 form a
                        // group of two under 2, which gives one error however many duplicates
                        // there are.
                        var doubleSources = czg.SettingSuiteList.GroupBy(setting => setting.SourceSignalIndex)
                            .Where(group => group.Count() > 1)
                            .Select(group => group.Key);
                        if (doubleSources.Any())
                            verificationResult.AddErrorMessage(Resources.CzgConfigSettingsSetVerificationRule_ActivationSignalDifferent, null);
                    }
                }
                if (czg.SettingSuiteList.SwitchGroupSource == CzgSwitchGroupSourceMode.DecoderSignal)
                {
                    // The required signals depend on the suite count: 2 suites need
                    // DecoderSignal1, 3 or 4 need signals 1 and 2, and 5 or more need signals 1 to
                    // 3. Because && binds tighter than ||, each count range is tested on its own.
                    if (czg.SettingSuiteList.Count == 2 && (czg.SettingSuiteList.DecoderSignal1 == null) ||
                        (czg.SettingSuiteList.Count > 2 && czg.SettingSuiteList.Count < 5 &&
                        (czg.SettingSuiteList.DecoderSignal1 == null || czg.SettingSuiteList.DecoderSignal2 == null)) ||
                        (czg.SettingSuiteList.Count >= 5 && (czg.SettingSuiteList.DecoderSignal1 == null ||
                        czg.SettingSuiteList.DecoderSignal2 == null || 
                        czg.SettingSuiteList.DecoderSignal3 == null)))
                        verificationResult.AddErrorMessage(Resources.CzgConfigSettingsSetVerificationRule_DecodersSignalsFilled, null);
                    else
                    {
                        // Reached only when the required signals are set. With 2 suites there is a
                        // single signal and no pair to compare; larger counts compare each
                        // required pair with ==.
                        if (czg.SettingSuiteList.Count > 2 && czg.SettingSuiteList.Count < 5 &&
                        czg.SettingSuiteList.DecoderSignal1 == czg.SettingSuiteList.DecoderSignal2 ||
                        czg.SettingSuiteList.Count >= 5 &&
                        (czg.SettingSuiteList.DecoderSignal1 == czg.SettingSuiteList.DecoderSignal2 ||
                        czg.SettingSuiteList.DecoderSignal1 == czg.SettingSuiteList.DecoderSignal3 ||
                        czg.SettingSuiteList.DecoderSignal2 == czg.SettingSuiteList.DecoderSignal3))
                        verificationResult.AddErrorMessage(Resources.CzgConfigSettingsSetVerificationRule_DecodersSignalDifferent, null);
                    }
                }
            }            
        }
    }
}
