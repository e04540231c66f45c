/*
 * Keeps the digital cabinet outputs of a configuration under the component name
 * "DigitalOutputsShkaf". Its collection methods pass straight through to the base. Unlike the
 * input list, it declares no events, so adding, removing or clearing outputs raises nothing of its
 * own.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CzgDigitalCabinetOutputList : CZGElementListComponent<CzgDigitalCabinetOutput>
  {
    public const string _ComponentName = "DigitalOutputsShkaf";

    public CzgDigitalCabinetOutputList(CzgConfigBase owner) : base(owner)
    {
    }

    #region Overrides of CzgComponent<CzgConfigBase>

    public override string ComponentName
    {
      get { return _ComponentName; }
    }
    #endregion

    public void Add(CzgDigitalCabinetOutput digitalCabinetOutput)
    {
      base.Add(digitalCabinetOutput);
    }

    public void Insert(int insertIndex, CzgDigitalCabinetOutput digitalCabinetOutput)
    {
      base.Insert(insertIndex, digitalCabinetOutput);
    }

    public bool Remove(CzgDigitalCabinetOutput digitalCabinetOutput)
    {
      return base.Remove(digitalCabinetOutput);
    }

    public void RemoveAll(Predicate<CzgDigitalCabinetOutput> match)
    {
      base.RemoveAll(match);
    }

    public void Clear()
    {
      base.Clear();
    }
  }
}
