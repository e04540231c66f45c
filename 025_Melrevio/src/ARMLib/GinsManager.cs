using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.Common;
using Melrevio.DcfParser;
using Melrevio.IEC103.IO.Iec60870Part5.Protocol103;
using Melrevio.ARMLib.Properties;

namespace Melrevio.ARMLib
{
    /// <summary>
    /// Менеджер для работы с группами ГИН
    /// </summary>
    public class GinsManager
    {
        /// <summary>
        /// Fixed handler key for the settings subscription started by Start(items, delegat), so a
        /// new settings request replaces the previous one instead of stacking.
        /// </summary>
        public const string GetsettingsName = "GetSettings";

        private TerminalE1 Owner { get; set; }

        /// <summary>
        /// Keyed by title; each value holds the subscription id, delegate and config element, so
        /// Stop can unsubscribe the exact GINs that Run added.
        /// </summary>
        private readonly Dictionary<string, VariablePack> handlers = new Dictionary<string, VariablePack>();

        /// <summary>
        /// Items subscribed by the settings request, kept so Stop can remove all of them.
        /// </summary>
        private List<ConfigElem> settingsItems;

        public GinsManager(TerminalE1 owner)
        {
            Owner = owner;
        }

        /// <summary>
        /// Метод запуска получения списка уставок терминала
        /// </summary>
        /// <param name="items">Список уставок</param>
        /// <param name="delegat">Делегат для обработки данных</param>
        public void Start(List<ConfigElem> items, GinDataManager.VariableInfo.NewASDU delegat)
        {
            if (items == null) throw new ArgumentNullException("items");
            if (delegat == null) throw new ArgumentNullException("delegat");

            // Stopping first removes the old subscriptions from the reader before the key is
            // overwritten; otherwise they would keep firing with no way to remove them.
            if (handlers.ContainsKey(GetsettingsName))
                Stop(GetsettingsName);

            // items[0] is stored in the pack and the whole list is kept for later removal;
            // an empty list throws here.
            handlers[GetsettingsName] = new VariablePack(GetId(), delegat, items[0]);
            settingsItems = new List<ConfigElem>(items);
            // Settings are read once (period 0), not polled.
            RunForAllSubItems(items, true, handlers[GetsettingsName].Id, delegat);
        }

        /// <summary>
        /// Метод запуска получения измерений для терминала
        /// </summary>
        /// <param name="title">Пользовательский заголвок просмотра измерений</param>
        /// <param name="header">Глобальный заголовок для группы измерений</param>
        /// <param name="delegat">Делегат для обработки данных</param>
        /// <param name="period">Предоставляемый период получения данных</param>
        public void StartWithUserTitle(string title, BaseHeader header, GinDataManager.VariableInfo.NewASDU delegat, int period)
        {
            if (header == null) throw new ArgumentNullException("header");
            if (delegat == null) throw new ArgumentNullException("delegat");

            // A null title throws from ContainsKey, since header and delegat are the only
            // arguments checked.
            if (handlers.ContainsKey(title))
                Stop(title);

            // The caller's period is used for every GIN, so Stop(title, period) must be given the
            // same period to match the reader entries.
            Run(handlers[title] = new VariablePack(GetId(), delegat, header), period);
        }

        /// <summary>
        /// As above, with the period of the data itself (settings or measures), as Stop(title) expects.
        /// </summary>
        public void StartWithUserTitle(string title, BaseHeader header, GinDataManager.VariableInfo.NewASDU delegat)
        {
            if (header == null) throw new ArgumentNullException("header");
            if (delegat == null) throw new ArgumentNullException("delegat");

            if (handlers.ContainsKey(title))
                Stop(title);

            Run(handlers[title] = new VariablePack(GetId(), delegat, header));
        }

        /// <summary>
        /// Метод запуска получения измерений, уставок для терминала
        /// </summary>
        /// <param name="title">Заголвок активного обработчика событий о приходе данных</param>
        /// <param name="delegat">Делегат для обработки данных</param>
        public void Start(string title, GinDataManager.VariableInfo.NewASDU delegat)
        {
            if (title == null) throw new ArgumentNullException("title");
            if (delegat == null) throw new ArgumentNullException("delegat");

            if (handlers.ContainsKey(title))
                Stop(title);

            // With no owner or device nothing is subscribed and no handler is stored.
            if (Owner != null && Owner.E1Dev != null)
            {
                var all = Owner.E1Dev.Root.GetAllSubItems();
                // Matching is case-insensitive in the current culture; if nothing matches, element
                // is null and Run will throw on variablePack.Item.
                var element = all.Find(i => title.Equals(i.Name, StringComparison.CurrentCultureIgnoreCase));
                Run(handlers[title] = new VariablePack(GetId(), delegat, element));
            }
        }

