using Melrevio.CZGWpfPresentation.ViewModels;
using Syrotec.WpfLibrary.EventService;

namespace Syrotec.WpfLibrary.ViewModels
{
    /// <summary>
    /// One device of the event service in the device filter: its events are shown while Checked,
    /// shifted by OffsetValue milliseconds.
    /// </summary>
    public class RegDeviceViewModel : ViewModelBase
    {
        private readonly TimelineTabViewModel _owner;
        private bool _checked = true;

        public Device Device { get; private set; }

        public int Id => Device.Id;

        public string Name => Device.Name;

        /// <summary>
        /// Time offset in milliseconds added to the device's event times.
        /// </summary>
        public int OffsetValue { get; set; }

        public string Offset => OffsetValue.ToString();

        public bool Checked
        {
            get { return _checked; }
            set
            {
                _checked = value;
                RaisePropertyChanged(() => Checked);
                _owner?.UpdateEventList();
            }
        }

        /// <summary>
        /// The design-time device of an empty tab.
        /// </summary>
        public RegDeviceViewModel() : this(null, new Device())
        {
        }

        public RegDeviceViewModel(TimelineTabViewModel owner, Device device)
        {
            _owner = owner;
            Device = device;
        }
    }
}
