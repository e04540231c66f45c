/*
 * Maintains a configuration's signal matrix: an ordered list of rows, each pairing one CzgImos2
 * with per-output-block bit values, kept in step with a parallel child list of the same CzgImos2
 * objects. In this class, only InsertRow, RemoveRow and MoveRow change both lists, and they raise
 * RowAdded, RowRemoved, RowMoved and ImosListChanged, the last held back while a batch is open.
 * The Subscribe methods attach handlers to other parts of the owning configuration, and those
 * handlers call the Sync methods. Each Sync method works out where its derived rows belong, adds
 * missing rows, removes stale ones and moves or renames the rest, mostly inside a batch.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Chains;
using Melrevio.CZGLib.CZG2.Iec61850;
using Melrevio.CZGLib.CZG2.LogicOutputs;
using Melrevio.CZGLib.CZG2.Measurings;
using Melrevio.CZGLib.CZG2.MnemoScheme.Elements;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZGConceptModel.Matrix;
using Syrotec.AltFXtension;
using Melrevio.CZGLib.CZG2.Protocols.Iec104Client;
using Melrevio.CZGLib.CZG2.Protocols.Iec103Master;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Protects;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.Properties;
using CzgIec103PrimaryBoolDiscreteSignal = Melrevio.CZGLib.CZG2.Matrix.CzgIec103PrimaryBoolDiscreteSignal;
using CzgIec103PrimaryFloatDiscreteSignal = Melrevio.CZGLib.CZG2.Matrix.CzgIec103PrimaryFloatDiscreteSignal;
using CzgIec103PrimaryDiscreteSignal = Melrevio.CZGLib.CZG2.Matrix.CzgIec103PrimaryDiscreteSignal;
using Melrevio.CZGLib.LZG2.Registrator;

namespace Melrevio.CZGLib.CZG2.Matrix
{
    /// <summary>
    /// Every event declared below has its backing field marked NonSerialized, so handlers attached
    /// to this matrix are not carried through binary serialization of the class.
    /// </summary>
    [Serializable]
    public class CzgMatrix2 : CzgElementListComponent2<CzgMatrixRow2>, ICzgMatrix
    {
        /// <summary>
        /// Название компонента
        /// </summary>
        public const string _ComponentName = "IMOS";

        /// <summary>
        /// Дочерний список сигналов
        /// </summary>
        private readonly CzgChildObjectList<CzgImos2> _imosList;

        /// <summary>
        /// Список выходных блоков
        /// </summary>
        private readonly List<CzgDigitalBlock> _outputBlocks;

        /// <summary>
        /// Название компонента
        /// </summary>
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// Список сигналов
        /// </summary>
        public ReadOnlyCollection<CzgImos2> ImosList { get; set; }

        /// <summary>
        /// Список выходных блоков
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> OutputBlocks { get; private set; }

        /// <summary>
        /// Список строк матрицы
        /// </summary>
        public ReadOnlyCollection<CzgMatrixRow2> Rows { get; private set; }

        /// <summary>
        /// Конструктор матрицы
        /// </summary>
        public CzgMatrix2(CzgConfig2 owner)
            : base(owner)
        {
            // _imosList holds the same CzgImos2 objects as the rows, in the same order. InsertRow,
            // RemoveRow and MoveRow keep entry i of _imosList equal to Rows[i].Imos, and
            // GetMatrixValue, SetMatrixValue and the Sync methods rely on this when they use
            // imos.Index to find a row.
            RegisterChildEntities(
                _imosList = new CzgChildObjectList<CzgImos2>(this)
                );

            // ReadOnlyCollection wraps the list rather than copying it, so ImosList reflects every
            // later insert, removal and move without being reassigned.
            ImosList = _imosList.AsReadOnly();

            _outputBlocks = new List<CzgDigitalBlock>();
            // The wrapper exposes _outputBlocks; each block in it becomes a column of values in
            // every row created later by InsertRow.
            OutputBlocks = _outputBlocks.AsReadOnly();

            Rows = AsReadOnlyCollection();

            // Runs last, after both lists and their wrappers exist, because the handlers it
            // attaches read ImosList and Rows.
            SubscribeHandlers();
        }

        /// <summary>
        /// Подписка на события синхронизации сигналов дискретных выходов
        /// </summary>
        public void SubscribeDiscreteInputsHandlers()
        {
            var config = Owner;
            // Block list handlers are attached only when an owner exists and it reports
            // BlockBISupported; otherwise SyncDiscreteInputsSignals and UpdateSignals are never
            // called from block list events.
            if (config == null || !config.BlockBISupported())
                return;
            // Each handler is removed before it is added, so calling this method again does not
            // stack a second subscription.
            config.BlockList.BlockLzgChanged -= SyncDiscreteInputsSignals;
            config.BlockList.BlockLzgChanged += SyncDiscreteInputsSignals;
            config.BlockList.BlockNameChanged -= UpdateSignals;
            config.BlockList.BlockNameChanged += UpdateSignals;
        }


        public void SubscribeOscillHandlers()
        {
            var config = Owner;
            if (config?.Matrix == null || config.CzgVersion < (CZGVersion)"4.5.0.8")
                return;
            // After this, removing a row from config.Matrix also drops the Inf and Hdr equipment
            // settings that referenced its Imos, through RemoveRelatedHdrAndInfSettings.
            config.Matrix.RowRemoved -= RemoveRelatedHdrAndInfSettings;
            config.Matrix.RowRemoved += RemoveRelatedHdrAndInfSettings;
        }

        /// <summary>
        /// Подписка на события синхронизации вторичных путей сигналов 61850
        /// </summary>
        public void SubscribeHandlers61850()
        {
            var config = Owner;
            // Returns while config.Matrix is null; otherwise removing an IEC 61850 Ethernet
            // protocol clears all incoming GOOSE packet settings through
            // EthernetProtocolsOnEthernetProtocolRemoved.
            if(config?.Matrix == null)
                return;
            config.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            config.EthernetProtocols.EthernetProtocolRemoved += EthernetProtocolsOnEthernetProtocolRemoved;
        }

        /// <summary>
        /// Подписка на события синхронизации сигналов
        /// </summary>
        public void SubscribeHandlers()
        {
            // во время упрощённого чтения еще не прочитанные части конфигурации,
            // используемые в обработчиках, не инициализированы и могут быть равны null
            var config = Owner;
            if (config == null)
                return;
            // All configuration sync handlers are attached only for Is4511Not5000 configurations;
            // others only get the discrete input handlers from the call at the end.
            if (config.Is4511Not5000)
            {
                config.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler -= PacketSettingRemoved;
                config.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler += PacketSettingRemoved;
                config.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler -= PacketSettingAdded;
                config.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler += PacketSettingAdded;
                // ToList snapshots the packets before iterating. Each existing packet's
                // DataEntries gets add, rename, remove and move handlers and each of its entries a
                // data type handler; packets added later are wired by PacketSettingAdded.
                config.Iec61850Settings.InGooseSettings.PacketSettings.ToList().ForEach(x =>
                {
                    x.DataEntries.AddDataEntryHandler -= DataEntryAdded;
                    x.DataEntries.AddDataEntryHandler += DataEntryAdded;
                    x.DataEntries.RenameDataEntryHandler -= RenameDataEntryHandler;
                    x.DataEntries.RenameDataEntryHandler += RenameDataEntryHandler;
                    x.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
                    x.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;
                    x.DataEntries.ChangedDataEntryHandler -= DataEntryMoved;
                    x.DataEntries.ChangedDataEntryHandler += DataEntryMoved;
                    foreach (var de in x.DataEntries)
                    {
                        de.ChangedDataTypeHandler -= DataEntryTypeChanged;
                        de.ChangedDataTypeHandler += DataEntryTypeChanged;
                    }
                });
                config.MnemoSchemeElements.MnemoElementAdded -= MnemoSchemeElementsOnMnemoElementAdded;
                config.MnemoSchemeElements.MnemoElementAdded += MnemoSchemeElementsOnMnemoElementAdded;
                config.MnemoSchemeElements.MnemoElementRemoved -= MnemoSchemeElementsOnMnemoElementRemoved;
                config.MnemoSchemeElements.MnemoElementRemoved += MnemoSchemeElementsOnMnemoElementRemoved;
                config.MnemoSchemeElements.MnemoUserDynamicElementChanged -= MnemoSchemeElementsOnMnemoUserDynamicElementChanged;
                config.MnemoSchemeElements.MnemoUserDynamicElementChanged += MnemoSchemeElementsOnMnemoUserDynamicElementChanged;
                config.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringListOnCalculatedMeasuringRemoved;
                config.CalculatedMeasuringList.CalculatedMeasuringRemoved += CalculatedMeasuringListOnCalculatedMeasuringRemoved;
                // BlockAdded gets two handlers: BlockListOnBlockAddedRemoved resyncs mnemo rows
                // for indication blocks, and AddImosEck inserts key rows for keypad blocks.
                config.BlockList.BlockRemoved -= BlockListOnBlockAddedRemoved;
                config.BlockList.BlockRemoved += BlockListOnBlockAddedRemoved;
                config.BlockList.BlockAdded -= BlockListOnBlockAddedRemoved;
                config.BlockList.BlockAdded += BlockListOnBlockAddedRemoved;
                config.BlockList.BlockAdded -= AddImosEck;
                config.BlockList.BlockAdded += AddImosEck;
                // Data entry events raised while InGooseSettings is in batch mode skip their own
                // sync, and this handler runs a single SyncInGooseImoses once the batch completes.
                config.Iec61850Settings.InGooseSettings.BatchChangingComplete -= InGooseSettingsChangesComplete;
                config.Iec61850Settings.InGooseSettings.BatchChangingComplete += InGooseSettingsChangesComplete;
                config.ChainList.ChainAdded -= OnChainAdded;
                config.ChainList.ChainAdded += OnChainAdded;
                config.ChainList.ChainRemoved -= OnChainRemoved;
                config.ChainList.ChainRemoved += OnChainRemoved;
                config.ChainList.ChainNameChanged -= OnChainChanged;
                config.ChainList.ChainNameChanged += OnChainChanged;
                config.ChainList.ChainGroupNameChanged -= OnChainGroupChanged;
                config.ChainList.ChainGroupNameChanged += OnChainGroupChanged;
                config.ModBusClients.ModbusClientChanged -= OnModbusClientChanged;
                config.ModBusClients.ModbusClientChanged += OnModbusClientChanged;
                // Switching UseInLogic on a block state or extended state signal updates its row's
                // IsUsedInLogicBlockState and renumbers the addresses of that row kind.
                config.BlockStateDiagSignalList.BlockStateDiagSignalChanged -= SyncBlockStateDiagImosChanged;
                config.BlockStateDiagSignalList.BlockStateDiagSignalChanged += SyncBlockStateDiagImosChanged;
                config.BlockExtStateSignalList.BlockExtStateSignalChanged -= SyncBlockExtStateImosChanged;
                config.BlockExtStateSignalList.BlockExtStateSignalChanged += SyncBlockExtStateImosChanged;
            }
            // Runs for every configuration that has an owner, whether or not Is4511Not5000 holds.
            SubscribeDiscreteInputsHandlers();
        }

        /// <summary>
        /// Подписка на все события строк матрицы
        /// </summary>
        public void SubscribeValues()
        {
            // Each row subscribes its own values; the matrix only walks the current rows.
            foreach (var row in Rows)
                row.SubscribeValues();
        }


        /// <summary>
        /// Отписка от событий синхронизации сигналов дискретных выходов
        /// </summary>
        public void UnsubscribeDiscreteInputsHandlers()
        {
            // Goes through Owner each time; when there is no owner or no block list yet, nothing
            // is unsubscribed.
            if (Owner?.BlockList == null)
                return;
            Owner.BlockList.BlockLzgChanged -= SyncDiscreteInputsSignals;
            Owner.BlockList.BlockNameChanged -= UpdateSignals;
        }


        /// <summary>
        /// Отписка от событий синхронизации сигналов
        /// </summary>
        public void UnsubscribeHandlers()
        {
            var config = Owner;
            // When either ModBusClients or MnemoSchemeElements is null the method returns before
            // touching any handler, including the discrete input handlers removed at the end.
            if (config?.ModBusClients == null || config.MnemoSchemeElements == null)
                return;

            if (config.Iec61850Settings != null)
            {
                // A delegate built explicitly compares equal to the method group used when
                // subscribing, since both have the same target and method, so this removal matches
                // the earlier +=.
                config.Iec61850Settings.InGooseSettings.PacketSettings.RemovePacketSettingEventHandler -= new EventHandler<CzgElementEventArgs<InGoosePacketSettings>>(PacketSettingRemoved);
                config.Iec61850Settings.InGooseSettings.PacketSettings.AddPacketSettingEventHandler -= new EventHandler<CzgElementEventArgs<InGoosePacketSettings>>(PacketSettingAdded);
                config.Iec61850Settings.InGooseSettings.PacketSettings.ToList().ForEach(x =>
                {
                    x.DataEntries.AddDataEntryHandler -= DataEntryAdded;
                    x.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
                    x.DataEntries.RenameDataEntryHandler -= RenameDataEntryHandler;
                    x.DataEntries.ChangedDataEntryHandler -= DataEntryMoved;
                    foreach (var de in x.DataEntries)
                    {
                        de.ChangedDataTypeHandler -= DataEntryTypeChanged;
                    }
                });
            }
            config.ChainList.ChainAdded -= OnChainAdded;
            config.ChainList.ChainRemoved -= OnChainRemoved;
            config.ChainList.ChainNameChanged -= OnChainChanged;
            config.ChainList.ChainGroupNameChanged -= OnChainGroupChanged;
            config.ModBusClients.ModbusClientChanged -= OnModbusClientChanged;
            config.MnemoSchemeElements.MnemoElementAdded -= MnemoSchemeElementsOnMnemoElementAdded;
            config.MnemoSchemeElements.MnemoElementRemoved -= MnemoSchemeElementsOnMnemoElementRemoved;
            config.MnemoSchemeElements.MnemoUserDynamicElementChanged -= MnemoSchemeElementsOnMnemoUserDynamicElementChanged;
            if (config.CalculatedMeasuringList != null)
                config.CalculatedMeasuringList.CalculatedMeasuringRemoved -= CalculatedMeasuringListOnCalculatedMeasuringRemoved;
            config.BlockList.BlockRemoved -= BlockListOnBlockAddedRemoved;
            config.BlockList.BlockAdded -= BlockListOnBlockAddedRemoved;
            config.BlockList.BlockAdded -= AddImosEck;
            // Also removes the handler that SubscribeHandlers61850 attached.
            config.EthernetProtocols.EthernetProtocolRemoved -= EthernetProtocolsOnEthernetProtocolRemoved;
            UnsubscribeDiscreteInputsHandlers();
        }

        /// <summary>
        /// Отписка от всех события строк матрицы
        /// </summary>
        public void UnsubscribeValues()
        {
            foreach (var row in Rows)
                row.UnsubscribeValues();
        }

        private void OnModbusClientChanged(object sender, CzgObjectEventArgs<CzgModbusClient> e)
        {
            SyncModbusClientSignals();
        }

        /// <summary>
        /// Adding, removing or renaming a chain, and renaming a chain group, all lead to the same
        /// full SyncAnalogInputSignals pass rather than an incremental change.
        /// </summary>
        private void OnChainAdded(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            SyncAnalogInputSignals();
        }

        private void OnChainRemoved(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            SyncAnalogInputSignals();
        }

        private void OnChainChanged(object sender, CzgElementEventArgs<CzgChain2> e)
        {
            SyncAnalogInputSignals();
        }

        private void OnChainGroupChanged(object sender, CzgObjectEventArgs<CzgChainGroup> e)
        {
            SyncAnalogInputSignals();
        }

        private void BlockListOnBlockAddedRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Only indication blocks matter here, since SyncMnemoSchemeImosList removes every
            // mnemonic row when config.BlockList.IndicationBlock is null.
            if (e.Element is CzgIndicationBlock)
                SyncMnemoSchemeImosList();
        }

        private void AddImosEck(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            var eSwitchBlock = e.Element as CzgESwitchKeysBlock;
            // Only keypad blocks that are neither IND blocks nor ID 99 reach this point; ID 99
            // blocks get their key rows with the indication block (AddingDigitalBlockWithEck).
            if(eSwitchBlock?.Owner.Owner == null || !(eSwitchBlock.LzgBlock as LzgESwitchKeyBlock).NotIsNull(x => !x.IsINDBlock && x.ID != 99))
                return;
            // czgConfig2 is the owner of the block's owner, the configuration that holds both the
            // block list and the matrix; the block is looked up again in that block list before
            // its buttons are read.
            var czgConfig2 = eSwitchBlock.Owner.Owner;
            var listButton = (czgConfig2.BlockList.FirstOrDefault(x => x.Equals(eSwitchBlock)) as CzgESwitchKeysBlock)?.GetButtons(true, false);
            if (listButton != null)
            {
                // imosCount is the insertion point: one past the last row whose signal is
                // ButtonLcdEckKeySignal or ServiceSignal, or the row count when there is no such
                // row. For example, if the last such row has Index 17, the key rows are inserted
                // from 18 onward.
                var imosCount = czgConfig2.Matrix.ImosList.LastOrDefault(x => x.DiscreteSignal != null
                                                                             && (x.DiscreteSignal.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal
                                                                                 || x.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal))
                    .NotIsNull(x => x.Index + 1, czgConfig2.Matrix.ImosList.Count);

                czgConfig2.Matrix.BegindEndBathchChangingAction(() =>
                {
                    // A position beyond the row count would make InsertRow throw
                    // ArgumentOutOfRangeException, so the action returns without inserting.
                    if (imosCount > czgConfig2.Matrix.ImosList.Count)
                        return;

                    // InsertRanageRow returns the new rows in position order, so rows[i] pairs
                    // with listButton[i].
                    var rows = czgConfig2.Matrix.InsertRanageRow(imosCount, listButton.Count, false);

                    var type = (CzgDiscreteSignalType)
                               ((eSwitchBlock.LzgBlock as LzgESwitchKeyBlock).NotIsNull(x => x.ID == 99)
                                 ? CzgDiscreteSignalType.OscKeySignal
                                 : CzgDiscreteSignalType.ButtonLcdEckKeySignal);
                    for (var i = 0; i < listButton.Count; i++)
                    {
                        rows[i].Imos.FSAddress = listButton[i].ImosAddress;
                        // The name is Name:Key when both parts are non-empty and Name Key
                        // otherwise. For example, a button K1 with key position On gives K1:On,
                        // and with an empty key position gives K1 followed by a trailing space.
                        rows[i].Imos.Name =
                            (!string.IsNullOrEmpty(listButton[i].Name) &&
                             !string.IsNullOrEmpty(listButton[i].NamePositionKey))
                                ? string.Format(CultureInfo.CurrentCulture, "{0}:{1}", listButton[i].Name,
                                    listButton[i].NamePositionKey)
                                : string.Format(CultureInfo.CurrentCulture, "{0} {1}", listButton[i].Name,
                                    listButton[i].NamePositionKey);
                        rows[i].Imos.DiscreteSignal = new CzgEckDigitalSignal(listButton[i], type);
                        // Each key row gets its button's ImosAddress as address, a
                        // CzgEckDigitalSignal for that button and TransferingToAsu set to true.
                        rows[i].Imos.TransferingToAsu = true;
                    }
                });
            }
            // This part runs for every block that passed the first check, even when listButton is
            // null and no rows were added.
            var spaProtokol = czgConfig2.LZGConfig.ProgramProtocols.FirstOrDefault(x => x.IsSPAbus);    //Получаем программный протокол SPA

            // A serial protocol is added only when the LZG configuration has an SPA program
            // protocol and no CZG serial protocol is named StringSPAbus; the second constructor
            // argument is how many serial protocols are already built on that program protocol.
            if (spaProtokol != null && !czgConfig2.SerialProtocols.Any(x => x.Name.Equals(LzgProgramProtocol.StringSPAbus))) //если в CZG несуществует протокол SPA, а в LZG существует
                czgConfig2.SerialProtocols.Add(new CzgSerialProtocol(spaProtokol, //добавляем протокол SPA
                    czgConfig2.SerialProtocols.Count(p => p.LzgProgramProtocol == spaProtokol)));
        }

        /// <summary>
        /// Генерирует строку матрицы для режима коэффициентов ФППП
        /// </summary>
        public void AddHfppAnalogSignalImos()
        {
            // The new row goes to the Index of the first row GetListStartedByType returns for
            // HFPP_Float, or to the end when that list is empty; the insert goes through
            // Owner.Matrix, the configuration's matrix.
            var index = CzgDiscreteSignal.GetListStartedByType(Owner.Matrix.ImosList, CzgDiscreteSignalType.HFPP_Float).FirstOrDefault().NotIsNull(x => x.Index, Owner.Matrix.ImosList.Count);
            var imos = Owner.Matrix.InsertRow(index, false).Imos;
            imos.Name = CzgHFPPAnalogSignal.Label;
            imos.FSAddress = string.Empty;
            // The row gets the fixed label, an empty address and a CzgHFPPAnalogSignal built with
            // 1, and AcceptChanges is called after all three are set.
            imos.DiscreteSignal = new CzgHFPPAnalogSignal(1);
            imos.AcceptChanges();
        }

        private void CalculatedMeasuringListOnCalculatedMeasuringRemoved(object sender, CzgElementEventArgs<CalculatedMeasuring> e)
        {
            SyncMnemoSchemeImosList();
        }

        private void MnemoSchemeElementsOnMnemoUserDynamicElementChanged(object sender, EventArgs e)
        {
            SyncMnemoSchemeImosList();
        }

        private void MnemoSchemeElementsOnMnemoElementRemoved(object sender, CzgElementEventArgs<MnemoSchemeElement> e)
        {
            SyncMnemoSchemeImosList();
        }

        private void MnemoSchemeElementsOnMnemoElementAdded(object sender, CzgElementEventArgs<MnemoSchemeElement> e)
        {
            SyncMnemoSchemeImosList();
        }

        private void InGooseSettingsChangesComplete(object sender, EventArgs e)
        {
            SyncInGooseImoses();
        }

        private void DiscreteSignal_ParamOnChangedCZGParameterEvent(object sender, EventArgs e)
        {
            // Forwards only changes of a CzgDiscreteSignal parameter whose owner is a CzgImos2.
            // InsertRow attaches this handler and RemoveRow detaches it, so only rows currently in
            // the matrix report here.
            if (sender is CZGParameter<CzgDiscreteSignal> && (sender as CZGParameter<CzgDiscreteSignal>).Owner is CzgImos2)
                OnDiscreteSignalParamOnChanged((sender as CZGParameter<CzgDiscreteSignal>).Owner as CzgImos2);
        }

        /// <summary>
        /// Копирование настроек
        /// </summary>
        /// <param name="_from"></param>
        /// <param name="_to"></param>
        public void CopyMatrixSettings(int _from, int _to)
        {
            // The matrix only walks the rows; each row copies its own values from _from to _to.
            foreach (var row in Rows)
                row.CopyRowValuesSettings(_from, _to);
        }
        /// <summary>
        /// Добавляет строку в матрицу
        /// </summary>
        /// <returns>Строка матрицы</returns>
        public CzgMatrixRow2 AddRow()
        {
            // Appending is InsertRow at Count, the one index equal to Count that InsertRow
            // accepts.
            return InsertRow(Count);
        }


        /// <summary>
        /// Добавляет строку в матрицу в указанную позицию
        /// </summary>
        /// <param name="index">Позиция строки</param>
        /// <returns>Строка матрицы</returns>
        public CzgMatrixRow2 AddRow(int index)
        {
            return InsertRow(index);
        }

        /// <summary>
        /// Добавляет в конец матрицы новую строку с гибким логическим сигналом
        /// </summary>
        /// <returns></returns>
        public CzgMatrixRow2 AddFlexRow()
        {
            var flexSignalImoses = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.LogicalSignal);
            var startIndex = flexSignalImoses.FirstOrDefault()?.Index ?? Count;
            // The new flexible row goes right after the LogicalSignal rows: the start is the Index
            // of the first row in the list for LogicalSignal, or Count when it is empty, plus the
            // number of LogicalSignal rows in it. For example, a list starting at 100 with 5
            // LogicalSignal rows gives index 105.
            var index = startIndex + flexSignalImoses.Count(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.LogicalSignal);
            return InsertRow(index, true);
        }

        /// <summary>
        /// Добавляет строку в матрицу в указанную позицию
        /// </summary>
        /// <param name="index">Позиция строки</param>
        /// <param name="isFlex">Гибкий логический сигнал</param>
        /// <returns>Строка матрицы</returns>
        public CzgMatrixRow2 InsertRow(int index, bool isFlex = false)
        {
            // index may equal Count, which appends; any value below 0 or above Count throws.
            if (index < 0 || index > Count)
                throw new ArgumentOutOfRangeException("index");

            // The CzgImos2 is created with the target index and owned by this matrix. It is
            // inserted into _imosList at the same position the row takes below, so both lists stay
            // aligned.
            var imos = new CzgImos2(index) { Owner = this, IsFlex = isFlex };
            _imosList.Insert(index, imos);
            // Removing before adding leaves exactly one subscription to the new signal parameter.
            imos.DiscreteSignal_Param.ChangedCZGParameterEvent -= DiscreteSignal_ParamOnChangedCZGParameterEvent;
            imos.DiscreteSignal_Param.ChangedCZGParameterEvent += DiscreteSignal_ParamOnChangedCZGParameterEvent;

            // The new row receives every output block already in the matrix, so its values cover
            // the same columns as the existing rows.
            var row = new CzgMatrixRow2(imos) { Owner = this };
            // Добавляет все выходные блоки в строку матрицы
            foreach (var outputBlock in OutputBlocks)
                row.AddOutputBlock(outputBlock);
            // The row is in place before OnRowAdded fires, so handlers find it at its index.
            // OnRowAdded also raises ImosListChanged unless a batch is open.
            Insert(index, row);
            OnRowAdded(row);
            return row;
        }

        /// <summary>
        /// Добавление множества строк
        /// </summary>
        /// <param name="index"></param>
        /// <param name="count"></param>
        /// <param name="isFlex"></param>
        /// <returns></returns>
        public List<CzgMatrixRow2> InsertRanageRow(int index, int count, bool isFlex = false)
        {
            // The batch keeps OnRowAdded from raising ImosListChanged once for every inserted row.
            BeginBatchChanging();
            var rows = new List<CzgMatrixRow2>();
            // Rows are inserted at index, index + 1 and so on, so the returned list is in position
            // order. For example, index 10 and count 3 fill positions 10, 11 and 12.
            Enumerable.Range(0, count).Each(x => rows.Add(InsertRow(x + index)));
            EndBatchChanging();
            return rows;
        }

        /// <summary>
        /// Удаляет строку из матрицы
        /// </summary>
        /// <param name="row">Строка матрицы</param>
        public void RemoveRow(CzgMatrixRow2 row)
        {
            if (row == null)
                throw new ArgumentNullException("row");

            // BeforeRowRemoved fires while the row is still in both lists. RowRemoved fires after
            // both removals, and that is when RemoveRelatedHdrAndInfSettings runs for the row.
            OnBeforeRowRemoved(row);

            _imosList.Remove(row.Imos);
            // The handler InsertRow attached is detached, so a removed imos no longer raises
            // DiscreteSignalParamOnChanged.
            row.Imos.DiscreteSignal_Param.ChangedCZGParameterEvent -= DiscreteSignal_ParamOnChangedCZGParameterEvent;
            Remove(row);

            OnRowRemoved(row);
        }

        /// <summary>
        /// Удаляет строку из матрицы
        /// </summary>
        /// <param name="imos">Строка матрицы</param>
        public void RemoveRow(CzgImos2 imos)
        {
            if (imos == null)
                throw new ArgumentNullException("imos");

            // Relies on imos.Index matching the imos's current position in the matrix.
            RemoveRowAt(imos.Index);
        }

        /// <summary>
        /// Удаляет строку из матрицы
        /// </summary>
        /// <param name="index">Индекс удаляемой строки</param>
        public void RemoveRowAt(int index)
        {
            if (index < 0 || !(index < Count))
                throw new ArgumentOutOfRangeException("index");

            RemoveRow(this[index]);
        }

        public void RemoveRangeRowAt(int index, int count)
        {
            // The check runs before the batch is begun, so an early return leaves no batch open
            // when count exceeds Count or index is -1.
            if (Count - count < 0 || index == -1)
                return;
            BeginBatchChanging();
            // RemoveRowAt is called with the same index each time because every removal shifts the
            // later rows down. For example, index 5 and count 3 remove the rows originally at 5, 6
            // and 7.
            for (var i = 0; i < count; i++)
                RemoveRowAt(index);
            EndBatchChanging();
        }

        /// <summary>
        /// Перемещает строку
        /// </summary>
        /// <param name="fromIndex">Индекс исходной строки</param>
        /// <param name="toIndex">Индекс, в который перемещается строка</param>
        public void MoveRow(int fromIndex, int toIndex)
        {
            // Both indices must refer to existing rows; unlike InsertRow, a target equal to Count
            // is rejected.
            if (fromIndex < 0 || !(fromIndex < Count))
                throw new ArgumentOutOfRangeException("fromIndex");
            if (toIndex < 0 || !(toIndex < Count))
                throw new ArgumentOutOfRangeException("toIndex");

            if (fromIndex == toIndex)
                return;

            var row = this[fromIndex];
            // The row moves in the row list first. The imos is then taken from ImosList at
            // fromIndex, where it still is because _imosList has not changed yet, and moved to the
            // same target, keeping both lists aligned.
            MoveTo(toIndex, row);

            var imos = (CzgImos2)ImosList[fromIndex];
            _imosList.Remove(imos);
            _imosList.Insert(toIndex, imos);

            // RowMoved fires after both lists are updated; ImosListChanged follows unless a batch
            // is open.
            OnRowMoved(row);
        }

        public int IndexOf(CzgImos2 imos)
        {
            // Gives the position in the child list, which matches the row position because both
            // lists are kept aligned.
            return _imosList.IndexOf(imos);
        }

        /// <summary>
        /// Добавляет выходной блок в матрицу
        /// </summary>
        /// <param name="block">Выходной блок</param>
        /// <param name="updateMatrixRow">Указывает, будет ли добавлен входной дискретный сигнал блока в строы матрицы</param>
        public void AddOutputBlock(CzgDigitalBlock block, bool updateMatrixRow = true)
        {
            if (block == null)
                throw new ArgumentNullException("block");

            // A block already present is ignored and no event is raised. With updateMatrixRow
            // false only the matrix list gains the block; existing rows do not, while rows created
            // later by InsertRow do.
            if (!_outputBlocks.Contains(block))
            {
                _outputBlocks.Add(block);
                if (updateMatrixRow)
                {
                    foreach (var row in this)
                        row.AddOutputBlock(block);
                }

                OnOutputBlockAdded(block);
            }
        }

        /// <summary>
        /// Удаляет выходной блок из матрицы
        /// </summary>
        /// <param name="block">Выходной блок</param>
        public void RemoveOutputBlock(CzgDigitalBlock block)
        {
            // Nothing happens when the block is not in the list; otherwise each row drops its
            // values for the block before OutputBlockRemoved is raised.
            if (_outputBlocks.Contains(block))
            {
                _outputBlocks.Remove(block);

                foreach (var row in this)
                    row.RemoveOutputBlock(block);

                OnOutputBlockRemoved(block);
            }
        }

        /// <summary>
        /// Обновляет адреса РС в матрице в зависимости от имен защит
        /// </summary>
        /// <param name="protect">Защита, в которой изменилось имя</param>
        public void UpdateProtectImosesAddresses(CzgProtect2 protect)
        {
            if (protect == null)
                throw new ArgumentNullException("protect");

            // relatedImoses is a lazy query over the rows whose signal is a
            // CzgProtectDiscreteSignal of this protect; it is evaluated by the foreach below.
            var relatedImoses =
                ImosList.Select(item => new { item, discreteSignal = item.DiscreteSignal as CzgProtectDiscreteSignal })
                     .Where(a => a.discreteSignal != null && a.discreteSignal.Protect == protect)
                     .Select(a => a.item);

            var config = Owner;
            var calculatedSignalIndex = 0;
            foreach (var imos in relatedImoses)
                switch (imos.DiscreteSignal.SignalType)
                {
                    case CzgDiscreteSignalType.ProtectOnOff:
                        imos.FSAddress = protect.FSLabel;
                        break;

                    case CzgDiscreteSignalType.ProtectOutput:
                        var outputblock = ((CzgProtectOutputDiscreteSignal)imos.DiscreteSignal).ProtectOutput;
                        imos.FSAddress = outputblock.FSAddress;
                        break;

                    case CzgDiscreteSignalType.ProtectCalculatedSignal://Расчетные сигналы защиты
                        if (config.CzgVersion < (CZGVersion)"4.1.1.0")
                        {
                            // Calculated signals are numbered after the protect outputs, in matrix
                            // order. For example, with OutputCount 4 and FSLabel L, the first
                            // calculated row gets L.5 and the second L.6.
                            imos.FSAddress = string.Format(CultureInfo.InvariantCulture, "{0}.{1}", protect.FSLabel, (protect.OutputCount + calculatedSignalIndex + 1));
                            calculatedSignalIndex++;
                        }
                        break;

                    default:
                        break;
                }
        }

        /// <summary>
        /// Проставляет для РС во всей столбце значение false (сигнал или уставка не используется в логике)
        /// </summary>
        /// <param name="blockCircuit"></param>
        public void ClearColumnValues(ICzgOutputBlockCircuit blockCircuit)
        {
            // Clears the column for every row, passing a filter that accepts all rows and the
            // default group -1.
            ClearColumnValues(blockCircuit, imos => true);
        }

        /// <summary>
        /// Проставляет для РС во всей столбце значение false (сигнал или уставка не используется в логике)
        /// </summary>
        /// <param name="blockCircuit"></param>
        /// <param name="imosFilter">Фильтр сигналов в столбце матрицы</param>
        public void ClearColumnValues(ICzgOutputBlockCircuit blockCircuit, Func<CzgImos2, bool> imosFilter, int group = -1)
        {
            // Each filtered row gets false through SetMatrixValue, which also fires the
            // configuration change callback once per row.
            foreach (var imos in ImosList.Where(imosFilter))
            {
                SetMatrixValue(imos, blockCircuit, false, group);
            }
        }

        private void RenameDataEntryHandler(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            // Renames made during an InGooseSettings batch are left to
            // InGooseSettingsChangesComplete, which syncs once at the end.
            if (!Owner.Iec61850Settings.InGooseSettings.InBatchChanging)
                SyncInGooseImoses();
        }

        private void PacketSettingAdded(object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            // A new packet's DataEntries gets the same four handlers SubscribeHandlers attaches to
            // existing packets, removed first to avoid duplicates, and the sync then runs even
            // during a batch.
            e.Element.DataEntries.AddDataEntryHandler -= DataEntryAdded;
            e.Element.DataEntries.AddDataEntryHandler += DataEntryAdded;
            e.Element.DataEntries.RenameDataEntryHandler -= RenameDataEntryHandler;
            e.Element.DataEntries.RenameDataEntryHandler += RenameDataEntryHandler;
            e.Element.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
            e.Element.DataEntries.RemoveDataEntryHandler += DataEntryRemoved;
            e.Element.DataEntries.ChangedDataEntryHandler -= DataEntryMoved;
            e.Element.DataEntries.ChangedDataEntryHandler += DataEntryMoved;
            SyncInGooseImoses();
        }

        private void PacketSettingRemoved(object sender, CzgElementEventArgs<InGoosePacketSettings> e)
        {
            // The removed packet and each of its entries lose their handlers, so they no longer
            // trigger syncs.
            e.Element.DataEntries.AddDataEntryHandler -= DataEntryAdded;
            e.Element.DataEntries.RenameDataEntryHandler -= RenameDataEntryHandler;
            e.Element.DataEntries.RemoveDataEntryHandler -= DataEntryRemoved;
            e.Element.DataEntries.ChangedDataEntryHandler -= DataEntryMoved;
            var ingoose = e.Element;
            foreach (var de in ingoose.DataEntries)
            {
                de.ChangedDataTypeHandler -= DataEntryTypeChanged;
            }
            if (!Owner.Iec61850Settings.InGooseSettings.InBatchChanging)
                SyncInGooseImoses();
        }

        private void DataEntryAdded(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            // Each new entry gets the data type handler, so its later type changes reach
            // DataEntryTypeChanged.
            e.Element.ChangedDataTypeHandler -= DataEntryTypeChanged;
            e.Element.ChangedDataTypeHandler += DataEntryTypeChanged;
            if (!Owner.Iec61850Settings.InGooseSettings.InBatchChanging)
                SyncInGooseImoses();
        }

        private void DataEntryMoved(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            if (!Owner.Iec61850Settings.InGooseSettings.InBatchChanging)
                SyncInGooseImoses();
        }

        private void DataEntryRemoved(object sender, CzgElementEventArgs<InGoosePacketDataEntry> e)
        {
            // A removed entry loses its data type handler before the sync drops its row.
            e.Element.ChangedDataTypeHandler -= DataEntryTypeChanged;
            if (!Owner.Iec61850Settings.InGooseSettings.InBatchChanging)
                SyncInGooseImoses();
        }

        private void DataEntryTypeChanged(object sender, CzgDataEntryChangedTypeEventArgs e)
        {
            // Finds the row whose CzgInGooseSignal carries the same Signal as the changed entry.
            var imos = ImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgInGooseSignal).NotIsNull(sig => sig.Signal == e.DataEntry.Signal));
            var newSignal = e.DataEntry.IsRegDataTypeEnabled;
            // The signal is rebuilt only when the entry's registration flag differs from what the
            // row's current signal reports. When registration is turned off, the row's registrator
            // event loses journal registration if the configuration has a registration journal,
            // and plain registration otherwise.
            if (imos != null
                && newSignal != imos?.DiscreteSignal.RegistrationEnabled())
            {
                imos.DiscreteSignal = new CzgInGooseSignal(e.DataEntry);
                imos.RegistratorEvent?.RegistrationState.SetRegistrationEnable(newSignal);
                if (!newSignal)
                {
                    if (Owner.IsRegJournalEnabled())
                        imos.RegistratorEvent?.RegistrationState.SetJournalRegistration(false, 0);
                    else
                        imos.RegistratorEvent?.RegistrationState.SetRegistration(false);
                }
            }
            // The sync runs even inside an InGooseSettings batch, unlike the other data entry
            // handlers.
            SyncInGooseImoses();
        }

        private void EthernetProtocolsOnEthernetProtocolRemoved(object sender, EventArgs e)
        {
            var protocol = sender as CzgEthernetProtocol;
            // The removed protocol arrives as sender; removing any other kind of protocol leaves
            // the GOOSE settings untouched.
            if (protocol == null || !protocol.IsIec61850)
                return;
            Owner.Iec61850Settings.InGooseSettings.PacketSettings.RemoveAllPacketSetting();
        }

        private void RemoveRelatedHdrAndInfSettings(object matrix, CzgElementEventArgs<CzgMatrixRow2> e)
        {
            // Returns when the matrix's configuration is not a CzgConfig2.
            var config = CzgConfig as CzgConfig2;
            if (config == null)
                return;

            // Only the first Inf setting and the first Hdr setting that reference the removed
            // row's Imos are removed.
            var inf = config.InfEquipmentImosSettingList.FirstOrDefault(s => s.Imos == e.Element.Imos);
            if (inf != null)
                config.InfEquipmentImosSettingList.Remove(inf);
            var hdr = config.HdrEquipmentImosSettingList.FirstOrDefault(s => s.Imos == e.Element.Imos);
            if (hdr != null)
                config.HdrEquipmentImosSettingList.Remove(hdr);
        }

        /// <summary>
        /// Событие возникает, когда в матрицу добавляется выходной блок
        /// Происходит когда в лог. схему добавляется выходной блок или когда выходной блок перемещается в конфигурацию
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgDigitalBlock>> OutputBlockAdded;

        /// <summary>
        /// Генерирует событие OutputBlockAdded, когда в матрицу добавляется выходной блок
        /// </summary>
        protected virtual void OnOutputBlockAdded(CzgDigitalBlock block)
        {
            // The delegate is copied to a local before the null check, so an unsubscribe between
            // check and call cannot leave a null to invoke.
            var handler = OutputBlockAdded;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgDigitalBlock>(block));
        }

        /// <summary>
        /// Событие возникает, когда в матрицу удаляется выходной блок
        /// Происходит когда из лог. схемы удаляется выходной блок или когда выходной блок перемещается из конфигурации
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgDigitalBlock>> OutputBlockRemoved;
        /// <summary>
        /// Генерирует событие OutputBlockRemoved, когда в матрицу удаляется выходной блок
        /// </summary>
        protected virtual void OnOutputBlockRemoved(CzgDigitalBlock block)
        {
            var handler = OutputBlockRemoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgDigitalBlock>(block));
        }

        /// <summary>
        /// Событие возникает, когда в матрице добавляется строка
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgMatrixRow2>> RowAdded;
        /// <summary>
        /// Генерирует событие RowAdded, когда в матрице добавляется строка
        /// </summary>
        protected virtual void OnRowAdded(CzgMatrixRow2 row)
        {
            var handler = RowAdded;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgMatrixRow2>(row));

            // row.Owner is this matrix, set by InsertRow, so ImosListChanged is held back while a
            // batch is open.
            if (!row.Owner.InBatchChanging)
                OnImosListChanged();
        }

        /// <summary>
        /// Событие возникает, когда из матрицы удаляется строка
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgMatrixRow2>> RowRemoved;
        /// <summary>
        /// Генерирует событие RowRemoved, когда из матрицы удаляется строка
        /// </summary>
        protected virtual void OnRowRemoved(CzgMatrixRow2 row)
        {
            var handler = RowRemoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgMatrixRow2>(row));

            if (!row.Owner.InBatchChanging)
                OnImosListChanged();
        }

        /// <summary>
        /// Событие возникает, перед удалением строки из матрицы
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgMatrixRow2>> BeforeRowRemoved;
        /// <summary>
        /// Генерирует событие BeforeRowRemoved перед удалением строки из матрицы
        /// </summary>
        protected virtual void OnBeforeRowRemoved(CzgMatrixRow2 row)
        {
            var handler = BeforeRowRemoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgMatrixRow2>(row));
        }


        /// <summary>
        /// Событие возникает, когда меняется наименование РС
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgImos2>> ImosNameChanged;
        /// <summary>
        /// Генерирует событие ImosNameChanged, когда меняется наименование РС
        /// </summary>
        internal virtual void OnImosNameChanged(CzgImos2 imos)
        {
            var handler = ImosNameChanged;
            if (handler != null)
                handler(this, new CzgObjectEventArgs<CzgImos2>(imos));

            // imos.Owner is the matrix that created it in InsertRow, so a rename inside a batch
            // does not raise ImosListChanged.
            if (!imos.Owner.InBatchChanging)
                OnImosListChanged();
        }

        /// <summary>
        /// Событие возникает, когда меняется адрес РС
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ImosFSAddressChangedEventArgs> ImosFSAddressChanged;
        /// <summary>
        /// Генерирует событие ImosFSAddressChanged, когда меняется адрес РС
        /// </summary>
        internal virtual void OnImosFSAddressChanged(CzgImos2 imos, string prevValue)
        {
            var handler = ImosFSAddressChanged;
            // The event args carry the old address together with the imos.
            if (handler != null)
                handler(this, new ImosFSAddressChangedEventArgs(imos, prevValue));
        }

        /// <summary>
        /// Событие возникает, когда строка перемещается
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgMatrixRow2>> RowMoved;
        /// <summary>
        /// Генерирует событие RowMoved, когда строка перемещается
        /// </summary>
        protected virtual void OnRowMoved(CzgMatrixRow2 row)
        {
            var handler = RowMoved;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgMatrixRow2>(row));

            if (!row.Owner.InBatchChanging)
                OnImosListChanged();
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgImos2>> DiscreteSignalParamOnChanged;

        protected virtual void OnDiscreteSignalParamOnChanged(CzgImos2 imos)
        {
            var handler = DiscreteSignalParamOnChanged;
            // Unlike the row events, this one never raises ImosListChanged.
            if (handler == null)
                return;
            handler(this, new CzgObjectEventArgs<CzgImos2>(imos));
        }

        /// <summary>
        /// Событие возникает, когда меняется привязка РС к логике
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgImos2>> ImosTransferToLogicChange;
        /// <summary>
        /// Генерирует событие ImosTransferToLogicChange, когда меняется привязка РС к логике
        /// </summary>
        internal virtual void OnImosTransferToLogicChange(CzgImos2 imos)
        {
            var handler = ImosTransferToLogicChange;
            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgImos2>(imos));
        }

        /// <summary>
        /// Событие возникает, когда индекс РС в наборе меняется
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ImosListChanged;

        /// <summary>
        ///  Генерирует событие ImosListChanged, когда индекс РС в наборе меняется
        /// </summary>
        public virtual void OnImosListChanged()
        {
            var handler = ImosListChanged;
            if (handler != null)
                handler(this, EventArgs.Empty);
        }

        /// <summary>
        /// Возвращает значение РС для указанного входа выходного блока
        /// </summary>
        /// <param name="imos">Помехозащищенный сигнал</param>
        /// <param name="blockCircuit">Вход выходного блока</param>
        /// <returns>Значение РС для выхода выходного блока</returns>
        public bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit)
        {
            if (blockCircuit == null)
                throw new ArgumentNullException("blockCircuit");

            // The row is found by imos.Index and the circuit's Block is cast to CzgDigitalBlock.
            // The result is false when the row has no values for that block or OutputIndex is not
            // below BitsCount; otherwise it is the bit at OutputIndex.
            var value = this[imos.Index].GetBlockMatrixValues((CzgDigitalBlock)blockCircuit.Block);
            return value != null && blockCircuit.OutputIndex < value.BitsCount && value[blockCircuit.OutputIndex];
        }

        /// <summary>
        /// Возвращает значение РС для указанного входа выходного блока
        /// </summary>
        /// <param name="imos">Помехозащищенный сигнал</param>
        /// <param name="blockCircuit">Вход выходного блока</param>
        /// <returns>Значение РС для выхода выходного блока</returns>
        public bool GetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, int group)
        {
            if (blockCircuit == null)
                throw new ArgumentNullException("blockCircuit");

            var value = this[imos.Index].GetBlockMatrixValues((CzgDigitalBlock)blockCircuit.Block);
            // Same lookup and range check as above, but the bit is read for the given group.
            return value != null && blockCircuit.OutputIndex < value.BitsCount && value[group, blockCircuit.OutputIndex];
        }

        /// <summary>
        /// Возвращает значение впадения в группу и постоянных для конкретной группы
        /// РС для указанного входа выходного блока
        /// </summary>
        /// <param name="imos">Помехозащищенный сигнал</param>
        /// <param name="blockCircuit">Вход выходного блока</param>
        /// <returns>Значение РС для выхода выходного блока</returns>
        public void GetMatrixValueEx(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit,
            out bool value, out bool changed, out bool equals, int group, out bool[] values)
        {
            // Unlike GetMatrixValue, this does not check OutputIndex against BitsCount; when the
            // row has no values for the block, value and changed are false and the empty values
            // count as all equal.
            var blockValue = this[imos.Index].GetBlockMatrixValues((CzgDigitalBlock)blockCircuit.Block);
            int bitIndex = blockCircuit.OutputIndex;
            if (blockValue == null)
            {
                value = changed = false;
                equals = true;
                values = new bool[0];
                return;
            }
            // value is the bit in the given group. changed and equals come from the block values'
            // own checks for that bit, and values receives what BitValueIsAllEquals reports.
            value = blockValue != null && blockValue[group, bitIndex];
            changed = blockValue.BitValueChanged(bitIndex, group);
            equals = blockValue.BitValueIsAllEquals(bitIndex, out values);
        }

        /// <summary>
        /// Устанавливает значение РС для указанного входа выходного блока
        /// </summary>
        /// <param name="imos">Помехозащищенный сигнал</param>
        /// <param name="blockCircuit">Вход выходного блока</param>
        /// <param name="value">Устанавливаемое значение</param>
        public void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value)
        {
            if (imos == null)
                throw new ArgumentNullException("imos");

            if (blockCircuit == null)
                throw new ArgumentNullException("blockCircuit");

            var matrixValues = this[imos.Index].GetBlockMatrixValues((CzgDigitalBlock)blockCircuit.Block);
            // A row without values for the block is left unchanged, but the configuration change
            // callback below still fires.
            if (matrixValues != null)
                matrixValues[blockCircuit.OutputIndex] = value;

            // The nearest CzgConfigBase owner is told about the change; with no such owner or no
            // callback, nobody is notified.
            var config = OwnerHelper.GetOwner<CzgConfigBase>(this);
            if (config?.OnConfigChanged != null)
                config.OnConfigChanged(this, null);
        }

        /// <summary>
        /// Устанавливает значение РС для указанного входа выходного блока
        /// </summary>
        /// <param name="imos">Помехозащищенный сигнал</param>
        /// <param name="blockCircuit">Вход выходного блока</param>
        /// <param name="value">Устанавливаемое значение</param>
        public void SetMatrixValue(ICzgImos imos, ICzgOutputBlockCircuit blockCircuit, bool value, int group)
        {
            if (imos == null)
                throw new ArgumentNullException("imos");

            if (blockCircuit == null)
                throw new ArgumentNullException("blockCircuit");

            var matrixValues = this[imos.Index].GetBlockMatrixValues((CzgDigitalBlock)blockCircuit.Block);
            if (matrixValues != null)
                matrixValues[group, blockCircuit.OutputIndex] = value;
            var config = OwnerHelper.GetOwner<CzgConfigBase>(this);
            if (config != null && config.OnConfigChanged != null)
                config.OnConfigChanged(this, null);
        }

        /// <summary>
        /// Возвращает массив помехозащищенных сигналов используемых отключающей матрицей.
        /// </summary>
        /// <returns>Массив помехозащищенных сигналов.</returns>
        public IList<ICzgImos> GetImosUsedByOffMatrix()
        {
            // Returns an array built at call time, so later matrix changes do not show in it.
            return ImosList.Where(imos => imos.UsedByOffMatrix).OfType<ICzgImos>().ToArray();
        }

        /// <summary>
        /// Возвращает помехозащищенный сигнал индикации работоспособности
        /// </summary>
        public ICzgImos GetImosDiagnosticLEDs()
        {
            // Returns the first ServiceSignal row at Index 15, or null when that position holds
            // another kind of row.
            return ImosList.FirstOrDefault
                (
                    imos => imos.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ServiceSignal //Диагностические светодиоды
                    && imos.Index == 15
                );
        }

        int ICzgMatrix.ImosCount
        {
            get { return ImosList.Count; }
        }

        int ICzgMatrix.HardImosCount
        {
            // Hard rows are those neither IsFlex nor IsCPSignal; flexible rows are counted
            // separately and IsCPSignal rows fall in neither count.
            get { return ImosList.Count(imos => !imos.IsFlex && !imos.IsCPSignal); }
        }

        int ICzgMatrix.FlexImosCount
        {
            get { return ImosList.Count(imos => imos.IsFlex); }
        }

        ICzgImos ICzgMatrix.GetImos(int index)
        {
            return ImosList[index];
        }

        ICzgImos ICzgMatrix.GetHardImos(int index)
        {
            // The filtered list is rebuilt on each call, so index counts only hard rows: with rows
            // [hard, flex, hard], GetHardImos(1) returns the third row. An index past the filtered
            // count throws ArgumentOutOfRangeException.
            return ImosList.Where(imos => !imos.IsFlex && !imos.IsCPSignal).ToList()[index];
        }

        ICzgImos ICzgMatrix.GetFlexImos(int index)
        {
            return ImosList.Where(imos => imos.IsFlex).ToList()[index];
        }

        bool ICzgMatrix.ContainsImos(ICzgImos imos)
        {
            if (imos == null)
                throw new ArgumentNullException("imos");

            // An argument that is not a CzgImos2 makes the cast throw InvalidCastException.
            return ImosList.Contains((CzgImos2)imos);
        }

        IEnumerable<ICzgImos> ICzgMatrix.Imoses
        {
            get { return ImosList; }
        }

        /// <summary>
        /// Синхронизация РС для аналоговых входов
        /// </summary>
        public void SyncAnalogInputSignals()
        {
            var config = (CzgConfig2)CzgConfig;
            // Skipped while the configuration is loading, for configurations that are not
            // Is4511Not5000, and while the chain list or the matrix rows are missing.
            if (config.ConfigState == CzgConfigState.Loading || !config.Is4511Not5000 || config.ChainList == null || config.Matrix?.ImosList == null)
                return;

            // EndBatchChanging sits in finally, so the batch closes even when a step throws.
            try
            {
                BeginBatchChanging();

                // Only real chains get rows, two per chain: an analog value row and an angle row.
                var chList = config.ChainList.OfType<CzgRealChain2>().ToList();
                var analogSignalImoses = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgBaseAnalogInputSignal).ToList();
                // Rows whose chain is no longer a real chain in the list are removed before any
                // insert.
                var removedImoses = analogSignalImoses.Where(x => !chList.Contains(((CzgBaseAnalogInputSignal)x.DiscreteSignal).Chain)).ToList();
                foreach (var imos in removedImoses)
                    config.Matrix.RemoveRow(imos);
                var addedChains = analogSignalImoses.Select(i => ((CzgBaseAnalogInputSignal)i.DiscreteSignal).Chain);
                var newChains = chList.Where(x => !addedChains.Contains(x)).ToList();
                var startIndex = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.AnalogInputSignal).FirstOrDefault()?.Index ?? ImosList.Count;
                foreach (var newCh in newChains)
                {
                    // A chain's two rows go at startIndex + 2 × its position in chList and the
                    // index after it. For example, with startIndex 40, the chain at position 3
                    // gets rows 46 and 47.
                    var newAIimos = AddRow(startIndex + chList.IndexOf(newCh) * 2).Imos;
                    newAIimos.DiscreteSignal = new CzgAnalogInputSignal(newCh);
                    newAIimos = AddRow(startIndex + chList.IndexOf(newCh) * 2 + 1).Imos;
                    newAIimos.DiscreteSignal = new CzgAngAnalogInputSignal(newCh);
                }
                chList = config.ChainList.OfType<CzgRealChain2>().ToList();

                foreach (var chain in chList)
                {
                    // Names are refreshed for every chain: Group Chain for the value row and fi
                    // (Group Chain) for the angle row, using the chain group's name and the
                    // chain's name.
                    var aiImos = config.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgAnalogInputSignal && ((CzgAnalogInputSignal)x.DiscreteSignal).Chain == chain);
                    var aiAngImos = config.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgAngAnalogInputSignal && ((CzgAngAnalogInputSignal)x.DiscreteSignal).Chain == chain);
                    if (aiImos != null)
                        aiImos.Name = string.Format("{0} {1}", chain.ChainGroup.Name, chain.Name);
                    if (aiAngImos != null)
                        aiAngImos.Name = string.Format("fi ({0} {1})", chain.ChainGroup.Name, chain.Name);
                }
            }
            finally
            {
                EndBatchChanging();
            }
        }

        /// <summary>
        /// Синхронизация РС для клиента modbus
        /// </summary>
        public void SyncModbusClientSignals()
        {
            var config = (CzgConfig2)CzgConfig;
            // Same guards as the analog sync, checking ModBusClients instead of the chain list.
            if (config.ConfigState == CzgConfigState.Loading || !config.Is4511Not5000 || config.ModBusClients == null || config.Matrix?.ImosList == null)
                return;
            try
            {
                BeginBatchChanging();
                var modbusSignalImoses = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgBaseModbusSignal).ToList();
                var datas = config.ModBusClients.SelectMany(mc => mc.DataSetList).SelectMany(ds => ds.Requests).SelectMany(req => req.DataList).ToList();
                // A row is removed when its data item is gone or its signal kind no longer fits
                // the item's ElementType: bool rows need ElementType 2 or less, float rows need
                // more than 2. Removed rows also leave modbusSignalImoses, so an item whose type
                // changed gets a new row of the other kind below.
                var removedImoses = modbusSignalImoses.Where(x =>
                    {
                        var sig = (CzgBaseModbusSignal)x.DiscreteSignal;
                        return
                            !datas.Contains(sig.Data)
                            || sig is CzgBoolModbusSignal && sig.Data.ElementType > 2
                            || sig is CzgFloatModbusSignal && sig.Data.ElementType <= 2;
                    }).ToList();
                foreach (var imos in removedImoses)
                {
                    config.Matrix.RemoveRow(imos);
                    modbusSignalImoses.Remove(imos);
                }
                var addedDatas = modbusSignalImoses.Select(i => ((CzgBaseModbusSignal)i.DiscreteSignal).Data);
                // datas is rebuilt after the removals. Each new item's row goes to startIndex plus
                // the item's position across all clients, data sets and requests; for example,
                // with startIndex 120 the fourth item overall lands at 123.
                datas = config.ModBusClients.SelectMany(mc => mc.DataSetList).SelectMany(ds => ds.Requests).SelectMany(req => req.DataList).ToList();
                var newDatas = datas.Where(x => !addedDatas.Contains(x)).ToList();
                var startIndex = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.ModbusClientDataBool).FirstOrDefault()?.Index ?? ImosList.Count;
                foreach (var newData in newDatas)
                {
                    var newModbusImos = AddRow(startIndex + datas.IndexOf(newData)).Imos;
                    newModbusImos.DiscreteSignal = newData.ElementType <= 2
                        ? (CzgDiscreteSignal)new CzgBoolModbusSignal(newData)
                        : new CzgFloatModbusSignal(newData);
                }
                foreach (var data in datas)
                {
                    var modbusImos = config.Matrix.ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgBaseModbusSignal && ((CzgBaseModbusSignal)x.DiscreteSignal).Data == data);
                    if (modbusImos != null)
                        modbusImos.Name = string.Format("{0}: {1}", data.Owner.ServerName, data.DataElementName);
                }
            }
            finally
            {
                EndBatchChanging();
            }
        }

        /// <summary>
        /// Синхронизация РС вывода изображений мнемосхем
        /// </summary>
        public void SyncMnemoSchemeImosList()
        {
            var config = (CzgConfig2)CzgConfig;
            if (config.ConfigState == CzgConfigState.Loading || !config.Is4511Not5000)
                return;

            try
            {
                BeginBatchChanging();
                // Only user dynamic elements with IsEditEnabled get rows.
                var mnemoElements = config.MnemoSchemeElements.OfType<UserDynamicElement>().Where(x => x.IsEditEnabled).ToList();
                // With no indication block or no editable elements, every mnemonic row is removed;
                // the return still passes through finally, so the batch is closed.
                if (config.BlockList.IndicationBlock == null || mnemoElements.Count == 0)
                {
                    var mnemoImosesToRemove = ImosList.Where(x => x.DiscreteSignal is CzgMnemonicSignal).ToList();
                    foreach (var imos in mnemoImosesToRemove)
                        config.Matrix.RemoveRow(imos);
                    return;
                }
                // Rows tied to elements that are no longer editable are removed; the row whose
                // Element is null is kept.
                var removedImoses = ImosList.Where(x => x.DiscreteSignal is CzgMnemonicSignal && ((CzgMnemonicSignal)x.DiscreteSignal).Element != null && !mnemoElements.Contains(((CzgMnemonicSignal)x.DiscreteSignal).Element)).ToList();
                foreach (var imos in removedImoses)
                    config.Matrix.RemoveRow(imos);
                var mnemoImoses = ImosList.Where(x => x.DiscreteSignal is CzgMnemonicSignal).ToList();
                // When no mnemonic row is left, a row with a null Element is appended at the end;
                // the reorder pass below makes it the first row of the mnemonic run.
                if (mnemoImoses.Count == 0)
                {
                    var newImos = config.Matrix.InsertRow(ImosList.Count, false).Imos;
                    newImos.Name = Melrevio.Common.Properties.Resources.LogicView2_SyncMnemoSwitchesControlElement_ControlByMnemo;
                    newImos.FSAddress = string.Empty;
                    newImos.DiscreteSignal = new CzgMnemonicSignal(null);
                }
                var addedSignals = ImosList.Where(x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.Mnemonic).Select(x => ((CzgMnemonicSignal)x.DiscreteSignal).Element).ToList();
                var newElements = mnemoElements.Where(x => !addedSignals.Contains(x)).ToList();
                var startIndex = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.Mnemonic).FirstOrDefault()?.Index ?? ImosList.Count;
                foreach (var newElement in newElements)
                {
                    // New elements are first inserted at startIndex plus their position; the pass
                    // below moves every row to its final place.
                    var newImos = config.Matrix.InsertRow(startIndex + mnemoElements.IndexOf(newElement), false).Imos;
                    newImos.Name = newElement.ElementName;
                    newImos.FSAddress = string.Empty;
                    newImos.DiscreteSignal = new CzgMnemonicSignal(newElement);
                }
                var mnemoImosList = ImosList.Where(imos => imos.DiscreteSignal is CzgMnemonicSignal).ToList();
                foreach (var imos in mnemoImosList)
                {
                    var mnemoDiscreteSignal = imos.DiscreteSignal as CzgMnemonicSignal;
                    if (mnemoDiscreteSignal == null)
                        continue;
                    var imosIndex = 0;
                    if (mnemoDiscreteSignal.Element != null)
                    {
                        var ownerElement = mnemoElements.FirstOrDefault(cm => mnemoDiscreteSignal.Element == cm);
                        if (ownerElement == null)
                            continue;
                        // The row with a null Element goes to startIndex and each element row to
                        // startIndex + 1 + its position in mnemoElements. For example, with
                        // startIndex 200 and elements [A, B, C], the null row sits at 200 and A,
                        // B, C at 201, 202 and 203.
                        imosIndex = mnemoElements.IndexOf(ownerElement) + startIndex + 1;
                        imos.Name = ownerElement.ElementName;
                        imos.FSAddress = string.Empty;
                    }
                    else
                    {
                        imosIndex = startIndex;
                    }
                    if (imos.Index != imosIndex)
                        config.Matrix.MoveRow(imos.Index, imosIndex);
                }
            }
            finally
            {
                EndBatchChanging();
            }
        }


        /// <summary>
        /// Синхронизация сигналов InGoose
        /// </summary>
        public void SyncInGooseImoses()
        {
            var cfg = OwnerHelper.GetOwner<CzgConfig2>(this);
            if (cfg == null)
                return;
            // signalTypes lists the four signal types that data entry rows carry; deTypes lists
            // the entry data types that get a row at all.
            var signalTypes = new[]
            {
                CzgDiscreteSignalType.InGOOSE_Bool,
                CzgDiscreteSignalType.InGOOSE_DP,
                CzgDiscreteSignalType.InGOOSE_Float,
                CzgDiscreteSignalType.InGOOSE_NotReg
            };
            var deTypes = new[]
            {
                InGoosePacketDataEntryType.@bool,
                InGoosePacketDataEntryType.bitstring2,
                InGoosePacketDataEntryType.sps,
                InGoosePacketDataEntryType.dps,
                InGoosePacketDataEntryType.@float,
                InGoosePacketDataEntryType.@int,
                InGoosePacketDataEntryType.timestamp,
                InGoosePacketDataEntryType.quality
            };
            var inGooseList = cfg.Iec61850Settings.InGooseSettings.PacketSettings;
            // Stale rows come in two kinds: validity rows whose packet is gone, and entry rows
            // whose entry is gone, whose data type is no longer in deTypes, or whose signal type
            // no longer matches ConvertTypes of the entry's current data type.
            var toRemove = ImosList.Where(i =>
            {
                var s = i.DiscreteSignal as CzgInGooseValiditySignal;
                return s != null && !inGooseList.Contains(s.Signal);
            }).ToList();
            var inGooseDEList = inGooseList.SelectMany(
                                    x => x.DataEntries.Where(de => deTypes.Contains(de.DataType))).ToList();
            toRemove.AddRange(ImosList.Where(i =>
            {
                var igs = i.DiscreteSignal as CzgInGooseSignal;
                return igs != null
                       && (!inGooseDEList.Contains(igs.Signal) 
                            || igs.SignalType != CzgInGooseSignal.ConvertTypes(igs.Signal.DataType));
            }));
            BeginBatchChanging();
            // Before a row is removed, any slow logic input bound to it is unbound and its address
            // cleared.
            toRemove.ForEach(x =>
            {
                var si = cfg.SlowLogicInputs.FirstOrDefault(i => i.Imos == x);
                if (si != null)
                {
                    si.Imos = null;
                    si.Address = string.Empty;
                }
                RemoveRow(x);

            });
            // Each packet without a validity row gets one at firstIndex + the packet's position in
            // inGooseList, named from ImosGooseInValidity with the packet's Index + 1.
            var newIngoose = inGooseList.Where(x => !ImosList.Any(imos =>
                {
                    var s = imos.DiscreteSignal as CzgInGooseValiditySignal;
                    return s != null && s.Signal == x;
                })).ToList();
            var firstImos = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.InGooseValiditySignal).FirstOrDefault(item => !item.IsFlex);
            var firstIndex = firstImos?.Index ?? ImosList.Count;
            newIngoose.ForEach(ing =>
            {
                var index = firstIndex + inGooseList.IndexOf(ing);
                var imos = InsertRow(index, false).Imos;
                imos.DiscreteSignal = new CzgInGooseValiditySignal(ing);
                imos.Name = string.Format(
                    CultureInfo.CurrentUICulture,
                    Resources.ImosGooseInValidity, 
                    ing.Index + 1);
            });
            var newDEs = inGooseDEList.Where(x => ImosList.All(i => ((i.DiscreteSignal as CzgInGooseSignal)?.Signal != x))).ToList();
            // firstIndex is computed again after the validity rows were inserted, because those
            // inserts can shift the entry rows.
            firstImos = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.InGOOSE_Bool).FirstOrDefault(item => !item.IsFlex);
            firstIndex = firstImos?.Index ?? ImosList.Count;
            if (newDEs.Any())
            {
                // Slow logic inputs are batched while the new entry rows are inserted; entries
                // flagged IsAddedToSl get an input bound to their new row.
                cfg.SlowLogicInputs.BeginBatchChanging();
                foreach (var dataEntry in newDEs)
                {
                    var index = firstIndex + inGooseDEList.IndexOf(dataEntry);
                    var imos = InsertRow(index, false).Imos;
                    imos.DiscreteSignal = new CzgInGooseSignal(dataEntry);
                    imos.Name = dataEntry.PacketName;
                    if (dataEntry.IsAddedToSl)
                        cfg.SlowLogicInputs.AddInputByImos(imos, false);
                }
                cfg.SlowLogicInputs.EndBatchChanging();
            }
            var discreteInGooseSignalImoses = ImosList.Where(x => x.DiscreteSignal != null && signalTypes.Contains(x.DiscreteSignal.SignalType)).ToList();
            // Each entry row is moved to firstIndex + its entry's position in inGooseDEList, its
            // address is cleared and its name set from PacketName. For example, with firstIndex 60
            // the third listed entry belongs at row 62.
            discreteInGooseSignalImoses.ForEach(imos =>
            {
                var index = inGooseDEList.IndexOf(((CzgInGooseSignal)imos.DiscreteSignal).Signal);
                if (imos.Index != index + firstIndex)
                    MoveRow(imos.Index, index + firstIndex);

                if (imos.FSAddress != String.Empty)
                    imos.FSAddress = string.Empty;
                imos.Name = ((CzgInGooseSignal)imos.DiscreteSignal).Signal.PacketName;
            });
            // Validity and entry row names are refreshed from the current packet indexes and entry
            // names before GOOSE events are synced in the configuration.
            inGooseList.ToList().ForEach(ig =>
            {
                var validityImos = ImosList.FirstOrDefault(i =>
                {
                    var s = i.DiscreteSignal as CzgInGooseValiditySignal;
                    return s != null && s.Signal == ig;
                });
                if (validityImos == null)
                    return;
                validityImos.Name = string.Format(
                    CultureInfo.CurrentUICulture, Resources.ImosGooseInValidity, ig.Index + 1);
            });
            inGooseDEList.ForEach(de =>
            {
                var gooseImos = ImosList.FirstOrDefault(i =>
                {
                    var s = i.DiscreteSignal as CzgInGooseSignal;
                    return s != null && s.Signal == de;
                });
                if (gooseImos == null)
                    return;
                gooseImos.Name = de.PacketName;
            });
            cfg.SyncGooseInEventsInImos();
            EndBatchChanging();
        }

        public void SyncIec104ClientAdded(CzgIec104ClientServer item)
        {
            // Every IEC 104 sync method below returns at once while the configuration is loading.
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                // The server's connection row is appended at the end of the matrix and linked back
                // through ServerConnectionSignal.Imos.
                var imos = InsertRow(ImosList.Count, false).Imos;
                imos.DiscreteSignal = new CzgIec104ServerDiscreteSignal(item);
                imos.Name = $"{item.ServerConnectionSignal.ClientServer.Name}: {item.ServerConnectionSignal.SignalName}: {item.ServerConnectionSignal.ValueSignal}";
                item.ServerConnectionSignal.Imos = imos;
            });
        }

        public void SyncIec104ClientRemoved(CzgIec104ClientServer item)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                // The connection row is found through GroupNumber; GetSignalCount rows plus the
                // connection row are removed from it on. For example, a connection row at 50 with
                // GetSignalCount 3 removes rows 50 to 53; nothing is removed when that range would
                // run past the end.
                var imosConnection = ImosList.FirstOrDefault(x => x.DiscreteSignal?.GroupNumber.Contains(item.GroupNumber) ?? false);
                var removeCount = item.GetSignalCount() + 1;
                if (imosConnection == null || (removeCount + imosConnection.Index) > ImosList.Count)
                    return;
                RemoveRangeRowAt(imosConnection.Index, removeCount);
            });
        }

        public void SyncIec104ClientSignalAdded(ProtocolIec104SignalServer item)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                var startIndex = CzgDiscreteSignal.GetListStartedByType(ImosList, CzgDiscreteSignalType.Iec104ClientSignal).FirstOrDefault()?.Index ?? ImosList.Count;
                var index = item.Server.Index;
                // index starts at Server.Index and adds, for each server from 0 to Server.Index,
                // its signal count and its set flag count. For example, for Server.Index 1, with
                // server 0 holding 2 signals and 1 set flag and server 1 holding 3 signals and
                // none, index is 1 + 3 + 3 = 7 and the row goes to startIndex + 7.
                for (var i = 0; i <= item.Server.Index; i++)
                    index += (item.Server.Owner[i].SignalsItems.Count + item.Server.Owner[i].SignalsItems.Sum(x => x.Flags.Count(f => f.Flag)));

                var imosNew = InsertRow(startIndex + index, false).Imos;
                imosNew.DiscreteSignal = new CzgIec104ServerSignalDiscreteSignal(item);
                imosNew.Name = $"{item.ClientServer.Name}: {item.SignalName}: {item.ValueSignal}";
                item.Imos = imosNew;
            });
        }

        public void SyncIec104ClientSignalRemoved(ProtocolIec104SignalServer item)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                // Removes the signal's row and one row per set flag, starting at the signal's row.
                Owner.Matrix.RemoveRangeRowAt(item.Imos.Index, item.Flags.Count(x=>x.Flag) + 1);       //для дискретного сигнала
            });
        }

        public void SyncIec104ClientSignalName(ProtocolIec104SignalServer signal, ICzgParameter name)
        {
            if (Owner.ConfigState == CzgConfigState.Loading || signal.Imos == null)
                return;
            BegindEndBathchChangingAction(() =>
            {
                signal.Imos.Name = $"{signal.ClientServer.Name}: {signal.SignalName}: {signal.ValueSignal}"; // для дискретного сигнала
                var indexFlagImos = IndexOf(signal.Imos);
                // The pre-increment renames the rows at the signal row + 1, + 2 and so on, one per
                // set flag in flag order.
                signal.Flags.Where(x => x.Flag).Each(x => ImosList[++indexFlagImos].Name = $"{signal.ClientServer.Name}: {signal.SignalName}: {x.NameFlag}");
            });
        }

        public void SyncIec104ClientSignalType(ProtocolIec104SignalServer signal)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                var signalLogic =
                    Owner.SlowLogicInputs.FirstOrDefault(x => x.Imos?.Equals(signal.Imos) ?? false);
                signal.Imos.Name = $"{signal.ClientServer.Name}: {signal.SignalName}: {signal.ValueSignal}";

                if (signalLogic == null)
                    return;
                // A slow logic input bound to this row is unbound when its type no longer fits the
                // signal: float with unsigned32, or unsignedInt with float32.
                if ((signalLogic.SignalType == LogicSignalType.@float && signal.TypeSignal == SignalType.unsigned32) ||
                    (signalLogic.SignalType == LogicSignalType.unsignedInt && signal.TypeSignal == SignalType.float32))
                    Owner.SlowLogicInputs.ChangeImos(signalLogic, null);
            });
        }

        public void SyncIec104ClientSignalFlags(ProtocolIec104SignalServer signal, object sender)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                // The insertion point is the signal row plus the number of set flags, which
                // already counts the flag just turned on, so the new row lands after the other
                // flag rows. For example, a signal row at 20 with one flag row at 21 and a second
                // flag just set gives 22.
                var indexImosFlag = signal.Imos.Index + signal.Flags.Count(f => f.Flag);
                var itemFlag = signal.Flags.FirstOrDefault(x => x == sender);
                var itemFlagImos = ImosList.FirstOrDefault(i =>
                {
                    var s = i.DiscreteSignal as CzgIec104DiscreteSignal;
                    return s != null && s.Signal == sender;
                });
                if (itemFlag != null && itemFlag.Flag && itemFlagImos == null)
                {
                    var imos = InsertRow(indexImosFlag, false).Imos;
                    imos.DiscreteSignal = new CzgIec104ServerSignalFlagDiscreteSignal(itemFlag);
                    imos.Name = $"{signal.ClientServer.Name}: {signal.SignalName}: {itemFlag.NameFlag}";
                }
                else
                {
                    RemoveRow(itemFlagImos);
                }
            });
        }

        public void SyncIec104ClientSignalAfterMove(ProtocolIec104SignalServer itemModel, bool isMoveUp = false)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                var itemFlags = itemModel.Flags.Where(f => f.Flag).ToList();
                var imosItems = ImosList.Where(i =>
                {
                    var s = i.DiscreteSignal as CzgIec104DiscreteSignal;
                    return s != null && (s.Signal == itemModel || s.Signal.In(itemFlags));
                }).ToArray();

                // The target is the neighbour at Index + 1 when isMoveUp and at Index - 1
                // otherwise. Moving up, rows go before the target's first row in forward order;
                // moving down, to the target's last row in reverse order. imosTarget.Index is read
                // on each MoveRow, so rows keep their order: rows 30 and 31 moved before a target
                // at 27 end at 27 and 28.
                var target = itemModel.ClientServer.SignalsItems[isMoveUp ? (itemModel.Index + 1) : (itemModel.Index - 1)];
                var targetFlags = target.Flags.Where(f => f.Flag).ToList();
                var imosTarget = isMoveUp ? ImosList.FirstOrDefault(i =>
                {
                    var s = i.DiscreteSignal as CzgIec104DiscreteSignal;
                    return s != null && (s.Signal == target || s.Signal.In(targetFlags));
                }) : ImosList.LastOrDefault(i =>
                {
                    var s = i.DiscreteSignal as CzgIec104DiscreteSignal;
                    return s != null && (s.Signal == target || s.Signal.In(targetFlags));
                });
                if (imosTarget == null)
                    throw new InvalidOperationException(string.Format(Resources.NotFindImos, target.SignalName));
                var lst = isMoveUp ? imosItems : imosItems.AsEnumerable().Reverse();
                foreach (var itemImos in lst)
                {
                    MoveRow(itemImos.Index, imosTarget.Index);
                }
            });
        }

        public void SyncIec104ServerName(CzgIec104ClientServer server)
        {
            if (Owner.ConfigState == CzgConfigState.Loading)
                return;
            BegindEndBathchChangingAction(() =>
            {
                // The first row whose IEC 104 signal belongs to this server is renamed as the
                // connection row.
                var imos = ImosList.FirstOrDefault(i => (i.DiscreteSignal as CzgIec104DiscreteSignal)?.Signal.Server == server);
                if (imos != null)
                    imos.Name = $"{server.Name}: {Resources.Iec104_ConnectionWithServer}: {Resources.SPI}";

                foreach (var signal in server.SignalsItems)
                {
                    // Each signal row and each of its set flag rows is renamed with the new server
                    // name.
                    signal.Imos.Name = $"{server.Name}: {signal.SignalName}: {signal.ValueSignal}"; // для дискретного сигнала
                    foreach (var flag in signal.Flags.Where(f => f.Flag))
                    {
                        var itemFlagImos = ImosList.FirstOrDefault(i =>
                        {
                            var s = i.DiscreteSignal as CzgIec104ServerSignalFlagDiscreteSignal;
                            return s != null && s.Signal == flag;
                        });
                        if (itemFlagImos != null)
                            itemFlagImos.Name = $"{server.Name}: {signal.SignalName}: {flag.NameFlag}";
                    }
                }
            });
        }
        /// <summary>
        /// Синхронизация основных сигналов параметров master протокола МЭК 103
        /// </summary>
        public void SyncIec103PrimaryImoses()
        {
            var cfg = OwnerHelper.GetOwner<CzgConfig2>(this);
            if (cfg == null || cfg.ConfigState == CzgConfigState.Loading || !cfg.Iec103SlaveAnd104ClientRegGroupsSupported()) return;

            // Rows whose variable has left Iec103Slaves.AllVariables are removed; the rest are
            // placed in variable order.
            var constImosList = ImosList.Where(i => i.DiscreteSignal is CzgIec103PrimaryDiscreteSignal).ToList();
            List<CzgVariableTableItem> allVariables = cfg.Iec103Slaves.AllVariables.ToList();

            BeginBatchChanging();

            try
            {
                constImosList
                    .Where(i => { var a = i.DiscreteSignal as CzgIec103PrimaryDiscreteSignal; return a != null && !allVariables.Contains(a.Signal); })
                    .ToArray()
                    .Each(cfg.Matrix.RemoveRow);

                // The dictionary is built from the list taken before the removals, so removed rows
                // stay in it but are never looked up, since their variables are not in
                // allVariables; two rows for one variable make ToDictionary throw.
                Dictionary<CzgVariableTableItem, CzgImos2> hashImos = constImosList.ToDictionary(i => ((CzgIec103PrimaryDiscreteSignal)i.DiscreteSignal).Signal, i => i);
                var insertedImosStart = ImosList.FirstOrDefault(x => x.DiscreteSignal is CzgIec103PrimaryDiscreteSignal).NotIsNull(x => x.Index, ImosList.Count);

                // Variable n belongs at insertedImosStart + n: a missing one is inserted there as
                // a float or bool signal by IsDiscrete, an existing one is moved there. For
                // example, with start 300 and a new second variable, the new row goes to 301.
                for (int currentNumber = 0 ; currentNumber < allVariables.Count ; currentNumber++)
                {
                    var variable = allVariables[currentNumber];
                    CzgImos2 imos;
                    if (!hashImos.TryGetValue(variable, out imos))
                    {
                        var index = insertedImosStart + currentNumber;
                        var newImos = cfg.Matrix.InsertRow(index, false).Imos;
                        newImos.Name_Param = variable.Name;
                        newImos.FSAddress = string.Empty;
                        newImos.DiscreteSignal = (!variable.IsDiscrete)
                            ? (CzgIec103PrimaryDiscreteSignal) new CzgIec103PrimaryFloatDiscreteSignal(variable)
                            : new CzgIec103PrimaryBoolDiscreteSignal(variable);
                    }
                    else
                    {
                        var currentIndex = ImosList.IndexOf(imos);
                        var index = insertedImosStart + currentNumber;
                        if (currentIndex != index)
                            cfg.Matrix.MoveRow(currentIndex, index);
                    }
                }
            }
            finally
            {
                EndBatchChanging();
            }
        }
        /// <summary>
        /// Удаление сигналов индикации работоспособности и сигналов расширенного статуса
        /// </summary>
        public void SyncDiagErrorAndExtStatusSignalRemoved(CzgBlock2 block)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);
            // Skipped while loading, when block diagnostics registration is not supported, or when
            // the block's type has no entry in BlocksOrderByErrorsBufferRules.
            if (config == null 
                || config.ConfigState == CzgConfigState.Loading 
                || !config.IsBlockDiagnosticsRegistrationSupported() 
                || BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.All(x => !(x.LzgBlockType == block.BlockType)))
                return;

            BegindEndBathchChangingAction(() =>
            {
                var statusSignalImosesForRemove = ImosList.Where(x => (x.DiscreteSignal as CzgBlockStatusSignal)?.Block == block).ToList();
                // Each row is removed by its Index as read at the moment of removal, after earlier
                // removals have shifted it.
                statusSignalImosesForRemove.Each(imos => config.Matrix.RemoveRowAt(imos.Index));

                config.BlockStateDiagSignalList
                    .RemoveRange(config.BlockStateDiagSignalList
                        .Where(s => s.BlockType == block));
                config.BlockExtStateSignalList
                    .RemoveRange(config.BlockExtStateSignalList
                        .Where(s => s.BlockType == block));

                // The remaining state diagnostic rows used in logic are renumbered from 1 in
                // matrix order: with three such rows, their addresses become Label1, Label2 and
                // Label3; extended state rows are renumbered the same way with their own label.
                var index = 1;
                ImosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal && x.IsUsedInLogicBlockState)
                    .Each(x => x.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + index++);
                index = 1;
                ImosList.Where(x => x.DiscreteSignal is CzgBlockExtStateDiscreteSignal && x.IsUsedInLogicBlockState)
                    .Each(x => x.FSAddress = CzgBlockExtStateDiscreteSignal.Label + index++);
            });
        }
        /// <summary>
        /// Сортировка сигналов в матрице индикации работоспособности и сигналов расширенного статуса
        /// </summary>
        public void SortImosDiagErrExtStatusSignals()
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);

            if (config == null 
                || config.ConfigState == CzgConfigState.Loading 
                || !config.IsBlockDiagnosticsRegistrationSupported())
                return;

            var blockList = config.BlockList.GetBlocksOrderedByErrorBuffer();

            // Sorting only runs when the ordered block count equals BlockStateDiagSignalList.Count
            // / 2 + 1; for example, 3 ordered blocks need 4 entries.
            if (blockList.Count != Owner.BlockStateDiagSignalList.Count / 2 + 1)
                return;
            
            config.Matrix.BeginBatchChanging();

            // Rows for blocks missing from the ordered list are removed in a batch of their own.
            var statusSignalImosesForRemove =
                config
                    .Matrix
                    .ImosList
                    .Where(x =>
                    {
                        var statusSignal = x.DiscreteSignal as CzgBlockStatusSignal;
                        return statusSignal != null && !blockList.Contains(statusSignal.Block);
                    })
                    .ToList();

            statusSignalImosesForRemove.Each(imos => config.Matrix.RemoveRowAt(imos.Index));

            config.Matrix.EndBatchChanging();

            var statusSignalImoses = config.Matrix.ImosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal).ToList();

            // Falls back to 0 when no BlockStateDiagSignal row exists.
            var firstIndex = CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.BlockStateDiagSignal).FirstOrDefault()?.Index ?? 0;

            statusSignalImoses
                .Each(imos =>
                {
                    var groupSignal = imos.DiscreteSignal as CzgBlockStateDiagDiscreteSignal;
                    var isError = imos.Name.Contains(Resources.CzgBlocksDiagRegistratorEvent2_Block_error);
                    // Rows whose name contains the block error text go in the second half:
                    // groupIndex is the block's position, plus blockList.Count for error rows. For
                    // example, with 3 blocks, the error row of the block at position 1 goes to
                    // firstIndex + 4, and its signal to position 4 of BlockStateDiagSignalList.
                    var groupIndex = blockList.IndexOf(groupSignal.Block) + (isError ? blockList.Count : 0);
                    var indexFrom = firstIndex + groupIndex;
                    if (indexFrom != imos.Index)
                    {
                        config.Matrix.MoveRow(imos.Index, indexFrom);
                    }
                    config.BlockStateDiagSignalList.MoveTo(groupIndex, groupSignal?.Signal);
                });

            var index = 1;

            ImosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal && x.IsUsedInLogicBlockState)
                .Each(x => x.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + index++);
            index = 1;
            ImosList.Where(x => x.DiscreteSignal is CzgBlockExtStateDiscreteSignal && x.IsUsedInLogicBlockState)
                .Each(x => x.FSAddress = CzgBlockExtStateDiscreteSignal.Label + index++);

            // Signals of blocks outside the ordered list are removed from both signal lists last.
            config.BlockStateDiagSignalList.RemoveRange(config.BlockStateDiagSignalList.Where(s => !s.BlockType.In(blockList)));
            config.BlockExtStateSignalList.RemoveRange(config.BlockExtStateSignalList.Where(s => !s.BlockType.In(blockList)));
        }
        /// <summary>
        /// Добавление сигналов индикации работоспособности и сигналов расширенного статуса
        /// </summary>
        public void SyncDiagErrorAndExtStatusSignalAdded(CzgBlock2 block, bool isAddSignals = true)
        {
            var config = OwnerHelper.GetOwner<CzgConfig2>(this);
            if (config == null
                || config.ConfigState == CzgConfigState.Loading
                || !config.IsBlockDiagnosticsRegistrationSupported()
                || BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.All(x => !(x.LzgBlockType == block.BlockType)))
                return;
            var imosList = config.Matrix.ImosList;
            // imosIndex starts one past the current number of state diagnostic rows and numbers
            // the new rows' addresses.
            var imosIndex = imosList.Count(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal) + 1;
            var blockList = config.BlockList.GetBlocksOrderedByErrorBuffer();
            var blockStateDiagCount = Owner.BlockStateDiagSignalList.Count;
            // When the ordered block count equals BlockStateDiagSignalList.Count / 2 + 1, ind is
            // the block's 1-based position and prevBlock is blockList[ind], the block ordered
            // right after it, or null for the last one. Otherwise ind is Count / 2 + 1 and
            // prevBlock is null. For example, 3 blocks, 4 entries and the block at position 1 give
            // ind 2 and prevBlock blockList[2].
            var isAllBlockExists = blockList.Count == blockStateDiagCount / 2 + 1;
            var ind = isAllBlockExists ? blockList.IndexOf(block) + 1
                    : blockStateDiagCount / 2 + 1;
            var prevBlock = (ind > 0
                             && ind < blockList.Count) && isAllBlockExists
                            ? blockList[ind]
                            : null;

            var index = 0;
            BegindEndBathchChangingAction(() =>
            {
                var diagErrorsNames = config.LZGConfig.DiagErrorsNames;

                if (diagErrorsNames.Any())
                {
                    int? prevBlockImosIndex = prevBlock == null
                        ? null
                        : imosList.FirstOrDefault(x => (x.DiscreteSignal as CzgBlockStateDiagDiscreteSignal)?.Block == prevBlock)?.Index;
                    // Rows start at prevBlock's first diagnostic row; without one, at the first
                    // extended status row minus Count / 2; without that either, at the number of
                    // rows that are neither IsFlex nor IsCPSignal.
                    index = prevBlockImosIndex
                            ?? (CzgDiscreteSignal.GetListStartedByType(config.Matrix.ImosList, CzgDiscreteSignalType.BlockStatExtSignal).FirstOrDefault()?.Index - blockStateDiagCount / 2)
                            ?? config.Matrix.ImosList.Count(x => !x.IsFlex && !x.IsCPSignal);

                    var errorNumber = 0;
                    foreach (var diagErrorsName in diagErrorsNames)
                    {
                        // The first error name is inserted at index and each later one at index +
                        // Count / 2 + 1; its signal goes to ind - 1 plus the same offset. For
                        // example, with 4 existing entries and two names, rows go to index and
                        // index + 3, and signals to positions ind - 1 and ind + 2.
                        var index1 = errorNumber++ == 0 ? 0 : blockStateDiagCount / 2 + 1;
                        var imos = config.Matrix.InsertRow(index + index1, false).Imos;
                        // Each row is named after the block and the error name, joined by an
                        // underscore.
                        imos.Name = block.Name + '_' + diagErrorsName.Name;
                        imos.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + imosIndex++;
                        var blockStateDiagSignal = new CzgBlockStateDiagSignal(diagErrorsName, block, imos.FSAddress);
                        var blockStateDiagDiscreteSignal = new CzgBlockStateDiagDiscreteSignal(blockStateDiagSignal);
                        imos.DiscreteSignal = blockStateDiagDiscreteSignal;
                        Owner.BlockStateDiagSignalList.Insert(ind - 1 + index1, blockStateDiagDiscreteSignal.Signal);
                    }
                    index = 1;
                    imosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal && x.IsUsedInLogicBlockState)
                        .Each(x => x.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + index++);
                }


                var errorCodes = block.LzgBlock.BlockTypeDescription.ErrorCodes?.Where(x => x.Visible).ToList();
                // count is ErrorCodesCountWords × 16, or 0 when the block type has no error codes;
                // two words give 32.
                var count = errorCodes != null ? block.LzgBlock.BlockTypeDescription.ErrorCodesCountWords * 16 : 0;
                if (errorCodes != null && errorCodes.Any())
                {
                    int? prevBlockImosIndex = prevBlock == null
                        ? null
                        : imosList.FirstOrDefault(x =>
                        {
                            var extStateSignal = x.DiscreteSignal as CzgBlockExtStateDiscreteSignal;
                            // prevBlock's extended rows are found as the first extended status row
                            // whose block sits at 1-based position ind or later; failing that,
                            // insertion starts at the first LogicalSignal row, then at the number
                            // of rows that are neither IsFlex nor IsCPSignal.
                            return extStateSignal != null && blockList.Skip(ind - 1).Contains(extStateSignal.Block);
                        })?.Index;
                    index = prevBlockImosIndex
                            ?? CzgDiscreteSignal.GetListStartedByType(imosList, CzgDiscreteSignalType.LogicalSignal).FirstOrDefault()?.Index
                            ?? config.Matrix.ImosList.Count(x => !x.IsFlex && !x.IsCPSignal);
                    imosIndex = imosList.Count(x => x.DiscreteSignal is CzgBlockExtStateDiscreteSignal) + 1;
                    // ind is reused as the list position for the new extended signals: the Index
                    // of the first signal whose block is ordered after this one, or the end of
                    // BlockExtStateSignalList.
                    ind = (isAllBlockExists
                              ? config.BlockExtStateSignalList.FirstOrDefault(cf => blockList.Skip(ind).Contains(cf.BlockType))?.Index
                              : null)
                          ?? config.BlockExtStateSignalList.Count;
                    errorCodes.Each(x =>
                    {
                        // Visible error codes get consecutive rows and consecutive list positions,
                        // in the order of errorCodes.
                        var imos = config.Matrix.InsertRow(index++, false).Imos;
                        imos.Name = block.Name + '_' + x.Message;
                        imos.FSAddress = CzgBlockExtStateDiscreteSignal.Label + imosIndex++;
                        CzgBlockExtStateSignal blockExtStateSignal = new CzgBlockExtStateSignal(x, block, imos.FSAddress, true);
                        CzgBlockExtStateDiscreteSignal blockExtStateDiscreteSignal = new CzgBlockExtStateDiscreteSignal(blockExtStateSignal);
                        imos.DiscreteSignal = blockExtStateDiscreteSignal;
                        Owner.BlockExtStateSignalList.Insert(ind++, blockExtStateDiscreteSignal.Signal);
                    });
                }
                // After the visible codes, count minus their number placeholder signals with an
                // empty address are appended; for example, 32 slots and 5 visible codes give 27.
                Enumerable.Range(1, (count - errorCodes?.Count) ?? 0)
                  .Each(_ => Owner.BlockExtStateSignalList.AddSignal(new CzgBlockExtStateSignal(new LzgBlockErrorCode(), block, string.Empty, false)));

                index = 1;
                ImosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal && x.IsUsedInLogicBlockState)
                  .Each(x => x.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + index++);
                index = 1;
                ImosList.Where(x => x.DiscreteSignal is CzgBlockExtStateDiscreteSignal && x.IsUsedInLogicBlockState)
                  .Each(x => x.FSAddress = CzgBlockExtStateDiscreteSignal.Label + index++);
            });
        }
        /// <summary>
        /// Вызывается, когда изменяется состояние сигнала блокировки
        /// </summary>
        public void SyncBlockStateDiagImosChanged(object sender, CzgElementEventArgs<CzgBlockStateDiagSignal> item)
        {
            var config = Owner;
            if (config.ConfigState == CzgConfigState.Loading || item.Element == null)
                return;

            var imos = config.Matrix.ImosList.FirstOrDefault(x => (x.DiscreteSignal as CzgBlockStateDiagDiscreteSignal)?.Signal == item.Element);
            if (imos == null)
                return;

            // The row follows the signal's UseInLogic, then the numbering is redone so that only
            // rows used in logic carry consecutive addresses.
            imos.IsUsedInLogicBlockState = item.Element.UseInLogic;

            var index = 1;
            ImosList.Where(x => x.DiscreteSignal is CzgBlockStateDiagDiscreteSignal && x.IsUsedInLogicBlockState)
                .Each(x => x.FSAddress = CzgBlockStateDiagDiscreteSignal.Label + index++);
        }
        /// <summary>
        /// Вызывается, когда изменяется состояние сигнала расширенного статуса
        /// </summary>
        public void SyncBlockExtStateImosChanged(object sender, CzgElementEventArgs<CzgBlockExtStateSignal> item)
        {
            var config = Owner;
            if (config.ConfigState == CzgConfigState.Loading || item.Element == null)
                return;

            var imos = config.Matrix.ImosList.FirstOrDefault(x => (x.DiscreteSignal as CzgBlockExtStateDiscreteSignal)?.Signal == item.Element);
            if (imos == null)
                return;

            imos.IsUsedInLogicBlockState = item.Element.UseInLogic;

            var index = 1;
            ImosList.Where(x => x.DiscreteSignal is CzgBlockExtStateDiscreteSignal && x.IsUsedInLogicBlockState)
                .Each(x => x.FSAddress = CzgBlockExtStateDiscreteSignal.Label + index++);
        }

        /// <summary>
        /// Вызывается при манипуляции сигналами на плате D
        /// </summary>
        public void SyncDiscreteInputsSignals(object sender, CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock> e)
        {
            if (Owner == null || !(e.Element is CzgDigitalBlock))
                return;

            // An event without arguments for a block that now has extended blocks adds their
            // circuit rows; an event with arguments for a block left without extended blocks
            // removes rows for the circuits of the blocks in Arguments. Other combinations do
            // nothing.
            if (e.Arguments.IsEmpty() && e.Element.ExtendedBlocks.Any())
                AddCircuitsFromExtendedBlocks((CzgDigitalBlock)e.Element);
            else if (e.Arguments.Any() && e.Element.ExtendedBlocks.IsEmpty())
                RemoveImosesFromExternalBlocks(e.Arguments);
        }

        private void RemoveImosesFromExternalBlocks(CzgDigitalBlock[] extBlocks)
        {
            var extBlocksCircuits = new HashSet<CzgReceptBlockCircuit2>(
                extBlocks.SelectMany(b => b.Circuits).OfType<CzgReceptBlockCircuit2>());
            // ToArray collects the matching rows before any removal, since RemoveRow changes
            // ImosList.
            var receptCircuitImoses = ImosList
                .Where(x =>
                       (x.DiscreteSignal as CzgReceptCircuitDirectDiscreteSignal).NotIsNull(f => extBlocksCircuits.Contains(f.ReceptCircuit)))
                .ToArray();
            foreach (var imos in receptCircuitImoses)
                RemoveRow(imos);
        }

        /// <summary>
        /// Обновляет имя РС
        /// </summary>
        private void UpdateSignals(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            var cfg = OwnerHelper.GetOwner<CzgConfig2>(Owner);
            // Runs only in Work state with block diagnostics registration supported; status signal
            // rows of the renamed block get names from GetSignalName, based on their current name.
            if (cfg.ConfigState != CzgConfigState.Work || !cfg.IsBlockDiagnosticsRegistrationSupported())
                return;

            ImosList.Where(x => (x.DiscreteSignal as CzgBlockStatusSignal).NotIsNull(a => a.Block.Equals(e.Element)))
                    .Each(x => x.Name = CzgBlockStateDiagSignal.GetSignalName(e.Element, x.Name));
        }

        private void AddCircuitsFromExtendedBlocks(CzgDigitalBlock digitalBlock)
        {
            var blockCircuits = new HashSet<CzgReceptBlockCircuit2>(
                digitalBlock.Circuits
                .Concat(digitalBlock.ExtendedBlocks.SelectMany(b => b.Circuits))
                .OfType<CzgReceptBlockCircuit2>());

            // existingImoses holds the circuits of this block and its extended blocks that already
            // have a direct circuit row.
            var existingImoses = new HashSet<CzgReceptBlockCircuit2>(ImosList.Select(x => (x.DiscreteSignal as CzgReceptCircuitDirectDiscreteSignal).NotIsNull(f => f.ReceptCircuit, null))
                                                                      .Where(x => x.NotIsNull(y => blockCircuits.Contains(y))));
            var lastCircuit = digitalBlock.Circuits
                .OfType<CzgReceptBlockCircuit2>()
                .LastOrDefault();
            int lastImosIndex, insertIndex, extCircuitIndex = 0;

            // New rows go right after the row of the block's own last recept circuit; when that
            // circuit has no row, or the block has no recept circuit, nothing is inserted.
            if ((lastImosIndex = lastCircuit?.GetImos?.Index ?? -1) < 0)
                return;

            insertIndex = lastImosIndex + 1;

            foreach (var blockCircuit in blockCircuits)
            {
                // extCircuitIndex counts every circuit in blockCircuits, skipped ones included, so
                // each new row's address suffix is the circuit's 1-based place in that
                // enumeration. For example, for BlockAddress 3 the fifth circuit gets
                // ImosFSAddressPrefix followed by 3.5.
                ++extCircuitIndex;
                if (existingImoses.Contains(blockCircuit))
                {
                    continue;
                }
                // insertIndex advances only when a row is inserted, so the new rows stay
                // contiguous after the last own circuit's row.
                var digitalBlockCircuitImos = InsertRow(insertIndex++, false).Imos;
                digitalBlockCircuitImos.Name = string.Empty;
                digitalBlockCircuitImos.DiscreteSignal = new CzgReceptCircuitDirectDiscreteSignal(blockCircuit);
                digitalBlockCircuitImos.FSAddress = String.Format("{0}{1}.{2}", Resources.ImosFSAddressPrefix, digitalBlock.BlockAddress, extCircuitIndex);
            }
        }
    }
}
