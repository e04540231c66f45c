/*
 * Reads the TerminalInfoBitsForArm section into a LzgTerminalInfoBitsList. Each element gives one
 * entry, with TypeOfBuffer from parameter 0 and NumberOfSignal from parameter 1.
 */
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgTerminalInfoBitsListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        public void Load(ETAL.IETALReader lzgReader, LzgComponent component)
        {
            // The cast expects the component passed in to be a LzgTerminalInfoBitsList.
            this.Load(lzgReader, (LzgTerminalInfoBitsList)component);
        }

        #endregion

        protected virtual void Load(ETAL.IETALReader lzgReader, LzgTerminalInfoBitsList terminalInfoBitsList)
        {
            var componentName = terminalInfoBitsList.ComponentName;
            var numRecords = lzgReader.GetElementsCount(componentName);

            for (var intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                // Reader elements are 1-based, and a count of zero reads nothing.
                var recordNumber = intRecordNumber + 1;
                var service = new LzgTerminalInfoBits();
                service.TypeOfBuffer = lzgReader.ReadElementParameterAsBool(componentName, recordNumber, 0);
                service.NumberOfSignal = lzgReader.ReadElementParameterAsInt(componentName, recordNumber, 1);
                // Entries are appended in element order without clearing the list first.
                terminalInfoBitsList.Add(service);
            }
        }
    }
}
