/*
 * Holds GOOSE message size figures filled by its load algorithm. There are two per-type byte size
 * tables and two header sizes, one set for the Fix variant and one for the Bix variant, plus the
 * maximum APDU size. The CalcAllSize overloads add the chosen header, the caller's header size and
 * the signal bytes.
 */
using System;
using System.Collections.Generic;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.LZG;
using System.Linq;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgSizeGooseInOutMsg : LzgElementListComponent2<LzgBaseElement>
  {
    public LzgSizeGooseInOutMsg(LzgConfig2 owner) : base(owner)
    {
    }
    public Dictionary<InGoosePacketDataEntryType, int> TypeSizeByteFix;
    public Dictionary<InGoosePacketDataEntryType, int> TypeSizeByteBix;
    public override string ComponentName
    {
      get { return "MaxDataSizeGooseInOutMsg"; }
    }

    public bool ExistsGooseSizeSection
    {
      // True once the loader has found its section, because the tables are assigned only there.
      get { return TypeSizeByteFix != null; }
    }

    public int MaxGooseApduSizeOutMsg { get; set; }
    public int HeaderGooseSizeOutMsgFix { get; set; }
    public int HeaderGooseSizeOutMsgBix { get; set; }

    public int CalcSumSize(IEnumerable<InGoosePacketDataEntryType> types, bool isFix)
    {
      var typeSizeByte = isFix ? TypeSizeByteFix : TypeSizeByteBix;

      // A type absent from the table adds 0. For [bool, bool, float] the result is twice the bool
      // entry plus the float entry.
      return types.Sum(de => typeSizeByte.ContainsKey(de) ? typeSizeByte[de] : 0);
    }

    public int CalcAllSize(int headerInGooseSize, IEnumerable<InGoosePacketDataEntryType> types, bool isFix)
    {
      // With a Fix header of 44, headerInGooseSize 10 and signal bytes of 6, the result is 60.
      return (isFix ? HeaderGooseSizeOutMsgFix : HeaderGooseSizeOutMsgBix) + headerInGooseSize + CalcSumSize(types, isFix);
    }

    public int CalcAllSize(int headerInGooseSize, int signalsSize, bool isFix)
    {
      return (isFix ? HeaderGooseSizeOutMsgFix : HeaderGooseSizeOutMsgBix) + headerInGooseSize + signalsSize;
    }
  }
}
