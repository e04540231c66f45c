/*
 * List of programmable values that loads itself from the "ProgrammableValue" section and then
 * registers itself in its owner's template list under that section name. Each 1-based element
 * becomes one value. Names come from parameters 0 and 1, and settings come from parameters 5 to 12
 * and 20, each defaulting to 0.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Linq;
using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable()]
  public class LzgProgrammableValueList : LzgElementListComponent2<LzgProgrammableValue>
  {
    public const string _ComponentName = "ProgrammableValue";
    public LzgProgrammableValueList(LzgConfig2 owner) : base(owner)
    {
    }

    /// <summary>
    /// Имя компоненты - раздела
    /// </summary>
    public override string ComponentName
    {
      get { return _ComponentName; }
    }

    public void Load(IETALReader lzgLoader)
    {
      var n = lzgLoader.GetElementsCount(ComponentName);
      foreach (var item in Enumerable.Range(1, n))
      {
        // The Name_Param initializer sets Ru and En on the element's existing name object instead
        // of replacing it.
        var val = new LzgProgrammableValue()
        {
          Name_Param = 
          {
            Ru = lzgLoader.ReadElementParameterAsString(ComponentName, item, 0, string.Empty),
            En = lzgLoader.ReadElementParameterAsString(ComponentName, item, 1, string.Empty)
          },
          Threshold = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 5, 0),
          ReleaseThreshold = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 6, 0),
          StartImpulseVoltage = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 7, 0),
          RestartImpulseVoltage = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 8, 0),
          CurrentDuration = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 9, 0),
          CurrentAmp = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 10, 0),
          TriggeredCurrent = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 11, 0),
          UnTriggeredCurrent = lzgLoader.ReadElementParameterAsInt(ComponentName, item, 12, 0),
          Type = (TemplateType)lzgLoader.ReadElementParameterAsInt(ComponentName, item, 20, 0)
        };
        Add(val);
      }
      // Registration happens once per Load call, after all elements are added, and runs even when
      // the section has no elements.
      Owner.ProgrammableValueTemplatesList.Add(ComponentName, this);     
    }
  }
}
