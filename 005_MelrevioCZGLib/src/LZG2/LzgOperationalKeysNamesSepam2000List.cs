/*
 * Counterpart of LzgOperationalKeysNamesList with its own element type and its own section name,
 * so the two key name sets load separately.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgOperationalKeysNamesSepam2000List : LzgElementListComponent2<LzgOperationalKeysNamesSepam2000>
  {
    public override string ComponentName
    {
      get { return "OperationalKeysNamesSepam2000"; }
    }

    public LzgOperationalKeysNamesSepam2000List(LzgConfig2 owner) : base(owner)
    {

    }
  }
}
