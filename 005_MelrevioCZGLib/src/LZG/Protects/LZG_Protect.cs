/*
 * Loads and models protection definitions and the library protections that refer to them.
 * LZGProtectList reads the LibZa section and creates an LZGProtect by name for each element. It
 * then reads that protect's own sections, keyed by its name, for settings (U), outputs (O),
 * measurings (I), inputs (C) and samples (V). LibProtectList reads the LibProtection section and
 * turns each entry's protocol items into references: type 1 points at an LZGProtect by its 1-based
 * position in the owner's ProtectList, and type 2 names a reacting body and an input kind. Unit
 * lookups and protect references both index lists on the owning config, so units and protects must
 * be loaded before the readers that use them.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.CZGLib.LZG.Protects
{
  /// <summary>
  /// A library protection holds its name, whether it has its own protocol, the test protocol title
  /// used for lookup, and the ordered references read from its protocol items.
  /// </summary>
  [Serializable]
  public class LibProtect : LzgElement
  {
    /// <summary>
    /// Hides the base Owner with a typed view. The getter casts, so a null owner reads as null.
    /// </summary>
    public new LibProtectList Owner
    {
      get { return (LibProtectList) base.Owner; }
      internal set { base.Owner = value; }
    }

    public bool HasOwnProtocol { get; internal set; }
    public string TestProtocolTitle { get; internal set; }
    public IList<LzgProtectRef> LzgProtects { get; private set; }

    public LibProtect()
      : this(null)
    {
    }

    public LibProtect(LibProtectList owner)
      : base(owner)
    {
      LzgProtects = new List<LzgProtectRef>();
      // New instances default to having their own protocol, which matches the default used when
      // the flag is missing from the file.
      HasOwnProtocol = true;
    }
  }

  /// <summary>
  /// A reference to one item of a library protection's protocol. The public constructor always
  /// produces a Protect-type reference with a non-null LzgProtect. The protected constructor lets
  /// subclasses set another type and leave LzgProtect null.
  /// </summary>
  [Serializable]
  public class LzgProtectRef
  {
    public CZGProtectType ProtectType { get; private set; }
    public LZGProtect LzgProtect { get; private set; }

    protected LzgProtectRef(CZGProtectType protectType)
    {
      ProtectType = protectType;
    }

    public LzgProtectRef(LZGProtect lzgProtect)
      : this(CZGProtectType.Protect)
    {
      if (lzgProtect == null) throw new ArgumentNullException("lzgProtect");
      this.LzgProtect = lzgProtect;
    }
  }

  /// <summary>
  /// A reference to a reacting body rather than a protect: ProtectType is ReactingBody and
  /// LzgProtect stays null, so consumers must check ProtectType before using LzgProtect.
  /// </summary>
  [Serializable]
  public class LzgReactingBodyRef : LzgProtectRef
  {
    public CZGReactingBodyType ReactingBodyType { get; private set; }
    public ProtectInputMeasurandType InputType { get; private set; }

    public LzgReactingBodyRef(CZGReactingBodyType roType, ProtectInputMeasurandType inputType)
      : base(CZGProtectType.ReactingBody)
    {
      ReactingBodyType = roType;
      InputType = inputType;
    }
  }

  [Serializable]
  public class LibProtectList : LzgElementListComponent<LibProtect>
  {
    public const string _ComponentName = "LibProtection";

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public LibProtectList(LZGConfig owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Matches TestProtocolTitle ordinally and case-sensitively, and returns the first match in
    /// load order, or null if there is none.
    /// </summary>
    public LibProtect GetLibProtectByProtocolTilte(string protocolTitle)
    {
      return this.FirstOrDefault(libProtect => String.CompareOrdinal(libProtect.TestProtocolTitle, protocolTitle) == 0);
    }

    /// <summary>
    /// Rebuilds the list from scratch. Type-1 items resolve against Owner.ProtectList, so that list
    /// must already be loaded.
    /// </summary>
    internal void Load(IETALReader lzgLoader)
    {
      Clear();
      if (Owner.LZGVersion < (CZGVersion)"3.8.1.0") return;
      LZGProtectList allProtects = Owner.ProtectList;
      int count = lzgLoader.GetElementsCount(ComponentName);
      for (int index = 0; index < count; index++)
      {
        int elementIndex = index + 1;
        LibProtect libProtect = new LibProtect();
        libProtect.Name = lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex, 0, string.Empty);
        // Parameters 0, 2 and 6 are read from fixed positions, and the protocol item block starts
        // at 8.
        libProtect.HasOwnProtocol = lzgLoader.ReadElementParameterAsBool(ComponentName, elementIndex, 2, true);
        libProtect.TestProtocolTitle = lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex, 6, string.Empty);
        int paramOffset = 8;
        // Parameter 8 holds the item count, and each item then takes two consecutive parameters:
        // type and source index. For example, a count of 2 puts the items at 9–10 and 11–12.
        int protocolItemCount = lzgLoader.ReadElementParameterAsInt(ComponentName, elementIndex, paramOffset++, 0);
        for (int item = 0; item < protocolItemCount; item++)
        {
          int type = lzgLoader.ReadElementParameterAsInt(ComponentName, elementIndex, paramOffset++, 0);
          int sourceIndex = lzgLoader.ReadElementParameterAsInt(ComponentName, elementIndex, paramOffset++, 0);
          LzgProtectRef protectRef = null;
          switch (type)
          {
            // The source index is 1-based into ProtectList. A value of 0, or one past the end,
            // throws LzgLoadException and aborts the whole load.
            case 1:
              if (sourceIndex - 1 < 0 || sourceIndex - 1 >= allProtects.Count)
                throw new LzgLoadException("Lzg-protect not found.");
              LZGProtect protect = Owner.ProtectList[sourceIndex - 1];
              protectRef = new LzgProtectRef(protect);
              break;
            case 2:
              CZGReactingBodyType roType;
              ProtectInputMeasurandType inputType;
              // Source indexes 1–6 select a body type in pairs, with odd values meaning voltage
              // input and even values current. Any other value throws InvalidOperationException.
              // For example, 4 gives FRO with current.
              switch (sourceIndex)
              {
                case 1:
                  roType = CZGReactingBodyType.PRO;
                  inputType = ProtectInputMeasurandType.Voltage;
                  break;
                case 2:
                  roType = CZGReactingBodyType.PRO;
                  inputType = ProtectInputMeasurandType.Current;
                  break;
                case 3:
                  roType = CZGReactingBodyType.FRO;
                  inputType = ProtectInputMeasurandType.Voltage;
                  break;
                case 4:
                  roType = CZGReactingBodyType.FRO;
                  inputType = ProtectInputMeasurandType.Current;
                  break;
                case 5:
                  roType = CZGReactingBodyType.TRO;
                  inputType = ProtectInputMeasurandType.Voltage;
                  break;
                case 6:
                  roType = CZGReactingBodyType.TRO;
                  inputType = ProtectInputMeasurandType.Current;
                  break;
                default:
                  throw new InvalidOperationException();
              }
              protectRef = new LzgReactingBodyRef(roType, inputType);
              break;
          }
          libProtect.LzgProtects.Add(protectRef);
        }
        // The library protection is added only after all its items are read. If an item throws,
        // earlier library protections stay in the list and this one is dropped.
        Add(libProtect);
      }
    }
  }

  /// <summary>
  /// A protection definition owned by LZGProtectList; its sub-lists are filled by that list's Load.
  /// </summary>
  [Serializable]
  public class LZGProtect : LzgElement<LZGProtectList>
  {
    public string FullName { get; internal set; }

    public LZGProtectInputList InputList { get; private set; }

    public LZGProtectOutputList OutputList { get; internal set; }

    public LZGProtectUstavkaList UstavkaList { get; internal set; }

    public LZGProtectMeasuringList MeasuringList { get; internal set; }

    public LZGProtectSampleList SampleList { get; internal set; }


    /// <summary>
    /// Counts the measurings whose MeasuringTypeCode is 0 or 2, so codes 0, 1 and 2 give 2. The
    /// count is recomputed on every call.
    /// </summary>
    public int ProtectVectorCount
    {
      get
      {
        int protectVectorCount = 0;
        foreach (LZGProtectMeasuring measuring in MeasuringList)
          if (measuring.MeasuringTypeCode == 0 || measuring.MeasuringTypeCode == 2) protectVectorCount++;
        return protectVectorCount;
      }
    }

    /// <summary>
    /// This flag and the next four test the element's Index. The Owner check makes each of them
    /// false for a protect that is not in a list.
    /// </summary>
    public bool IsIp
    {
      get { return Owner != null && Index == 10; }
    }

    public bool IsRe
    {
      get { return Owner != null && (Index == 20 || Index == 21); }
    }

    public bool IsKC
    {
      get { return Owner != null && (Index == 34 || Index == 35); }
    }

    public bool IsUf
    {
      get { return Owner != null && (Index == 7 || Index == 27); }
    }

    public bool IsF
    {
      get { return Owner != null && (Index == 23 || Index == 25 || Index == 28 || Index == 37); }
    }

    /// <summary>
    /// The name-based flags compare the exact, case-sensitive name, so a protect qualifies whatever
    /// its position.
    /// </summary>
    public bool IsIDMT
    {
      get { return Name == "IDMT1" || Name == "IDMT2"; }
    }

    public bool IsKIV
    {
      get
      {
        return Name == "KIV";
      }
    }

    public bool IsSeLEF25
    {
      get { return Name == "Se<(F25)"; }
    }

    public bool IsI1
    {
      get { return String.CompareOrdinal(Name, "I1") == 0; }
    }

    public bool IsFz
    {
      get { return String.CompareOrdinal(Name, "Fz") == 0; }
    }

    /// <summary>
    /// Looks up Name in the point-settings table of the config that owns the list. Returns null
    /// when the name is not listed or is marked as a base protect. Needs an owner and its owner;
    /// otherwise it throws.
    /// </summary>
    public ProtectPointSettingsDescription PointSettingsDescription
    {
      get
      {
        return Owner.Owner.ProtectsWithPointSettings.GetProtectPointSettingsDescription(Name);
      }
    }

    /// <summary>
    /// All five sub-lists are created empty here, so loaders and callers can add to them without
    /// null checks. InputList cannot be replaced later.
    /// </summary>
    public LZGProtect(LZGProtectList owner, string name)
      : base(owner)
    {
      Name = name;
      InputList = new LZGProtectInputList(this);
      OutputList = new LZGProtectOutputList(this);
      UstavkaList = new LZGProtectUstavkaList(this);
      MeasuringList = new LZGProtectMeasuringList(this);
      SampleList = new LZGProtectSampleList(this);
    }
  }

  /// <summary>
  /// One input of a protect: plain settable fields plus a back reference to the list that created
  /// it.
  /// </summary>
  [Serializable]
  public class LZGProtectInput
  {
    private LZGProtectInputList m_Owner;
    public LZGProtectInputList Owner
    {
      get { return m_Owner; }
    }

    private ProtectInputMeasurandType m_MeasurandType;
    public ProtectInputMeasurandType MeasurandType { get { return m_MeasurandType; } set { m_MeasurandType = value; } }

    private ProtectInputSignalBindingNecessity m_SignalBindingNecessity;
    public ProtectInputSignalBindingNecessity SignalBindingNecessity { get { return m_SignalBindingNecessity; } set { m_SignalBindingNecessity = value; } }

    private ProtectInputPhaseUsingType m_PhaseUsing;
    public ProtectInputPhaseUsingType PhaseUsing { get { return m_PhaseUsing; } set { m_PhaseUsing = value; } }

    private ProtectInputBindVectorType m_BindVectorType;
    public ProtectInputBindVectorType BindVectorType { get { return m_BindVectorType; } set { m_BindVectorType = value; } }

    private MeasurandViewType m_MeasurandViewType;
    public MeasurandViewType MeasurandViewType { get { return m_MeasurandViewType; } set { m_MeasurandViewType = value; } }

    private string m_TempletName;
    public string TempletName { get { return m_TempletName; } set { m_TempletName = value; } }

    public LZGProtectInput(LZGProtectInputList owner)
    {
      m_Owner = owner;
    }
  }

  /// <summary>
  /// An append-only list of inputs. New inputs are created through AddInput, so each one gets this
  /// list as its owner.
  /// </summary>
  [Serializable]
  public class LZGProtectInputList : System.Collections.Generic.IEnumerable<LZGProtectInput>
  {
    private LZGProtect m_Owner;
    public LZGProtect Owner
    {
      get { return m_Owner; }
    }

    private System.Collections.Generic.List<LZGProtectInput> m_InputsList =
      new System.Collections.Generic.List<LZGProtectInput>();

    public int Count
    {
      get { return m_InputsList.Count; }
    }

    public LZGProtectInput this[int index]
    {
      get { return GetInput(index); }
    }

    public LZGProtectInputList(LZGProtect owner)
    {
      m_Owner = owner;
    }

    /// <summary>
    /// Zero-based. An out-of-range index throws ArgumentOutOfRangeException from the underlying
    /// List.
    /// </summary>
    public LZGProtectInput GetInput(int index)
    {
      return m_InputsList[index];
    }

    public LZGProtectInput AddInput()
    {
      LZGProtectInput result = new LZGProtectInput(this);
      m_InputsList.Add(result);
      return result;
    }

    public System.Collections.Generic.IEnumerator<LZGProtectInput> GetEnumerator()
    {
      return m_InputsList.GetEnumerator();
    }

    System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
    {
      return m_InputsList.GetEnumerator();
    }
  }

  [Serializable]
  public class LZGProtectList : LzgElementListComponent<LZGProtect>
  {
    public const string _ComponentName = "LibZa";

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    /// <summary>
    /// Ordinal, case-sensitive lookup that returns the first protect with that name, or null. A
    /// later protect with the same name is never reached.
    /// </summary>
    public LZGProtect this[string name]
    {
      get { return
        this.Where(prot => String.CompareOrdinal(name, prot.Name) == 0).FirstOrDefault();
      }
    }

    public LZGProtectList(LZGConfig owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Elements are read 1-based. The protect name from parameter 0 also serves as the section name
    /// for all of that protect's sub-lists.
    /// </summary>
    internal void Load(Melrevio.CZGLib.ETAL.IETALReader lzgLoader)
    {
      IETALSectionReader sectionReader = lzgLoader.Section(ComponentName);
      for (int i = 0; i < sectionReader.GetElementsCount(); i++)
      {
        IETALElementReader elementReader = sectionReader.Element(i + 1);
        var protectName = elementReader.ParameterAsString(0);
        LZGProtect protect = AddProtect(protectName);
        LoadProtect(elementReader, protect);
      }
    }

    private void LoadProtect(IETALElementReader elementReader, LZGProtect protect)
    {
      protect.FullName = elementReader.ParameterAsString(22);
      ETAL.IETALReader lzgLoader = elementReader.DocumentReader;
      // Settings and measurings index Owner.UnitList with a value read from the file, so units
      // must be loaded before this list.
      LoadProtectSettings(lzgLoader, protect);
      LoadProtectOutputs(lzgLoader, protect);
      LoadProtectMeasurings(lzgLoader, protect);
      LoadProtectInputs(lzgLoader, protect);
      LoadProtectSamples(lzgLoader, protect);
    }

    /// <summary>
    /// Inputs live in the section named after the protect, under keys C1, C2 and so on, and the
    /// count comes from counting those keys. Missing parameters take the given defaults.
    /// </summary>
    protected virtual void LoadProtectInputs(ETAL.IETALReader lzgReader, LZGProtect protect)
    {
      int inputCount = lzgReader.GetElementsCount(protect.Name, "C");

      for (int i = 0; i < inputCount; i++)
      {
        string inputKey = string.Format(CultureInfo.InvariantCulture, "C{0}", i + 1);
        LZGProtectInput newInput = protect.InputList.AddInput();
        // Integer codes are cast straight to the enums, so a code with no matching member is kept
        // as an unnamed enum value rather than rejected.
        newInput.MeasurandType = (ProtectInputMeasurandType)lzgReader.ReadElementParameterAsInt(protect.Name, inputKey, 0, 1);
        newInput.SignalBindingNecessity = (ProtectInputSignalBindingNecessity)lzgReader.ReadElementParameterAsInt(protect.Name, inputKey, 1, 1);
        newInput.PhaseUsing = (ProtectInputPhaseUsingType)lzgReader.ReadElementParameterAsInt(protect.Name, inputKey, 2, 2);
        newInput.MeasurandViewType = (MeasurandViewType)lzgReader.ReadElementParameterAsInt(protect.Name, inputKey, 4, 2);
        newInput.TempletName = lzgReader.ReadElementParameterAsString(protect.Name, inputKey, 5, "");
      }
    }

    /// <summary>
    /// Outputs use keys O1, O2 and so on. The name at parameter 0 is passed to AddOutput before the
    /// other fields are set.
    /// </summary>
    protected virtual void LoadProtectOutputs(ETAL.IETALReader lzgLoader, LZGProtect protect)
    {
      int outputCount = lzgLoader.GetElementsCount(protect.Name, "O");

      for (int i = 0; i < outputCount; i++)
      {
        string outputKey = string.Format(CultureInfo.InvariantCulture, "O{0}", i + 1);
        string name = lzgLoader.ReadElementParameterAsString(protect.Name, outputKey, 0, string.Empty);
        LZGProtectOutput newOutput = protect.OutputList.AddOutput(name);
        newOutput.SRAB_ZA_Bit = lzgLoader.ReadElementParameterAsInt(protect.Name, outputKey, 1, 0);
        newOutput.FSLabel = lzgLoader.ReadElementParameterAsString(protect.Name, outputKey, 2, string.Empty);
        newOutput.OutputType = (ProtectOutputType)lzgLoader.ReadElementParameterAsInt(protect.Name, outputKey, 3, 1);
        newOutput.LCDShowing = (ProtectOutputLCDShowing)lzgLoader.ReadElementParameterAsInt(protect.Name, outputKey, 4, 1);
      }
    }

    /// <summary>
    /// Settings use keys U1, U2 and so on. The unit is an index into Owner.UnitList read from
    /// parameter 1 (default 0). Max, min, step, edit permission, unit type and default value follow
    /// at parameters 2–7.
    /// </summary>
    protected virtual void LoadProtectSettings(ETAL.IETALReader lzgLoader, LZGProtect protect)
    {
      int settingsCount = lzgLoader.GetElementsCount(protect.Name, "U");

      for (int i = 0; i < settingsCount; i++)
      {
        string settingKey = string.Format(CultureInfo.InvariantCulture, "U{0}", i + 1);
        string name = lzgLoader.ReadElementParameterAsString(protect.Name, settingKey, 0, string.Empty);
        LZGProtectUstavka ustavka = protect.UstavkaList.AddUstavka(name);
        int unitIndex = lzgLoader.ReadElementParameterAsInt(protect.Name, settingKey, 1, 0);
        ustavka.Unit = Owner.UnitList[unitIndex];
        ustavka.Max = lzgLoader.ReadElementParameterAsDouble(protect.Name, settingKey, 2, 0d);
        ustavka.Min = lzgLoader.ReadElementParameterAsDouble(protect.Name, settingKey, 3, 0d);
        ustavka.Step = lzgLoader.ReadElementParameterAsDouble(protect.Name, settingKey, 4, 0d);
        ustavka.EditPermission = (ProtectUstavkaEditPermission)lzgLoader.ReadElementParameterAsInt(protect.Name, settingKey, 5, 1);
        ustavka.UnitType = (ProtectUstavkaUnitType)lzgLoader.ReadElementParameterAsInt(protect.Name, settingKey, 6, 2);
        ustavka.DefaultValue = lzgLoader.ReadElementParameterAsDouble(protect.Name, settingKey, 7, 0d);
      }
    }

    /// <summary>
    /// Measurings use keys I1, I2 and so on. The name and unit multiplicity go to AddMeasuring; the
    /// unit index, view type, formula, range use, max and min follow at parameters 2–7.
    /// </summary>
    private void LoadProtectMeasurings(ETAL.IETALReader lzgLoader, LZGProtect protect)
    {
      int count = lzgLoader.GetElementsCount(protect.Name, "I");
      for (int index = 0; index < count; index++)
      {
        string key = string.Format(CultureInfo.InvariantCulture, "I{0}", index + 1);
        string name = lzgLoader.ReadElementParameterAsString(protect.Name, key, 0, string.Empty);
        int unitMultiplicity = lzgLoader.ReadElementParameterAsInt(protect.Name, key, 1, 0);
        LZGProtectMeasuring measuring = protect.MeasuringList.AddMeasuring(name, unitMultiplicity);
        int units = lzgLoader.ReadElementParameterAsInt(protect.Name, key, 2, 0);
        measuring.Unit = Owner.UnitList[units];
        measuring.MeasurandViewType =
          (MeasurandViewType)lzgLoader.ReadElementParameterAsInt(protect.Name, key, 3, 1);
        measuring.Formula = lzgLoader.ReadElementParameterAsString(protect.Name, key, 4, string.Empty);
        measuring.RangeUsing =
          (ProtectMeasuringRangeUsing)lzgLoader.ReadElementParameterAsInt(protect.Name, key, 5, 0);
        measuring.Max =
          lzgLoader.ReadElementParameterAsDouble(protect.Name, key, 6, 0d);
        measuring.Min =
          lzgLoader.ReadElementParameterAsDouble(protect.Name, key, 7, 0d);
      }
    }

    /// <summary>
    /// Samples use keys V1, V2 and so on. A missing parameter gives a value of 0, a maximum of 23
    /// and a minimum of 0.
    /// </summary>
    protected virtual void LoadProtectSamples(ETAL.IETALReader lzgLoader, LZGProtect protect)
    {
      int samplesCount = lzgLoader.GetElementsCount(protect.Name, "V");

      for (int i = 0; i < samplesCount; i++)
      {
        LZGProtectSample sample = protect.SampleList.AddSample();
        string sampleKey = string.Format(CultureInfo.InvariantCulture, "V{0}", i + 1);
        sample.Value = lzgLoader.ReadElementParameterAsInt(protect.Name, sampleKey, 0, 0);
        sample.MaxValue = lzgLoader.ReadElementParameterAsInt(protect.Name, sampleKey, 1, 23);
        sample.MinValue = lzgLoader.ReadElementParameterAsInt(protect.Name, sampleKey, 2, 0);
      }
    }

    /// <summary>
    /// Creates the protect with this list as its owner and appends it; LoadProtect fills its
    /// sub-lists afterwards.
    /// </summary>
    private LZGProtect AddProtect(string name)
    {
      LZGProtect result = new LZGProtect(this, name);
      Add(result);
      return result;
    }
  }
}
