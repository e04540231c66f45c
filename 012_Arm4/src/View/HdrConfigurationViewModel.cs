/*
 * Wraps a library HDR configuration view model in a page view model, and exposes four commands
 * that append, delete and reorder equipment entries in it. The wrapped model is created in the
 * constructor. Each time its SelectedEquipment changes, every command re-evaluates whether it can
 * run, and Configuration is re-announced so bindings refresh. Append is allowed while fewer than
 * ten electrical equipments exist. Delete and both swaps need a selected equipment. Update
 * refreshes the wrapped model only when it holds a configuration, and OnUpdate passes a new
 * configuration straight to it.
 */
namespace Arm4.View
{
    using System;
    using System.Windows;

    using Melrevio.CZGLib.CZG2;
    using Melrevio.Comtrade.ViewModels.Hdr;
    using Melrevio.CzgServices.TransactionService;

    using Telerik.Windows.Controls;

    /// <summary>
    /// The HDR configuration ViewModel.
    /// </summary>
    internal class HdrConfigurationViewModel : PageViewModel
    {
        #region Constructors and Destructors

        /// <summary>
        /// Initializes a new instance of the <see cref="HdrConfigurationViewModel"/> class.
        /// </summary>
        public HdrConfigurationViewModel()
        {
            this.Configuration = new Melrevio.Comtrade.ViewModels.Hdr.HdrConfigurationViewModel(true);
            // The handler is attached before the commands are assigned, so the null-conditional
            // calls skip any command that is still null if the event fires during construction.
            this.Configuration.PropertyChanged += (s, e) =>
            {
                if (e.PropertyName == "SelectedEquipment")
                {
                    this.AppendAndCreateNewCommand?.InvalidateCanExecute();
                    this.DeleteSelectedCommand?.InvalidateCanExecute();
                    this.SwapWithNextCommand?.InvalidateCanExecute();
                    this.SwapWithPreviousCommand?.InvalidateCanExecute();
                    this.OnPropertyChanged(nameof(Configuration));
                }
            };

            // The can-execute predicates read live state, so the UI only sees a change after
            // InvalidateCanExecute is called from the handler above.
            this.AppendAndCreateNewCommand = new DelegateCommand(o => this.Configuration.CreateNew(), o => this.AddEnabled);
            this.DeleteSelectedCommand = new DelegateCommand(o => this.Configuration.DeleteSelection(), o => this.HasSelectedItem);
            this.SwapWithNextCommand = new DelegateCommand(o => this.Configuration.SwapWithNext(), o => this.HasSelectedItem);
            this.SwapWithPreviousCommand = new DelegateCommand(o => this.Configuration.SwapWithPrevious(), o => this.HasSelectedItem);
        }

        #endregion

        #region Public Properties

        /// <summary>
        /// Gets or sets the configuration.
        /// </summary>
        public Melrevio.Comtrade.ViewModels.Hdr.HdrConfigurationViewModel Configuration { get; set; }
        #endregion

        #region Public Methods and Operators

        /// <summary>
        /// Обновить.
        /// </summary>
        public override void Update()
        {
            base.Update();
            // Skips the parameterless refresh while the wrapped model has no configuration.
            if (this.Configuration.Config != null)
            {
                this.Configuration.Update();
            }            
        }   
        
        protected override void OnUpdate(CzgConfig2 config)
        {
            this.Configuration.Update(config);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        #endregion

        public DelegateCommand AppendAndCreateNewCommand { get; private set; }

        public DelegateCommand DeleteSelectedCommand { get; private set; }

        public DelegateCommand SwapWithNextCommand { get; private set; }

        public DelegateCommand SwapWithPreviousCommand { get; private set; }


        private bool HasSelectedItem
        {
            get
            {
                return this.Configuration.SelectedEquipment != null;
            }
        }

        private bool AddEnabled
        {
            get
            {
                // Example: with 9 equipments Append is enabled; after it creates a 10th, the check
                // fails and Append is disabled the next time its can-execute is evaluated.
                return this.Configuration.ElectricalEquipments.Count < 10;
            }
        }

    }
}
