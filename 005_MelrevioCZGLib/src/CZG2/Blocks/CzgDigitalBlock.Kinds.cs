/*
 * Builds the concrete digital block kinds of a CZG configuration from their LZG block
 * descriptions. Each constructor creates the block's circuits from counts and bit masks on the LZG
 * block, registers the circuit list as a child entity, and returns it through RetriveCircuits. The
 * generic base keeps a typed circuit list, and every add, insert, move or remove on it is followed
 * by UpdateCircuits. Operational-key virtual input blocks may expose only the remainder of their
 * circuits beyond full groups of 16. Switchgear control blocks build one module per output bit;
 * each module owns three circuits and a physical output whose names are the module name plus
 * localized suffixes.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.LZG;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;

namespace Melrevio.CZGLib.CZG2.Blocks
{
  /// <summary>
  /// Base for blocks whose circuits are all of one type TCircuit and whose LZG description is
  /// TLzgBlock; the circuit list is built in the constructor and exposed through Circuits and
  /// RetriveCircuits.
  /// </summary>
  [System.Serializable]
  public abstract class CzgDigitalBlock<TCircuit, TLzgBlock> : CzgDigitalBlock
    where TCircuit : CzgDigitalBlockCircuit, new()
    where TLzgBlock : LzgDigitalBlock
  {
    #region Circuits
    /// <summary>
    /// Backing list for Circuits; it is changed only through the methods below, each of which then
    /// calls UpdateCircuits.
    /// </summary>
    private readonly CzgChildObjectList<TCircuit> _circuits;

    public ReadOnlyCollection<TCircuit> Circuits { get; private set; }
    #endregion Circuits

    #region Obsolete Members Support
    /// <summary>
    /// Hides the base property with a typed cast; the constructor only accepts a TLzgBlock, so the
    /// cast matches what was passed in.
    /// </summary>
    public new TLzgBlock LzgBlock { get { return (TLzgBlock)base.LzgBlock; } }
    #endregion Obsolete Members Support

    #region public methods

    /// <summary>
    /// A circuit already in the list is ignored, so no duplicate is added and UpdateCircuits is not
    /// called.
    /// </summary>
    public void AddCircuit(TCircuit circuit)
    {
      if (_circuits.Contains(circuit)) return;
      _circuits.Add(circuit);
      UpdateCircuits();
    }

    /// <summary>
    /// Same duplicate rule as AddCircuit; the index is a position in the list before insertion.
    /// </summary>
    public void InsertCircuit(int index, TCircuit circuit)
    {
      if (_circuits.Contains(circuit)) return;
      _circuits.Insert(index, circuit);
      UpdateCircuits();
    }

    /// <summary>
    /// indexTo is a position in the list after the circuit has been removed: with [a,b,c], moving 0
    /// to 2 removes a to give [b,c], then inserts at 2 to give [b,c,a].
    /// </summary>
    public void MoveCircuit(int indexFrom, int indexTo)
    {
      var c = _circuits[indexFrom];
      _circuits.Remove(c);
      _circuits.Insert(indexTo, c);
      UpdateCircuits();
    }

    /// <summary>
    /// UpdateCircuits runs even when the circuit was not in the list.
    /// </summary>
    public void RemoveCircuit(TCircuit circuit)
    {
      _circuits.Remove(circuit);
      UpdateCircuits();
    }

    public void RemoveCircuit(int index)
    {
      _circuits.RemoveAt(index);
      UpdateCircuits();
    }

    #endregion public methods

    /// <summary>
    /// circCount of -1 means use lzgBlock.CircuitsCount; any value of 0 or more overrides it, so 0
    /// builds a block with no circuits.
    /// </summary>
    protected CzgDigitalBlock(TLzgBlock lzgBlock, int circCount = -1)
      : base(lzgBlock)
    {
      // The list is registered as a child entity before it is filled, and Circuits wraps it once
      // here.
      RegisterChildEntities(
        _circuits = new CzgChildObjectList<TCircuit>(this)
        );
      Circuits = _circuits.AsReadOnly();

      var count = lzgBlock.CircuitsCount;
      if (circCount >= 0)
      { count = circCount; }
      for (int i = 0; i < count; i++)
      {
        // Each circuit is owned by this block before it is added to the list.
        var circuit = new TCircuit { Owner = this };
        _circuits.Add(circuit);
      }
    }

    /// <summary>
    /// Sealed so that every generic block kind shares this logic; only operational-key virtual
    /// input blocks of an owner with an indication block can get a shortened list.
    /// </summary>
    protected sealed override ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits()
    {
      if (this is CzgVirtualInputsBlock)
      {
        var vibBlock = this as CzgVirtualInputsBlock;
        if (vibBlock.IsVInputOpKeys && Owner != null && Owner.IndicationBlock != null)
        {
          // Collects every operational-key virtual input block of the same owner; their number is
          // compared with how many 16-circuit blocks the key count needs.
          var otherVInputOpsBlocks = Owner.Where(block => block is CzgVirtualInputsBlock &&
            (block as CzgVirtualInputsBlock).IsVInputOpKeys).ToList();
          var indiBlock = Owner.IndicationBlock;
          // OperationalKey is a 1-based index into OperationalKeysList, and 0 means no key; the
          // else branch handles a zero key or one beyond the list.
          if (indiBlock.LzgBlock.OperationalKey != 0 && (Owner.Owner.LZGConfig.OperationalKeysList.Count >= indiBlock.LzgBlock.OperationalKey))
          {
            var opCount = Owner.Owner.LZGConfig.OperationalKeysList[indiBlock.LzgBlock.OperationalKey - 1].Count;
            // When the key count is a multiple of 16 every block is full, and the whole list is
            // returned at the end.
            if (opCount % 16 != 0)
            {
              // Example: 20 keys need ceil(20/16) = 2 blocks; when at least 2 op-key blocks exist,
              // this block shows 20 % 16 = 4 circuits.
              if (otherVInputOpsBlocks.Count >= System.Math.Ceiling((opCount * 1.0) / 16.0))
              {
                return _circuits.Cast<CzgDigitalBlockCircuit>().Take(opCount % 16).ToList().AsReadOnly();
              }
            }
          }
          else
          {
            // The fallback to switch key sections is used only when the owner has no LCD switch
            // key blocks.
            if (Owner.ESwitchKeysBlocksLcd.IsEmpty() && otherVInputOpsBlocks.Any())
            {
              if (Owner.Owner.LZGConfig.ESwitchKeyBlocksList.GroupedSections.Count >= indiBlock.LzgBlock.OperationalKey)
              {
                // The previous check passes when both counts are zero, so an empty section list and
                // a zero key are guarded here.
                if (Owner.Owner.LZGConfig.ESwitchKeyBlocksList.GroupedSections.Count > 0 && indiBlock.LzgBlock.OperationalKey > 0)
                {
                  // Takes the first group of the key's sections whose type is EscOneBit; with no
                  // such group the full list is kept.
                  var eswGroupedSections =
                    Owner.Owner.LZGConfig.ESwitchKeyBlocksList.GroupedSections[indiBlock.LzgBlock.OperationalKey - 1].FirstOrDefault(x => x.SectionTypes == SectionTypes.EscOneBit);
                  if (eswGroupedSections != null)
                  {
                    var eswCount = eswGroupedSections.NumberSectionsInGroup;
                    // Same rule as for operational keys: 35 sections need 3 blocks, and with at
                    // least 3 op-key blocks the first 35 % 16 = 3 circuits are returned.
                    if (eswCount % 16 != 0)
                    {
                      if (otherVInputOpsBlocks.Count >= System.Math.Ceiling((eswCount * 1.0) / 16.0))
                      {
                        return _circuits.Cast<CzgDigitalBlockCircuit>().Take(eswCount % 16).ToList().AsReadOnly();
                      }
                    }
                  }
                }
              }
            }
          }
        }
      }
      // The default when none of the trimming conditions hold: all circuits.
      return _circuits.Cast<CzgDigitalBlockCircuit>().ToList().AsReadOnly();
    }
  }

  [System.Serializable]
  public partial class CzgIndicationBlock : CzgDigitalBlock<CzgIndicationBlockCircuit, LzgIndicationBlock>
  {
    /// <summary>
    /// Constants for LED counts; 192 LEDs are 24 groups of LedsCountInAEight.
    /// </summary>
    public const int DefaultLedsCount = 192;
    public const int LedsCountInAEight = 8;
    public CzgIndicationBlock(LzgIndicationBlock lzgBlock)
      : base(lzgBlock, -1)
    {
    }

    /// <summary>
    /// A display exists only when both scheme dimensions are positive.
    /// </summary>
    public bool HasDisplay
    {
      get
      {
        return LzgBlock != null && LzgBlock.SchemeHeight > 0 && LzgBlock.SchemeWidth > 0;
      }
    }

    /// <summary>
    /// Localized names are used only when the LZG block has a nonzero KeyOfIndicationColumnNames
    /// and the index lies within NamesColumns; otherwise the name is a letter.
    /// </summary>
    public string GetLedColumnName(int ledColumnIndex)
    {
      if (LzgBlock != null && LzgBlock.KeyOfIndicationColumnNames != 0 && ledColumnIndex < LzgBlock.NamesColumns.Count)
      {
        // The UI culture name prefix picks Russian or Spanish; any other culture gets the English
        // name.
        if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru"))
        { return LzgBlock.NamesColumns[ledColumnIndex].Ru; }
        if (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es"))
        { return LzgBlock.NamesColumns[ledColumnIndex].Es; }
        return LzgBlock.NamesColumns[ledColumnIndex].En;
      }
      // Letter fallback: index 0 gives "A", index 2 gives "C".
      return ((char)((byte)'A' + ledColumnIndex)).ToString();
    }

    /// <summary>
    /// Inverse of the letter fallback only: "C" gives 2, and any name not one character long gives
    /// -1; localized names are not looked up.
    /// </summary>
    public static int IndexOfLedColumnWithName(string ledColumnName)
    {
      if (ledColumnName == null) throw new System.ArgumentNullException("ledColumnName");
      return ledColumnName.Length == 1 ? ledColumnName[0] - 'A' : -1;
    }

    public IEnumerable<CZGInterface> SupportedInterfaces()
    {
      // Walks owner, then its owner, then its InterfaceList; a missing link anywhere gives an
      // empty result.
      CZGInterfaceList ifaces = this.Maybe(item => item.Owner).Maybe(item => item.Owner).Maybe(item => item.InterfaceList);
      if (ifaces == null)
      { return new List<CZGInterface>(); }
      var res = new List<CZGInterface>();
      if (LzgBlock.HasUSB)
      {
        // The USB interface is found by a case-insensitive name match on "USB"; the first match is
        // used.
        var usbiface = ifaces.FirstOrDefault(iface => iface.Name.ToUpper().Contains("USB"));
        if (usbiface != null)
        { res.Add(usbiface); }
      }
      if (LzgBlock.HasEthernet)
      {
        // The Ethernet interface is taken by position as the fifth entry; lists with four or fewer
        // entries give none.
        var ethiface = ifaces.Count > 4 ? ifaces[4] : null;
        if (ethiface != null)
        { res.Add(ethiface); }
      }
      return res;
    }

    /// <summary>
    /// True only for a display wider than tall; a square display gives false.
    /// </summary>
    public bool IsHorizontalDisplay 
    {
      get
      {
        return HasDisplay && LzgBlock.SchemeWidth > LzgBlock.SchemeHeight;
      }
    }
  }


  /// <summary>
  /// Supply and control block whose circuits mix relay outputs and inputs, chosen bit by bit from
  /// the LZG block's test relay mask.
  /// </summary>
  [System.Serializable]
  public class CzgSupplyAndControlBlock : CzgDigitalBlock
  {
    private readonly CzgChildObjectList<CzgDigitalBlockCircuit> _circuits;

    public new LzgSupplyAndControlBlock LzgBlock { get { return (LzgSupplyAndControlBlock)base.LzgBlock; } }

    public CzgSupplyAndControlBlock(LzgSupplyAndControlBlock lzgBlock)
      : base(lzgBlock)
    {
      ProgrammedInputSupport = lzgBlock.ProgrammedInputSupport;

      RegisterChildEntity(_circuits = new CzgChildObjectList<CzgDigitalBlockCircuit>(this));
      int tOper;
      // Default operate and return delays are read from the limits list; if the entry is not an
      // LzgLimitRange or its default does not parse, the value stays 0 and the delay is 0 ms.
      int.TryParse((lzgBlock.Owner.Owner.LimitsList[lzgBlock.LimitOperDt] as LzgLimitRange)?.DefaultValue, out tOper);
      int tRetn;
      int.TryParse((lzgBlock.Owner.Owner.LimitsList[lzgBlock.LimitReturnDt] as LzgLimitRange)?.DefaultValue, out tRetn);
      foreach (var i in System.Linq.Enumerable.Range(0, lzgBlock.CircuitsCount))
      {
        CzgDigitalBlockCircuit circuit;
        // Bit i of TestRelayBitMask makes circuit i a relay: a mask of 0b101 with 3 circuits gives
        // relays at 0 and 2 and an input at 1.
        if ((lzgBlock.TestRelayBitMask & (1 << i)) != 0)
        {
          circuit = new CzgRelayBlockCircuit { Relay = true };
        }
        else
        {
          circuit = new CzgReceptBlockCircuit2()
          {
            WorkDt = System.TimeSpan.FromMilliseconds(tOper),
            ReturnDt = System.TimeSpan.FromMilliseconds(tRetn),
          };
        }

        circuit.Owner = this;
        _circuits.Add(circuit);
      }
      // Marks the freshly built circuits as the block's starting state once all are added.
      AcceptChanges();
    }

    protected override ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits()
    {
      return _circuits.AsReadOnly();
    }

    /// <summary>
    /// True when any bit of the inputs mask is set.
    /// </summary>
    public bool InputsAny { get { return LzgBlock.InputsBitMask > 0; } }

    public bool FpControlModeTerminal { get { return LzgBlock.FPControlModeTerminal; } }

    /// <summary>
    /// Digital input circuits need inputs in the mask, owner support for custom inputs on this
    /// unit, and either programmed input support or terminal control mode.
    /// </summary>
    public bool ContainDigitalInputCircuits { get { return InputsAny && LzgBlock.Owner.Owner.SupportCustomDigitalInputsForSupplyControlUnit() && (ProgrammedInputSupport || FpControlModeTerminal); } }

    /// <summary>
    /// Time delays are allowed for any delay type except None.
    /// </summary>
    public bool IsAllowTimeDelay { get { return LzgBlock.TimeDelayType != TimeDelayType.None; } }
  }


  /// <summary>
  /// Linear filter block whose circuits are all relay circuits, counted from the LZG block.
  /// </summary>
  [System.Serializable]
  public class CzgLinearFilterBlock : CzgDigitalBlock<CzgRelayBlockCircuit, LzgLinearFilterBlock>
  {
    public CzgLinearFilterBlock(LzgLinearFilterBlock lzgBlock)
      : base(lzgBlock, -1)
    {
    }
  }

  /// <summary>
  /// Power amplifier block with relay circuits only, counted from the LZG block.
  /// </summary>
  [System.Serializable]
  public class CzgPowerAmplifierBlock : CzgDigitalBlock<CzgRelayBlockCircuit, LzgPowerAmplifierBlock>
  {
    public CzgPowerAmplifierBlock(LzgPowerAmplifierBlock lzgBlock)
      : base(lzgBlock, -1)
    {
    }
  }


  /// <summary>
  /// Block of input circuits only, counted from the LZG block.
  /// </summary>
  [System.Serializable]
  public class CzgDigitalInputsBlock : CzgDigitalBlock<CzgReceptBlockCircuit2, LzgDigitalInputsBlock>
  {
    public CzgDigitalInputsBlock(LzgDigitalInputsBlock lzgBlock)
      : base(lzgBlock, -1)

    {
      // Copied from the LZG block after the base constructor has built the circuits.
      ProgrammedInputSupport = lzgBlock.ProgrammedInputSupport;
    }
  }

  [System.Serializable]
  public partial class CzgDigitalOutputsBlock : CzgDigitalBlock<CzgRelayBlockCircuit, LzgDigitalOutputsBlock>
  {
    /// <summary>
    /// Output block whose circuits are relay circuits; the relay mask decides which are real
    /// relays.
    /// </summary>
    public CzgDigitalOutputsBlock(LzgDigitalOutputsBlock lzgBlock)
      : base(lzgBlock, -1)

    {
      // Bit i of RelayMask sets circuit i as a relay, and only relay circuits allow signal setting
      // changes.
      foreach (var i in 0.UpTo(Circuits.Count - 1))
      {
        var circuit = Circuits[i];
        circuit.Relay = (lzgBlock.RelayMask & (1 << i)) != 0;
        circuit.SignalSettingChangeEnabled = circuit.Relay;
      }
    }

    /// <summary>
    /// Forwards a relay flag change to the owner, if there is one.
    /// </summary>
    internal virtual void OnBitRelayChanged(CzgRelayBlockCircuit circuit)
    {
      if (Owner != null) Owner.OnBlockBitRelayChanged(circuit);
    }
  }

  /// <summary>
  /// Output block of virtual circuits, counted from the LZG block.
  /// </summary>
  [System.Serializable]
  public class CzgOutputVirtualBlock : CzgDigitalBlock<CzgVirtualBlockCircuit, LzgOutputVirtualBlock>
  {
    public CzgOutputVirtualBlock(LzgOutputVirtualBlock lzgBlock)
      : base(lzgBlock, -1)
    {
    }
  }

  /// <summary>
  /// Mixed block whose bits become inputs or outputs, each kind limited by a count from the LZG
  /// block.
  /// </summary>
  [System.Serializable]
  public class CzgDigitalInputsOutputsBlock : CzgDigitalBlock
  {
    private readonly CzgChildObjectList<CzgDigitalBlockCircuit> _circuits;

    /// <summary>
    /// Counted afresh by scanning the list on each access, so during construction it reflects the
    /// circuits added so far.
    /// </summary>
    private int OutputBufferCircuitsCount { get { return _circuits.Count(x => x is CzgRelayBlockCircuit); } }

    private int InputBufferCircuitsCount { get { return _circuits.Count(x => x is CzgReceptBlockCircuit2); } }

    public CzgDigitalInputsOutputsBlock(LzgDigitalInputsOutputsBlock lzgBlock)
      : base(lzgBlock)
    {
      ProgrammedInputSupport = lzgBlock.ProgrammedInputSupport;

      RegisterChildEntity(_circuits = new CzgChildObjectList<CzgDigitalBlockCircuit>(this));
      // Example: BitCount 4, InputsCount 1, OutputsCount 2, InputBitsMask 0b0011, OutputBitsMask
      // 0b0100 gives bit 0 an input, bit 1 a non-relay output since the input quota is full, bit 2
      // a relay output, and bit 3 nothing.
      for (int i = 0; i < lzgBlock.BitCount; i++)
      {
        CzgDigitalBlockCircuit circuit = null;
        var mask = 1 << i;
        // A bit becomes an input only while the input quota is not full and its input bit is set;
        // otherwise it falls through to the output check.
        if (InputBufferCircuitsCount < lzgBlock.InputsCount && (lzgBlock.InputBitsMask & mask) != 0)
        {
          circuit = new CzgReceptBlockCircuit2();
        }
        else if (OutputBufferCircuitsCount < lzgBlock.OutputsCount)
        {
          // Outputs whose output bit is clear are still created, as non-relay circuits with signal
          // setting changes disabled.
          if ((lzgBlock.OutputBitsMask & mask) != 0)
          {
            circuit = new CzgRelayBlockCircuit { Relay = true, SignalSettingChangeEnabled = true };
          }
          else
          {
            circuit = new CzgRelayBlockCircuit { Relay = false, SignalSettingChangeEnabled = false };
          }
        }
        // Bits that fit neither quota get no circuit, so the list can be shorter than BitCount.
        if (circuit == null) continue;
        circuit.Owner = this;
        _circuits.Add(circuit);
      }
      AcceptChanges();
    }

    protected override ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits()
    {
      return _circuits.AsReadOnly();
    }
  }

  /// <summary>
  /// Virtual input block; its kind (Modbus, GOOSE, plain, operational keys) is read from the LZG
  /// name.
  /// </summary>
  [System.Serializable]
  public class CzgVirtualInputsBlock : CzgDigitalBlock<CzgReceptBlockCircuit2, LzgVirtualInputsBlock>
  {
    public ICzgParameter<bool> IsImpulseMode_Param { get; private set; }
    public bool IsImpulseMode
    {
      get
      {
        return GetCzgParameterValue(IsImpulseMode_Param);
      }
      set
      {
        SetCzgParameterValue(IsImpulseMode_Param, value);
      }
    }

    public bool IsForIndicationBlock { get; set; }

    /// <summary>
    /// These name checks are case-sensitive; only the operational keys check below ignores case.
    /// </summary>
    public bool IsVInputModbus { get { return LzgName.Equals("VInput_Modbus"); } }
    public bool IsVInputGoose { get { return LzgName.Equals("VInput_GOOSE"); } }
    public bool IsVInput { get { return LzgName.Equals("VInput"); } }
    public bool IsVInputOpKeys { get { return LzgName.Equals("VInput_OpKeys", System.StringComparison.OrdinalIgnoreCase); } } 
    /// <summary>
    /// circCount is passed through to the base, so callers may override the LZG circuit count.
    /// </summary>
    public CzgVirtualInputsBlock(LzgVirtualInputsBlock lzgBlock, int circCount = -1)
      : base(lzgBlock, circCount)
    {
      IsForIndicationBlock = false;
      // All circuits start with zero operate and return delays, which are then marked as the
      // starting state.
      foreach (var c in Circuits)
        c.WorkDt = c.ReturnDt = System.TimeSpan.FromSeconds(0);
      AcceptChanges();

      // The impulse mode parameter is created after AcceptChanges, starting as false.
      IsImpulseMode_Param = CreateCzgParameter(false);
    }

    /// <summary>
    /// True when any circuit reports EqualsSourceData for the object.
    /// </summary>
    public bool AnyCircuitSource(object obj)
    {
      return Circuits.FirstOrDefault(c => c.EqualsSourceData(obj)) != null;
    }

  }

  [System.Serializable]
  public class CzgVirtualInputsBlock_5000 : CzgVirtualInputsBlock
  {
    public CzgVirtualInputsBlock_5000(LzgVirtualInputsBlock lzgBlock, int circCount = -1)
      : base(lzgBlock, circCount)
    {
    }

    /// <summary>
    /// Forwards bit name changes to the owner, if there is one.
    /// </summary>
    internal override void OnBitNameChanged(CzgDigitalBlockCircuit circuit)
    {
      if (Owner != null) Owner.OnBlockBitNameChanged(circuit);
    }
  }

  /// <summary>
  /// Switchgear control block built from modules, one per output bit of the LZG block.
  /// </summary>
  [System.Serializable]
  public class CzgSwitchgearControlBlock : CzgDigitalBlock
  {
    #region Circuits
    private readonly CzgChildObjectList<CzgDigitalBlockCircuit> _circuits;
    public readonly CzgChildObjectList<SwitchgearControlModules> Modules;
    public readonly int SgrGroup;
    #endregion Circuits

    public LZGUnit Unit { get; set; }

    public CzgSwitchgearControlBlock(LzgSwitchgearControlBlock lzgBlock)
      : base(lzgBlock)
    {
      RegisterChildEntity(_circuits = new CzgChildObjectList<CzgDigitalBlockCircuit>(this));
      RegisterChildEntity(Modules = new CzgChildObjectList<SwitchgearControlModules>(this));
      Unit = lzgBlock.Unit;
      SgrGroup = lzgBlock.SgrGroup;

      // One module per output bit; each module creates its own three circuits owned by this block.
      for (int i = 0; i < lzgBlock.OutputBitCount; i++)
      {
        var module = new SwitchgearControlModules(this);
        Modules.Add(module);
      }

      // Circuits are grouped by kind, not by module: with 2 modules the list is relay 0, relay 1,
      // input 0, input 1, error 0, error 1.
      _circuits.AddRange(Modules.Select(x => x.StateOutRelayCircuit));
      _circuits.AddRange(Modules.Select(x => x.StateDiscreteInputCircuit));
      _circuits.AddRange(Modules.Select(x => x.ModuleErrorsCircuit));
    }

    protected override ReadOnlyCollection<CzgDigitalBlockCircuit> RetriveCircuits()
    {
      return _circuits.AsReadOnly();
    }

    /// <summary>
    /// The longest module name that still fits Features.MaxStrLength with any of the five suffixes:
    /// a limit of 32 with a longest suffix of 6 gives 26.
    /// </summary>
    public int MaxModuleNameLength
    {
      get
      {
        var lzgSgcBlock = LzgBlock as LzgSwitchgearControlBlock;
        if (lzgSgcBlock == null)
        {
          // 0 when the LZG block is not a switchgear control block.
          return 0;
        }

        return Features.MaxStrLength - new[]
        {
          lzgSgcBlock.SwitchgearControlName.StateOutRelaySuffix_Param,
          lzgSgcBlock.SwitchgearControlName.StateDiscreteInputSuffix_Param,
          lzgSgcBlock.SwitchgearControlName.ModuleErrorsSuffix_Param,
          lzgSgcBlock.SwitchgearControlName.DelaysOutRelaySuffix_Param,
          lzgSgcBlock.SwitchgearControlName.DelaysDiscreteInputSuffix_Param
        }.Max(x => x.GetValue().Length);
      }
    }

    /// <summary>
    /// Filters the circuits by type on each access, so relay circuits count as output buffer
    /// circuits and input circuits as input buffer circuits.
    /// </summary>
    public override ReadOnlyCollection<CzgDigitalBlockCircuit> OutputBufferCircuits {  get { return Circuits.Where(x => x is CzgRelayBlockCircuit).ToList().AsReadOnly(); } }

    public override ReadOnlyCollection<CzgDigitalBlockCircuit> InputBufferCircuits {  get { return Circuits.Where(x => x is CzgReceptBlockCircuit2).ToList().AsReadOnly(); } }
  }

  /// <summary>
  /// One switchgear module: a state output relay, a state input, an error input and a delay
  /// physical output, all named from the module name.
  /// </summary>
  public class SwitchgearControlModules : CZGObject<CzgSwitchgearControlBlock>
  {
    CZGParameter<IPhysicalValue> DelaysOutRelay_Param;

    public override string Name
    {
      get { return base.Name; }
      // Setting an equal name does nothing; any other name renames all derived signals.
      set
      {
        if (base.Name == value)
        { return; }

        base.Name = value;
        UpdateSignalsNames();
      }
    }

    /// <summary>
    /// Each derived name is the module name plus the block's suffix in Russian, English and
    /// Spanish; nothing is renamed when the owner's LZG block is not a switchgear control block.
    /// </summary>
    protected internal void UpdateSignalsNames()
    {
      var lzgSgcBlock = Owner.LzgBlock as LzgSwitchgearControlBlock;

      if (lzgSgcBlock != null)
      {
        StateOutRelayCircuit.Name_Param.Ru = Name + lzgSgcBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Ru;
        StateOutRelayCircuit.Name_Param.En = Name + lzgSgcBlock.SwitchgearControlName.StateOutRelaySuffix_Param.En;
        StateOutRelayCircuit.Name_Param.Es = Name + lzgSgcBlock.SwitchgearControlName.StateOutRelaySuffix_Param.Es;

        StateDiscreteInputCircuit.Name_Param.Ru = Name + lzgSgcBlock.SwitchgearControlName.StateDiscreteInputSuffix_Param.Ru;
        StateDiscreteInputCircuit.Name_Param.En = Name + lzgSgcBlock.SwitchgearControlName.StateDiscreteInputSuffix_Param.En;
        StateDiscreteInputCircuit.Name_Param.Es = Name + lzgSgcBlock.SwitchgearControlName.StateDiscreteInputSuffix_Param.Es;

        ModuleErrorsCircuit.Name_Param.Ru = Name + lzgSgcBlock.SwitchgearControlName.ModuleErrorsSuffix_Param.Ru;
        ModuleErrorsCircuit.Name_Param.En = Name + lzgSgcBlock.SwitchgearControlName.ModuleErrorsSuffix_Param.En;
        ModuleErrorsCircuit.Name_Param.Es = Name + lzgSgcBlock.SwitchgearControlName.ModuleErrorsSuffix_Param.Es;

        DelaysDiscreteInput.NameParam.Ru = Name + lzgSgcBlock.SwitchgearControlName.DelaysDiscreteInputSuffix_Param.Ru;
        DelaysDiscreteInput.NameParam.En = Name + lzgSgcBlock.SwitchgearControlName.DelaysDiscreteInputSuffix_Param.En;
        DelaysDiscreteInput.NameParam.Es = Name + lzgSgcBlock.SwitchgearControlName.DelaysDiscreteInputSuffix_Param.Es;
      }
    }

    public CzgRelayBlockCircuit StateOutRelayCircuit { get; private set; }
    public CzgReceptBlockCircuit2 StateDiscreteInputCircuit { get; private set; }
    public CzgReceptBlockCircuit2 ModuleErrorsCircuit { get; private set; }
    public CzgBlockPhysOutput DelaysDiscreteInput { get; set; }
    public IPhysicalValue DelaysOutRelay
    {
      get { return this.GetCzgParameterValue(DelaysOutRelay_Param); }
      set { this.SetCzgParameterValue(DelaysOutRelay_Param, value); }
    }

    /// <summary>
    /// The circuits are owned by the block, not the module, so they can sit in the block's circuit
    /// list; their names are derived, so users may not edit them.
    /// </summary>
    public SwitchgearControlModules(CzgSwitchgearControlBlock block)
    {
      Owner = block;

      StateOutRelayCircuit = new CzgRelayBlockCircuit
      {
        Owner = block,
        SignalSettingChangeEnabled = true,
        AllowUserEditName = false
      };

      StateDiscreteInputCircuit = new CzgReceptBlockCircuit2
      {
        Owner = block,
        AllowUserEditName = false,
      };

      // The error circuit is the only one flagged as an input error.
      ModuleErrorsCircuit = new CzgReceptBlockCircuit2
      {
        Owner = block,
        AllowUserEditName = false,
        InputError = true
      };

      // The physical output must exist before UpdateSignalsNames runs, since its name is set there
      // too.
      DelaysDiscreteInput = new CzgBlockPhysOutput(this);
      RegisterChildEntity(DelaysDiscreteInput);

      DelaysOutRelay_Param = this.CreateCzgParameter<IPhysicalValue>();

      UpdateSignalsNames();
    }

    /// <summary>
    /// Position of this module in the owner's Modules list.
    /// </summary>
    public int Index
    {
      get { return Owner.Modules.IndexOf(this); }
    }

  }

  /// <summary>
  /// Physical value for a module's discrete input delays, placed under its module and block for
  /// oscillography.
  /// </summary>
  [System.Serializable]
  public class CzgBlockPhysOutput : CZGObject<SwitchgearControlModules>, IPhysicalValue
  {
    #region Parameters

    public CZGParameter<bool> OscillographyParam;
    public CZGParameter<bool> ChangeOscillographyEnabledParam;

    #endregion Parameters

    #region IPhysicalValue

    public bool Oscillography
    {
      get { return GetCzgParameterValue(OscillographyParam); }
      set { SetCzgParameterValue(OscillographyParam, value); }
    }
    /// <summary>
    /// Reports whether the oscillography parameter has changed.
    /// </summary>
    public bool OscillographyChanged { get { return OscillographyParam.IsChanged; } }

    public bool ChangeOscillographyEnabled
    {
      get { return GetCzgParameterValue(ChangeOscillographyEnabledParam); }
      set { SetCzgParameterValue(ChangeOscillographyEnabledParam, value); }
    }
    public bool ChangeOscillographyEnabledChanged { get { return ChangeOscillographyEnabledParam.IsChanged; } }


    public LZGUnit Unit { get; private set; }

    public LangStringParameter NameParam { get; private set; }
    public override string Name
    {
      get { return GetCzgParameterValue(NameParam); }
      set
      {
        SetCzgParameterValue(NameParam, value);
      }
    }

    /// <summary>
    /// Full name is the module name, " : ", then this output's name, for example "Q1 : delay".
    /// </summary>
    public string NameFull
    {
      get { return Owner.Owner.Name + " : " + NameParam.GetValue(); }
    }

    public int MinOscVal { get; private set; }

    public int MaxOscVal { get; private set; }

    public PhysicalValueSourceTypes SourceType { get { return PhysicalValueSourceTypes.Block; } }

    /// <summary>
    /// 1-based position of the owning block, taken from the block's Index.
    /// </summary>
    public int Index1
    {
      get { return Owner.Owner.Index + 1; }
    }

    /// <summary>
    /// 1-based position of the owning module: the second module gives 2.
    /// </summary>
    public int Index2
    {
      get { return Owner.Index + 1; }
    }

    #endregion IPhysicalValue

    /// <summary>
    /// Oscillography starts off but may be changed; Unit is copied from the block, so the module
    /// must already have its owner.
    /// </summary>
    public CzgBlockPhysOutput(SwitchgearControlModules owner)
      : base(owner)
    {
      OscillographyParam = this.CreateCzgParameter(false);
      ChangeOscillographyEnabledParam = this.CreateCzgParameter(true);

      Unit = owner.Owner.Unit;
      // Created empty; the module constructor fills it through UpdateSignalsNames after this
      // constructor returns.
      NameParam = CreateLangStringParameter("", "", "", null);
    }
  }
}
