/*
 * Restores the logical device and logical node indexes of each data set from the optional
 * "DataSets_SyncInfo" section. Each entry is matched to a data set in the list by its name. The
 * section is the one written by the matching save algorithm.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListForSyncDataModelLoadAlgorithm_4_5_1_1 : CzgComponentLoadAlgorithm2<IecDataSetList>
    {
        protected override void LoadComponentData(IETALReader czgLoader, string componentName, IecDataSetList component)
        {
            var dataSetSyncInfoSectionName = "DataSets_SyncInfo";
            // When the section is absent, loading leaves every data set's indexes as they were.
            if (!czgLoader.SectionExists(dataSetSyncInfoSectionName))
                return;

            var dataSetsSyncInfoSection = czgLoader.Section(dataSetSyncInfoSectionName);

            var dataSetsSyncInfoCount = dataSetsSyncInfoSection.DocumentReader.GetElementsCount(dataSetSyncInfoSectionName);

            // Elements are numbered from 1. Parameter 0 is the data set name, 1 is the logical
            // device index and 2 is the logical node index, in the same layout the save algorithm
            // writes.
            foreach (var i in Enumerable.Range(1, dataSetsSyncInfoCount))
            {
                var dataSetItemReader = dataSetsSyncInfoSection.Element(i);
                var nameDataSet = dataSetItemReader.ParameterAsString(0);
                var logicalDeviceIndex = dataSetItemReader.ParameterAsInt(1);
                var logicalNodeIndex = dataSetItemReader.ParameterAsInt(2);

                IecDataSet iecDataSet = component.FirstOrDefault(x => x.Name == nameDataSet);

                // A saved name with no matching data set stops the whole load with an exception.
                // When names repeat, only the first match receives the indexes.
                if (iecDataSet == null)
                    throw new System.NullReferenceException(string.Format(Resources.ErrorWhenLoading,"iecDataSet"));

                iecDataSet.LogicalDeviceIndex = logicalDeviceIndex;
                iecDataSet.LogicalNodeIndex = logicalNodeIndex;
            }
        }
    }
}
