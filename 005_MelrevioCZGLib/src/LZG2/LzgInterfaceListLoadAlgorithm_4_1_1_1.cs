/*
 * Runs the base interface load to create one entry per element. It then fills TypeBlock from
 * parameter 1, IsNetWorkMode from parameter 2 and SyncTimeMode from parameter 3 of the same
 * elements.
 */
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using System.Globalization;

namespace Melrevio.CZGLib.LZG2
{
    class LzgInterfaceListLoadAlgorithm_4_1_1_1 : LzgInterfaceListLoadAlgorithm
    {
        protected override void Load(ETAL.IETALReader lzgLoader, LZGInterfaceList interfaceList)
        {
            base.Load(lzgLoader, interfaceList); 
            var componentName = interfaceList.ComponentName;
            var numRecords = lzgLoader.GetElementsCount(componentName);

            for (var intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                // List position and element number line up (position n is element n+1) only if the
                // list was empty before base.Load appended to it.
                LZGInterface lzgInterface = interfaceList[intRecordNumber];
                string recordNumber = string.Format(CultureInfo.InvariantCulture, "{0}", intRecordNumber + 1);
                lzgInterface.TypeBlock = lzgLoader.ReadElementParameterAsInt(componentName, recordNumber, 1);
                // The value true is passed as the default argument for this flag.
                lzgInterface.IsNetWorkMode = lzgLoader.ReadElementParameterAsBool(componentName, recordNumber, 2, true);
                lzgInterface.SyncTimeMode = lzgLoader.ReadElementParameterAsInt(componentName, recordNumber, 3);
            }
        }
    }
}
