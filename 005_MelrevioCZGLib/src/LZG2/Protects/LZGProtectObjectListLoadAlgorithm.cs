/*
 * Base loader for the protection object list. Each element of the component's section, keyed "1",
 * "2" and so on, becomes a LzgProtectObject with its code and its Ru and En names. Subclasses
 * override the protected Load to add reading for later file versions.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectObjectListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast throws InvalidCastException when the component is not a
            // LzgProtectObjectsList.
            Load(lzgReader, (LzgProtectObjectsList) component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgProtectObjectsList protectObject)
        {
            String componentName = protectObject.ComponentName;
            int count = lzgReader.GetElementsCount(componentName);
            for (int elementIndex = 0; elementIndex < count; elementIndex++)
            {
                String elementKey = (elementIndex + 1).ToString(CultureInfo.InvariantCulture);
                LzgProtectObject item = new LzgProtectObject();
                protectObject.Add(item);

                item.Code = lzgReader.ReadElementParameterAsString(componentName, elementKey,0, string.Empty);
                item.Name = lzgReader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
                // Parameter 1 is read twice, once into Name and once as the Ru name.
                item.Name_Param.Ru = lzgReader.ReadElementParameterAsString(componentName, elementKey, 1, string.Empty);
                item.Name_Param.En = lzgReader.ReadElementParameterAsString(componentName, elementKey, 2, string.Empty);
            }
        }
    }
}
