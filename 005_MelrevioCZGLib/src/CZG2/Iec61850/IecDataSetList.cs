/*
 * Keeps the IEC 61850 data sets of a configuration consistent with the rest of it, dropping
 * data-set entries whose source is removed or changes so it no longer fits. The sources are matrix
 * rows, calculated measurings, digital blocks, IEC-104 client servers with their signals and
 * flags, and IEC-103 slave variables. The constructor attaches the owner's collection-level
 * handlers, while the Subscribe/Unsubscribe pairs attach or detach the per-signal handlers. The
 * ethernet and serial protocol add/remove handlers call those pairs depending on whether IEC 61850
 * is present together with an IEC-104 client or an IEC-103 master. Every attachment is preceded by
 * removing the same handler, so a repeated call does not add a second copy. Remove and Clear
 * recompute the analog-signal maximum parameter of the IEC 61850 protocol and the terminal restart
 * flag.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.Properties;
using NLog;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>Список наборов данных МЭК 61850</summary>
    [Serializable]
    public class IecDataSetList : CzgElementListComponent2<IecDataSet>
    {
        #region Properties

        /// <summary>Имя компонента перечня наборов данных</summary>
        public override string ComponentName => "IEC61850_DS";

        #endregion

        #region Constructors
        
        /// <summary>Коструктор</summary>
        public IecDataSetList(CzgConfig2 owner) : base(owner) {
            // Collection-level handlers for matrix rows, calculated measurings and blocks are
            // attached here; UnsubscribeComponentHandlers detaches exactly these three.
            owner.Matrix.RowRemoved -= MatrixOnRowRemoved;
            owner.Matrix.RowRemoved += MatrixOnRowRemoved;
            owner.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringRemoved;
            owner.CalculatedMeasuringList.CalculatedMeasuringRemoved += CalculatedMeasuringRemoved;
            owner.BlockList.ElementRemovedTrigger                    += BlockListOnElementRemovedTrigger;
            // The IEC-104 server, ethernet protocol, IEC-103 slave and serial protocol handlers
            // are attached unconditionally, whatever protocols are present; deeper per-signal
            // handlers come only from the Subscribe methods or from later add events.
            owner.CzgIec104ClientSettings.ElementAddedTrigger   -= CzgIec104ClientSettingsOnElementAddedTrigger;
            owner.CzgIec104ClientSettings.ElementAddedTrigger   += CzgIec104ClientSettingsOnElementAddedTrigger;
            owner.CzgIec104ClientSettings.ElementRemovedTrigger -= CzgIec104ClientSettingsOnElementRemovedTrigger;
            owner.CzgIec104ClientSettings.ElementRemovedTrigger += CzgIec104ClientSettingsOnElementRemovedTrigger;
            owner.EthernetProtocols.EthernetProtocolAdded       -= EthernetProtocolsOnEthernetProtocolAdded;
            owner.EthernetProtocols.EthernetProtocolAdded       += EthernetProtocolsOnEthernetProtocolAdded;
            owner.EthernetProtocols.EthernetProtocolRemoved     -= EthernetProtocolsOnEthernetProtocolRemoved;
            owner.EthernetProtocols.EthernetProtocolRemoved     += EthernetProtocolsOnEthernetProtocolRemoved;
            owner.Iec103Slaves.ElementAddedTrigger              -= Iec103SlavesOnElementAddedTrigger;
            owner.Iec103Slaves.ElementAddedTrigger              += Iec103SlavesOnElementAddedTrigger;
            owner.Iec103Slaves.ElementRemovedTrigger            -= Iec103SlavesOnElementRemovedTrigger;
            owner.Iec103Slaves.ElementRemovedTrigger            += Iec103SlavesOnElementRemovedTrigger;
            owner.SerialProtocols.ElementAddedTrigger           -= SerialProtocolsOnElementAddedTrigger;
            owner.SerialProtocols.ElementAddedTrigger           += SerialProtocolsOnElementAddedTrigger;
            owner.SerialProtocols.ElementRemovedTrigger         -= SerialProtocolsOnElementRemovedTrigger;
            owner.SerialProtocols.ElementRemovedTrigger         += SerialProtocolsOnElementRemovedTrigger;
        }
        #endregion
        
        #region Events
        
        /// <summary>Удалён сигнал МЭК 61850 из набора данных.</summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<IecSignal>> RemoveIecSignalEventHandler;

        /// <summary>Удалён сигнал МЭК 61850 из набора данных.</summary>
        /// <param name="item">Сигнал.</param>
        public void OnRemoveIecSignal(IecSignal item)
        { RemoveIecSignalEventHandler?.Invoke(this, new CzgObjectEventArgs<IecSignal>(item)); }
        
        /// <summary>Добавлен сигнал МЭК 61850 в набор данных.</summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<IecSignal>> AddIecSignalEventHandler;

        /// <summary>Добавлен сигнал МЭК 61850 в набор данных.</summary>
        /// <param name="item">Сигнал.</param>
        public void OnAddIecSignal(IecSignal item)
        { AddIecSignalEventHandler?.Invoke(this, new CzgObjectEventArgs<IecSignal>(item)); }
        
        #endregion

        #region Methods

        #region EventHandlers
        
        /// <summary>Установка обработчиков событий. Вызывается если среди протоколов есть МЭК 61850 и МЭК-104 клиент.</summary>
        public void SubscribeIec104ClientAllComponents()
        {
            // Re-attaching the server add/remove handlers means servers added later get their
            // signal-list handlers through CzgIec104ClientSettingsOnElementAddedTrigger.
            Owner.CzgIec104ClientSettings.ElementAddedTrigger   -= CzgIec104ClientSettingsOnElementAddedTrigger;
            Owner.CzgIec104ClientSettings.ElementAddedTrigger   += CzgIec104ClientSettingsOnElementAddedTrigger;
            Owner.CzgIec104ClientSettings.ElementRemovedTrigger -= CzgIec104ClientSettingsOnElementRemovedTrigger;
            Owner.CzgIec104ClientSettings.ElementRemovedTrigger += CzgIec104ClientSettingsOnElementRemovedTrigger;
            // For servers that already exist, the signal-list add/remove handlers cover future
            // signals, and the per-signal and per-flag handlers cover the ones already present.
            foreach (var client104 in Owner.CzgIec104ClientSettings)
            {
                client104.SignalsItems.Iec104SignalAdded   -= SignalsItemsOnIec104SignalAdded;
                client104.SignalsItems.Iec104SignalAdded   += SignalsItemsOnIec104SignalAdded;
                client104.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
                client104.SignalsItems.Iec104SignalRemoved += SignalsItemsOnIec104SignalRemoved;
                client104.SignalsItems.Each(s =>
                {
                    s.CzgParameterChanged -= ElementOnCzgParameterChanged;
                    s.CzgParameterChanged += ElementOnCzgParameterChanged;
                });
                // Flags of every signal of the server are flattened into one sequence so each flag
                // gets its own parameter handler.
                client104.SignalsItems.SelectMany(s => s.Flags).Each(f =>
                {
                    f.CzgParameterChanged -= FlagOnCzgParameterChanged;
                    f.CzgParameterChanged += FlagOnCzgParameterChanged;
                });
            }
        }
        
        /// <summary>Снятие обработчиков событий. Вызывается если среди протоколов нет МЭК 61850 или нет МЭК-104 клиента.</summary>
        public void UnsubscribeIec104ClientAllComponents()
        {
            // Mirrors SubscribeIec104ClientAllComponents; once detached, removing a server, a
            // signal or a flag no longer purges it from the data sets.
            Owner.CzgIec104ClientSettings.ElementAddedTrigger   -= CzgIec104ClientSettingsOnElementAddedTrigger;
            Owner.CzgIec104ClientSettings.ElementRemovedTrigger -= CzgIec104ClientSettingsOnElementRemovedTrigger;
            foreach (var client104 in Owner.CzgIec104ClientSettings)
            {
                client104.SignalsItems.Iec104SignalAdded   -= SignalsItemsOnIec104SignalAdded;
                client104.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
                client104.SignalsItems.Each(c => c.CzgParameterChanged -= ElementOnCzgParameterChanged);
                client104.SignalsItems.SelectMany(s => s.Flags).Each(f => f.CzgParameterChanged -= FlagOnCzgParameterChanged);
            }
        }
        
        /// <summary>Обработчик события изменения протоколов ethernet.</summary>
        private void EthernetProtocolsOnEthernetProtocolAdded(object sender, EventArgs e)
        {
            // Protocols added while the configuration is loading do not trigger any subscription
            // from this handler.
            if (Owner.ConfigState == CzgConfigState.Loading) return;
            if (Owner.EthernetProtocols.Iec61850IsPresent && Owner.EthernetProtocols.Iec104ClientIsPresent)
                SubscribeIec104ClientAllComponents();
            // An IEC-103 master is recognised by the IsIec103Master flag of a serial protocol's
            // LzgProgramProtocol; IEC 61850 must also be present among the ethernet protocols.
            if (Owner.EthernetProtocols.Iec61850IsPresent && Owner.SerialProtocols.Any(p => p.LzgProgramProtocol.IsIec103Master))
                SubscribeIec103SlaveAllComponents();
        }
        
        /// <summary>Обработчик события изменения протоколов ethernet.</summary>
        private void EthernetProtocolsOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            // Unsubscribes as soon as either protocol of a pair is missing; unlike the add
            // handler, this runs even while the configuration is loading.
            if (!Owner.EthernetProtocols.Iec61850IsPresent || !Owner.EthernetProtocols.Iec104ClientIsPresent)
                UnsubscribeIec104ClientAllComponents();
            if (!Owner.EthernetProtocols.Iec61850IsPresent || !Owner.SerialProtocols.Any(p => p.LzgProgramProtocol.IsIec103Master))
                UnsubscribeIec103SlaveAllComponents();
        }

        /// <summary>Обработчик события добавления слейва МЭК-104 клиента в конфигурацию.</summary>
        private void CzgIec104ClientSettingsOnElementAddedTrigger(object sender, CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            // Only the signal-list handlers are attached for the new server; per-signal and
            // per-flag handlers are added as signals arrive through
            // SignalsItemsOnIec104SignalAdded.
            e.Element.SignalsItems.Iec104SignalAdded   -= SignalsItemsOnIec104SignalAdded;
            e.Element.SignalsItems.Iec104SignalAdded   += SignalsItemsOnIec104SignalAdded;
            e.Element.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
            e.Element.SignalsItems.Iec104SignalRemoved += SignalsItemsOnIec104SignalRemoved;
        }
        
        /// <summary>Обработчик события удаления слейва МЭК-104 клиента из конфигурации.</summary>
        private void CzgIec104ClientSettingsOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            // Handlers are detached before purging, so later changes to the removed server's
            // signals no longer reach this list.
            e.Element.SignalsItems.Iec104SignalAdded   -= SignalsItemsOnIec104SignalAdded;
            e.Element.SignalsItems.Iec104SignalRemoved -= SignalsItemsOnIec104SignalRemoved;
            e.Element.SignalsItems.Each(c => c.CzgParameterChanged -= ElementOnCzgParameterChanged);
            e.Element.SignalsItems.SelectMany(s => s.Flags).Each(f => f.CzgParameterChanged -= FlagOnCzgParameterChanged);
            // In every data set, entries referring to the server's connection signal, to any of
            // its signals or to any flag of those signals are removed, matched with ==.
            foreach (var set in this)
            {
                set.Signals.RemoveAll(s => s.Signal == e.Element.ServerConnectionSignal);
                foreach (var signal in e.Element.SignalsItems)
                {
                    set.Signals.RemoveAll(s => s.Signal == signal);
                    signal.Flags.Each(f => set.Signals.RemoveAll(s => s.Signal == f));
                }
            }
        }

        /// <summary>Обработчик события добавления сигнала в МЭК-104 клиент.</summary>
        private void SignalsItemsOnIec104SignalAdded(object sender, CzgElementEventArgs<ProtocolIec104SignalServer> e)
        {
            // Flags get their own handler because a flag can be purged on its own through
            // FlagOnCzgParameterChanged without its parent signal changing.
            e.Element.CzgParameterChanged -= ElementOnCzgParameterChanged;
            e.Element.CzgParameterChanged += ElementOnCzgParameterChanged;
            foreach (var flag in e.Element.Flags)
            {
                flag.CzgParameterChanged -= FlagOnCzgParameterChanged;
                flag.CzgParameterChanged += FlagOnCzgParameterChanged;
            }
        }
        
        /// <summary>Обработчик события удаления сигнала из МЭК-104 клиента.</summary>
        private void SignalsItemsOnIec104SignalRemoved(object sender, CzgElementEventArgs<ProtocolIec104SignalServer> e)
        {
            // The signal and its flags are detached first, then every entry referring to the
            // signal or any of its flags is removed from every data set.
            e.Element.CzgParameterChanged -= ElementOnCzgParameterChanged;
            e.Element.Flags.Each(f => f.CzgParameterChanged -= FlagOnCzgParameterChanged);
            foreach (var set in this)
            {
                set.Signals.RemoveAll(s => s.Signal == e.Element);
                e.Element.Flags.Each(f => set.Signals.RemoveAll(s => s.Signal == f));
            }
        }
        
        /// <summary>Обработчик события изменения любого параметра сигнала в МЭК-104 клиенте. Если тип сигнала больше не bool, то сигнал следует удалить.</summary>
        private void ElementOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            // Any parameter change triggers this check, but only a ProtocolIec104SignalServer
            // whose TypeSignal is no longer bool is purged; for example, switching a signal's type
            // away from bool removes it from all sets, while other edits to a bool signal leave it
            // in place.
            if (!(sender is ProtocolIec104SignalServer signal) || signal.TypeSignal == SignalType.@bool) return;
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal == signal);
        }
        
        /// <summary>Обработчик события изменения параметра в сигнала МЭК-104 клиента. Если сигнал больше не входит в нужный байт паттерна, то сигнал следует удалить из набора.</summary>
        private void FlagOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            // The flag stays only when the changed parameter is an ICzgParameter<bool> whose Value
            // is true; a value of false, or any parameter that is not a bool parameter (null, then
            // false via ??), removes the flag from every set.
            if (!(sender is FlagBoolSignal flag) || ((e.Value as ICzgParameter<bool>)?.Value ?? false)) return;
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal == flag);
        }
        
        /// <summary>Обработчик события добавления серийного протокола в конфигурацию.</summary>
        private void SerialProtocolsOnElementAddedTrigger(object sender, CzgElementEventArgs<CzgSerialProtocol> e)
        {
            // Skipped while loading or when no IEC 61850 protocol is present; only a serial
            // protocol that is an IEC-103 master triggers subscription.
            if (Owner.ConfigState == CzgConfigState.Loading || !Owner.EthernetProtocols.Iec61850IsPresent) return;
            if (e.Element.LzgProgramProtocol.IsIec103Master)
                SubscribeIec103SlaveAllComponents();
        }
        
        /// <summary>Обработчик события удаления серийного протокола из конфигурации.</summary>
        private void SerialProtocolsOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgSerialProtocol> e)
        {
            // Unsubscribes only once no IEC-103 master remains among the serial protocols; the
            // presence of IEC 61850 is not checked here.
            if (Owner.SerialProtocols.FirstOrDefault(p => p.LzgProgramProtocol.IsIec103Master) != null) return;
            UnsubscribeIec103SlaveAllComponents();
        }
        
        /// <summary>Установка обработчиков событий. Вызывается если среди протоколов есть МЭК 61850 и МЭК-103 мастер.</summary>
        public void SubscribeIec103SlaveAllComponents()
        {
            // Re-attaching the slave add/remove handlers lets slaves added later get their
            // variable-list handlers through Iec103SlavesOnElementAddedTrigger.
            Owner.Iec103Slaves.ElementAddedTrigger   -= Iec103SlavesOnElementAddedTrigger;
            Owner.Iec103Slaves.ElementAddedTrigger   += Iec103SlavesOnElementAddedTrigger;
            Owner.Iec103Slaves.ElementRemovedTrigger -= Iec103SlavesOnElementRemovedTrigger;
            Owner.Iec103Slaves.ElementRemovedTrigger += Iec103SlavesOnElementRemovedTrigger;
            // For existing slaves, the variable-list handlers cover future variables, and the
            // per-variable handler covers the variables already present.
            foreach (var protocol in Owner.Iec103Slaves)
            {
                protocol.Variables.VariableItemAdded   -= VariablesOnVariableItemAdded;
                protocol.Variables.VariableItemAdded   += VariablesOnVariableItemAdded;
                protocol.Variables.VariableItemRemoved -= VariablesOnVariableItemRemoved;
                protocol.Variables.VariableItemRemoved += VariablesOnVariableItemRemoved;
                protocol.Variables.Each(variable =>
                {
                    variable.CzgParameterChanged -= VariableOnCzgParameterChanged;
                    variable.CzgParameterChanged += VariableOnCzgParameterChanged;
                });
            }
        }
        
        /// <summary>Снятие обработчиков событий. Вызывается если среди протоколов нет МЭК 61850 или нет МЭК-103 мастера.</summary>
        public void UnsubscribeIec103SlaveAllComponents()
        {
            // Mirrors SubscribeIec103SlaveAllComponents; afterwards, removing slaves or variables
            // no longer purges the data sets.
            Owner.Iec103Slaves.ElementAddedTrigger   -= Iec103SlavesOnElementAddedTrigger;
            Owner.Iec103Slaves.ElementRemovedTrigger -= Iec103SlavesOnElementRemovedTrigger;
            foreach (var protocol in Owner.Iec103Slaves)
            {
                protocol.Variables.VariableItemAdded   -= VariablesOnVariableItemAdded;
                protocol.Variables.VariableItemRemoved -= VariablesOnVariableItemRemoved;
                protocol.Variables.Each(v => v.CzgParameterChanged -= VariableOnCzgParameterChanged);
            }
        }
        
        /// <summary>Обработчик события добавления слейва МЭК-103 клиента в конфигурацию.</summary>
        private void Iec103SlavesOnElementAddedTrigger(object sender, CzgElementEventArgs<CzgIec103Slave> e)
        {
            // Only the variable-list handlers are attached; per-variable handlers are added as
            // variables arrive through VariablesOnVariableItemAdded.
            e.Element.Variables.VariableItemAdded   -= VariablesOnVariableItemAdded;
            e.Element.Variables.VariableItemAdded   += VariablesOnVariableItemAdded;
            e.Element.Variables.VariableItemRemoved -= VariablesOnVariableItemRemoved;
            e.Element.Variables.VariableItemRemoved += VariablesOnVariableItemRemoved;
        }
        
        /// <summary>Обработчик события удаления слейва МЭК-103 клиента из конфигурации.</summary>
        private void Iec103SlavesOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgIec103Slave> e)
        {
            // Handlers are detached before purging, so later edits to the removed slave's
            // variables are ignored.
            e.Element.Variables.VariableItemAdded   -= VariablesOnVariableItemAdded;
            e.Element.Variables.VariableItemRemoved -= VariablesOnVariableItemRemoved;
            e.Element.Variables.Each(v => v.CzgParameterChanged -= VariableOnCzgParameterChanged);
            // Every variable of the removed slave is removed from every data set.
            foreach (var set in this)
                e.Element.Variables.Each(v => set.Signals.RemoveAll(s => s.Signal == v));
        }
        
        /// <summary>Обработчик события добавления сигнала в МЭК-103 клиент.</summary>
        private void VariablesOnVariableItemAdded(object sender, CzgObjectEventArgs<CzgVariableTableItem> e)
        {
            // Removing before adding keeps one attachment even if the same variable is reported as
            // added twice.
            e.Element.CzgParameterChanged -= VariableOnCzgParameterChanged;
            e.Element.CzgParameterChanged += VariableOnCzgParameterChanged;
        }
        
        /// <summary>Обработчик события удаления сигнала из МЭК-103 клиента.</summary>
        private void VariablesOnVariableItemRemoved(object sender, CzgObjectEventArgs<CzgVariableTableItem> e)
        {
            // The handler is detached first, then the variable is removed from all data sets.
            e.Element.CzgParameterChanged -= VariableOnCzgParameterChanged;
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal == e.Element);
        }
        
        /// <summary>Обработчик события изменения любого параметра сигнала в МЭК-103 клиенте. Если тип сигнала больше не дискретный, то сигнал следует удалить.</summary>
        private void VariableOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            // Any parameter change triggers the check, but only a CzgVariableTableItem whose
            // IsDiscrete is false is purged; discrete variables stay in their sets.
            if (!(sender is CzgVariableTableItem item) || item.IsDiscrete) return;
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal == item);
        }

        /// <summary>Обработчик события удаления блока из конфигурации. Нужно, чтобы найти во всех наборах сигналы, принадлежащие этому блоку, и удалить их.</summary>
        private void BlockListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Returns early only when the DataSets of Iec61850Settings is known to be empty; if
            // Owner or Iec61850Settings is null, the comparison with true is false and processing
            // continues.
            if (Owner?.Iec61850Settings?.DataSets.IsEmpty() == true) return;
            // Only digital input blocks (CzgDigitalBlock) and digital output blocks
            // (CzgDigitalOutputsBlock) provide circuits; for any other block circuits stays null
            // and nothing is removed.
            List<CzgDigitalBlockCircuit> circuits = null;
            if (e.Element.ContainsDigitalInputCircuits && e.Element is CzgDigitalBlock digitalBlock)
                circuits = digitalBlock.Circuits.ToList();
            else if (e.Element.ContainsDigitalOutputCircuits && e.Element is CzgDigitalOutputsBlock outputsBlock)
                circuits = outputsBlock.Circuits.OfType<CzgDigitalBlockCircuit>().ToList();
            // The circuits are copied to lists, so the sequence being matched against is fixed
            // before the data sets are changed.
            if (circuits == null) return;
            // In each data set, entries whose Signal is found among the removed block's circuits
            // are removed.
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal.In<object>(circuits));
        }

        /// <summary>Обработчик события удаления строки матрицы. Удаляет из всех наборов сигналы, связанные с этой строкой.</summary>
        private void MatrixOnRowRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // Every entry in every set whose Signal equals the removed row's Imos is dropped.
            foreach (var set in this)
                set.Signals.RemoveAll(s => s.Signal == (object)e.Element.Imos);
        }

        /// <summary>Обработчик события удаления вычисляемой величины из конфигурации.</summary>
        private void CalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            // Works on the DataSets of Owner.Iec61850Settings and writes back through set.Index
            // into the same collection, then logs the removed measuring's name and the set's name.
            Owner.Iec61850Settings.DataSets.Each(set =>
            {
                // The match uses only SignalType CalcMeasure and a DataIndex of -1; because Find
                // returns the first match, at most one entry per set is removed per event.
                var calcSignal = set.Signals.Find(sign => sign.SignalType == IecSignalType.CalcMeasure && sign.DataIndex == -1);
                // return leaves only the lambda for this set, so the loop continues with the next
                // set.
                if (calcSignal == null) return;
                Owner.Iec61850Settings.DataSets[set.Index].Signals.Remove(calcSignal);
                CzgEntity.Log.Info(CultureInfo.CurrentCulture, Resources.CzgDocumentBase_удалена_вычисляемая_величина_из_набора_данных, e.Element.Name, set.Name);
            });
        }

        #endregion

        /// <summary>Добавляет в этот набор данных заданный элемент.</summary>
        public void Add(IecDataSet iecDataSet) => base.Add(iecDataSet);

        /// <summary>Удаляет первое вхождение указанного объекта из набора данных.</summary>
        public void Remove(IecDataSet iecDataSet)
        {
            // Removing a set can drop chains, so the analog-signal maximum is recomputed; Add does
            // not recompute it.
            base.Remove(iecDataSet);
            CorrectMaximumAnalogSignalsCount();
        }
        /// <summary>Удаляет все элементы из набора данных.</summary>
        public void Clear()
        {
            // After Clear the distinct chain count is 0, so the maximum becomes 0 and the restart
            // flag reflects whether that differs from the old value.
            base.Clear();
            CorrectMaximumAnalogSignalsCount();
        }
        
        /// <summary>Количество аналоговых цепей во всех наборах данных МЭК 61850</summary>
        public int Iec61850AnalogDataSetsChainsCount => this.SelectMany(ds => ds.Signals)
            .Select(s => s.Signal).OfType<CzgChain2>().Distinct().Count();

        /// <summary>Проверяет присутствует ли цепь в наборах данных МЭК 61850</summary>
        public bool IsChainInDataSets(CzgChain2 chain) => this.SelectMany(ds => ds.Signals).Select(s => s.Signal)
            .OfType<CzgChain2>().Contains(chain);
        
        /// <summary> Корректировка параметра "Число аналоговых сигналов"</summary>
        public void CorrectMaximumAnalogSignalsCount()
        {
            // Uses the first ethernet protocol with IsIec61850; without one, or without the
            // MaximumAnalogSignalsCount parameter, nothing is changed.
            var ethernetProtocol = Owner.EthernetProtocols.FirstOrDefault(p => p.IsIec61850);
            if (ethernetProtocol == null) return;
            var maximumAnalogSignalsCount = Iec61850AdditionalParameters.From(ethernetProtocol).MaximumAnalogSignalsCount;
            if (maximumAnalogSignalsCount == null) return;
            // The maximum is the number of distinct CzgChain2 objects across all sets; for
            // example, set 1 holding chains A and B and set 2 holding A again gives 2.
            maximumAnalogSignalsCount.Value = Iec61850AnalogDataSetsChainsCount;
            // The flag is true when the string forms of Value and OldValue of Value_Param differ,
            // e.g. old 3 and new 2 gives true; equal values set it back to false, overwriting any
            // earlier true.
            Owner.TermRestartAfterUpdateConfigFlag
                = maximumAnalogSignalsCount.Value_Param.Value.ToString() !=
                  maximumAnalogSignalsCount.Value_Param.OldValue.ToString();
        }
        
        /// <summary> Снятие подписки на события</summary>
        public void UnsubscribeComponentHandlers()
        {
            // Only the three handlers attached in the constructor for matrix rows, calculated
            // measurings and blocks are detached; the protocol-related handlers stay attached.
            Owner.Matrix.RowRemoved                                  -= MatrixOnRowRemoved;
            Owner.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringRemoved;
            Owner.BlockList.ElementRemovedTrigger                    -= BlockListOnElementRemovedTrigger;
        }
        
        #endregion
    }
}
