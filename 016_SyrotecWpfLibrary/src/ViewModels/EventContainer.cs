/*
 * A serializable snapshot of an event list: the devices, categories, events and their dates, plus
 * the start and end of the covered period.
 */
using System;
using System.Runtime.Serialization;
using Syrotec.WpfLibrary.EventService;

namespace Syrotec.WpfLibrary.ViewModels
{
    [Serializable]
    public class EventContainer
    {
        [DataMember] public Device[] EventDevices { get; set; }
        [DataMember] public Category[] EventCategories { get; set; }
        [DataMember] public Event[] Events { get; set; }
        /// <summary>
        /// A separate array of dates, kept next to Events and not inside each event.
        /// </summary>
        [DataMember] public DateTime[] EventDates { get; set; }
        [DataMember] public DateTime StartDate { get; set; }
        [DataMember] public DateTime EndDate { get; set; }
    }
}
