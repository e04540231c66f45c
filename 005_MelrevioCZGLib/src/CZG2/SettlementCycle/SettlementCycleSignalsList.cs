/*
 * Holds the settlement cycle signals of a configuration, both received and calculated, for
 * signalization and measurements. Add builds the right concrete signal, names it with the first
 * free number and inserts it into its type's group, so the list stays ordered by SignalsOrder. The
 * constructor subscribes to removal and change events of the GOOSE input, relay chain, MMS client,
 * Modbus, matrix and IEC 104 client settings. Each handler clears SourceReceivingSignal on
 * receiving signals whose source was removed or no longer fits their class.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.Helpers;
using Melrevio.CZGLib.Properties;
using System.Diagnostics.CodeAnalysis;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Registrator;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using IEC61850TreeModel.Classes.IEC61850Project;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.CZG;

namespace Melrevio.CZGLib.CZG2.SettlementCycle
{
    [Serializable]
    public class SettlementCycleSignalsList : CzgElementListComponent2<SettlementCycleSignal>
    {
        #region PROPERTIES
        public override string ComponentName { get { return "TelesignalizationReceiving"; } }

        #endregion PROPERTIES

        #region CONSTRUCTORS

        public SettlementCycleSignalsList(CzgConfig2 owner) : base(owner)
        {
            // CzgConfig comes from the base class and is cast directly. If it is not a CzgConfig2,
            // the constructor throws InvalidCastException before any subscription is made.
            var czgConfig = (CzgConfig2)CzgConfig;

            // InGoose 
            czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemoveDataEntryHandler += PacketSettingsOnRemoveDataEntryHandler;
             czgConfig.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler += PacketSettingsOnRemovePacketSettingEventHandler;
             czgConfig.Iec61850Settings.InGooseSettings.ChangedDataTypeHandler += InGooseSettingsOnChangedDataTypeHandler;

            // Цепи схемы реле
            czgConfig.ChainList.ElementRemovedTrigger += ChainListOnElementRemovedTrigger;

            // ММС клиент
            czgConfig.MmsClientSettings.ElementRemoved += MmsClientSettingsOnElementRemoved;

            // Modbus
            czgConfig.ModBusClients.ModbusClientChanged += ModBusClientsOnModbusClientChanged;

            // Матрица
            czgConfig.Matrix.ElementRemovedTrigger += MatrixOnElementRemovedTrigger;

            // МЭК104 клиент
            czgConfig.CzgIec104ClientSettings.ElementRemovedTrigger += CzgIec104ClientSettingsOnElementRemovedTrigger;
            czgConfig.CzgIec104ClientSettings.SignalsItemsIec104SignalRemoved += CzgIec104ClientSettingsOnSignalsItemsIec104SignalRemoved;
            czgConfig.CzgIec104ClientSettings.SignalsItemsIec104SignalCzgParameterChanged += CzgIec104ClientSettingsOnSignalsItemsIec104SignalCzgParameterChanged;
             }
        /// <summary>
        /// Reacts only when the sender is a ProtocolIec104SignalServer and the event's Value equals
        /// that server's _typeSignal. A receiving signal sourced from it is then unlinked when its
        /// new type no longer fits the signal's class: signalization needs bool and measurements
        /// need float32. A measurement source changed to bool is dropped, while one that stays
        /// float32 is kept.
        /// </summary>
        void CzgIec104ClientSettingsOnSignalsItemsIec104SignalCzgParameterChanged(object sender, Melrevio.CZGLib.CZG.CzgParameterEventArgs e)
        {
            foreach (var receivingSettlementCycleSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                var changed = sender as ProtocolIec104SignalServer;
                if (changed != null && e.Value == changed._typeSignal)
                {
                    if (object.Equals(changed, receivingSettlementCycleSignal.SourceReceivingSignal) &&
                        ((receivingSettlementCycleSignal.SignalClass == CycleSignalClass.Signalization && 
                        changed.TypeSignal != SignalType.@bool) ||
                        (receivingSettlementCycleSignal.SignalClass == CycleSignalClass.Measurements &&
                            changed.TypeSignal != SignalType.float32
                            ))
                        )
                    {
                        receivingSettlementCycleSignal.SourceReceivingSignal = null;
                    }
                }
            }
        }

        /// <summary>
        /// Удаление тм ИЭК104 приёмника, если он был назначен в сигнал дц
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CzgIec104ClientSettingsOnSignalsItemsIec104SignalRemoved(object sender,
            CzgElementEventArgs<ProtocolIec104SignalServer> e)
        {
            // Static Equals compares the link with the removed IEC 104 signal, so a null link
            // never matches a non-null element.
            foreach (ReceivingSettlementCycleSignal receivingSettlementCycleSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (Equals(receivingSettlementCycleSignal.SourceReceivingSignal, e.Element))
                {
                    receivingSettlementCycleSignal.SourceReceivingSignal = null;
                }
            }
        }
        /// <summary>
        /// Удалени тм ИЭК104 если был удалён клиент или сервер в котором этот сигнал назначен
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void CzgIec104ClientSettingsOnElementRemovedTrigger(object sender,
            CzgElementEventArgs<CzgIec104ClientServer> e)
        {
            // A removed client or server takes its signals with it: any receiving signal whose
            // source is in the element's SignalsItems is unlinked.
            foreach (ReceivingSettlementCycleSignal receivingSettlementCycleSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (e.Element.SignalsItems.Contains(receivingSettlementCycleSignal.SourceReceivingSignal))
                {
                    receivingSettlementCycleSignal.SourceReceivingSignal = null;
                }
            }
        }
        /// <summary>
        /// Returns early while the configuration is Loading, so data types assigned during loading
        /// never break links. Otherwise the source is compared by reference with the changed entry.
        /// The link is dropped when the entry's settlement cycle type is not Discrete for
        /// signalization, or not Float for measurements.
        /// </summary>
        private void InGooseSettingsOnChangedDataTypeHandler(object sender, CzgDataEntryChangedTypeEventArgs e)
        {
            var czgConfig = CzgConfig as CzgConfig2;
            if (czgConfig == null || czgConfig.ConfigState == CzgConfigState.Loading) return;
            foreach (var receivingSettlementCycleSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (receivingSettlementCycleSignal.SourceReceivingSignal == e.DataEntry &&
                    ((receivingSettlementCycleSignal.SignalClass == CycleSignalClass.Signalization &&
                     e.DataEntry.SettlementCycleTypeSignal != IEC61850.CidEnums.TypeSignal.Discrete)
                     ||
                     (receivingSettlementCycleSignal.SignalClass == CycleSignalClass.Measurements &&
                      e.DataEntry.SettlementCycleTypeSignal != IEC61850.CidEnums.TypeSignal.Float)))
                {
                    receivingSettlementCycleSignal.SourceReceivingSignal = null;
                }
            }
        }

        /// <summary>
        /// Runs in two passes. The first goes over every signal in the list, not only receiving
        /// ones, and clears the manual-entry, allow and unreliability references that point at the
        /// removed row's Imos. The second unlinks receiving signals sourced from that Imos, but
        /// only if its discrete signal is a CzgReceptCircuitDirectDiscreteSignal. For any other
        /// Imos, the handler stops after the first pass.
        /// </summary>
        private void MatrixOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            foreach (var autoSignal in this)
            {
                if (autoSignal.ManualEnterSignal == e.Element.Imos) autoSignal.ManualEnterSignal = null;
                if (autoSignal.AllowSignal == e.Element.Imos) autoSignal.AllowSignal = null;
                if (autoSignal.UnreliabilitySignal == e.Element.Imos) autoSignal.UnreliabilitySignal = null;
            }

            if (!(e.Element.Imos.DiscreteSignal is CzgReceptCircuitDirectDiscreteSignal))
                return;

            foreach (var autoSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (e.Element.Imos.Equals(autoSignal.SourceReceivingSignal))
                    autoSignal.SourceReceivingSignal = null;
            }
        }

        /// <summary>
        /// Удаление ТС/ТИ при срабатывании триггера измененного клиента Modbus
        /// </summary>
        private void ModBusClientsOnModbusClientChanged(object sender, CzgObjectEventArgs<CzgModbusClient> e)
        {
            // The changed client itself is not inspected. Instead, the handler asks the
            // configuration for the Modbus sources that are valid now, one list for signalization
            // and one for measurements. It unlinks each Modbus-typed receiving signal whose source
            // is missing from the list for its class. It does nothing while the configuration is
            // Loading, or when CzgConfig is not a CzgConfig2.
            var czgConfig = CzgConfig as CzgConfig2;

            if (czgConfig == null || czgConfig.ConfigState == CzgConfigState.Loading) return;

            List<ISettlementCycleSignalInput> tsModbusSignals = czgConfig.GetSettlementInputSignalSource(CycleSignalClass.Signalization, TelealarmType.Modbus);
            List<ISettlementCycleSignalInput> tiModbusSignals = czgConfig.GetSettlementInputSignalSource(CycleSignalClass.Measurements, TelealarmType.Modbus);

            foreach (var receivingSignal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (receivingSignal.SourceSignalType == TelealarmType.Modbus &&
                    receivingSignal.SourceReceivingSignal != null)
                {
                    if (receivingSignal.SignalClass == CycleSignalClass.Signalization &&
                        !tsModbusSignals.Contains(receivingSignal.SourceReceivingSignal))
                    {
                        receivingSignal.SourceReceivingSignal = null;
                    }
                    else if (receivingSignal.SignalClass == CycleSignalClass.Measurements &&
                             !tiModbusSignals.Contains(receivingSignal.SourceReceivingSignal))
                    {
                        receivingSignal.SourceReceivingSignal = null;
                    }
                }
            }
        }

        /// <summary>
        /// Обработчик события удаления объекта клиента MMS.
        /// Обнуляем привязку сигнала ЦУС на данный ресурс.
        /// </summary>
        private void MmsClientSettingsOnElementRemoved(object sender, EventArgs e)
        {
            // The sender tells what was removed. A single MMS_Fcda unlinks signals whose
            // MMSFcdaWrapper holds that FCDA. Any other BaseElement61850, such as a station or
            // data node, unlinks signals whose wrapped FCDA is among all the FCDAs below it. A
            // sender of neither type changes nothing, and sources not wrapped in MMSFcdaWrapper
            // are never touched.
            MMS_Fcda fcda;

            // В случае удаления ресурса
            if ((fcda = sender as MMS_Fcda) != null)
            {
                foreach (var signal in this.OfType<ReceivingSettlementCycleSignal>())
                {
                    var wrapper = signal.SourceReceivingSignal as MMSFcdaWrapper;
                    if (wrapper != null && wrapper.Fcda.Equals(fcda)) signal.SourceReceivingSignal = null;
                }
            }
            // В случае удаления станции / узла данных
            else
            {
                BaseElement61850 baseElement;

                if ((baseElement = sender as BaseElement61850) != null)
                {
                    var fcdas = baseElement.GetAllSubElements<MMS_Fcda>().ToList();

                    foreach (var signal in this.OfType<ReceivingSettlementCycleSignal>())
                    {
                        var wrapper = signal.SourceReceivingSignal as MMSFcdaWrapper;

                        if (wrapper != null && fcdas.Contains(wrapper.Fcda))
                            signal.SourceReceivingSignal = null;
                    }
                }
            }
        }

        /// <summary>
        /// Unlinks receiving signals whose source equals the removed relay chain.
        /// </summary>
        private void ChainListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            foreach (var signal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (e.Element.Equals(signal.SourceReceivingSignal))
                    signal.SourceReceivingSignal = null;
            }
        }

        /// <summary>
        /// Removing a whole GOOSE packet unlinks every receiving signal whose source equals any of
        /// that packet's data entries.
        /// </summary>
        private void PacketSettingsOnRemovePacketSettingEventHandler(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<InGoosePacketSettings> e)
        {
            foreach (var signal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (e.Element.DataEntries.Any(x => x.Equals(signal.SourceReceivingSignal)))
                    signal.SourceReceivingSignal = null;
            }
        }

       

        /// <summary>
        /// Removing a single GOOSE data entry unlinks only the signals sourced from that entry.
        /// </summary>
        private void PacketSettingsOnRemoveDataEntryHandler(object sender, Melrevio.CZGLib.CZG.CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            foreach (var signal in this.OfType<ReceivingSettlementCycleSignal>())
            {
                if (e.Element.Equals(signal.SourceReceivingSignal))
                        signal.SourceReceivingSignal = null;
            }
        }
        #endregion CONSTRUCTORS

        #region METHODS
        /// <summary>
        /// Fixes the order of the type groups in the list: received signalization, calculated
        /// signalization, received measurements, then calculated measurements.
        /// GetIndexStartedByType uses it to find where a new signal goes.
        /// </summary>
        private static readonly List<Type> SignalsOrder = new List<Type>
            {
                typeof (TelesignalizationReceiving),
                typeof (TelesignalizationCalculated),
                typeof (TelemeasurementReceiving),
                typeof (TelemeasurementCalculated)
            };

        /// <summary>
        /// Any class other than Signalization yields a measurement signal, and any type other than
        /// Calculated yields a received one. The name is chosen before insertion, so only signals
        /// already present are checked for clashes. The returned signal is already in the list.
        /// </summary>
        public SettlementCycleSignal Add(CycleSignalClass signalClass,CycleSignalType signalType)
        {
            SettlementCycleSignal signal = null;

            if (signalClass == CycleSignalClass.Signalization)
            {
                if (signalType == CycleSignalType.Calculated)
                    signal = new TelesignalizationCalculated();
                else
                    signal = new TelesignalizationReceiving();
            }
            else
            {
                if (signalType == CycleSignalType.Calculated)
                    signal = new TelemeasurementCalculated();
                else
                    signal = new TelemeasurementReceiving();
            }
            SetSignalName(signal);

            int index = GetIndexStartedByType(signal.GetType());
            Insert(index,signal);

            return signal;
        }

        /// <summary>
        /// Returns the position after the last signal of exactly this type when one exists.
        /// Otherwise it drops the types that come before this one in SignalsOrder and returns the
        /// position of the first signal of this or any later type, or Count to append. For example,
        /// with [received signalization at 0, received signalization at 1, received measurement at
        /// 2], adding a calculated signalization finds none of its type and returns 2. A type
        /// missing from SignalsOrder that has no signals yet appends.
        /// </summary>
        private int GetIndexStartedByType(Type type)
        {
            var order = SignalsOrder.ToList();
            var list = this.Where(x => x.GetType() == type).ToList();
            if (list.Any()) return list.Last().Index + 1;
            else
            {
                while (order.Any() && order[0] != type) order.RemoveAt(0);
                list = this.Where(x => order.Any(c => x.GetType() == c)).ToList();
                return list.FirstOrDefault()?.Index ?? Count;
            }
        }

        /// <summary>
        /// The root depends only on the class, so received and calculated signals of one class
        /// share one numbering. Numbers are tried from 1 upward, and the first name that no signal
        /// has yet is taken, compared exactly and case-sensitively. With "&lt;root&gt; 1" and
        /// "&lt;root&gt; 3" present, the new signal gets "&lt;root&gt; 2".
        /// </summary>
        private void SetSignalName(SettlementCycleSignal signal)
        {
            var root = signal.SignalClass == CycleSignalClass.Signalization
                ? Resources.SCycleSignalItems_TSName
                : Resources.SCycleSignalItems_TIName;
            string name = String.Empty;
            foreach (var number in Enumerable.Range(1, int.MaxValue))
            {
                name = $"{root} {number}";
                if (!this.Any(c => c.Name.Equals(name)))
                {
                    signal.Name = name;
                    break;
                }
            }
        }
        #endregion METHODS
    }
}