        /// <summary>
        /// Метод остановки получения измерений, уставок для терминала
        /// </summary>
        /// <param name="title">Заголовок ранее запущенных измерений, уставок</param>
        public void Stop(string title)
        {
            if (title == null) throw new ArgumentNullException("title");
            // Without an owner or device the handler is kept in the dictionary, not removed.
            if (Owner == null || Owner.E1Dev == null) return;

            if (handlers.ContainsKey(title))
            {
                // Unsubscribe before removing the entry, because Close needs the pack's id and
                // delegate.
                if (title == GetsettingsName) CloseSettings(handlers[title]);
                else Close(handlers[title]);
                handlers.Remove(title);
            }
        }

        /// <summary>
        /// Метод остановки получения измерений для терминала
        /// </summary>
        /// <param name="title">Пользовательский зазоловок просмотра измерений</param>
        /// <param name="period">Период получения данных</param>
        public void Stop(string title, int period)
        {
            if (title == null) throw new ArgumentNullException("title");
            if (Owner == null || Owner.E1Dev == null) return;

            if (handlers.ContainsKey(title))
            {
                // The period must equal the one given at start, because the reader entry is
                // identified by GIN and period.
                Close(handlers[title], period);
                handlers.Remove(title);
            }
        }

        /// <summary>
        /// Метод, получения ID обработчика данных 
        /// </summary>
        /// <returns>ID обработчика</returns>
        private int GetId()
        {
            // Returns the smallest id not used by a live handler, so ids freed by Stop are reused;
            // with ids 0 and 2 in use the result is 1.
            int i = 0;
            while (i < int.MaxValue)
            {
                // Copies the loop variable so the lambda captures a value that is fixed for this
                // pass.
                int intid = i; // Необходимо, чтобы Linq корректно обрабатывал этот компонент
                if (handlers.Values.FirstOrDefault(v => v.Id == intid) == null)
                    return i;

                i++;
            }
            
            throw new ARMException(Resources.GinsManager_GetId_Error); // Не можем получить ID
        }

        /// <summary>
        /// Метод, закрывающий обработчик получения данных 
        /// </summary>
        /// <param name="variablePack">Объект описывающий данные и делегат</param>
        private void Close(VariablePack variablePack)
        {
            if (variablePack == null || variablePack.Item == null) return;

            // A header with a group GIN was subscribed once as a group by Run, so it is removed
            // once here.
            GIN groupGin = (variablePack.Item as BaseHeader)?.GroupGin;
            if (groupGin != null)
            {
                Owner.GINDataReader.Remove(
                    new GinDataManager.VariableInfo(groupGin, variablePack.Item.IsSetting ? Owner.ConfigUpdatePeriod * 1000 : Owner.TerminalMeasuresPeriod), variablePack.Delegate,
                    variablePack.Id);
                return;
            }

            foreach (var el in variablePack.Item.Items)
            {
                GIN gin = (variablePack.Item as BaseHeader)?.GroupGin;
                if (gin == null)
                {
                    gin = el is AnalogChanelString
                        ? (el as AnalogChanelString).Gin
                        : (el is AnalogValueString ? (el as AnalogValueString).Gin : null);

                    if (gin == null) continue;
                }

                // Settings use ConfigUpdatePeriod in seconds, converted to ms; measurements use
                // TerminalMeasuresPeriod as is. This mirrors Run so the reader finds the same
                // entries.
                Owner.GINDataReader.Remove(
                    new GinDataManager.VariableInfo(gin, el.IsSetting ? Owner.ConfigUpdatePeriod*1000 : Owner.TerminalMeasuresPeriod), variablePack.Delegate,
                    variablePack.Id);
            }
        }

        /// <summary>
        /// Метод, закрывающий обработчик получения данных 
        /// </summary>
        /// <param name="variablePack">Объект описывающий данные и делегат</param>
        /// <param name="period">Период получения данных</param>
        private void Close(VariablePack variablePack, int period)
        {
            if (variablePack == null) return;

            // A header with a group GIN was subscribed once as a group by Run, so it is removed
            // once here.
            GIN groupGin = (variablePack.Item as BaseHeader)?.GroupGin;
            if (groupGin != null)
            {
                Owner.GINDataReader.Remove(new GinDataManager.VariableInfo(groupGin, period), variablePack.Delegate, variablePack.Id);
                return;
            }

            // Unlike the overload without a period, a null Item is not checked here and throws.
            foreach (var el in variablePack.Item.Items)
            {
                GIN gin = (variablePack.Item as BaseHeader)?.GroupGin;
                if (gin == null)
                {
                    gin = el is AnalogChanelString
                        ? (el as AnalogChanelString).Gin
                        : (el is AnalogValueString ? (el as AnalogValueString).Gin : null);

                    if (gin == null) continue;
                }

                Owner.GINDataReader.Remove(
                    new GinDataManager.VariableInfo(gin, period),
                    variablePack.Delegate, variablePack.Id);
            }
        }

