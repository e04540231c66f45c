/*
 * After the base load, a second pass reads each protection object's name from resources.
 */
using System;
using System.Globalization;
using Melrevio.CZGLib.ETAL;

namespace Melrevio.CZGLib.LZG2.Protects
{
    class LzgProtectObjectListLoadAlgorithm_4_1_0_9 : LzgProtectObjectListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgProtectObjectsList protectObjectList)
        {
            // The base load appends one object per key in order. Index elementIndex therefore
            // matches key elementIndex + 1 only if the list was empty before Load.
            base.Load(lzgReader, protectObjectList);
            String componentName = protectObjectList.ComponentName;
            int count = lzgReader.GetElementsCount(componentName);
            for (int elementIndex = 0; elementIndex < count; elementIndex++)
            {
                String elementKey = (elementIndex + 1).ToString(CultureInfo.InvariantCulture);
                lzgReader.ReadElementNamedParameterFromResource(componentName, elementKey, 1,string.Empty,
                                                                 protectObjectList[elementIndex].Name_Param);
            }
        }
    }
}
