/*
 * Chooses which graph object displays a given CZGProtect, returning null when none applies. A
 * CZGReactingBody is checked first and always gets ReactingBodyGraph, whatever its index. Other
 * protects get IdGGraphic only when their zero-based LZGProtect index is one of five listed
 * positions. GetIntegralProtectGraph makes its choice separately, through
 * CZGProtect.IsIntegralProtect.
 */
using System;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.ARM.ARMGraph
{
  public class ProtectGraphFactory
  {
    /// <summary>
    /// Each position is written one-based minus one so it compares directly with the zero-based
    /// Index; for example, IdG2Index is 2 and IdBTIndex is 6.
    /// </summary>
    private const int IdG1Index = 1 - 1;
    private const int IdG2Index = 3 - 1;
    private const int IdTBIndex = 4 - 1;
    private const int IdTCHIndex = 5 - 1;
    private const int IdBTIndex = 7 - 1;


    public static Graph GetProtectGraph(CZGProtect czgProtect, Control control, CZGConfig czgConfig)
    {
      if(czgProtect is CZGReactingBody)
      {
        return new ReactingBodyGraph(control, czgConfig, czgProtect);
      }

      if ((czgProtect.LZGProtect.Index == IdG1Index) ||
          (czgProtect.LZGProtect.Index == IdG2Index) ||
          (czgProtect.LZGProtect.Index == IdTBIndex) ||
          (czgProtect.LZGProtect.Index == IdTCHIndex) ||
          (czgProtect.LZGProtect.Index == IdBTIndex))
      {
        return new IdGGraphic(control, czgConfig, czgProtect);
      }
      return null;
    }

    public static IntegralProtectGraph GetIntegralProtectGraph(CZGProtect czgProtect, Control control, CZGConfig czgConfig)
    {
      if (CZGProtect.IsIntegralProtect(czgProtect))
      {
        return new IntegralProtectGraph(czgProtect);
      }
      return null;
    }
  }
}
