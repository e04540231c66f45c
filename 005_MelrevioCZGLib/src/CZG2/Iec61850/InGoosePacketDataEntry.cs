/*
 * Models one incoming GOOSE data entry of a packet settings owner: its bound blocks and bit
 * indices, virtual analog input, data type, default value and name are each held in a CzgParameter
 * created in the constructor and read or written through the base get/set helpers. Indexes, names
 * and source ids are derived from the entry's position in its owner's DataEntries and in the
 * packet list two owners up. Changing the data type raises ChangedDataTypeHandler and notifies the
 * owning component, and ChangeGoosePacketDataEntryDataType also drops links and regenerates the
 * Id. Ids live in ExternalReference.IntAddr and are checked against every incoming packet entry in
 * the CzgConfig2 ancestor.
 */
using System;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
  [Serializable]
  public class InGoosePacketDataEntry : CZGObject, ISignalSource, ISwitchControlSignalSource, ISettlementCycleSignalInput, IClientSignal, IDataSetViewModel
  {
    [NonSerialized] private readonly SignalSourceType gooseSourceType = SignalSourceType.Goose;

    public string ImportName;
    public bool IsImportBindingBlock=true;

    public bool IsAddedToSl { get; set; } = false;

    public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

    /// <summary>
    /// RegistratratorEvent
    /// </summary>
    public ICZGRegistratorEvent RegistratratorEvent { get; internal set; }

    [field:NonSerialized]
    public event EventHandler<CzgDataEntryChangedTypeEventArgs> ChangedDataTypeHandler;

    /// <summary>
    /// Raises the local event and forwards the same change to the component two owners up; the
    /// null-conditional chain skips that forwarding when the entry is not attached.
    /// </summary>
    private void OnDataTypeChanged(InGoosePacketDataEntry dataEntry, InGoosePacketDataEntryType oldType, InGoosePacketDataEntryType newType)
    {
      ChangedDataTypeHandler?.Invoke(this, new CzgDataEntryChangedTypeEventArgs(dataEntry, oldType, newType));
      Owner?.Owner?.OnChangedDataTypeHandler(this, new CzgDataEntryChangedTypeEventArgs(dataEntry, oldType, newType));
    }

    public ICzgComponent CzgComponent => Owner.Owner;

    public int Index => Owner.DataEntries.IndexOf(this);

    /// <summary>
    /// Zero-based position across all packets flattened in list order, e.g. packet 0 with 3 entries
    /// and this as entry 1 of packet 1 gives 4.
    /// </summary>
    public int IndexInGoose => Owner.Owner.PacketSettings.SelectMany(x => x.DataEntries).ToList().IndexOf(this);

    /// <summary>
    /// One-based packet and entry numbers, e.g. packet index 0 and entry index 2 give "GI_1.3".
    /// </summary>
    public string ImosGroupName => string.Format(CultureInfo.InvariantCulture, "GI_{0}.{1}", Owner.Index + 1, Index + 1);

    public SignalSourceType SourceType => gooseSourceType;
    /// <summary>
    /// Comma-joined one-based packet number, entry number and the integer of the source type, e.g.
    /// "2,5,&lt;type&gt;".
    /// </summary>
    public string IdSource => $"{NumberIndex},{NumberIndex2},{(int) SourceType}";

    public int NumberIndex => Owner.Index + 1;
    public int NumberIndex2 => Owner.DataEntries.IndexOf(this) + 1;
    /// <summary>
    /// Appends the circuit parameter to IdSource, e.g. "2,5,&lt;type&gt;,1".
    /// </summary>
    public string CreateCircuitIdSource(int sourceParam)
    {
      return $"{IdSource},{sourceParam}";
    }

    #region Dynamic parameter declaration

    public ICzgParameter<CzgBlock2> Block1_Param { get; private set; }

    public CzgBlock2 Block1
    {
      get => GetCzgParameterValue<CzgBlock2>(Block1_Param);
      set => SetCzgParameterValue(Block1_Param, value);
    }

    public ICzgParameter<int> BitIndex1_Param { get; private set; }

    public int BitIndex1
    {
      get => GetCzgParameterValue<int>(BitIndex1_Param);
      set => SetCzgParameterValue(BitIndex1_Param, value);
    }

    public ICzgParameter<CzgVirtualAnalogInput> VirtualAnalogInput_Param { get; private set; }

    public CzgVirtualAnalogInput VirtualAnalogInput
    {
      get => GetCzgParameterValue<CzgVirtualAnalogInput>(VirtualAnalogInput_Param);
      set => SetCzgParameterValue(VirtualAnalogInput_Param, value);
    }

    /// <summary>
    /// One-based index of the assigned virtual analog input, or 0 when none is assigned.
    /// </summary>
    public int GetVirtualAnalogInputIndex => VirtualAnalogInput?.Index + 1 ?? 0;

    public ICzgParameter<CzgBlock2> Block2_Param { get; private set; }

    public CzgBlock2 Block2
    {
      get => GetCzgParameterValue<CzgBlock2>(Block2_Param);
      set => SetCzgParameterValue(Block2_Param, value);
    }

    public ICzgParameter<int> BitIndex2_Param { get; private set; }

    public int BitIndex2
    {
      get => GetCzgParameterValue<int>(BitIndex2_Param);
      set => SetCzgParameterValue(BitIndex2_Param, value);
    }

    public ICzgParameter<InGoosePacketDataEntryType> DataType_Param
    {
      get => data;
      set => data = value;
    }
    [NonSerialized] private ICzgParameter<InGoosePacketDataEntryType> data;

    public InGoosePacketDataEntryType DataType
    {
      get => GetCzgParameterValue<InGoosePacketDataEntryType>(DataType_Param);
      set
      {
        // The old type is read before writing so listeners receive both values; the notification
        // fires on every assignment, even when the value is unchanged.
        var oldDataType = DataType;
        SetCzgParameterValue(DataType_Param, value);
        OnDataTypeChanged(this, oldDataType, value);
      }
    }
    /// <summary>
    /// Enabled for the four discrete-style types; float and none are excluded.
    /// </summary>
    public bool IsRegDataTypeEnabled => DataType.In(InGoosePacketDataEntryType.@bool,
      InGoosePacketDataEntryType.bitstring2, InGoosePacketDataEntryType.dps, InGoosePacketDataEntryType.sps);

    public ICzgParameter<object> DefaultValue_Param { get; private set; }

    public object DefaultValue
    {
      get
      {
        // With nothing stored, a type-based fallback is returned: false for sps and bool, a double
        // 0.0 for float, an int 0 for dps and bitstring2; any other type falls through to the
        // stored null.
        if (DefaultValue_Param.Value == null)
        {
          switch (DataType)
          {
            case InGoosePacketDataEntryType.sps:
            case InGoosePacketDataEntryType.@bool:
              return false;
            case InGoosePacketDataEntryType.@float:
              return 0.0;
            case InGoosePacketDataEntryType.dps:
            case InGoosePacketDataEntryType.bitstring2:
              return 0;
          }
        }

        return GetCzgParameterValue<object>(DefaultValue_Param);
      }
      set => SetCzgParameterValue(DefaultValue_Param, value);
    }

    public ICzgParameter<string> PacketName_Param { get; private set; }

    public string PacketName
    {
      get => GetCzgParameterValue<string>(PacketName_Param);
      set
      {
        // An unchanged name skips both the write and the rename notification to the owner's
        // collection.
        if (PacketName_Param.Value == value)
          return;
        SetCzgParameterValue(PacketName_Param, value);
        OnNameChanged();
      }
    }

    public void OnNameChanged()
    {
      Owner?.DataEntries?.OnDataEntryRename(this);
    }

    #endregion

    public new InGoosePacketSettings Owner
    {
      get => base.Owner as InGoosePacketSettings;
      set => base.Owner = value;
    }

    /// <summary>
    /// True for bool, sps, bitstring2, dps and float, so only other types such as none block
    /// linking.
    /// </summary>
    public bool AllowedLinkToBlock => !((DataType != InGoosePacketDataEntryType.@bool) &&
                                      (DataType != InGoosePacketDataEntryType.sps) &&
                                      (DataType != InGoosePacketDataEntryType.bitstring2) &&
                                      (DataType != InGoosePacketDataEntryType.dps)) ||
                                      DataType == InGoosePacketDataEntryType.@float;

    public bool IsValidity => this == Owner.ValiditySignal;

    /// <summary>
    /// E.g. packet 2, entry 5 gives "Goose.In.2.5", or "Goose.In.2.5.Bit" for bitstring2.
    /// </summary>
    public string SourceName => $"Goose.In."
                                + NumberIndex + "." + NumberIndex2
                                + (DataType == InGoosePacketDataEntryType.bitstring2 ? ".Bit" : "");

    CZGVersion CfgVersion => OwnerHelper.GetOwner<CzgConfig2>(Owner)?.CzgVersion ?? (string)null;

    /// <summary>
    /// Hides the base Id and stores it in ExternalReference.IntAddr, so ExternalReference must be
    /// set first, as the constructor does.
    /// </summary>
    public new string Id
    {
      get { return ExternalReference.IntAddr; }
      set { ExternalReference.IntAddr = value; }
    }
    /// <summary>
    /// Returns true when no entry of any incoming packet, this one included, already uses the id;
    /// requires a CzgConfig2 ancestor since it is dereferenced without a null check.
    /// </summary>
    public bool CheckBusyId(string id)
    {
      var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
      return czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.All(
        ps => ps.DataEntries.All(de => de.Id != id));
    }

    public string GetFreeId()
    {
      var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
      // "1" is returned when there is no config, no packet, or every packet is empty.
      if (czgConfig?.Iec61850Settings?.InGooseSettings?.PacketSettings?.Any() != true ||
          czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.All(ps => !ps.DataEntries.Any()))
        return "1";
      var allId = czgConfig.Iec61850Settings.InGooseSettings.PacketSettings
        .SelectMany(x => x.DataEntries.Select(d =>
        {
          // Non-numeric or empty ids parse to 0 and so never raise the maximum, e.g. "3", "abc",
          // "7" give 0, 3, 7 and the result "8".
          uint.TryParse(d.Id, out var result);
          return result;
        })).ToList();
      var maxId = allId.Max();
      // Adding one to UInt32.MaxValue would overflow, so in that case the loop below scans upward
      // from 1 for the first decimal string no entry uses.
      if (maxId < UInt32.MaxValue)
        return (maxId + 1).ToString(CultureInfo.CurrentCulture);
      uint index = 1;
      while (!czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.All(ps =>
        ps.DataEntries.All(de => de.Id != index.ToString())))
      {
        index++;
      }

      return index.ToString(CultureInfo.CurrentCulture);
    }

    public void GenerationId()
    {
      Id = GetFreeId();
    }

    public CzgExternalReference ExternalReference { get; set; }

    /// <summary>
    /// Имя элемента для автоматического построения дерева конфигурации
    /// </summary>
    public override string Name => $" {Owner.Title}: {Index + 1}:{PacketName}";

    public string SettlementCycleInputName => PacketName;
    /// <summary>
    /// bool and sps map to Discrete; bitstring2, dps and float to Analog; any other type to NotSet.
    /// </summary>
    public IEC61850.CidEnums.TypeSignal SettlementCycleTypeSignal => (DataType == InGoosePacketDataEntryType.@bool) ||
                                            (DataType == InGoosePacketDataEntryType.sps)
        ? IEC61850.CidEnums.TypeSignal.Discrete
        : ((DataType == InGoosePacketDataEntryType.bitstring2) || (DataType == InGoosePacketDataEntryType.dps) ||
          (DataType == InGoosePacketDataEntryType.@float)
            ? IEC61850.CidEnums.TypeSignal.Analog
            : IEC61850.CidEnums.TypeSignal.NotSet);

    /// <summary>
    /// Sets the owner, creates every parameter with its neutral default, and registers a GOOSE
    /// external reference as a child; no Id is generated here.
    /// </summary>
    public InGoosePacketDataEntry(InGoosePacketSettings owner)
    {
      Owner = owner;
      Block1_Param = CreateCzgParameter<CzgBlock2>(null);
      BitIndex1_Param = CreateCzgParameter(0);
      VirtualAnalogInput_Param = CreateCzgParameter<CzgVirtualAnalogInput>(null);
      Block2_Param = CreateCzgParameter<CzgBlock2>(null);
      BitIndex2_Param = CreateCzgParameter(0);

      PacketName_Param = CreateCzgParameter(string.Empty);
      DataType_Param = CreateCzgParameter(InGoosePacketDataEntryType.none);
      DefaultValue_Param = CreateCzgParameter<object>(null);
      var tmpExternalReference = new CzgExternalReference(this) {ServiceType = "GOOSE"};
      var externalReference = tmpExternalReference;
      ExternalReference = tmpExternalReference;
      RegisterChildEntity(externalReference);
      Allowed = true;
    }

    #region Get/Set Block

    public int GetDataIndex1()
    {
      // Only digital blocks yield an index; a null or non-digital block gives 0.
      if (Block1 == null || !(Block1 is CzgDigitalBlock))
        return 0;
      var vInputs = Owner.Owner.Owner.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
        .Where(block => block.LzgName.Equals(CfgVersion >= "5.0.0.0" ? "VInput" : "VInput_GOOSE",
          StringComparison.OrdinalIgnoreCase)).ToList();
      // Block position goes above the low four bits and the bit index into them, e.g. position 2
      // and bit 5 give 37.
      return (vInputs.IndexOf(Block1) << 4) + BitIndex1;
    }

    /// <summary>
    /// Same packing as GetDataIndex1, for the second block and bit.
    /// </summary>
    public int GetDataIndex2()
    {
      if (Block2 == null || !(Block2 is CzgDigitalBlock))
        return 0;
      var vInputs = Owner.Owner.Owner.BlockList.GetBlocksOfType(LzgBlockType2.Module_VInput)
        .Where(block => block.LzgName.Equals(CfgVersion >= "5.0.0.0" ? "VInput" : "VInput_GOOSE",
          StringComparison.OrdinalIgnoreCase)).ToList();
      return (vInputs.IndexOf(Block2) << 4) + BitIndex2;
    }
    /// <summary>
    /// Sets the block and its bit index together so they stay paired.
    /// </summary>
    public void SetBit1(CzgBlock2 block, int index)
    {
      Block1 = block;
      BitIndex1 = index;
    }
    public void SetBit2(CzgBlock2 block, int index)
    {
      Block2 = block;
      BitIndex2 = index;
    }
    /// <summary>
    /// Does nothing without a CzgConfig2 ancestor or when the type is unchanged; a swap between sps
    /// and bool only changes the type and keeps all bindings.
    /// </summary>
    public void ChangeGoosePacketDataEntryDataType(InGoosePacketDataEntryType dataType)
    {
      var dataEntry = this;
      var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(Owner);
      if (czgConfig == null || dataEntry.DataType == dataType)
        return;

      if (czgConfig.CzgVersion < "5.0.0.0")
      {
        if ((dataEntry.DataType == InGoosePacketDataEntryType.sps) && (dataType == InGoosePacketDataEntryType.@bool) ||
            (dataEntry.DataType == InGoosePacketDataEntryType.@bool) && (dataType == InGoosePacketDataEntryType.sps))
          dataEntry.DataType = dataType;
        else
        {
          // The type is assigned first, so change listeners run before the bindings below are
          // cleared.
          dataEntry.DataType = dataType;
          dataEntry.Block1 = null;
          dataEntry.BitIndex1 = 0;
          dataEntry.VirtualAnalogInput = null;
          dataEntry.Block2 = null;
          dataEntry.BitIndex2 = 0;
          dataEntry.DefaultValue = null;
          // A fresh Id is taken after the reset; this entry's old Id still counts toward the
          // maximum, so the new one is normally larger.
          dataEntry.GenerationId();
        }
      }
      else
      {
        if ((dataEntry.DataType == InGoosePacketDataEntryType.sps) && (dataType == InGoosePacketDataEntryType.@bool) ||
            (dataEntry.DataType == InGoosePacketDataEntryType.@bool) && (dataType == InGoosePacketDataEntryType.sps))
          dataEntry.DataType = dataType;
        else
        {
          dataEntry.DataType = dataType;
          var linkedCircuits = czgConfig.BlockList.VInputBlock?.Circuits.Where(c => c.Source == dataEntry);
          if (linkedCircuits != null)
          {
            foreach (var circuit in linkedCircuits)
              circuit.Source = null;
          }
          dataEntry.DefaultValue = null;
          dataEntry.GenerationId();
        }
      }
    }

    public override string GetPath()
    {
      // Owner collection path, separator, one-based flattened index, a space and the packet name.
      return $@"{Owner.DataEntries.GetPath()}{Features.PathSeparationSymbol}{IndexInGoose + 1} {PacketName}";
    }

    #endregion

    #region IClientSignal implementation

    /// <summary>
    /// Writes go through PacketName, so renaming via Title also notifies the owner's collection.
    /// </summary>
    public string Title
    {
      get => PacketName;
      set => PacketName = value;
    }
    public bool Selected { get; set; }
    public bool Allowed { get; set; }
    public object Signal => this;
    public int DataSetSignalsIndex { get; set; }
    public int DisplayIndex => DataSetSignalsIndex + 1;
    public int GroupIndex => Index + 1;
    public string GroupName => Properties.Resources.GooseInSignals;
    public LZGUnit MeasuringUnit { get; set; }
    public Originator Originator { get; set; }
    public IecDataSetType DataSetType => IecDataSetType.Discrete;
    public string SourceSignal { get; set; }
    public IEC61850.CidEnums.ObjectTypesEnum TypeSourceSignal { get; set; }

    public string TitleWithNumber => "" + GroupIndex + ": " + Title;

    /// <summary>
    /// Counts entries of packets with a lower Index and adds this entry's own position, e.g.
    /// earlier packets with 4 and 2 entries and own index 1 give 7.
    /// </summary>
    int IClientSignal.Index => Index + Owner.Owner.PacketSettings.Where(x => x.Index < Owner.Index)
      .SelectMany(x => x.DataEntries).Count();

    public string SignalDescription => PacketName;

    public Type SignalType => typeof(InGoosePacketDataEntry);

    /// <summary>
    /// Reads the change flag of the inherited Name_Param, not of PacketName_Param.
    /// </summary>
    public bool NameIsChanged => Name_Param.IsChanged;

    #endregion
  }
}
