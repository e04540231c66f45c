/*
 * Keeps a list of HDR equipment view models and a list of imos setting view models in step with a
 * CzgConfig2. Update loads both lists from the config and subscribes to the config's equipment
 * add, remove and swap events. User actions such as CreateNew, DeleteSelection and the swap
 * methods change only the config, and the event handlers then change the view model lists. When a
 * command manager is kept, each config change runs through it as a named CzgCommand. Selection
 * changes raise one event before the PropertyChanged notification and one after it.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.Comtrade.ViewModels.Hdr;
using Melrevio.CzgServices.TransactionService;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Comtrade;
using Melrevio.CZGLib.CZG2.Hdr;

namespace Melrevio.Comtrade.ViewModels.Hdr
{
    public class HdrConfigurationViewModel : ObservableObject, IEquipmentConfiguration<HdrElectricalEquipmentViewModel>
    {
        /// <summary>
        /// An ObservableCollection in WPF mode or a BindingList otherwise. Entries are built in the
        /// config's equipment order and swapped to match it.
        /// </summary>
        public IList<HdrElectricalEquipmentViewModel> ElectricalEquipments { get; set; }

        private HdrElectricalEquipmentViewModel _selectedEquipment;

        public HdrElectricalEquipmentViewModel SelectedEquipment
        {
            get { return _selectedEquipment; }
            set
            {
                // SelectedEquipmentChanged fires after the field is set but before
                // PropertyChanged, and AfterSelectedEquipmentChanged fires last, so handlers can
                // run either before or after bound views update.
                _selectedEquipment = value;
                RaiseSelectedEquipmentChanged(value);
                RaisePropertyChanged("SelectedEquipment");
                RaiseAfterSelectedEquipmentChanged(value);
            }
        }
        public IList<EquipmentImosSettingViewModel> EquipmentImosSettingViewModels { get; set; }

        public CzgConfig2 Config { get; set; }
        private readonly CzgCommandManager _commandManager;

        public event EventHandler<SelectedEquipmentEventArgs> SelectedEquipmentChanged = (a, c) => { };
        public event EventHandler<SelectedEquipmentEventArgs> AfterSelectedEquipmentChanged = (a, c) => { };

        public HdrConfigurationViewModel(bool isWpfApp = true, CzgCommandManager commandManager = null)
        {
            // Only the non-WPF path stores the command manager, so in WPF mode every edit goes
            // straight to the config.
            if (isWpfApp)
            {
                ElectricalEquipments = new ObservableCollection<HdrElectricalEquipmentViewModel>();
                EquipmentImosSettingViewModels = new ObservableCollection<EquipmentImosSettingViewModel>();
            }
            else
            {
                _commandManager = commandManager;
                ElectricalEquipments = new BindingList<HdrElectricalEquipmentViewModel>();
                EquipmentImosSettingViewModels = new BindingList<EquipmentImosSettingViewModel>();
            }
        }

        private void Initialize(CzgConfig2 config)
        {
            RefreshEquipments(config);
            RefreshEquipmentsSettings(config);

            // The old selection points at a view model that RefreshEquipments discarded, so it is
            // cleared, and listeners see a null selection, before the first new entry is chosen.
            SelectedEquipment = null;

            // Each handler is removed before it is added, so calling Update again on the same
            // config does not subscribe twice.
            config.EquipmentList.EquipmentAdded -= OnEquipmentAdded;
            config.EquipmentList.EquipmentAdded += OnEquipmentAdded;
            config.EquipmentList.EquipmentRemoved -= OnEquipmentRemoved;
            config.EquipmentList.EquipmentRemoved += OnEquipmentRemoved;
            config.EquipmentList.EquipmentsSwaped -= OnEquipmentSwaped;
            config.EquipmentList.EquipmentsSwaped += OnEquipmentSwaped;

            SelectedEquipment = ElectricalEquipments.FirstOrDefault();
        }

        private void OnEquipmentAdded(object sender, CzgElementEventArgs<Equipment> e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (e.Element == null)
                throw new ArgumentNullException("Element");

            // Events that arrive before Update has set Config are ignored.
            if (Config == null)
                return;
            ElectricalEquipments.Add(new HdrElectricalEquipmentViewModel(e.Element, Config, ElectricalEquipments, _commandManager));
        }
        private void OnEquipmentRemoved(object sender, CzgElementEventArgs<Equipment> e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            if (e.Element == null)
                throw new ArgumentNullException("Element");

            if (Config == null)
                return;

            // Matching is by reference to the removed Equipment. An element with no view model is
            // ignored.
            var equipmentViewModel = ElectricalEquipments.FirstOrDefault(equipment => equipment.Equipment == e.Element);
            if (equipmentViewModel != null)
                RemoveEquipmentViewModel(equipmentViewModel);
        }
        private void OnEquipmentSwaped(object sender, EquipmentSwapedEventArgs e)
        {
            if (e == null)
                throw new ArgumentNullException("e");
            Swap(e.IndexA, e.IndexB);
        }

        public void RefreshEquipments(CzgConfig2 config)
        {
            // Rebuilds from scratch: all old view models are dropped, and one new view model is
            // made per equipment, in list order.
            ElectricalEquipments.Clear();
            foreach (Equipment equipment in config.EquipmentList)
                ElectricalEquipments.Add(new HdrElectricalEquipmentViewModel(equipment, config, ElectricalEquipments, _commandManager));
        }
        private void RefreshEquipmentsSettings(CzgConfig2 config)
        {
            EquipmentImosSettingViewModels.Clear();
            foreach (var imos in config.Matrix.ImosList)
            {
                // An imos with no saved setting gets a new one, inserted at the imos's Index so
                // the settings follow imos order. For example, an imos with Index 2 goes to
                // position 2.
                EquipmentImosSetting setting = config.HdrEquipmentImosSettingList.FirstOrDefault(e => e.Imos == imos);
                if (setting == null)
                {
                    setting = new EquipmentImosSetting(config.HdrEquipmentImosSettingList, imos);
                    config.HdrEquipmentImosSettingList.Insert(imos.Index, setting);
                }

                EquipmentImosSettingViewModel settingViewModel = new EquipmentImosSettingViewModel(setting, this, _commandManager);
                settingViewModel.ImosPropertyChanged -= EquipmentImosSettingViewModelImosPropertyChanged;
                settingViewModel.ImosPropertyChanged += EquipmentImosSettingViewModelImosPropertyChanged;

                EquipmentImosSettingViewModels.Add(settingViewModel);
            }
        }

        /// <summary>
        /// Same rebuild as RefreshEquipmentsSettings, but it builds the settings first and then
        /// refills the existing collection, so bound views see the change.
        /// </summary>
        public void UpdateImosSettings()
        {
            // Unlike Update, this requires Config to be set already and throws when it is not.
            if (Config == null)
                throw new NullReferenceException("Config");

            List<EquipmentImosSettingViewModel> settings = new List<EquipmentImosSettingViewModel>();

            foreach (var imos in Config.Matrix.ImosList)
            {
                // Matches with Equals, not with the == used in RefreshEquipmentsSettings.
                EquipmentImosSetting setting = Config.HdrEquipmentImosSettingList.FirstOrDefault(s => s.Imos.Equals(imos));
                if (setting == null)
                {
                    setting = new EquipmentImosSetting(Config.HdrEquipmentImosSettingList, imos);
                    Config.HdrEquipmentImosSettingList.Insert(imos.Index, setting);
                }

                EquipmentImosSettingViewModel settingViewModel = new EquipmentImosSettingViewModel(setting, this, _commandManager);
                settingViewModel.ImosPropertyChanged -= EquipmentImosSettingViewModelImosPropertyChanged;
                settingViewModel.ImosPropertyChanged += EquipmentImosSettingViewModelImosPropertyChanged;

                settings.Add(settingViewModel);
            }
            EquipmentImosSettingViewModels.Clear();
            foreach (var settingViewModel in settings)
                EquipmentImosSettingViewModels.Add(settingViewModel);
        }

        private void EquipmentImosSettingViewModelImosPropertyChanged(object sender, PropertyChangedEventArgs o)
        {
            // When an imos setting changes, a setting that now has any cells is assigned to the
            // selected equipment, and one with no cells is released. With no selection, nothing
            // changes.
            EquipmentImosSettingViewModel vm = sender as EquipmentImosSettingViewModel;
            if (vm != null && SelectedEquipment != null)
            {
                vm.EquipmentOwner = vm.AnyCells() ? SelectedEquipment : null;
                vm.Equipment = vm.AnyCells() ? SelectedEquipment.Equipment : null;
            }
        }

        public void Update()
        {
            // Reloads from the Config already set. Config must be non-null, because Initialize
            // reads its lists.
            Initialize(Config);
        }
        public void Update(CzgConfig2 config)
        {
            // Config is set before Initialize because the event handlers and later edits read the
            // property, not the argument.
            Config = config;
            Initialize(config);
        }

        public void CreateNew()
        {
            // No view model is made here. ElectricalEquipments gains one only through
            // OnEquipmentAdded, which handles the list's EquipmentAdded event.
            if (_commandManager != null)
#pragma warning disable 612
                _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.AddNewEquipment, () => Config.EquipmentList.Add(new Equipment())));
            else
                Config.EquipmentList.Add(new Equipment());
#pragma warning restore 612
        }

        private void DeleteInternal(HdrElectricalEquipmentViewModel hdrElectricalEquipmentViewModel)
        {
            // A null selection or a missing config turns the delete into a no-op.
            if (hdrElectricalEquipmentViewModel == null || Config == null)
                return;

#pragma warning disable 612
            // As with CreateNew, this changes only the config. ElectricalEquipments is changed
            // only in OnEquipmentRemoved.
            if (_commandManager != null)
                _commandManager.Execute(new CzgCommand(Melrevio.Comtrade.Properties.Resources.RemoveEquipment, () => Config.EquipmentList.Remove(hdrElectricalEquipmentViewModel.Equipment)));
            else
                Config.EquipmentList.Remove(hdrElectricalEquipmentViewModel.Equipment);
#pragma warning restore 612
            // Next the config's change callback runs, if set. Then the first entry of
            // ElectricalEquipments becomes selected, or null when the list is empty.
            Config?.OnConfigChanged?.Invoke(this, EventArgs.Empty);
            SelectedEquipment = ElectricalEquipments.FirstOrDefault();
        }
        private void RemoveEquipmentViewModel(HdrElectricalEquipmentViewModel hdrElectricalEquipmentViewModel)
        {
            ElectricalEquipments.Remove(hdrElectricalEquipmentViewModel);
            // Imos settings owned by the removed equipment lose their values and their owner, so
            // no setting refers to an equipment that is gone.
            var imosSettings = EquipmentImosSettingViewModels.Where(i => i.EquipmentOwner == hdrElectricalEquipmentViewModel).ToList();
            foreach (var equipmentImosSettingViewModel in imosSettings)
            {
                equipmentImosSettingViewModel.ClearValues();
                equipmentImosSettingViewModel.EquipmentOwner = null;
            }

            // Every remaining view model gets InvalidateIndex, because a removal shifts the
            // positions of the entries after it.
            foreach (var electricalEquipment in ElectricalEquipments)
            {
                electricalEquipment.InvalidateIndex();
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
                // Swaps the two view models in place and invalidates only those two indexes,
                // because only they moved.
                var tmp = ElectricalEquipments[indexA];
                ElectricalEquipments[indexA] = ElectricalEquipments[indexB];
                ElectricalEquipments[indexB] = tmp;
                ElectricalEquipments[indexA].InvalidateIndex();
                ElectricalEquipments[indexB].InvalidateIndex();
                }
        }
        private void SwapCzgEquipments(int indexA, int indexB, string description)
        {
            if (indexA >= 0 && indexA <= ElectricalEquipments.Count && indexB <= ElectricalEquipments.Count && indexB >= 0)
            {
#pragma warning disable 612
                // The view model list is not touched here. It follows through OnEquipmentSwaped,
                // which handles the list's EquipmentsSwaped event, and the command carries the
                // given description.
                if (_commandManager != null)
                    _commandManager.Execute(new CzgCommand(description, () =>
                    {
                        Config?.EquipmentList.Swap(indexA, indexB);
                    }));
                else
                    Config?.EquipmentList.Swap(indexA, indexB);
#pragma warning restore 612
            }
        }

        public void SwapWithNext()
        {
            // Swaps positions Index - 1 and Index. For example, Index 2 with three equipments
            // swaps positions 1 and 2. An Index of 0, or one not below the count, does nothing.
            if (SelectedEquipment.Index -1 >= 0 && SelectedEquipment.Index < ElectricalEquipments.Count)
            {
                int i = SelectedEquipment.Index - 1 < 0 ? ElectricalEquipments.Count - 1 : SelectedEquipment.Index - 1;
                int j = SelectedEquipment.Index >= ElectricalEquipments.Count ? 0 : SelectedEquipment.Index;
                SwapCzgEquipments(i, j, Melrevio.Comtrade.Properties.Resources.EquipmentMoveDown);
            }
        }
        public void SwapWithPrevious()
        {
            // Swaps positions Index - 1 and Index - 2, so Index 3 swaps positions 2 and 1. An
            // Index below 2 does nothing.
            if(SelectedEquipment.Index - 1 >=0 && SelectedEquipment.Index - 2 >= 0)
            {
                int i = SelectedEquipment.Index - 1 < 0 ? ElectricalEquipments.Count - 1 : SelectedEquipment.Index - 1;
                int j = SelectedEquipment.Index - 2 < 0 ? ElectricalEquipments.Count - 1 : SelectedEquipment.Index - 2;
                SwapCzgEquipments(i, j, Melrevio.Comtrade.Properties.Resources.EquipmentMoveUp);
            }
        }

        protected void RaiseSelectedEquipmentChanged(HdrElectricalEquipmentViewModel equipmentViewModel)
        {
            SelectedEquipmentChanged(this, new SelectedEquipmentEventArgs(equipmentViewModel));
        }
        protected void RaiseAfterSelectedEquipmentChanged(HdrElectricalEquipmentViewModel equipmentViewModel)
        {
            AfterSelectedEquipmentChanged(this, new SelectedEquipmentEventArgs(equipmentViewModel));
        } 
    }

    /// <summary>
    /// Carries the newly selected equipment view model, which is null when the selection is
    /// cleared.
    /// </summary>
    public class SelectedEquipmentEventArgs : EventArgs
    {
        public HdrElectricalEquipmentViewModel EquipmentViewModel { get; private set; }

        public SelectedEquipmentEventArgs(HdrElectricalEquipmentViewModel equipmentViewModel)
        {
            EquipmentViewModel = equipmentViewModel;
        }
    }
}
