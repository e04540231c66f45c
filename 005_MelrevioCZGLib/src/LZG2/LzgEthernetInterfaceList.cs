using System;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgEthernetInterfaceList : LzgElementListComponent2<LzgEthernetInterface>
  {
    public override string ComponentName { get { return "EthernetInterface"; } }

    public LzgEthernetInterfaceList(LzgConfig2 owner) : base(owner) {}
  }
}
