using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Versions;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_5_0_0 : CzgConfigSaveAlgorithm_4_4_0_2
  {
    public override void Save(IETALWriter saver, CzgConfig2 czgConfig)
    {
      base.Save(saver, czgConfig);
      // User functions are appended after all inherited sections; their writer comes from a
      // virtual hook, so a later version can replace it.
      var userFunctionsSaveAlgorithm = GetCzgUserFunctionSaveAlgorithm();
      userFunctionsSaveAlgorithm.Save(saver, czgConfig.UserFunctions);
    }
    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_5_0_0();
    }
    protected virtual CzgUserFunctionsSaveAlgorithm GetCzgUserFunctionSaveAlgorithm()
    {
      return new CzgUserFunctionsSaveAlgorithm();
    }
    protected override CalculatedMeasuringListSaveAlgorithm_4_1_0_0 GetCalculatedMeasuringListSaveAlgorithm()
    {
      return new CalculatedMeasuringListSaveAlgorithm_4_5_0_0();
    }
  }
}
