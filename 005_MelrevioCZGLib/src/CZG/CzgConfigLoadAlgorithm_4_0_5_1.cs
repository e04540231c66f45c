using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG
{
    [SupportedCZGVersions("4.0.5.1")]
    internal class CzgConfigLoadAlgorithm_4_0_5_1 : CZGConfigLoadAlgorithm_4_0_5_0
    {
        /// <summary>
        /// Only switch and switch phase reading changes from 4.0.5.0.
        /// </summary>
        protected override CZGSwitchListLoadAlgorithm GetSwitchListLoadAlgorithms()
        {
            return new CzgSwitchListLoadAlgorithm_4_0_5_1();
        }

        protected override CZGSwitchPhaseLoadAlgorithm GetSwitchPhaseLoadAlgorithm()
        {
            return new CZGSwitchPhaseLoadAlgorithm_4_0_5_1();
        }
    }
}
