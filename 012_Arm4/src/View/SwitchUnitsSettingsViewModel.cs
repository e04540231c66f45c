/*
 * Presents a device's switch-control units for editing and keeps the option lists the editor
 * offers in step with the loaded configuration. OnUpdate takes a configuration and, in order,
 * derives version- and mode-dependent visibility flags, builds the option lists for types,
 * subtypes, resource types, interfaces, control models and signal sources, then rebuilds Units and
 * selects the first one. The move commands reorder units inside the shared
 * MainViewModel.T200Static configuration and then rebuild Units from it. The selection is tracked
 * in _selectedItem, and several derived flags are re-announced whenever it is set.
 */
namespace Arm4.View
{
    using Arm4.Model;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG.Matrix;
    using Melrevio.CZGLib.CZG.Switch;
    using Melrevio.CZGLib.CZG2;
    using Melrevio.CZGLib.CZG2.Matrix;
    using Melrevio.CZGLib.LZG;
    using Melrevio.CZGLib.LZG2;
    using Telerik.Windows.Controls;
    using ToolsAndServices;
    using System;
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Input;

    /// <summary>
    /// Модель отображения данных В.У. для настроек
    /// </summary>
    internal class SwitchUnitsSettingsViewModel : SwitchUnitsViewModel
    {
        #region Свойства

        public override SwitchControlViewModel SelectedItem
        {
            get
            {
                return _selectedItem;
            }
            set
            {
                // Null is accepted only once the current selection is no longer in Units. While it
                // is still listed, a null assignment is ignored and the old selection stays.
                if (value != null || !this.Units.Contains(_selectedItem))
                    _selectedItem = value;

                // These notifications are raised on every set, even an ignored one, because
                // IsParamsVisible and both move flags are computed from the selection.
                this.OnPropertyChanged("SelectedItem");
                this.OnPropertyChanged("IsParamsVisible");
                this.OnPropertyChanged("MoveUpIsEnabled");
                this.OnPropertyChanged("MoveDovnIsEnabled");
            }
        }

        /// <summary>
        /// Возможные значения режимов работы В.У.
        /// </summary>
        public List<KeyValuePair<SwitchControlType, string>> Types { get; private set; }
        
        /// <summary>
        /// Возможные значения подтипов В.У.
        /// </summary>
        public List<KeyValuePair<SwitchControlSubType, string>> SubTypes { get; private set; }

        /// <summary>
        /// Возможные значения типов аппаратных ресурсов
        /// </summary>
        public List<KeyValuePair<SwitchResourceType, string>> ResourceTypes { get; private set; }
        
        /// <summary>
        /// Список интерфейсов, на которых разрешено управление В.У.
        /// </summary>
        public List<KeyValuePair<int, string>> Interfaces { get; private set; }
        
        /// <summary>
        /// Можно ли отображать настройку подтипа В.У.
        /// </summary>
        public bool IsSubTypeVisible { get; private set; }
        
        /// <summary>
        /// Можно ли отображать настройку программных протоколов
        /// </summary>
        public bool IsProgramProtocolVisible { get; private set; }
        
        /// <summary>
        /// Можно ли показывать интерфейсы, на которых разрешено управление В.У.
        /// </summary>
        public bool IsCommunicationInterfaceVisible { get; private set; }

        /// <summary>
        /// Можно ли отображать управляющие модели
        /// </summary>
        public bool IsControlModelVisible { get; private set; }

        /// <summary>
        /// Управляющие модели
        /// </summary>
        public List<KeyValuePair<LzgCtlModel, string>> ControlModels { get; private set; }

        /// <summary>
        /// Список возможных источников сигналов для В.У.
        /// </summary>
        public Dictionary<SwitchSignalSourceType, List<KeyValuePair<object, string>>> SwitchControlSignalSources { get; private set; }

        /// <summary>
        /// Нужно ли отображать основную группу параметров В.У.
        /// </summary>
        public bool IsParamsVisible
        {
            get
            {
                return (this.SelectedItem != null) && 
                    !((this.SelectedItem.SwitchControl.SubType == SwitchControlSubType.InvertedSignal) && 
                    (this.SelectedItem.SwitchControl.Owner.Owner.CzgVersion >= "4.5.0.8"));
            }
        }

        /// <summary>
        /// Локальное управление
        /// </summary>
        public string LocalControlImosName { get; private set; }

        /// <summary>
        /// Нужно ли показывать имя, ввод которого заблокировал локальное управление
        /// </summary>
        public bool IsLocalControlImosNameVisible { get; private set; }

