using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CzgVerification;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.VerificationRules
{
    /// <summary>
    /// Класс проверяет превышение максимального размера среза
    /// </summary>
    class CzgConfigOscillographySliceSizeVerificationRule : CzgConfigVerificationRule
    {
        /// <summary>
        /// Выполняет проверку превышения максимального размера среза осциллографирования
        /// </summary>
        /// <param name="czgConfig">конфигурация</param>
        /// <param name="verificationResult">результаты проверки</param>
        public override void Verify(ICzgConfig czgConfig, CzgConfigVerificationResult verificationResult)
        {
            // The size limit itself is decided inside CzgConfig2; this rule only turns a positive
            // result into an error that shows the maximum.
            var czgCfg = (CzgConfig2)czgConfig;

            if (czgCfg.OscillographySliceSizeTooLarge())
            {
                verificationResult.AddErrorMessage(string.Format(Resources.CzgConfigOscillographySliceSizeVerificationRule_ExceedingTheMaximumSizeOfOscillographySlice_0_words, czgCfg.MaxOscillographySliceSize));
            }
        }
    }
}
