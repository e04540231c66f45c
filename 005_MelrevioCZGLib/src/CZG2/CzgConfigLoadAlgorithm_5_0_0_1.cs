using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Загрузчик конфигурации для <see cref="Config2.MIN_CONFIGURATION_VERSION_CZG_5_0_0_1_R23470"/> и выше
    /// </summary>
    internal class CzgConfigLoadAlgorithm_5_0_0_1 : CzgConfigLoadAlgorithm_5_0_0_0
    {
        /// <summary>
        /// Only the network and client readers change from 5.0.0.0. The order of sections and the
        /// virtual input linking are inherited.
        /// </summary>
        protected override CzgNetworkLoadAlgorithm_4_5_0_2 GetNetworkLoadAlgorithm() => new CzgNetworkLoadAlgorithm_5_0_0_1();

        protected override CZGClientLoadAlgorithm GetClientLoadAlgorithm() => new CzgClientLoadAlgorithm_5_0_0_1();
    }
}
