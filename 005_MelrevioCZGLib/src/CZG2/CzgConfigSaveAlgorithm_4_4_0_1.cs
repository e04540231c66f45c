using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Logic;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Versions;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_4_0_1 : CzgConfigSaveAlgorithm_4_4_0_0
  {
    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_4_0_1();
    }

    protected override CZGProjectSaveAlgorithm GetProjectSaveAlgorithm()
    {
      return new CZGProjectSaveAlgorithm_4_4_0_1();      
    }

    protected override CzgLogicElementsSaveAlgorithm_4_1_0_0 GetLogicElementsSaveAlgorithm()
    {
      return new CzgLogicElementsSaveAlgorithm_4_4_0_1();
    }    

    protected override CzgMatrixSaveAlgorithm_4_1_0_0 GetMatrixSaveAlgorithm()
    {
      return new CzgMatrixSaveAlgorithm_4_4_0_1();
    }

    protected override CzgOffMatrixSaveAlgorithm_4_1_0_0 GetOffMatrixSaveAlgorithm()
    {
      return new CzgOffMatrixSaveAlgorithm_4_4_0_1();
    }

    /// <summary>
    /// This overrides the hook that 4_4_0_0 introduced, so the buffer written at the end of that
    /// Save uses this writer.
    /// </summary>
    protected override CzgTempBufferLESaveAlgorithm GetCzgTempBufferLESaveAlgorithm()
    {
      return new CzgTempBufferLESaveAlgorithm_4_4_0_1();
    }
  }
}
