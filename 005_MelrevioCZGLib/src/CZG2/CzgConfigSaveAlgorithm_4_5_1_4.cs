using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
    internal class CzgConfigSaveAlgorithm_4_5_1_4 : CzgConfigSaveAlgorithm_4_5_1_3
    {
        protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
        {
            return new CzgSoftSettingsSaveAlgorithm_4_5_1_4();
        }

        protected override Blocks.CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
        {
            return new Blocks.CzgBlocksSaveAlgorithm_4_5_1_4();
        }
    }
}
