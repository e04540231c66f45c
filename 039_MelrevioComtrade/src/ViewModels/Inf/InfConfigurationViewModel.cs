/*
 * Keeps the view models for one configuration in step with it: a list of equipment view models
 * mirroring Config.EquipmentList and a list of per-imos setting view models built from
 * Config.Matrix.ImosList. Update(config) stores the configuration and Initialize rebuilds both
 * lists, hooks the equipment list's added, removed and swapped events, and selects the first
 * equipment. CreateNew, DeleteSelection and the swap methods change only Config.EquipmentList,
 * through the command manager when there is one. The visible list then follows through those event
 * handlers. A command manager is kept only when isWpfApp is false.
 */
namespace Melrevio.Comtrade.ViewModels.Inf
{
    using Base;
    using CZGLib.CZG2;
    using CzgServices.TransactionService;
    using Properties;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.ComponentModel;

    public class InfConfigurationViewModel : ObservableObject, IEquipmentConfiguration<InfElectricalEquipmentViewModel>
    {
        private InfElectricalEquipmentViewModel _selectedEquipment;
        /// <summary>
        /// Assigned only in the non-WPF branch of the constructor, so in WPF mode it stays null.
        /// Edits then go straight to the configuration, and child view models receive null.
        /// </summary>
        private readonly CzgCommandManager _commandManager;

        public InfConfigurationViewModel(bool isWpfApp = true, CzgCommandManager commandManager = null)
        {
            // WPF mode gets ObservableCollection instances and other callers get BindingList
            // instances. Both are exposed only as IList.
            if (isWpfApp)
            {
                ElectricalEquipments = new System.Collections.ObjectModel.ObservableCollection<InfElectricalEquipmentViewModel>();
                EquipmentImosSettingViewModels = new System.Collections.ObjectModel.ObservableCollection<EquipmentImosSettingViewModel>();
            }
            else
            {
                _commandManager = commandManager;
                ElectricalEquipments = new BindingList<InfElectricalEquipmentViewModel>();
                EquipmentImosSettingViewModels = new BindingList<EquipmentImosSettingViewModel>();
            }
        }

        /// <summary>
        /// Both events start with an empty handler, so they can be raised without a null check.
        /// </summary>
        public event EventHandler<SelectedEquipmentEventArgs> SelectedEquipmentChanged = (a, c) => { };
        public event EventHandler<SelectedEquipmentEventArgs> AfterSelectedEquipmentChanged = (a, c) => { };

        public IList<InfElectricalEquipmentViewModel> ElectricalEquipments { get; set; }

        public InfElectricalEquipmentViewModel SelectedEquipment
        {
            get
            {
                return _selectedEquipment;
            }
            set
            {
                // The field is stored before any event fires, so every listener reads the new
                // value. The order is SelectedEquipmentChanged, then PropertyChanged, then
                // AfterSelectedEquipmentChanged. Nothing compares against the old value, so
                // assigning the same item raises all three again.
                _selectedEquipment = value;
                RaiseSelectedEquipmentChanged(value);
                RaisePropertyChanged("SelectedEquipment");
                RaiseAfterSelectedEquipmentChanged(value);
            }
        }

        public IList<EquipmentImosSettingViewModel> EquipmentImosSettingViewModels { get; set; }

        public CzgConfig2 Config { get; set; }

        /// <summary>
        /// Config must not be null here, because it is dereferenced at once. The selection is set
        /// to null and then to the first item, so listeners see two changes per call. With an empty
        /// list, both changes are null.
        /// </summary>
        private void Initialize(CzgConfig2 config)
        {
            RefreshEquipments(config);
            RefreshEquipmentsSettings(config);
            SelectedEquipment = null;
            // Each handler is removed before it is added. This leaves one subscription per event
            // on this config, however often Update is called with it.
            config.EquipmentList.EquipmentAdded -= OnEquipmentAdded;
            config.EquipmentList.EquipmentAdded += OnEquipmentAdded;
            config.EquipmentList.EquipmentRemoved -= OnEquipmentRemoved;
            config.EquipmentList.EquipmentRemoved += OnEquipmentRemoved;
            config.EquipmentList.EquipmentsSwaped -= OnEquipmentSwaped;
            config.EquipmentList.EquipmentsSwaped += OnEquipmentSwaped;
            SelectedEquipment = ElectricalEquipments.FirstOrDefault();
        }

