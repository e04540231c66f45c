using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  internal class LzgGroupsSwitchSourseLoadAlgorithm : ILZGComponentLoadAlgorithm
  {
    #region ILZGComponentLoadAlgorithm Members

    public void Load(IETALReader lzgReader, LzgComponent component)
    {
      Load(lzgReader, (LzgGroupsSwitchingSourceList) component);
    }

    protected virtual void Load(IETALReader lzgLoader, LzgGroupsSwitchingSourceList groupSwitchSourse)
    {
      string componentName = groupSwitchSourse.ComponentName;
      int componentSectionCount = lzgLoader.GetElementsCount(componentName);
      for (int elemIndex = 0; elemIndex < componentSectionCount; elemIndex++)
      {
        // Keys are the 1-based index as text, formatted with the invariant culture, so elemIndex 0
        // reads element "1" whatever the current culture is.
        string saveSectionName = string.Format(CultureInfo.InvariantCulture, "{0}", (elemIndex + 1)); 
        // The order here is reversed from the other loaders: Russian comes from parameter 1 and
        // English from parameter 0.
        string nameRu = lzgLoader.ReadElementParameterAsString(componentName, saveSectionName, 1, string.Empty);
        string nameEn = lzgLoader.ReadElementParameterAsString(componentName, saveSectionName, 0, string.Empty);
        string nameBy = nameEn;
        // Each new source gets the list it is added to as its Owner.
        groupSwitchSourse.Add(new LzgGroupsSwitchingSource
                              {
                                Owner = groupSwitchSourse,
                                Name_Param =
                                  new LZGLangStringParameter(nameRu, nameEn, nameBy)
                              });

      }
    }
    #endregion
  }

  internal class LzgGroupsSwitchSourseLoadAlgorithm_4_1_0_9 : LzgGroupsSwitchSourseLoadAlgorithm
  {
    protected override void Load(IETALReader lzgLoader, LzgGroupsSwitchingSourceList groupSwitchSourse)
    {
      base.Load(lzgLoader, groupSwitchSourse);
      string componentName = groupSwitchSourse.ComponentName;
      int componentSectionCount = lzgLoader.GetElementsCount(componentName);
      for (int elemIndex = 0; elemIndex < componentSectionCount; elemIndex++)
      {
        // The element is addressed by the integer elemIndex + 1 here, where base used its text
        // form. List position elemIndex matches only if the list was empty before base.Load.
        lzgLoader.ReadElementNamedParameterFromResource(componentName, elemIndex + 1, 1, string.Empty, groupSwitchSourse[elemIndex].Name_Param);
      }
    }
  }

  internal class LzgGroupsSwitchSourseLoadAlgorithm_5_0_0_2 : LzgGroupsSwitchSourseLoadAlgorithm_4_1_0_9
  {
  }
}
