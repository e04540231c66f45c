using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Versions;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_4_0_2 : CzgConfigSaveAlgorithm_4_4_0_1
  {
    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_4_0_2();
    }

    protected override CZGClientSaveAlgorithm GetClientSaveAlgorithm()
    {
      return new CzgClientSaveAlgorithm_4_4_0_2();
    }
  }
}
