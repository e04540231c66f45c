using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Measurings;

namespace Melrevio.CZGLib.CZG2
{
  internal class CzgConfigSaveAlgorithm_4_5_0_1 : CzgConfigSaveAlgorithm_4_5_0_0
  {
    public override void Save(global::Melrevio.CZGLib.ETAL.IETALWriter saver, CzgConfig2 czgConfig)
    {
      base.Save(saver, czgConfig);
      var hirschmannSaveAlgorithm = GetCzgHirschmannSaveAlgorithm();
      // The writer is built either way, but the section is written only when a CPU block exists
      // and its LzgBlock has HirshmannExists set; with no CPU block, the file has no such section.
      if(czgConfig.BlockList.CpuBlock != null && czgConfig.BlockList.CpuBlock.LzgBlock.HirshmannExists)
        hirschmannSaveAlgorithm.Save(saver, czgConfig.Hirschmann);
    }

    protected override CzgSoftSettingsSaveAlgorithm_4_1_0_0 GetSoftSaveAlgorithm()
    {
      return new CzgSoftSettingsSaveAlgorithm_4_5_0_1();
    }

    protected override CzgBlocksSaveAlgorithm_4_1_0_0 GetBlockListSaveAlgorithm()
    {
      return new CzgBlocksSaveAlgorithm_4_5_0_1();
    }
    protected override CzgChainsSaveAlgorithm_4_1_0_0 GetChainListSaveAlgorithm()
    {
      return new CzgChainsSaveAlgorithm_4_5_0_1();
    }
    protected override InGooseSettingsSaveAlgorithm GetIec61850InGooseSettingsSaveAlgorithm()
    {
      return new InGooseSettingsSaveAlgorithm_4_5_0_1();
    }

    protected override IndicationMeasuringsSaveAlgorithm_4_1_1_0 GetIndicationMeasuringsSaveAlgorithm()
    {
      return new IndicationMeasuringsSaveAlgorithm_4_5_0_1();
    }
    protected virtual CzgHirschmannSaveAlgorithm_4_5_0_1 GetCzgHirschmannSaveAlgorithm()
    {
      return new CzgHirschmannSaveAlgorithm_4_5_0_1();
    }
  }
}
