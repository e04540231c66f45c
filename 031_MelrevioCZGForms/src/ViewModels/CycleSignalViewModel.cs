/*
 * Shows the settlement-cycle signals of a configuration that match the selected type and class as
 * a bindable list of item view models, and edits that list through commands. Each add, remove,
 * move-up and move-down change to the config runs inside a CzgCommand passed to ExecuteCommand.
 * After the change the list is rebuilt by UpdateSource, the selection is restored by matching the
 * underlying signal objects, and SelectionChanged is raised. OnInitialize has to supply the config
 * first, because both the command predicates and UpdateSource read CzgConfig. Several derived
 * "Collapsed" flags are re-notified whenever the current item, or one of the properties they
 * depend on, changes.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGForms.Properties;
using LogicEditor.Graph;
using LogicEditor.Graph.LogicElements;

namespace Melrevio.CZGForms.ViewModels
{
    public class CycleSignalViewModel : ViewModelBase
    {
        /// <summary>
        /// Backing field for CurrentCycleSignal; the setter moves the PropertyChanged subscription
        /// from the old item to the new one.
        /// </summary>
        private CycleSignalItemViewModel _currentCycleSignal;

        private IViewModelCommand _addTelealarmSignalCommand;
        private IViewModelCommand _addMeasuringSignalCommand;
        private IViewModelCommand _removeTelealarmSignalCommand;
        private IViewModelCommand _moveUpTelealarmSignalCommand;
        private IViewModelCommand _moveDownTelealarmSignalCommand;

        public event EventHandler SelectionChanged;

        public BindingList<CycleSignalItemViewModel> CycleSignals { get; }

        public List<CycleSignalItemViewModel> SelectedCycleSignals { get; set; }

        public CycleSignalItemViewModel CurrentCycleSignal
        {
            get => _currentCycleSignal;
            set
            {
                // Returning early on the same item keeps the handler from being attached twice,
                // which would double every relayed notification.
                if (_currentCycleSignal == value) return;
                // Detaching from the old item stops an item that is no longer current from raising
                // the collapsed-flag notifications here.
                if (_currentCycleSignal != null)
                    _currentCycleSignal.PropertyChanged -= CurrentCycleSignalOnPropertyChanged;
                _currentCycleSignal = value;
                if (_currentCycleSignal != null)
                    _currentCycleSignal.PropertyChanged += CurrentCycleSignalOnPropertyChanged;
                // The four flags below are all computed from CurrentCycleSignal, so each is
                // re-notified whenever the item is swapped.
                NotifyPropertyChanged("CurrentCycleSignal");
                NotifyPropertyChanged("SchemeCollapsed");
                NotifyPropertyChanged("ManuelEnterCollapsed");
                NotifyPropertyChanged("SchemeAndManualEnterCollapsed");
                NotifyPropertyChanged("ControlParamsCollapsed");
            }
        }

        public bool SchemeCollapsed => CurrentCycleSignal?.Scheme == null;

        /// <summary>
        /// Comparing with true collapses the panel when there is no current item as well as when
        /// ManualEnter is false.
        /// </summary>
        public bool ManuelEnterCollapsed => CurrentCycleSignal?.ManualEnter != true;

        public bool SchemeAndManualEnterCollapsed => SchemeCollapsed && ManuelEnterCollapsed;

        /// <summary>
        /// Relays item changes into the derived flags; changes to any other property names are
        /// ignored.
        /// </summary>
        private void CurrentCycleSignalOnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            switch (e.PropertyName)
            {
                case "Scheme":
                case "ManualEnter":
                    NotifyPropertyChanged("SchemeCollapsed");
                    NotifyPropertyChanged("ManuelEnterCollapsed");
                    NotifyPropertyChanged("SchemeAndManualEnterCollapsed");
                    break;
                case "SignalSource":
                    NotifyPropertyChanged("ControlParamsCollapsed");
                    break;
            }
        }

        /// <summary>
        /// False (shown) when the current signal is a receiving signal with a source signal.
        /// Otherwise only a calculated signal whose scheme is marked correct shows the panel, and
        /// any other case collapses it. For example, a calculated signal just created by
        /// AddOutElement has SchemeIsCorrect set to false, so its panel stays collapsed.
        /// </summary>
        public bool ControlParamsCollapsed
        {
            get
            {
                var receivingSignal = CurrentCycleSignal?.SettlementCycleSignal as ReceivingSettlementCycleSignal;
                if ((receivingSignal == null) || (receivingSignal.SourceReceivingSignal == null))
                {
                    var calculatedSignal =
                        CurrentCycleSignal?.SettlementCycleSignal as CalculatedSettlementSignal;
                    if (calculatedSignal == null) return true;
                    return !calculatedSignal.Scheme.SchemeIsCorrect;
                }

                return false;
            }            
        }

        public BindingList<SignalGenerationViewModel> GenerationSignals { get; set; }

        public CycleSignalType SelectedType { get; set; }

        public CycleSignalClass SelectedClass { get; set; }

        /// <summary>
        /// Must run before the commands or UpdateSource are used, since both dereference CzgConfig.
        /// </summary>
        public void OnInitialize(CzgConfig2 config)
        {
            CzgConfig = config;
            UpdateSource();
        }

        /// <summary>
        /// Created once on first access. The 160 limit counts every signal of the matching
        /// telesignalization kind in the whole config, not just the filtered list, and SelectedType
        /// chooses the calculated or the receiving kind.
        /// </summary>
        public IViewModelCommand AddTelealarmSignalCommand =>
            _addTelealarmSignalCommand ??
            (_addTelealarmSignalCommand = new ViewModelDelegateCommand()
            {
                EnabledDelegate = () =>
                {
                    if (SelectedType == CycleSignalType.Calculated)
                        return CzgConfig.SettlementCycle.SettlementCycleSignals.OfType<TelesignalizationCalculated>()
                                   .Count() < 160;
                    return CzgConfig.SettlementCycle.SettlementCycleSignals.OfType<TelesignalizationReceiving>()
                               .Count() < 160;
                },
                ExecuteDelegateParam = AddTelealarmSignalSetting
            });

        /// <summary>
        /// Shares AddTelealarmSignalSetting with the telealarm command, because the class/type pair
        /// arrives as the command parameter; the limit here is 480 telemeasurement signals of the
        /// chosen kind.
        /// </summary>
        public IViewModelCommand AddMeasuringSignalCommand =>
            _addMeasuringSignalCommand ??
            (_addMeasuringSignalCommand = new ViewModelDelegateCommand()
            {
                EnabledDelegate = () =>
                {
                    if (SelectedType == CycleSignalType.Calculated)
                        return CzgConfig.SettlementCycle.SettlementCycleSignals.OfType<TelemeasurementCalculated>()
                                   .Count() < 480;
                    return CzgConfig.SettlementCycle.SettlementCycleSignals.OfType<TelemeasurementReceiving>()
                               .Count() < 480;
                },
                ExecuteDelegateParam = AddTelealarmSignalSetting
            });

        public IViewModelCommand RemoveTelealarmSignalCommand =>
            _removeTelealarmSignalCommand ??
            (_removeTelealarmSignalCommand = new ViewModelDelegateCommand()
            {
                EnabledDelegate = () =>
                {                    
                    return SelectedCycleSignals.Count > 0;
                },
                ExecuteDelegate = RemoveTelealarmSignalSetting
            });

        public IViewModelCommand MoveUpTelealarmSignalCommand =>
            _moveUpTelealarmSignalCommand ??
            (_moveUpTelealarmSignalCommand = new ViewModelDelegateCommand()
            {
                EnabledDelegate = () =>
                {
                    // Moving up is disabled when the list is empty or when the first item is
                    // selected, since that item has no slot above it.
                    var firstSettingItem=CycleSignals.FirstOrDefault();
                    return (firstSettingItem!=null &&
                            SelectedCycleSignals.Count > 0 &&
                            !SelectedCycleSignals.Contains(firstSettingItem));
                },
                ExecuteDelegate = MoveUpTelealarmSignal                
            });

        public IViewModelCommand MoveDownTelealarmSignalCommand =>
            _moveDownTelealarmSignalCommand ??
            (_moveDownTelealarmSignalCommand = new ViewModelDelegateCommand()
            {
                EnabledDelegate = () =>
                {
                    // This mirrors the move-up check: moving down is disabled when the list is
                    // empty or when the last item is selected.
                    var lastSettingItem = CycleSignals.LastOrDefault();
                    return (lastSettingItem != null &&
                            SelectedCycleSignals.Count > 0 &&
                            !SelectedCycleSignals.Contains(lastSettingItem));
                },
                ExecuteDelegate = MoveDownTelealarmSignal
            });
        
        /// <summary>
        /// The selected and current signals are captured as underlying signal objects before the
        /// rebuild, because UpdateSource replaces every item view model and the old references go
        /// stale.
        /// </summary>
        private void MoveUpTelealarmSignal()
        {            
            var selected=SelectedCycleSignals.Select(x => x.SettlementCycleSignal).ToList();
            var current = CurrentCycleSignal.SettlementCycleSignal;
            ExecuteCommand(new CzgCommand(Resources.CycleSignalViewModel_Moving_the_signal, () =>
            {
                // Ascending order makes a selected block shift as a unit. Selected items at 3 and
                // 4 move to 2, then to 3. In descending order, 4 would move to 3 and push 3 down,
                // and moving that item back up would undo the step.
                foreach (var item in SelectedCycleSignals.OrderBy(x => x.Index))
                {
                    CzgConfig.SettlementCycle.SettlementCycleSignals
                        .MoveTo(item.SettlementCycleSignal.Index - 1, item.SettlementCycleSignal);
                }
            }));

            UpdateSource();
            SelectedCycleSignals = CycleSignals.Where(x => selected.Contains(x.SettlementCycleSignal)).ToList();
            CurrentCycleSignal = CycleSignals.FirstOrDefault(x => x.SettlementCycleSignal==current);

            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        private void MoveDownTelealarmSignal()
        {
            var selected = SelectedCycleSignals.Select(x => x.SettlementCycleSignal).ToList();
            var current = CurrentCycleSignal.SettlementCycleSignal;
            ExecuteCommand(new CzgCommand(Resources.CycleSignalViewModel_Moving_the_signal, () =>
            {
                // Descending order is the mirror of moving up: the lowest selected item moves
                // first, so adjacent selected items do not swap with each other.
                foreach (var item in SelectedCycleSignals.OrderByDescending(x => x.Index))
                {
                    CzgConfig.SettlementCycle.SettlementCycleSignals
                        .MoveTo(item.SettlementCycleSignal.Index + 1, item.SettlementCycleSignal);
                }
            }));

            UpdateSource();
            SelectedCycleSignals = CycleSignals.Where(x => selected.Contains(x.SettlementCycleSignal)).ToList();
            CurrentCycleSignal = CycleSignals.FirstOrDefault(x => x.SettlementCycleSignal == current);

            SelectionChanged?.Invoke(this, EventArgs.Empty);
            
        }

        /// <summary>
        /// A parameter that is not a class/type KeyValuePair is ignored without doing anything.
        /// Calculated signals also receive an initial scheme and output through AddOutElement
        /// inside the same command.
        /// </summary>
        private void AddTelealarmSignalSetting(object param)
        {                        
            if(!(param is KeyValuePair<CycleSignalClass, CycleSignalType> keyValuePair)) return;            
            ExecuteCommand(new CzgCommand(Resources.CycleSignalViewModel_Adding_a_signal, () =>
            {
                var signal=CzgConfig.SettlementCycle.SettlementCycleSignals.Add(keyValuePair.Key, keyValuePair.Value);
                if (signal is CalculatedSettlementSignal calculatedSignal)
                    AddOutElement(calculatedSignal);                
            }));
           
            // The current item may be null here, so it is read with ?. and stays null after the
            // rebuild.
            var selected = SelectedCycleSignals.Select(x => x.SettlementCycleSignal).ToList();
            var current = CurrentCycleSignal?.SettlementCycleSignal;
            UpdateSource();
            SelectedCycleSignals = CycleSignals.Where(x => selected.Contains(x.SettlementCycleSignal)).ToList();
            CurrentCycleSignal = current == null ? null : CycleSignals.FirstOrDefault(x => x.SettlementCycleSignal == current);
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Picks the first library InOutElement that has the Out flag, is of type LLIn and whose
        /// connector type is AfterRange for signalization or React otherwise. If no such element is
        /// found, or cloning fails, the signal gets neither a scheme nor an output.
        /// </summary>
        private void AddOutElement(CalculatedSettlementSignal signal)
        {            
            SchemeSignalType outType = signal.SignalClass == CycleSignalClass.Signalization ? SchemeSignalType.AfterRange : SchemeSignalType.React;
            var sourceElement = CzgDocumentBase.LogicLibrary.AllLibraryElements.OfType<InOutElement>().FirstOrDefault(x => x.Belonging.HasFlag(LogicType.Out) && x.CommonElementType == CommonElementType.LLIn && x.Connector.SignalType == outType);
            if (sourceElement == null) return;
            var outElement = Commons.CloneElement(sourceElement);
            if (outElement == null) return;            
            outElement.MoveTo(350, 150);
            signal.Scheme = new CalculationBlockDataFrame(new List<LogicSchemeElement>() { outElement });
            // Marked incorrect from the start, which keeps ControlParamsCollapsed true for the new
            // signal.
            signal.Scheme.SchemeIsCorrect = false;
            
            // Signalization signals get a DI output and all other classes a DR output, described
            // with the signal's name.
            LogicSignalType type = signal.SignalClass == CycleSignalClass.Signalization ? LogicSignalType.DI : LogicSignalType.DR;            
            var logicOutput = new CzgSlowLogicOutputItem(true, type);
            logicOutput.Description = signal.Name;
            signal.SlowLogicOutput = logicOutput;            
            // Runs last, once the signal carries its new output item.
            CzgConfig.SlowLogicOutputs.SyncSubschemesOutputs();
        }

        /// <summary>
        /// Clears the selection and the current item after removal, since the removed items are not
        /// in the rebuilt list.
        /// </summary>
        private void RemoveTelealarmSignalSetting()
        {
            ExecuteCommand(new CzgCommand(Resources.CycleSignalViewModel_RRemoving_a_signal, () =>
            {
                foreach (var item in SelectedCycleSignals)
                {
                    CzgConfig.SettlementCycle.SettlementCycleSignals.Remove(item.SettlementCycleSignal);
                }
            }));
                       
            UpdateSource();
            SelectedCycleSignals.Clear();
            CurrentCycleSignal = null;
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }        

        /// <summary>
        /// Creates one SignalGenerationViewModel for each key of SettlementCycleSignal.SignalsOrder
        /// and registers it as a child.
        /// </summary>
        public CycleSignalViewModel()
            : base()
        {
            CycleSignals=new BindingList<CycleSignalItemViewModel>();
            SelectedCycleSignals=new List<CycleSignalItemViewModel>();

            GenerationSignals = new BindingList<SignalGenerationViewModel>();
            foreach (var type in SettlementCycleSignal.SignalsOrder.Keys)
            {
                var generationSignalViewModel = new SignalGenerationViewModel(type);
                AddChildren(generationSignalViewModel);
                GenerationSignals.Add(generationSignalViewModel);
            }                                   
        }

        public override void Update()
        {
            base.Update();
            UpdateSource();
        }

        /// <summary>
        /// List-change events are suspended while the list is rebuilt, then a single ResetBindings
        /// refreshes bound views. Old items are detached by clearing their CzgConfig. New items are
        /// created in config order only for signals that match SelectedType and SelectedClass.
        /// </summary>
        protected void UpdateSource()
        {
            CycleSignals.RaiseListChangedEvents = false;
            foreach (var signal in CycleSignals.ToList())
            {
                signal.CzgConfig = null;
                CycleSignals.Remove(signal);
            }
            foreach (var signal in CzgConfig.SettlementCycle.SettlementCycleSignals)
            {
                if (signal.SignalType == SelectedType && signal.SignalClass == SelectedClass)
                {
                    var item = new CycleSignalItemViewModel(signal);
                    item.CzgConfig = CzgConfig;
                    item.CommandManager = CommandManager;                    
                    CycleSignals.Add(item);
                }
            }
            CycleSignals.RaiseListChangedEvents = true;
            CycleSignals.ResetBindings();
        }        

        /// <summary>
        /// Does nothing if the type is unchanged. Otherwise the selection is cleared before the
        /// rebuild, because the old items will disappear.
        /// </summary>
        public void SelectSignalTypes(CycleSignalType type)
        {
            if (SelectedType == type) return;
            SelectedCycleSignals.Clear();
            CurrentCycleSignal = null;
            SelectedType = type;
            UpdateSource();            
            SelectionChanged?.Invoke(this, EventArgs.Empty);
        }

        /// <summary>
        /// Points every generation view model at the current signal and enables only the ones whose
        /// type the signal requires. With no current signal it returns early, but the finally block
        /// still restores events and resets bindings.
        /// </summary>
        public void UpdateSignalGeneration()
        {            
            GenerationSignals.RaiseListChangedEvents = false;
            try
            {
                var cycleSignal = CurrentCycleSignal?.SettlementCycleSignal;
                if (cycleSignal == null) return;
                var requiredSignalTypes = cycleSignal.GetRequiredSettlementCycleSignalsTypes();
                foreach (var signalGeneration in GenerationSignals)
                {
                    signalGeneration.CycleSignal = cycleSignal;
                    signalGeneration.Enabled = requiredSignalTypes.Contains(signalGeneration.SignalType);
                }
            }
            finally
            {
                GenerationSignals.RaiseListChangedEvents = true;
                GenerationSignals.ResetBindings();
            }                                    
        }
    }
}
