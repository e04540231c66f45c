/*
 * Shows one IMOS-to-equipment setting as a set of bindable checkboxes, a signal-type choice and an
 * equipment number, and writes user edits back to the wrapped EquipmentImosSetting. Edits go
 * through the CzgCommandManager when one is supplied and are assigned to the model directly
 * otherwise. The constructor takes Imos from the setting, finds the owning equipment in the HDR
 * configuration by index, computes the shared gate _allEnabled, and then loads the values with
 * _loading raised so nothing is written back. Checking any of the 24 trigger flags clears the
 * other flags' fields and disables every other checkbox; unchecking re-enables all of them. Each
 * checkbox's visible enabled state is its own field ANDed with _allEnabled, which is recomputed
 * when Imos parameters or the selected equipment change.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Melrevio.Comtrade.Properties;
using Melrevio.Comtrade.ViewModels.Base;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Hdr;
using Melrevio.CzgServices.TransactionService;

namespace Melrevio.Comtrade.ViewModels.Hdr
{
    /// <summary>
    /// Imos, Name, EquipmentOwner, RaisePropertyChanged and RaiseImosPropertyChanged are not
    /// declared in this class, so they come from ImosSettingViewModel; EquipmentNumber overrides a
    /// base member.
    /// </summary>
    public sealed class EquipmentImosSettingViewModel : ImosSettingViewModel
    {
        /// <summary>
        /// The model that this view model edits. Every setter writes into it when not loading, and
        /// CalcCheckBoxEnables reads its EquipmentNumber and IsHdrSettingsDefault.
        /// </summary>
        private readonly EquipmentImosSetting _equipmentImosSetting;
        /// <summary>
        /// Supplies ElectricalEquipments for the owner lookup and range check, and
        /// SelectedEquipment for the gate; its SelectedEquipmentChanged event drives _allEnabled.
        /// </summary>
        private readonly HdrConfigurationViewModel _hdrConfig;
        /// <summary>
        /// May be null. Each setter that writes to the model tests it and falls back to assigning
        /// the model property directly, except SignalType, which always assigns directly.
        /// </summary>
        private readonly CzgCommandManager _commandManager;

        #region Fields

        /// <summary>
        /// Backing fields for the 24 trigger flags. The setters keep these flags exclusive: storing
        /// true in one first clears all of them through SetAllTo.
        /// </summary>
        private bool _isUDirectMax;
        /// <summary>
        /// The view model's own copy of the equipment number. The EquipmentNumber setter stores it
        /// next to _equipmentImosSetting.EquipmentNumber. HdrConfig_SelectedEquipmentChanged reads
        /// this copy, while CalcCheckBoxEnables reads the model's value.
        /// </summary>
        private int? _equipmentNumber;
        private bool _isUDirectMin;
        private bool _isUReverseMax;
        private bool _isUReverseMin;
        private bool _isThreeUZeroMax;
        private bool _isThreeUZeroMin;
        private bool _isIDirectMax;
        private bool _isIDirectMin;
        private bool _isIReverseMax;
        private bool _isIReverseMin;
        private bool _isThreeIZeroMax;
        private bool _isThreeIZeroMin;
        private bool _isFDirectMax;
        private bool _isFDirectMin;
        private bool _actuationReturn;
        private bool _switchOn;
        private bool _switchPhaseAOn;
        private bool _switchPhaseBOn;
        private bool _switchPhaseCOn;
        private bool _switchOff;
        private bool _switchPhaseAOff;
        private bool _switchPhaseBOff;
        private bool _switchPhaseCOff;
        private bool _manualStart;
        /// <summary>
        /// Outside the exclusive group. LoadFrom and ClearValues set it, but SetAllTo never clears
        /// it and AnyCells does not count it.
        /// </summary>
        private bool _normalState;
        /// <summary>
        /// The selected entry of SignalTypeDataSource. It is null after LoadFrom when no entry's
        /// Value matches the model's SignalType.
        /// </summary>
        private NameValueViewModel _signalType;
        /// <summary>
        /// True only inside LoadFrom. While it is set, setters skip model writes, SetAllEnableTo
        /// skips re-enabling, and InvalidateCheckBoxEnables raises nothing.
        /// </summary>
        private bool _loading;
        /// <summary>
        /// Master gate ANDed into every flag's XxxEnabled getter. When it is false, all 24
        /// checkboxes read as disabled whatever their own enabled fields hold.
        /// </summary>
        private bool _allEnabled;

        #endregion

        #region .ctor

        /// <summary>
        /// The order of the steps below matters: Imos must be assigned before anything reads
        /// IsEnabledByOscillography, and the gate is computed before LoadFrom runs its setters.
        /// </summary>
        public EquipmentImosSettingViewModel(EquipmentImosSetting equipmentImosSetting,
            HdrConfigurationViewModel hdrConfig, CzgCommandManager commandManager)
        {
            _commandManager = commandManager;
            _hdrConfig = hdrConfig;
            _equipmentImosSetting = equipmentImosSetting;

            // IsEnabledByOscillography reads Imos, so this assignment has to come before the next
            // line.
            Imos = _equipmentImosSetting.Imos;
            // Provisional gate; CalcCheckBoxEnables below replaces it once the owner and the
            // current selection are known.
            _allEnabled = IsEnabledByOscillography;

            // Removing before adding keeps this instance's handler attached only once, even if
            // these lines run again.
            Imos.CzgParameterChanged -= Imos_CzgParameterChanged;
            Imos.CzgParameterChanged += Imos_CzgParameterChanged;

            Name = Imos.ToString();

            // The first equipment whose Index equals the model's EquipmentNumber, or null when
            // none matches. For example, the model may hold -1, which the EquipmentNumber setter
            // writes for null, and no equipment has that Index. TooltipText switches its message
            // on this null.
            EquipmentOwner =
                _hdrConfig.ElectricalEquipments.FirstOrDefault(
                    e => e.Index == _equipmentImosSetting.EquipmentNumber);

            // Computed before LoadFrom, so the gate is final while the loaded setters adjust the
            // per-checkbox enabled fields.
            CalcCheckBoxEnables();

            // Runs with _loading set, so the model's values are shown without being written back
            // to the model as commands.
            LoadFrom(_equipmentImosSetting);

            // Subscribed last, after every field that the handler reads or changes has been
            // initialized; the -=/+= pair guards against a second subscription as above.
            _hdrConfig.SelectedEquipmentChanged -= HdrConfig_SelectedEquipmentChanged;
            _hdrConfig.SelectedEquipmentChanged += HdrConfig_SelectedEquipmentChanged;
        }

        #endregion

        #region private

        /// <summary>
        /// An Imos parameter change can flip OscillographyStartEnabled, so the gate is recomputed
        /// and the enable states are raised again so bound checkboxes follow.
        /// </summary>
        private void Imos_CzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            CalcCheckBoxEnables();
            // InvalidateCheckBoxEnables raises nothing while _loading is true, so a parameter
            // change that arrives during LoadFrom only updates the field.
            InvalidateCheckBoxEnables();
        }

        private void CalcCheckBoxEnables()
        {
            // && binds tighter than ||, so the gate is open when (a selection exists, its Index
            // equals the model's EquipmentNumber, and oscillography start is enabled) or (the
            // setting is the HDR default and oscillography start is enabled). Example: selected
            // Index 2, model EquipmentNumber 2 and OscillographyStartEnabled true give true. The
            // same with OscillographyStartEnabled false gives false in both branches. Raises no
            // notifications itself.
            _allEnabled = _hdrConfig.SelectedEquipment != null &&
                          _hdrConfig.SelectedEquipment.Index == _equipmentImosSetting.EquipmentNumber &&
                          IsEnabledByOscillography
                          || _equipmentImosSetting.IsHdrSettingsDefault && IsEnabledByOscillography;
        }

        /// <summary>
        /// Обновляет доступность флажков при смене выделенного электрооборудования
        /// </summary>
        private void HdrConfig_SelectedEquipmentChanged(object sender, SelectedEquipmentEventArgs args)
        {
            // With no equipment selected, the gate closes for every flag checkbox.
            if (args.EquipmentViewModel == null)
            {
                _allEnabled = false;
                InvalidateCheckBoxEnables();
            }
            else if (EquipmentNumber == null ||
                     EquipmentNumber < 1 ||
                     EquipmentNumber > _hdrConfig.ElectricalEquipments.Count)
            {
                // A null EquipmentNumber, or one outside 1..ElectricalEquipments.Count, means
                // there is no valid owner. In that case the gate is only ever reopened here, never
                // closed. Example: with 4 equipments and EquipmentNumber 5, a false gate becomes
                // IsEnabledByOscillography, and a true gate is left unchanged without
                // notifications.
                if (_allEnabled == false)
                {
                    _allEnabled = IsEnabledByOscillography;
                    InvalidateCheckBoxEnables();
                }
            }
            else
            {
                // In range, only selecting the owner opens the gate. EquipmentOwner is the
                // instance looked up in the constructor, and == compares the selection with it.
                // Unlike CalcCheckBoxEnables, this branch reads the view model's EquipmentNumber
                // and ignores IsHdrSettingsDefault.
                _allEnabled = args.EquipmentViewModel == EquipmentOwner && IsEnabledByOscillography;
                InvalidateCheckBoxEnables();
            }
        }

        #endregion

        #region internal

        /// <summary>
        /// Copies the model's values through the public setters, so the exclusivity and
        /// enabled-state logic runs during a load while _loading blocks model writes and
        /// re-enabling. Because every true value calls SetAllTo first, the exclusivity applies here
        /// too. When the model holds several true flags, only the last one in the order below stays
        /// set in the view model. For example, IsU1Max and SwitchOn both true leave only SwitchOn
        /// checked.
        /// </summary>
        internal void LoadFrom(EquipmentImosSetting equipmentImosSetting)
        {
            // Thrown before _loading is raised, so the flag is untouched on a null argument.
            if (equipmentImosSetting == null) throw new System.ArgumentNullException("equipmentImosSetting");

            // The try/finally clears _loading even if a setter or the lookup throws. Otherwise
            // every later edit would skip the model write.
            _loading = true;
            try
            {
                // Because each true setter clears the fields set before it, the order of these
                // assignments decides which flag survives the load.
                IsUDirectMax = equipmentImosSetting.IsU1Max;
                IsUDirectMin = equipmentImosSetting.IsU1Min;
                IsUReverseMax = equipmentImosSetting.IsU2Max;
                IsUReverseMin = equipmentImosSetting.IsU2Min;
                IsThreeUZeroMax = equipmentImosSetting.Is3U0Max;
                IsThreeUZeroMin = equipmentImosSetting.Is3U0Min;
                IsIDirectMax = equipmentImosSetting.IsI1Max;
                IsIDirectMin = equipmentImosSetting.IsI1Min;
                IsIReverseMax = equipmentImosSetting.IsI2Max;
                IsIReverseMin = equipmentImosSetting.IsI2Min;
                IsThreeIZeroMax = equipmentImosSetting.Is3I0Max;
                IsThreeIZeroMin = equipmentImosSetting.Is3I0Min;
                IsFDirectMax = equipmentImosSetting.IsF1Max;
                IsFDirectMin = equipmentImosSetting.IsF1Min;
                ActuationReturn = equipmentImosSetting.ActuationReturn;
                SwitchOn = equipmentImosSetting.SwitchOn;
                SwitchPhaseAOn = equipmentImosSetting.SwitchPhaseAOn;
                SwitchPhaseBOn = equipmentImosSetting.SwitchPhaseBOn;
                SwitchPhaseCOn = equipmentImosSetting.SwitchPhaseCOn;
                SwitchOff = equipmentImosSetting.SwitchOff;
                SwitchPhaseAOff = equipmentImosSetting.SwitchPhaseAOff;
                SwitchPhaseBOff = equipmentImosSetting.SwitchPhaseBOff;
                SwitchPhaseCOff = equipmentImosSetting.SwitchPhaseCOff;
                ManualStart = equipmentImosSetting.ManualStart;
                // Assigned to the field, so no model write and no notification happen for
                // NormalState.
                _normalState = equipmentImosSetting.NormalState;

                // Matches on the integer value of the model's enum. FirstOrDefault yields null
                // when the list holds no such value, and no PropertyChanged is raised for
                // SignalType here.
                _signalType =
                    SignalTypeDataSource.FirstOrDefault(
                        s => s.Value == (int)equipmentImosSetting.SignalType);
            }
            finally
            {
                _loading = false;
            }
        }

        /// <summary>
        /// Writes one enabled state to all 24 flag checkboxes; _normalStateEnabled is not included.
        /// Re-enabling is refused while loading. During LoadFrom a later false flag calls this with
        /// true, which would undo the disabling done by an earlier true flag. Example: loading
        /// SwitchOn true disables all except SwitchOn; then SwitchPhaseAOn false arrives here with
        /// true and returns, so the others stay disabled.
        /// </summary>
        private void SetAllEnableTo(bool value)
        {
            if (value && _loading)
                return;

            // temp = temp copies the value onto itself; the chain only carries value into each
            // field in turn.
            bool temp;
            _manualStartEnabled = temp = value;
            _switchPhaseCOffEnabled = temp = temp;
            _switchPhaseBOffEnabled = temp = temp;
            _switchPhaseAOffEnabled = temp = temp;
            _switchOffEnabled = temp = temp;
            _switchPhaseCOnEnabled = temp = temp;
            _switchPhaseBOnEnabled = temp = temp;
            _switchPhaseAOnEnabled = temp = temp;
            _switchOnEnabled = temp = temp;
            _actuationReturnEnabled = temp = temp;
            _isFDirectMinEnabled = temp = temp;
            _isFDirectMaxEnabled = temp = temp;
            _isThreeIZeroMinEnabled = temp = temp;
            _isThreeIZeroMaxEnabled = temp = temp;
            _isIReverseMinEnabled = temp = temp;
            _isIReverseMaxEnabled = temp = temp;
            _isIDirectMinEnabled = temp = temp;
            _isIDirectMaxEnabled = temp = temp;
            _isThreeUZeroMinEnabled = temp = temp;
            _isThreeUZeroMaxEnabled = temp = temp;
            _isUReverseMinEnabled = temp = temp;
            _isUReverseMaxEnabled = temp = temp;
            _isUDirectMinEnabled = temp = temp;
            _isUDirectMaxEnabled = temp;

            // The fields have already changed; the notifications are suppressed only while
            // _loading is true.
            InvalidateCheckBoxEnables();
        }


        /// <summary>
        /// True when at least one of the 24 trigger flags is set; NormalState and SignalType are
        /// ignored. It reads the view model's fields, so it reflects what LoadFrom kept rather than
        /// every true value in the model.
        /// </summary>
        public bool AnyCells()
        {
            return
               _isUDirectMax ||
               _isUDirectMin ||
               _isUReverseMax ||
               _isUReverseMin ||
               _isThreeUZeroMax ||
               _isThreeUZeroMin ||
               _isIDirectMax ||
               _isIDirectMin ||
               _isIReverseMax ||
               _isIReverseMin ||
               _isThreeIZeroMax ||
               _isThreeIZeroMin ||
               _isFDirectMax ||
               _isFDirectMin ||
               _actuationReturn ||
               _switchOn ||
               _switchPhaseAOn ||
               _switchPhaseBOn ||
               _switchPhaseCOn ||
               _switchOff ||
               _switchPhaseAOff ||
               _switchPhaseBOff ||
               _switchPhaseCOff ||
               _manualStart;
        }

        /// <summary>
        /// Sets all 24 flag fields to one value. Every flag setter calls it with false before
        /// storing its own value, which is what makes the flags exclusive. Only fields change: the
        /// model keeps the other flags' values, and no PropertyChanged is raised for them.
        /// </summary>
        private void SetAllTo(bool value)
        {
            bool temp;
            _manualStart = temp = value;
            _switchPhaseCOff = temp = temp;
            _switchPhaseBOff = temp = temp;
            _switchPhaseAOff = temp = temp;
            _switchOff = temp = temp;
            _switchPhaseCOn = temp = temp;
            _switchPhaseBOn = temp = temp;
            _switchPhaseAOn = temp = temp;
            _switchOn = temp = temp;
            _actuationReturn = temp = temp;
            _isFDirectMin = temp = temp;
            _isFDirectMax = temp = temp;
            _isThreeIZeroMin = temp = temp;
            _isThreeIZeroMax = temp = temp;
            _isIReverseMin = temp = temp;
            _isIReverseMax = temp = temp;
            _isIDirectMin = temp = temp;
            _isIDirectMax = temp = temp;
            _isThreeUZeroMin = temp = temp;
            _isThreeUZeroMax = temp = temp;
            _isUReverseMin = temp = temp;
            _isUReverseMax = temp = temp;
            _isUDirectMin = temp = temp;
            _isUDirectMax = temp;
        }

        /// <summary>
        /// Resets the view model to an empty state: NormalState and all 24 flags false, SignalType
        /// the first list entry, and all 24 enabled fields true. Nothing is written to the model,
        /// and the flag values and SignalType raise no notifications.
        /// </summary>
        public void ClearValues()
        {
            bool temp;
            // The chain starts from false here and carries it through every flag field.
            _normalState =
                temp = false;
            _manualStart = temp = temp;
            _switchPhaseCOff = temp = temp;
            _switchPhaseBOff = temp = temp;
            _switchPhaseAOff = temp = temp;
            _switchOff = temp = temp;
            _switchPhaseCOn = temp = temp;
            _switchPhaseBOn = temp = temp;
            _switchPhaseAOn = temp = temp;
            _switchOn = temp = temp;
            _actuationReturn = temp = temp;
            _isFDirectMin = temp = temp;
            _isFDirectMax = temp = temp;
            _isThreeIZeroMin = temp = temp;
            _isThreeIZeroMax = temp = temp;
            _isIReverseMin = temp = temp;
            _isIReverseMax = temp = temp;
            _isIDirectMin = temp = temp;
            _isIDirectMax = temp = temp;
            _isThreeUZeroMin = temp = temp;
            _isThreeUZeroMax = temp = temp;
            _isUReverseMin = temp = temp;
            _isUReverseMax = temp = temp;
            _isUDirectMin = temp = temp;
            _isUDirectMax = temp;

            // The first entry is the NotSelected item, given how the static list is ordered; on an
            // empty list FirstOrDefault yields null.
            _signalType = SignalTypeDataSource.FirstOrDefault();

            // Chained assignment: the rightmost true flows into every field on the left.
            // _normalStateEnabled is left as it is.
            _manualStartEnabled =
            _switchPhaseCOffEnabled =
            _switchPhaseBOffEnabled =
            _switchPhaseAOffEnabled =
            _switchOffEnabled =
            _switchPhaseCOnEnabled =
            _switchPhaseBOnEnabled =
            _switchPhaseAOnEnabled =
            _switchOnEnabled =
            _actuationReturnEnabled =
            _isFDirectMinEnabled =
            _isFDirectMaxEnabled =
            _isThreeIZeroMinEnabled =
            _isThreeIZeroMaxEnabled =
            _isIReverseMinEnabled =
            _isIReverseMaxEnabled =
            _isIDirectMinEnabled =
            _isIDirectMaxEnabled =
            _isThreeUZeroMinEnabled =
            _isThreeUZeroMaxEnabled =
            _isUReverseMinEnabled =
            _isUReverseMaxEnabled =
            _isUDirectMinEnabled =
            _isUDirectMaxEnabled = true;

            // Goes through the same _loading check as every other caller, so a ClearValues during
            // LoadFrom would only change fields.
            InvalidateCheckBoxEnables();
        }

        /// <summary>
        /// Raises each of the 24 flag XxxEnabled names, so bound views reread getters that combine
        /// the field with _allEnabled. NormalStateEnabled is not in this list. Does nothing while
        /// _loading is true.
        /// </summary>
        private void InvalidateCheckBoxEnables()
        {
            if (_loading) return;

            RaisePropertyChanged("IsUDirectMaxEnabled");
            RaisePropertyChanged("IsUDirectMinEnabled");
            RaisePropertyChanged("IsUReverseMaxEnabled");
            RaisePropertyChanged("IsUReverseMinEnabled");
            RaisePropertyChanged("IsThreeUZeroMaxEnabled");
            RaisePropertyChanged("IsThreeUZeroMinEnabled");
            RaisePropertyChanged("IsIDirectMaxEnabled");
            RaisePropertyChanged("IsIDirectMinEnabled");
            RaisePropertyChanged("IsIReverseMaxEnabled");
            RaisePropertyChanged("IsIReverseMinEnabled");
            RaisePropertyChanged("IsThreeIZeroMaxEnabled");
            RaisePropertyChanged("IsThreeIZeroMinEnabled");
            RaisePropertyChanged("IsFDirectMaxEnabled");
            RaisePropertyChanged("IsFDirectMinEnabled");
            RaisePropertyChanged("ActuationReturnEnabled");
            RaisePropertyChanged("SwitchOnEnabled");
            RaisePropertyChanged("SwitchPhaseAOnEnabled");
            RaisePropertyChanged("SwitchPhaseBOnEnabled");
            RaisePropertyChanged("SwitchPhaseCOnEnabled");
            RaisePropertyChanged("SwitchOffEnabled");
            RaisePropertyChanged("SwitchPhaseAOffEnabled");
            RaisePropertyChanged("SwitchPhaseBOffEnabled");
            RaisePropertyChanged("SwitchPhaseCOffEnabled");
            RaisePropertyChanged("ManualStartEnabled");
        }

        private void EquipmentOwner_PropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reacts only to Index changes. The new index goes through the EquipmentNumber setter,
            // which also writes it to the model unless loading. TooltipText is refreshed because
            // its text includes the number.
            if (e.PropertyName == "Index")
            {
                EquipmentNumber = EquipmentOwner.Index;
                RaisePropertyChanged("TooltipText");
            }
        }

        #endregion

        #region public

        #region Properties

        #region Свойства из ИМОС

        private bool IsEnabledByOscillography
        {
            // Read from Imos on every access, never cached. It feeds _allEnabled and
            // NormalStateEnabled, and Imos_CzgParameterChanged recomputes the gate when it may
            // have changed.
            get { return Imos.OscillographyStartEnabled; }
        }

        /// <summary>
        /// Макс. первичная составляющая
        /// </summary>
        public bool IsUDirectMax
        {
            get { return _isUDirectMax; }
            // Every flag setter below repeats these steps. A true value first clears all flag
            // fields. The value is then stored and, outside loading, sent to the model: either as
            // an executed CzgCommand whose text combines the resource and the model attribute
            // name, or by direct assignment when there is no command manager. The lambda captures
            // value, so the command writes that value to the model.
            set
            {
                if (value)
                    SetAllTo(false);

                // Stored after SetAllTo because SetAllTo also clears this field. Reversing the two
                // lines would leave the flag false after checking it.
                _isUDirectMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsU1Max"),
                            () => _equipmentImosSetting.IsU1Max = value));
                    else
                        _equipmentImosSetting.IsU1Max = value;
                }

                // IsUDirectMaxEnabled = true disables every other checkbox and keeps this one;
                // false re-enables all 24 outside loading. Example: checking UDirectMax leaves
                // only it clickable, and unchecking it makes all 24 clickable again.
                IsUDirectMaxEnabled = value;

                // Both notifications are raised for every change, loading included: the base
                // class's Imos-level one and the bindable one for this property.
                RaiseImosPropertyChanged("IsUDirectMax");
                RaisePropertyChanged("IsUDirectMax");
            }
        }
        /// <summary>
        /// Мин. первичная составляющая
        /// </summary>
        public bool IsUDirectMin
        {
            get { return _isUDirectMin; }
            set
            {
                // Same exclusivity as IsUDirectMax: a true value wipes the other flag fields
                // before this one is stored.
                if (value)
                    SetAllTo(false);

                _isUDirectMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsU1Min"),
                            () => _equipmentImosSetting.IsU1Min = value));
                    else
                        _equipmentImosSetting.IsU1Min = value;
                }

                // Toggling this flag's enabled property is what greys out or restores the rest of
                // the group.
                IsUDirectMinEnabled = value;

                RaisePropertyChanged("IsUDirectMin");
                RaiseImosPropertyChanged("IsUDirectMin");
            }
        }
        /// <summary>
        /// Макс. обратная составляющая
        /// </summary>
        public bool IsUReverseMax
        {
            get { return _isUReverseMax; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isUReverseMax = value;

                // During LoadFrom the value came from the model, so writing it back is skipped.
                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsU2Max"),
                            () => _equipmentImosSetting.IsU2Max = value));
                    else
                        _equipmentImosSetting.IsU2Max = value;
                }

                // A false value here re-enables every flag checkbox, not only this one.
                IsUReverseMaxEnabled = value;

                RaisePropertyChanged("IsUReverseMax");
                RaiseImosPropertyChanged("IsUReverseMax");
            }
        }
        /// <summary>
        /// Мин. обратная составляющая
        /// </summary>
        public bool IsUReverseMin
        {
            get { return _isUReverseMin; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isUReverseMin = value;

                if (!_loading)
                {
                    // Without a command manager the model changes immediately and no command
                    // object is created.
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsU2Min"),
                            () => _equipmentImosSetting.IsU2Min = value));
                    else
                        _equipmentImosSetting.IsU2Min = value;
                }

                IsUReverseMinEnabled = value;

                RaisePropertyChanged("IsUReverseMin");
                RaiseImosPropertyChanged("IsUReverseMin");
            }
        }
        /// <summary>
        /// Макс. нулевая составляющая
        /// </summary>
        public bool IsThreeUZeroMax
        {
            get { return _isThreeUZeroMax; }
            set
            {
                // A false value skips SetAllTo, so unchecking leaves the other flag fields as they
                // are and only clears this one.
                if (value)
                    SetAllTo(false);

                _isThreeUZeroMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "Is3U0Max"),
                            () => _equipmentImosSetting.Is3U0Max = value));
                    else
                        _equipmentImosSetting.Is3U0Max = value;
                }

                IsThreeUZeroMaxEnabled = value;

                RaisePropertyChanged("IsThreeUZeroMax");
                RaiseImosPropertyChanged("IsThreeUZeroMax");
            }
        }
        /// <summary>
        /// Мин. нулевая составляющая
        /// </summary>
        public bool IsThreeUZeroMin
        {
            get { return _isThreeUZeroMin; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isThreeUZeroMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "Is3U0Min"),
                            () => _equipmentImosSetting.Is3U0Min = value));
                    else
                        _equipmentImosSetting.Is3U0Min = value;
                }

                // The enabled toggling runs even during LoadFrom; only its re-enable branch is
                // refused there.
                IsThreeUZeroMinEnabled = value;

                RaisePropertyChanged("IsThreeUZeroMin");
                RaiseImosPropertyChanged("IsThreeUZeroMin");
            }
        }
        /// <summary>
        /// Макс. первичная составляющая
        /// </summary>
        public bool IsIDirectMax
        {
            get { return _isIDirectMax; }
            set
            {
                // Same steps as the flags above: clear on true, store, write to the model unless
                // loading, then toggle the enabled states.
                if (value)
                    SetAllTo(false);

                _isIDirectMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsI1Max"),
                            () => _equipmentImosSetting.IsI1Max = value));
                    else
                        _equipmentImosSetting.IsI1Max = value;
                }

                // Checking this flag disables the other 23 checkboxes through
                // IsIDirectMaxEnabled's setter.
                IsIDirectMaxEnabled = value;

                RaisePropertyChanged("IsIDirectMax");
                RaiseImosPropertyChanged("IsIDirectMax");
            }
        }
        /// <summary>
        /// Мин. первичная составляющая
        /// </summary>
        public bool IsIDirectMin
        {
            get { return _isIDirectMin; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isIDirectMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsI1Min"),
                            () => _equipmentImosSetting.IsI1Min = value));
                    else
                        _equipmentImosSetting.IsI1Min = value;
                }

                // Disabling through the enabled property here restores every flag's enabled field
                // when not loading.
                IsIDirectMinEnabled = value;

                RaisePropertyChanged("IsIDirectMin");
                RaiseImosPropertyChanged("IsIDirectMin");
            }
        }
        /// <summary>
        /// Макс. обратная составляющая
        /// </summary>
        public bool IsIReverseMax
        {
            get { return _isIReverseMax; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isIReverseMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsI2Max"),
                            () => _equipmentImosSetting.IsI2Max = value));
                    else
                        _equipmentImosSetting.IsI2Max = value;
                }

                // The enabled toggling runs even during LoadFrom; only its re-enable branch is
                // refused there.
                IsIReverseMaxEnabled = value;

                RaisePropertyChanged("IsIReverseMax");
                RaiseImosPropertyChanged("IsIReverseMax");
            }
        }
        /// <summary>
        /// Мин. обратная составляющая
        /// </summary>
        public bool IsIReverseMin
        {
            get { return _isIReverseMin; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isIReverseMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsI2Min"),
                            () => _equipmentImosSetting.IsI2Min = value));
                    else
                        _equipmentImosSetting.IsI2Min = value;
                }

                // Unchecking this flag makes every flag checkbox clickable again, subject to
                // _allEnabled.
                IsIReverseMinEnabled = value;

                RaisePropertyChanged("IsIReverseMin");
                RaiseImosPropertyChanged("IsIReverseMin");
            }
        }
        /// <summary>
        /// Макс. нулевая составляющая
        /// </summary>
        public bool IsThreeIZeroMax
        {
            get { return _isThreeIZeroMax; }
            set
            {
                // Part of the same exclusive group; SetAllTo covers this field as well.
                if (value)
                    SetAllTo(false);

                _isThreeIZeroMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "Is3I0Max"),
                            () => _equipmentImosSetting.Is3I0Max = value));
                    else
                        _equipmentImosSetting.Is3I0Max = value;
                }

                // Same enabled toggling as every other flag.
                IsThreeIZeroMaxEnabled = value;

                RaiseImosPropertyChanged("IsThreeIZeroMax");
                RaisePropertyChanged("IsThreeIZeroMax");
            }
        }
        /// <summary>
        /// Мин. нулевая составляющая
        /// </summary>
        public bool IsThreeIZeroMin
        {
            get { return _isThreeIZeroMin; }
            set
            {
                // A true value clears every flag field, including those of other groups such as
                // the switch flags.
                if (value)
                    SetAllTo(false);

                _isThreeIZeroMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "Is3I0Min"),
                            () => _equipmentImosSetting.Is3I0Min = value));
                    else
                        _equipmentImosSetting.Is3I0Min = value;
                }

                IsThreeIZeroMinEnabled = value;

                RaiseImosPropertyChanged("IsThreeIZeroMin");
                RaisePropertyChanged("IsThreeIZeroMin");
            }
        }
        /// <summary>
        /// Макс. частота
        /// </summary>
        public bool IsFDirectMax
        {
            get { return _isFDirectMax; }
            set
            {
                // These two flags are in the same exclusive group as all the others; SetAllTo
                // covers both.
                if (value)
                    SetAllTo(false);

                _isFDirectMax = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsF1Max"),
                            () => _equipmentImosSetting.IsF1Max = value));
                    else
                        _equipmentImosSetting.IsF1Max = value;
                }

                IsFDirectMaxEnabled = value;

                RaiseImosPropertyChanged("IsFDirectMax");
                RaisePropertyChanged("IsFDirectMax");
            }
        }
        /// <summary>
        /// Мин. частота
        /// </summary>
        public bool IsFDirectMin
        {
            get { return _isFDirectMin; }
            set
            {
                if (value)
                    SetAllTo(false);

                _isFDirectMin = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChangeWithAttribute, "IsF1Min"),
                            () => _equipmentImosSetting.IsF1Min = value));
                    else
                        _equipmentImosSetting.IsF1Min = value;
                }

                // Unchecking re-enables every flag checkbox, the same as the other flags.
                IsFDirectMinEnabled = value;

                RaiseImosPropertyChanged("IsFDirectMin");
                RaisePropertyChanged("IsFDirectMin");
            }
        }
        /// <summary>
        /// Возврат срабатывания
        /// </summary>
        public bool ActuationReturn
        {
            get { return _actuationReturn; }
            set
            {
                if (value)
                    SetAllTo(false);

                _actuationReturn = value;

                if (!_loading)
                {
                    // From here on the command text is built with EquipmentParameterChange and a
                    // header resource, instead of the attribute-name format used by the flags
                    // above.
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfActuationReturn),
                            () => _equipmentImosSetting.ActuationReturn = value));
                    else
                        _equipmentImosSetting.ActuationReturn = value;
                }

                ActuationReturnEnabled = value;

                RaiseImosPropertyChanged("ActuationReturn");
                RaisePropertyChanged("ActuationReturn");
            }
        }
        /// <summary>
        /// Вкл. выключателя общее
        /// </summary>
        public bool SwitchOn
        {
            get { return _switchOn; }
            set
            {
                // Example: checking SwitchOn while SwitchPhaseAOn is true clears _switchPhaseAOn
                // in the view model only. Just SwitchOn is written to the model, because SetAllTo
                // does not touch the model.
                if (value)
                    SetAllTo(false);

                _switchOn = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchOn),
                            () => _equipmentImosSetting.SwitchOn = value));
                    else
                        _equipmentImosSetting.SwitchOn = value;
                }

                // With value true, only SwitchOn's checkbox stays enabled afterwards.
                SwitchOnEnabled = value;

                RaiseImosPropertyChanged("SwitchOn");
                RaisePropertyChanged("SwitchOn");
            }
        }
        /// <summary>
        /// Вкл. выключателя A
        /// </summary>
        public bool SwitchPhaseAOn
        {
            get { return _switchPhaseAOn; }
            set
            {
                // The per-phase switch flags are exclusive with the common one and with each
                // other, like every flag here.
                if (value)
                    SetAllTo(false);

                _switchPhaseAOn = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseAOn),
                            () => _equipmentImosSetting.SwitchPhaseAOn = value));
                    else
                        _equipmentImosSetting.SwitchPhaseAOn = value;
                }

                SwitchPhaseAOnEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseAOn");
                RaisePropertyChanged("SwitchPhaseAOn");
            }
        }
        /// <summary>
        /// Вкл. выключателя B
        /// </summary>
        public bool SwitchPhaseBOn
        {
            get { return _switchPhaseBOn; }
            set
            {
                if (value)
                    SetAllTo(false);

                _switchPhaseBOn = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseBOn),
                            () => _equipmentImosSetting.SwitchPhaseBOn = value));
                    else
                        _equipmentImosSetting.SwitchPhaseBOn = value;
                }

                SwitchPhaseBOnEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseBOn");
                RaisePropertyChanged("SwitchPhaseBOn");
            }
        }
        /// <summary>
        /// Вкл. выключателя C
        /// </summary>
        public bool SwitchPhaseCOn
        {
            get { return _switchPhaseCOn; }
            set
            {
                // Same clear-store-write-toggle sequence as SwitchPhaseAOn.
                if (value)
                    SetAllTo(false);

                _switchPhaseCOn = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseCOn),
                            () => _equipmentImosSetting.SwitchPhaseCOn = value));
                    else
                        _equipmentImosSetting.SwitchPhaseCOn = value;
                }

                SwitchPhaseCOnEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseCOn");
                RaisePropertyChanged("SwitchPhaseCOn");
            }
        }
        /// <summary>
        /// Откл. выключателя общее
        /// </summary>
        public bool SwitchOff
        {
            get { return _switchOff; }
            set
            {
                // Checking SwitchOff clears any on-flag fields, so on and off cannot both stay
                // checked in the view model.
                if (value)
                    SetAllTo(false);

                _switchOff = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchOff),
                            () => _equipmentImosSetting.SwitchOff = value));
                    else
                        _equipmentImosSetting.SwitchOff = value;
                }

                SwitchOffEnabled = value;

                RaiseImosPropertyChanged("SwitchOff");
                RaisePropertyChanged("SwitchOff");
            }
        }
        /// <summary>
        /// Откл. выключателя A
        /// </summary>
        public bool SwitchPhaseAOff
        {
            get { return _switchPhaseAOff; }
            set
            {
                // Same exclusivity as the common SwitchOff.
                if (value)
                    SetAllTo(false);

                _switchPhaseAOff = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseAOff),
                            () => _equipmentImosSetting.SwitchPhaseAOff = value));
                    else
                        _equipmentImosSetting.SwitchPhaseAOff = value;
                }

                SwitchPhaseAOffEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseAOff");
                RaisePropertyChanged("SwitchPhaseAOff");
            }
        }
        /// <summary>
        /// Откл. выключателя B
        /// </summary>
        public bool SwitchPhaseBOff
        {
            get { return _switchPhaseBOff; }
            set
            {
                // Same steps as SwitchPhaseAOff.
                if (value)
                    SetAllTo(false);

                _switchPhaseBOff = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseBOff),
                            () => _equipmentImosSetting.SwitchPhaseBOff = value));
                    else
                        _equipmentImosSetting.SwitchPhaseBOff = value;
                }

                SwitchPhaseBOffEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseBOff");
                RaisePropertyChanged("SwitchPhaseBOff");
            }
        }
        /// <summary>
        /// Откл. выключателя C
        /// </summary>
        public bool SwitchPhaseCOff
        {
            get { return _switchPhaseCOff; }
            set
            {
                // Same steps as SwitchPhaseAOff; SetAllTo covers this field too.
                if (value)
                    SetAllTo(false);

                _switchPhaseCOff = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfSwitchPhaseCOff),
                            () => _equipmentImosSetting.SwitchPhaseCOff = value));
                    else
                        _equipmentImosSetting.SwitchPhaseCOff = value;
                }

                SwitchPhaseCOffEnabled = value;

                RaiseImosPropertyChanged("SwitchPhaseCOff");
                RaisePropertyChanged("SwitchPhaseCOff");
            }
        }
        /// <summary>
        /// Ручной пуск
        /// </summary>
        public bool ManualStart
        {
            get { return _manualStart; }
            set
            {
                // The last flag in the exclusive group; a true value clears all 23 others.
                if (value)
                    SetAllTo(false);

                _manualStart = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfManualStart),
                            () => _equipmentImosSetting.ManualStart = value));
                    else
                        _equipmentImosSetting.ManualStart = value;
                }

                // Enabling ManualStart this way leaves it as the only clickable flag checkbox.
                ManualStartEnabled = value;

                RaiseImosPropertyChanged("ManualStart");
                RaisePropertyChanged("ManualStart");
            }
        }
        /// <summary>
        /// Учитывать в нормальном режиме
        /// </summary>
        public bool NormalState
        {
            get { return _normalState; }
            set
            {
                // Not part of the exclusive group: there is no SetAllTo, no enabled toggling and
                // no PropertyChanged; only the model write follows the flag pattern.
                _normalState = value;

                if (!_loading)
                {
                    if (_commandManager != null)
                        _commandManager.Execute(new CzgCommand(string.Format(Resources.EquipmentParameterChange, Resources.HeaderOfNormalState),
                            () => _equipmentImosSetting.NormalState = value));
                    else
                        _equipmentImosSetting.NormalState = value;
                }
            }
        }
        /// <summary>
        /// Тип сигнала
        /// </summary>
        public NameValueViewModel SignalType
        {
            get { return _signalType; }
            set
            {
                // A null from the binding is ignored, so the previous selection stays.
                if (value == null) return;

                _signalType = value;

                // Writes directly to the model without going through _commandManager and raises no
                // PropertyChanged; the entry's integer Value is cast back to the enum.
                if (!_loading)
                    _equipmentImosSetting.SignalType = (CZGLib.CZG2.Hdr.SignalType)value.Value;
            }
        }

        #endregion

        #region Свойства HdrConfiguration

        public override int? EquipmentNumber
        {
            get { return _equipmentNumber; }
            set
            {
                // The field always takes the value, even while loading; the model is written only
                // outside loading.
                _equipmentNumber = value;

                // Null is stored as -1 in the model. A later owner lookup by index finds nothing
                // for that value unless some equipment has Index -1.
                if (!_loading && value.HasValue)
                    _equipmentImosSetting.EquipmentNumber = value.Value;
                else if (!_loading && !value.HasValue)
                    _equipmentImosSetting.EquipmentNumber = -1;

            }
        }

        public string TooltipText
        {
            get
            {
                // With no owner, the text names only Imos.Name; with an owner, it also includes
                // EquipmentNumber, for example the bound message formatted with Imos.Name and 3.
                return EquipmentOwner == null
                           ? string.Format(Resources.ToolTipImosToHdrTable_ImosIsNotBound, Imos.Name)
                           : string.Format(Resources.ToolTipImosToHdrTable_ImosIsBound, Imos.Name, EquipmentNumber);
            }
        }

        #endregion

        #region Свойства доступности элементов

        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsUDirectMaxEnabled
        {
            // The visible state is the field AND the gate, so a field left true still reads as
            // disabled while _allEnabled is false.
            get { return _isUDirectMaxEnabled && _allEnabled; }
            set
            {
                // Passing !value: enabling this checkbox first disables all 24 and then turns this
                // one back on; disabling it re-enables all 24 unless loading. Example: value true
                // sets every field false, then _isUDirectMaxEnabled true, so only this checkbox is
                // enabled.
                SetAllEnableTo(!value);
                if (value)
                    _isUDirectMaxEnabled = value;
                // Raised even while loading, unlike the bulk notifications in
                // InvalidateCheckBoxEnables.
                RaisePropertyChanged("IsUDirectMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsUDirectMinEnabled
        {
            get { return _isUDirectMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isUDirectMinEnabled = value;
                RaisePropertyChanged("IsUDirectMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsUReverseMaxEnabled
        {
            get { return _isUReverseMaxEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isUReverseMaxEnabled = value;
                RaisePropertyChanged("IsUReverseMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsUReverseMinEnabled
        {
            get { return _isUReverseMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isUReverseMinEnabled = value;
                RaisePropertyChanged("IsUReverseMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsThreeUZeroMaxEnabled
        {
            get { return _isThreeUZeroMaxEnabled && _allEnabled; }
            set
            {
                // Same pattern: true isolates this checkbox, false restores the whole group.
                SetAllEnableTo(!value);
                if (value)
                    _isThreeUZeroMaxEnabled = value;
                RaisePropertyChanged("IsThreeUZeroMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsThreeUZeroMinEnabled
        {
            get { return _isThreeUZeroMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isThreeUZeroMinEnabled = value;
                RaisePropertyChanged("IsThreeUZeroMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsIDirectMaxEnabled
        {
            get { return _isIDirectMaxEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isIDirectMaxEnabled = value;
                RaisePropertyChanged("IsIDirectMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsIDirectMinEnabled
        {
            get { return _isIDirectMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isIDirectMinEnabled = value;
                RaisePropertyChanged("IsIDirectMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsIReverseMaxEnabled
        {
            get { return _isIReverseMaxEnabled && _allEnabled; }
            set
            {
                // The value field of another checked flag does not block this; the last enabled
                // property set wins.
                SetAllEnableTo(!value);
                if (value)
                    _isIReverseMaxEnabled = value;
                RaisePropertyChanged("IsIReverseMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsIReverseMinEnabled
        {
            get { return _isIReverseMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isIReverseMinEnabled = value;
                RaisePropertyChanged("IsIReverseMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsThreeIZeroMaxEnabled
        {
            get { return _isThreeIZeroMaxEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isThreeIZeroMaxEnabled = value;
                RaisePropertyChanged("IsThreeIZeroMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsThreeIZeroMinEnabled
        {
            get { return _isThreeIZeroMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isThreeIZeroMinEnabled = value;
                RaisePropertyChanged("IsThreeIZeroMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsFDirectMaxEnabled
        {
            get { return _isFDirectMaxEnabled && _allEnabled; }
            set
            {
                // Same pattern as IsUDirectMaxEnabled.
                SetAllEnableTo(!value);
                if (value)
                    _isFDirectMaxEnabled = value;
                RaisePropertyChanged("IsFDirectMaxEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool IsFDirectMinEnabled
        {
            get { return _isFDirectMinEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _isFDirectMinEnabled = value;
                RaisePropertyChanged("IsFDirectMinEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool ActuationReturnEnabled
        {
            get { return _actuationReturnEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _actuationReturnEnabled = value;
                RaisePropertyChanged("ActuationReturnEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchOnEnabled
        {
            get { return _switchOnEnabled && _allEnabled; }
            set
            {
                // Called from SwitchOn's setter with the flag's new value, which is how checking
                // it disables the others.
                SetAllEnableTo(!value);
                if (value)
                    _switchOnEnabled = value;
                RaisePropertyChanged("SwitchOnEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseAOnEnabled
        {
            get { return _switchPhaseAOnEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseAOnEnabled = value;
                RaisePropertyChanged("SwitchPhaseAOnEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseBOnEnabled
        {
            get { return _switchPhaseBOnEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseBOnEnabled = value;
                RaisePropertyChanged("SwitchPhaseBOnEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseCOnEnabled
        {
            get { return _switchPhaseCOnEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseCOnEnabled = value;
                RaisePropertyChanged("SwitchPhaseCOnEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchOffEnabled
        {
            get { return _switchOffEnabled && _allEnabled; }
            set
            {
                // Same pattern as IsUDirectMaxEnabled.
                SetAllEnableTo(!value);
                if (value)
                    _switchOffEnabled = value;
                RaisePropertyChanged("SwitchOffEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseAOffEnabled
        {
            get { return _switchPhaseAOffEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseAOffEnabled = value;
                RaisePropertyChanged("SwitchPhaseAOffEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseBOffEnabled
        {
            get { return _switchPhaseBOffEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseBOffEnabled = value;
                RaisePropertyChanged("SwitchPhaseBOffEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool SwitchPhaseCOffEnabled
        {
            get { return _switchPhaseCOffEnabled && _allEnabled; }
            set
            {
                SetAllEnableTo(!value);
                if (value)
                    _switchPhaseCOffEnabled = value;
                RaisePropertyChanged("SwitchPhaseCOffEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool ManualStartEnabled
        {
            get { return _manualStartEnabled && _allEnabled; }
            set
            {
                // Same pattern; the last flag's enabled property in the group.
                SetAllEnableTo(!value);
                if (value)
                    _manualStartEnabled = value;
                RaisePropertyChanged("ManualStartEnabled");
            }
        }
        /// <summary>
        /// Свойство доступности элемента
        /// </summary>
        public bool NormalStateEnabled
        {
            // Gated only by oscillography, not by _allEnabled, so this checkbox does not depend on
            // which equipment is selected. InvalidateCheckBoxEnables does not raise it.
            get { return _normalStateEnabled && IsEnabledByOscillography; }
            set
            {
                // Changes only this checkbox; the flag group's enabled fields are not touched.
                _normalStateEnabled = value;
                RaisePropertyChanged("NormalStateEnabled");
            }
        }

        /// <summary>
        /// All start true, so before any flag is checked the flag checkboxes are enabled exactly
        /// when _allEnabled is true. SetAllEnableTo and ClearValues move the 24 flag fields
        /// together.
        /// </summary>
        private bool _isUDirectMaxEnabled = true;
        private bool _isUDirectMinEnabled = true;
        private bool _isUReverseMaxEnabled = true;
        private bool _isUReverseMinEnabled = true;
        private bool _isThreeUZeroMaxEnabled = true;
        private bool _isThreeUZeroMinEnabled = true;
        private bool _isIDirectMaxEnabled = true;
        private bool _isIDirectMinEnabled = true;
        private bool _isIReverseMaxEnabled = true;
        private bool _isIReverseMinEnabled = true;
        private bool _isThreeIZeroMaxEnabled = true;
        private bool _isThreeIZeroMinEnabled = true;
        private bool _isFDirectMaxEnabled = true;
        private bool _isFDirectMinEnabled = true;
        private bool _actuationReturnEnabled = true;
        private bool _switchOnEnabled = true;
        private bool _switchPhaseAOnEnabled = true;
        private bool _switchPhaseBOnEnabled = true;
        private bool _switchPhaseCOnEnabled = true;
        private bool _switchOffEnabled = true;
        private bool _switchPhaseAOffEnabled = true;
        private bool _switchPhaseBOffEnabled = true;
        private bool _switchPhaseCOffEnabled = true;
        private bool _manualStartEnabled = true;
        /// <summary>
        /// Changed only by the NormalStateEnabled setter.
        /// </summary>
        private bool _normalStateEnabled = true;
        #endregion

        #region static SignalTypeDataSource
        /// <summary>
        /// Runs once per type, and the list is shared by every instance. ClearValues takes the
        /// first entry, so its position matters; LoadFrom matches by Value and does not depend on
        /// order.
        /// </summary>
        static EquipmentImosSettingViewModel()
        {
            SignalTypeDataSource = new List<NameValueViewModel>
                {
                    new NameValueViewModel
                        {
                            // Each entry pairs a localized resource name with the enum's integer
                            // value, which the SignalType setter casts back to the enum.
                            Name = Resources.EnumSignalTypeName_NotSelected,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.NotSelected
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_StartReturn,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.StartReturn
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_TriggerReturn,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.TrigerReturn
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_AddedRemoved,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.AddedRemoved
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_OnOff,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.OnOff
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_ManualStart,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.ManualStart
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_Hdr_Test,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.Test
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_Blocking,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.Blocking
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_SelfDiagnosis,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.SelfDiagnosis
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_Fault,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.Fault
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_Failure,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.Failure
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_Warning,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.Warning
                        },
                    new NameValueViewModel
                        {
                            Name = Resources.EnumSignalTypeName_AllowedBlocked,
                            Value = (int)CZGLib.CZG2.Hdr.SignalType.AllowedBlocked
                        }
                };
        }

        /// <summary>
        /// Public and settable: a replacement list changes what LoadFrom can match and what
        /// ClearValues picks, and a null list makes FirstOrDefault throw ArgumentNullException.
        /// </summary>
        public static IEnumerable<NameValueViewModel> SignalTypeDataSource { get; set; }

        #endregion

        #endregion

        #endregion
    }
}
