/*
 * Reads the address type section, one entry per element key, and appends each to the list;
 * versioned subclasses override the protected Load and call it first.
 */
using System;
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    using Syrotec.AltFXtension;
    using ETAL;
    using LZG;
    using Variables;

	internal class LZGAddressTypesLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
		public void Load(IETALReader lzgReader, LzgComponent component)
        {
			this.Load(lzgReader, (LzgAddressTypeList)component);
        }

		protected virtual void Load(IETALReader lzgLoader, LzgAddressTypeList addressTypes)
		{
			string componentName = addressTypes.ComponentName;
			var ownerLzgConfig = addressTypes.Owner as LzgConfig2;
			List<string> keys = lzgLoader.GetElementsKeys(componentName);
			foreach (string key in keys)
			{
				var adressType = new LzgAddressType();
				adressType.Name_Param.Ru = lzgLoader.ReadElementParameterAsString(componentName, key, 0, String.Empty);
				adressType.Name_Param.En = lzgLoader.ReadElementParameterAsString(componentName, key, 1, String.Empty);
				// Parameter 2 holds how many limit names follow, and each num from the UpTo range
				// reads parameter 2 + num, so the names sit after the count.
				int childrenCount = lzgLoader.ReadElementParameterAsInt(componentName, key, 2, 0);
                1.UpTo(childrenCount).Each(num =>
				{
					string parameter = lzgLoader.ReadElementParameterAsString(componentName, key, 2 + num, String.Empty);
                    // A name is kept only when the owner is an LzgConfig2 whose LimitsList gives a
                    // non-null entry for it; other names are dropped without error.
                    if (ownerLzgConfig != null && ownerLzgConfig.LimitsList[parameter] != null)
						adressType.Parameters.Add(ownerLzgConfig.LimitsList[parameter]);
                });
				addressTypes.Add(adressType);
			}
		}
	}
}
