/*
 * Ethernet interface element whose IP starts out available and whose gateway starts out inactive.
 */
using System;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
  [Serializable]
  public class LzgEthernetInterface : LzgElement<LzgEthernetInterfaceList>
  {
    public bool IsIpAvailable = true;

    public bool IsActiveGateWay = false;
  }
}
