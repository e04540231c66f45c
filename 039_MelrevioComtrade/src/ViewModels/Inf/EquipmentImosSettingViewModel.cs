/*
 * Edits how one Imos signal is tied to a piece of electrical equipment: seven mutually exclusive
 * category flags, a signal type whose choices depend on the category, and the equipment number.
 * The constructor subscribes to the Imos parameter-change event and the configuration's
 * selected-equipment event. It then calls LoadFrom, which copies the model into fields while
 * _loading is set so nothing is written back. After loading, each flag setter pushes its value to
 * the model, through the command manager when one is supplied, clears the other flags and narrows
 * which checkboxes stay enabled. A checkbox is enabled only when its own flag and the shared
 * _allEnabled gate are both true; _allEnabled follows oscillography start and the selected
 * equipment.
 */
namespace Melrevio.Comtrade.ViewModels.Inf
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;

    using Melrevio.Comtrade.ViewModels.Base;
    using Melrevio.CZGLib.CZG;
    using Melrevio.CZGLib.CZG2.Inf;
    using Melrevio.CzgServices.TransactionService;

    using EquipmentImosSetting = Melrevio.CZGLib.CZG2.Inf.EquipmentImosSetting;
    using SignalTypeEnum = Melrevio.CZGLib.CZG2.Inf.SignalType;
    using Resources = global::Melrevio.Comtrade.Properties.Resources;

    /// <summary>
    /// Wraps one EquipmentImosSetting; unless loading, every change made through its properties is
    /// written to that model.
    /// </summary>
    public sealed class EquipmentImosSettingViewModel : ImosSettingViewModel
    {
        #region Fields

        /// <summary>
        /// The model being edited, captured in the constructor; every model write and enable check
        /// uses it.
        /// </summary>
        private EquipmentImosSetting _equipmentImosSetting;
        private readonly InfConfigurationViewModel _infConfig;
        private readonly CzgCommandManager _commandManager;

        private Int32 _imosNumber;
        private Int32? _equipmentNumber;
        /// <summary>
        /// Backing fields for the seven category flags; setting any of them to true through its
        /// property first clears all seven via SetAllTo.
        /// </summary>
        private Boolean _isRelayProtection;
        private Boolean _isEmergencyAutomation;
        private Boolean _isNetworkAutomation;
        private Boolean _isAutoRas;
        private Boolean _isOmp;
        private Boolean _isTechnicalAutomation;
        private Boolean _isSopt;
                           
        /// <summary>
        /// Per-checkbox enable flags, starting true; each public getter ANDs them with _allEnabled,
        /// so these alone never enable a checkbox.
        /// </summary>
        private Boolean _isRelayProtectionEnabled = true;
        private Boolean _isEmergencyAutomationEnabled = true;
        private Boolean _isNetworkAutomationEnabled = true;
        private Boolean _isAutoRasEnabled = true;
        private Boolean _isOmpEnabled = true;
        private Boolean _isTechnicalAutomationEnabled = true;
        private Boolean _isSoptEnabled = true;

        /// <summary>
        /// Last chosen signal type; the SignalType getter swaps it for the first entry when it is
        /// not in the current list.
        /// </summary>
        private NameValueViewModel _signalType;
        /// <summary>
        /// True only inside LoadFrom; it blocks model writes, commands, enable notifications and
        /// the re-enable step in SetAllEnableTo.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Gate shared by all seven checkboxes, recomputed from oscillography start and the
        /// selected equipment.
        /// </summary>
        private Boolean _allEnabled;

        /// <summary>
        /// One shared instance placed first in all three signal-type lists, so a "not selected"
        /// choice is found again when the category changes.
        /// </summary>
        private static NameValueViewModel _notSelectedSignalType = new NameValueViewModel()
                                                                   {
                                                                       Name = Resources.EnumSignalTypeName_NotSelected,
                                                                       Value = (Int32)SignalTypeEnum.NotSelected
                                                                   };

        #endregion

        #region .ctor

        /// <summary>
        /// Order matters: _equipmentImosSetting must be set before CalcCheckBoxEnables, the owner
        /// lookup and LoadFrom read it; the value given to _allEnabled here is overwritten by
        /// CalcCheckBoxEnables.
        /// </summary>
        public EquipmentImosSettingViewModel(EquipmentImosSetting equipmentImosSetting, InfConfigurationViewModel infConfig, CzgCommandManager commandManager)
        {
            _commandManager = commandManager;
            _infConfig = infConfig;
            Imos = equipmentImosSetting.Imos;
            _allEnabled = IsEnabledByOscillography;
            _equipmentImosSetting = equipmentImosSetting;
            // Removing before adding keeps exactly one handler attached even if this instance
            // already subscribed.
            Imos.CzgParameterChanged -= Imos_CzgParameterChanged;
            Imos.CzgParameterChanged += Imos_CzgParameterChanged;
            Name = Imos.ToString();
            // Stays null when no equipment has an Index equal to the stored number, for example
            // when the model holds -1.
            EquipmentOwner = _infConfig.ElectricalEquipments.FirstOrDefault(e => e.Index == _equipmentImosSetting.EquipmentNumber);
            CalcCheckBoxEnables();
            LoadFrom(_equipmentImosSetting);
            _infConfig.SelectedEquipmentChanged -= InfConfigSelectedEquipmentChanged;
            _infConfig.SelectedEquipmentChanged += InfConfigSelectedEquipmentChanged;
        }

        #region Events handlers

        /// <summary>
        /// Any parameter change on the Imos may flip OscillographyStartEnabled, so the gate is
        /// recomputed and bindings are told to re-read the enables.
        /// </summary>
        private void Imos_CzgParameterChanged(Object sender, CzgParameterEventArgs e)
        {
            CalcCheckBoxEnables();
            InvalidateCheckBoxEnables();
        }

        #region ChackBoxes Enable/Disable Helpers

        /// <summary>
        /// Example: with oscillography start on, a selected equipment with Index 2 and
        /// EquipmentNumber 2, the gate is true; select Index 3 and it turns false unless
        /// IsInfSettingsDefault is true, which enables regardless of selection.
        /// </summary>
        private void CalcCheckBoxEnables()
        {
            _allEnabled =
                (_infConfig.SelectedEquipment != null && _infConfig.SelectedEquipment.Index == _equipmentImosSetting.EquipmentNumber && IsEnabledByOscillography)
                || (_equipmentImosSetting.IsInfSettingsDefault && IsEnabledByOscillography);
        }

        /// <summary>
        /// Three cases: no selection disables everything; an unbound or out-of-range number only
        /// ever switches the gate on; otherwise the gate is true only when the selected equipment
        /// is this setting's owner.
        /// </summary>
        private void InfConfigSelectedEquipmentChanged(Object sender, SelectedEquipmentEventArgs args)
        {
            if (args.EquipmentViewModel == null)
            {
                _allEnabled = false;
                InvalidateCheckBoxEnables();
            }
            else if (EquipmentNumber == null || EquipmentNumber < 1 || EquipmentNumber > _infConfig.ElectricalEquipments.Count)
            {
                // This branch never turns the gate off; an already enabled gate is left as is.
                if (!_allEnabled)
                {
                    _allEnabled = IsEnabledByOscillography;
                    // The gate is updated either way, but bindings are notified only when
                    // IsSettingsDefault is false.
                    if (!_equipmentImosSetting.IsSettingsDefault) InvalidateCheckBoxEnables();
                }
            }
            else
            {
                // Compares against EquipmentOwner, which the constructor resolved from the
                // equipment number.
                _allEnabled = args.EquipmentViewModel == EquipmentOwner && IsEnabledByOscillography;
                InvalidateCheckBoxEnables();
            }
        }

        /// <summary>
        /// Copies the model into the view model through the public setters, so the same clearing
        /// and enabling logic runs without writing anything back.
        /// </summary>
        internal void LoadFrom(EquipmentImosSetting equipmentImosSetting)
        {
            if (equipmentImosSetting == null) throw new ArgumentNullException("equipmentImosSetting");
            // The finally block clears _loading even if a setter throws, so later edits reach the
            // model again.
            _loading = true;
            try
            {
                EquipmentNumber = equipmentImosSetting.EquipmentNumber;
                // Order sets precedence: a true flag clears those before it, so if the model held
                // both IsRelayProtection and IsSopt true, only IsSopt stays set here.
                IsRelayProtection = equipmentImosSetting.IsRelayProtection;
                IsEmergencyAutomation = equipmentImosSetting.IsEmergencyAutomation;
                IsNetworkAutomation = equipmentImosSetting.IsNetworkAutomation;
                IsAutoRas = equipmentImosSetting.IsAutoRas;
                IsOmp = equipmentImosSetting.IsOmp;
                IsTechnicalAutomation = equipmentImosSetting.IsTechnicalAutomation;
                IsSopt = equipmentImosSetting.IsSopt;
                // Chooses the list the stored signal type is looked up in; IsSopt is tested before
                // IsTechnicalAutomation.
                IEnumerable<NameValueViewModel> source = null;
                if (IsSopt)
                {
                    source = SoptTypeDataSource;
                }
                else if (IsTechnicalAutomation)
                {
                    source = TechAutoSignalTypes;
                }
                else
                {
                    source = DefaultSignalTypes;
                }
                // A stored value missing from the chosen list falls back to the first default
                // entry, the shared "not selected" item; the field is set directly, so no model
                // write or notification occurs.
                _signalType = (source != null ? source.FirstOrDefault(s => s.Value == (Int32)equipmentImosSetting.SignalType) : null) ?? DefaultSignalTypes.First();
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// The loading guard matters: while loading, a later false flag would otherwise re-enable
        /// every checkbox after an earlier true flag had disabled the rest.
        /// </summary>
        private void SetAllEnableTo(Boolean value)
        {
            if (value && _loading) return;
            // Writes the backing fields directly, so the enable setters and their recursion are
            // not triggered.
            _isSoptEnabled =
                _isTechnicalAutomationEnabled =
                _isOmpEnabled =
                _isAutoRasEnabled =
                _isNetworkAutomationEnabled =
                _isEmergencyAutomationEnabled =
                _isRelayProtectionEnabled = value;
            InvalidateCheckBoxEnables();
        }

        /// <summary>
        /// Writes backing fields only: the cleared flags raise no notifications and send no
        /// commands or model writes.
        /// </summary>
        private void SetAllTo(Boolean value)
        {
            _isSopt =
            _isTechnicalAutomation =
            _isOmp =
            _isAutoRas =
            _isNetworkAutomation =
            _isEmergencyAutomation =
            _isRelayProtection =
            value;
        }

        /// <summary>
        /// Resets this view model to an empty state with every checkbox enabled; the model and the
        /// flag and SignalType bindings are left untouched, and only the enable bindings are
        /// refreshed.
        /// </summary>
        public void ClearValues()
        {
            _isSopt =
            _isTechnicalAutomation =
            _isOmp =
            _isAutoRas =
            _isNetworkAutomation =
            _isEmergencyAutomation =
            _isRelayProtection =
            false;
            // FirstOrDefault returns the shared "not selected" item, since it heads the default
            // list.
            _signalType = DefaultSignalTypes.FirstOrDefault();

            _isSoptEnabled =
            _isTechnicalAutomationEnabled =
            _isOmpEnabled =
            _isAutoRasEnabled =
            _isNetworkAutomationEnabled =
            _isEmergencyAutomationEnabled =
            _isRelayProtectionEnabled =
            true;
            InvalidateCheckBoxEnables();
        }

        #endregion

        #region Private Helpers

        /// <summary>
        /// Suppressed while loading so LoadFrom does not raise a burst of enable notifications
        /// mid-update.
        /// </summary>
        private void InvalidateCheckBoxEnables()
        {
            if (_loading) return;
            RaisePropertyChanged("IsSoptEnabled");
            RaisePropertyChanged("IsTechnicalAutomationEnabled");
            RaisePropertyChanged("IsAutoRasEnabled");
            RaisePropertyChanged("IsEmergencyAutomationEnabled");
            RaisePropertyChanged("IsNetworkAutomationEnabled");
            RaisePropertyChanged("IsOmpEnabled");
            RaisePropertyChanged("IsRelayProtectionEnabled");
        }

        /// <summary>
        /// The data source is raised first so the SignalType getter re-checks membership against
        /// the new list.
        /// </summary>
        private void InvalidateSignalType()
        {
            RaisePropertyChanged("SignalTypeDataSource");
            RaisePropertyChanged("SignalType");
        }

        #endregion

        #endregion

        #endregion

        #region Properties

        /// <summary>
        /// Reads the Imos live on each call, so results follow the Imos state at the moment of
        /// reading.
        /// </summary>
        private Boolean IsEnabledByOscillography
        {
            get { return Imos.OscillographyStartEnabled; }
        }

        /// <summary>
        /// True when at least one category flag is set; reads backing fields, so it also reflects
        /// ClearValues and SetAllTo.
        /// </summary>
        public Boolean AnyCells
        {
            get
            {
                return
                    _isRelayProtection || _isEmergencyAutomation || _isNetworkAutomation ||
                    _isAutoRas || _isOmp || _isTechnicalAutomation || _isSopt;
            }
        }

        /// <summary>
        /// Each category setter follows the same steps: a true value clears the others, the model
        /// is updated unless loading, the checkbox enables are narrowed, and the signal type list
        /// is refreshed.
        /// </summary>
        public Boolean IsRelayProtection
        {
            get { return _isRelayProtection; }
            set
            {
                if (value) SetAllTo(false);
                _isRelayProtection = value;
                // The else pairs with the inner if: while loading nothing is written; otherwise
                // the change goes through an undoable command when a manager exists, else directly
                // to the model.
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfRelayProtection), () => _equipmentImosSetting.IsRelayProtection = value)); else _equipmentImosSetting.IsRelayProtection = value;
                // True leaves only this checkbox enabled; false re-enables all seven, except while
                // loading.
                IsRelayProtectionEnabled = value;
                RaiseImosPropertyChanged("IsRelayProtection");
                RaisePropertyChanged("IsRelayProtection");
                // The category decides which signal types are offered, so the list and selection
                // are re-read.
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern as IsRelayProtection, with its own command caption.
        /// </summary>
        public Boolean IsEmergencyAutomation
        {
            get { return _isEmergencyAutomation; }
            set
            {
                if (value) SetAllTo(false);
                _isEmergencyAutomation = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfEmergencyAutomation), () => _equipmentImosSetting.IsEmergencyAutomation = value)); else _equipmentImosSetting.IsEmergencyAutomation = value;
                IsEmergencyAutomationEnabled = value;
                RaisePropertyChanged("IsEmergencyAutomation");
                RaiseImosPropertyChanged("IsEmergencyAutomation");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern as IsRelayProtection, with its own command caption.
        /// </summary>
        public Boolean IsNetworkAutomation
        {
            get { return _isNetworkAutomation; }
            set
            {
                if (value) SetAllTo(false);
                _isNetworkAutomation = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfNetworkAutomation), () => _equipmentImosSetting.IsNetworkAutomation = value)); else _equipmentImosSetting.IsNetworkAutomation = value;
                IsNetworkAutomationEnabled = value;
                RaisePropertyChanged("IsNetworkAutomation");
                RaiseImosPropertyChanged("IsNetworkAutomation");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern as IsRelayProtection, with its own command caption.
        /// </summary>
        public Boolean IsAutoRas
        {
            get { return _isAutoRas; }
            set
            {
                if (value) SetAllTo(false);
                _isAutoRas = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfAutoRas), () => _equipmentImosSetting.IsAutoRas = value)); else _equipmentImosSetting.IsAutoRas = value;
                IsAutoRasEnabled = value;
                RaisePropertyChanged("IsAutoRas");
                RaiseImosPropertyChanged("IsAutoRas");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern as IsRelayProtection, with its own command caption.
        /// </summary>
        public Boolean IsOmp
        {
            get { return _isOmp; }
            set
            {
                if (value) SetAllTo(false);
                _isOmp = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfOmp), () => _equipmentImosSetting.IsOmp = value)); else _equipmentImosSetting.IsOmp = value;
                IsOmpEnabled = value;
                RaisePropertyChanged("IsOmp");
                RaiseImosPropertyChanged("IsOmp");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern; true also switches the offered list to TechAutoSignalTypes.
        /// </summary>
        public Boolean IsTechnicalAutomation
        {
            get { return _isTechnicalAutomation; }
            set
            {
                if (value) SetAllTo(false);
                _isTechnicalAutomation = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfTechnicalAutomation), () => _equipmentImosSetting.IsTechnicalAutomation = value)); else _equipmentImosSetting.IsTechnicalAutomation = value;
                IsTechnicalAutomationEnabled = value;
                RaisePropertyChanged("IsTechnicalAutomation");
                RaiseImosPropertyChanged("IsTechnicalAutomation");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// Same pattern; true also switches the offered list to SoptTypeDataSource.
        /// </summary>
        public Boolean IsSopt
        {
            get { return _isSopt; }
            set
            {
                if (value) SetAllTo(false);
                _isSopt = value;
                if (!_loading) if (_commandManager != null) _commandManager.Execute(new CzgCommand(String.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSopt), () => _equipmentImosSetting.IsSopt = value)); else _equipmentImosSetting.IsSopt = value;
                IsSoptEnabled = value;
                RaisePropertyChanged("IsSopt");
                RaiseImosPropertyChanged("IsSopt");
                InvalidateSignalType();
            }
        }

        /// <summary>
        /// The getter can change _signalType: after a category switch, a value not in the new list
        /// becomes the list's first item, without writing to the model.
        /// </summary>
        public NameValueViewModel SignalType
        {
            get
            {
                if (!SignalTypeDataSource.Contains(_signalType))
                {
                    _signalType = SignalTypeDataSource.FirstOrDefault();
                }
                return _signalType;
            }
            set
            {
                // Null is ignored, which keeps the previous choice when a binding clears its
                // selection.
                if (value == null) return;
                _signalType = value;
                // The item's Value is cast back to the signal type enum; this write bypasses the
                // command manager.
                if (!_loading) _equipmentImosSetting.SignalType = (SignalTypeEnum)value.Value;
            }
        }

        /// <summary>
        /// Only this setter writes the number to the model; EquipmentOwner and the tooltip are not
        /// recomputed when it changes.
        /// </summary>
        public override Int32? EquipmentNumber
        {
            get { return _equipmentNumber; }
            set
            {
                // Outside loading, null is stored in the model as -1 and any other value as is.
                _equipmentNumber = value; if (!_loading && value != null) _equipmentImosSetting.EquipmentNumber = value.Value; else if (!_loading && value == null) _equipmentImosSetting.EquipmentNumber = -1;
            }
        }

        /// <summary>
        /// The bound text includes the view model's EquipmentNumber; the unbound text shows only
        /// the Imos name.
        /// </summary>
        public String TooltipText
        {
            get
            {
                return EquipmentOwner == null
                           ? String.Format(Resources.ToolTipImosToHdrTable_ImosIsNotBound, Imos.Name)
                           : String.Format(Resources.ToolTipImosToHdrTable_ImosIsBound, Imos.Name, EquipmentNumber);
            }
        }

        #region CheckBoxes enables

        /// <summary>
        /// A checkbox is enabled only when its own flag and the shared _allEnabled gate are both
        /// true.
        /// </summary>
        public Boolean IsRelayProtectionEnabled
        {
            get { return _isRelayProtectionEnabled && _allEnabled; }
            // Setting true disables all seven flags, then re-enables this one; setting false
            // re-enables all seven (skipped while loading), and the flag itself is not set to
            // false here.
            set { SetAllEnableTo(!value); if (value) _isRelayProtectionEnabled = value; RaisePropertyChanged("IsRelayProtectionEnabled"); }
        }

        public Boolean IsEmergencyAutomationEnabled
        {
            get { return _isEmergencyAutomationEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isEmergencyAutomationEnabled = value; RaisePropertyChanged("IsEmergencyAutomationEnabled"); }
        }

        public Boolean IsNetworkAutomationEnabled
        {
            get { return _isNetworkAutomationEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isNetworkAutomationEnabled = value; RaisePropertyChanged("IsNetworkAutomationEnabled"); }
        }

        public Boolean IsAutoRasEnabled
        {
            get { return _isAutoRasEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isAutoRasEnabled = value; RaisePropertyChanged("IsAutoRasEnabled"); }
        }

        public Boolean IsOmpEnabled
        {
            get { return _isOmpEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isOmpEnabled = value; RaisePropertyChanged("IsOmpEnabled"); }
        }

        public Boolean IsTechnicalAutomationEnabled
        {
            get { return _isTechnicalAutomationEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isTechnicalAutomationEnabled = value; RaisePropertyChanged("IsTechnicalAutomationEnabled"); }
        }

        public Boolean IsSoptEnabled
        {
            get { return _isSoptEnabled && _allEnabled; }
            set { SetAllEnableTo(!value); if (value) _isSoptEnabled = value; RaisePropertyChanged("IsSoptEnabled"); }
        }

        #endregion

        #region SignalTypes

        /// <summary>
        /// Assigned once in the static constructor; instances share these lists and their items.
        /// </summary>
        public static IEnumerable<NameValueViewModel> DefaultSignalTypes { get; private set; }
        public static IEnumerable<NameValueViewModel> TechAutoSignalTypes { get; private set; }
        public static IEnumerable<NameValueViewModel> SoptTypeDataSource { get; private set; }

        /// <summary>
        /// Builds a new collection on every read, so each notification hands bindings a fresh
        /// collection with the same shared items.
        /// </summary>
        public ObservableCollection<NameValueViewModel> SignalTypeDataSource
        {
            get
            {
                // IsTechnicalAutomation is tested before IsSopt, the reverse of LoadFrom; the
                // setters keep at most one of them true.
                if (IsTechnicalAutomation)
                {
                    return new ObservableCollection<NameValueViewModel>(TechAutoSignalTypes);
                }
                else if (IsSopt)
                {
                    return new ObservableCollection<NameValueViewModel>(SoptTypeDataSource);
                }
                else
                {
                    return new ObservableCollection<NameValueViewModel>(DefaultSignalTypes);
                }
            }
        }

        #endregion

        #endregion

        /// <summary>
        /// The _notSelectedSignalType field initializer runs before this body, so the shared item
        /// already exists when the lists are built.
        /// </summary>
        static EquipmentImosSettingViewModel()
        {
            // Nine entries: the shared "not selected" item followed by eight general signal types.
            DefaultSignalTypes = new List<NameValueViewModel>()
                            {
                                _notSelectedSignalType,
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_Tripping,
                                        Value = (Int32)SignalTypeEnum.Tripping
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_TrippingStarting,
                                        Value = (Int32)SignalTypeEnum.TrippingStarting
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_OutputRelay,
                                        Value = (Int32)SignalTypeEnum.OutputRelay
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_SwitchingStatus,
                                        Value = (Int32)SignalTypeEnum.SwitchingStatus
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_DeviceFailure,
                                        Value = (Int32)SignalTypeEnum.DeviceFailure
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_FailureExternal,
                                        Value = (Int32)SignalTypeEnum.FailureExternal
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_Test,
                                        Value = (Int32)SignalTypeEnum.Test
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_ManualStart,
                                        Value = (Int32)SignalTypeEnum.ManualStart
                                    }
                            };
            // Six entries for technical automation, again led by the shared "not selected" item.
            TechAutoSignalTypes = new List<NameValueViewModel>()
                            {
                                _notSelectedSignalType,
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_StatusBreaker,
                                        Value = (Int32)SignalTypeEnum.StatusBreaker
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_AvailabilityBreaker,
                                        Value = (Int32)SignalTypeEnum.AvailabilityBreaker
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_NonAvailability,
                                        Value = (Int32)SignalTypeEnum.NonAvailability
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_SafetyAlarm,
                                        Value = (Int32)SignalTypeEnum.SafetyAlarm
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_FaultSignaling,
                                        Value = (Int32)SignalTypeEnum.FaultSignaling
                                    }
                            };
            // Three entries for the Sopt category, led by the shared "not selected" item.
            SoptTypeDataSource = new List<NameValueViewModel>()
                            {
                                _notSelectedSignalType,
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_Starting,
                                        Value = (Int32)SignalTypeEnum.Starting
                                    },
                                new NameValueViewModel()
                                    {
                                        Name = Resources.EnumSignalTypeName_ProtectionOutage,
                                        Value = (Int32)SignalTypeEnum.ProtectionOutage
                                    }
                            };
        }
    }
}
