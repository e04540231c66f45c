using System.Linq;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgEckMenuItemsLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgECKMenuItems)component);
    }

    protected virtual void Load(IETALReader lzgLoader, LzgECKMenuItems eckMenuItems)
    {
      string componentName = eckMenuItems.ComponentName;
      int count = lzgLoader.GetElementsCount(componentName);
      // Unlike the ECK command loader, element indices start at 0 here (0..count-1).
      foreach (int indx in Enumerable.Range(0, count))
      {
        LzgECKMenuItem eckMenuItem = new LzgECKMenuItem();
        eckMenuItems.Add(eckMenuItem);
        eckMenuItem.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, indx, 0,
                                                                            string.Empty);
        eckMenuItem.Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, indx, 1,
                                                                            string.Empty);
        eckMenuItem.AllowClickCallButton = lzgLoader.ReadElementParameterAsBool(componentName, indx, 2, false);

        // IndexInLzg keeps the 0-based element index, so with 3 elements the items get 0, 1 and 2.
        eckMenuItem.IndexInLzg = indx;
      }
    }
    #endregion
  }

  internal class LzgEckMenuItemsLoadAlgorithm_4_1_0_9 : LzgEckMenuItemsLoadAlgorithm
  {
    protected override void Load(IETALReader lzgLoader, LzgECKMenuItems eckMenuItems)
    {
      base.Load(lzgLoader, eckMenuItems);
      string componentName = eckMenuItems.ComponentName;
      int count = lzgLoader.GetElementsCount(componentName);
      foreach (int indx in Enumerable.Range(0, count))
      {
        // eckMenuItems[indx] lines up with element indx only because base.Load appended items in
        // element order into a list that started empty.
        eckMenuItems[indx].Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, indx, 0,
                                                                                      string.Empty);
        eckMenuItems[indx].Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, indx, 1,
                                                                                      string.Empty);
        // With 4 elements and 4 resources every item's name is overlaid from resources. With 4
        // elements and 3 resources none is, and the plain names read just above stay.
        if (lzgLoader.GetElementsResourcesCount(componentName).Equals(count)) lzgLoader.ReadElementNamedParameterFromResource(componentName, indx, 0, string.Empty, eckMenuItems[indx].Name_Param);
      }
    }
  }

  internal class LzgEckMenuItemsLoadAlgorithm_5_0_0_2 : LzgEckMenuItemsLoadAlgorithm_4_1_0_9
  {
  }
}
