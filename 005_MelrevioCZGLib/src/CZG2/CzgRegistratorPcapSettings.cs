using System;
using System.Globalization;

using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.LZG2;

namespace Melrevio.CZGLib.CZG2
{
  [Serializable]
  public class CzgRegistratorPcapSettings : CZGObject<CzgSoftSettings2>
  {
    /// <summary>
    /// These are the fallbacks when there is no LZG config or its version is below 5.0.0.2.
    /// </summary>
    private const int DefaultMaxFilesCount      = 10;
    private const int DefaultNetworkInterface   = 0;
    private const int DefaultMaxFileSize        = 10;
    private const int DefaultMaxTimeBeforeCrash = 10;
    private const int DefaultMaxTimeAfterCrash  = 10;
    /// <summary>
    /// The setter is private because the parameter objects are assigned only in the constructor;
    /// callers change values through the matching property.
    /// </summary>
    public ICzgParameter<bool> EnabledRegPcap_Param
    {
      get;
      private set;
    }

    public bool EnabledRegPcap
    {
      get { return GetCzgParameterValue( EnabledRegPcap_Param ); }
      set { SetCzgParameterValue( EnabledRegPcap_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public ICzgParameter<int> NetworkInterface_Param
    {
      get;
      private set;
    }

    public int NetworkInterface
    {
      get { return GetCzgParameterValue( NetworkInterface_Param ); }
      set { SetCzgParameterValue( NetworkInterface_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public ICzgParameter<int> MaxTimeBeforeCrash_Param
    {
      get;
      private set;
    }

    public int MaxTimeBeforeCrash
    {
      get { return GetCzgParameterValue( MaxTimeBeforeCrash_Param ); }
      set { SetCzgParameterValue( MaxTimeBeforeCrash_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public ICzgParameter<int> MaxTimeAfterCrash_Param
    {
      get;
      private set;
    }

    public int MaxTimeAfterCrash
    {
      get { return GetCzgParameterValue( MaxTimeAfterCrash_Param ); }
      set { SetCzgParameterValue( MaxTimeAfterCrash_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public ICzgParameter<int> MaxFilesCount_Param
    {
      get;
      private set;
    }

    public int MaxFilesCount
    {
      get { return GetCzgParameterValue( MaxFilesCount_Param ); }
      set { SetCzgParameterValue( MaxFilesCount_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public ICzgParameter<int> MaxFileSize_Param
    {
      get;
      private set;
    }

    public int MaxFileSize
    {
      get { return GetCzgParameterValue( MaxFileSize_Param ); }
      set { SetCzgParameterValue( MaxFileSize_Param, value ); }
    }
    //---------------------------------------------------------------------------
    public CzgRegistratorPcapSettings( CzgSoftSettings2 owner ) : base( owner )
    {
      // Start from the defaults, with recording switched off.
      int networkInterface      = DefaultNetworkInterface;
      int maxTimeBeforeCrash    = DefaultMaxTimeBeforeCrash;
      int maxTimeAfterCrash     = DefaultMaxTimeAfterCrash;
      int maxFilesCount         = DefaultMaxFilesCount;
      int maxFileSize           = DefaultMaxFileSize;
      bool enabledRegPcap       = false;
      // The null test runs first, so the version compare is skipped when there is no LZG config.
      if ( owner.Owner.LZGConfig != null &&
        owner.Owner.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.2" )
      {
        LzgLimitsList limits          = owner.Owner.LZGConfig.LimitsList;
        // Every limit entry is optional. A missing Pcap_Recorder_0 leaves recording off. Missing
        // entries 1 to 5 fall back to literal 0 or 10, which equal the constants above.
        if ( limits.Pcap_Recorder_0 != null )
          enabledRegPcap              = int.Parse( limits.Pcap_Recorder_0.DefaultValue, CultureInfo.CurrentCulture ) > 0;
        networkInterface              = limits.Pcap_Recorder_1 != null ? int.Parse( limits.Pcap_Recorder_1.DefaultValue, CultureInfo.CurrentCulture ) : 0;
        maxTimeBeforeCrash            = limits.Pcap_Recorder_2 != null ? int.Parse( limits.Pcap_Recorder_2.DefaultValue, CultureInfo.CurrentCulture ) : 10;
        maxTimeAfterCrash             = limits.Pcap_Recorder_3 != null ? int.Parse( limits.Pcap_Recorder_3.DefaultValue, CultureInfo.CurrentCulture ) : 10;
        maxFilesCount                 = limits.Pcap_Recorder_4 != null ? int.Parse( limits.Pcap_Recorder_4.DefaultValue, CultureInfo.CurrentCulture ) : 10;
        maxFileSize                   = limits.Pcap_Recorder_5 != null ? int.Parse( limits.Pcap_Recorder_5.DefaultValue, CultureInfo.CurrentCulture ) : 10;
      }
      // The parameters are created only after every value is decided, so each starts with its
      // final initial value.
      EnabledRegPcap_Param  = this.CreateCzgParameter( enabledRegPcap );
      NetworkInterface_Param = this.CreateCzgParameter( networkInterface );
      MaxTimeBeforeCrash_Param = this.CreateCzgParameter( maxTimeBeforeCrash );
      MaxTimeAfterCrash_Param  = this.CreateCzgParameter( maxTimeAfterCrash );
      MaxFilesCount_Param = this.CreateCzgParameter( maxFilesCount );
      MaxFileSize_Param   = this.CreateCzgParameter( maxFileSize );
    }

  }
}
