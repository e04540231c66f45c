/*
 * Reads the CtlModelMb section into control model elements with Russian and English names and an
 * XmlName from column 2. Earlier entries are not cleared.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgCtlModelMbList : LzgElementListComponent2<LzgCtlModelMb>
  {
    public override string ComponentName { get { return "CtlModelMb"; } }

    public LzgCtlModelMbList(LzgConfig2 owner) : base(owner) {}

    internal void Load(IETALReader lzgLoader)
    {
      var reader = lzgLoader.Section(ComponentName);
      var isLoadFromResources = Owner.LZGVersion >= "4.1.0.9" && Owner.LZGVersion != "5.0.0.0" && Owner.LZGVersion != "5.0.0.1";

      foreach (var section in Enumerable.Range(1, reader.GetElementsCount()).Select(reader.Element))
      {
        var elem = new LzgCtlModelMb();
        Add(elem);
        elem.Name_Param.Ru = section.Parameter(0).AsString();
        elem.Name_Param.En = section.Parameter(1).AsString();
        // Column 2 is read as-is, for every version.
        elem.XmlName = section.Parameter(2).AsString();

        if (isLoadFromResources)
          lzgLoader.ReadElementNamedParameterFromResource(ComponentName, section.ElementKey, 0, String.Empty, elem.Name_Param);
      }
    }
  }
}
