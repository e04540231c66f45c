using System.Text;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм корректировки конфигурации цифровой защиты, v2, 5.0.0.2.
    /// </summary>
    internal class CzgConfigCorrectorAlgorithm_5_0_0_2 : CzgConfigCorrectorAlgorithm_5_0_0_0
    {
        /// <summary>
        /// Корректировка кодировки файла цз.
        /// </summary>
        /// <param name="czgConfig">Конфигурация цз.</param>
        public override void CorrectCzgConfigEncoding(CzgConfig2 czgConfig)
        {
            // Goes back to UTF-8, overriding the encoding set for 5.0.0.0.
            czgConfig.Versions.CzgEncoding = new UTF8Encoding();
        }
    }
}
