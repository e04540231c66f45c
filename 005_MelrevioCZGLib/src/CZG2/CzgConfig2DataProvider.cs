/*
 * Connects a CzgConfig2 configuration to an IEC 61850 data model through DataProviderMessage
 * objects. The constructor subscribes to events from the configuration's collections: blocks,
 * chains, calculated measurings, switch controls, the matrix, settings groups, GOOSE input packets
 * and the MMS client. It turns each event into an outgoing message on DataProviderHandler that
 * adds, removes or updates model elements. Messages coming the other way arrive through
 * ReceiveMessage, which either changes the configuration (ExtRef paths, LN removal, settings group
 * count and active index) or answers a request by sending current values back.
 * SyncConfigToDataModel sends the whole state at once and calls DataProviderHandler directly, so a
 * subscriber must be attached first. Dispose removes every subscription and clears config.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.SettlementCycle;
using Melrevio.CZGLib.LZG2.Blocks;
using IEC61850TreeModel.Classes.IEC61850Project;
using ProjectDataProvider.Classes;
using ProjectDataProvider.Enums;
using ProjectDataProvider.Interfices;
using MessageType = ProjectDataProvider.Enums.MessageType;

namespace Melrevio.CZGLib.CZG2
{
    /// <summary>
    /// Провайдер данных конфигурации
    /// </summary>
    [Serializable]
    public class CzgConfig2DataProvider : IDataProvider, IDisposable
    {
        /// <summary>
        /// The configuration this provider listens to and edits. It is set once in the constructor
        /// and set to null in Dispose(bool). SyncConfigToDataModel, HandleEventSettings and
        /// HandleActiveSettingGroup check it for null to detect a disposed provider.
        /// </summary>
        CzgConfig2 config;

        /// <summary>
        /// Конструктор
        /// </summary>
        /// <param name="cfg">Класс конфигурации</param>
        public CzgConfig2DataProvider(CzgConfig2 cfg)
        {
            // The null check comes before any subscription because every following line
            // dereferences config. A null argument throws ArgumentNullException, and no handler is
            // attached.
            config = cfg ?? throw new ArgumentNullException(nameof(cfg), @"Data provider, config is null");
            // Each subscription in this constructor has a matching removal in Dispose(bool). A new
            // subscription added here needs its -= there too, or the configuration's delegate
            // lists keep referencing this provider after disposal.
            config.SettingsGroupCountChanged += SettingsGroupCountChanged;
            config.SettingSuiteList.ActiveSettingGroupChanged += ConfigOnActiveSettingGroupChanged;
            config.Matrix.RowRemoved += ImosRemoved;
            // CalculatedMeasuringRemoved gets this handler here and OnCalculatedMeasuringRemoved
            // in SubscribeCalculatedMeasuringEvents. One removal therefore sends a RemoveElement
            // message and also detaches the per-measuring parameter handler.
            config.CalculatedMeasuringList.CalculatedMeasuringRemoved += CalculatedMeasuringListOnCalculatedMeasuringRemoved;
            config.SwitchControls.ElementRemovedTrigger += SwitchControlsOnElementRemovedTrigger;
            config.SwitchControls.ElementSubTypeChanged += SwitchControlsOnElementPhaseRemove;
            // Block list events cover removal of whole blocks, SV ASDUs and external references,
            // changes to receiver paths and reference parameters, and LZG changes of digital
            // blocks.
            var blocks = config.BlockList;
            blocks.BlockRemoved += BlockListOnBlockRemoved;
            blocks.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;
            blocks.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;
            blocks.ExternalReferenceRemovedHandler += OnExternalReferenceRemovedHandler;
            blocks.ExternalReferenceParameterChanged += OnExternalReferenceParameterChangedHandler;
            blocks.AsduRemovedHandler += OnAsduRemovedHandler;
            blocks.BlockLzgChanged += BlockListOnBlockLzgChanged;
            // The GOOSE input packet settings raise the same receiver-path and parameter events as
            // the block list and share their handlers. Those handlers tell sources apart only by
            // pattern-matching on sender.
            var goosePackets = config.Iec61850Settings.InGooseSettings.PacketSettings;
            goosePackets.RemovePacketSettingEventHandler += RemovedPacketSetting;
            goosePackets.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;
            goosePackets.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;
            goosePackets.ExternalReferenceParameterChanged += OnExternalReferenceParameterChangedHandler;
            goosePackets.RemoveDataEntryHandler += OnRemoveDataEntryHandler;
            // Chains and calculated measurings raise parameter events per element. The helpers
            // attach to existing elements and to the add and remove events, so elements added
            // later are covered as well.
            SubscribeChainEvents(config);
            SubscribeCalculatedMeasuringEvents(config);
            // MMS client events report FCDA ExtRef additions and removals, and parameter changes
            // on the FCDA that owns them.
            var mmsClient = config.MmsClientSettings;
            mmsClient.FcdaExtRefAdded += MmsClientSettingsOnFcdaExtRefAdded;
            mmsClient.FcdaParameterChanged += MmsClientSettingsOnFcdaParameterChanged;
            mmsClient.FcdaExtRefRemoved += MmsClientSettingsOnFcdaExtRefRemoved;
        }

        /// <summary>
        /// Senders that are not MMS_FcdaExtRef are ignored. The removal message carries the ExtRef
        /// as the item and its ExtRefPath as the value, with no data message.
        /// </summary>
        private void MmsClientSettingsOnFcdaExtRefRemoved(object sender, EventArgs e)
        {
            if (!(sender is MMS_FcdaExtRef fcdaExtRef)) return;
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.RemoveElement, (int)Section.ExtRef, fcdaExtRef, fcdaExtRef.ExtRefPath));
        }

        /// <summary>
        /// The data message is built once from the FCDA and shared by one UpdateDataParameters
        /// message for each MMS_FcdaExtRef found in fcda.SubElements. The value slot is null. With
        /// no subscriber nothing is built.
        /// </summary>
        private void MmsClientSettingsOnFcdaParameterChanged(object sender, EventArgs e)
        {
            if (sender is MMS_Fcda fcda && DataProviderHandler != null)
            {
                var mmsFcdaExtRefDataMessage = GetDataMessage(fcda);
                foreach (var fcdaExtRef in fcda.SubElements.OfType<MMS_FcdaExtRef>())
                    DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.ExtRef, fcdaExtRef, null, mmsFcdaExtRefDataMessage));
            }
        }

        /// <summary>
        /// The data message comes from the ExtRef's parent. If Parent is not an MMS_Fcda, the
        /// as-cast yields null and GetDataMessage returns a message with default fields instead of
        /// failing.
        /// </summary>
        private void MmsClientSettingsOnFcdaExtRefAdded(object sender, EventArgs e)
        {
            if (sender is MMS_FcdaExtRef fcdaExtRef)
                DataProviderHandler?.Invoke(this,
                    new DataProviderMessage(MessageType.AddElement, (int) Section.ExtRef, fcdaExtRef,
                        fcdaExtRef.ExtRefPath, GetDataMessage(fcdaExtRef.Parent as MMS_Fcda)));
        }

        /// <summary>
        /// Copies the FCDA's addressing and source fields, one to one, into an
        /// ExternalReferenceDataMessage. A null FCDA gives a message whose fields stay at their
        /// defaults, never a null message, so callers may pass an as-cast result directly.
        /// </summary>
        protected ExternalReferenceDataMessage GetDataMessage(MMS_Fcda fcda)
        {
            var dataMessage = new ExternalReferenceDataMessage();
            if (fcda != null)
            {
                dataMessage.IedName = fcda.IedName;
                dataMessage.LdInst = fcda.ldInst;
                dataMessage.Prefix = fcda.prefix;
                dataMessage.LnClass = fcda.lnClass;
                dataMessage.LnInst = fcda.lnInst;
                dataMessage.DoName = fcda.doName;
                dataMessage.DaName = fcda.daName;
                dataMessage.IntAddr = fcda.intAddr;
                dataMessage.Desc = fcda.descFcda;
                dataMessage.ServiceType = fcda.serviceType;
                dataMessage.SrcLDInst = fcda.srcLDinst;
                dataMessage.SrcPrefix = fcda.srcPrefix;
                dataMessage.SrcLNClass = fcda.srcLNClass;
                dataMessage.SrcLNInst = fcda.srcLNinst;
                dataMessage.SrcCBName = fcda.srcCBName;
                dataMessage.PLn = fcda.pLN;
                dataMessage.PDo = fcda.pDO;
                dataMessage.PDa = fcda.pDA;
                dataMessage.PServT = fcda.pServT;
            }

            return dataMessage;
        }


        /// <summary>
        /// Метод подписывается на все возможные события команд
        /// структуры
        /// </summary>
        /// <param name="czgConfig"></param>
        private void SubscribeChainEvents(CzgConfig2 czgConfig)
        {
            czgConfig.ChainList.ChainRemoved += ChainListOnChainRemoved;
            foreach (var chain in czgConfig.ChainList)
                chain.CzgParameterChanged += ElementOnCzgParameterChanged;
            czgConfig.ChainList.ChainAdded += ChainListOnElementAddedTrigger;
            czgConfig.ChainList.ChainRemoving += ChainListOnElementRemovedTrigger;
            czgConfig.ChainList.ChainGroupAdded += ChainListOnChainGroupAdded;
            foreach(var chainGroup in czgConfig.ChainList.ChainGroups)
                chainGroup.CzgParameterChanged += ChainGroupOnCzgParameterChanged;
        }

        /// <summary>
        /// Only a change to the group's Nominal_Param is handled; other group parameters are
        /// ignored. For each chain in the group it sends the group's Nominal and then that chain's
        /// DeadBandInNominal. A group of 3 chains therefore sends 6 messages, alternating Nominal
        /// and DeadBand.
        /// </summary>
        private void ChainGroupOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            if (DataProviderHandler == null || !(sender is CzgChainGroup chainGroup) || e.Value!=chainGroup.Nominal_Param)
                return;
            foreach (var chain in chainGroup.Chains)
            {
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.Nominal, chain,
                        chainGroup.Nominal, null));
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.DeadBand, chain,
                        chain.DeadBandInNominal, null));
            }
        }

        /// <summary>
        /// Groups added after construction get the same handler. UnsubscribeChainEvents detaches
        /// only the groups still in ChainGroups at disposal.
        /// </summary>
        private void ChainListOnChainGroupAdded(object sender, CzgObjectEventArgs<CzgChainGroup> e)
        {
            e.Element.CzgParameterChanged += ChainGroupOnCzgParameterChanged;
        }

        /// <summary>
        /// Метод отписывается на все возможные события секции
        /// </summary>
        /// <param name="czgConfig"></param>
        private void UnsubscribeChainEvents(CzgConfig2 czgConfig)
        {
            czgConfig.ChainList.ChainRemoved -= ChainListOnChainRemoved;
            foreach (var chain in czgConfig.ChainList)
                chain.CzgParameterChanged -= ElementOnCzgParameterChanged;
            czgConfig.ChainList.ChainAdded -= ChainListOnElementAddedTrigger;
            czgConfig.ChainList.ChainRemoving -= ChainListOnElementRemovedTrigger;
            czgConfig.ChainList.ChainGroupAdded -= ChainListOnChainGroupAdded;
            foreach(var chainGroup in czgConfig.ChainList.ChainGroups)
                chainGroup.CzgParameterChanged -= ChainGroupOnCzgParameterChanged;
        }

        /// <summary>
        /// Runs on ChainRemoving, before the chain leaves the list, and only detaches the parameter
        /// handler. The RemoveElement message for the chain is sent separately by
        /// ChainListOnChainRemoved on ChainRemoved.
        /// </summary>
        private void ChainListOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            e.Element.CzgParameterChanged -= ElementOnCzgParameterChanged;
        }

        /// <summary>
        /// Метод подписывается на изменения параметров добавленной команды
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void ChainListOnElementAddedTrigger(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            e.Element.CzgParameterChanged += ElementOnCzgParameterChanged;
        }

        /// <summary>
        /// Метод отправляет событие об изменении одного из параметров команды
        /// </summary>
        /// <param name="sender">Источник события</param>
        /// <param name="e">Редактируемый параметр</param>
        private void ElementOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            if (!(DataProviderHandler != null && sender is CzgChain2 czgChain))
                return;
            if(czgChain.RangeLimits_Params.Contains(e.Value))
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Thresholds, sender,
                    czgChain.RangeLimits_Params.Select(x=>x.Value).ToArray(), null));
            else if(czgChain.Deadband_Param == e.Value)
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.DeadBand, sender,
                    czgChain.DeadBandInNominal, null));
            
        }

        /// <summary>
        /// Метод подписывается на все возможные события секции
        /// </summary>
        /// <param name="czgConfig"></param>
        private void SubscribeCalculatedMeasuringEvents(CzgConfig2 czgConfig)
        {
            foreach (var measuring in czgConfig.CalculatedMeasuringList)
                measuring.CzgParameterChanged += CalculatedMeasuringOnCzgParameterChanged;
            czgConfig.CalculatedMeasuringList.CalculatedMeasuringAdded += OnCalculatedMeasuringAdded;
            czgConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved += OnCalculatedMeasuringRemoved;
        }

        /// <summary>
        /// Метод отписывается на все возможные события секции
        /// </summary>
        /// <param name="czgConfig"></param> 
        private void UnsubscribeCalculatedMeasuringEvents(CzgConfig2 czgConfig)
        {
            foreach (var measuring in czgConfig.CalculatedMeasuringList)
                measuring.CzgParameterChanged -= CalculatedMeasuringOnCzgParameterChanged;
            czgConfig.CalculatedMeasuringList.CalculatedMeasuringAdded -= OnCalculatedMeasuringAdded;
            czgConfig.CalculatedMeasuringList.CalculatedMeasuringRemoved -= OnCalculatedMeasuringRemoved;
        }

        private void OnCalculatedMeasuringAdded(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            e.Element.CzgParameterChanged += CalculatedMeasuringOnCzgParameterChanged;
        }

        private void OnCalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            e.Element.CzgParameterChanged -= CalculatedMeasuringOnCzgParameterChanged;
        }

        /// <summary>
        /// The checks run in order and the first match wins. A threshold parameter sends all limit
        /// values, DeadBand_Param sends DeadBand, and MaxValue_Param is reported under
        /// Section.Nominal with MaxValue. This is the same mapping that SyncCalculatedMeasurings
        /// and the request handlers use.
        /// </summary>
        private void CalculatedMeasuringOnCzgParameterChanged(object sender, CzgParameterEventArgs e)
        {
            if (DataProviderHandler == null || !(sender is CalculatedMeasuring measuring))
                return;
            if(measuring.RangeLimits_Params.Contains(e.Value))
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Thresholds,
                    sender, measuring.RangeLimits_Params.Select(x=>x.Value).ToArray(), null));
            else if(e.Value == measuring.DeadBand_Param)
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.DeadBand,
                    sender, measuring.DeadBand, null));
            else if(e.Value == measuring.MaxValue_Param)
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Nominal,
                    sender, measuring.MaxValue, null));
        }

        /// <summary>
        /// Each ASDU holds several external-reference collections, and each collection enumerates
        /// its path entries. The double flattening therefore sends one RemoveElement per path
        /// entry, carrying that entry's Path.
        /// </summary>
        private void OnAsduRemovedHandler(object sender, CzgObjectEventArgs<CzgSvBlockASDU> e)
        {
            if (DataProviderHandler == null) return;
            foreach (var reference in e.Element.ExternalReferences.SelectMany(x => x))
                DataProviderHandler?.Invoke(this,
                    new DataProviderMessage(MessageType.RemoveElement, (int) Section.ExtRef, reference,
                        reference.Path));
        }

        /// <summary>
        /// A CzgExternalReference is itself enumerable over its path entries. Removing it sends one
        /// RemoveElement per entry, so a reference with two paths produces two messages.
        /// </summary>
        private void OnExternalReferenceRemovedHandler(object sender, CzgObjectEventArgs<CzgExternalReference> e)
        {
            if (DataProviderHandler == null) return;
            foreach (var reference in e.Element)
                DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement,
                    (int)Section.ExtRef, reference, reference.Path));
        }

        /// <summary>
        /// The data entry's ExternalReference collection is enumerated the same way, one removal
        /// message per path entry.
        /// </summary>
        private void OnRemoveDataEntryHandler(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            if (DataProviderHandler == null) return;
            foreach (var reference in e.Element.ExternalReference)
                DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement,
                    (int)Section.ExtRef, reference, reference.Path));
        }

        /// <summary>
        /// Senders that are not CzgExternalReference are ignored. GetDataMessage runs inside the
        /// loop, so each entry gets its own freshly built data message with the new parameter
        /// values, and the value slot is null.
        /// </summary>
        private void OnExternalReferenceParameterChangedHandler(object sender, CzgParameterEventArgs e)
        {
            if (sender is CzgExternalReference extRef)
            {
               foreach (var reference in extRef)
                   DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.UpdateDataParameters,
                       (int)Section.ExtRef, reference, null, GetDataMessage(extRef)));
            }
        }

        /// <summary>
        /// No type check is made here: sender is forwarded as the item, whatever its type, and the
        /// removed path string from e.Value is the value.
        /// </summary>
        private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
        {
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.RemoveElement,
                (int) Section.ExtRef, sender, e.Value));
        }

        /// <summary>
        /// Only CzgExternalReferencePath senders are reported. The data message is built from the
        /// path's Owner reference, so every path of one reference carries the same addressing
        /// fields.
        /// </summary>
        private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
        {
            if (sender is CzgExternalReferencePath extRefPath)
                DataProviderHandler?.Invoke(this,
                    new DataProviderMessage(MessageType.AddElement, (int) Section.ExtRef, extRefPath,
                        e.Value, GetDataMessage(extRefPath.Owner)));
        }

        /// <summary>
        /// Builds the same fields as the MMS_Fcda overload, but from a configuration external
        /// reference. This overload has no null guard, so a null argument throws
        /// NullReferenceException when the first property is read.
        /// </summary>
        protected ExternalReferenceDataMessage GetDataMessage(CzgExternalReference czgExternalReference)
        {
            return new ExternalReferenceDataMessage
            {
                IedName = czgExternalReference.IedName,
                LdInst = czgExternalReference.LdInst,
                Prefix = czgExternalReference.Prefix,
                LnClass = czgExternalReference.LnClass,
                LnInst = czgExternalReference.LnInst,
                DoName = czgExternalReference.DoName,
                DaName = czgExternalReference.DaName,
                IntAddr = czgExternalReference.IntAddr,
                Desc = czgExternalReference.Desc,
                ServiceType = czgExternalReference.ServiceType,
                SrcLDInst = czgExternalReference.SrcLDInst,
                SrcPrefix = czgExternalReference.SrcPrefix,
                SrcLNClass = czgExternalReference.SrcLNClass,
                SrcLNInst = czgExternalReference.SrcLNInst,
                SrcCBName = czgExternalReference.SrcCBName,
                PLn = czgExternalReference.PLn,
                PDo = czgExternalReference.PDo,
                PDa = czgExternalReference.PDa,
                PServT = czgExternalReference.PServT
            };
        }

        /// <summary>
        /// All ExtRef path entries of all the packet's data entries are removed first. Then one
        /// GooseIn removal follows with the packet itself as Content, so the model sees the
        /// references go before their packet.
        /// </summary>
        private void RemovedPacketSetting(object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            if (DataProviderHandler == null) return;
            foreach (var reference in e.Element.DataEntries.SelectMany(x => x.ExternalReference))
                DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement,
                    (int)Section.ExtRef, reference, reference.Path));
            DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement, (int) Section.GooseIn, null, null){Content = e.Element});
        }

        /// <summary>Освобождает ресурсы, занятые объектом.
        ///</summary>       
        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Makes every call after the first a no-op, whether it comes from Dispose() or from the
        /// finalizer.
        /// </summary>
        private bool _disposed = false;
        public void Dispose(bool disposing)
        {
            if (_disposed)
                return;
            
            // Events are detached only when disposing is true. On the finalizer path (false), the
            // configuration and its collections may already have been finalized and must not be
            // touched.
            if (disposing)
            {
                if (config != null)
                {
                    config.SettingsGroupCountChanged -= SettingsGroupCountChanged;
                    config.SettingSuiteList.ActiveSettingGroupChanged -= ConfigOnActiveSettingGroupChanged;
                    config.Matrix.RowRemoved -= ImosRemoved;
                    config.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringListOnCalculatedMeasuringRemoved;
                    config.SwitchControls.ElementRemovedTrigger -= SwitchControlsOnElementRemovedTrigger;
                    config.SwitchControls.ElementSubTypeChanged -= SwitchControlsOnElementPhaseRemove;
                    var blocks = config.BlockList;
                    blocks.BlockRemoved -= BlockListOnBlockRemoved;
                    blocks.ReceiverPathAddedHandler -= OnReceiverPathAddedHandler;
                    blocks.ReceiverPathRemovedHandler -= OnReceiverPathRemovedHandler;
                    blocks.ExternalReferenceRemovedHandler -= OnExternalReferenceRemovedHandler;
                    blocks.ExternalReferenceParameterChanged -= OnExternalReferenceParameterChangedHandler;
                    blocks.AsduRemovedHandler -= OnAsduRemovedHandler;
                    blocks.BlockLzgChanged -= BlockListOnBlockLzgChanged;
                    var goosePackets = config.Iec61850Settings.InGooseSettings.PacketSettings;
                    goosePackets.RemovePacketSettingEventHandler -= RemovedPacketSetting;
                    goosePackets.ReceiverPathAddedHandler -= OnReceiverPathAddedHandler;
                    goosePackets.ReceiverPathRemovedHandler -= OnReceiverPathRemovedHandler;
                    goosePackets.ExternalReferenceParameterChanged -= OnExternalReferenceParameterChangedHandler;
                    goosePackets.RemoveDataEntryHandler -= OnRemoveDataEntryHandler;
                    UnsubscribeChainEvents(config);
                    UnsubscribeCalculatedMeasuringEvents(config);
                    var mmsClient = config.MmsClientSettings;
                    mmsClient.FcdaExtRefAdded -= MmsClientSettingsOnFcdaExtRefAdded;
                    mmsClient.FcdaParameterChanged -= MmsClientSettingsOnFcdaParameterChanged;
                    mmsClient.FcdaExtRefRemoved -= MmsClientSettingsOnFcdaExtRefRemoved;
                    
                    // Clearing config releases the provider's reference to the configuration. It
                    // also makes the null guards in the sync and settings handlers return early
                    // from now on.
                    config = null;
                }
            }

            _disposed = true;
        }

        /// <summary>
        /// Finalizer path: Dispose(false) skips the unsubscription and only marks the object as
        /// disposed.
        /// </summary>
        ~CzgConfig2DataProvider()
        {
            Dispose(false);
        }

        /// <summary>
        /// Sends a single Data message with key 0 and every other slot null. SyncExternalReferences
        /// uses the same message type with key 1.
        /// </summary>
        public void FillIECModel()
        {
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.Data, 0, null, null, null));
        }

        /// <summary>
        /// For each digital block in e.Arguments, every circuit is sent as a BinInputs removal with
        /// the circuit as Content and null item and value.
        /// </summary>
        private void BlockListOnBlockLzgChanged(object sender, CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock> e)
        {
            foreach (var digitalCircuit in e.Arguments.SelectMany(b => b.Circuits))
                DataProviderHandler?.Invoke(this,
                    new DataProviderMessage(MessageType.RemoveElement, (int)Section.BinInputs, null, null) { Content = digitalCircuit });
        }

        /// <summary>
        ///     Событие изменения списка блоков
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void BlockListOnBlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (DataProviderHandler == null) return;
            // An indication block sends one Led removal per circuit. If its LZG block is an
            // LzgIndicationBlock with a non-zero OperationalKey, every electronic key in the
            // configuration's key list is also sent as removed, without filtering by block.
            if (e.Element is CzgIndicationBlock indicationBlock)
            {
                foreach (var indicationCircuit in indicationBlock.Circuits)
                    DataProviderHandler(this,
                        new DataProviderMessage(MessageType.RemoveElement, (int) Section.Led, null, null)
                            {Content = indicationCircuit});
                //Удаление ключевого выключателя при удалении индикации логического защит с ключом
                if (e.Element.LzgBlock is LzgIndicationBlock indicationLzg && indicationLzg.OperationalKey != 0)
                {
                    foreach (var electronicKey in config.ElectronicKeysSettings.ElectronicKeyList)
                        DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement,
                            (int)Section.ElKey, null, null) { Content = electronicKey });
                }
            }

            if (e.Element is CzgDigitalBlock digitalBlock)
            {
                // Collects the block's own circuits plus those of its extended blocks. ToList
                // materializes them once, because the list is filtered twice, first for inputs and
                // then for outputs.
                var allCircuits = digitalBlock.Circuits
                    .Concat(digitalBlock.ExtendedBlocks.SelectMany(x => x.Circuits)).ToList();
                foreach (var digitalInput in allCircuits.OfType<CzgDigitalInputBlockCircuit>())
                    DataProviderHandler(this,
                        new DataProviderMessage(MessageType.RemoveElement, (int) Section.BinInputs, null,
                            null) {Content = digitalInput});
                
                foreach (var digitalOutput in allCircuits.OfType<CzgDigitalOutputBlockCircuit>())
                    DataProviderHandler(this,
                        new DataProviderMessage(MessageType.RemoveElement, (int) Section.BinOutputs, null,
                            null) {Content = digitalOutput});
            }

            //Удаление физических блоков
            if (e.Element.IsPhysical)
                DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement, (int)Section.Block, null, null){Content = e.Element});
            //Удаление блоков sv
            if (e.Element is CzgSvBlock svBlock)
            {
                // For an SV block, every path entry of every external reference in every ASDU is
                // sent as an ExtRef removal. This is the same flattening as OnAsduRemovedHandler,
                // applied to all ASDUs.
                foreach (var reference in svBlock.ASDUs.SelectMany(asdu => asdu.ExternalReferences).SelectMany(x => x))
                    DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement, (int)Section.ExtRef,
                        reference, reference.Path));
            }
        }
        

        /// <summary>
        /// The control itself is reported first. If its subtype is not SinglePhase, each of its
        /// phases is then reported removed under the same section.
        /// </summary>
        private void SwitchControlsOnElementRemovedTrigger(object sender, CzgElementEventArgs<CzgSwitchControl> e)
        {
            if (DataProviderHandler != null)
            {
                DataProviderHandler(this, new DataProviderMessage(MessageType.RemoveElement, (int) Section.SwitchControl, null,
                    null) {Content = e.Element});
                if (e.Element.SubType != SwitchControlSubType.SinglePhase)
                {
                    foreach (var phase in e.Element.Phases)
                        DataProviderHandler(this,
                            new DataProviderMessage(MessageType.RemoveElement, (int) Section.SwitchControl, null, null)
                                {Content = phase});
                }
            }
        }

        /// <summary>
        /// When a subtype change leaves the control as SinglePhase, each entry still in Phases is
        /// reported removed. A change to any other subtype sends nothing.
        /// </summary>
        private void SwitchControlsOnElementPhaseRemove(object sender, CzgSwitchControls.SwitchControlEventArgs e)
        {
            if (e.SwitchControl.SubType== SwitchControlSubType.SinglePhase && DataProviderHandler != null)
            {
                foreach (var phase in e.SwitchControl.Phases)
                    DataProviderHandler(this,
                        new DataProviderMessage(MessageType.RemoveElement, (int) Section.SwitchControl, null, null)
                            {Content = phase});
            }
                
        }

        /// <summary>
        ///     Событие удаления записи о команде
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="args">Событие</param>
        private void ChainListOnChainRemoved(object sender, CzgElementEventArgs<CzgChain2> args)
        {
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.RemoveElement, (int) Section.Chain, null, null)
                {Content = args.Element});
        }
        
        /// <summary>
        /// The section is chosen by IsLogic: a logic measuring goes to CalcMeasBool, any other to
        /// CalcMeasAnalog.
        /// </summary>
        private void CalculatedMeasuringListOnCalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.RemoveElement,
                e.Element.IsLogic ? (int) Section.CalcMeasBool : (int) Section.CalcMeasAnalog, null, null)
            {
                Content = e.Element
            });
        }


        /// <summary>
        ///     Событие удаления записи в матрице
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void ImosRemoved(object sender, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            DataProviderHandler?.Invoke(this, new DataProviderMessage(MessageType.RemoveElement, (int) Section.Imos, null,
                null) {Content = e.Element.Imos});
        }

        /// <summary>
        ///     Событие изменения группы уставок
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void ConfigOnActiveSettingGroupChanged(object sender, EventArgs e)
        {
            DataProviderHandler?.Invoke(this,
                new DataProviderMessage(MessageType.Event, (int) Section.ActiveSettingGroup,
                    null, null, null)
                    { Content = config.SettingSuiteList?.ActiveSettingsIndex ?? 0 });
        }
        
        /// <summary>
        ///     Событие изменения количества групп уставок
        /// </summary>
        /// <param name="sender">Источник</param>
        /// <param name="e">Событие</param>
        private void SettingsGroupCountChanged(object sender, EventArgs e)
        {
            DataProviderHandler?.Invoke(this,
                new DataProviderMessage(MessageType.Event, (int) Section.Settings,
                    null, null, null) {Content = config.SettingSuiteList.Count});
        }
        
        #region ReceiveMessage

        /// <summary>
        ///     Метод получения сообщения об обновлении данных в модели
        /// </summary>
        /// <param name="message">Пришедшее сообщение</param>
        public void ReceiveMessage(DataProviderMessage message)
        {
            if (message == null) return;
            switch (message.Type)
            {
                case MessageType.Event:
                    HandleEvent(message);
                    break;
                case MessageType.RemoveElement:
                    HandleElementRemove(message);
                    break;
                case MessageType.UpdateRequestParameters:
                    HandleUpdateRequestParameters(message);
                    break;
            }
        }

        /// <summary>
        /// Of all removal sections, only Ln is acted on; the rest are ignored.
        /// </summary>
        private void HandleElementRemove(DataProviderMessage message)
        {
            switch ((Section) message.Key)
            {
                case Section.Ln:
                    HandleElementRemoveLn(message);
                    break;
            }
        }

        /// <summary>
        /// Threshold, dead-band and nominal requests are answered with an UpdateDataParameters
        /// message that carries current values. An ExtRef request writes a new path into the
        /// configuration instead of replying.
        /// </summary>
        private void HandleUpdateRequestParameters(DataProviderMessage message)
        {
            switch ((Section) message.Key)
            {
                case Section.Thresholds: HandleElementUpdateRangeC(message);
                    break;
                case Section.DeadBand: HandleElementUpdateDeadBand(message);
                    break;
                case Section.Nominal: HandleElementUpdateDeadBandNominal(message);
                    break;
           
                    case Section.ExtRef: HandleExtRefPathChanged(message);
                    break;
            }
        }

        /// <summary>
        ///     Метод определяющий узел связи и изменяющий его Path
        /// </summary>
        /// <param name="message"></param>
        private void HandleExtRefPathChanged(DataProviderMessage message)
        {
            if (message.Content == null) return;
            if (!(message.Value is string path)) return;
            var extRef = config.BlockList.OfType<CzgSvBlock>()
                .SelectMany(x => x.ASDUs.SelectMany(y => y.ExternalReferences))
                .SelectMany(x => x).FirstOrDefault(x=> x==message.Content);
            if (extRef != null)
            {
                extRef.Path = path;
                return;
            }
            extRef = config.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries)
                .SelectMany(x => x.ExternalReference).FirstOrDefault(x => x == message.Content);
            if (extRef != null)
            {
                extRef.Path = path;
                return;
            }
            // The cast to object makes the comparison a reference comparison, matching how the
            // ExtRef was sent as the message item in the first place.
            var newExtRef = config.MmsClientSettings.MMSClient.Container.GetAllSubElements<MMS_FcdaExtRef>().FirstOrDefault(x => (object) x == message.Content);
            if (newExtRef != null) newExtRef.ExtRefPath = path;
        }

        /// <summary>
        ///     Метод обновления уставки диапазона измерений
        /// </summary>
        /// <param name="message">Событие обновления уставок</param>
        private void HandleElementUpdateRangeC(DataProviderMessage message)
        {
            if (message.Content is CzgChain2 chain)
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.Thresholds, chain,
                    chain.RangeLimits_Params.Select(x=>x.Value).ToArray(),
                    message.ItemData));
            else if(message.Content is CalculatedMeasuring measuring)
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int)Section.Thresholds, measuring,
                    measuring.RangeLimits_Params.Select(x=>x.Value).ToArray(),
                    message.ItemData));
        }


        /// <summary>
        ///     Метод обновления уставки зоны нечувствительности
        /// </summary>
        /// <param name="message">Событие обновления уставок</param>
        private void HandleElementUpdateDeadBand(DataProviderMessage message)
        {
            if (message.Content is CzgChain2 chain)
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.DeadBand, chain,
                        chain.DeadBandInNominal, message.ItemData));
            else if (message.Content is CalculatedMeasuring measuring)
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.DeadBand, measuring,
                        measuring.DeadBand, message.ItemData));
        }

        /// <summary>
        ///     Метод обновления уставки номинального значения
        /// </summary>
        /// <param name="message">Событие обновления уставок</param>
        private void HandleElementUpdateDeadBandNominal(DataProviderMessage message)
        {
            if (message.Content is CzgChain2 chain)
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Nominal, chain,
                        chain.Nominal, message.ItemData));
            else if (message.Content is CalculatedMeasuring measuring)
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Nominal, measuring,
                        measuring.MaxValue, message.ItemData));
        }
        
        /// <summary>
        /// Content must be the LN path string, otherwise the cast throws. That path is removed from
        /// every SV ASDU reference and every GOOSE data entry. Matching MMS ExtRefs are first
        /// collected with ToList, so removing them does not change the sequence still being
        /// enumerated. The MMS step is skipped when there is no MMS client.
        /// </summary>
        private void HandleElementRemoveLn(DataProviderMessage msg)
        {
            var lnPath = (string) msg.Content;
            foreach (var reference in config.BlockList.OfType<CzgSvBlock>()
                .SelectMany(block => block.ASDUs.SelectMany(asdu => asdu.ExternalReferences)))
                reference.Remove(lnPath);
            foreach (var reference in config.Iec61850Settings.InGooseSettings.PacketSettings
                .SelectMany(x => x.DataEntries))
                reference.ExternalReference.Remove(lnPath);
            var fcda = config.MmsClientSettings.MMSClient?.Container;
            if (fcda == null) return;
            fcda.GetAllSubElements<MMS_FcdaExtRef>().Where(x => x.ExtRefPath == lnPath).ToList()
                .ForEach(fcdaExtRef => fcdaExtRef.Remove());
        }


        /// <summary>
        /// Only the Settings and ActiveSettingGroup event sections change the configuration; other
        /// sections are ignored.
        /// </summary>
        private void HandleEvent(DataProviderMessage msg)
        {
            switch ((Section) msg.Key)
            {
                case Section.Settings: HandleEventSettings(msg);
                    break;
                case Section.ActiveSettingGroup: HandleActiveSettingGroup(msg);
                    break;
            }
        }

        /// <summary>
        /// Content is unboxed as int, so a non-int Content throws. The same count goes to both the
        /// suite list and SettingsGroupCount so the two stay equal.
        /// </summary>
        private void HandleEventSettings(DataProviderMessage msg)
        {
            if (config == null) return;
            var count = (int) msg.Content;
            config.SettingSuiteList.Count = count;
            config.SettingsGroupCount = count;
        }

        /// <summary>
        /// Обработка сообщения об активной группе уставок
        /// </summary>
        /// <param name="msg"></param>
        private void HandleActiveSettingGroup(DataProviderMessage msg)
        {
            if (config == null) return;
            config.SettingSuiteList.ActiveSettingsIndex = (int) msg.Content;
        }

        #endregion

        #region SyncConfig

        /// <inheritdoc />
        public event DataProviderEventHandler DataProviderHandler;

        /// <inheritdoc />
        public bool HasSubscribers => DataProviderHandler != null;
       
        
        /// <inheritdoc />
        public void SyncConfigToDataModel()
        {
            if (config == null) return;
            SyncExternalReferences();
            SyncCzgChains();
            SyncCalculatedMeasurings();
            SyncGroups();
        }

        /// <summary>
        /// Only receiving settlement signals whose source is MMS are handled. Each
        /// ReceivingSignalIndex picks an entry from the list of used FCDAs and stores it wrapped in
        /// MMSFcdaWrapper. With 3 used FCDAs, index 2 picks the third one, while index 3 or -1
        /// leaves that signal unchanged.
        /// </summary>
        public void SyncSettlementSource()
        {
            var settlementSignals = config.SettlementCycle.SettlementCycleSignals.OfType<ReceivingSettlementCycleSignal>()
                .Where(x => x.SourceSignalType == TelealarmType.MMS).ToList();
            if (!settlementSignals.Any())
                return; //В конфигурации нет принимаемых сигналов MMS.
            var mmsList = config.MmsClientSettings.MMSClient?.GetUsedMMSFcda();
            if (mmsList == null)
                return;
            foreach (var signal in settlementSignals)
            {
                if (signal.ReceivingSignalIndex >= 0 && signal.ReceivingSignalIndex < mmsList.Count)
                    signal.SourceSignalParam.Value = new MMSFcdaWrapper(mmsList[signal.ReceivingSignalIndex]);
            }
        }

        /// <summary>
        /// Метод синхронизации групп уставок
        /// </summary>
        private void SyncGroups()
        {
            SettingsGroupCountChanged(null, null);
            ConfigOnActiveSettingGroupChanged(null,null);
        }


        /// <summary>
        ///     Метод синхронизации расчетных измерений и данных модели
        /// </summary>
        private void SyncCalculatedMeasurings()
        {
            foreach (var measuring in config.CalculatedMeasuringList)
            {
                DataProviderHandler(this,
                    new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Thresholds, measuring,
                        measuring.RangeLimits_Params.Select(x=>x.Value).ToArray(),
                        null));
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters,
                    (int) Section.DeadBand, measuring, measuring.DeadBand, null));
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters,
                    (int) Section.Nominal, measuring, measuring.MaxValue, null));
            }
        }

        /// <summary>
        /// Each chain sends three messages in order: all limit values, DeadBandInNominal, and
        /// Nominal.
        /// </summary>
        private void SyncCzgChains()
        {
            foreach (var chain in config.ChainList)
            {
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Thresholds, chain,
                    chain.RangeLimits_Params.Select(x=>x.Value).ToArray(),
                    null));
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.DeadBand, chain,
                    chain.DeadBandInNominal, null));
                DataProviderHandler(this, new DataProviderMessage(MessageType.UpdateDataParameters, (int) Section.Nominal, chain,
                    chain.Nominal, null));
            }
        }

        /// <summary>
        /// After the Data message of key 1, one AddElement goes out per path entry, from SV ASDUs,
        /// then GOOSE data entries, then MMS FCDAs. For SV and GOOSE the data message is rebuilt
        /// for each path from the owning reference collection. For MMS it is built once per FCDA
        /// and shared by all its ExtRefs.
        /// </summary>
        private void SyncExternalReferences()
        {
            DataProviderHandler(this, new DataProviderMessage(MessageType.Data, 1, null, null, null));
            config.BlockList.OfType<CzgSvBlock>()
                .SelectMany(x => x.ASDUs.SelectMany(y => y.ExternalReferences)).Each(extReferences =>
                {
                    extReferences.Each(path =>
                    {
                        DataProviderHandler(this,
                            new DataProviderMessage(MessageType.AddElement, (int)Section.ExtRef, path,
                                path.Path, GetDataMessage(extReferences)));
                    });
                });
            config.Iec61850Settings.InGooseSettings.PacketSettings.SelectMany(x => x.DataEntries).Each(dataEntry =>
            {
                dataEntry.ExternalReference.Each(path =>
                {
                    DataProviderHandler(this,
                        new DataProviderMessage(MessageType.AddElement, (int)Section.ExtRef, path,
                            path.Path, GetDataMessage(dataEntry.ExternalReference)));
                });
            });
            config.MmsClientSettings.MMSClient.Container.GetAllSubElements<MMS_Fcda>().Each(extRef =>
            {
                var dataMessage = GetDataMessage(extRef);
                foreach (var fcdaExtRef in extRef.GetAllSubElements<MMS_FcdaExtRef>())
                {
                    DataProviderHandler(this, new DataProviderMessage(MessageType.AddElement,
                        (int)Section.ExtRef, fcdaExtRef, fcdaExtRef.ExtRefPath, dataMessage));
                }
            });
        }
        #endregion
    }
}
