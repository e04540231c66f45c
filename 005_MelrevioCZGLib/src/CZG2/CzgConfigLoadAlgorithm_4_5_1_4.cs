using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigLoadAlgorithm_4_5_1_4 : CzgConfigLoadAlgorithm_4_5_1_3
    {
        protected override CzgSoftSettingsLoadAlgorithm_4_1_0_0 GetSoftLoadAlgorithm()
        {
            return new CzgSoftSettingsLoadAlgorithm_4_5_1_4();
        }

        protected override Blocks.CzgBlocksLoadAlgorithm_4_1_0_0 GetBlockListLoadAlgorithm()
        {
            return new Blocks.CzgBlocksLoadAlgorithm_4_5_1_4();
        }
    }
}
