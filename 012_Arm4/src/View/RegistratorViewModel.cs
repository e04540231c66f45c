/*
 * RegistratorNodeBase turns one registrator event into a grid row. Its Reg and Display checkboxes
 * are three-state values combined from the flags of every enabled interface, and it can also hold
 * per-interface and per-journal column view models. User permissions from MainViewModel decide
 * whether edits go through. Every setter writes through to the event's RegistrationState, reports
 * the config change and raises property changes. The column view models call UpdateReg after their
 * own writes so the row stays consistent. RegistratorValuesViewModelBase builds one
 * RegistratorNodeViewModel for each enabled event of a group, at most 32 per Mask32Size unit, and
 * re-raises their permission properties on each config update.
 */
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using Arm4.Model;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG2.Registrator;
using Telerik.Windows.Controls;

namespace Arm4.View
{
    internal class RegistratorNodeBase : ViewModelBase
    {
        #region Regist&Osc enabled

        public bool RegistEnabled
        {
            // The permission is checked again on every get, so a change of user shows up once the
            // property is raised again.
            get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_RegR);
        }

        public bool OscilEnabled
        {
            get => MainViewModel.AllowUserPermission(Terminal200Permissions.S_Osc);
        }

        #endregion

        #region Check Changed

        public bool RegChanged
        {
            // _interfaceList is only assigned when the event is non-null, so a non-null list means
            // _regEvent can be dereferenced here.
            get => (null != _interfaceList)
                ? _interfaceList.EnabledInterfaces.Any(interf => _regEvent.RegistrationState.RegistrationChanged(interf))
                : false;
        }

        public bool DisplayChanged
        {
            get => (null != _interfaceList)
                ? _interfaceList.EnabledInterfaces.Any(interf => _regEvent.RegistrationState.DisplayChanged(interf))
                : false;
        }

        #endregion

        #region Reg & Disp & others

        private bool InterfEnabled
        {
            get => (null != MainViewModel.T200Static)
                   && null != MainViewModel.T200Static.Config
                   && (((CzgConfigBase)MainViewModel.T200Static.Config).CzgVersion < (Melrevio.CZGLib.CZG.Version.CZGVersion)"4.5.0.2");
        }

        private ICZGRegistratorEvent _regEvent;
        private CZGInterfaceList _interfaceList;

        public bool DisplayEnabled
        {
            // GetRegistrationBit returns 2 when the interfaces disagree, so a partly registered
            // event still enables Display.
            get => RegistEnabled && null != _regEvent && GetRegistrationBit(_regEvent) != 0;
        }

        public bool RegEnabled
        {
            // The null check comes first so that the short-circuit stops before _regEvent is
            // dereferenced.
            get => null != _regEvent
                && RegistEnabled
                && _regEvent.RegistrationAllowed
                && _regEvent.RegistrationState.GetRegistrationEnable();
        }

        public bool? Reg
        {
            get
            {
                if (null == _regEvent)
                {
                    return false;
                }

                // The aggregate maps 1 to checked, 2 (interfaces disagree) to the indeterminate
                // null state, and 0 or anything else to unchecked.
                switch (GetRegistrationByAllEnableClient(_regEvent))
                {
                    default:
                        return false;
                    case 1:
                        return true;
                    case 2:
                        return (bool?)null;
                }
            }
            set
            {
                // jrn is non-null only for a CzgImosRegistratorEvent2; for that type, a
                // DiscreteSignal whose RegistrationEnabled() is false blocks the write below.
                var jrn = _regEvent as CzgImosRegistratorEvent2;
                //если на полном уровне включен регистратор и со всех интерфейсов его можно выключить на уровне пользователя - включаем/выключаем
                if (RegEnabled
                    && !(jrn != null && jrn.Imos.DiscreteSignal != null
                         && !jrn.Imos.DiscreteSignal.RegistrationEnabled()))
                {
                    // The write happens only when at least one enabled interface allows
                    // registration (result 1 or 2). A null value, the third checkbox state, counts
                    // as false and clears every interface.
                    if (GetRegistrationEnableByAllEnabledInterfaces(_regEvent) != 0)
                    {
                        SetRegistrationByAllEnableClient(_regEvent, value.HasValue && value.Value);
                    }

                    // The interface column models exist only under InterfEnabled; the ?. still
                    // covers nodes built without a config.
                    if (InterfEnabled)
                    {
                        RegInterfValue?.UpdateItems();
                        RegInterfChanged?.UpdateItems();
                    }

                    MainViewModel.Instance.NotifyConfigChanged();
                }

                // These are raised even when nothing was written, so a checkbox the user toggled
                // re-reads the real state and returns to it.
                this.OnPropertyChanged(() => Reg);
                this.OnPropertyChanged(() => RegEnabled);
                this.OnPropertyChanged(() => Display);
                this.OnPropertyChanged(() => DisplayEnabled);
                this.OnPropertyChanged(() => RegChanged);
                this.OnPropertyChanged(() => DisplayChanged);
            }
        }