        public bool SwitchResourseEnabled
        {
            get
            {
                // Evaluated on each read, so the result follows the user's current S_SwReg
                // permission. OnUpdate announces it after each reload.
                return MainViewModel.AllowUserPermission(Terminal200Permissions.S_SwReg);
            }
        }

        /// <summary>
        /// Возможные значения типов аппаратных ресурсов
        /// </summary>
        public List<KeyValuePair<SwitchControlType, string>> ResourceCountings { get; private set; }

        /// <summary>
        /// Команда передвинуть выбранное устройство вверх по списку
        /// </summary>
        public ICommand MoveUpSelectedCommand
        {
            get
            {
                // A new command object is created on every read. It has no can-execute check.
                return new DelegateCommand(this.MoveUpSelected);
            }
        }

        /// <summary>
        /// Команда передвинуть выбранное устройство вниз по списку
        /// </summary>
        public ICommand MoveDownSelectedCommand
        {
            get
            {
                return new DelegateCommand(this.MoveDownSelected);
            }
        }

        /// <summary>
        /// Есть ли В.У.
        /// </summary>
        public bool HasUnits
        {
            get
            {
                return Units.Any();
            }
        }

        #endregion

        #region Вычисляемые свойства

        /// <summary>
        /// Обновление модели отображения данных для определенной версии файла конфигурации Т-200
        /// </summary>
        /// <param name="config">Настройки прибора</param>
        protected override void OnUpdate(CzgConfig2 config)
        {
            UpdateProperty(config);
            this.IsLocalControlImosNameVisible = 
                (config.CzgVersion >= "4.5.0.3" && config.CzgVersion < "4.5.0.7") ||
                (config.CzgVersion >= "4.5.0.7" && config.ControlModeSource.ControlMode == CzgControlSourceMode.Imos);
            
            if (IsLocalControlImosNameVisible)
            {
                CzgImos2 localImos = (config.CzgVersion >= "4.5.0.7") ? config.ControlModeSource.LocalControlImos : config.SwitchControls.LocalControlImos;
                // Shown one-based: Index 0 with name "A" gives "1: A". A null entry gives "none".
                // When the flag is false, the name keeps its previous value.
                this.LocalControlImosName = (localImos != null) ? string.Format("{0}: {1}", localImos.Index + 1, localImos.Name) : "none";
            }

            // Enum.GetValues yields one entry per defined value, in ascending order of the
            // underlying values. The lists below therefore follow that order.
            this.Types = Enum.GetValues(typeof(SwitchControlType)).Cast<SwitchControlType>().Select(item => new KeyValuePair<SwitchControlType, string>(item, SwitchControlTypeNames.GetName(item))).ToList();
            this.OnPropertyChanged("Types");

            this.IsSubTypeVisible = config.CzgVersion >= "4.5.0.3";
            this.SubTypes = Enum.GetValues(typeof(SwitchControlSubType)).Cast<SwitchControlSubType>().Select(item => new KeyValuePair<SwitchControlSubType, string>(item, SwitchControlTypeNames.GetName(item, config.CzgVersion))).ToList();
            // Removes the second entry in enum order. This relies on the enum having at least two
            // values.
            if (config.CzgVersion >= "4.5.0.8")
                this.SubTypes.RemoveAt(1);
            this.OnPropertyChanged("SubTypes");

            this.ResourceTypes = Enum.GetValues(typeof(SwitchResourceType)).Cast<SwitchResourceType>().Select(item => new KeyValuePair<SwitchResourceType, string>(item, SwitchControlTypeNames.GetName(item))).ToList();
            this.OnPropertyChanged("ResourceTypes");

            this.IsProgramProtocolVisible = this.IsCommunicationInterfaceVisible =
                config.CzgVersion >= "4.5.0.6";
            // An enabled interface is kept only if no reservation is enabled for it and at least
            // one program protocol can control switches and lists the interface's one-based
            // number. Keys are one-based, so Index 2 becomes key 3. With no such protocols the
            // list is empty.
            this.Interfaces =
                (from i in config.InterfaceList.EnabledInterfaces
                 where config.LZGConfig.ProgramProtocols.Any(p => !config.Network.EnabledReservation(i.Index) && p.CanControlSwitch && p.Interfaces.Contains(i.Index + 1))
                 select new { i.Index, i.Name })
                .Select(item => new KeyValuePair<int, string>(item.Index + 1, item.Name)).ToList();
            this.OnPropertyChanged("Interfaces");

            this.IsControlModelVisible = config.CzgVersion >= "4.5.0.2";
            this.ControlModels = config.LZGConfig.CtlModelList.Select(item => new KeyValuePair<LzgCtlModel, string>(item, item.Name)).ToList();
            this.OnPropertyChanged("ControlModels");

            // Filled before the unit view models are built, so the source dictionary already
            // exists when they are.
            UpdateSwitchSource(config);

            // Each configuration entry gets a new view model, so earlier view model instances are
            // dropped.
            Units = new CustomObservableCollection<SwitchControlViewModel>(config.SwitchControls.Select(x => new SwitchControlViewModel(this, x)));

            // With an empty list the selection is not touched here.
            if (Units.Any())
                SelectedItem = Units.First();

            OnPropertyChanged("HasUnits");
            OnPropertyChanged("SwitchResourseEnabled");
        }

