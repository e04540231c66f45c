using System;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2.Protects;
using Version = Melrevio.CZGLib.CZG.Version;

namespace Melrevio.CZGLib.LZG2
{
    class LZGConfigLoadAlgorithm_4_1_0_0 : LZGConfigLoadAlgorithm_4_0_3_2
    {
        public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
        {
            return (lzgVersion == "4.1.0.0");
        }

        public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
        {
            base.Load(lzgReader, lzgConfig);
        }
    }
  
  class LZGConfigLoadAlgorithm_4_1_0_1 : LZGConfigLoadAlgorithm_4_1_0_0
  {
    public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
    {
      return (lzgVersion == "4.1.0.1");
    }

    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
    {
      base.Load(lzgReader, lzgConfig);
      // Virtual analog input blocks are read after all the components of earlier versions.
      lzgConfig.VirtualAnalogInputsBlocks.Load(lzgReader);
    }
  }

  class LZGConfigLoadAlgorithm_4_1_0_2 : LZGConfigLoadAlgorithm_4_1_0_1
  {
    public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
    {
      return (lzgVersion == "4.1.0.2");
    }

    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
    {
      base.Load(lzgReader, lzgConfig);

      // Logic functions and functional blocks are read before the SV data, control models and
      // Ethernet interfaces. Later versions inherit this order.
      lzgConfig.LogicFuncsList.Load(lzgReader);
      lzgConfig.FunctionalBlocksList.Load(lzgReader);

      lzgConfig.SVDataSetValueList.Load(lzgReader);
      lzgConfig.SVInputsParametersList.Load(lzgReader);
      lzgConfig.SmvInputBlocks.Load(lzgReader);

      lzgConfig.CtlModelList.Load(lzgReader);

      GetEthernetInterfaceListLoadAlgorithm().Load(lzgReader, lzgConfig.EthernetInterfaceList);
    }

    protected override ILZGComponentLoadAlgorithm GetDescriptionUstLELoadAlgorithm()
    {
      return new LzgDescriptionUstLELoadAlgorithm_4_1_0_2();
    }

    protected virtual ILZGComponentLoadAlgorithm GetEthernetInterfaceListLoadAlgorithm()
    {
      return new LzgEthernetInterfaceListLoadAlgorithm();
    }
  }

  class LZGConfigLoadAlgorithm_4_1_0_3 : LZGConfigLoadAlgorithm_4_1_0_2
  {
    public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
    {
      return (lzgVersion == "4.1.0.3");
    }

    public override void Load(IETALReader lzgReader, LzgConfig2 lzgConfig)
    {
      base.Load(lzgReader, lzgConfig);

      GetUserDataLoadAlgorithm().Load(lzgReader, lzgConfig.UserData);
      GetAddressTypesLoadAlgorithm().Load(lzgReader, lzgConfig.AddressTypes);
      GetCalcMeasuringFuncListLoadAlgorithm().Load(lzgReader, lzgConfig.CalcMeasuringFuncList);

      // This runs only after the list has been filled from the file, so it acts on the loaded
      // functions.
      lzgConfig.CalcMeasuringFuncList.AddMinMaxParamUndefinedFunction();
    }

    protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm() { return new LzgProtectListLoadAlgorithm_4_1_0_3(); }

    protected virtual ILZGComponentLoadAlgorithm GetCalcMeasuringFuncListLoadAlgorithm() { return new CalcMeasuring.LZGCalcMeasuringFuncListLoadAlgorithm(); }

    protected virtual ILZGComponentLoadAlgorithm GetAddressTypesLoadAlgorithm() { return new LZGAddressTypesLoadAlgorithm(); }

    protected virtual ILZGComponentLoadAlgorithm GetUserDataLoadAlgorithm() { return new LzgUserDataLoadAlgorithm(); }
  }

  class LZGConfigLoadAlgorithm_4_1_0_4 : LZGConfigLoadAlgorithm_4_1_0_3
  {
    public new static bool LZGVersionSupported(Version.CZGVersion lzgVersion)
    {
      return (lzgVersion == "4.1.0.4");
    }

    protected override ILZGComponentLoadAlgorithm GetProtectsLoadAlgorithm() { return new LzgProtectListLoadAlgorithm_4_1_0_4(); }
  }
}
