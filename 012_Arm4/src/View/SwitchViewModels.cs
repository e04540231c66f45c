/*
 * Backs the switch configuration screens. The screens show the switch's event log, the
 * signal-source rows of a switch control, and resource settings: wear degrees, per-phase input
 * assignments, signal delays and the off/on resource tables. Every class reaches its model through
 * the Owner chain of ViewModelBase, mostly SwitchControlViewModel.SwitchControl and its CZGSwitch.
 * Setters write straight into those model objects, reject bad input with ValidationException
 * before writing, and raise property notifications by name. SwitchResourceViewModel builds all of
 * its child view models once, in its constructor, and only when the control has a switch.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Linq;
using System.Windows;
using Arm4.Model;
using Melrevio.Base;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG;
using Melrevio.Switch;
using Telerik.Windows.Controls;
using Melrevio.Common;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Melrevio.CZGLib.LZG2;
using Syrotec.AltFXtension;

namespace Arm4.View
{
    /// <summary>
    /// Wraps one SwitchEvent for a row of the event list, with its position in the list kept in
    /// Index.
    /// </summary>
    internal class SwitchEventViewModel : ViewModelBase<SwitchControlViewModel>
    {
        public readonly SwitchEvent Event;
        public int Index { get; set; }

        public DateTime Time
        {
            get { return Event.Date; }
        }

        public string Phase
        {
            // The event's phase number is used directly as an index into the phase list held three
            // owners above the switch control.
            get { return Owner.SwitchControl.Owner.Owner.SwitchPhaseList[Event.SwitchPhaseNo].Name; }
        }

        public SwitchState State
        {
            get { return Event.State; }
        }

        public string Value
        {
            get
            {
                // A measured value is shown only for the position states On and Off, with four
                // decimals (12.5 becomes "12.5000"). Command, reset and other states show an empty
                // cell.
                return State == SwitchState.Off || State == SwitchState.On
                    ? Event.Value.ToString("F4")
                    : "";
            }
        }

        public string StateText
        {
            get
            {
                // Known states map to localized short texts, and any other state falls back to its
                // enum name.
                switch (State)
                {
                    case SwitchState.ControlOff: return Cfg.Properties.Resources.CmdOff;
                    case SwitchState.ControlOn: return Cfg.Properties.Resources.CmdOn;
                    case SwitchState.Off: return Cfg.Properties.Resources.OffShortName;
                    case SwitchState.On: return Cfg.Properties.Resources.OnShortName;
                    case SwitchState.GoChecking: return Cfg.Properties.Resources.Reset;
                    default: return State.ToString();
                }
            }
        }

        public SwitchEventViewModel(SwitchControlViewModel owner, SwitchEvent e, int index)
            : base(owner)
        {
            Event = e;
            Index = index;
        }
    }

    /// <summary>
    /// Plain data holder for one named value plus one value per phase, with no change notification.
    /// </summary>
    internal class SwitchRowViewModel
    {
        public string Name { get; set; }
        public double Val { get; set; }
        public double ValA { get; set; }
        public double ValB { get; set; }
        public double ValC { get; set; }
    }

    /// <summary>
    /// Edits one signal slot: the element at _index of one of the switch control's signal lists.
    /// The getter and setter of SwitchStateSource find which list this is by reference identity,
    /// and that decides which source-type property of the control the row reads and writes.
    /// </summary>
    internal class SwitchParamViewModel : ViewModelBase<SwitchControlViewModel>
    {
        private readonly CzgSwitchControl _switchControl;
        private readonly IList<ISwitchControlSignalSource> _listSignals;
        private readonly int _index;
        public string Name { get; }
        public string Group { get; }
        /// <summary>
        /// The choices come from the owner's owner, filtered by the current source type. When that
        /// owner is not a SwitchUnitsSettingsViewModel, the list is empty.
        /// </summary>
        public List<KeyValuePair<object, string>> Values => (Owner.Owner as SwitchUnitsSettingsViewModel)?.GetSource(SwitchStateSource) ?? new List<KeyValuePair<object, string>>();
        /// <summary>
        /// True only for rows on the off/double-position state list or the on-state list, where a
        /// chosen signal is also bound as a start signal.
        /// </summary>
        public bool IsBindingStartSignalSwitch => _switchControl != null && (ReferenceEquals(_listSignals, _switchControl.OffOrDpStateSignals) || ReferenceEquals(_listSignals, _switchControl.OnStateSignals));
        public bool IsEnabledSource { get; set; }
        /// <summary>
        /// Tells the two state lists apart: true for the off/double-position list, which binds with
        /// slot 0, and false for the on list, which binds with slot 1.
        /// </summary>
        public bool IsBindingOf => _switchControl != null && ReferenceEquals(_listSignals, _switchControl.OffOrDpStateSignals);

        public SwitchSignalSourceType SwitchStateSource
        {
            get
            {
                // With no switch control, the row behaves as an Imos2 source.
                if (_switchControl == null) return SwitchSignalSourceType.Imos2;
                // ReferenceEquals compares list instances, not contents, so _listSignals must be
                // the very object the control's property returns. Index 0 uses the common source
                // type, and higher indexes use the per-phase type.
                if (ReferenceEquals(_listSignals, _switchControl.OffOrDpStateSignals) ||
                    ReferenceEquals(_listSignals, _switchControl.OnStateSignals))
                    return _index == 0 ? _switchControl.StateSignalSourceType : _switchControl.PhaseStateSignalSourceType;
                if (ReferenceEquals(_listSignals, _switchControl.EnableOpenIndexes) ||
                    ReferenceEquals(_listSignals, _switchControl.EnableCloseIndexes))
                    return _switchControl.OnOffEnableSourceType;
                if (ReferenceEquals(_listSignals, _switchControl.SubstitutionSignIndexes))
                    return _switchControl.SubstitutionSignSourceType;
                if (ReferenceEquals(_listSignals, _switchControl.LocalControlIndexes))
                    return _index == 0 ? _switchControl.LocalControlSourceType : _switchControl.PhaseLocalControlSourceType;
                if (ReferenceEquals(_listSignals, _switchControl.OffSignalIndexes) ||
                    ReferenceEquals(_listSignals, _switchControl.OnSignalIndexes))
                    return _switchControl.OnOffSignalSourceType;
                
                // A list that matches none of the control's lists is an error for the getter.
                throw new ArgumentException("SwitchStateSource");
            }
            set
            {
                // The setter uses the same dispatch as the getter. A list that matches nothing
                // leaves every source type as it was, and UpdateParameters still runs.
                if (ReferenceEquals(_listSignals, _switchControl.OffOrDpStateSignals) ||
                    ReferenceEquals(_listSignals, _switchControl.OnStateSignals))
                    if (_index == 0)
                        _switchControl.StateSignalSourceType = value;
                    else
                        _switchControl.PhaseStateSignalSourceType = value;
                if (ReferenceEquals(_listSignals, _switchControl.EnableOpenIndexes) ||
                    ReferenceEquals(_listSignals, _switchControl.EnableCloseIndexes))
                    _switchControl.OnOffEnableSourceType = value;
                if (ReferenceEquals(_listSignals, _switchControl.SubstitutionSignIndexes))
                    _switchControl.SubstitutionSignSourceType = value;
                if (ReferenceEquals(_listSignals, _switchControl.LocalControlIndexes))
                    if (_index == 0)
                        _switchControl.LocalControlSourceType = value;
                    else
                        _switchControl.PhaseLocalControlSourceType = value;
                if (ReferenceEquals(_listSignals, _switchControl.OffSignalIndexes) ||
                    ReferenceEquals(_listSignals, _switchControl.OnSignalIndexes))
                    _switchControl.OnOffSignalSourceType = value;
                Owner.UpdateParameters();
            }
        }

        public string SwitchStateSourceName
        {
            // The name is looked up from the current source type. The empty setter discards
            // anything assigned to it.
            get { return SwitchControlViewModel.SwitchStateSourceTypeNames[SwitchStateSource]; }
            set { }
        }

        public List<KeyValuePair<SwitchSignalSourceType, string>> SwitchTypeSourceStateDs { get; set; }

        public SwitchParamViewModel(SwitchControlViewModel owner, CzgSwitchControl switchControl, string name, IList<ISwitchControlSignalSource> list,
            int index, bool enabled, string @group = null, List<SwitchSignalSourceType> switchTypeSourceState = null)
            : base(owner)
        {
            _switchControl = switchControl;
            Name = name;
            _listSignals = list;
            _index = index;
            Group = @group;
            // Each allowed type is paired with its display name. A type missing from the name map
            // yields a default pair with a null name. Without a list, SwitchTypeSourceStateDs
            // stays null.
            if (switchTypeSourceState != null)
                SwitchTypeSourceStateDs = switchTypeSourceState
                    .Select(t => SwitchControlViewModel.SwitchStateSourceTypeNames
                        .FirstOrDefault(x => x.Key == t))
                    .ToList();
            IsEnabledSource = enabled;
        }

        /// <summary>
        /// Reads the slot at _index and casts it to CZGObject. Writing stores the value only if it
        /// has the type the current source expects.
        /// </summary>
        public CZGObject Value
        {
            get { return (CZGObject) _listSignals[_index]; }
            set
            {
                // The configuration is marked changed before any check, so even a set that stores
                // nothing counts as a change.
                MainViewModel.Instance.NotifyConfigChanged();
                if (_listSignals == null) return;
                ICZGRegistratorEvent regEvent = null;

                //Если выбран тип источника данных Imos 2 (включает Dp, Bi)
                if (SwitchStateSource.In(SwitchSignalSourceType.Imos2, SwitchSignalSourceType.MmsPaketBo,
                    SwitchSignalSourceType.BoLogic))
                {
                    // The "as" cast means a value of another type stores null in the slot rather
                    // than the value.
                    var imos2 = value as CzgImos2;
                    _listSignals[_index] = imos2;
                    if (value == null || _switchControl == null) return;
                    // For state-list rows, the signal is also bound as a start signal, with slot 0
                    // for the off/double-position list and slot 1 for the on list.
                    if (IsBindingStartSignalSwitch)
                        _switchControl.BindingStartSignalSwitch(_index, IsBindingOf ? 0 : 1, imos2);

                    regEvent = imos2?.RegistratorEvent;
                }
                //Если выбран тип источника данных GOOSE
                else if (SwitchStateSource.In(SwitchSignalSourceType.IecGoosePacket, SwitchSignalSourceType.GooseLogic))
                {
                    var goose = value as InGoosePacketDataEntry;
                    // A value that is not a GOOSE data entry clears the slot and stops here.
                    _listSignals[_index] = goose;
                    if (goose == null) return;
                    regEvent = goose.RegistratratorEvent;
                }
                //Если выбран тип источника данных Круг приёма Suwave
                else if (SwitchStateSource == SwitchSignalSourceType.SuwaveRecBlock)
                {
                    _listSignals[_index] = value as CzgReceptBlockCircuit2;
                    if (value == null || _switchControl == null) return;
                    regEvent = ((CzgReceptBlockCircuit2) value).RegistratratorEvent;
                }

                // Reached only when the stored object has a registrator event. Registration is
                // then enabled and switched on for every interface of the control's owner's owner,
                // and Value is notified. The early returns above skip that notification.
                if (regEvent == null) return;
                var ifaces = _switchControl.Owner.Owner.InterfaceList;
                regEvent.RegistrationState.SetRegistrationEnableForInterfaces(ifaces, true);
                regEvent.RegistrationState.SetRegistrationForInterfaces(ifaces, true);
                OnPropertyChanged("Value");
            }
        }

        public bool IsEnabled
        {
            get
            {
                // Only Imos2 rows with a switch can be disabled. A row is disabled when the start
                // resource is calculated by inputs and the row is a state-signal row, unless it is
                // index 0 of a Control or DP control. For example, with mode ResourseByImos, a
                // state row at index 1 gives !(true) || false, which is disabled. Index 0 with
                // subtype DP stays enabled.
                if (SwitchStateSource == SwitchSignalSourceType.Imos2)
                    if (_switchControl?.Switch != null)
                        return !(_switchControl.Switch.StartResourceCalcMode == StartResourceCalcType.ResourseByImos &&
                                 IsBindingStartSignalSwitch) ||
                               (_index == 0 && ((_switchControl.SubType == SwitchControlSubType.Control) ||
                                                (_switchControl.SubType == SwitchControlSubType.DP)));
                return true;
            }
        }
    }

    /// <summary>
    /// Resource page for one switch. Its child lists and tables are created in the constructor and
    /// point back here for the switch and its phase count.
    /// </summary>
    internal class SwitchResourceViewModel : ViewModelBase<SwitchControlViewModel>
    {
        //Ресурс
        public List<SwitchResourceDegreesViewModel> ResourceDegreesList { get; set; } 
            = new List<SwitchResourceDegreesViewModel>();
        
        //Факторы
        public List<SwitchPhaseOnOffFactorViewModel> PhaseOnOffFactorsList { get; set; }
            = new List<SwitchPhaseOnOffFactorViewModel>();

        //Задержки
        public List<SwitchSignalsDelayViewModel> SignalsDelaysList { get; set; }
            = new List<SwitchSignalsDelayViewModel>();

        /// <summary>
        /// Switch can be null, and the getters below then fall back to defaults such as false,
        /// empty text or TableByDefault.
        /// </summary>
        public CZGSwitch Switch => Owner.SwitchControl.Switch;
        public bool ThreePhase => Switch?.PhaseCount == 3;
        public string Name => Switch?.Name ?? string.Empty;

        public bool On
        {
            get { return Switch?.On ?? false; }
            set { Switch.On = value; }
        }

        public bool CalculatingShowing => 
            Switch?.ResourceCalculatingShowing ?? false;

        public SwitchResourceTableViewModel OffTable { get; private set; }
        public SwitchResourceTableViewModel OnTable { get; private set; }
        public string SwitchPhaseAName { get; }
        public string SwitchPhaseBName { get; }
        public string SwitchPhaseCName { get; }

        public SwitchResourceType Type
        {
            get { return Switch?.ResourceType ?? SwitchResourceType.TableByDefault; }
            set
            {
                // Choosing TableOnOff first synchronizes the start-signal bindings. The factor
                // rows then refresh their input names, since those bindings may have changed.
                Switch.ResourceType = value;
                
                if(value == SwitchResourceType.TableOnOff) Owner.SwitchControl.SynchronizationBindingStartSignalsSwitch();
                
                PhaseOnOffFactorsList.ForEach(x => x.UpdateValues());
                OnPropertyChanged("IsPhaseOnOffFactorsTableVisible");
            }
        }

        /// <summary>
        /// The factors table is hidden only when switch resources are merged and the type is
        /// TableOnOff.
        /// </summary>
        public bool IsPhaseOnOffFactorsTableVisible => 
            !Owner.Owner.IsMergeSwitchResource || Type != SwitchResourceType.TableOnOff;

        private string GetVectorTitle(int phaseIndex)
        {
            // Any failure in reading the first vector name of the phase falls back to the
            // localized phase letter. This covers a missing switch, phase or vector. Indexes above
            // 2 fall back to an empty string.
            try
            {
                return Switch.GetPhase(phaseIndex).SwitchVectors[0].Name;
            }
            catch
            {
                switch (phaseIndex)
                {
                    case 0: return Cfg.Properties.Resources.PhaseA;
                    case 1: return Cfg.Properties.Resources.PhaseB;
                    case 2: return Cfg.Properties.Resources.PhaseC;
                    default:
                        return string.Empty;
                }
            }
        }

        /// <summary>
        /// Each limit value is converted to an int and cast to StartResourceCalcType, paired with
        /// its name. When the SwitchResurs4 limit is absent, the list is empty.
        /// </summary>
        public List<KeyValuePair<StartResourceCalcType, string>> StartResourceCalcModes => Owner.SwitchControl.Owner.Owner
            .LZGConfig.LimitsList.SwitchResurs4?.Values
            .Select(x => new KeyValuePair<StartResourceCalcType, string>((StartResourceCalcType) Convert.ToInt32(x.Value), x.Name)).ToList()
            ?? new List<KeyValuePair<StartResourceCalcType, string>>();

        public StartResourceCalcType StartResourceCalcMode => Switch?.StartResourceCalcMode ?? StartResourceCalcType.ResourseByTable;

        public string StartResourceCalcModeName
        {
            get
            {
                // Looks for the limit entry whose integer value equals the current mode. If there
                // is no limit or no match, the name is empty.
                if (Owner.SwitchControl.Owner.Owner.LZGConfig.LimitsList.SwitchResurs4 == null)
                    return string.Empty;
                var currentPoperaion = Owner.SwitchControl.Owner.Owner.LZGConfig.LimitsList.SwitchResurs4.Values
                    .FirstOrDefault(v => Convert.ToInt32(v.Value) == (int) StartResourceCalcMode);
                return currentPoperaion?.Name ?? string.Empty;
            }
        }

        public SwitchResourceViewModel(SwitchControlViewModel owner)
            : base(owner)
        {
            // Without a switch, no children are created. The lists stay empty, OffTable and
            // OnTable stay null, and the phase names stay null.
            if (Owner.SwitchControl.Switch == null) return;
            // Four degree rows use indexes 0 to 3 and are shown as degrees 1 to 4.
            for (int i = 0; i < 4; i++)
            {
                ResourceDegreesList.Add(new SwitchResourceDegreesViewModel(this, i));
            }
            // One factor row per phase, so a single-phase switch gets only row A.
            for (int i = 0; i < Switch.PhaseCount; i++)
            {
                PhaseOnOffFactorsList.Add(new SwitchPhaseOnOffFactorViewModel(this, i));
            }
            OffTable = new SwitchResourceTableViewModel(this, SwitchTableInfoType.Off);
            OnTable = new SwitchResourceTableViewModel(this, SwitchTableInfoType.On);

            SwitchPhaseAName = GetVectorTitle(0);
            // Phase B and C names are set only for a three-phase switch and are otherwise null.
            if (ThreePhase)
            {
                SwitchPhaseBName = GetVectorTitle(1);
                SwitchPhaseCName = GetVectorTitle(2);
            }

            // Without merged resources there are four delay rows bound to DT1 to DT4. With merged
            // resources, only DT1 and DT2 are offered, under the off/on labels.
            if (!Owner.Owner.IsMergeSwitchResource)
            {
                SignalsDelaysList = new List<SwitchSignalsDelayViewModel>
                {
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.SwitchPositionOff, 0),
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.SwitchPositionOn, 1),
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.SwitchOffCommand, 2),
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.SwitchOnCommand, 3)
                };
            }
            else
            {
                SignalsDelaysList = new List<SwitchSignalsDelayViewModel>
                {
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.WhenOffMs, 0),
                    new SwitchSignalsDelayViewModel(this, Cfg.Properties.Resources.WhenOnMs, 1)
                };
            }

        }
    }

    /// <summary>
    /// One wear degree of the switch, with a value per phase read from the operation degree at
    /// _operationDegreeIndex.
    /// </summary>
    internal class SwitchResourceDegreesViewModel : ViewModelBase<SwitchResourceViewModel>
    {
        public string Name { get; }
        private int _operationDegreeIndex;
        private const double ValMin = 0.0;
        private const double ValMax = 1000000.0;

        public double ValA
        {
            // Reads are rounded to two decimals (1234.5678 shows as 1234.57), while a write stores
            // the value exactly as given.
            get { return Math.Round(Owner.Switch.GetPhase(0).GetOperationDegreeValue(_operationDegreeIndex), 2); }
            set
            {
                ValValidating(value);
                Owner.Switch.GetPhase(0).SetOperationDegreeValue(_operationDegreeIndex, value);
                OnPropertyChanged("ValA");
            }
        }

        public double ValB
        {
            get
            {
                // On a switch that is not three-phase, B and C read as 0.
                return Owner.ThreePhase
                    ? Math.Round(Owner.Switch.GetPhase(1).GetOperationDegreeValue(_operationDegreeIndex), 2)
                    : 0.0;
            }
            set
            {
                ValValidating(value);
                Owner.Switch.GetPhase(1).SetOperationDegreeValue(_operationDegreeIndex, value);
                OnPropertyChanged("ValB");
            }
        }

        public double ValC
        {
            get
            {
                return Owner.ThreePhase
                    ? Math.Round(Owner.Switch.GetPhase(2).GetOperationDegreeValue(_operationDegreeIndex), 2)
                    : 0.0;
            }
            set
            {
                ValValidating(value);
                Owner.Switch.GetPhase(2).SetOperationDegreeValue(_operationDegreeIndex, value);
                OnPropertyChanged("ValC");
            }
        }

        /// <summary>
        /// Accepts 0 to 1000000 inclusive. The setters call this before writing, so a rejected
        /// value such as -1 leaves the model unchanged.
        /// </summary>
        private static void ValValidating(double val)
        {
            if (val < ValMin || val > ValMax)
            {
                throw new ValidationException(string.Format(
                    Cfg.Properties.Resources.TheValueMustBeInTheRange,
                    ValMin, ValMax));
            }
        }

        public SwitchResourceDegreesViewModel(SwitchResourceViewModel owner, int operationDegreeIndex)
            : base(owner)
        {
            _operationDegreeIndex = operationDegreeIndex;
            // The displayed degree number is one-based: index 0 gives degree 1.
            Name = string.Format(Cfg.Properties.Resources.Degree0, operationDegreeIndex + 1);
        }
    }

    /// <summary>
    /// Shows, for one phase, which matrix inputs sit in the four parameter slots of the phase's
    /// first switch condition: off, on, off command and on command.
    /// </summary>
    internal class SwitchPhaseOnOffFactorViewModel : ViewModelBase<SwitchResourceViewModel>
    {
        //Факторы для фаз А, B, C
        public string Name { get; }
        public string OffImos => GetImosName(0);
        public string OnImos => GetImosName(1);
        public string CmdOffImos => GetImosName(2);
        public string CmdOnImos => GetImosName(3);
        private int _phaseIndex;

        public SwitchPhaseOnOffFactorViewModel(SwitchResourceViewModel owner, int phaseIndex)
            : base(owner)
        {
            _phaseIndex = phaseIndex;
            // Any phase index other than 0 or 1 is labelled C.
            Name = _phaseIndex == 0 ? "A" : _phaseIndex == 1 ? "B" : "C";
        }

        private string GetImosName(int index)
        {
            // The input list is rebuilt on every call, so the text always reflects the current
            // matrix inputs.
            var imosHeaderList = Owner.Switch.Owner.Owner.GetMatrixInputs().ToList();
            var phase = Owner.Switch.GetPhase(_phaseIndex);
            var switchConditionListImos = phase.SwitchConditions[0].Parameters;
            // A parameter is shown only if it is one of the matrix inputs. Anything else, null
            // included, shows as "none".
            var currentImos = imosHeaderList.Contains<object>(switchConditionListImos[index])
                ? (ICzgImos) switchConditionListImos[index]
                : null;
            // The one-based index with a colon is padded to five characters, then the name
            // follows. Index 6 named X gives "7:    X".
            return currentImos != null
                ? string.Format(
                    System.Globalization.CultureInfo.CurrentCulture,
                    "{0,-5} {1}", (currentImos.Index + 1)
                    .ToString(System.Globalization.CultureInfo.CurrentCulture)
                    + ":", currentImos.Name)
                : "none";
        }

        /// <summary>
        /// Called from the resource type setter so that all four input names are read again after
        /// bindings change.
        /// </summary>
        public void UpdateValues()
        {
            OnPropertyChanged("OffImos");
            OnPropertyChanged("OnImos");
            OnPropertyChanged("CmdOffImos");
            OnPropertyChanged("CmdOnImos");
        }
    }

    /// <summary>
    /// One delay row, where _dtIndex 0 to 3 selects the switch's DT1 to DT4.
    /// </summary>
    internal class SwitchSignalsDelayViewModel : ViewModelBase<SwitchResourceViewModel>
    {
        public string Name { get; }
        private int _dtIndex;

        public int Param
        {
            get
            {
                // An index outside 0 to 3 reads 0, and writes to it are ignored.
                switch (_dtIndex)
                {
                    case 0:
                        return Owner.Switch.DT1;
                    case 1:
                        return Owner.Switch.DT2;
                    case 2:
                        return Owner.Switch.DT3;
                    case 3:
                        return Owner.Switch.DT4;
                    default:
                        return 0;
                }
            }
            set
            {
                switch (_dtIndex)
                {
                    case 0:
                        // DT1 is checked against the SwitchResurs5 limit of the statically held
                        // configuration, not the one reached through the owner chain. If that
                        // limit is absent, only negative values are rejected. With a limit of 0 to
                        // 500, for example, 600 is rejected.
                        LzgLimitRange limitDt1 = MainViewModel.T200Static.Config.LZGConfig.LimitsList.SwitchResurs5;
                        if (limitDt1 != null)
                        {
                            if (value < limitDt1.Min || value > limitDt1.Max)
                                throw new ValidationException(string.Format(
                                    Cfg.Properties.Resources.PageViewModelBase_ValueNotIncludedInRange, limitDt1.Min,
                                    limitDt1.Max));
                        }
                        else
                        {
                            if (value < 0)
                                throw new ValidationException(Cfg.Properties.Resources.TheValueMustBePositiveInteger);
                        }
                        Owner.Switch.DT1 = value;
                        break;
                    case 1:
                        // DT2 follows the same rule, using the SwitchResurs6 limit.
                        LzgLimitRange limitDt2 = MainViewModel.T200Static.Config.LZGConfig.LimitsList.SwitchResurs6;
                        if (limitDt2 != null)
                        {
                            if (value < limitDt2.Min || value > limitDt2.Max)
                                throw new ValidationException(string.Format(
                                    Cfg.Properties.Resources.PageViewModelBase_ValueNotIncludedInRange, limitDt2.Min,
                                    limitDt2.Max));
                        }
                        else
                        {
                            if (value < 0)
                                throw new ValidationException(Cfg.Properties.Resources.TheValueMustBePositiveInteger);
                        }
                        Owner.Switch.DT2 = value;

                        break;
                    case 2:
                        // DT3 and DT4 have no configured range, so only negative values are
                        // rejected.
                        if (value < 0)
                            throw new ValidationException(Cfg.Properties.Resources.TheValueMustBePositiveInteger);
                        Owner.Switch.DT3 = value;
                        break;
                    case 3:
                        if (value < 0)
                            throw new ValidationException(Cfg.Properties.Resources.TheValueMustBePositiveInteger);
                        Owner.Switch.DT4 = value;
                        break;
                }

            }
        }

        public SwitchSignalsDelayViewModel(SwitchResourceViewModel owner, string name, int dtIndex)
            : base(owner)
        {
            Name = name;
            _dtIndex = dtIndex;
        }
    }

    /// <summary>
    /// Exposes either the off or the on resource table of the switch as a list of point rows, plus
    /// the selected point.
    /// </summary>
    internal class SwitchResourceTableViewModel : ViewModelBase<SwitchResourceViewModel>
    {

        public SwitchTableInfoType SwitchTableType;

        /// <summary>
        /// Reads as false when there is no owner.
        /// </summary>
        public bool ThreePhase => Owner?.ThreePhase ?? false;

        public CZGSwitchTable SwitchTable { get; }

        private SwitchResourceTableItemViewModel _selectedPoint;

        public SwitchResourceTableItemViewModel SelectedPoint
        {
            get { return _selectedPoint; }
            set
            {
                _selectedPoint = value;
                OnPropertyChanged("SelectedPoint");
            }
        }

        public System.Collections.ObjectModel.ObservableCollection<SwitchResourceTableItemViewModel>
            Points
        {
            get;
            private set;
        } = new System.Collections.ObjectModel.ObservableCollection<SwitchResourceTableItemViewModel>();

        public SwitchResourceTableViewModel(SwitchResourceViewModel owner, SwitchTableInfoType switchTableType)
            : base(owner)
        {
            SwitchTableType = switchTableType;
            // The table is fetched by type once. Points is filled only here, so it matches the
            // table's count at construction time.
            SwitchTable = Owner.Switch.GetSwitchTable(SwitchTableType);
            for (int i = 0; i < SwitchTable.Count; i++)
                Points.Add(new SwitchResourceTableItemViewModel(this, i));
        }
    }
}
