using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  internal class
    LZGConfigLoadAlgorithm_4_1_1_1 : LZGConfigLoadAlgorithm_4_1_1_0
  {
    #region Конкретные реализации полей

    /// <summary>
    /// Exact string comparison with the version, with no range or prefix match.
    /// </summary>
    public static bool LZGVersionSupported(CZGVersion lzgVersion)
    {
      return lzgVersion == "4.1.1.1";
    }

    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
    {
      base.Load(lzgReader, lzgConfig);
      // Each factory call creates a new loader that takes the reader and the target list, while
      // the switchgear and registrator sections below load themselves from the reader.
      GetInternalDspCommandListLoadAlgorithm().Load(lzgReader, lzgConfig.InternalDspCommandList);
      GetServiceListLoadAlgorithm().Load(lzgReader, lzgConfig.ServiceList);
      GetTerminalInfoBitsListLoadAlgorithm().Load(lzgReader, lzgConfig.TerminalInfoBitsList);
      lzgConfig.SwitchgearControlNames.Load(lzgReader);
      lzgConfig.SwitchgearControlBlocks.Load(lzgReader);
      GetManufactureInformationLoadAlgorithm().Load(lzgReader, lzgConfig.ManufactureInformationList);
      lzgConfig.RegistratorDefaultNamesJournals.Load(lzgReader);
    }

    #region Фабричные методы

    protected override ILZGComponentLoadAlgorithm GetRegStateDspListLoadAlgorithm()
    {
      return new LzgRegStateDspListLoadAlgorithm_4_1_1_1();
    }

    protected override ILZGComponentLoadAlgorithm GetRegSsfListLoadAlgorithm()
    {
      return new LzgRegSsfListLoadAlgorithm_4_1_1_1();
    }

    protected virtual ILZGComponentLoadAlgorithm GetInternalDspCommandListLoadAlgorithm()
    {
      return new LzgInternalDspCommandLoadAlgorithm();
    }

    protected virtual ILZGComponentLoadAlgorithm GetServiceListLoadAlgorithm()
    {
      return new LzgServiceListLoadAlgorithm();
    }

    protected virtual ILZGComponentLoadAlgorithm GetTerminalInfoBitsListLoadAlgorithm()
    {
      return new LzgTerminalInfoBitsListLoadAlgorithm();
    }

    protected virtual ILZGComponentLoadAlgorithm GetManufactureInformationLoadAlgorithm()
    {
      return new LzgManufacterInformationLoadAlgorithm();
    }

    protected override ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm()
    {
      return new LzgEthernetInterfaceListLoadAlgorithm_4_1_1_1();
    }

    protected override ILZGComponentLoadAlgorithm GetEckMenuItemsLoadAlgorithm()
    {
      return new LZGEckMenuItemsLoadAlgorithm_4_1_1_1();
    }

    protected override ILZGComponentLoadAlgorithm GetInterfaceListLoadAlgorithm()
    {
      return new LzgInterfaceListLoadAlgorithm_4_1_1_1();
    }

    #endregion

    #endregion
  }
}
