/*
 * Reads the Ethernet interface section, one element per key, taking the Russian name from
 * parameter 0 and the English name from parameter 1, and appends each interface in key order.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    using ETAL;
	using LZG;

	internal class LzgEthernetInterfaceListLoadAlgorithm : ILZGComponentLoadAlgorithm
	{
		/// <summary>
		/// The cast throws InvalidCastException for any other component type; the typed overload is
		/// virtual so versioned loaders can extend it.
		/// </summary>
		public void Load(IETALReader lzgReader, LzgComponent component)
        {
			this.Load(lzgReader, (LzgEthernetInterfaceList)component);
        }

	    protected virtual void Load(IETALReader lzgReader, LzgEthernetInterfaceList ethernetInterfaceList)
		{
			List<string> keys = lzgReader.GetElementsKeys(ethernetInterfaceList.ComponentName);
			foreach (string key in keys)
			{
				var newEthernetInterface = new LzgEthernetInterface();
				newEthernetInterface.Name_Param.Ru = lzgReader.ReadElementParameterAsString(ethernetInterfaceList.ComponentName, key, 0, string.Empty);
				newEthernetInterface.Name_Param.En = lzgReader.ReadElementParameterAsString(ethernetInterfaceList.ComponentName, key, 1, string.Empty);
				ethernetInterfaceList.Add(newEthernetInterface);
			}
		}
    }
}
