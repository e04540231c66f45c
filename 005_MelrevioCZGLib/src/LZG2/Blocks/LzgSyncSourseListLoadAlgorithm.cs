using System.Globalization;
using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки списка источников синхронизации, введён для версий 4.1
    /// </summary>
    internal class LzgSyncSourseListLoadAlgorithm : ILZGComponentLoadAlgorithm
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast throws InvalidCastException if the component is any other type.
            Load(lzgReader, (LzgSyncSourceList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgSyncSourceList synchSourseList)
        {
            var listComponentName = synchSourseList.ComponentName;
            var elementsCount = lzgReader.GetElementsCount(listComponentName);
            for (var i = 0; i < elementsCount; i++)
            {
                // Ids are 1-based invariant strings, so loop index 0 reads element "1".
                var id = (i + 1).ToString(CultureInfo.InvariantCulture);
                var syncSourse = new LzgSyncSource();
                synchSourseList.Add(syncSourse);
                // Parameters 0 and 1 hold the Russian and English names, and parameter 2 holds the
                // source flag.
                syncSourse.Name_Param.Ru = lzgReader.ReadElementParameterAsString(listComponentName, id, 0);
                syncSourse.Name_Param.En = lzgReader.ReadElementParameterAsString(listComponentName, id, 1);
                syncSourse.SourceFlag = lzgReader.ReadElementParameterAsBool(listComponentName, id, 2);
            }
        }
    }

    internal class LzgSyncSourseListLoadAlgorithm_4_1_0_9 : LzgSyncSourseListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgSyncSourceList synchSourseList)
        {
            base.Load(lzgReader, synchSourseList);
            var listComponentName = synchSourseList.ComponentName;
            var elementsCount = lzgReader.GetElementsCount(listComponentName);
            for (var i = 0; i < elementsCount; i++)
            {
                var id = (i + 1).ToString(CultureInfo.InvariantCulture);
                // This positional lookup matches element i+1 only if the list was empty before
                // base.Load added its entries.
                LzgSyncSource syncSourse = synchSourseList[i];

                lzgReader.ReadElementNamedParameterFromResource(listComponentName, id, 0, "", syncSourse.Name_Param);
            }
        }
    }

    internal class LzgSyncSourseListLoadAlgorithm_5_0_0_2 : LzgSyncSourseListLoadAlgorithm_4_1_0_9
    {
    }
}
