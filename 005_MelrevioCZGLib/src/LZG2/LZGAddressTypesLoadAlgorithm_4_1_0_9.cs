/*
 * Loads address types as the base loader does, then makes a second pass over the same keys,
 * indexing addressTypes from 0 in key order to fill each Name_Param from parameter 0 through the
 * resource lookup.
 */
using System.Collections.Generic;

namespace Melrevio.CZGLib.LZG2
{
    using ETAL;
    using LZG;
    using Variables;

	internal class LZGAddressTypesLoadAlgorithm_4_1_0_9 : LZGAddressTypesLoadAlgorithm
    {
        protected override void Load(IETALReader lzgLoader, LzgAddressTypeList addressTypes)
        {
            base.Load(lzgLoader, addressTypes);
            string componentName = addressTypes.ComponentName;
            List<string> keys = lzgLoader.GetElementsKeys(componentName);
            int keyNum = 0;
            foreach (string key in keys)
                lzgLoader.ReadElementNamedParameterFromResource(componentName, key, 0, string.Empty, addressTypes[keyNum++].Name_Param);
        }
    }
}