        private void OnEquipmentAdded(object sender, CZGLib.CZG.CzgElementEventArgs<CZGLib.CZG2.Comtrade.Equipment> e)
        {
            if (e == null) throw new ArgumentNullException("e");
            if (e.Element == null) throw new ArgumentNullException("Element");
            // Without a stored Config the event is ignored, and the new equipment gets no view
            // model.
            if (Config == null) return;
            // The new view model is appended at the end and is given the shared list itself.
            ElectricalEquipments.Add(new InfElectricalEquipmentViewModel(e.Element, Config, ElectricalEquipments, _commandManager));
        }

        private void OnEquipmentRemoved(object sender, CZGLib.CZG.CzgElementEventArgs<CZGLib.CZG2.Comtrade.Equipment> e)
        {
            if (e == null) throw new ArgumentNullException("e");
            if (e.Element == null) throw new ArgumentNullException("Element");
            if (Config == null) return;
            // The view model is found by comparing its Equipment with the event's element using
            // ==. If no view model matches, nothing happens.
            var item = ElectricalEquipments.FirstOrDefault(equipment => equipment.Equipment == e.Element);
            if (item != null) RemoveEquipmentViewModel(item);
        }

        private void OnEquipmentSwaped(object sender, CZGLib.CZG2.Comtrade.EquipmentSwapedEventArgs e)
        {
            if (e == null) throw new ArgumentNullException("e");
            // The model has already swapped its equipments, so this only mirrors that swap in the
            // visible list.
            Swap(e.IndexA, e.IndexB);
        }

        public void RefreshEquipments(CzgConfig2 config)
        {
            ElectricalEquipments.Clear();
            // The list is rebuilt in config order, and the selection is left as it was.
            foreach (var equipment in config.EquipmentList) ElectricalEquipments.Add(new InfElectricalEquipmentViewModel(equipment, config, ElectricalEquipments, _commandManager));
        }

        private void RefreshEquipmentsSettings(CzgConfig2 config)
        {
            EquipmentImosSettingViewModels.Clear();
            // Walks every imos of the matrix and creates a setting for any imos that has none. The
            // missing setting is inserted into the configuration at imos.Index, so this mutates
            // the config. For example, if the setting for the imos with Index 1 is missing, it is
            // inserted at position 1 and the entry previously there moves to 2.
            foreach (var imos in config.Matrix.ImosList)
            {
                var equipmentImosSetting = config.InfEquipmentImosSettingList.FirstOrDefault(e => e.Imos == imos);
                if (equipmentImosSetting == null)
                {
                    equipmentImosSetting = new CZGLib.CZG2.Inf.EquipmentImosSetting(config.InfEquipmentImosSettingList, imos);
                    config.InfEquipmentImosSettingList.Insert(imos.Index, equipmentImosSetting);
                }

                var equipmentImosSettingViewModel = new EquipmentImosSettingViewModel(equipmentImosSetting, this, _commandManager);
                equipmentImosSettingViewModel.ImosPropertyChanged -= EquipmentImosSettingViewModel_InfPropertyChanged;
                equipmentImosSettingViewModel.ImosPropertyChanged += EquipmentImosSettingViewModel_InfPropertyChanged;
                EquipmentImosSettingViewModels.Add(equipmentImosSettingViewModel);
            }
        }

        private void EquipmentImosSettingViewModel_InfPropertyChanged(object sender, PropertyChangedEventArgs o)
        {
            // Runs only while an equipment is selected. A setting with any cells is assigned to
            // the selected equipment, and one without cells has its owner and equipment cleared.
            if (sender is EquipmentImosSettingViewModel evm && SelectedEquipment!=null)
            {
                evm.EquipmentOwner = evm.AnyCells ? SelectedEquipment : null;
                evm.Equipment = evm.AnyCells ? SelectedEquipment.Equipment : null;
            }
        }

