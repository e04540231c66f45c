/*
 * Keeps a configuration's Ethernet protocol list, where each entry wraps one program protocol from
 * the attached LZG description and holds its enabled, write and sync flags plus typed additional
 * parameters. The list constructors seed entries chosen by LZG version, each entry's constructor
 * fills its parameters with defaults, and the load and save algorithms rebuild or persist them.
 * Entries stay ordered by program protocol index unless sorting is suspended, and Add and Remove
 * raise change events. Setting ProgramSyncProtocol leaves the sync flag on at most one entry, and
 * once SubscribeComponentHandlers has run, disabling the last enabled Ethernet interface clears
 * it.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG;
using NLog;

namespace Melrevio.CZGLib.CZG2
{
  [Serializable]
  public class CzgEthernetProtocolList : CzgElementListComponent2<CzgEthernetProtocol>
  {
    public const string _ComponentName = "EthernetProtocols";

    public override string ComponentName { get { return _ComponentName; } }

    /// <summary>
    /// The getter returns the first entry flagged for program sync, or null. The setter turns the
    /// flag on for the entry that is the same object as value and off for all others, so null, or
    /// an object not in the list, clears every flag.
    /// </summary>
    public CzgEthernetProtocol ProgramSyncProtocol
    {
      get
      {
        return this.FirstOrDefault(item => item.ProgramSyncEnabled);
      }
      set
      {
        foreach (var item in this)
          item.ProgramSyncEnabled = ReferenceEquals(item, value);
      }
    }

    #region Nested Events
    [field: NonSerialized]
    public event EventHandler EthernetProtocolChanged;

    [field: NonSerialized]
    public event EventHandler EthernetProtocolAdded;

    [field: NonSerialized]
    public event EventHandler EthernetProtocolRemoved;

    /// <summary>
    /// While true, Add skips sorting.
    /// </summary>
    private bool sortSuspended;

    /// <summary>
    /// Switching from true to false sorts once, so a batch of adds made while suspended is ordered
    /// in a single pass; setting the current value again does nothing.
    /// </summary>
    internal bool SortSuspended
    {
      get { return sortSuspended; }
      set
      {
        if (sortSuspended == value) return;

        sortSuspended = value;
        if (!sortSuspended)
          Sort();
      }
    }

    #endregion Nested Events

    public CzgEthernetProtocol Iec61850
    {
      get { return this.FirstOrDefault(x => x.IsIec61850); }
    }

    public bool Iec61850IsPresent
    {
      get
      {
        return (Iec61850 != null);
      }
    }

    public CzgEthernetProtocol Iec104
    {
      get { return this.FirstOrDefault(x => x.IsIec104); }
    }

    public CzgEthernetProtocol Syslog
    {
      get { return this.FirstOrDefault(x => x.IsSyslog); }
    }

    public CzgEthernetProtocol Iec104Client
    {
      get { return this.FirstOrDefault(x => x.IsIec104Client); }
    }

    /// <summary>
    /// Протоколы синхронизации времени
    /// </summary>
    public CzgEthernetProtocol[] TimeSyncProtocols
    {
      get
      {
        // Keeps entries that are none of IEC 61850, Modbus TCP client, wave fault or MMS, and then
        // either the owner's sync interface exists and is not an SMV input block, or the entry is
        // PTP. With no owner or no sync interface, only PTP entries that pass the first four
        // checks remain.
        return
          this.Where(p => !p.IsIec61850 && !p.IsModbusTCPClient && !p.IsWaveFultBlock && !p.IsIec61850MMS &&
                          (Owner?.InterfaceList.SyncInterface != null && !Owner.InterfaceList.SyncInterface.IsSmvInputBlock == true || p.IsPTP)).ToArray();
      }
    }

    public bool Iec104IsPresent
    {
      get
      {
        return (Iec104 != null);
      }
    }

    public bool Iec104ClientIsPresent
    {
      get
      {
        return (Iec104Client != null);
      }
    }
    public bool IsPtpSyncSelected
    {
      get
      {
        // True only when the sync entry is PTP and its Enabled flag is also set, so a flagged but
        // disabled PTP entry reads false; the SNTP check below works the same way.
        return ProgramSyncProtocol != null && ProgramSyncProtocol.IsPTP && ProgramSyncProtocol.Enabled;
      }
    }
    public bool IsSntpSyncSelected
    {
      get
      {
        return ProgramSyncProtocol != null && ProgramSyncProtocol.IsSntp && ProgramSyncProtocol.Enabled;
      }
    }

    public CzgEthernetProtocolList(CzgConfig2 owner)
      : base(owner)
    {
      var version = owner?.LZGConfig?.LZGVersion;
      var protocolList = new List<LzgProgramProtocol>();

      if (version >= (CZGVersion)"4.0.2.1" && version < (CZGVersion)"4.0.3.2")
        protocolList = owner.LZGConfig.ProgramProtocols.Where(protocol =>
                          protocol.Interfaces.Contains(4)
                            && !protocol.IsIec61850
                            && !protocol.IsModbusTcpClient
                            && !protocol.IsPTP
                            && !protocol.IsSyslog
                            && !protocol.IsIec104Client).ToList();
      else if (version >= (CZGVersion)"4.0.3.2")
        protocolList = owner.LZGConfig.ProgramProtocols.Where(protocol =>
                          protocol.Interfaces.Contains(4)
                            && protocol.IsAutomaticAdditions).ToList();

      // Only Modbus TCP entries start enabled; every other seeded entry is switched off, even if
      // its own constructor enabled it.
      foreach (var lzgProgrammProtocol in protocolList)
        Add(new CzgEthernetProtocol(lzgProgrammProtocol) { Enabled = lzgProgrammProtocol.IsModbusTcp });

    }

    /// <summary>
    /// Runs on interface enable changes after SubscribeComponentHandlers; when an Ethernet
    /// interface is turned off and its owner has no enabled interfaces left, program sync is
    /// cleared on every entry.
    /// </summary>
    private void InterfaceListOnInterfaceEnabledChanged(object sender, CzgElementEventArgs<CZGInterface> e)
    {
      if (!e.Element.Enable && e.Element.IsEthernet && e.Element.Owner.EnabledInterfaces.IsEmpty() && ProgramSyncProtocol != null)
        ProgramSyncProtocol = null;
    }

    public CzgEthernetProtocolList(CzgConfig2 config, bool isWaveFaultProtocols = true) : base(config)
    {
      if (config?.LZGConfig == null || (config.LZGConfig.LZGVersion < (CZGVersion)"4.1.1.2" || config.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.0") || !isWaveFaultProtocols)
        return;

      var waveFaultProtocols = config.LZGConfig.ProgramProtocols.Where(p => p.IsWaveFaultProtocol);
      foreach (LzgProgramProtocol programProtocol in waveFaultProtocols)
        Add(new CzgEthernetProtocol(programProtocol) { Enabled = false });
    }

    /// <summary>
    /// Appends, re-sorts by program protocol index unless sorting is suspended, and only then
    /// raises EthernetProtocolChanged with the list as sender and EthernetProtocolAdded with the
    /// new entry as sender, so handlers see the final order.
    /// </summary>
    public void Add(CzgEthernetProtocol ethernetProtocol)
    {
      base.Add(ethernetProtocol);

      if (!SortSuspended)
        Sort();

      if (this.EthernetProtocolChanged != null)
        this.EthernetProtocolChanged(this, EventArgs.Empty);
      if (this.EthernetProtocolAdded != null)
        this.EthernetProtocolAdded(ethernetProtocol, EventArgs.Empty);
    }

    /// <summary>
    /// Removal keeps the remaining order, so no sort is needed; Changed is raised with the list as
    /// sender and Removed with the removed entry as sender.
    /// </summary>
    public void Remove(CzgEthernetProtocol ethernetProtocol)
    {
      base.Remove(ethernetProtocol);

      if (this.EthernetProtocolChanged != null)
        this.EthernetProtocolChanged(this, EventArgs.Empty);
      if (this.EthernetProtocolRemoved != null)
        this.EthernetProtocolRemoved(ethernetProtocol, EventArgs.Empty);
    }

    /// <summary>
    /// Raises none of the list's events.
    /// </summary>
    public void Clear()
    {
      base.Clear();
    }

    public void CorrectOutGooseCounter()
    {
      if (this.Owner != null
          && this.Owner.CzgVersion >= (CZGVersion)"4.5.0.2"
          && this.Iec61850 != null
          && this.Iec61850.AdditionalParameters.Count > 8)
        this.Iec61850.AdditionalParameters[8].Value = this.Owner.Iec61850Settings.OutGooseSettings.PacketSettingsList.Count;
    }

    /// <summary>
    /// Removing before adding keeps a repeated call from registering the handler twice; Owner must
    /// be set.
    /// </summary>
    public void SubscribeComponentHandlers()
    {
      Owner.InterfaceList.InterfaceEnabledChanged -= InterfaceListOnInterfaceEnabledChanged;
      Owner.InterfaceList.InterfaceEnabledChanged += InterfaceListOnInterfaceEnabledChanged;
    }

    public void UnsubscribeComponentHandlers()
    {
      Owner.InterfaceList.InterfaceEnabledChanged -= InterfaceListOnInterfaceEnabledChanged;
    }

    /// <summary>
    /// Корректирует индексы в адресах TCP слэйвов Modbus в случае их удалении из списка протоколов.
    /// </summary>
    /// <param name="deleteIndex">Номер протокола, доступного для удаления, 0-based.</param>
    /// <remarks>
    /// С точки зрения МКСО, номер протокола нумеруется с 1. 
    /// </remarks>
    public void CorrectModbusClientsIndexes(int deleteIndex)
    {
      // Moves the 0-based position to the 1-based numbering used in the stored slave addresses.
      deleteIndex++;
      // For each Modbus TCP client, the first additional parameter holds a slave number; clients
      // whose value is missing, not an integer, or below the deleted number are left alone.
      foreach (var protocol in this.Where(p => p.LzgProgramProtocol.IsModbusTcpClient))
      {
        var adressParam = protocol.AdditionalParameters?.FirstOrDefault();
        int slaveIndex;
        if (adressParam == null
            || adressParam.Value == null
            || int.TryParse(adressParam.Value.ToString(), out slaveIndex) == false
            || slaveIndex < deleteIndex) continue;

        // The client pointing at the deleted number is reset to 0 and higher numbers shift down by
        // one: with deleteIndex 1 the target is 2, so slave 1 stays, 2 becomes 0 and 3 becomes 2.
        adressParam.Value = slaveIndex == deleteIndex ? 0 : slaveIndex - 1;
      }
    }

    private void Sort()
    {
      // Ascending by the LZG program protocol index, the same index the save algorithm writes as
      // parameter 0.
      Sort((item1, item2) => item1.LzgProgramProtocol.Index - item2.LzgProgramProtocol.Index);
    }
    public override string GetPath()
    {
      // Owner path, separator, then this list's Name.
      return Owner.GetPath() + Features.PathSeparationSymbol + Name;
    }
  }

  /// <summary>
  /// One protocol entry: wraps an LZG program protocol, exposes its kind flags, and holds its own
  /// flags and additional parameters as CZG parameters created in the constructor.
  /// </summary>
  [Serializable]
  public class CzgEthernetProtocol : CZGElement<CzgEthernetProtocolList>
  {
    public LzgProgramProtocol LzgProgramProtocol { get; private set; }

    public ICzgParameter<bool> Enabled_Param { get; private set; }
    public bool Enabled
    {
      get { return GetCzgParameterValue(this.Enabled_Param); }
      set { SetCzgParameterValue(this.Enabled_Param, value); }
    }

    public ICzgParameter<bool> WriteEnabled_Param { get; private set; }
    public bool WriteEnabled
    {
      get { return GetCzgParameterValue(this.WriteEnabled_Param); }
      set { SetCzgParameterValue(this.WriteEnabled_Param, value); }
    }

    public ICzgParameter<bool> ProgramSyncEnabled_Param { get; private set; }
    public bool ProgramSyncEnabled
    {
      get { return GetCzgParameterValue(this.ProgramSyncEnabled_Param); }
      set { SetCzgParameterValue(this.ProgramSyncEnabled_Param, value); }
    }

    public ReadOnlyCollection<CzgEthernetProtocolAdditionalParameter> AdditionalParameters { get; private set; }

    /// <summary>
    /// Starts at 1 and is shown after the name only for Modbus TCP clients; the load and save
    /// algorithms below neither read nor write it.
    /// </summary>
    public ICzgParameter<int> Index_Param { get; private set; }
    public int Index
    {
      get { return GetCzgParameterValue(this.Index_Param); }
      set { SetCzgParameterValue(this.Index_Param, value); }
    }

    public bool IsIec103Master { get { return this.LzgProgramProtocol.IsIec103Master; } }

    public bool IsIec61850 { get { return this.LzgProgramProtocol.IsIec61850; } }

    public bool IsIec61850MMS { get { return this.LzgProgramProtocol.IsIec61850MMS;} }

    public bool IsIec104 { get { return this.LzgProgramProtocol.IsIec104; } }

    public bool IsIec104Client { get { return this.LzgProgramProtocol.IsIec104Client; } }

    public bool IsSntp { get { return this.LzgProgramProtocol.IsSntp; } }

    public bool IsModbusTCPClient { get { return this.LzgProgramProtocol.IsModbusTcpClient; } }

    public bool IsModbusTCP { get { return this.LzgProgramProtocol.IsModbusTcp; } }

    public bool IsPTP { get { return this.LzgProgramProtocol.IsPTP; } }

    public bool Is61850_SV_IN { get { return this.LzgProgramProtocol.Is61850_SV_IN; } }

    public bool IsWaveFultBlock { get { return this.LzgProgramProtocol.IsWaveFaultProtocol; } }

    public bool IsSyslog { get { return this.LzgProgramProtocol.IsSyslog; } }

    /// <summary>
    /// Raised for a change of any additional parameter, with this entry as sender.
    /// </summary>
    public event EventHandler<CustomEventArgs<CzgEthernetProtocolAdditionalParameter>> EthernetProtocolParameterChanged;

    /// <summary>
    /// Applied by position over all six SNTP parameters, but only when the SNTP protocol has
    /// exactly six additional parameters.
    /// </summary>
    private static readonly string[] SntpParameterDefaultValues = new string[]{
      "127.0.0.1",
      "123",
      "64",
      "2",
      "14400",
      "0"
    };

    public CzgEthernetProtocol(LzgProgramProtocol lzgProgramProtocol)
    {
      LzgProgramProtocol = lzgProgramProtocol;

      Enabled_Param = this.CreateCzgParameter<bool>(lzgProgramProtocol.Owner?.Owner?.LZGVersion < (CZGVersion)"4.0.3.2" || lzgProgramProtocol.ProtocolStatusEnabledDisabled);
      WriteEnabled_Param = this.CreateCzgParameter<bool>(false);
      ProgramSyncEnabled_Param = this.CreateCzgParameter<bool>(false);
      Index_Param = this.CreateCzgParameter<int>(1);

      // One wrapper per LZG parameter in the same order, which the load and save algorithms rely
      // on when they map parameter i to element position 9 + i.
      AdditionalParameters = LzgProgramProtocol.AdditionalParameters.Select(item => new CzgEthernetProtocolAdditionalParameter(item)).ToList().AsReadOnly();

      foreach (var additionalParameter in AdditionalParameters)
      {
        RegisterChildEntity(additionalParameter);
        additionalParameter.Owner = this;
      }

      Name = lzgProgramProtocol.Name_Display;

      // Default values for parameters without a Limit, chosen by protocol kind; the checks run in
      // order and a later match replaces an earlier array. The IEC 104 branch reads Owner.Owner
      // without null checks, so both must be set, and picks one of two lists depending on whether
      // the LZG version is below 4.1.1.3.
      object[] defaultParams = null;
      if (IsIec104)
        defaultParams = (LzgProgramProtocol.Owner.Owner.LZGVersion < (CZGVersion)"4.1.1.3")
          ? new object[] { "3", "0", "60", "3", "2", "1", "1"}
          : new object[]{
              "8513",
              "257",
              "513",
              "4417",
              "1025",
              "2305",
              "3393",
              "2049",
              "2881",
              "2369",
              "19777",
              "23873",
              "24897",
              "12609",
              "13121",
              "25921",
              "14145",
              "14657",
              "15169",
              "16193",
              "26945",
              "27457",
              "27969",
              "17217",
              "17217",
              "17729",
              "18241",
              "18753",
              "19265",
              "10"
            };

      if (IsIec61850)
        defaultParams = new object[] { "1", "1", "1", "0", "0", "IED_001", "0" };

      if (IsSntp)
        defaultParams = new object[] { 
          "127.0.0.1", 
          "123", 
          "64", 
          "2", 
          "14400",
          "0"
        };

      if (IsModbusTCP)
        defaultParams = new object[] { "1" };

      // Defaults go in order to parameters with no Limit only; parameters with a Limit consume no
      // default, and the array needs at least as many entries as there are such parameters or
      // indexing throws.
      int defaultParamIndex = 0;
      if (defaultParams != null)
      {
        foreach (var additionalParameter in this.AdditionalParameters.Where(parameter => parameter.Limit == null))
          additionalParameter.Value = defaultParams[defaultParamIndex++];
      }

      // Parameters with a Limit start from the Limit's default string, which is then converted to
      // the same in-memory form the load algorithm produces.
      foreach (var additionalParameter in this.AdditionalParameters.Where(parameter => parameter.Limit != null))
      {
        additionalParameter.Value = additionalParameter.Limit.DefaultValue;
        switch (additionalParameter.Limit.LimitType)
        {
          case LzgLimitType.Flag:
            {
              // "0" becomes false and any other string true, so an empty default reads as true;
              // the default must be a string for the cast.
              additionalParameter.Value = ((string)additionalParameter.Value).Equals("0") == false;
            }
            break;
          // Replaced by the Name of the first entry whose Value equals the default; with no match
          // the raw default stays.
          case LzgLimitType.EnumWithValue:
            {
              if (additionalParameter.Limit is LzgLimitEnumWithValue)
              {
                var temp = additionalParameter.Value;
                foreach (var enumWithValue in (additionalParameter.Limit as LzgLimitEnumWithValue).Values.Where(enumWithValue => temp.Equals(enumWithValue.Value)))
                {
                  additionalParameter.Value = enumWithValue.Name;
                  break;
                }
              }
            }
            break;
          // The default must parse as a decimal ulong and becomes the matching flag names; when
          // the Limit is not an LzgLimitFlagsSet the value becomes an empty string.
          case LzgLimitType.FlagsSet:
            {
              var limit = additionalParameter.Limit as LzgLimitFlagsSet;
              var stringValue = string.Empty;
              if (limit != null)
              {
                var mask = ulong.Parse((string)additionalParameter.Value);
                stringValue = limit.GetStringValueByMask(mask);
              }
              additionalParameter.Value = stringValue;
            }
            break;
        }
      }

      // Runs after the generic defaults and overwrites every SNTP parameter by position when the
      // count matches, converting Flag and EnumWithValue values; here an unmatched enum value
      // becomes null instead of keeping the raw string, and other limit types keep the table's
      // string.
      if (LzgProgramProtocol.IsSntp && AdditionalParameters.Count == SntpParameterDefaultValues.Length)
      {
        foreach(var paramIndex in 0.UpTo(AdditionalParameters.Count - 1))
        {
          AdditionalParameters[paramIndex].Value = SntpParameterDefaultValues[paramIndex];
          if(AdditionalParameters[paramIndex].Limit == null)
            continue;
          switch (AdditionalParameters[paramIndex].Limit.LimitType)
          {
            case LzgLimitType.Flag:
              AdditionalParameters[paramIndex].Value = ((string)AdditionalParameters[paramIndex].Value).Equals("0") == false;
            break;
            case LzgLimitType.EnumWithValue:
              var limit = AdditionalParameters[paramIndex].Limit as LzgLimitEnumWithValue;
              if (limit != null)
                AdditionalParameters[paramIndex].Value = limit.Values.Where(x => x.Value.Equals(AdditionalParameters[paramIndex].Value))
                      .Select(x => x.Name)
                      .FirstOrDefault();
            break;
          }
        }
      }

      // Subscribing only after all defaults are set means the assignments above raise no
      // EthernetProtocolParameterChanged; removing first prevents a double subscription.
      foreach (var additionalParameter in AdditionalParameters)
      {
        additionalParameter.CzgParameterChanged -= AdditionalParameterOnCzgParameterChanged;
        additionalParameter.CzgParameterChanged += AdditionalParameterOnCzgParameterChanged;
      }

      // Runs last, after every default above has been assigned.
      AcceptChanges();
    }

    private void AdditionalParameterOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
    {
      // The `as` cast passes null in the event args if the sender is not an additional parameter.
      if (EthernetProtocolParameterChanged != null)
        EthernetProtocolParameterChanged(this, new CustomEventArgs<CzgEthernetProtocolAdditionalParameter>(sender as CzgEthernetProtocolAdditionalParameter));
    }

    /// <summary>
    /// Modbus TCP clients show Index after the name, so Index 2 gives the name followed by " 2";
    /// other kinds show just Name.
    /// </summary>
    public override string ToString()
    {
      if (IsModbusTCPClient)
        return Name + " " + Index;

      return Name;
    }
    /// <summary>
    /// Unlike the list's GetPath, this returns only the entry's own label, the same text as
    /// ToString.
    /// </summary>
    public override string GetPath()
    {
      if (IsModbusTCPClient)
        return Name + " " + Index;
      return Name;
    }
  }
}
