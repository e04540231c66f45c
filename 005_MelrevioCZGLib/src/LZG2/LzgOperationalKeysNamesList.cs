/*
 * List of operational key names owned by a configuration, read from its "OperationalKeysNames"
 * section.
 */
using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgOperationalKeysNamesList : LzgElementListComponent2<LzgOperationalKeysNames>
  {
    public override string ComponentName
    {
      get { return "OperationalKeysNames"; }
    }

    public LzgOperationalKeysNamesList(LzgConfig2 owner) : base(owner)
    {

    }
  }
}