        public void Update()
        {
            // Relies on Config having been set earlier, through Update(config).
            Initialize(Config);
        }

        public void Update(CzgConfig2 config)
        {
            Config = config;
            Initialize(config);
        }

        public void CreateNew()
        {
            // Adds a blank Equipment to the configuration, wrapped in a CzgCommand when a command
            // manager exists. Its view model appears through OnEquipmentAdded.
            if (_commandManager != null) _commandManager.Execute(
                new CzgCommand(
                    Resources.AddNewEquipment,
                    () => Config.EquipmentList.Add(new CZGLib.CZG2.Comtrade.Equipment())));
            else
                Config.EquipmentList.Add(new CZGLib.CZG2.Comtrade.Equipment());

        }

        private void DeleteInternal(InfElectricalEquipmentViewModel electricalEquipmentViewModel)
        {
            // If the view model or Config is null, nothing is removed, but the config-changed
            // notification and the reselection below still run. Removing the view model itself is
            // left to OnEquipmentRemoved.
            if (electricalEquipmentViewModel != null && Config != null)
            {
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(
                        Resources.RemoveEquipment,
                        () => Config.EquipmentList.Remove(electricalEquipmentViewModel.Equipment)));
                else
                    Config.EquipmentList.Remove(electricalEquipmentViewModel.Equipment);

            }

            Config?.OnConfigChanged?.Invoke(this, EventArgs.Empty);

            // The first remaining equipment becomes the selection, or null if the list is empty.
            SelectedEquipment = ElectricalEquipments.FirstOrDefault();
        }

        private void RemoveEquipmentViewModel(InfElectricalEquipmentViewModel infElectricalEquipmentViewModel)
        {
            // Settings owned by the removed equipment have their values cleared and lose their
            // owner. Every remaining view model then recomputes its index, because positions after
            // the removed item have shifted.
            ElectricalEquipments.Remove(infElectricalEquipmentViewModel);
            List<EquipmentImosSettingViewModel> equipmentImosSettingsToRemove =
                EquipmentImosSettingViewModels.Where(i => i.EquipmentOwner == infElectricalEquipmentViewModel).ToList();
            foreach (EquipmentImosSettingViewModel eq in equipmentImosSettingsToRemove)
            {
                eq.ClearValues();
                eq.EquipmentOwner = null;

            }
            foreach (InfElectricalEquipmentViewModel ee in ElectricalEquipments)
            {
                ee.InvalidateIndex();
            }
        }

        public void DeleteSelection()
        {
            DeleteInternal(SelectedEquipment);
        }

        private void Swap(int indexA, int indexB)
        {
            if (indexA >= 0 && indexA <= ElectricalEquipments.Count && indexB <= ElectricalEquipments.Count && indexB >= 0)
            {
                // Exchanges the two entries in place and then has both recompute their index.
                var temp = ElectricalEquipments[indexA];
                ElectricalEquipments[indexA] = ElectricalEquipments[indexB];
                ElectricalEquipments[indexB] = temp;
                ElectricalEquipments[indexA].InvalidateIndex();
                ElectricalEquipments[indexB].InvalidateIndex();
            }
        }

        private void SwapCzgEquipments(int indexA, int indexB, string description)
        {
            if (indexA >= 0 && indexA <= ElectricalEquipments.Count && indexB <= ElectricalEquipments.Count && indexB >= 0)
            {
                // Only the configuration's list is swapped here. The visible list follows when its
                // EquipmentsSwaped event reaches OnEquipmentSwaped.
                if (this._commandManager != null)
                    _commandManager.Execute(new CzgCommand(
                        description,
                        () => { Config?.EquipmentList.Swap(indexA, indexB); }));
                else Config?.EquipmentList.Swap(indexA, indexB);
            }

        }

