using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм корректировки конфигурации цифровой защиты, v2, 5.0.0.0.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_5_0_0_0 : CzgConfigCorrectorAlgorithm_4_5_1_0
    {
        public override void CorrectCzgConfigEncoding(CzgConfig2 czgConfig)
        {
            // This version uses the file format's encoding instead of UTF-8.
            czgConfig.Versions.CzgEncoding = ETALFormatInfo.Encoding;
        }
    }
}
