/*
 * Keeps a bindable list of BayItemViewModel wrappers that mirrors the bays in
 * CzgConfig.ControlModeSource, and tracks the selected one in CurrentBay. The add, delete, move
 * and signal commands are built lazily. Each one hands a command from the shared BayCommands suite
 * to ExecuteCommand and then calls UpdateBays, which discards the wrappers and builds new ones
 * from the config. Selection survives a rebuild by matching the underlying CzgBay object.
 * ValidateLdName and ValidateLdInst check a proposed value against every bay except the current
 * one.
 */
using System;
using System.ComponentModel;
using System.Linq;
using Melrevio.CZGForms.Commands;
using Melrevio.CZGForms.Properties;
using Melrevio.CZGForms.Views;
using Melrevio.CZGLib.CZG2;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.CZGForms.ViewModels
{
    public class BayViewModel : ViewModelBase
    {
        private BayItemViewModel _currentBay;

        public BayItemViewModel CurrentBay
        {
            get { return _currentBay; }
            set
            {
                if (_currentBay == value) return;
                _currentBay = value;
                NotifyPropertyChanged("CurrentBay");
            }
        }

        public BindingList<BayItemViewModel> BaysList { get; set; }

        /// <summary>
        /// Registered as this view model's command suite in the constructor and used as the factory
        /// for every bay command below.
        /// </summary>
        private BayCommands _bayCommands;

        public BayViewModel()
        {
            BaysList = new BindingList<BayItemViewModel>();
            this.RegisterCommandSuite(_bayCommands = new BayCommands());
        }

        private IViewModelCommand m_AddBayCommand;
        public IViewModelCommand AddBayCommand
        {
            get
            {
                // Created on first access and cached, so bindings get the same command instance
                // each time.
                if (m_AddBayCommand == null)
                {
                    m_AddBayCommand = new ViewModelDelegateCommand
                    {
                        ExecuteDelegate = delegate
                        {
                            ExecuteCommand(_bayCommands.BayCreateCommand());
                            UpdateBays();
                        }
                    };
                }
                return m_AddBayCommand;
            }
        }

        private IViewModelCommand m_DeleteBayCommand;
        public IViewModelCommand DeleteBayCommand
        {
            get
            {
                if (m_DeleteBayCommand == null)
                {
                    m_DeleteBayCommand = new ViewModelDelegateCommand
                    {
                        EnabledDelegate = () => CurrentBay != null,
                        ExecuteDelegate = delegate
                        {
                            ExecuteCommand(_bayCommands.DeleteBayCommand(CurrentBay.Bay));
                            UpdateBays();
                        }
                    };
                }
                return m_DeleteBayCommand;
            }
        }

        private IViewModelCommand m_UpBayCommand;
        public IViewModelCommand UpBayCommand
        {
            get
            {
                if (m_UpBayCommand == null)
                {
                    // Enabled only when a bay is selected and it is not the first; with three
                    // bays, Number 1 disables Up.
                    m_UpBayCommand = new ViewModelDelegateCommand
                    {
                        EnabledDelegate = () => CurrentBay != null && CurrentBay.Number > 1,
                        ExecuteDelegate = delegate
                        {
                            ExecuteCommand(_bayCommands.UpBayCommand(CurrentBay.Bay));
                            UpdateBays();
                        }
                    };
                }
                return m_UpBayCommand;
            }
        }

        private IViewModelCommand m_DownBayCommand;
        public IViewModelCommand DownBayCommand
        {
            get
            {
                if (m_DownBayCommand == null)
                {
                    // Enabled only for a selected bay that is not the last: with three bays,
                    // Number 3 equals BaysList.Count and disables Down.
                    m_DownBayCommand = new ViewModelDelegateCommand
                    {
                        EnabledDelegate = () => CurrentBay != null && CurrentBay.Number < BaysList.Count,
                        ExecuteDelegate = delegate
                        {
                            ExecuteCommand(_bayCommands.DownBayCommand(CurrentBay.Bay));
                            UpdateBays();
                        }
                    };
                }
                return m_DownBayCommand;
            }
        }

        protected override void OnCzgConfigChanged()
        {
            base.OnCzgConfigChanged();
            // A replaced configuration leaves the wrappers pointing at old bays, so they are
            // rebuilt.
            UpdateBays();
        }

        /// <summary>
        /// Rebuilds BaysList from the configuration's bay collection in its order, giving each new
        /// wrapper this view model's CzgConfig and CommandManager.
        /// </summary>
        public void UpdateBays()
        {
            var l = CzgConfig.ControlModeSource.CzgBays;
            try
            {
                // List change events are suppressed while clearing and refilling, and a single
                // ResetBindings afterwards tells bound controls to reload once.
                BaysList.RaiseListChangedEvents = false;
                foreach (var i in BaysList)
                {
                    // Old wrappers are detached from the configuration and command manager before
                    // they are dropped.
                    i.CzgConfig = null;
                    i.CommandManager = null;
                }
                BaysList.Clear();
                foreach (CzgBay s in l)
                {
                    var bm = new BayItemViewModel(s) { CzgConfig = this.CzgConfig, CommandManager = this.CommandManager };
                    BaysList.Add(bm);
                }
            }
            finally
            {
                // CurrentBay still refers to an old wrapper here, so its CzgBay is used to find
                // the matching new wrapper. If that bay is gone the first bay is selected, and an
                // empty list leaves CurrentBay null.
                var current = CurrentBay == null ? null : CurrentBay.Bay;
                // Because this runs in finally, list change events are restored even when the
                // rebuild throws.
                BaysList.RaiseListChangedEvents = true;
                BaysList.ResetBindings();
                CurrentBay = BaysList.FirstOrDefault(x => x.Bay == current) ?? BaysList.FirstOrDefault();
                NotifyPropertyChanged("BaysList");
                NotifyPropertyChanged("CurrentBay");
            }
        }

        public Boolean ValidateLdName(String ldName, out String errorMessage)
        {
            // The current bay is excluded so that keeping its own name passes, and the comparison
            // is exact string equality. With bays named A and B and B selected, A fails and B
            // passes.
            if (BaysList.Any(x=> x!=CurrentBay &&  x.LdName == ldName))
            {
                errorMessage = Resources.BayViewModel_ValidateLdName_ErrorMsg;
                return false;
            }

            // errorMessage is empty whenever the result is true.
            errorMessage = String.Empty;
            return true;
        }

        public Boolean ValidateLdInst(String ldInst, out String errorMessage)
        {
            if (BaysList.Any(x => x != CurrentBay && x.LdInst == ldInst))
            {
                errorMessage = Resources.BayViewModel_ValidateLdInst_ErrorMsg;
                return false;
            }

            errorMessage = String.Empty;
            return true;
        }

        private IViewModelCommand m_SelectSignalCommand;
        public IViewModelCommand SelectSignalCommand
        {
            get
            {
                if (m_SelectSignalCommand == null)
                {
                    m_SelectSignalCommand = new ViewModelDelegateCommand
                                                {
                       EnabledDelegate = ()=>CurrentBay!=null,
                       ExecuteDelegateParam = delegate(object o)
                                                  {
                           // A null or non-SignalTag argument gives a null tag, whose value is
                           // then taken as null. Nothing is executed when the bay's Lockey already
                           // equals that value.
                           var newTag = o as SignalTag;
                            if (CurrentBay.Lockey==newTag?.Value)return;
                           ExecuteCommand(_bayCommands.SelectSignalCommand(CurrentBay.Bay, newTag));
                           UpdateBays();

                                                  }
                                            };
                }
                return m_SelectSignalCommand;
            }
        }
    }
}