        protected void UpdateSwitchSource(CzgConfig2 config)
        {
            // Rebuilt from scratch on each call, with one key per defined SwitchSignalSourceType
            // value. The cast throws InvalidCastException if GetDsBySourceType returns anything
            // other than this exact list type.
            this.SwitchControlSignalSources = new Dictionary<SwitchSignalSourceType, List<KeyValuePair<object, string>>>();
            foreach (SwitchSignalSourceType type in Enum.GetValues(typeof(SwitchSignalSourceType)))
            {
                this.SwitchControlSignalSources.Add(type, (List<KeyValuePair<object, string>>)config.GetDsBySourceType(type));
            }
        }

        /// <summary>
        /// Список возможных источников сигналов для В.У.
        /// </summary>
        /// <param name="type">Тип В.У.</param>
        /// <returns></returns>
        public List<KeyValuePair<object, string>> GetSource(SwitchSignalSourceType type)
        {
            // Every defined enum value is present after UpdateSwitchSource. An undefined value, or
            // a call made before the dictionary exists, throws.
            return SwitchControlSignalSources[type];
        }

        /// <summary>
        /// Срабатывание таймера обновления данных
        /// </summary>
        /// <param name="connection">Текущее соединение с Т-200</param>
        protected override void OnUpdateTimer(Model.TermConnection connection, Model.MemoryMap memoryMap)
        {
        }

        protected void UpdateUnits()
        {
            // Reads from the shared MainViewModel.T200Static configuration, not from the one last
            // passed to OnUpdate, and creates new view models for every unit.
            Units = new CustomObservableCollection<SwitchControlViewModel>(MainViewModel.T200Static.Config.SwitchControls.Select(x => new SwitchControlViewModel(this, x)));
            OnPropertyChanged("Units");
        }

        public void MoveUpSelected(object o)
        {
            // Needs a selected item, otherwise SwitchControl is read from null. The configuration
            // reports the unit's new position, which is used after the rebuild.
            int itemIndex = MainViewModel.T200Static.Config.SwitchControls.MoveUpSwitchControl(this.SelectedItem.SwitchControl);
            // The rebuild must come before indexing, because Units still holds the old order until
            // then.
            UpdateUnits();
            // The old view model is not part of the new collection, so the unit is reselected by
            // its new position.
            SelectedItem = Units[itemIndex];
            
            OnPropertyChanged("MoveUpIsEnabled");
            OnPropertyChanged("MoveDovnIsEnabled");
        }

        public void MoveDownSelected(object o)
        {
            // Mirrors MoveUpSelected. The returned index addresses the rebuilt Units.
            int itemIndex = MainViewModel.T200Static.Config.SwitchControls.MoveDownSwitchControl(this.SelectedItem.SwitchControl);
            UpdateUnits();
            SelectedItem = Units[itemIndex];
            
            OnPropertyChanged("MoveUpIsEnabled");
            OnPropertyChanged("MoveDovnIsEnabled");
        }

        public bool MoveUpIsEnabled
        {
            // IndexOf returns -1 for an item not in Units, which disables the command. For
            // example, with three units and the first selected (index 0), the result is false.
            get { return this.SelectedItem != null && this.Units.IndexOf(this.SelectedItem) > 0; }
        }

        public bool MoveDovnIsEnabled
        {
            // With three units and index 2 selected, 2 < 2 is false, so moving down is disabled.
            // For an item not in Units, -1 is below Count - 1 whenever the list is not empty.
            get { return this.SelectedItem != null && this.Units.IndexOf(this.SelectedItem) < this.Units.Count - 1; }
        }

        #endregion

        /// <summary>
        /// All option lists and flags keep their defaults (null or false) until OnUpdate runs.
        /// </summary>
        public SwitchUnitsSettingsViewModel()
            : base(true, null)
        {
        }
    }
}