        //Тригер осциллограммы
        public bool? Display
        {
            get
            {
                if (null == _regEvent)
                {
                    return false;
                }

                // This uses the same 0/1/2 mapping as Reg, applied to the per-interface display
                // flags.
                switch (GetDisplayByAllEnabledInterfaces(_regEvent))
                {
                    default:
                        return false;
                    case 1:
                        return true;
                    case 2:
                        return (bool?)null;
                }
            }
            set
            {
                if (DisplayEnabled) //если на полном уровне включен регистратор - включаем/выключаем
                {
                    // Unlike the Reg setter, no discrete-signal check and no enabled-interface
                    // count apply here; DisplayEnabled alone gates the write.
                    SetDisplayByAllEnableClient(_regEvent, value.HasValue && value.Value);
                    MainViewModel.Instance.NotifyConfigChanged();
                }

                this.OnPropertyChanged(() => Display);
                this.OnPropertyChanged(() => DisplayChanged);
            }
        }

        #endregion

        #region Count indexes

        /// <summary>
        /// Сумма включенных интерфейсов
        /// </summary>
        /// <param name="regEvent"></param>
        /// <returns></returns>
        private int GetRegistrationEnableByAllEnabledInterfaces(ICZGRegistratorEvent regEvent)
        {
            // With no enabled interfaces the loop never runs, so all-true stays true and any-true
            // stays false, and the result is 2.
            bool boolIntVal = true; //пока инициализация до сих пор true
            bool atLeastOneTrue = false;

            foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
            {
                boolIntVal = boolIntVal && regEvent.RegistrationState.GetRegistrationEnable(interf);
                atLeastOneTrue = atLeastOneTrue || regEvent.RegistrationState.GetRegistrationEnable(interf);
            }

            return (boolIntVal == atLeastOneTrue)
                ? (boolIntVal ? 1 : 0)
                : 2; //есть хотя бы одна запись включена
        }

        /// <summary>
        /// 0 all items false (opposite last true), 1 all items true (opposite last false), 2 not equals items (opposite last true)
        /// </summary>
        /// <param name="regEvent"></param>
        /// <returns></returns>
        private int GetRegistrationByAllEnableClient(ICZGRegistratorEvent regEvent)
        {
            // Without an interface list the registration reads as all off.
            if (null == _interfaceList)
            {
                return 0;
            }

            bool boolIntVal = true; //пока инициализация до сих пор true
            bool atLeastOneTrue = false;
            // Example: flags [true, false] give all-true false and any-true true, so 2; flags
            // [true, true] give 1. An empty list also gives 2, so Reg then shows the indeterminate
            // state.
            foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
            {
                boolIntVal = boolIntVal && regEvent.RegistrationState.GetRegistration(interf);
                atLeastOneTrue = atLeastOneTrue || regEvent.RegistrationState.GetRegistration(interf);
            }

            return (boolIntVal == atLeastOneTrue)
                ? (boolIntVal ? 1 : 0)
                : 2; //есть хотя бы одна запись включена
        }

        #endregion

        #region Interface Colimns

        public RegInterfValueViewModel RegInterfValue { get; }
        public RegInterfChangedViewModel RegInterfChanged { get; }

        #endregion

        #region Journal Columns

        public RegJournalValueViewModel RegJournalValue { get; }
        public RegJournalChangedViewModel RegJournalChanged { get; }

        #endregion

        private int GetRegistrationBit(ICZGRegistratorEvent _regEvent)
        {
            // In journal mode the bit is 1 if any journal flag is set, otherwise 0; else it is the
            // 0/1/2 interface aggregate. The parameter shares the field's name and shadows it.
            return (null != MainViewModel.T200Static.Config && CzgConfigExtension.IsRegJournalEnabled(MainViewModel.T200Static.Config))
                ? GetAnyJournalEnabled(_regEvent)
                : GetRegistrationByAllEnableClient(_regEvent);
        }

        protected int GetAnyJournalEnabled(ICZGRegistratorEvent regEvent)
        {
            return (regEvent.RegistrationState.GetAnyValueTrueJournal())
                ? 1
                : 0;
        }

        private void SetRegistrationByAllEnableClient(ICZGRegistratorEvent regEvent, bool val)
        {
            // This needs _interfaceList to be set; it is called only from the Reg setter, after
            // RegEnabled has passed.
            foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
            {
                regEvent.RegistrationState.SetRegistration(interf, val);
            }
        }

        private int GetDisplayByAllEnabledInterfaces(ICZGRegistratorEvent regEvent)
        {
            // A missing list makes Display read as unchecked, the same as the registration
            // aggregate.
            if (null == _interfaceList)
            {
                return 0;
            }

            bool boolIntVal = true;
            bool atLeastOneTrue = false;
            foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
            {
                boolIntVal &= regEvent.RegistrationState.GetDisplay(interf);
                atLeastOneTrue |= regEvent.RegistrationState.GetDisplay(interf);
            }

            return (boolIntVal == atLeastOneTrue)
                ? (boolIntVal ? 1 : 0)
                : 2;
        }

