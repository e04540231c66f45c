using Melrevio.CZGLib.ETAL;
using Melrevio.CZGLib.LZG;
using System.Globalization;

namespace Melrevio.CZGLib.LZG2.Blocks
{
    /// <summary>
    /// Алгоритм загрузки списка стандартов синхронизации времени.
    /// Введён для версий 4.1
    /// </summary>
    internal class LzgClockSyncStandardListLoadAlgorithm : ILZGComponentLoadAlgorithm 
    {
        public void Load(IETALReader lzgReader, LzgComponent component)
        {
            // The cast throws InvalidCastException if the component is any other type.
            Load(lzgReader, (LzgClockSyncStandardList)component);
        }

        protected virtual void Load(IETALReader lzgReader, LzgClockSyncStandardList clockSynchStandart)
        {
            var listComponentName = clockSynchStandart.ComponentName;
            var elementsCount = lzgReader.GetElementsCount(listComponentName);
            for (var i = 0; i < elementsCount; i++)
            {
                // Ids are 1-based invariant strings: loop index 0 becomes "1", index 1 becomes
                // "2", and so on.
                var id = (i + 1).ToString(CultureInfo.InvariantCulture);
                var protocol = new LzgClockSyncStandard();
                // The standard is added before its fields are read, so it stays in the list even
                // if a later read fails.
                clockSynchStandart.Add(protocol);
                protocol.Name_Param.Ru = lzgReader.ReadElementParameterAsString(listComponentName, id, 0);
                protocol.Name_Param.En = lzgReader.ReadElementParameterAsString(listComponentName, id, 1);

                // Parameter 2 names the section holding this standard's modifications. An empty
                // name means the standard has no modifications, and the inner loop is skipped.
                var modificationListName = lzgReader.ReadElementParameterAsString(listComponentName, id, 2);
                if (string.IsNullOrEmpty(modificationListName))
                    continue;
                
                var modificationElementsCount = lzgReader.GetElementsCount(modificationListName);
                for (var j = 0; j < modificationElementsCount; j++)
                {
                    var modificationId = (j + 1).ToString(CultureInfo.InvariantCulture);
                    var modification = new LzgClockSyncStandardModification();
                    protocol.Modifications.Add(modification);
                    modification.Name_Param.Ru = lzgReader.ReadElementParameterAsString(modificationListName, modificationId, 0);
                    modification.Name_Param.En = lzgReader.ReadElementParameterAsString(modificationListName, modificationId, 1);
                    // Parameter 2 of a modification is read as an int into NeedYear.
                    modification.NeedYear = lzgReader.ReadElementParameterAsInt(modificationListName, modificationId, 2);
                }
            }
        }
    }

    /// <summary>
    /// Алгоритм загрузки списка стандартов синхронизации времени.
    /// Введён для версий 4.1.0.9
    /// </summary>
    internal class LzgClockSyncStandardListLoadAlgorithm_4_1_0_9 : LzgClockSyncStandardListLoadAlgorithm
    {
        protected override void Load(IETALReader lzgReader, LzgClockSyncStandardList clockSynchStandart)
        {
            // The base load runs first. This pass then addresses clockSynchStandart[i] and
            // Modifications[j] by position, so it assumes the list held no standards before the
            // load and that each modification section gives the same count on both passes.
            base.Load(lzgReader, clockSynchStandart);
            var listComponentName = clockSynchStandart.ComponentName;
            var elementsCount = lzgReader.GetElementsCount(listComponentName);
            for (var i = 0; i < elementsCount; i++)
            {
                var id = (i + 1).ToString(CultureInfo.InvariantCulture);
                var protocol = clockSynchStandart[i];
                lzgReader.ReadElementNamedParameterFromResource(listComponentName, id, 0, "", protocol.Name_Param);

                var modificationListName = lzgReader.ReadElementParameterAsString(listComponentName, id, 2);
                if (string.IsNullOrEmpty(modificationListName))
                    continue;

                var modificationElementsCount = lzgReader.GetElementsCount(modificationListName);
                for (var j = 0; j < modificationElementsCount; j++)
                {
                    var modificationId = (j + 1).ToString(CultureInfo.InvariantCulture);
                    var modification = protocol.Modifications[j];
                    lzgReader.ReadElementNamedParameterFromResource(modificationListName, modificationId, 0, "", modification.Name_Param);
                }
            }
        }
    }

    /// <summary>
    /// Алгоритм загрузки списка стандартов синхронизации времени.
    /// Введён для версий 5.0.0.2
    /// </summary>
    internal class LzgClockSyncStandardListLoadAlgorithm_5_0_0_2 : LzgClockSyncStandardListLoadAlgorithm_4_1_0_9
    {
    }
}
