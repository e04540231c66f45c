/*
 * Groups the events of one signal and turns them into rectangles for the timeline diagram, reading
 * the range, scale and width from the owning tab. UpdateEventList fills Events, then UpdateDiagram
 * calls UpdateRects. UpdateValues then tests Rects against the marker to set Value.
 */
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Windows;
using Melrevio.CZGWpfPresentation.ViewModels;

namespace Syrotec.WpfLibrary.ViewModels
{
    public class RegSignalViewModel: ViewModelBase
    {
        private readonly TimelineTabViewModel _owner;

        public int Id { get; set; }
        public string Name { get; set; }
        public int? DeviceId { get; set; }
        public string Device { get; set; }

        private int _value;
        public int Value
        {
            get
            {
                return _value;
            }
            set
            {
                _value = value;
                RaisePropertyChanged(() => Value);
            }
        }

        /// <summary>
        /// Null until UpdateRects first runs.
        /// </summary>
        public List<Rect> Rects { get; set; }

        public double Width
        {
            get
            {
                return _owner.Width;
            }
        }

        public double Offset { get; set; }

        public int CategoryId { get; set; }

        private bool _checked;
        public bool Checked
        {
            get
            {
                return _checked;
            }
            set
            {
                _checked = value;
                RaisePropertyChanged(() => Checked);
            }
        }

        public List<RegEventViewModel> Events { get; set; }

        public RegSignalViewModel(TimelineTabViewModel owner, int id, string name, int catId, RegDeviceViewModel device)
        {
            _owner = owner;
            // Signals start checked, so UpdateEventList includes their events until the user
            // unchecks them.
            _checked = true;
            Id = id;
            Name = name;
            CategoryId = catId;
            DeviceId = device.Id;
            Device = device.Name;
            Events = new List<RegEventViewModel>();
        }

        /// <summary>
        /// Together with the scale value, this converts milliseconds into diagram units. It is
        /// close to 1/60000, which matches the ms × Scale / 60000 formula the owner uses for Width.
        /// </summary>
        public const double KScale = 1.67e-05;

        /// <summary>
        /// Builds one rectangle for each stretch where the signal is on, at y 15 with height 10. A
        /// rectangle ends at an off event that follows an on event. If the first event is off, its
        /// rectangle starts at DateStart. Example at scale 1: DateStart 00:00, on at 10:00, off at
        /// 10:30 gives offset ≈ 601.2 and width ≈ 30.1. A signal still on after its last event gets
        /// a rectangle running to DateEnd. Events are walked in list order.
        /// </summary>
        public void UpdateRects()
        {
            Rects = new List<Rect>();
            RegEventViewModel currentEvent = null;
            var scale = KScale * _owner.Scale.Value;
            foreach (var e in Events)
            {
                // Consecutive off events add nothing. An on event followed by another on event
                // moves the start to the later one.
                if (!e.BValue && (currentEvent == null || currentEvent.BValue))
                {
                    var tprev = currentEvent == null ? _owner.DateStart : currentEvent.Time;
                    var offset = (tprev - _owner.DateStart).TotalMilliseconds*scale;
                    var width = (e.Time - tprev).TotalMilliseconds*scale;
                    Rects.Add(new Rect(offset, 15, width, 10));
                }

                currentEvent = e;
            }

            if (currentEvent != null && currentEvent.BValue)
            {
                var tprev = currentEvent.Time;
                var offset = (tprev - _owner.DateStart).TotalMilliseconds * scale;
                var width = (_owner.DateEnd - tprev).TotalMilliseconds * scale;
                Rects.Add(new Rect(offset, 15, width, 10));
            }

            RaisePropertyChanged(() => Rects);
            RaisePropertyChanged(() => Width);
        }
    }
}
