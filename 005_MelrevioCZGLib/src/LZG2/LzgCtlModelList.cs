/*
 * Reads the CtlModel section into control model elements named from columns 0 and 1, without
 * clearing earlier entries.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgCtlModelList : LzgElementListComponent2<LzgCtlModel>
  {
    public override string ComponentName { get { return "CtlModel"; } }

    public LzgCtlModelList(LzgConfig2 owner) : base(owner) {}

    internal void Load(IETALReader lzgLoader)
    {
      var reader = lzgLoader.Section(ComponentName);
      var isLoadFromResources = Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1";

      foreach (var section in Enumerable.Range(1, reader.GetElementsCount()).Select(reader.Element))
      {
        var elem = new LzgCtlModel();
        Add(elem);
        elem.Name_Param.Ru = section.Parameter(0).AsString();
        elem.Name_Param.En = section.Parameter(1).AsString();

        if (isLoadFromResources)
          lzgLoader.ReadElementNamedParameterFromResource(ComponentName, section.ElementKey, 0, String.Empty, elem.Name_Param);
      }
    }
  }
}
