/*
 * Holds two versioned Ethernet interface list loaders. Each runs its base load and then refreshes
 * every interface's name from a named resource, read from parameter 0 of the element at the same
 * position in the section's key list. The match is by position, with interface idx paired with
 * keys[idx], so the base load must have added the interfaces in key order, one per key.
 */
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;


namespace Melrevio.CZGLib.LZG2
{
    internal class LzgEthernetInterfaceListLoadAlgorithm_4_1_0_9 : LzgEthernetInterfaceListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
        {
            base.Load(lzgReader, ethernetInterfaceList);

            var keys = lzgReader.GetElementsKeys(ethernetInterfaceList.ComponentName);
            for (int idx = 0; idx < ethernetInterfaceList.Count; idx++)
                lzgReader.ReadElementNamedParameterFromResource(ethernetInterfaceList.ComponentName, keys[idx], 0, string.Empty, ethernetInterfaceList[idx].Name_Param);
        }
    }
    internal class LzgEthernetInterfaceListLoadAlgorithm_5_0_0_2 : LzgEthernetInterfaceListLoadAlgorithm_5_0_0_1
    {
        protected override void Load(IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
        {
            base.Load(lzgReader, ethernetInterfaceList);

            var keys = lzgReader.GetElementsKeys(ethernetInterfaceList.ComponentName);
            for (int idx = 0; idx < ethernetInterfaceList.Count; idx++)
                lzgReader.ReadElementNamedParameterFromResource(ethernetInterfaceList.ComponentName, keys[idx], 0, string.Empty, ethernetInterfaceList[idx].Name_Param);
        }
    }
}
