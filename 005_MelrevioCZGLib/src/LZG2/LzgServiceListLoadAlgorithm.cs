/*
 * Reads the service signal section into a LzgServiceList, one LzgService per element. Name_Param
 * is set from parameters 0 (Ru) and 1 (En), followed by a named resource read for parameter 0. The
 * signal type, order and visibility come from parameters 2, 3 and 7.
 */
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2
{
    class LzgServiceListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        #region ILZGComponentLoadAlgorithm Members

        public void Load(ETAL.IETALReader lzgReader, LzgComponent component)
        {
            this.Load(lzgReader, (LzgServiceList)component);
        }

        #endregion

        protected virtual void Load(ETAL.IETALReader lzgReader, LzgServiceList serviceSignalList)
        {
            var componentName = serviceSignalList.ComponentName;
            var numRecords = lzgReader.GetElementsCount(componentName);

            for (var intRecordNumber = 0; intRecordNumber < numRecords; intRecordNumber++)
            {
                // Reader elements are 1-based.
                var recordNumber = intRecordNumber + 1;
                var service = new LzgService { Name_Param = { Ru = lzgReader.ReadElementParameterAsString(componentName, recordNumber, 0), En = lzgReader.ReadElementParameterAsString(componentName, recordNumber, 1) } };

                // The resource read runs after the plain Ru and En texts are set, and targets the
                // same Name_Param.
                lzgReader.ReadElementNamedParameterFromResource(
                   componentName,
                   recordNumber,
                   0,
                   string.Empty,
                   service.Name_Param);

                // Parameters 4 to 6 are not read by this loader.
                service.TypeOfSignal = lzgReader.ReadElementParameterAsBool(componentName, recordNumber, 2);
                service.OrderOfSignal = lzgReader.ReadElementParameterAsInt(componentName, recordNumber, 3);
                service.VisibleInArm = lzgReader.ReadElementParameterAsBool(componentName, recordNumber, 7);
                // Each entry is appended only after all its fields are set. The list is not
                // cleared first.
                serviceSignalList.Add(service);
            }
        }
    }
}
