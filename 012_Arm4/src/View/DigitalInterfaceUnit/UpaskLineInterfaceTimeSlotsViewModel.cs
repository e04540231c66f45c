/*
 * Normalizes and displays the time slot lists of the two Upask line interfaces. OnUpdate stores
 * the configuration and trims or pads each enabled interface's slot list to its required length.
 * It then wraps the slots of interfaces 0 and 1 in item view models held in two bound collections
 * and notifies the view. The command switches to the common parameters page, where the interfaces
 * are enabled.
 */
namespace Arm4.View.DigitalInterfaceUnit
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.LineInterface;
    using Melrevio.CZGLib.LZG2;
    using Syrotec.AltFXtension;
    using Cfg.Properties;

    using Telerik.Windows.Controls;

    internal class UpaskLineInterfaceTimeSlotsViewModel : PageViewModel
    {
        public LineInterfaceParams Params { get; set; }

        public LzgLimitsList limitList;

        public CzgConfig2 Config;

        public event EventHandler ColumnsChanged;

        #region Bindings
        public ObservableCollection<UpaskLineInterfaceTimeSlotItem> TimeSlots { get; set; }
        public ObservableCollection<UpaskLineInterfaceTimeSlotItem> SecondTimeSlots { get; set; }
        /// <summary>
        /// These flags are read live from the configuration and are false before the first
        /// OnUpdate, while Config is null; indexes 0 and 1 require two interfaces.
        /// </summary>
        public bool IsFirstInterfaceEnabled => Config?.UpaskInterfaceSettings.LineInterfaces[0].GeneralParams.EnableLineInterface ?? false;
        public bool IsSecondInterfaceEnabled => Config?.UpaskInterfaceSettings.LineInterfaces[1].GeneralParams.EnableLineInterface ?? false;
        public DelegateCommand EnableLineInterfaceOpenCommand { get; set; }
        #endregion

        public UpaskLineInterfaceTimeSlotsViewModel()
            : base()
        {
            EnableLineInterfaceOpenCommand = new DelegateCommand(EnableLineInterfaceOpenFunc);
        }

        protected override void OnUpdate(CzgConfig2 _config)
        {
            Config = _config;
            limitList = Config.LZGConfig.LimitsList;

            TimeSlots = new ObservableCollection<UpaskLineInterfaceTimeSlotItem>();
            SecondTimeSlots = new ObservableCollection<UpaskLineInterfaceTimeSlotItem>();


            // Disabled interfaces are skipped, so their slot lists keep whatever length they
            // already have.
            foreach (LineInterfaceSettings lineInterface in _config.UpaskInterfaceSettings.LineInterfaces.Where(x => x.GeneralParams.EnableLineInterface))
            {
                // The required slot count is 12 when the interface supports time slot update and
                // 31 otherwise.
                int count_telegram = lineInterface.GeneralParams.IsTimeSlotUpdateSupported
                    ? 12
                    : 31;
                LineInterfaceTimeSlotList timeSlots = _config.UpaskInterfaceSettings.LineInterfaces[lineInterface.Index].TimeSlotParams;
                if (timeSlots.Count == count_telegram)
                {
                    continue;
                }

                // Excess slots are removed from the end, e.g. 31 slots with 12 required removes
                // 19; a shortfall is filled below with new default slots, e.g. 12 slots with 31
                // required adds 19.
                if (timeSlots.Count > count_telegram)
                {
                    Enumerable.Range(0, timeSlots.Count - count_telegram).ToList().ForEach(t => _config.UpaskInterfaceSettings.LineInterfaces[lineInterface.Index].TimeSlotParams.RemoveLast());
                    continue;
                }

                _config.UpaskInterfaceSettings.LineInterfaces[lineInterface.Index].TimeSlotParams.AddRange(Enumerable.Range(0, count_telegram - timeSlots.Count).Select(t => new LineInterfaceTimeSlot()).ToList());
            }

            // Wraps both interfaces' slots after resizing, including those of a disabled
            // interface, and gives each item this view model as its owner.
            TimeSlots.AddItems(_config.UpaskInterfaceSettings.LineInterfaces[0].TimeSlotParams.Select(x => new UpaskLineInterfaceTimeSlotItem(this, x)));

            SecondTimeSlots.AddItems(_config.UpaskInterfaceSettings.LineInterfaces[1].TimeSlotParams.Select(x => new UpaskLineInterfaceTimeSlotItem(this, x)));
            // The collections were replaced rather than changed in place, so the view must be told
            // to rebind them.
            this.OnPropertyChanged("TimeSlots");
            this.OnPropertyChanged("SecondTimeSlots");
            this.OnPropertyChanged("IsFirstInterfaceEnabled");
            this.OnPropertyChanged("IsSecondInterfaceEnabled");
        }

        void EnableLineInterfaceOpenFunc(object obj)
        {
             // Selects the sibling page whose title equals the common parameters resource.
             MainViewModel.SelectionPage(Parent.Pages.FirstOrDefault(x => x.Title.Equals(Resources.CommonParameters)));
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            Params = null;
        }
    }
}
