/*
 * Reads the interface list section. Each element becomes an LZGInterface whose name is parameter
 * 0, copied into the Ru, En and Es texts alike. Versioned subclasses add fields to the entries
 * this creates.
 */
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;
using System.Globalization;

namespace Melrevio.CZGLib.LZG2
{
    class LzgInterfaceListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        public void Load(ETAL.IETALReader lzgReader, LzgComponent component)
        {
            // The cast expects the component passed in to be an LZGInterfaceList.
            this.Load(lzgReader, (LZGInterfaceList)component);
        }

        #endregion

        protected virtual void Load(ETAL.IETALReader lzgLoader, LZGInterfaceList interfaceList)
        {
            var componentName = interfaceList.ComponentName;
            var numRecords = lzgLoader.GetElementsCount(componentName);

            for (var intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                // Element numbers are 1-based strings, so list position 0 reads element "1".
                string recordNumber = string.Format(CultureInfo.InvariantCulture, "{0}", intRecordNumber + 1);
 
                var displayName = lzgLoader.ReadElementParameterAsString(componentName, recordNumber, 0);
                // Entries are appended without clearing the list first.
                interfaceList.Add(new LZGInterface { Name_Param = new LZGLangStringParameter("", "","") { En = displayName, Ru = displayName, Es = displayName} });
            }
        }
    }
}
