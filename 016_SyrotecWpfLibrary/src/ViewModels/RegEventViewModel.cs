/*
 * Represents one row of the event table. It is built from a service Event plus the device and
 * category it belongs to, or filled directly through the parameterless constructor and object
 * initializers. Value stores the event's boolean state as 0 or 1, and BValue turns it back into a
 * flag.
 */
using System;
using Melrevio.CZGWpfPresentation.ViewModels;
using Syrotec.WpfLibrary.EventService;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class RegEventViewModel: ViewModelBase
    {
        private readonly int _catId;

        public int Index
        {
            get;
            set;
        }

        public DateTime Time
        {
            get;
            set;
        }
        public string RelTime
        {
            get;
            set;
        }
        public string Category
        {
            get;
            set;
        }
        public string Name
        {
            get;
            set;
        }

        public string ValueStr
        {
            get
            {
                // Category id 22 shows a dash instead of the number. Rows made with the
                // parameterless constructor keep _catId at 0, so they always show the number.
                return _catId == 22 ? "-" : Value.ToString();
            } 
        }

        public int Value
        {
            get;
            set;
        }

        public bool BValue
        {
            get
            {
                return Value > 0;
            }
        }

        public string DeviceName
        {
            get;
            set;
        }
        public string DeviceLocation
        {
            get;
            set;
        }
        public string DeviceDescription
        {
            get;
            set;
        }

        public int SignalId { get; set; }

        public RegEventViewModel()
        {
        }

        public RegEventViewModel(int index, Event e, RegDeviceViewModel device, Category category)
        {
            Index = index;
            Name = e.Name;
            Value = e.Value ? 1 : 0;
            // The device's OffsetValue is added in milliseconds, so an event at 10:00:00.000 with
            // offset 250 is shown at 10:00:00.250. UpdateEventList re-sorts the rows when any
            // offset is nonzero.
            Time = e.Time.AddMilliseconds(device.OffsetValue);
            _catId = category.Id;
            Category = category.Name;
            DeviceName = device.Name;
            DeviceLocation = device.Device.Location;
            DeviceDescription = device.Device.Description;
            SignalId = e.SignalId;
        }
    }
}
