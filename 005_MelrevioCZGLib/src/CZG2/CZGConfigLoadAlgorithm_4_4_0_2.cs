using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Алгоритм загрузки настроек цз, v2, v.4.4.0.2
    /// </summary>
    internal class CZGConfigLoadAlgorithm_4_4_0_2 : CZGConfigLoadAlgorithm_4_4_0_1
    {
        /// <summary>
        /// Only soft settings and client data changed relative to 4.4.0.1.
        /// </summary>
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_4_0_2();
        }

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm()
        {
            return new CzgClientLoadAlgorithm_4_4_0_2();
        }
    }
}
