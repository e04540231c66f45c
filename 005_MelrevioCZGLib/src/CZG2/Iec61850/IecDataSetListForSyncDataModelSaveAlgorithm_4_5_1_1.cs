/*
 * Writes the "DataSets_SyncInfo" section, which records for each data set bound to a logical
 * device its name and the positions of its logical device and logical node in the owner's first
 * IED. SaveComponentData decides whether anything is written, then creates and marks the section.
 * SaveDataSets fills in the elements. The sync-data-model load algorithm reads these entries back
 * by name.
 */
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.Properties;
using Syrotec.AltFXtension;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    class IecDataSetListForSyncDataModelSaveAlgorithm_4_5_1_1 : CzgComponentSaveAlgorithm<IecDataSetList>
    {
        protected override void SaveComponentData(ETAL.IETALSectionWriter componentWriter, IecDataSetList czgComponent)
        {
            // Writing is skipped when the auto data model is off for the owner, or when no data
            // set has a logical device; null entries count as unbound. An empty list also skips,
            // because All returns true on an empty sequence.
            if (!CzgConfigExtension.IsAuto61850DataModelEnabled(czgComponent.Owner) || czgComponent.All(x => x?.LogicalDevice == null))
                return;

            var czgSaver = componentWriter.DocumentWriter;
            var dataSetSyncInfoSectionName = "DataSets_SyncInfo";

            componentWriter.DocumentWriter.WriteSection(dataSetSyncInfoSectionName);
            czgSaver.NewComponentPart(dataSetSyncInfoSectionName, "IEC61850_DS_SYNC");
            czgSaver.SetComponentType(dataSetSyncInfoSectionName, "BlockBits2");

            SaveDataSets(czgSaver, dataSetSyncInfoSectionName, czgComponent);
        }

        protected virtual void SaveDataSets(IETALWriter czgSaver, string sectionName, IecDataSetList dataSetList)
        {
            // Only the first IED is used. The logical device index is the position in that IED's
            // flattened list of LogicalDevice sub-elements.
            var ied = dataSetList.Owner.IEDContainer.DevContainer.IEDs.FirstOrDefault();
            var logicalDevices = ied?.GetAllSubElements<LogicalDevice>().ToList();

            if (logicalDevices == null || logicalDevices.IsEmpty())
                throw new System.NullReferenceException(string.Format(Resources.ErrorWhenSaving, "LD"));

            // Element numbers start at 1 and advance only when a data set is written, so skipped
            // sets leave no gaps. Example: with A bound, B unbound and C bound, A is written as
            // element 1 and C as element 2.
            int i = 1;
            foreach (var dataSet in dataSetList)
            {
                if (dataSet.LogicalDevice == null)
                    continue;

                var logicalDeviceIndex = logicalDevices.IndexOf(dataSet.LogicalDevice);
                // A logical device that is not in the first IED is skipped without an error.
                if (logicalDeviceIndex < 0)
                    continue;
                // The node index is the position among the AnyLN sub-elements of that logical
                // device. List.IndexOf yields -1 when the node is not found, and that value is
                // written as is.
                var logicalNodeIndex = logicalDevices[logicalDeviceIndex].GetAllSubElements<AnyLN>().ToList().IndexOf(dataSet.LogicalNode);

                czgSaver.WriteElementParameter(sectionName, i, 0, dataSet.Name);
                czgSaver.WriteElementParameter(sectionName, i, 1, logicalDeviceIndex);
                czgSaver.WriteElementParameter(sectionName, i, 2, logicalNodeIndex);

                i++;
            }
        }
    }
}
