/*
 * Holds the configuration of one switching-device control. It keeps its settings in CZG
 * parameters: type, subtype, linked switch, name, control model and several signal-source types.
 * It also keeps nine four-slot signal-source lists, an Originator whose protocol changes are
 * passed on to the owning collection, and IEC 61850 naming data (prefix, instance numbers, logical
 * nodes). When the state source is IMOS and binding is enabled, the IMOS elements in the state
 * lists are copied into condition 0 of the linked switch's phases. It listens to inbound GOOSE
 * packet settings so that entries which are removed, or whose type changes from dps, are cleared
 * from OffOrDpStateSignals. It also serves as a data-set row and client signal, and its nested
 * phase objects take the three indexes that follow it.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Switch;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Server;
using Melrevio.CZGLib.LZG.Units;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using static IEC61850.CidEnums;
using IEC61850TreeModel.Classes.IEC61850Project;

namespace Melrevio.CZGLib.CZG2
{
    [Serializable]
    public class CzgSwitchControl : CZGElement<CzgSwitchControls>, ISignalSource, IDataSetViewModel, IClientSignal
    {
        #region CZG-параметры
        #region Private fields

        /// <summary>
        /// Backing field for Originator; only the property setter writes it, so the ProtocolChanged
        /// subscription always follows the current originator.
        /// </summary>
        private Originator _originator;
        /// <summary>
        /// These seven parameters back the *SourceType properties further down. The constructor
        /// sets all of them to Imos except the on/off signal source, which starts as VirtualInput.
        /// </summary>
        private ICzgParameter<SwitchSignalSourceType> _stateSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _phaseStateSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _onOffEnableSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _substitutionSignSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _localControlSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _phaseLocalControlSourceType_Param;
        private ICzgParameter<SwitchSignalSourceType> _onOffSignalSourceType_Param;

        #endregion

        #region AutoCreated Params
        public ICzgParameter<SwitchControlType> Type_Param { get; private set; }
        public SwitchControlType Type
        {
            get
            {
                return GetCzgParameterValue(Type_Param);
            }

            set
            {
                // Returning early on an unchanged value means SetPrefixLn, which renumbers the
                // prefix, runs only on a real change.
                if (Type == value)
                {
                    return;
                }
                SetCzgParameterValue(Type_Param, value);
                // Runs after the value is stored because SetPrefixLn reads Type to choose the
                // prefix and count same-type siblings.
                SetPrefixLn();
            }
        }

        private LzgSwitchingDevicesLogicBuffer logicBuffer
        {
            get
            {
                // Picks the first switching-device logic buffer of the owning configuration, or
                // null when any link in the owner chain is missing.
                return Owner?.Owner?.LZGConfig?.ListLogicBuffers?.OfType<LzgSwitchingDevicesLogicBuffer>().FirstOrDefault();
            }
        }

        public int LogicBufferOutCount
        {
            get
            {
                // Bits whose Key is true are counted only for three-phase controls. Example: a
                // buffer of 5 bits with 2 keyed true gives 3 for a single-phase control and 5 for
                // a three-phase one; with no buffer the count is 0.
                return logicBuffer?.Bits.Count(x => !x.Key || PhasesCount != 1) ?? 0;
            }
        }

        public List<string> BufferBitNames
        {
            get
            {
                if (logicBuffer == null) return new List<string>();
                // The UI culture name picks the label language: a "ru" prefix selects Ru, "es"
                // selects Es, and anything else selects En. The filter matches
                // LogicBufferOutCount, so the names line up one-to-one with the counted outputs.
                var curThread = Thread.CurrentThread.CurrentUICulture.Name.ToLower();
                return
                    logicBuffer.Bits.Where(x => !x.Key || PhasesCount != 1)
                        .Select(
                            x =>
                                (curThread.StartsWith("ru") ? x.Value.Ru :
                                        curThread.StartsWith("es") ? x.Value.Es :
                                            x.Value.En))
                        .ToList();
            }

        }

        public int LogicBufferOutStartIndex
        {
            get
            {
                if (Owner?.Owner == null || !Owner.Any()) return 0;

                var cfg = Owner.Owner;
                // Originator.Protocol is treated as a 1-based index into ProgramProtocols. Only
                // controls with a lower Index whose protocol is IEC 61850 take up buffer outputs
                // before this one.
                var prevIecControls = Owner.Where(x => x.Index < Index && cfg.LZGConfig.ProgramProtocols[x.Originator.Protocol - 1].IsIec61850);
                // The start offset is the sum of those earlier controls' output counts. Example:
                // earlier IEC controls with 3 and 5 outputs give a start index of 8.
                return prevIecControls.Any() ? prevIecControls.Sum(x => x.LogicBufferOutCount) : 0;
            }
        }

        public int PhasesCount
        {
            get
            {
                // Both three-phase subtypes count as 3 phases; every other subtype counts as 1.
                return SubType == SwitchControlSubType.ThreePhaseCommonDrive ||
                       SubType == SwitchControlSubType.ThreePhaseSplitDrive
                    ? 3
                    : 1;
            }
        }
        public ICzgParameter<SwitchControlSubType> SubType_Param { get; private set; }
        public SwitchControlSubType SubType
        {
            get
            {
                return GetCzgParameterValue(SubType_Param);
            }
            set
            {
                // Compares with the parameter's raw Value. On a change the owner is told first,
                // and then SetInstLn rewrites the instance numbers for the new subtype.
                if (SubType_Param.Value.Equals(value)) return;
                SetCzgParameterValue(SubType_Param, value);
                Owner.OnSubTypeChanged(this);
                SetInstLn();
            }
        }

        public Originator Originator
        {
            get
            {
                return _originator;
            }
            set
            {
                // The handler moves from the old originator to the new one, so events from a
                // replaced originator no longer arrive. The owner is notified on every real
                // assignment, including one to null.
                if (ReferenceEquals(Originator, value)) return;
                if (Originator != null) Originator.ProtocolChanged -= OnProtocolChanged;
                _originator = value;
                if (Originator != null) Originator.ProtocolChanged += OnProtocolChanged;
                if (Owner != null) Owner.OnSwitchControlProtocolChanged(this);
            }
        }

        public void OnProtocolChanged(object sender, EventArgs e)
        {
            // A protocol change on the current originator is reported to the owner the same way as
            // swapping the originator itself.
            if (Owner != null) Owner.OnSwitchControlProtocolChanged(this);
        }

        /// <summary>
        /// Создает новую сущность Принимаемого сигнала коммютационного аппарата
        /// </summary>
        public CzgSwitchControl(CzgConfig2 czgConfig2)
        {
            Type_Param = CreateCzgParameter(SwitchControlType.CurrentBreaker);
            SubType_Param = CreateCzgParameter(SwitchControlSubType.SinglePhase);
            Switch_Param = CreateCzgParameter<CZGSwitch>();
            SwitchName_param = CreateLangStringParameter("Коммутационный аппарат", "Switch control");

            // Each of the nine lists is registered as a child entity and filled with four null
            // slots. For the state lists, slot 0 is the phase-less signal and slots 1–3 are phases
            // A–C, as BindingStartSignalSwitch uses them.
            new List<CzgList<ISwitchControlSignalSource>>
            {
                (OffOrDpStateSignals = new CzgList<ISwitchControlSignalSource>(this)),
                (OnStateSignals = new CzgList<ISwitchControlSignalSource>(this)),
                (SubstitutionStateSignals = new CzgList<ISwitchControlSignalSource>(this)),


                (EnableOpenIndexes = new CzgList<ISwitchControlSignalSource>(this)),
                (EnableCloseIndexes = new CzgList<ISwitchControlSignalSource>(this)),
                (SubstitutionSignIndexes = new CzgList<ISwitchControlSignalSource>(this)),
                (LocalControlIndexes = new CzgList<ISwitchControlSignalSource>(this)),


                (OffSignalIndexes = new CzgList<ISwitchControlSignalSource>(this)),
                (OnSignalIndexes = new CzgList<ISwitchControlSignalSource>(this))
            }.ForEach(l =>
            {
                RegisterChildEntities(l);
                1.UpTo(4).Each(x => l.Add(null));
            });

            CtlModel_Param = CreateCzgParameter<LzgCtlModelBase>();
            // Keeps the parameter's ValueString equal to the selected control model's Name
            // whenever the value changes.
            CtlModel_Param.ChangedCZGParameterEvent += GetCtlModel;

            // Assigns through the Originator property, so the ProtocolChanged subscription is
            // made. The originator's Owner is set before it is registered.
            RegisterChildEntities(
                Originator = new Originator(czgConfig2)
                {
                    Owner = this
                });

            _stateSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _phaseStateSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _onOffEnableSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _substitutionSignSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _localControlSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _phaseLocalControlSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.Imos);
            _onOffSignalSourceType_Param = CreateCzgParameter(SwitchSignalSourceType.VirtualInput);

            Allowed = true;

            // One wrapper per phase, each exposed as its own client signal with an index right
            // after this control's index.
            Phases = new List<SwitchControlPhase>
            {
                new SwitchControlPhase(this, "A"),
                new SwitchControlPhase(this, "B"),
                new SwitchControlPhase(this, "C")
            };

            PrefixLN_Param = CreateCzgParameter<string>();
            CzgBay_Param = CreateCzgParameter<CzgBay>();
            SwitchgearNodesIndexes = new List<int>();
            RegisterChildEntities(SwitchgearNodes = new CzgList<LN>(this), InstLN = new CzgList<string>(this));
            // Four slots each: an unbound node, index -1 and instance names "1" to "4". SetInstLn
            // later rewrites the instance names by subtype.
            1.UpTo(4).Each(x =>
            {
                SwitchgearNodes.Add(null);
                SwitchgearNodesIndexes.Add(-1);
                InstLN.Add(x.ToString());
            });
            ControlNode_Param = CreateCzgParameter<LN>();
            InterlockingNode_Param = CreateCzgParameter<LN>();

            // Subscribes only if an owning CzgConfig2 is found at this moment; otherwise nothing
            // is hooked.
            SubscribeHandlers();
        }
        #endregion

        public event EventHandler<CzgElementEventArgs<CzgSwitchControl>> CtlModelChanged;

        public void SubscribeHandlers()
        {
            // Hooks into inbound GOOSE packet settings so that stale data-entry references in
            // OffOrDpStateSignals can be cleared. Packets added later get their list handlers
            // through AddPacketSettingEventHandler.
            var owner = OwnerHelper.GetOwner<CzgConfig2>(this);
            if (owner == null) return;
            owner.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler += RemovedPacketSetting;
            owner.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler +=
                AddPacketSettingEventHandler;
            // ToList takes a snapshot of the packet settings before handlers are attached to each
            // one.
            owner.Iec61850Settings.InGooseSettings.PacketSettings.ToList().ForEach(
                x =>
                {
                    x.DataEntries.AddDataEntryHandler += DataEntryAdded;
                    x.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;
                    foreach (var dataEntry in x.DataEntries)
                    {
                        dataEntry.ChangedDataTypeHandler += DataEntryOnChanged;
                    }
                });
        }

        public void UnsubscibeAllHandlers()
        {
            // Mirror of SubscribeHandlers: detaches the same handlers from the configuration that
            // is found at call time.
            var owner = OwnerHelper.GetOwner<CzgConfig2>(this);
            if (owner == null) return;
            owner.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler -= RemovedPacketSetting;
            owner.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler -=
                AddPacketSettingEventHandler;
            owner.Iec61850Settings.InGooseSettings.PacketSettings.ToList().ForEach(
                x =>
                {
                    x.DataEntries.AddDataEntryHandler -= DataEntryAdded;
                    x.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
                    foreach (var dataEntry in x.DataEntries)
                    {
                        dataEntry.ChangedDataTypeHandler -= DataEntryOnChanged;
                    }
                });
        }

        /// <summary>
        /// Синхронизация настроек связи КА с ВЛ по опросу переключателей ВЛ.
        /// </summary>      
        public void SynchronizationBindingStartSignalsSwitch()
        {
            // Does nothing unless binding is enabled. A single-phase control binds slot 0 of the
            // off and on lists; any other subtype binds slots 1–3 to phases A–C. The "as CzgImos2"
            // cast yields null for other source kinds, which clears the switch parameter.
            if (IsBindingStartSignalsSwitch)
            {
                if (SubType == SwitchControlSubType.SinglePhase)
                {
                    BindingStartSignalSwitch(0, 0, OffOrDpStateSignals[0] as CzgImos2);
                    BindingStartSignalSwitch(0, 1, OnStateSignals[0] as CzgImos2);
                }
                else
                {
                    BindingStartSignalSwitch(1, 0, OffOrDpStateSignals[1] as CzgImos2);
                    BindingStartSignalSwitch(2, 0, OffOrDpStateSignals[2] as CzgImos2);
                    BindingStartSignalSwitch(3, 0, OffOrDpStateSignals[3] as CzgImos2);

                    BindingStartSignalSwitch(1, 1, OnStateSignals[1] as CzgImos2);
                    BindingStartSignalSwitch(2, 1, OnStateSignals[2] as CzgImos2);
                    BindingStartSignalSwitch(3, 1, OnStateSignals[3] as CzgImos2);
                }
            }
        }


        /// <summary>
        /// Синхронизация настроек связи КА с ВЛ по опросу переключателей ВЛ.
        /// </summary>
        /// <param name="phaseIndex">Индекс фазы выключателя. 0 - КА без фаз, 1 - фаза А, 2 - фаза В, 3 - фаза С</param>
        /// <param name="paramIndex">Индекс параметра условия переключения. 0 - условие Выкл, 1 - условие Вкл</param>
        /// <param name="imos">Элемент матрицы - переключатель</param>
        public void BindingStartSignalSwitch(int phaseIndex, int paramIndex, CzgImos2 imos)
        {
            if (IsBindingStartSignalsSwitch)
            {
                // Phase index 0 writes the same element into condition 0 of all three switch
                // phases, but only for a single-phase control; for other subtypes it changes
                // nothing.
                if (phaseIndex == 0)
                {
                    if (SubType == SwitchControlSubType.SinglePhase)
                    {
                        for (int i = 0; i < 3; i++)
                        {
                            CZGSwitchPhase phase = Switch.GetPhase(i);
                            if (phase != null)
                                phase.SwitchConditions[0].Parameters[paramIndex] = imos;
                        }
                    }
                }
                else
                {
                    // Phase indexes 1–3 map to switch phases 0–2. Example: (2, 1, x) stores x as
                    // the "on" parameter of condition 0 of switch phase 1. A missing phase is
                    // skipped.
                    CZGSwitchPhase phase = Switch.GetPhase(phaseIndex - 1);
                    if (phase != null)
                        phase.SwitchConditions[0].Parameters[paramIndex] = imos;
                }
            }
        }
        #endregion

        #region Public Methods

        public override string ToString()
        {
            return SwitchName;
        }

        private void GetCtlModel(object sender, EventArgs e)
        {
            var ctlModel_Param = sender as CZGParameter<LzgCtlModelBase>;
            if (ctlModel_Param == null) return;
            // Mirrors the chosen model's Name into ValueString; registered in the constructor as
            // the parameter's change handler.
            ctlModel_Param.ValueString = ctlModel_Param.Value.Name;
        }

        public override string GetPath()
        {
            return SwitchName;
        }

        public void OnStateSourceTypeChanged()
        {
            // Nothing is reset while the owning configuration is loading, so loading does not
            // clear slot 0. The configuration is looked up through the switch first, then through
            // this element.
            if ((OwnerHelper.GetOwner<CzgConfig2>(Switch) ?? OwnerHelper.GetOwner<CzgConfig2>(this))?.ConfigState == CzgConfigState.Loading) return;
            ResetStateWithoutPhase();
            SynchronizationBindingStartSignalsSwitch();
        }

        public void OnOnOffSignalSourceTypeChanged()
        {
            // Raised with null event arguments.
            OnOffSignalSourceTypeChanged?.Invoke(this, null);
        }

        public void ResetState()
        {
            // Clears every slot of both state lists, phase slots included.
            for (int i = 0; i < OffOrDpStateSignals.Count; i++) OffOrDpStateSignals[i] = null;
            for (int i = 0; i < OnStateSignals.Count; i++) OnStateSignals[i] = null;
        }
        public void ResetStateWithoutPhase()
        {
            // Clears only slot 0 (the phase-less signal) and leaves phase slots 1–3 untouched.
            if (OffOrDpStateSignals.Any()) OffOrDpStateSignals[0] = null;
            if (OffOrDpStateSignals.Any()) OnStateSignals[0] = null;
        }
        public void ResetSources()
        {
            // Goes through the property, so OnOffSignalSourceTypeChanged fires only if the value
            // actually changes.
            OnOffSignalSourceType = SwitchSignalSourceType.VirtualInput;
        }

        public void SetPrefixLn()
        {
            if (Owner == null) return;
            var prefixName = SwitchControlTypeNames.GetPrefixName(Type);
            // The prefix is the type's prefix name followed by the number of other controls of the
            // same Type. Example: with two such siblings the suffix is "2". An empty prefix name
            // gives an empty PrefixLN, and without an owner PrefixLN is left unchanged.
            PrefixLN = !string.IsNullOrEmpty(prefixName) ? prefixName + Owner.Count(x => x.Type == Type && x != this) : string.Empty;
        }

        public void SetInstLn()
        {
            if (SubType == SwitchControlSubType.SinglePhase)
            {
                // Single-phase: slot 0 becomes "1" and slots 1–3 are emptied.
                0.UpTo(3).Each(x => InstLN[x] = x == 0 ? "1" : string.Empty);
                return;
            }
            // Other subtypes: slot 0 becomes "4" and slots 1–3 become "1", "2", "3".
            0.UpTo(3).Each(x => InstLN[x] = x == 0 ? "4" : x.ToString());
        }

        private void RemovedPacketSetting(object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            // When a packet setting is removed, its list handlers are detached. Each of its
            // entries loses the type-change handler and is cleared from the state slots.
            e.Element.DataEntries.AddDataEntryHandler -= DataEntryAdded;
            e.Element.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
            var packetSetting = e.Element;
            foreach (var dataEntry in packetSetting.DataEntries)
            {
                dataEntry.ChangedDataTypeHandler -= DataEntryOnChanged;
                ClearDataEntryOfInGoose(dataEntry);
            }
        }

        private void AddPacketSettingEventHandler(object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            // Removing before adding keeps at most one subscription per list, even if the event is
            // raised more than once.
            e.Element.DataEntries.AddDataEntryHandler -= DataEntryAdded;
            e.Element.DataEntries.AddDataEntryHandler += DataEntryAdded;

            e.Element.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
            e.Element.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;

        }

        private void DataEntryAdded(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            // Same remove-then-add pattern, so an entry never calls DataEntryOnChanged twice.
            e.Element.ChangedDataTypeHandler -= DataEntryOnChanged;
            e.Element.ChangedDataTypeHandler += DataEntryOnChanged;
        }

        private void DataEntryRemoved(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            e.Element.ChangedDataTypeHandler -= DataEntryOnChanged;
            // A removed entry can no longer be a valid state source, so any slot that refers to it
            // is emptied.
            ClearDataEntryOfInGoose(e.Element);
        }

        private void DataEntryOnChanged(object sender, CzgDataEntryChangedTypeEventArgs e)
        {
            // Acts only when the entry's previous type was dps; other type changes leave the slots
            // alone.
            if (e.OldType == InGoosePacketDataEntryType.dps)
            {
                ClearDataEntryOfInGoose(e.DataEntry);
            }
        }
        private void ClearDataEntryOfInGoose(InGoosePacketDataEntry dataEntry)
        {
            for (int index = 0; index < OffOrDpStateSignals.Count; index++)
            {
                // Compares by reference and scans only OffOrDpStateSignals. Every slot that points
                // to the entry is nulled, not just the first.
                if (OffOrDpStateSignals[index] == dataEntry) OffOrDpStateSignals[index] = null;
            }
        }

        #endregion

        #region IDataSetViewModel

        public string Title
        {
            // Falls back to the 1-based position, for example "1" for Index 0, when the name is
            // empty.
            get { return string.IsNullOrEmpty(SwitchName) ? string.Concat(Index + 1) : SwitchName; }
        }

        public bool Selected { get; set; }

        public bool Allowed { get; set; }

        public object Signal
        {
            get { return this; }
        }

        public int DataSetSignalsIndex { get; set; }

        public int DisplayIndex
        {
            get
            {
                // 1-based form of DataSetSignalsIndex.
                return DataSetSignalsIndex + 1;
            }
        }

        public int GroupIndex
        {
            get
            {
                return Index + 1;
            }
        }

        public string GroupName
        {
            get
            {
                return Resources.DataSetSettingsViewModel_UpdateProperties_Коммутационные_аппараты;
            }
        }

        /// <summary>
        /// Единица измерения параметра сигнала источника данных
        /// </summary>
        public LZGUnit MeasuringUnit { get; set; }

        public IecDataSetType DataSetType
        {
            // This control is always offered as a discrete data-set signal.
            get { return IecDataSetType.Discrete; }
        }

        public string SourceSignal { get; set; }

        public ObjectTypesEnum TypeSourceSignal { get; set; }

        public string TitleWithNumber
        {
            // Example: Index 0 with name "Q1" gives "1: Q1".
            get { return GroupIndex + ": " + Title; }
        }

        #endregion

        /// <summary>
        /// Client-signal view of one phase of the parent control. It keeps no state beyond the
        /// parent reference and the phase letter.
        /// </summary>
        public class SwitchControlPhase : IClientSignal
        {
            private CzgSwitchControl SwitchControl { get; }

            private string Phase { get; }

            public SwitchControlPhase(CzgSwitchControl switchControl, string phase)
            {
                SwitchControl = switchControl;
                Phase = phase;
            }


            public override string ToString() => $"{SwitchControl}{string.Format(Resources.SwitchControlPhase_phase__0_, Phase)}";

            /// <summary>
            /// Parent Index, plus position in Phases, plus 1, plus 3 for each earlier split-drive
            /// control. Example: parent Index 2, one earlier split-drive control, phase B gives 2 +
            /// 1 + 1 + 3 = 7. The parent's own client index is then 5, so the phases take 6 to 8.
            /// </summary>
            public int Index => SwitchControl.Index + SwitchControl.Phases.IndexOf(this) + 1 + SwitchControl.Owner.Count(sw => sw.Index < SwitchControl.Index && sw.SubType == SwitchControlSubType.ThreePhaseSplitDrive) * 3;

            public string SignalDescription => ToString();

            public object Signal => this;

            public string Name => Phase;
            public bool NameIsChanged => false;

            public Type SignalType => typeof(SwitchControlPhase);
        }

        /// <summary>
        /// Each control gets its own SyncDataSet instance.
        /// </summary>
        public SyncDataSet SyncDataSet { get; set; } = new SyncDataSet();

        public SwitchSignalSourceType StateSignalSourceType
        {
            get
            {
                return GetCzgParameterValue(_stateSourceType_Param);
            }
            set
            {
                // Only this source-type setter has a follow-up step: on a change it resets the
                // phase-less state slots and rebinds the switch phases.
                if (value == StateSignalSourceType) return;
                SetCzgParameterValue(_stateSourceType_Param, value);
                OnStateSourceTypeChanged();
            }
        }
        public SwitchSignalSourceType PhaseStateSignalSourceType
        {
            get
            {
                return GetCzgParameterValue(_phaseStateSourceType_Param);
            }
            set
            {
                if (value == PhaseStateSignalSourceType) return;
                // The remaining source-type setters only store the value when it differs, with no
                // further action.
                SetCzgParameterValue(_phaseStateSourceType_Param, value);
            }
        }
        public SwitchSignalSourceType OnOffEnableSourceType
        {
            get
            {
                return GetCzgParameterValue(_onOffEnableSourceType_Param);
            }
            set
            {
                if (value == OnOffEnableSourceType) return;
                SetCzgParameterValue(_onOffEnableSourceType_Param, value);
            }
        }
        public SwitchSignalSourceType SubstitutionSignSourceType
        {
            get
            {
                return GetCzgParameterValue(_substitutionSignSourceType_Param);
            }
            set
            {
                if (value == SubstitutionSignSourceType) return;
                SetCzgParameterValue(_substitutionSignSourceType_Param, value);
            }
        }
        public SwitchSignalSourceType LocalControlSourceType
        {
            get
            {
                return GetCzgParameterValue(_localControlSourceType_Param);
            }
            set
            {
                if (value == LocalControlSourceType) return;
                SetCzgParameterValue(_localControlSourceType_Param, value);
            }
        }
        public SwitchSignalSourceType PhaseLocalControlSourceType
        {
            get
            {
                return GetCzgParameterValue(_phaseLocalControlSourceType_Param);
            }
            set
            {
                if (value == PhaseLocalControlSourceType) return;
                SetCzgParameterValue(_phaseLocalControlSourceType_Param, value);
            }
        }

        /// <summary>
        /// Тип источника сигнала для сигнала управления ОФФ или ОН
        /// </summary>
        public SwitchSignalSourceType OnOffSignalSourceType
        {
            get
            {
                return GetCzgParameterValue(_onOffSignalSourceType_Param);
            }
            set
            {
                // After storing, raises OnOffSignalSourceTypeChanged, and only when the value
                // differs.
                if (value == OnOffSignalSourceType) return;
                SetCzgParameterValue(_onOffSignalSourceType_Param, value);
                OnOnOffSignalSourceTypeChanged();
            }
        }
        /// <summary>
        /// A public delegate field rather than an event, so outside code can also assign or invoke
        /// it directly.
        /// </summary>
        public EventHandler OnOffSignalSourceTypeChanged;

        public ICzgParameter<CZGSwitch> Switch_Param { get; private set; }
        public CZGSwitch Switch
        {
            get
            {
                return GetCzgParameterValue(Switch_Param);
            }
            set
            {
                // Stored without an equality check or any notification.
                // IsBindingStartSignalsSwitch reads it, but the bindings are not refreshed here.
                SetCzgParameterValue(Switch_Param, value);
            }
        }

        /// <summary>
        /// Имя Выключателя/разъединителя выключателя нагрузки
        /// </summary>        
        public LangStringParameter SwitchName_param;
        public string SwitchName
        {
            get
            {
                return GetCzgParameterValue(SwitchName_param);
            }
            set
            {
                if (value == SwitchName) return;
                SetCzgParameterValue(SwitchName_param, value);
                // Owner is told about every real rename.
                if (Owner != null) Owner.OnSwitchControlNameChanged(this);
            }
        }

        /// <summary>
        /// Slot layout of these lists: index 0 is the phase-less signal and indexes 1–3 are phases
        /// A–C. Each starts as four nulls from the constructor.
        /// </summary>
        public CzgList<ISwitchControlSignalSource> OffOrDpStateSignals { get; private set; }
        public CzgList<ISwitchControlSignalSource> OnStateSignals { get; private set; }
        public CzgList<ISwitchControlSignalSource> SubstitutionStateSignals { get; private set; }
        public CzgList<ISwitchControlSignalSource> EnableOpenIndexes { get; private set; }
        public CzgList<ISwitchControlSignalSource> EnableCloseIndexes { get; private set; }
        public CzgList<ISwitchControlSignalSource> SubstitutionSignIndexes { get; private set; }
        public CzgList<ISwitchControlSignalSource> LocalControlIndexes { get; private set; }
        public CzgList<ISwitchControlSignalSource> OffSignalIndexes { get; private set; }
        public CzgList<ISwitchControlSignalSource> OnSignalIndexes { get; private set; }

        public ICzgParameter<LzgCtlModelBase> CtlModel_Param { get; private set; }
        public LzgCtlModelBase CtlModel
        {
            get
            {
                return GetCzgParameterValue(CtlModel_Param);
            }
            set
            {
                // CtlModelChanged fires on every assignment, even when the same model is set
                // again.
                SetCzgParameterValue(CtlModel_Param, value);
                CtlModelChanged?.Invoke(this, new CzgElementEventArgs<CzgSwitchControl>(this));
            }
        }

        public bool IsBindingStartSignalsSwitch
        {
            get
            {
                // Binding needs a linked switch, an Imos state source and merged switch resources
                // on the owner. The switch must also use a mechanical resource or count start
                // resource by change of position.
                return Switch != null && StateSignalSourceType == SwitchSignalSourceType.Imos && Owner.IsMergeSwitchResource &&
                    (Switch.ResourceType == SwitchResourceType.Mechanical ||
                    Switch.StartResourceCalcMode == StartResourceCalcType.ByChangeOfPosition);
            }
        }

        public List<SwitchControlPhase> Phases { get; set; }

        #region ISignalSource

        public SignalSourceType SourceType
        {
            get { return SignalSourceType.Switch; }
        }

        public string IdSource
        {
            get
            {
                // Built from the position in the owner list, the fixed -1 and the numeric source
                // type. Example: the third control gives "3,-1,n", where n is the Switch enum
                // value.
                return string.Format(CultureInfo.CurrentCulture, "{0},{1},{2}", NumberIndex, NumberIndex2,
                    (int)SourceType);
            }
        }

        public string SourceName
        {
            get
            {
                return "MMS.In." + SwitchName;
            }
        }

        public int NumberIndex
        {
            get
            {
                // Uses the position in the owner collection, not the Index property.
                return Owner.IndexOf(this) + 1;
            }
        }

        public int NumberIndex2
        {
            get { return -1; }
        }

        public string CreateCircuitIdSource(int sourceParam)
        {
            // Appends the parameter to IdSource. Example: "3,-1,n" with 2 becomes "3,-1,n,2".
            return string.Format(CultureInfo.CurrentCulture, "{0},{1}", IdSource, sourceParam);
        }
        #endregion

        #region IClientSignals
        /// <summary>
        /// Shifts this control's index by 3 for each earlier split-drive control, leaving room for
        /// that control's three phase signals.
        /// </summary>
        int IClientSignal.Index => this.Index + this.Owner.Count(sw => sw.Index < Index && sw.SubType == SwitchControlSubType.ThreePhaseSplitDrive) * 3;

        public string SignalDescription => SwitchName;

        public Type SignalType => typeof(CzgSwitchControl);
        public bool NameIsChanged => Name_Param.IsChanged;
        #endregion

        #region Вывод в МРР
        /// <summary>
        /// ОИ элемента в модели МРР
        /// </summary>
        public ICzgParameter<string> PrefixLN_Param { get; private set; }
        public string PrefixLN
        {
            get { return GetCzgParameterValue(PrefixLN_Param); }
            set { SetCzgParameterValue(PrefixLN_Param, value); }
        }

        /// <summary>
        /// Инст КТРК фаз (1-ФА, 2-ФВ, 3-ФС, 4-без фаз)
        /// </summary>
        public CzgList<string> InstLN { get; set; }

        /// <summary>
        /// Выбранное присоединение для сериализации
        /// </summary>
        public ICzgParameter<CzgBay> CzgBay_Param { get; private set; }

        public CzgBay CzgBay
        {
            get { return GetCzgParameterValue(CzgBay_Param); }
            set { SetCzgParameterValue(CzgBay_Param, value); }
        }
        /// <summary>
        /// КТПК фаз (A,B,C, без фаз)
        /// </summary>
        public CzgList<LN> SwitchgearNodes { get; private set; }

        /// <summary>
        /// Runs parallel to SwitchgearNodes. Every entry starts at -1, and unlike the node list it
        /// is not registered as a child entity.
        /// </summary>
        public List<int> SwitchgearNodesIndexes { get; private set; }

        /// <summary>
        /// Индетификатор привязки КПРК и КТПК.
        /// </summary>
        private ICzgParameter<LN> ControlNode_Param;

        public LN ControlNode
        {
            get { return GetCzgParameterValue(ControlNode_Param); }
            set
            {
                SetCzgParameterValue(ControlNode_Param, value);
            }
        }

        /// <summary>
        /// A plain property, kept outside the CZG parameter set.
        /// </summary>
        public int ControlNodeIndex { get; set; }

        /// <summary>
        /// ID-привязки для ТЕI34 или ТЕI0
        /// </summary>
        private ICzgParameter<LN> InterlockingNode_Param;
        public LN InterlockingNode
        {
            get { return GetCzgParameterValue(InterlockingNode_Param); }
            set
            {
                SetCzgParameterValue(InterlockingNode_Param, value);
            }
        }
        /// <summary>
        /// Plain property like ControlNodeIndex, paired with InterlockingNode.
        /// </summary>
        public int InterlockingNodeIndex { get; set; }

        #endregion
    }
}
