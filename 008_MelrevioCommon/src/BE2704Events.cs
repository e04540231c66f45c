/*
 * Holds data for a device's events. BE2704EventType entries form a catalogue that gives text to an
 * event number, and BE2704Event entries are logged occurrences. BE2704Events keeps both lists and
 * looks up an occurrence's text in the catalogue.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.Common
{
    /// <summary>
    /// Catalogue entry. Only Type and EventNumber take part in the text lookup in GetEventText.
    /// </summary>
    [Serializable]
    public class BE2704EventType
    {
        /// <summary>
        /// Тип события
        /// </summary>
        public char Type { get; set; }
        /// <summary>
        /// Номер устройства
        /// </summary>
        public int DeviceNumber { get; set; }
        /// <summary>
        /// Номер события
        /// </summary>
        public int EventNumber { get; set; }
        /// <summary>
        /// Тип значения
        /// </summary>
        public int ValueType { get; set; }
        /// <summary>
        /// Содержание события
        /// </summary>
        public string Event { get; set; }
    }

    /// <summary>
    /// A single logged occurrence. Its Type and EventNumber are the key used to find its text in
    /// EventsDb.
    /// </summary>
    [Serializable]
    public class BE2704Event
    {
        /// <summary>
        /// Время
        /// </summary>
        public DateTime Time { get; set; }
        /// <summary>
        /// Номер события
        /// </summary>
        public int EventNumber { get; set; }
        /// <summary>
        /// Тип события
        /// </summary>
        public char Type { get; set; }
    }
    [Serializable]
    public class BE2704Events
    {
        /// <summary>
        /// Catalogue of event descriptions that GetEventText searches.
        /// </summary>
        public List<BE2704EventType> EventsDb { get; set; }
        public List<BE2704Event> Events { get; set; }

        /// <summary>
        /// Both lists start empty, so GetEventText returns null until EventsDb is filled.
        /// </summary>
        public BE2704Events()
        {
            EventsDb = new List<BE2704EventType>();
            Events = new List<BE2704Event>();
        }

        public string GetEventText(BE2704Event e)
        {
            // The first catalogue entry matching both Type and EventNumber wins. DeviceNumber and
            // ValueType are ignored, so duplicate entries that differ only in those fields never
            // reach the caller.
            var f = EventsDb.FirstOrDefault(a => a.Type == e.Type && a.EventNumber == e.EventNumber);
            // Returns null when no entry matches.
            return f != null ? f.Event : null;
        }

        public static readonly string RegFileName = "Events2704.reg1";
    }

}