        private void SetDisplayByAllEnableClient(ICZGRegistratorEvent regEvent, bool val)
        {
            foreach (CZGInterface interf in _interfaceList.EnabledInterfaces)
            {
                regEvent.RegistrationState.SetDisplay(interf, val);
            }
        }

        #region constarctor

        public RegistratorNodeBase(ICZGRegistratorEvent regEvent)
        {
            // The event is kept even when no config is loaded; the interface list and the column
            // models are then left null, which is why callers use ?. on them.
            _regEvent = regEvent;
            if (regEvent != null
                && (null != MainViewModel.T200Static)
                && (MainViewModel.T200Static.Config != null))
            {
                _interfaceList = ((CzgConfigBase)MainViewModel.T200Static.Config)
                    .GetComponent<CZGInterfaceList>();
                // Old config versions get per-interface columns; journal columns depend on
                // IsRegJournalEnabled alone, so a node can have both, one or neither.
                if (InterfEnabled)
                {
                    RegInterfValue = new RegInterfValueViewModel(this, regEvent, _interfaceList);
                    RegInterfChanged = new RegInterfChangedViewModel(this, regEvent, _interfaceList);
                }

                if (MainViewModel.T200Static.Config.IsRegJournalEnabled())
                {
                    RegJournalValue = new RegJournalValueViewModel(this, regEvent);
                    RegJournalChanged = new RegJournalChangedViewModel(this, regEvent);
                }
            }
        }

        #endregion


        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // Clearing the references after disposal makes the getters fall back to false instead
            // of reading the released event.
            _regEvent = null;
            _interfaceList = null;
        }

        /// <summary>
        /// Обновить состояние элементов управления Reg и Disp
        /// </summary>
        public void UpdateReg()
        {
            // The column view models call this after a cell edit. RegEnabled is not raised because
            // a flag change does not alter it.
            OnPropertyChanged("Reg");
            OnPropertyChanged("RegChanged");
            OnPropertyChanged("Display");
            OnPropertyChanged("DisplayEnabled");
            OnPropertyChanged("DisplayChanged");
            RegInterfChanged?.UpdateItems();
            RegJournalChanged?.UpdateItems();
        }
    }

    internal class RegistratorValuesViewModelBase : PageViewModel
    {
        protected CZGRegistratorGroup _czgRegistratorGroup;

        public ObservableCollection<RegistratorNodeViewModel> Values { get; set; }

        /// <summary>
        /// Добавить элементы на странице для регистратора с указанным количеством бит
        /// </summary>
        private ObservableCollection<RegistratorNodeViewModel> AddList()
        {
            // Shifting left by 5 multiplies by 32; for example, Mask32Size 2 allows 64 events.
            int bitSize = _czgRegistratorGroup.Mask32Size << 5;
            var enabledRegistratorEvents = new List<ICZGRegistratorEvent>();
            if (bitSize > 0)
            {
                // Events past the bit capacity are dropped, keeping the order of
                // EnabledRegistratorEvents.
                enabledRegistratorEvents =
                    _czgRegistratorGroup.EnabledRegistratorEvents.ToList().Take(bitSize).ToList();
            }
            else
            {
                // A zero size means no cap, so every enabled event gets a row.
                enabledRegistratorEvents = _czgRegistratorGroup.EnabledRegistratorEvents.ToList();
            }

            return new ObservableCollection<RegistratorNodeViewModel>(enabledRegistratorEvents
                .Select(x => new RegistratorNodeViewModel(x)).ToList());
        }

        public RegistratorValuesViewModelBase(CZGRegistratorGroup czgRegistratorGroup)
        {
            _czgRegistratorGroup = czgRegistratorGroup;
            Values = AddList();
        }

        protected override void OnUpdate(CzgConfig2 config)
        {
            // Only the group named "GooseIn" rebuilds its rows on update; other groups keep their
            // rows for the lifetime of the page.
            if (_czgRegistratorGroup.Name == "GooseIn")
            {
                Values = AddList();
                OnPropertyChanged("Values");
            }

            // User permissions may have changed, so every row re-raises its edit-enable
            // properties.
            foreach (RegistratorNodeViewModel item in Values)
            {
                item.UpdatePermissions();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            _czgRegistratorGroup = null;
            // Each row releases its own event references before the collection is dropped.
            foreach (RegistratorNodeViewModel item in Values)
            {
                item.Dispose();
            }

            Values = null;
        }
    }

    internal class RegistratorNodeViewModel : RegistratorNodeBase
    {
        /// <summary>
        /// This is kept apart from the base's private _regEvent, so Index and Name still work after
        /// Dispose has cleared the base field.
        /// </summary>
        private readonly ICZGRegistratorEvent registratorEvent;

        public int Index
        {
            // Shown one-based; for example, BitIndex 0 appears as 1.
            get => registratorEvent.BitIndex + 1;
        }

        public string Name
        {
            get => registratorEvent.Name;
        }

        public RegistratorNodeViewModel(ICZGRegistratorEvent regEvent) : base(regEvent)
        {
            registratorEvent = regEvent;
        }

        public void UpdatePermissions()
        {
            OnPropertyChanged("RegEnabled");
            OnPropertyChanged("DisplayEnabled");
        }
    }
}