        /// <summary>
        /// Removes every settings item subscribed once (period 0) by Start(items, delegat).
        /// </summary>
        private void CloseSettings(VariablePack variablePack)
        {
            if (variablePack == null || settingsItems == null) return;

            foreach (var ce in settingsItems)
            {
                GIN gin = GetGin(ce);
                if (gin == null) continue;

                Owner.GINDataReader.Remove(new GinDataManager.VariableInfo(gin, 0), variablePack.Delegate, variablePack.Id);
            }

            settingsItems = null;
        }

        /// <summary>
        /// The GIN of one of the three GIN-bearing element types, or null for any other element.
        /// </summary>
        private static GIN GetGin(ConfigElem ce)
        {
            return ce is AnalogChanelString ? (ce as AnalogChanelString).Gin : ce is AnalogValueString ? (ce as AnalogValueString).Gin : ce is BaseHeader ? (ce as BaseHeader).GroupGin : null;
        }

        /// <summary>
        /// Метод подписки на получение данных
        /// </summary>
        /// <param name="elements">Список элементов</param>
        /// <param name="Once">Запустить один раз</param>
        /// <param name="id">Идентификатор обработчика</param>
        /// <param name="delegat">Делегат для обработчика</param>
        private void RunForAllSubItems(List<ConfigElem> elements, bool Once, int id, GinDataManager.VariableInfo.NewASDU delegat)
        {
            foreach (var ce in elements)
            {
                // Elements other than the three GIN-bearing types are skipped.
                GIN gin = GetGin(ce);
                if (gin == null) continue;

                // Once gives period 0 for a single read; otherwise the same period rule as Run
                // applies.
                Owner.GINDataReader.Add(Once ? new GinDataManager.VariableInfo(gin, 0) : new GinDataManager.VariableInfo(gin, ce.IsSetting ? Owner.ConfigUpdatePeriod*1000 : Owner.TerminalMeasuresPeriod), delegat, id);
            }
        }

        /// <summary>
        /// Метод подписки на получение данных
        /// </summary>
        /// <param name="variablePack">Объект, описывающий данные и делегат</param>
        private void Run(VariablePack variablePack)
        {
            // A header with a group GIN is subscribed as one group; its children are then not
            // subscribed one by one.
            GIN gin = (variablePack.Item as BaseHeader)?.GroupGin;
            if (gin != null)
            {
                // Example: ConfigUpdatePeriod 5 gives a period of 5000 for settings.
                Owner.GINDataReader.Add(new GinDataManager.VariableInfo(gin, variablePack.Item.IsSetting ? Owner.ConfigUpdatePeriod * 1000 : Owner.TerminalMeasuresPeriod), variablePack.Delegate,
                        variablePack.Id);
                return;
            }

            foreach (var el in variablePack.Item.Items)
            {
                GIN gin2 = (el as AnalogChanelString)?.Gin ?? (el as AnalogValueString)?.Gin;
                if (gin2 == null) continue;

                Owner.GINDataReader.Add(
                    new GinDataManager.VariableInfo(gin2, el.IsSetting ? Owner.ConfigUpdatePeriod * 1000:Owner.TerminalMeasuresPeriod), variablePack.Delegate,
                    variablePack.Id);
            }
        }

        /// <summary>
        /// Метод подписки на получение данных
        /// </summary>
        /// <param name="variablePack">Объект, описывающий данные и делегат</param>
        /// <param name="period">Период получения данных</param>
        private void Run(VariablePack variablePack, int period)
        {
            GIN gin = (variablePack.Item as BaseHeader)?.GroupGin;
            if (gin != null)
            {
                Owner.GINDataReader.Add(new GinDataManager.VariableInfo(gin, period), variablePack.Delegate, variablePack.Id);
                return;
            }

            foreach (var el in variablePack.Item.Items)
            {
                GIN gin2 = el is AnalogChanelString
                        ? (el as AnalogChanelString).Gin
                        : (el is AnalogValueString ? (el as AnalogValueString).Gin : null);
                
                if (gin2 == null) continue;

                Owner.GINDataReader.Add(new GinDataManager.VariableInfo(gin2, period), variablePack.Delegate, variablePack.Id);
            }
        }
    }
}
