/*
 * Maps a protect's LZGProtect index either to a Z-type graph or to that graph's characteristic,
 * and tests a code against the same set. The constants are one-based, so each method adds 1 to the
 * zero-based index before switching on it. Seven codes share ZGraph, while FZIndex and ZLIndex
 * each map to their own class. GetZGraph and GetZCharacteristic look only at protects whose
 * ProtectType is Protect, and they return null for anything else or for an unmatched code.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Protects;

namespace Melrevio.ARM.ARMGraph
{
  public class ZGraphFactory
  {
    /// <summary>
    /// These are one-based codes. For example, an LZGProtect.Index of 11 becomes 12 after the +1
    /// and matches Z1Index. Z6Index is 13, which falls between Z1 and Z2 in numeric order.
    /// </summary>
    public const int Z1Index = 12;
    public const int Z2Index = 14;
    public const int Z3Index = 16;
    public const int Z4Index = 17;
    public const int Z5Index = 18;
    public const int Z6Index = 13;

    public const int FFLessIndex = 15;
    public const int FZIndex = 37;
    public const int ZLIndex = 47;

    public static Graph GetZGraph(CZGConfig czgConfig, CZGProtect czgProtect, Control control)
    {
      if (czgProtect.ProtectType == CZGProtectType.Protect)
      {
        int index = czgProtect.LZGProtect.Index + 1;
        switch ((int)index)
        {
          case Z1Index:
          case Z2Index:
          case Z3Index:
          case Z4Index:
          case Z5Index:
          case Z6Index:
          case FFLessIndex:
            return new ZGraph(control, czgConfig, czgProtect);
          case FZIndex:
            return new FZGraph(control, czgConfig, czgProtect);
          case ZLIndex:
            return new ZLGraph(control, czgConfig, czgProtect);
        }
      }
      return null;
    }

    /// <summary>
    /// Takes the same zero-based code and applies the +1 itself. It does not check ProtectType, so
    /// it can return true for a protect that GetZGraph would reject.
    /// </summary>
    public static bool IsZ(int zcode)
    {
      zcode = zcode + 1;
      switch (zcode)
      {
        case Z1Index:
        case Z2Index:
        case Z3Index:
        case Z4Index:
        case Z5Index:
        case Z6Index:
        case FFLessIndex:
        case FZIndex:
        case ZLIndex:
          return true;
        default:
          return false;
      }
    }

    /// <summary>
    /// Uses the same selection as GetZGraph but calls the matching class's static characteristic
    /// builder, so no control is needed.
    /// </summary>
    public static List<ProtCharacteristicData> GetZCharacteristic(CZGProtect czgProtect)
    {
      if (czgProtect.ProtectType == CZGProtectType.Protect)
      {
        int index = czgProtect.LZGProtect.Index + 1;
        switch ((int)index)
        {
          case Z1Index:
          case Z2Index:
          case Z3Index:
          case Z4Index:
          case Z5Index:
          case Z6Index:
          case FFLessIndex:
            return ZGraph.GetCharacteristic(czgProtect);
          case FZIndex:
            return FZGraph.GetCharacteristic(czgProtect);
          case ZLIndex:
            return ZLGraph.GetCharacteristic(czgProtect);
        }
      }
      return null;
    }
  }
}
