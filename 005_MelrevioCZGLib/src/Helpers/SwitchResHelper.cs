/*
 * Builds a flat list of named synchronization items covering every switch in a config. For each
 * switch and each of the phases A, B and C, it adds four numbered step items, then one item per
 * off-table entry, then one per on-table entry. Item names come from resource format strings
 * filled in with invariant culture. LogicSyncItem pairs each name with an optional tag.
 */
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.Helpers
{
    public static class SwitchResHelper
    {
        /// <summary>
        /// Получить все возможные варианты синхронизации выключателей
        /// </summary>
        /// <param name="config">Сигнальный файл</param>
        /// <returns>Коллекция пар ресурс выключателя - значение синхронизации</returns>
        public static List<LogicSyncItem> GetResourceOfSwitchesOutputNames(CZG.CzgConfigBase config)
        {
            // Items are ordered by switch, then phase, then steps 1–4, then off entries, then on
            // entries; for example, one switch with 2 off and 3 on entries yields 3 × (4 + 2 + 3)
            // = 27 items, and an empty SwitchList yields an empty list.
            var syncItems = config.SwitchList.SelectMany(switchItem => new[]
                    {"A", "B", "C"}
                        .SelectMany(phaseName => Enumerable.Range(1, 4).Select(step => new LogicSyncItem{
                            Name = string.Format(global::System.Globalization.CultureInfo.InvariantCulture, Melrevio.CZGLib.Properties.Resources.SyncResourceOfSwitchesElement__0__ф__1_____2_, (object)switchItem.Name, phaseName, (object)step),
                            Tag = null
                        })
                        .Concat(Enumerable.Range(0, switchItem.SwitchTableOff.Count)
                            .Select(tableItemIndex => new LogicSyncItem
                                    {
                                        Name = string.Format(global::System.Globalization.CultureInfo.InvariantCulture, Melrevio.CZGLib.Properties.Resources.SyncResourceOfSwitchesElement__0__ф__1__откл__точка__2___3__, (object)switchItem.Name, phaseName, (object) tableItemIndex, (object)switchItem.SwitchTableOff[tableItemIndex].SwitchValue, (object)switchItem.SwitchTableOff[tableItemIndex].SwitchesCount),
                                        Tag = switchItem.SwitchTableOff[tableItemIndex]
                                    }))
                            .Concat(Enumerable.Range(0, switchItem.SwitchTableOn.Count)
                                .Select(tableItemIndex => new LogicSyncItem
                                        {
                                            Name = string.Format(global::System.Globalization.CultureInfo.InvariantCulture, Melrevio.CZGLib.Properties.Resources.SyncResourceOfSwitchesElement__0__ф__1__вкл__точка__2___3__, (object)switchItem.Name, phaseName, (object) tableItemIndex, switchItem.SwitchTableOn[tableItemIndex].SwitchValue, (object) switchItem.SwitchTableOn[tableItemIndex].SwitchesCount),
                                            Tag = switchItem.SwitchTableOn[tableItemIndex]
                                        })))).ToList();
            return syncItems;            
        }    
    }

    public class LogicSyncItem
    {
        /// <summary>
        /// Display text produced from the matching resource format string.
        /// </summary>
        public string Name;
        /// <summary>
        /// Holds the off-table or on-table entry the item was built from; it is null for the
        /// numbered step items.
        /// </summary>
        public object Tag;
    }
}
