using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// См. <see cref="CzgConfigLoadAlgorithm_4_5_0_9"/>
    /// </summary>
    class CzgConfigLoadAlgorithm_4_5_1_0 : CzgConfigLoadAlgorithm_4_5_0_9
    {
        /// <summary>
        /// См. <see cref="CzgConfigLoadAlgorithm_4_5_0_9"/>
        /// </summary>
        protected override CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new CzgBlocksLoadAlgorithm_4_5_1_0();
        }
        /// <summary>
        /// См. <see cref="CzgConfigLoadAlgorithm_4_5_0_9"/>
        /// </summary>
        protected override CzgSwitchControlsLoadAlgorithm GetSwitchControlsLoadAlgorithm()
        {
            return new CzgSwitchControlsLoadAlgorithm_4_5_1_0();
        }

        /// <summary>
        /// См. <see cref="CzgConfigLoadAlgorithm_4_5_0_9"/>
        /// </summary>
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_1_0();
        }
    }
}
