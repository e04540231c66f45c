/*
 * Keeps the digital cabinet inputs of a configuration and raises events when inputs are added,
 * inserted, removed or renamed. Add, Insert and Remove call the base collection first and then
 * raise their event. Renames arrive from each input's OnNameChanged, which forwards to
 * OnDigitalCabinetInputNameChanged when the input has an owner.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;

namespace Melrevio.CZGLib.CZG.Blocks
{
  [Serializable]
  public class CzgDigitalCabinetInputList : CZGElementListComponent<CzgDigitalCabinetInput>
  {
    public const string _ComponentName = "DigitalInputsShkaf";

    public CzgDigitalCabinetInputList(CzgConfigBase owner) : base(owner)
    {
    }

    #region Overrides of CzgComponent<CzgConfigBase>

    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    #endregion

    #region Методы для работы с коллекцией
    public void Add(CzgDigitalCabinetInput digitalCabinetInput)
    {
      base.Add(digitalCabinetInput);

      OnDigitalCabinetInputAdded(digitalCabinetInput);
    }

    public void Insert(int index, CzgDigitalCabinetInput digitalCabinetInput)
    {
      base.Insert(index, digitalCabinetInput);

      OnDigitalCabinetInputAdded(digitalCabinetInput);
    }

    public void Remove(CzgDigitalCabinetInput digitalCabinetInput)
    {
      base.Remove(digitalCabinetInput);

      OnDigitalCabinetInputRemoved(digitalCabinetInput);
    }

    public void RemoveAll(Predicate<CzgDigitalCabinetInput> match)
    {
      // Iterates a copy so that removals do not change the collection being enumerated. Each match
      // goes through Remove, so every removed input raises its own event.
      foreach (var czgDigitalCabinetInput in this.ToList())
      {
        if (match(czgDigitalCabinetInput))
          Remove(czgDigitalCabinetInput);
      }
    }
    #endregion

    #region События
    /// <summary>
    /// The field: target puts NonSerialized on the event's backing delegate, so subscribers are not
    /// serialized with the list.
    /// </summary>
    [field:NonSerialized]
    public event EventHandler<CzgElementEventArgs<CzgDigitalCabinetInput>> DigitalCabinetInputAdded;
    protected virtual void OnDigitalCabinetInputAdded(CzgDigitalCabinetInput cabinetInput)
    {
      // Copying the delegate first keeps the null check and the call on the same handler set, even
      // if a subscriber detaches in between.
      var eh = DigitalCabinetInputAdded;
      if (eh != null)
        eh(this, new CzgElementEventArgs<CzgDigitalCabinetInput>(cabinetInput));
    }

    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<CzgDigitalCabinetInput>> DigitalCabinetInputRemoved;
    protected virtual void OnDigitalCabinetInputRemoved(CzgDigitalCabinetInput cabinetInput)
    {
      var eh = DigitalCabinetInputRemoved;
      if (eh != null)
        eh(this, new CzgElementEventArgs<CzgDigitalCabinetInput>(cabinetInput));
    }

    [field: NonSerialized]
    public event EventHandler<CzgElementEventArgs<CzgDigitalCabinetInput>> DigitalCabinetInputNameChanged;
    protected internal virtual void OnDigitalCabinetInputNameChanged(CzgDigitalCabinetInput cabinetInput)
    {
      var eh = DigitalCabinetInputNameChanged;
      if (eh != null)
        eh(this, new CzgElementEventArgs<CzgDigitalCabinetInput>(cabinetInput));
    }
    #endregion
  }
}
