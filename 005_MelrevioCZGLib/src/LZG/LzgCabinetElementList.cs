/*
 * Models cabinet elements read from the LibShkafElement component, each with a Russian and English
 * name, a factory code and an ordered list of named states. LzgCabinetElementList.Load creates
 * elements in file order and appends each one to the list before filling in its fields. States are
 * created only through AddState, so each state's owner is the element whose list holds it.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG
{
  [Serializable]
  public class LzgCabinetElementList : LzgElementListComponent<LzgCabinetElement>
  {
    public const string _ComponentName = "LibShkafElement";

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public LzgCabinetElementList(LZGConfig owner)
      : base(owner)
    {
    }

    /// <summary>
    /// Elements are addressed 1-based. Each element's parameters are laid out as: 0 the Russian
    /// name, 1 the factory code, 2 the state count, then one parameter per state, then the English
    /// name at the first index after the states. For example, a count of 2 puts the states at 3 and
    /// 4 and the English name at 5. A missing count defaults to 0, so the English name is then read
    /// from 3.
    /// </summary>
    internal void Load(ETAL.IETALReader lzgLoader)
    {
      int elementCount = lzgLoader.GetElementsCount(ComponentName);
      for (int i = 0; i < elementCount; i++)
      {
        int elementIndex = i + 1;
        var newElement = new LzgCabinetElement();
        Add(newElement);
        newElement.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex, 0, string.Empty);
        newElement.FactoryCode = lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex, 1, string.Empty);
        int statesCount = lzgLoader.ReadElementParameterAsInt(ComponentName, elementIndex, 2, 0);
        int parameterOffset = 3;
        for (int stateIndex = 0; stateIndex < statesCount; stateIndex++)
        {
          newElement.AddState(lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex,
                                                                    parameterOffset++, string.Empty));
        }
        newElement.Name_Param.En = lzgLoader.ReadElementParameterAsString(ComponentName, elementIndex, parameterOffset, string.Empty);
      }
    }
  }

  [Serializable]
  public class LzgCabinetElement : LzgElement<LzgCabinetElementList>
  {
    private Melrevio.CZGLib.LZG2.LZGLangStringParameter FactoryCode_Param = new LZG2.LZGLangStringParameter("", "", "");

    public string FactoryCode
    {
      get { return LzgObject.GetLzgLangStringParameterValue(FactoryCode_Param); }
      set { LzgObject.SetLzgLangStringParameterValue(FactoryCode_Param, value); }
    }

    public System.Collections.ObjectModel.ReadOnlyCollection<LzgCabinetElementState> AvailableStates { get; private set; }

    private readonly List<LzgCabinetElementState> _аvailableStates;

    public LzgCabinetElement()
    {
      _аvailableStates = new List<LzgCabinetElementState>();
      // AvailableStates wraps the same backing list, so states added later through AddState show
      // up in it, while callers cannot change it.
      AvailableStates = _аvailableStates.AsReadOnly();
    }

    internal void AddState(string name)
    {
      _аvailableStates.Add(new LzgCabinetElementState(this, name));
    }
  }

  [Serializable]
  public class LzgCabinetElementState : LzgObject<LzgCabinetElement>
  {
    /// <summary>
    /// The position is found by searching the owner's AvailableStates, so it is zero-based in load
    /// order and each call does a linear scan.
    /// </summary>
    public int Index
    {
      get { return Owner.AvailableStates.IndexOf(this); }
    }

    public LzgCabinetElementState(LzgCabinetElement owner, string name)
      : base(owner)
    {
      Name = name;
    }
  }
}
