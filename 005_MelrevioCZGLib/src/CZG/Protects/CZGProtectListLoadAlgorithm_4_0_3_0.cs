using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZGFileIO;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG.Protects;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Protects
{
  internal class CZGProtectListLoadAlgorithm_4_0_3_0 : CZGProtectListLoadAlgorithm_4_0_2_0
  {
    #region Overrides of CzgElementListComponentLoadAlgorithmBase<CZGProtectList,CZGProtect,CZGConfig>

    /// <summary>
    /// Runs over the whole list. Only protections whose parameter 3 gave no link are touched.
    /// </summary>
    protected override void OnLoaded(CZGProtectList czgComponent)
    {
      CZGProtectList czgProtecList = czgComponent;

      foreach (CZGProtect protect in czgProtecList)
      {
        if (protect.LibProtect == null)
        {
          IList<LibProtect> libProtectList = protect.Owner.GetLibProtects(protect);
          // With no candidates, the protection keeps a null LibProtect.
          if (libProtectList.Count > 0)
            protect.LibProtect = libProtectList[0];
        }
      }
    }

    protected override void LoadProtectGeneralParameters(IETALReader czgLoader, string componentName, 
                                                         string protectKey, CZGProtect protect)
    {
      base.LoadProtectGeneralParameters(czgLoader, componentName, protectKey, protect);

      LibProtectList libProtectList = protect.Owner.Owner.LZGConfig.LibProtectList;
      int libIdx = czgLoader.ReadElementParameterAsInt(
        componentName, protectKey, 3, 0) - 1;
      // A stored 0 becomes -1 and is skipped, leaving the link for OnLoaded to fill.
      if (libIdx >= 0)
      {
        if (libIdx >= libProtectList.Count)
          throw new CzgElementParameterOutOfRangeLoadExcepton(componentName, protectKey, 
            3, Resources.CZGProtectListLoadAlgorithm_4_0_3_0_LoadProtectGeneralParameters_В_LZG_не_найдена_библиотечная_защита_);

        protect.LibProtect = libProtectList[libIdx];
      }
    }

    #endregion
  }
}
