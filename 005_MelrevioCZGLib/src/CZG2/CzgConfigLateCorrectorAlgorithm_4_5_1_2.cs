/*
 * Applies version-specific corrections to a CzgConfig2 after loading, running the inherited
 * corrections before the ones added here.
 */
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLateCorrectorAlgorithm_4_5_1_2 : CzgConfigLateCorrectorAlgorithm_4_5_1_1
    {
        public sealed override void Correct(ICzgConfig czgConfig)
        {
            // Configurations of any other type are left untouched.
            if (czgConfig is CzgConfig2 c2)
            {
                base.CorrectConfig(c2);
                CorrectConfig(c2);
            }
        }

        protected override void CorrectConfig(CzgConfig2 czgConfig)
        {
            // Loading the items from the Lzg source, converting the switch-key blocks and then
            // notifying the block list run in this fixed order.
            czgConfig.LoadImosFromLzg(false);

            CorrectEckBlocks(czgConfig);

            czgConfig.BlockList.OnESwitchUpdate();
        }

        protected void CorrectEckBlocks(CzgConfig2 czgConfig)
        {
            // The virtual-to-digital conversion runs only for configurations whose version is
            // above 4.5.1.1.
            if (czgConfig?.CzgVersion > (CZGVersion)"4.5.1.1")
                czgConfig.ESwitchKeyBlockParameters.ConvertingVirtualToDigital();
        }
    }
}
