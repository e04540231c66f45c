using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ToolsAndServices;

namespace HFTransceiverClasses
{
    /// <summary>
    ///     Регистратор событий ВЧПП
    /// </summary>
    public class HFTEventRegistrator
    {
        /// <summary>
        ///     Список всех событий
        /// </summary>
        public readonly List<RegEvent> Events = new List<RegEvent>();

        public HFTEventRegistrator()
        {
        }

        /// <summary>
        ///     Кооллекция событий предупреждений
        /// </summary>
        public List<WarningEvent> WarningEvents => Events.OfType<WarningEvent>().ToList();

        /// <summary>
        ///     Кооллекция эксплутационных событий
        /// </summary>
        public List<OperationalEvent> OperationalEvents => Events.OfType<OperationalEvent>().ToList();

        /// <summary>
        ///     Кооллекция технологических событий
        /// </summary>
        public List<TechnologicalEvent> TechnologicalEvents => Events.OfType<TechnologicalEvent>().ToList();

        /// <summary>
        ///     Кооллекция АК событий
        /// </summary>
        public List<ACEvent> ACEvents => Events.OfType<ACEvent>().ToList();

        /// <summary>
        ///     Добавить событие
        /// </summary>
        public void AddEvent(RegEvent regEvent)
        {
            // Duplicates are detected by equal GetHashCode values only. Two events whose hashes
            // match are treated as the same event, and the new one is dropped.
            if (Events.Any(x => x.GetHashCode() == regEvent.GetHashCode()))
                return;

            // Events keep the order in which they were added. That order is also the order they
            // are written by SaveEvents.
            Events.Add(regEvent);
        }

        /// <summary>
        ///     Сохранить все события
        /// </summary>
        public void SaveAllEvents(string fileName)
        {
            // The whole list is saved in its current order.
            SaveEvents(fileName, Events);
        }

        /// <summary>
        ///     Сохранить события в файл
        /// </summary>
        public static void SaveEvents(string fileName, List<RegEvent> events)
        {
            var bytes = new List<byte>();
            // The serialized events are concatenated with no header or separators. LoadEvents
            // relies on each event finding its own length through FromBytes.
            events.ForEach(x => bytes.AddRange(x.GetBytes()));

            try
            {
                // The existing file is first renamed to a "~" backup, which replaces any earlier
                // backup. If the write then fails, the previous contents remain in the backup.
                if (File.Exists(fileName))
                {
                    if (File.Exists(fileName + "~"))
                        File.Delete(fileName + "~");
                    File.Move(fileName, fileName + "~");
                }
                File.WriteAllBytes(fileName, bytes.ToArray());
                LogService.LogInfo($"Сохранение событий регистратора  ✔");
            }
            catch (Exception e)
            {
                // Errors are only logged, not rethrown. A caller cannot tell from the return that
                // the save failed.
                LogService.LogError(e);
            }
        }

        /// <summary>
        ///     Загрузить со всех событий
        /// </summary>
        public void LoadEvents(string fileName)
        {
            // File read errors are not caught here. They reach the caller.
            var bytes = File.ReadAllBytes(fileName);
            int ind = 0; // индекс с которого будет начинаться десериализация

            // FromBytes moves ind forward by the length of each event it decodes.
            while (ind < bytes.Length)
            {
                var evt = RegEvent.FromBytes(bytes, ref ind);
                // A null result stops loading. Events already added are kept and the rest of the
                // file is ignored.
                if (evt == null)
                    return;

                // Going through AddEvent means that events already present, or repeated in the
                // file, are skipped by their hash.
                AddEvent(evt);
            }
        }
    }
}
