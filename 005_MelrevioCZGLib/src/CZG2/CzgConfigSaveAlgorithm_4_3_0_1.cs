using Melrevio.CZGLib.CZG2.Blocks;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_3_0_1 : CzgConfigSaveAlgorithm_4_3_0_0
  {
    protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
    {
      return new CzgBlocksSaveAlgorithm_4_3_0_1();
    }
  }
}