        public void SwapWithNext()
        {
            // Treats Index - 1 as the selected item's list position and swaps it with the
            // following one. The guard returns when Index is below 1 or is at least Count, that
            // is, for the last item. For example, Index 2 with Count 4 swaps positions 1 and 2.
            if (SelectedEquipment.Index - 1 < 0 ||  SelectedEquipment.Index >= ElectricalEquipments.Count) return;
            int indexA = (SelectedEquipment.Index - 1) < 0 ? ElectricalEquipments.Count -1 : SelectedEquipment.Index - 1;
            int indexB = (SelectedEquipment.Index) >= ElectricalEquipments.Count ? 0 : SelectedEquipment.Index;
            SwapCzgEquipments(indexA, indexB, Resources.EquipmentMoveDown);
        }

        public void SwapWithPrevious()
        {
            // Requires Index of at least 2 and swaps position Index - 1 with the one before it.
            // For example, Index 3 swaps positions 2 and 1.
            if (SelectedEquipment.Index - 1 < 0 || SelectedEquipment.Index-2< 0) return;
            int indexA = (SelectedEquipment.Index - 1) < 0 ? ElectricalEquipments.Count -1 : SelectedEquipment.Index - 1;
            int indexB = (SelectedEquipment.Index - 2) < 0 ? ElectricalEquipments.Count -1 : SelectedEquipment.Index - 2;
            SwapCzgEquipments(indexA, indexB, Resources.EquipmentMoveUp);
        }

        /// <summary>
        /// Unlike RefreshEquipmentsSettings, this builds the settings first and then refills the
        /// existing collection, so bound views see the change.
        /// </summary>
        public void UpdateImosSettings()
        {
            // Throws when Config is missing instead of returning quietly.
            if (Config == null) throw new NullReferenceException("Config");
            var evms = new List<EquipmentImosSettingViewModel>();
            foreach (var imos in Config.Matrix.ImosList)
            {
                // Existing settings are matched here with Equals, not ==. Missing settings are
                // inserted into the configuration at imos.Index, as in RefreshEquipmentsSettings.
                var s = Config.InfEquipmentImosSettingList.FirstOrDefault(e => e.Imos.Equals(imos));
                if (s == null)
                {
                    s = new CZGLib.CZG2.Inf.EquipmentImosSetting(Config.InfEquipmentImosSettingList, imos);
                    Config.InfEquipmentImosSettingList.Insert(imos.Index, s);
                }

                var evm = new EquipmentImosSettingViewModel(s, this, _commandManager);
                evm.ImosPropertyChanged -= EquipmentImosSettingViewModel_InfPropertyChanged;
                evm.ImosPropertyChanged += EquipmentImosSettingViewModel_InfPropertyChanged;
                evms.Add(evm);
            }

            EquipmentImosSettingViewModels.Clear();
            foreach (var evm in evms)
                EquipmentImosSettingViewModels.Add(evm);
        }

        /// <summary>
        /// Takes the base view model type, and the event args store it as that type.
        /// </summary>
        protected void RaiseSelectedEquipmentChanged(ElectricalEquipmentViewModel equipmentViewModel)
        {
            SelectedEquipmentChanged(this, new SelectedEquipmentEventArgs(equipmentViewModel));
        }
        protected void RaiseAfterSelectedEquipmentChanged(InfElectricalEquipmentViewModel equipmentViewModel)
        {
            AfterSelectedEquipmentChanged(this, new SelectedEquipmentEventArgs(equipmentViewModel));
        }
    }

    /// <summary>
    /// Carries the newly selected equipment view model to selection listeners. The view model is
    /// null when the selection has been cleared.
    /// </summary>
    public class SelectedEquipmentEventArgs : EventArgs
    {
        public ElectricalEquipmentViewModel EquipmentViewModel { get; private set; }
        public SelectedEquipmentEventArgs(ElectricalEquipmentViewModel equipmentViewModel)
        {
            EquipmentViewModel = equipmentViewModel;
        }
    }
}
