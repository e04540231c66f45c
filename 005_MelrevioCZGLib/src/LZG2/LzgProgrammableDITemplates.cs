/*
 * List of programmable DI templates that loads itself from the "ProgrammableDI" section, keeping
 * each element's parameter 0 as a template section name.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgProgrammableDITemplates : LzgElementListComponent2<LzgProgrammableDITemplate>
  {
    #region Поля класса

    public const string _ComponentName = "ProgrammableDI";
    #endregion

    #region Конкретные реализации полей

    public override string ComponentName
    {
      get { return _ComponentName; }
    }
    #endregion

    #region Конструкторы

    public LzgProgrammableDITemplates(LzgConfig2 owner) : base(owner)
    {
    }
    #endregion

    #region Методы класса

    public void Load(IETALReader lzgLoader)
    {
      var n = lzgLoader.GetElementsCount(ComponentName);
      foreach (var item in Enumerable.Range(1, n))
      {
        // Trim strips every leading and trailing '[' or ']', so "[A]" becomes "A" and "[[A]]" also
        // becomes "A". Brackets inside the text are kept.
        var value = lzgLoader.ReadElementParameterAsString(ComponentName, item, 0, string.Empty).Trim(new char[] { '[', ']' });
        var val = new LzgProgrammableDITemplate()
        {
          TemplateSectionName =  value
        };
        Add(val);
      }
    }
    #endregion
  }
}
