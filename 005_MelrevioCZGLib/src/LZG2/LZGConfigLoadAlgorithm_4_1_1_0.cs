using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG2.Protects;

namespace Melrevio.CZGLib.LZG2
{
  internal class
    LZGConfigLoadAlgorithm_4_1_1_0 : LZGConfigLoadAlgorithm_4_1_0_9
  {
    #region Конкретные реализации полей

    public static bool LZGVersionSupported(CZGVersion lzgVersion)
    {
      return lzgVersion == "4.1.1.0";
    }

    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
    {
      // Templates and programmable values are read before the base load, so anything the base
      // loads that refers to them can find them already filled.
      lzgConfig.ProgrammableDITemplates.Load(lzgReader);
      lzgConfig.ProgrammableValueList.Load(lzgReader);
      base.Load(lzgReader, lzgConfig);
    }

    #region Фабричные методы

    protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm()
    {
      return new LzgProtectListLoadAlgorithm_4_1_1_0();
    }
    #endregion
    #endregion
  }
}
