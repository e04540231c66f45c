using System.Collections.Generic;
using System;
using System.Globalization;
using Melrevio.CZGLib.LZG;
using System.Threading;
using Melrevio.CZGLib.CZG.Version;


namespace Melrevio.CZGLib.LZG.Units
{
  [Serializable]
  public class LZGUnit : LzgElement
  {
    public Melrevio.CZGLib.LZG2.LZGLangStringParameter Name_Param = new LZG2.LZGLangStringParameter("", "", "");
    public Melrevio.CZGLib.LZG2.LZGLangStringParameter LCDName_Param = new LZG2.LZGLangStringParameter("", "", "");

    private bool m_CanBeNominal;
    private string m_NominalName;

    private UnitGroup group;

    /// <summary>
    /// Picks the LCD name by the prefix of the current UI culture's name: ru gives Russian, es
    /// gives Spanish, and anything else gives English.
    /// </summary>
    public override string ToString()
    {
      return (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("ru") ? LCDName_Param.Ru :
              (System.Threading.Thread.CurrentThread.CurrentUICulture.Name.StartsWith("es") ? LCDName_Param.Es : LCDName_Param.En));
    }

    public string Name
    {
      get { return LzgObject.GetLzgLangStringParameterValue(Name_Param); }
      set { LzgObject.SetLzgLangStringParameterValue(Name_Param, value); }
    }

    public string LCDName
    {
      get { return LzgObject.GetLzgLangStringParameterValue(LCDName_Param); }
      set { LzgObject.SetLzgLangStringParameterValue(LCDName_Param, value); }
    }

    public bool CanBeNominal
    {
      get { return m_CanBeNominal; }
    }

    public string NominalName
    {
      get { return m_NominalName; }
    }
    public void SetNominalName(string nominalName)
    {
      m_NominalName = nominalName;
    }
    public Unit Unit
    {
      get { return (Unit)Index; }
    }
    public UnitGroup Group
    {
      get { return group; }
    }


    /// <summary>
    /// Replaces the name parameters created by the field initializers with the ones passed in; the
    /// group may be null.
    /// </summary>
    public LZGUnit(LZG2.LZGLangStringParameter name, LZG2.LZGLangStringParameter lcdName, bool canBeNominal, string nominalName, UnitGroup _group = null)
    {
      Name_Param = name;
      LCDName_Param = lcdName;
      m_CanBeNominal = canBeNominal;
      m_NominalName = nominalName;
      group = _group;
    }
  }

  [Serializable]
  public class UnitGroup : LzgElement
  {
    public string Name
    {
      get { return LzgObject.GetLzgLangStringParameterValue(GroupName_Param); }
      set { LzgObject.SetLzgLangStringParameterValue(GroupName_Param, value); }
    }
    public Melrevio.CZGLib.LZG2.LZGLangStringParameter GroupName_Param = new LZG2.LZGLangStringParameter("", "", "");


    public UnitGroup(string name_ru, string name_en, string name_es)
    {
      GroupName_Param.Ru = name_ru;
      GroupName_Param.En = name_en;
      GroupName_Param.Es = name_es;
    }
  }

  [Serializable]
  public class LZGUnitList : LzgElementListComponent<LZGUnit>
  {
    private string _ComponentName = "Izmer";
    private string _GroupSectionName = "Izmer_Group";

    public List<UnitGroup> Groups = new List<UnitGroup>();

    public LZGUnitList(LZGConfig owner)
      : base(owner)
    {
    }

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public string GroupSectionName
    {
      get { return _GroupSectionName; }
    }

    /// <summary>
    /// Unit keys are the zero-based position written as an invariant decimal string, so the first
    /// unit is read under key 0. Subclasses can override this key scheme.
    /// </summary>
    public virtual string GetUnitKey(int unitIndex)
    {
      return unitIndex.ToString(CultureInfo.InvariantCulture);
    }

    /// <summary>
    /// Casts the enum to its integer value and uses the base positional indexer, hiding the
    /// inherited int indexer for Unit arguments.
    /// </summary>
    public new LZGUnit this[Unit index]
    {
      get { return base[(int)index]; }
    }

    /// <summary>
    /// Groups must be read before units, because each unit's group index points into Groups.
    /// </summary>
    internal void Load(Melrevio.CZGLib.ETAL.IETALReader lzgLoader)
    {
      int unitsCount;

      if (Owner.LZGVersion >= (CZGVersion)"4.1.0.3")
      {
        // Group elements are 1-based, so the count is shifted by one and the loop runs from 1 to
        // the element count inclusive. The Spanish group name repeats the English one.
        int groupsCount = lzgLoader.GetElementsCount(_GroupSectionName) + 1;
        for (int i = 1; i < groupsCount; i++)
        {
          string name_ru = lzgLoader.ReadElementParameterAsString(_GroupSectionName, i, 0, string.Empty);
          string name_en = lzgLoader.ReadElementParameterAsString(_GroupSectionName, i, 1, string.Empty);
          string name_es = name_en;
          
          this.Groups.Add(new UnitGroup(name_ru, name_en, name_es));
        }
      }

      unitsCount = lzgLoader.GetElementsCount(ComponentName);
      for (int i = 0; i < unitsCount; i++)
      {
        string unitKey = GetUnitKey(i);
        bool canBeNominal = lzgLoader.ReadElementParameterAsBool(ComponentName, unitKey, 2, false);
        string nominalName = lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 3, string.Empty);
        UnitGroup unitGroup = null;
        if (Owner.LZGVersion >= (CZGVersion)"4.1.0.3")
        {
          // Parameter 6 holds a 1-based group index, so 2 selects Groups[1]. A value of 0, a
          // missing value or a too-large index falls out of range, and the catch leaves the unit
          // without a group.
          int index = lzgLoader.ReadElementParameterAsInt(ComponentName, unitKey, 6, 0) - 1;
          try
          {
            unitGroup = this.Groups[index];
          }
          catch (Exception)
          {
            unitGroup = null;
          }
        }

        // In both name parameters the Es slot repeats the English value, read from parameter 4 for
        // the name and 5 for the LCD name. The Russian values come from parameters 0 and 1.
        LZG2.LZGLangStringParameter UnitName_LPar = new LZG2.LZGLangStringParameter(
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 0, string.Empty),   //ru
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 4, string.Empty),   //en
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 4, string.Empty)    //es
        );

        LZG2.LZGLangStringParameter LCDUnitName_LPar = new LZG2.LZGLangStringParameter(
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 1, string.Empty),   //ru
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 5, string.Empty),   //en
          lzgLoader.ReadElementParameterAsString(ComponentName, unitKey, 5, string.Empty)    //es
        );

        // Units without a group get a null Group, and this includes every unit from files older
        // than 4.1.0.3.
        Add(new LZGUnit(UnitName_LPar, LCDUnitName_LPar, canBeNominal, nominalName, unitGroup));
      }
    }
  }
}
