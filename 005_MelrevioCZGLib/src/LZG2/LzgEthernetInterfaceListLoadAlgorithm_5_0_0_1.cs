/*
 * Extends the base Ethernet interface loading with an IP availability flag read from parameter 2,
 * defaulting to true, and copies it to the matching Ethernet entries of the owner's InterfaceList.
 */
namespace Melrevio.CZGLib.LZG2
{
    using System.Collections.Generic;
    using System.Linq;
    using CZG.Version;
    using ETAL;
    using LZG;

    internal class LzgEthernetInterfaceListLoadAlgorithm_5_0_0_1 : LzgEthernetInterfaceListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
        {
            base.Load(lzgReader, ethernetInterfaceList);
			List<string> keys = lzgReader.GetElementsKeys(ethernetInterfaceList.ComponentName);
            var interfaces = ethernetInterfaceList.Owner.InterfaceList.Where(x => x.IsEthernet).ToList();
			// Position i pairs the list entry, key i and the i-th Ethernet interface, so all three
			// must share one order and the owner must hold at least as many Ethernet interfaces.
			for (int i = 0; i < ethernetInterfaceList.Count; i++)
            {
                ethernetInterfaceList[i].IsIpAvailable = lzgReader.ReadElementParameterAsBool(ethernetInterfaceList.ComponentName, keys[i], 2, true);
                interfaces[i].IsIpAvailable = ethernetInterfaceList[i].IsIpAvailable;
            }
        }
    }
}
