/*
 * Keeps the list of modules of a CZG2 configuration and several lists derived from it: input
 * blocks grouped by kind, virtual input blocks, electronic key blocks, output blocks, output
 * circuits and the ordered input (recept) circuits. New modules usually come from
 * GetAppendAddBlock, which builds one through CreateBlock, places it in a cassette, names it, or
 * refuses it with an error dialog when a limit is reached; Add then attaches extended blocks,
 * inserts the block and, for an open configuration, pulls in companion blocks. The overridden
 * OnElementAdded and OnElementRemoved hooks rebuild the derived lists, re-sort by bus address
 * while SortingByAddress is on, and then raise the notifications queued in _suppressedEvents.
 * Address and cassette changes of CPU and control blocks are copied onto the blocks that share
 * their slot, and block, SV and circuit changes are re-raised as this list's own events.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using Melrevio.Common;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Version;
using Melrevio.CZGLib.CZG2.Blocks.SV;
using Melrevio.CZGLib.CZG2.TWFL;
using Melrevio.CZGLib.CZG2.Matrix;
using Melrevio.CZGLib.CZGConceptModel.Blocks;
using Melrevio.CZGLib.CZG2.ElectronicKeys;
using Melrevio.CZGLib.LZG2;
using Melrevio.CZGLib.LZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850;
  using Syrotec.AltFXtension;
  

namespace Melrevio.CZGLib.CZG2.Blocks
{
    /// <summary>
    /// Представляет список <see cref="CzgBlock2"/>.
    /// </summary>
    [Serializable]
    public class CzgBlocksList2
        : CzgElementListComponent2<CzgBlock2>, ICzgBlockList
    {
        #region Вложенные типы
        /// <summary>
        /// Содержит информацию о сортировке событий.
        /// </summary>
        public class BlockEventsOrderInfo
        {
            /// <summary>
            /// Возвращает индекс в массиве сортировок.
            /// </summary>
            public int Index { get; }
            /// <summary>
            /// Возвращает тип блока для сортировки.
            /// </summary>
            public LzgBlockType2 LzgBlockType { get; }
            /// <summary>
            /// Возвращает имя кассеты для сортировки.
            /// </summary>
            public string CassetteName { get; }

            /// <summary>
            /// Holds one sort position together with the block type and optional cassette name it
            /// applies to; all three values are set here and cannot change afterwards, because the
            /// properties have getters only.
            /// </summary>
            public BlockEventsOrderInfo(int index, LzgBlockType2 type, string cassetteName)
            {
                Index = index;
                LzgBlockType = type;
                CassetteName = cassetteName;
            }
        }
        #endregion
        #region Поля
        /// <summary>
        /// Queue of deferred notifications: UpdateReceptCircuitList(true) adds
        /// OnReceptCircuitListChanged here instead of raising it, and RaiseSuppressedEvents runs
        /// and clears the queue at the end of OnElementAdded and OnElementRemoved, so listeners
        /// only see the new circuit list once the block list has settled. Each suppressed update
        /// adds its own entry, so several updates in one add can raise the event several times.
        /// </summary>
        private readonly List<Action> _suppressedEvents = new List<Action>();

        /// <summary>
        /// The following lists are caches derived from the block list. They are filled only by
        /// OnElementAdded, OnElementRemoved, the Update methods and the SortBy methods. The
        /// constructor wraps each one once in a read-only collection, so the fields must never be
        /// reassigned, or the public wrappers would keep showing the old list.
        /// </summary>
        private readonly CzgList<CzgDigitalOutputBlockCircuit> _digitalOutputCircuits;
        /// <summary>
        /// Blocks whose output circuits are numbered in order: the indication block first, then the
        /// blocks returned by GetDigitalOutputsBlocks; rebuilt by UpdateOutputBlockList.
        /// </summary>
        private readonly CzgList<CzgDigitalBlock> _blocksWithDigitalOutputCircuits;
        private readonly CzgList<CzgReceptBlockCircuit2> _receptCircuits;
        /// <summary>
        /// Physical binary-input blocks with input circuits; the order here is the user's order set
        /// by SortReceptCircuitBlocksBy and is kept within each cassette by
        /// GetRealDigitalInputsBlocks.
        /// </summary>
        private readonly CzgList<CzgDigitalBlock> _receptCircuitBlockList;
        private readonly CzgList<CzgDigitalBlock> _combiBlockList;
        private readonly CzgList<CzgDigitalBlock> _virtualInputsBlockList;
        private readonly CzgList<CzgDigitalBlock> _switchgearControlBlockList;
        /// <summary>
        /// Every physical electronic-key block that has input circuits, whether or not it also
        /// lands in one of the two lists below.
        /// </summary>
        private readonly CzgList<CzgDigitalBlock> _eSwtichKeyBlockList;
        /// <summary>
        /// Key blocks whose LZG key block has ID 99; a key block flagged IsINDBlock with another ID
        /// goes into neither this list nor the next.
        /// </summary>
        private readonly CzgList<CzgESwitchKeysBlock> _eSwitchKeyLcdBlockList;
        /// <summary>
        /// Key blocks whose ID is not 99 and that are not flagged IsINDBlock; GetAppendAddBlock
        /// reads its count to refuse a third such block.
        /// </summary>
        private readonly CzgList<CzgESwitchKeysBlock> _eSwitchKeyNotLcdBlockList;

        /// <summary>
        /// Read once from the LZG limits in the constructor; GetAppendAddBlock refuses a power
        /// amplifier block when the list already holds this many.
        /// </summary>
        private readonly int _maxPowerAmplifiers;
        /// <summary>
        /// Limit for the number of blocks with digital input circuits, also read once in the
        /// constructor; GetAppendAddBlock compares the current count plus the blocks a new one
        /// would bring against it.
        /// </summary>
        public int MaxInputBlock;

        /// <summary>
        /// Starts as true, so every add, removal of an input block, address change or cassette
        /// change re-sorts the list until SortingByAddress is switched off.
        /// </summary>
        private bool _sortingByAddress = true;
        #endregion
        #region Свойства
        /// <summary>
        /// Возвращает имя компонента.
        /// </summary>
        public override string ComponentName
        {
            // Fixed component name for this list; the value does not depend on the blocks it
            // holds.
            get { return "Modules"; }
        }

        /// <summary>
        /// Typed view of the owning configuration; the as-cast yields null when the owner is not a
        /// CzgConfig2, and Add relies on it without a null check.
        /// </summary>
        private CzgConfig2 Config {
            get { return CzgConfig as CzgConfig2; }
        }

        /// <summary>
        /// Возвращает блок индикации.
        /// </summary>
        public CzgIndicationBlock IndicationBlock
        {
            // Scans the list on every read and returns the first indication block, or null when
            // there is none; callers that read it repeatedly pay for a scan each time.
            get { return this.OfType<CzgIndicationBlock>().FirstOrDefault(); }
        }
        /// <summary>
        /// Возвращает блок приемопередатчика.
        /// </summary>
        public CzgTransceiverBlock TransceiverBlock
        {
            // Same first-match scan as the other single-block accessors; null when no transceiver
            // block is present.
            get { return this.OfType<CzgTransceiverBlock>().FirstOrDefault(); }
        }

        /// <summary>
        /// First CPU SV block in list order, or null; OfType also matches any subclass of the
        /// requested type.
        /// </summary>
        public CzgCpuSvBlock CpuSvBlock
        {
            get { return this.OfType<CzgCpuSvBlock>().FirstOrDefault(); }
        }

        /// <summary>
        /// Возвращает блок функций управления и питания.
        /// </summary>
        public CzgSupplyAndControlBlock SupplyAndControlBlock
        {
            get { return this.OfType<CzgSupplyAndControlBlock>().FirstOrDefault(); }
            // Settable for 031 BlocksView2: the slot follows the list, so a block set here joins the list;
            // null leaves the list as it is (the slot empties when the block is removed from the list).
            set { if (value != null && !Contains(value)) Add(value); }
        }
        /// <summary>
        /// Блок линейного преобразователя
        /// </summary>
        public CzgLinearFilterBlock LinearFilterBlock
        {
            get { return this.OfType<CzgLinearFilterBlock>().FirstOrDefault(); }
        }
        /// <summary>
        /// Блок модуля питания измерительных преобразователей
        /// </summary>
        public List<CzgPowerAmplifierBlock> PowerAmplifierBlock
        {
            // Builds a new list on each read, so changes to the returned list do not affect the
            // blocks; Add only checks it with Any to add power amplifiers once.
            get { return this.OfType<CzgPowerAmplifierBlock>().ToList(); }
        }
        /// <summary>
        /// Возвращает блок процесорного модуля.
        /// </summary>
        public CzgCpuBlock CpuBlock
        {
            get { return this.OfType<CzgCpuBlock>().FirstOrDefault(); }
            // Settable for 031 BlocksView2: the slot follows the list, so a block set here joins the list;
            // null leaves the list as it is (the slot empties when the block is removed from the list).
            set { if (value != null && !Contains(value)) Add(value); }
        }
        /// <summary>
        /// Возвращает блок синхронизации.
        /// </summary>
        public CzgSyncBlock SyncBlock
        {
            get { return this.OfType<CzgSyncBlock>().FirstOrDefault(); }
            // Settable for 031 BlocksView2: the slot follows the list, so a block set here joins the list;
            // null leaves the list as it is (the slot empties when the block is removed from the list).
            set { if (value != null && !Contains(value)) Add(value); }
        }

        public CzgSvBlock SvBlock
        {
            // First SV input block in list order, or null when none is present.
            get { return this.OfType<CzgSvBlock>().FirstOrDefault(); }
        }

        /// <summary>
        /// Возвращает список блоков с виртуальным размещением, т.е. блоков берущих значения с виртуальных входов (GOOSE) или (MMS).
        /// </summary>
        public IList<CzgBlock2> VirtualBlocks
        {
            // Snapshot array of the blocks flagged IsVirtual; UpdateReceptCircuitList subtracts it
            // so that virtual blocks are read only through the virtual-input list.
            get { return this.Where(item => item.IsVirtual).ToArray(); }
        }

        /// <summary>
        /// Возвращает блок с виртуальным размещением виртуальные входы.
        /// </summary>
        public CzgVirtualInputsBlock VInputBlock
        {
            get
            {
                // Matches on IsVirtual and the LZG name "VInput", then casts with as; if the first
                // such block is of another class the result is null even though a match exists.
                return this.FirstOrDefault(item => item.IsVirtual && item.LzgName == "VInput") as CzgVirtualInputsBlock;
            }
        }
        /// <summary>
        /// Возвращает список блоков входных сигналов.
        /// </summary>
        public IList<CzgSensorBlock2> SensorBlocks
        {
            // New list on each read of all analog sensor blocks, including any subclass instances.
            get { return this.OfType<CzgSensorBlock2>().ToList(); }
        }

        public IList<CzgSensorBlockSMV2> SensorBlocksSMV
        {
            get { return this.OfType<CzgSensorBlockSMV2>().ToList(); }
        }

        public IList<CzgSvBlock> SVSensorBlocks
        {
            get { return this.OfType<CzgSvBlock>().ToList(); }
        }

        public bool IsSupplyAndControlContainsDigitalInputs
        {
            // True when any supply-and-control block reports input circuits; the input-block lists
            // use it to decide whether the control block is placed first.
            get { return this.OfType<CzgSupplyAndControlBlock>().Any(x => x.ContainDigitalInputCircuits); }
        }

        /// <summary>
        /// Возвращает блок волнового определения места повреждения.
        /// </summary>
        public CzgWaveFaultCalcBlock WaveFaultBlock
        {
            get { return this.OfType<CzgWaveFaultCalcBlock>().FirstOrDefault(); }
        }

        /// <summary>
        /// Возвращает коллекцию цифровых выходных цепей, принадлежащих текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalOutputBlockCircuit> DigitalOutputCircuits { get; private set; }
        /// <summary>
        /// Возвращает коллекцию цифровых выходных цепей, принадлежащих текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> DigitalOutputCircuitBlockList { get; private set; }
        /// <summary>
        /// Вызвращает коллекцию цепей вредварительной подготовки, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgReceptBlockCircuit2> ReceptCircuits { get; private set; }
        /// <summary>
        /// Возвращает список кастомных цепей входов.
        /// </summary>
        public List<CzgReceptBlockCircuit2> CustomReceptCircuits
        {
            // Keeps a circuit when its owner is not a supply-and-control block (the null from the
            // as-cast becomes true) or is one that contains input circuits; for example a circuit
            // of a control block whose ContainDigitalInputCircuits is false is left out.
            get { return ReceptCircuits.Where(c => (c.Owner as CzgSupplyAndControlBlock)?.ContainDigitalInputCircuits ?? true).ToList(); }
        }
        /// <summary>
        /// Возвращает коллекцию цепей предварительной подготовки, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> ReceptCircuitBlockList { get; private set; }
        /// <summary>
        /// Возвращает коллекцию комбинированных бликов, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> CombiBlockList { get; private set; }
        /// <summary>
        /// Возвращает коллекцию виртуальных входных блоков, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> VirtualInputsBlockList { get; private set; }
        /// <summary>
        /// Возвращает коллекцию блоков, контроллера коммутационных аппаратов, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> SwitchgearControlBlockList { get; private set; }
        /// <summary>
        /// Возвращает коллекцию блоков контроллера коммутационных аппаратов, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgESwitchKeysBlock> ESwitchKeysBlocksLcd { get; private set; }
        /// <summary>
        /// Возвращает коллекцию блоков, контроллера коммутационных аппаратов (кроме блоков индикации), принадлежащую текущему списку блоков.
        /// </summary>
        public IList<CzgESwitchKeysBlock> ESwitchKeysBlocksNotInd
        {
            // The comparison with false on a nullable bool also drops blocks whose LZG block is
            // not an LzgESwitchKeyBlock, because null is neither true nor false; such blocks
            // appear in neither this list nor ESwitchKeysBlocksInd.
            get { return this.OfType<CzgESwitchKeysBlock>().Where(x => (x.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock == false).ToList(); }
        }
        /// <summary>
        /// Возвращает коллекцию блоков индикации контроллера коммутационных аппаратов (без отсутствующих), принадлежащую текущему списку блоков.
        /// </summary>
        public IList<CzgESwitchKeysBlock> ESwitchKeysBlocksInd
        {
            // Only blocks whose LZG key block has IsINDBlock set to true; a new list is built on
            // each read.
            get { return this.OfType<CzgESwitchKeysBlock>().Where(x => (x.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock == true).ToList(); }
        }
        /// <summary>
        /// Возвращает процессорный блок серии Л288x.
        /// </summary>
        public CzgBlock2 L288xBlock
        {
            // A new Regex is built per element; the anchored pattern accepts only "Л288" followed
            // by exactly one digit, so "Л2881" matches while "Л28810" does not.
            get { return this.OfType<CzgCpuBlock>().FirstOrDefault(x => new Regex(@"^Л288[0-9]$").IsMatch(x.LzgName)); }
        }
        /// <summary>
        /// Возвращает коллекцию блоков контроллера коммутационных аппаратов, принадлежащую текущему списку блоков.
        /// </summary>
        public ReadOnlyCollection<CzgESwitchKeysBlock> ESwitchKeysBlocksNotLcd { get; private set; }
        /// <summary>
        /// Возвращает коллекцию блоков электронного ключа
        /// </summary>
        public ReadOnlyCollection<CzgDigitalBlock> ESwitchKeyBlockList { get; private set; }
        /// <summary>
        /// Возвращает список измерительных блоков блока волнового ОМП.
        /// </summary>
        public IList<CzgWaveFaultIzmerBlock> WaveFaultIzmerBlocks
        {
            // Falls back to a fresh empty list when no wave fault block exists, so callers can
            // enumerate without a null check; adding to that fallback list changes nothing.
            get { return WaveFaultBlock?.Blocks ?? new List<CzgWaveFaultIzmerBlock>(); }
        }
        /// <summary>
        /// Возвращает блок ЦПО
        /// </summary>
        public CzgDigitalProcessBlock DigitalProcessBlock
        {
            // First digital process block in list order, or null.
            get { return this.OfType<CzgDigitalProcessBlock>().FirstOrDefault(); }
        }
        /// <summary>
        /// Возвращает блок аналогового интерфейсного модуля
        /// </summary>
        public CzgLineInterfaceBlock LineInterfaceBlock
        {
            // First line interface block in list order, or null.
            get { return this.OfType<CzgLineInterfaceBlock>().FirstOrDefault(); }
        }

        /// <summary>
        /// Возвращает список блоков с цепями входами с каретчикой.
        /// </summary>
        public IEnumerable<CzgDigitalBlock> GetDigitalInputsBlocksWithControlBlock
        {
            get
            {
                // Order of the result: the supply-and-control block first when any control block
                // has inputs, then the real input blocks, then the virtual input blocks; the copy
                // to a list is needed because Insert cannot act on the enumerable.
                var realInputs = GetRealDigitalInputsBlocks.ToList();
                if (IsSupplyAndControlContainsDigitalInputs) realInputs.Insert(0, SupplyAndControlBlock);
                return realInputs.Concat(VirtualInputsBlockList);
            }
        }

        public IEnumerable<CzgDigitalBlock> BlocksWithReceptCircuits
        {
            get
            {
                // Like GetDigitalInputsBlocksWithControlBlock but without virtual blocks;
                // UpdateReceptCircuitList builds the circuit order from it.
                var realInputs = GetRealDigitalInputsBlocks.ToList();
                if (SupplyAndControlBlock?.ContainDigitalInputCircuits == true) realInputs.Insert(0, SupplyAndControlBlock);
                return realInputs;
            }
        }

        /// <summary>
        /// Возвращает список блоков с цепями входами.
        /// </summary>
        public IEnumerable<CzgDigitalBlock> GetDigitalInputsBlocks
        {
            get
            {
                // Real input blocks followed by the virtual input blocks, without the
                // supply-and-control block.
                return GetRealDigitalInputsBlocks.Concat(VirtualInputsBlockList);
            }
        }
        /// <summary>
        /// Возвращает список реальных блоков с цепями входами.
        /// </summary>
        public List<CzgDigitalBlock> GetRealDigitalInputsBlocks
        {
            get
            {
                // Binary-input, combined and switchgear-control blocks are concatenated as three
                // groups, each ordered by cassette index; OrderBy is stable, so blocks in the same
                // cassette keep the order set by the SortBy methods.
                return
                    ReceptCircuitBlockList.OrderBy(b => b.Cassette.Index)
                        .Concat(CombiBlockList.OrderBy(b => b.Cassette.Index))
                        .Concat(SwitchgearControlBlockList.OrderBy(b => b.Cassette.Index)).ToList();
            }
        }
        /// <summary>
        /// Возвращает список цепей входов включая каретчику и кастомные входы.
        /// </summary>
        public List<CzgDigitalBlockCircuit> GetRealDigitalInputCircuits
        {
            get
            {
                // Builds the flat list of input circuits in the same order as the blocks: control
                // block circuits first when it has inputs, then for each real block its own input
                // circuits followed by every circuit of its extended blocks.
                var digitalInputs = new List<CzgDigitalBlockCircuit>();
                var controlBlock = this.OfType<CzgSupplyAndControlBlock>().FirstOrDefault();
                if (controlBlock?.ContainDigitalInputCircuits == true)
                    digitalInputs.AddRange(controlBlock.Circuits.OfType<CzgDigitalInputBlockCircuit>());
                // Extended blocks are flattened with all their circuits, not only input circuits,
                // because they are not filtered by type here.
                digitalInputs.AddRange(GetRealDigitalInputsBlocks.SelectMany(
                    block => block.Circuits.OfType<CzgDigitalInputBlockCircuit>().Concat(
                        block.ExtendedBlocks.SelectMany(ex => ex.Circuits))));
                return digitalInputs;
            }
        }
        /// <summary>
        /// Возвращает список цепей выходов Без блоков индикации и аварийной компоновки.
        /// </summary>
        public List<CzgDigitalOutputBlockCircuit> GetRealDigitalOutputCircuits
        {
            get
            {
                // Only output circuits of the blocks from GetRealDigitalOutputsBlocks, so circuits
                // of extended blocks and of virtual output blocks are not included.
                return
                    GetRealDigitalOutputsBlocks.SelectMany(block => block.Circuits.OfType<CzgDigitalOutputBlockCircuit>()).ToList();
            }
        }
        /// <summary>
        /// Возвращает список блоков с цепями выходами.
        /// </summary>
        public List<CzgDigitalBlock> GetDigitalOutputsBlocks
        {
            get
            {
                // Gathers every digital block together with the extended blocks of every block,
                // since extended blocks are not members of the list itself; the result is a new
                // list, which lets GetBlocksWithDigitalOutputCircuits insert into it.
                var allDigitalBlocksInCzg2 = this.OfType<CzgDigitalBlock>().Concat(this.SelectMany(x => x.ExtendedBlocks)).ToList();
                // Group order: binary output and in-out blocks by cassette index,
                // switchgear-control blocks by cassette index, key blocks in list order, then
                // virtual output blocks; this order fixes the bit numbers given by
                // GetDigitalOutputCircuitBit.
                return
                    allDigitalBlocksInCzg2.
                        Where(
                            b =>
                                b.LzgBlock.BlockType == LzgBlockType2.Module_BinaryOutput ||
                                b.LzgBlock.BlockType == LzgBlockType2.Module_BinaryInOut)
                        .OrderBy(x => x.Cassette.Index)
                        .Concat(
                            allDigitalBlocksInCzg2.Where(
                                b => b.LzgBlock.BlockType == LzgBlockType2.Module_SwitchgearControl)
                                .OrderBy(b => b.Cassette.Index))
                        .Concat(
                            allDigitalBlocksInCzg2.Where(
                                b =>
                                    b.LzgBlock.BlockType == LzgBlockType2.Module_ESwitchKeys && // отфльтровать ключи
                                    (b.LzgBlock as LzgESwitchKeyBlock)?.ID != 99) // отфльтровать ключ (Внешний контроллер упраления ВВ (РУ Л100))
                        )
                        .Concat(
                            allDigitalBlocksInCzg2.Where(
                                b => b.LzgBlock.BlockType == LzgBlockType2.Module_VOutput)).ToList();
            }
        }
        /// <summary>
        /// Возвращает список реальных блоков с цепями выходами.
        /// </summary>
        public List<CzgDigitalBlock> GetRealDigitalOutputsBlocks
        {
            get
            {
                // Only blocks that are members of the list; extended blocks and virtual output
                // blocks are left out, unlike GetDigitalOutputsBlocks.
                var allDigitalBlocksInCzg2 = this.OfType<CzgDigitalBlock>().ToList();

                return
                    allDigitalBlocksInCzg2.Where(
                        b =>
                            b.LzgBlock.BlockType.In(LzgBlockType2.Module_BinaryOutput,
                                LzgBlockType2.Module_BinaryInOut))
                        .OrderBy(x => x.Cassette.Index)
                        .Concat(
                            allDigitalBlocksInCzg2.Where(
                                b => b.LzgBlock.BlockType == LzgBlockType2.Module_SwitchgearControl)
                                .OrderBy(x => x.Cassette.Index))
                        .Concat(
                            allDigitalBlocksInCzg2.Where(
                                b => 
                                    (b.LzgBlock is LzgESwitchKeyBlock eSwitchKey && eSwitchKey.ID != 99) // отфльтровать ключ (Внешний контроллер упраления ВВ (РУ Л100))
                                )).
                        ToList();
            }
        }

        /// <summary>
        /// Возвращает или задает признак сортировки блоков по адресу.
        /// </summary>
        internal bool SortingByAddress
        {
            get { return _sortingByAddress; }
            set
            {
                // Setting the same value does nothing; switching it on sorts once right away,
                // while switching it off leaves the current order as it is.
                if (_sortingByAddress == value)
                    return;
                _sortingByAddress = value;
                if (_sortingByAddress)
                    SortBlocks();
            }
        }

        /// <summary>
        /// Возвращает признак изменения параметров цепей входов и реле.
        /// </summary>
        public bool IsDigitalBlocksParamsChanged
        {
            get
            {
                // Checks recept circuits of the control, real and virtual input blocks first and
                // stops at the first changed one; only if none changed does it look at the name
                // and return-delay parameters of the relay output circuits.
                var inputsChanged = GetDigitalInputsBlocksWithControlBlock.Any(
                    input => input.Circuits.Any(circuit => (circuit as CzgReceptBlockCircuit2)?.IsChanged == true));
                if (inputsChanged)
                    return true;
                // Only relay circuits count among the output circuits; other output circuit kinds
                // are never checked for changes.
                return DigitalOutputCircuits.Where(circuit => circuit is CzgRelayBlockCircuit)
                    .Cast<CzgRelayBlockCircuit>()
                    .Any(relay => relay.Name_Param.IsChanged || relay.ReturnDt_Param.IsChanged);
            }
        }
        #endregion
        #region Конструктор
        /// <summary>
        /// Инициализирует новый экземпляр класса <see cref="CzgBlocksList2"/>.
        /// </summary>
        public CzgBlocksList2(CzgConfig2 owner)
            : base(owner)
        {
            // Each derived list is created and assigned inside the argument list, so
            // RegisterChildEntities receives the same instances the fields hold.
            RegisterChildEntities(
            _receptCircuitBlockList = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _combiBlockList = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _virtualInputsBlockList = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _digitalOutputCircuits = this.CreateCZGSimpleList<CzgDigitalOutputBlockCircuit>(),
            _blocksWithDigitalOutputCircuits = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _receptCircuits = this.CreateCZGSimpleList<CzgReceptBlockCircuit2>(),
            _switchgearControlBlockList = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _eSwtichKeyBlockList = this.CreateCZGSimpleList<CzgDigitalBlock>(),
            _eSwitchKeyLcdBlockList = this.CreateCZGSimpleList<CzgESwitchKeysBlock>(),
            _eSwitchKeyNotLcdBlockList = this.CreateCZGSimpleList<CzgESwitchKeysBlock>());

            // Read-only wrappers are made once over the live lists, so they always show the
            // current contents without being rebuilt.
            DigitalOutputCircuits = _digitalOutputCircuits.AsReadOnly();
            ReceptCircuits = _receptCircuits.AsReadOnly();
            ReceptCircuitBlockList = _receptCircuitBlockList.AsReadOnly();
            CombiBlockList = _combiBlockList.AsReadOnly();
            DigitalOutputCircuitBlockList = _blocksWithDigitalOutputCircuits.AsReadOnly();
            VirtualInputsBlockList = _virtualInputsBlockList.AsReadOnly();
            SwitchgearControlBlockList = _switchgearControlBlockList.AsReadOnly();
            ESwitchKeyBlockList = _eSwtichKeyBlockList.AsReadOnly();
            ESwitchKeysBlocksLcd = _eSwitchKeyLcdBlockList.AsReadOnly();
            ESwitchKeysBlocksNotLcd = _eSwitchKeyNotLcdBlockList.AsReadOnly();

            // Limits come from the LZG configuration at construction time; a later change to those
            // limits is not seen by this instance.
            _maxPowerAmplifiers = Owner.LZGConfig.LimitsList.MaxPowerAmplifierBlocks;
            MaxInputBlock = Owner.LZGConfig.LimitsList.MaxModuleBinaryInput;
        }
        #endregion

        #region Методы
        /// <summary>
        /// Возвращает первый свободный адрес в кассете (для блока с расширением - первый нечетный адрес пары свободных).
        /// </summary>
        public int GetFirstFreeAddressInCassette(LzgCassette cassette, LzgBlock2 lzgBlock2)
        {
            // Free addresses come from the configuration's block list in ascending order, since
            // Except keeps the order of the address range; a plain block gets the lowest one, or 0
            // when the cassette is full.
            var freeAddresses = Owner.BlockList.GetFreeAddressesInCassette(cassette).ToList();
            if (lzgBlock2 == null || lzgBlock2.AddedBlockCount <= 1)
                return freeAddresses.FirstOrDefault();

            // A block with extended blocks needs an odd address with the next even one free,
            // matching AddExtendedBlock, which puts the extension at odd plus one. Example: free
            // [2, 3, 5, 6]: 2 is even and dropped, 3 is odd but 4 is taken so it is dropped, then
            // 5 with 6 free is returned.
            while (freeAddresses.Count > 1)
            {
                var address = freeAddresses[0];
                if (address % 2 != 0 && freeAddresses[1] == address + 1)
                    return address;
                freeAddresses.Remove(address);
            }
            // 0 signals that no suitable pair was found; GetFirstCassetteWithFreeAddresses treats
            // 0 as a full cassette.
            return 0;
        }

        private LzgCassette GetFirstCassetteWithFreeAddresses(LzgBlock2 lzgBlock2)
        {
            // Walks the LZG cassettes in order and returns the first one in which
            // GetFirstFreeAddressInCassette finds a usable address for this block, or null when
            // none has room.
            return Owner.LZGConfig.CassetteList.FirstOrDefault(cassette => GetFirstFreeAddressInCassette(cassette, lzgBlock2) != 0);
        }

        private LzgCassette GetESwitchKeyCassetteWithFreeAddresses()
        {
            // Picks the first cassette whose name contains "C1"; no free-address check is made
            // here, so the address later chosen in it may be 0.
            return Owner.LZGConfig.CassetteList.FirstOrDefault(cassette => cassette.Name.Contains("C1"));
        }

        private IEnumerable<CzgDigitalBlock> GetBlocksWithDigitalOutputCircuits()
        {
            // The indication block is placed at position 0, so its circuits take the lowest output
            // bit numbers in GetDigitalOutputCircuitBit.
            var digitalOut = GetDigitalOutputsBlocks;
            if (IndicationBlock != null)
                digitalOut.Insert(0, IndicationBlock);
            return digitalOut;
        }
        /// <summary>
        /// Обновляет список цепей <see cref="ReceptCircuits"/>.
        /// </summary>
        public void UpdateReceptCircuitList(bool suppressEvents = false)
        {
            if (CzgConfig.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.0") _virtualInputsBlockList.ToList().ForEach(x => x.UpdateCircuits());
            var allDigitalInputBlocks = new List<CzgDigitalBlock>();
            // Virtual blocks are removed so they are read only once, through
            // _virtualInputsBlockList below; each real block is followed directly by its
            // CzgDigitalInputsBlock extensions, which keeps an owner's extension circuits right
            // after its own.
            BlocksWithReceptCircuits.Except(VirtualBlocks).OfType<CzgDigitalBlock>().Each(x =>
            {
                allDigitalInputBlocks.Add(x);
                var cczgb = x as CzgBlock2;
                if(cczgb != null && cczgb.ExtendedBlocks.Any())    
                    allDigitalInputBlocks.AddRange(cczgb.ExtendedBlocks.OfType<CzgDigitalInputsBlock>());
            });
            // Real input circuits come first, then the circuits of the virtual input blocks, and
            // only CzgReceptBlockCircuit2 instances are kept.
            var receptCircuits = (from block in allDigitalInputBlocks
                                  from circuit in block.Circuits
                                  select circuit).Concat(
                                      from block in _virtualInputsBlockList.OfType<CzgDigitalBlock>()
                                      from circuit in block.Circuits
                                      select circuit).OfType<CzgReceptBlockCircuit2>().ToArray();
            // SequenceEqual compares instances in order, so an unchanged list returns here without
            // raising ReceptCircuitListChanged.
            if (receptCircuits.SequenceEqual(_receptCircuits))
                return;
            _receptCircuits.Clear();
            _receptCircuits.AddRange(receptCircuits);
            // With suppressEvents set the notification is queued in _suppressedEvents and raised
            // later by RaiseSuppressedEvents.
            if (suppressEvents)
                _suppressedEvents.Add(OnReceptCircuitListChanged);
            else
                OnReceptCircuitListChanged();
        }
        /// <summary>
        /// Обновляет список цепей реактивации <see cref="ReceptCircuits"/>.
        /// </summary>
        public void UpdateESwitchKeyList(bool suppressEvents = false)
        {
            // Rebuilds the same shared circuit list from the control, real and virtual input
            // blocks but without extended blocks, with the same change check and the same
            // notification as UpdateReceptCircuitList.
            var receptCircuits = (from block in GetDigitalInputsBlocksWithControlBlock
                                  from circuit in block.Circuits
                                  select circuit).OfType<CzgReceptBlockCircuit2>().ToArray();
            if (receptCircuits.SequenceEqual(_receptCircuits))
                return;
            _receptCircuits.Clear();
            _receptCircuits.AddRange(receptCircuits);
            if (suppressEvents)
                _suppressedEvents.Add(OnReceptCircuitListChanged);
            else
                OnReceptCircuitListChanged();
        }
        /// <summary>
        /// Обновить список цепей выходов.
        /// </summary>
        private void UpdateOutputCircuitList()
        {
            // Each block is followed by its extended blocks; Distinct is needed because
            // GetDigitalOutputsBlocks already contains extended blocks, which would otherwise be
            // listed twice.
            var list =
                GetBlocksWithDigitalOutputCircuits()
                    .SelectMany(x=> new[] { x }.Concat(x.ExtendedBlocks))
                    .Distinct()
                    .ToList();
            
            // The circuit list is cleared and refilled on every call, with no check for an
            // unchanged list and no event.
            _digitalOutputCircuits.Clear();
            _digitalOutputCircuits.AddRange(list.SelectMany(block => block.Circuits.OfType<CzgDigitalOutputBlockCircuit>()));
        }
        /// <summary>
        /// Обновить список выходных блоков.
        /// </summary>
        private void UpdateOutputBlockList()
        {
            // Refills the output block list from GetBlocksWithDigitalOutputCircuits, so the
            // indication block comes first.
            _blocksWithDigitalOutputCircuits.Clear();
            _blocksWithDigitalOutputCircuits.AddRange(GetBlocksWithDigitalOutputCircuits());
        }
        /// <summary>
        /// Возвращает блоки, отсортированные по адресу в шине H, а виртуальные - за ними.
        /// </summary>
        private IEnumerable<CzgBlock2> GetBlocksSortedByAddress()
        {
            // The virtual block query is lazy and is read only when the final ToArray runs, after
            // the physical blocks have been ordered.
            var virtualBlocks = (from block in Owner.BlockList
                                 where block.IsVirtual
                                 select block);

            var rset = Owner.BlockList.Where(block => block.IsPhysical).ToList();
            // Key blocks are left out here. Blocks in the same cassette are ordered by descending
            // address and different cassettes by ascending bus address; for example in bus-1
            // cassette addresses 3 and 5, then a bus-2 block at 1, give (bus 1, 5), (bus 1, 3),
            // (bus 2, 1).
            rset = rset.Where(x => !x.IsESwitchKey).OrderBy(x => x, new StableComparer<CzgBlock2>((b1, b2) => (b1.Cassette == b2.Cassette) ? (b2.BlockAddress - b1.BlockAddress) : (b1.Cassette.BusAddress - b2.Cassette.BusAddress))).ToList();
            var indBlock = rset.OfType<CzgIndicationBlock>().FirstOrDefault();
            var controlBlock = rset.OfType<CzgSupplyAndControlBlock>().FirstOrDefault();

            // GetAppendAddBlock gives the indication block the control block's cassette and
            // address, so they tie; when the indication block comes first the control block is
            // moved to sit just before it.
            if ((indBlock != null) && (controlBlock != null) && (rset.IndexOf(indBlock) < rset.IndexOf(controlBlock)))
            {
                rset.Remove(controlBlock);
                rset.Insert(rset.IndexOf(indBlock), controlBlock);
            }

            return rset.Concat(virtualBlocks).ToArray();
        }

        /// <summary>
        /// Runs the queued notifications in the order they were added, then empties the queue;
        /// handlers must not queue new notifications while they run, since List.ForEach rejects
        /// changes to the list during the loop.
        /// </summary>
        private void RaiseSuppressedEvents()
        {
            _suppressedEvents.ForEach(item => item());
            _suppressedEvents.Clear();
        }

        /// <summary>
        /// Возвращает список блоков, отсортированных по ошибочному буфферу событий
        /// </summary>
        public List<CzgBlock2> GetBlocksOrderedByErrorBuffer()
        {
            // Only blocks whose type appears in at least one rule are kept; other blocks are
            // missing from the result.
            var blocksToSort = new List<CzgBlock2>(this.Where(x => BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.Any(rule => rule.LzgBlockType == x.BlockType)));

            // For each block the first rule with its type and either an empty cassette name or the
            // block's cassette name gives the position, and blocks are compared by that Index; if
            // a block's type only has rules for other cassettes, First throws
            // InvalidOperationException.
            blocksToSort = blocksToSort.OrderBy(b => b, new StableComparer<CzgBlock2>((b1, b2) => BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.First(x => (x.LzgBlockType == b1.BlockType) && ((string.IsNullOrEmpty(x.CassetteName)) || (x.CassetteName == b1.Cassette.Name))).Index - BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.First(x => (x.LzgBlockType == b2.BlockType) && ((string.IsNullOrEmpty(x.CassetteName)) || (x.CassetteName == b2.Cassette.Name))).Index)).ToList();
            return blocksToSort;
        }

        /// <summary>
        /// Добавляет проц блок с автоматически добавленными блоками.
        /// </summary>
        /// <param name="czgBlock"></param>
        public void AddCpuBlock(CzgCpuBlock czgBlock)
        {
            // The CPU block is added first, so the companion blocks below are placed relative to a
            // CPU already in the list.
            var lzgBlock = czgBlock.LzgBlock;
            Add(czgBlock);

            // Control, sync and indication indices are 1-based with 0 meaning none; for example
            // ControlBlockIndex 2 selects SupplyAndControlBlocks[1], and an index past the list
            // end throws ArgumentOutOfRangeException.
            if (lzgBlock.ControlBlockIndex > 0)
            {
                var lzgControlBlocks = Owner.LZGConfig.SupplyAndControlBlocks;
                int indexControlBlock = lzgBlock.ControlBlockIndex - 1;
                if (lzgControlBlocks.Count <= indexControlBlock)
                    throw new ArgumentOutOfRangeException("supplyAndControlBlocks");

                var controlBlock
                    =
                    GetAppendAddBlock(lzgControlBlocks[indexControlBlock]) as
                    CzgSupplyAndControlBlock;
                // GetAppendAddBlock returns null after showing its own error dialog, and a block
                // of another class also gives null through the cast; either case stops here with
                // an exception, leaving the CPU already added.
                if (controlBlock == null)
                    throw new NullReferenceException("controlBlock");

                Add(controlBlock);
            }
            if (lzgBlock.SyncBlockIndex > 0)
            {
                var lzgSyncBlocks = Owner.LZGConfig.SyncBlocks;
                int indexSyncBlock = lzgBlock.SyncBlockIndex - 1;

                if (lzgSyncBlocks.Count <= indexSyncBlock)
                    throw new ArgumentOutOfRangeException("syncBlocks");

                var syncBlock = GetAppendAddBlock(lzgSyncBlocks[indexSyncBlock]) as CzgSyncBlock;
                if (syncBlock == null)
                    throw new NullReferenceException("syncBlock");

                Add(syncBlock);
            }
            // #SV-NEW: Создание блока ЦПУ CpuSv - предварительно создается ЦПУ, а затем ЦПУ СВ !!!
            if (Owner.CzgVersion >= (CZGVersion)"4.5.0.7" && lzgBlock.CpuSVBlockIndex >= 0 && Owner.LZGConfig.CpuSvBlocks.Count > lzgBlock.CpuSVBlockIndex)
            {
                var lzgCpuSvBlocks = Owner.LZGConfig.CpuSvBlocks;
                int indexCpuSvBlock = lzgBlock.CpuSVBlockIndex;

                if (lzgCpuSvBlocks.Count <= indexCpuSvBlock)
                    throw new ArgumentOutOfRangeException("cpuSvBlocks");

                var cpuSvBlock = GetAppendAddBlock(lzgCpuSvBlocks[indexCpuSvBlock]) as CzgCpuSvBlock;

                if (cpuSvBlock == null)
                    throw new NullReferenceException("cpuSvBlock");

                Add(cpuSvBlock);
            }
            if (lzgBlock.BlockIndicationIndex > 0)
            {
                var lzgIndicationBlocks = Owner.LZGConfig.IndicationBlocks;
                int indexIndicationBlock = lzgBlock.BlockIndicationIndex - 1;
                if (lzgIndicationBlocks.Count <= indexIndicationBlock)
                    throw new ArgumentOutOfRangeException("indicationBlocks");

                // The indication block is placed through the configuration's block list, so the
                // single-instance and input-budget checks of GetAppendAddBlock apply to it as
                // well.
                var blockIndication
                    =
                        Owner.BlockList.GetAppendAddBlock(lzgIndicationBlocks[indexIndicationBlock]) as CzgIndicationBlock;
                if (blockIndication == null)
                    throw new NullReferenceException("blockIndication");
                Add(blockIndication);
            }
        }

        /// <summary>
        /// Добавить блок в список.
        /// </summary>
        public void Add(CzgBlock2 block)
        {
            // GetAppendAddBlock gives null once it has shown why the block cannot be added.
            if (block == null) return;
            // A physical block without a cassette is put into the first LZG cassette; First throws
            // when the configuration has no cassettes.
            if (block.IsPhysical && block.Cassette == null)
                block.Cassette = Owner.LZGConfig.CassetteList.First();

            // Обработка случая расширенного блока (ну для AI/BI)
            var svBlock = block as CzgSvBlock;
            // Extended blocks are attached before the block enters the list, so OnElementAdded
            // already sees them when it classifies the block.
            switch (block)
            {
                case CzgDigitalBlock digital:
                    {
                        // A digital block with AddedBlockCount n gets n − 1 extended blocks when
                        // BI extension is supported; for example 3 gives two extensions.
                        if (digital.LzgBlock.AddedBlockCount > 1 && Config.BlockBISupported())
                            for (int extCount = 1; extCount < digital.LzgBlock.AddedBlockCount; extCount++)
                                AddExtendedBlock(digital);
                        break;
                    }
                case CzgSensorBlock2 sensor:
                    {
                        // A sensor block with an added input or output number gets one digital
                        // extension; the added number is used directly as a zero-based index, so 2
                        // selects the third LZG input block, and inputs win when both numbers are
                        // set.
                        if ((sensor.LzgBlock.Module_BinaryInputAddedNumberBlock > 0 || sensor.LzgBlock.Module_BinaryOutputAddedNumberBlock > 0) && Config.BlockAIBISupported())
                            AddExtendedBlock(sensor, Owner.BlockList.CreateBlock(
                                sensor.LzgBlock.Module_BinaryInputAddedNumberBlock > 0
                                    ? Config.LZGConfig.DigitalInputsBlocks.OfType<LzgBlock2>()
                                        .ToArray()[
                                            sensor.LzgBlock
                                                .Module_BinaryInputAddedNumberBlock]
                                    : Config.LZGConfig.DigitalOutputsBlocks.OfType<LzgBlock2>()
                                        .ToArray()[
                                            sensor.LzgBlock
                                                .Module_BinaryOutputAddedNumberBlock]) as
                                CzgDigitalBlock);
                        break;
                    }
            }

            // The base list performs the actual insertion; the follow-up steps below only run for
            // an opened configuration (state Work).
            base.Add(block);

            // Если открыт файл конфигурации, то для input сигналов входов (sensor блоки) загрузить соответствующие блоки digital, если они не загружены.
            if (Config.ConfigState == CzgConfigState.Work)
            {
                switch (block)
                {
                    case CzgSensorBlock2 sensor:
                        // Here the input block number is 1-based and checked against the list
                        // size, so 1 selects DigitalInputsBlocks[0]; a refused companion comes
                        // back as null and Add ignores it.
                        if (sensor.LzgBlock.InputBlockNumber > 0 &&
                            sensor.LzgBlock.InputBlockNumber <= Config.LZGConfig.DigitalInputsBlocks.Count)
                            Config.BlockList.Add(
                                Config.BlockList.GetAppendAddBlock(
                                    Config.LZGConfig.DigitalInputsBlocks[sensor.LzgBlock.InputBlockNumber - 1]));
                        break;
                    case CzgDigitalProcessBlock di:
                        {
                            if (di.LzgBlock == null)
                                break;
                            // Power amplifiers are added only when none exists yet, so reloading a
                            // digital process block does not duplicate them.
                            if (Config.BlockList.PowerAmplifierBlock.Any())
                                break;
                            var dspStatesCount = Config.DspStates.Count;
                            // A PowerBlockIndex of 0 or 1 both select LZG power amplifier 0
                            // through Math.Max; larger values select index − 1.
                            var pwrAmplifirBlockIndex = Math.Max(di.LzgBlock.PowerBlockIndex, 1) - 1;

                            if (Config.LZGConfig.PowerAmplifierBlocksList.Count > pwrAmplifirBlockIndex)
                                Enumerable.Range(1, 2).Each(x =>
                                {
                                    Config.BlockList.Add(
                                        Config.BlockList.GetAppendAddBlock(
                                            Config.LZGConfig.PowerAmplifierBlocksList[pwrAmplifirBlockIndex]));
                                    foreach (var signal in Config.LZGConfig.PowerAmpliferSignalList)
                                        Config.DspStates.Add(new CzgDspStateSignal(signal, x) { Id = ++dspStatesCount });
                                });
                            break;
                        }
                    case CzgWaveFaultCalcBlock di:
                        {
                            var twflBlock = di.LzgBlock;
                            if (twflBlock == null) break;
                            // Input and output block numbers are 1-based; unlike the sensor case
                            // there is no upper bound check before indexing the LZG lists.
                            if (twflBlock.InputBlockNumber > 0)
                            {
                                var inputBlock =
                                    Config.BlockList.GetAppendAddBlock(
                                        Config.LZGConfig.DigitalInputsBlocks[twflBlock.InputBlockNumber - 1]);
                                Config.BlockList.Add(inputBlock);
                                di.InputBlock = inputBlock as CzgDigitalInputsBlock;
                            }
                            if (twflBlock.OutputBlockNumber > 0)
                            {
                                var outputBlock =
                                    Config.BlockList.GetAppendAddBlock(
                                        Config.LZGConfig.DigitalOutputsBlocks[twflBlock.OutputBlockNumber - 1]);
                                Config.BlockList.Add(outputBlock);
                                di.OutputBlock = outputBlock as CzgDigitalOutputsBlock;
                            }
                            // For a wave fault client every line's RPV and VFL selections are
                            // cleared together, since the new blocks change the signals they can
                            // refer to.
                            if (Config.Client.IsWaveFault)
                                Config.WaveFaultLocationParameters.ParametersLines.Each(l =>
                                    l.SignalRPVSelectItemImos =
                                    l.StartVFLSelectItemImos =
                                        null);

                            // Resets the wave fault input and output circuits and queues an update
                            // of the recept circuit list before the block updates its own recept
                            // circuits.
                            Config.BlockList.SortReceptCircuitsBlocks();

                            di.UpdateReceptCircuits();
                            break;
                        }
                }
            }

            // The SV block's events are re-raised through this list's events, so listeners
            // subscribe once here instead of on each SV block.
            if (svBlock != null)
            {
                svBlock.ExternalReferenceRemovedHandler += OnExternalReferenceRemovedHandler;
                svBlock.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;
                svBlock.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;
                svBlock.ExternalReferenceParameterChanged += OnExternalReferenceParameterChanged;

                svBlock.AsduRemovedHandler += OnAsduRemovedHandler;
            }
            // Raised last, so companion blocks added above have already raised their own
            // BlockAdded before this block's.
            OnBlockAdded(block);
        }

        /// <summary>
        /// Добавить расширенный блок.
        /// </summary>
        /// <param name="block">Блок.</param>
        public void AddExtendedBlock(CzgBlock2 block)
        {
            if (block == null)
                return;
            // The extension is a second block of the same LZG type, created as placed by the user;
            // a null block does nothing.
            AddExtendedBlock(block, Owner.BlockList.CreateBlock(block.LzgBlock, true) as CzgDigitalBlock);
        }

        /// <summary>
        /// Добавить расширенный блок.
        /// </summary>
        /// <param name="block">Блок AI.</param>
        /// <param name="lzgSensor">Конфигурация блока.</param>
        public void AddExtendedBlock(CzgSensorBlock2 block, LzgSensor2 lzgSensor)
        {
            // LZG choice: a positive added input number picks that input block (zero-based),
            // otherwise a negative added output number reuses the sensor's own LZG, otherwise the
            // added output number picks an output block; a null block or a non-digital result adds
            // nothing.
            var extendedBlock = block?.Owner.Owner.BlockList.CreateBlock(
                lzgSensor.Module_BinaryInputAddedNumberBlock > 0
                    ? block.Owner.Owner.LZGConfig.DigitalInputsBlocks.OfType<LzgBlock2>()
                        .ToArray()[
                            lzgSensor.Module_BinaryInputAddedNumberBlock]
                    : lzgSensor.Module_BinaryOutputAddedNumberBlock < 0
                        ? lzgSensor
                        : block.Owner.Owner.LZGConfig.DigitalOutputsBlocks.OfType<LzgBlock2>()
                            .ToArray()[
                                lzgSensor
                                    .Module_BinaryOutputAddedNumberBlock]) as
                CzgDigitalBlock;
            if (extendedBlock == null)
                return;
            extendedBlock.OwnerBlock = block;

            AddExtendedBlock(block, extendedBlock);
        }

        /// <summary>
        /// Добавить расширенный блок.
        /// </summary>
        /// <param name="block">Блок.</param>
        /// <param name="extendedBlock">Созданный блок.</param>
        public void AddExtendedBlock(CzgBlock2 block, CzgDigitalBlock extendedBlock)
        {
            // Tries the suffixes 1 up to AddedBlockCount and takes the first name not yet used; if
            // all are taken the last candidate is kept, so a duplicate name is possible.
            string extendedBlockName = String.Empty;
            for (int i = 1; i <= block.LzgBlock.AddedBlockCount; i++)
            {
                extendedBlockName = block.Name + "_" + Features.NamePostfixExtendedBlock + i;
                if (!Owner.BlockList.Any(x => x.Name.Equals(extendedBlockName)))
                {
                    break;
                }
            }
            extendedBlock.Cassette = block.Cassette;
            // The extension takes the partner address of the pair: an even address gives address −
            // 1 and an odd one gives address + 1, so 5 gives 6 and 6 gives 5.
            extendedBlock.BlockAddress = block.BlockAddress + (block.BlockAddress % 2 == 0 ? -1 : +1);
            extendedBlock.Name = extendedBlockName;
            // The extension is owned by the list and its parent but is only stored in the parent's
            // ExtendedBlocks, not in the list itself; GetFreeAddressesInCassette still counts its
            // address as taken.
            extendedBlock.Owner = Owner.BlockList;
            extendedBlock.OwnerBlock = block;
            block.ExtendedBlocks.Add(extendedBlock);
        }

        /// <summary>
        /// Добавить блок в список.
        /// </summary>
        public CzgBlock2 Add(LzgBlock2 lzgBlock)
        {
            // A module gets its name (its section in the CZG file), cassette, address and circuits
            // as the configurator adds it; virtual blocks are named by their callers.
            var block = lzgBlock.IsPhysical ? GetAppendAddBlock(lzgBlock) : CreateBlock(lzgBlock);
            // A refused physical block is null here, Add ignores it, and the null is returned to
            // the caller.
            Add(block);
            return block;
        }

        /// <summary>
        /// Добавить блок виртуальных входов.
        /// </summary>
        public CzgBlock2 AddVInputGOOSEBlock()
        {
            // Looks up the LZG virtual input block named "VInput_GOOSE"; when it is missing
            // nothing is added and null is returned.
            var lzgBlock = Owner.LZGConfig.BlockList.FirstOrDefault(x => x.Name == "VInput_GOOSE") as LzgVirtualInputsBlock;
            CzgBlock2 block = null;
            if (lzgBlock != null)
            {
                block = Owner.BlockList.Add(lzgBlock);
                // Names the block "V" followed by the smallest positive number no block uses yet;
                // for example with V1 and V3 present the new block becomes V2.
                block.Name = "V" +
                             Enumerable.Range(1, int.MaxValue)
                                 .FirstOrDefault(
                                     x =>
                                         Owner.BlockList.All(
                                             b => b.Name != "V" + x.ToString(CultureInfo.CurrentCulture))).ToString(CultureInfo.CurrentCulture);

            }
            return block;
        }

        public CzgBlock2 GetVInputBlock()
        {
            // Returns the existing "VInput" block when present; otherwise creates one with a
            // circuit count of 0 but does not add it, so the caller has to add it to the list.
            var block = Owner.BlockList.FirstOrDefault(b => b.LzgName == "VInput");
            if (block != null) return block;
            var lzgBlock = Owner.LZGConfig.BlockList.FirstOrDefault(x => x.Name == "VInput") as LzgVirtualInputsBlock;
            CzgBlock2 czgBlock = null;
            if (lzgBlock == null) return czgBlock;
            // Created directly through CreateBlock, so none of the placement or limit checks of
            // GetAppendAddBlock run for this block.
            czgBlock = Owner.BlockList.CreateBlock(lzgBlock, false, 0);
            czgBlock.Name = "V" +
                            Enumerable.Range(1, int.MaxValue)
                                .FirstOrDefault(
                                    x =>
                                        Owner.BlockList.All(
                                            b => b.Name != "V" + x.ToString(CultureInfo.CurrentCulture)));
            return czgBlock;
        }

        /// <summary>
        /// Добавить блоки виртуальных входов.
        /// </summary>
        public CzgBlock2 AddVAnalogInputGOOSEBlock()
        {
            // Same pattern as AddVInputGOOSEBlock for the virtual analog input LZG block; null
            // when that LZG block is absent.
            var lzgBlock = Owner.LZGConfig.BlockList.FirstOrDefault(x => x.Name == "VAnalogInput_GOOSE") as LzgVirtualAnalogInputBlock;
            CzgBlock2 block = null;
            if (lzgBlock != null)
            {
                block = Owner.BlockList.Add(lzgBlock);
                block.Name = "V" +
                             Enumerable.Range(1, int.MaxValue)
                                 .FirstOrDefault(
                                     x =>
                                         Owner.BlockList.All(
                                             b => b.Name != "V" + x.ToString(CultureInfo.CurrentCulture)));
            }
            return block;
        }
        /// <summary>
        /// Возвращает блок по его конфигурации(<see cref="LzgBlock2"/>).
        /// </summary>
        /// <param name="lzgBlock">Конфигурация(<see cref="LzgBlock2"/>) блока.</param>
        /// <returns>Блок.</returns>
        public CzgBlock2 GetAppendAddBlock(LzgBlock2 lzgBlock)
        {
            // Returns null without any dialog when there is no LZG block or no owning block list;
            // every later refusal shows an error dialog before returning null.
            if (lzgBlock == null || Owner?.BlockList == null)
                return null;

            var czgConfig = this.Owner;
            var czgBlock = Owner.BlockList.CreateBlock(lzgBlock, true);

            if (czgBlock.IsPhysical)
            {
                // Key blocks go to the cassette whose name contains "C1", all other physical
                // blocks to the first cassette with room; the address is then the first free one,
                // or the first odd address of a free pair.
                var cassette = czgBlock.IsESwitchKey ? GetESwitchKeyCassetteWithFreeAddresses() : GetFirstCassetteWithFreeAddresses(lzgBlock);
                if (cassette == null)
                {
                    Melrevio.Common.Common.ShowError(string.Format(Properties.Resources.BlocksView2_ErrorAddBlock, Properties.Resources.FreeAddressNotExists),
                        Properties.Resources.BlocksView2_AddBlock_Добавление_блока,
                        MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                czgBlock.Cassette = cassette;
                czgBlock.BlockAddress = GetFirstFreeAddressInCassette(cassette, lzgBlock);
            }

            // These types may occur only once: a second block of any of them is refused with the
            // limit 1 in the message.
            if (lzgBlock.BlockType.In(LzgBlockType2.Module_Control, LzgBlockType2.Module_CPU, LzgBlockType2.Module_Indication, LzgBlockType2.Module_Sync, LzgBlockType2.Module_LinearFilter, LzgBlockType2.Module_CPU_Twfl, LzgBlockType2.Module_Transceiver, LzgBlockType2.Module_DigitalProcessUnit, LzgBlockType2.Module_DigitalInterfaceUnit) &&
                czgConfig.BlockList.Any(item => item.BlockType == lzgBlock.BlockType))
            {
                Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddOnlyOneBlock, 1)),
                    Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            var newSvBlock = lzgBlock as LzgSensorSmv2;
            // SMV input blocks: from the configured SV version only software-compatible ones are
            // accepted; any existing non-compatible block refuses every further SMV block, and
            // four compatible blocks are the most allowed, so a fifth is refused.
            if (newSvBlock != null && lzgBlock.BlockType.In(LzgBlockType2.Module_SmvInput))
            {
                if (czgConfig.CzgVersion >= (CZGVersion)CzgFeaturesSv.CzgVersionCpSv && !newSvBlock.IsSoftwareCompatibility)
                {
                    Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, Properties.Resources.BlocksView2_ErrorVersionAddBlock),
                        Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                var lzgSvBlocks =
                    czgConfig.BlockList.Where(svBlockCzg => svBlockCzg.BlockType == newSvBlock.BlockType)
                        .Select(czgSv => czgSv.LzgBlock)
                        .OfType<LzgSensorSmv2>()
                        .ToArray();
                if (lzgSvBlocks.Count(item => !item.IsSoftwareCompatibility) >= 1)
                {
                    Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddOnlyOneBlock, 1)),
                        Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
                if (lzgSvBlocks.Count(item => item.IsSoftwareCompatibility) >= 4)
                {
                    Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddOnlyOneBlock, 4)),
                        Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            
            // A transceiver block and a block flagged IsUpaskBlock cannot both be present;
            // whichever is added second is refused.
            if (czgConfig.BlockList.Any(item => item.LzgBlock.BlockType == LzgBlockType2.Module_Transceiver) && czgBlock.IsUpaskBlock
                || czgConfig.BlockList.Any(item => item.IsUpaskBlock) && czgBlock.LzgBlock.BlockType == LzgBlockType2.Module_Transceiver)
            {
                Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddOnlyOneBlock, 1)),
                    Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            if (lzgBlock.BlockType == LzgBlockType2.Module_PowerAmplifier)
            {
                // Refused when the count of power amplifier blocks has reached the limit read in
                // the constructor.
                if (czgConfig.BlockList.Count(item => item.BlockType == lzgBlock.BlockType) >= _maxPowerAmplifiers)
                {
                    Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddOnlyOneBlock, _maxPowerAmplifiers)),
                       Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                    return null;
                }
            }
            // Проверить возможность добавления блока индикации
            var blockIndicatio = czgBlock as CzgIndicationBlock; 
            // A new block counts as one input block when it has input circuits; an indication
            // block with an operational key instead counts as ceil(keys / 16) virtual blocks, for
            // example 20 keys give ceil(1.25) = 2.
            int iCountNewBlocks = czgBlock.ContainsDigitalInputCircuits ? 1 : 0;
            if(blockIndicatio != null && blockIndicatio.LzgBlock.OperationalKey != 0)
            {
                // OperationalKey is 1-based; a key past the list end leaves the count from the
                // line above unchanged.
                var opKeyViirtualBlock = czgConfig.LZGConfig.OperationalKeysList.Count > blockIndicatio.LzgBlock.OperationalKey - 1
                                     ? czgConfig.LZGConfig.OperationalKeysList[blockIndicatio.LzgBlock.OperationalKey - 1]
                                     : null;
                if (opKeyViirtualBlock != null)
                    iCountNewBlocks = (int)Math.Ceiling((double)(opKeyViirtualBlock.Count / 16.0));
            }           
            // Refused when existing input blocks plus the new ones exceed MaxInputBlock; for
            // example with a limit of 8, seven existing and two new give 9 and are refused.
            if (czgConfig.BlockList.Count(x => x.ContainsDigitalInputCircuits) + iCountNewBlocks > MaxInputBlock)
            {
                Melrevio.Common.Common.ShowError(string.Format(CultureInfo.CurrentCulture, Properties.Resources.BlocksView2_ErrorAddBlock, string.Format(Properties.Resources.BlocksView2_AddBlock_ErrorCountOfBlocks_ReceptCircuits, MaxInputBlock)),
                   Properties.Resources.BlocksView2_AddBlock_Добавление_блока, MessageBoxButtons.OK, MessageBoxIcon.Error);
                return null;
            }
            var dsp = czgBlock as CzgESwitchKeysBlock;
            
            // Only one Y114/115X key block may exist in the configuration.
            if (dsp != null && dsp.IsY114Or115X)
            {
                if (czgConfig.BlockList.OfType<CzgESwitchKeysBlock>().Any(x=>x.IsY114Or115X))
                {
                    Melrevio.Common.Common.ShowError(Properties.Resources.BlockView2_ESwitchKey_NotAddedMoreOneBlockY114_115X);
                    return null;
                }
            }

            // A key block other than ID 99 is refused once there are already two blocks in
            // ESwitchKeysBlocksNotLcd, since the check is a count greater than 1.
            if (czgBlock is CzgESwitchKeysBlock && (czgBlock.LzgBlock as LzgESwitchKeyBlock)?.ID != 99 &&
                czgConfig.BlockList.ESwitchKeysBlocksNotLcd?.Count > 1)
            {
                Melrevio.Common.Common.ShowError(Properties.Resources.BlockView2_ESwitchKey_ConfigNotContieneMoreTwoECK);
                return null;
            }

            // Physical blocks are named "E" plus a number and virtual ones "V" plus a number; only
            // the part before the first underscore of each existing name is compared, so an
            // extension named from "E3" still reserves "E3".
            string letter = lzgBlock.IsVirtual ? "V" : "E";
            var name = letter;
            var names = czgConfig.BlockList.Select(item =>
            {
                if (item.Name != null)
                {
                    var parsedName = item.Name.Split(new[] {"_"}, StringSplitOptions.RemoveEmptyEntries);
                    if (parsedName.Length > 0)
                        return parsedName[0];
                }
                return item.Name;
            }).ToList();
            // Takes the smallest unused number; for example with E1, E2 and E2_ extensions present
            // the new block is named E3.
            foreach (var i in Enumerable.Range(1, Int32.MaxValue - 1))
            {
                name = letter + i.ToString(CultureInfo.CurrentCulture);
                if (!names.Contains(name))
                {
                    break;
                }
            }
            czgBlock.Name = name;

            switch (czgBlock.BlockType)
            {
                case LzgBlockType2.Module_Indication:
                    var blockIndiation = (CzgIndicationBlock)czgBlock;
                    // The first indication circuits take the names of the service signals, one per
                    // signal as far as the circuits reach.
                    for (int i = 0; i < czgConfig.LZGConfig.ServiceSignalList.Count; i++)
                        if (i < blockIndiation.Circuits.Count)
                            blockIndiation.Circuits[i].Name = czgConfig.LZGConfig.ServiceSignalList[i].Name;
                    // Circuits 16 to 23 are named "1" to "8" when the block has that many
                    // circuits.
                    for (int i = 0; i < 8; i++)
                        if (16 + i < blockIndiation.Circuits.Count)
                            blockIndiation.Circuits[16 + i].Name = (i + 1).ToString(CultureInfo.CurrentCulture);
                    // The indication block shares the control block's cassette and address, which
                    // GetBlocksSortedByAddress then resolves by placing the control block first.
                    var supplyAndControlBlock = czgConfig.BlockList.SupplyAndControlBlock;
                    if (supplyAndControlBlock != null)
                    {
                        blockIndiation.Cassette = supplyAndControlBlock.Cassette;
                        blockIndiation.BlockAddress = supplyAndControlBlock.BlockAddress;
                    }
                    break;

                case LzgBlockType2.Module_Control:
                    // A control block is placed on the CPU's cassette and address only when the
                    // CPU declares a control block, and indication blocks are then moved onto the
                    // control block's slot.
                    var cpuBlock = czgConfig.BlockList.CpuBlock;
                    if (cpuBlock != null && cpuBlock.HasControlBlock)
                    {
                        czgBlock.Cassette = cpuBlock.Cassette;
                        czgBlock.BlockAddress = cpuBlock.BlockAddress;
                    }

                    foreach (var item in czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Indication))
                    {
                        item.Cassette = czgBlock.Cassette;
                        item.BlockAddress = czgBlock.BlockAddress;
                    }
                    var controlBlock = (CzgSupplyAndControlBlock)czgBlock;
                    int controlBlockCircuitIndex = 0;
                    // Default names are applied when the block has no input circuits, when its LZG
                    // name is "П2871", or when its name starts with "PS" from version 4.5.1.1.
                    if (!(controlBlock.ContainDigitalInputCircuits && controlBlock.LzgBlock.Name != "П2871") ||
                        (controlBlock.LzgBlock.Name.StartsWith("PS") && czgConfig.CzgVersion >= (CZGVersion)"4.5.1.1")
                        )
                    {
                        // Without input circuits five default names are used, with input circuits
                        // four; non-relay circuits take them in order and any further circuits get
                        // an empty name.
                        string[] czgCircuitsDefaultNames =
                            (!controlBlock.ContainDigitalInputCircuits
                                ? new[]
                                {
                                    Properties.Resources.BlocksView2_AddBlock_Ready, Properties.Resources.BlocksView2_AddBlock_Work, Properties.Resources.BlocksView2_AddBlock_Output,
                                    Properties.Resources.BlocksView2_AddBlock_Call, Properties.Resources.BlocksView2_AddBlock_Reset
                                }
                                : new[]
                                {
                                    Properties.Resources.BlocksView2_AddBlock_Call, Properties.Resources.BlocksView2_AddBlock_Reset,
                                    Properties.Resources.BlocksView2_AddBlock_Work, Properties.Resources.BlocksView2_AddBlock_Output
                                });

                        foreach (var circuit in controlBlock.Circuits.Where(x => !x.Relay))
                            circuit.Name = (controlBlockCircuitIndex < czgCircuitsDefaultNames.Length)
                                ? czgCircuitsDefaultNames[controlBlockCircuitIndex++]
                                : string.Empty;
                    }
                    // Only the first relay circuit is named as the test relay; other relay
                    // circuits keep their names.
                    var relay = controlBlock.Circuits.FirstOrDefault(x => x.Relay);
                    if (relay != null) relay.Name = Properties.Resources.BlocksView2_AddBlock_TestRelay;
                    break;

                case LzgBlockType2.Module_Connecting:
                    // A connecting block is placed on the CPU's cassette and address whenever a
                    // CPU exists.
                    var cpuBlock2 = czgConfig.BlockList.CpuBlock;
                    if (cpuBlock2 != null)
                    {
                        czgBlock.Cassette = cpuBlock2.Cassette;
                        czgBlock.BlockAddress = cpuBlock2.BlockAddress;
                    }
                    break;

                case LzgBlockType2.Module_CPU:
                    // Connecting blocks already present are moved onto the new CPU's slot.
                    foreach (var item in czgConfig.BlockList.GetBlocksOfType(LzgBlockType2.Module_Connecting))
                    {
                        item.Cassette = czgBlock.Cassette;
                        item.BlockAddress = czgBlock.BlockAddress;
                    }
                    czgConfig.Soft.SynchSrcHardware = czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(
                        source => !source.SourceFlag && czgConfig.Soft.CheckAvailabilitySyncSource(source, (CzgCpuBlock)czgBlock));
                    // This assignment replaces the one above: with a sync interface not limited to
                    // the wave fault block, the first unflagged source available for this CPU is
                    // taken; otherwise the first source whose bit (1 << Index) is set in the wave
                    // fault block's SyncSourceMask, and with no wave fault block the null mask
                    // compares as not zero, so the first source is taken.
                    czgConfig.Soft.SynchSrcHardware = czgConfig.InterfaceList.SyncInterface?.IsOnlyWaveFaultBlock == false ? czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(
                        source => !source.SourceFlag && czgConfig.Soft.CheckAvailabilitySyncSource(source, (CzgCpuBlock)czgBlock)) : czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(source => (czgConfig.BlockList.WaveFaultBlock?.LzgBlock?.SyncSourceMask & (1 << source.Index)) != 0);
                    break;

                case LzgBlockType2.Module_Sync:
                    var cpuBlock3 = czgConfig.BlockList.CpuBlock;
                    // The sync block is co-located with the CPU only when the CPU declares a sync
                    // block.
                    if (cpuBlock3 != null && cpuBlock3.HasSyncBlock)
                    {
                        czgBlock.Cassette = cpuBlock3.Cassette;
                        czgBlock.BlockAddress = cpuBlock3.BlockAddress;
                    }

                    var sources = czgConfig.LZGConfig.SyncSourceList.Where(
                        source => source.SourceFlag && czgConfig.Soft.CheckAvailabilitySyncSource(source)).ToArray();

                    var czgBlock2 = czgBlock as CzgSyncBlock;
                    // When the new sync block has sync enabled and a flagged source is available,
                    // hardware time sync in the software settings is turned off; otherwise the
                    // block's own sync is turned off.
                    if (czgBlock2 != null && czgBlock2.IsSyncEnabled && sources.Any())
                        czgConfig.Soft.HardTimeSyncSettings.SyncEnabled = false;
                    else
                        if (czgBlock2 != null)
                        czgBlock2.IsSyncEnabled = false;

                    // The IRIG-B source becomes the first flagged available source, or null when
                    // there is none.
                    czgConfig.Soft.SynchSrcIRIGB = sources.FirstOrDefault();
                    break;

                                    case LzgBlockType2.Module_CPU_Twfl:
                                        if (czgBlock is CzgWaveFaultCalcBlock wfBlock)
                                        {                                            
                                            czgBlock.Cassette = wfBlock.Cassette;                                                                
                                        }
                                        // The hardware sync source becomes the first unflagged
                                        // source available for this wave fault block.
                                        czgConfig.Soft.SynchSrcHardware = czgConfig.LZGConfig.SyncSourceList.FirstOrDefault(source => !source.SourceFlag && czgConfig.Soft.CheckAvailabilitySyncSource(source, null, (CzgWaveFaultCalcBlock)czgBlock));
                                        break;
                                        case LzgBlockType2.Module_ESwitchKeys:
                                        if (czgBlock is CzgESwitchKeysBlock lcdBlock)
                                        {
                                        // A key block with ID 99 is returned here without the
                                        // renumbering below.
                                        if (lcdBlock.LzgBlock is LzgESwitchKeyBlock l && l.ID == 99)
                                        {
                                            return czgBlock;
                                        }
                                        // The new block is not yet in the list, so this counts
                                        // only Y114/115X blocks already present; the steps below
                                        // run only for the first such block.
                                        var count = czgConfig.BlockList.Count(x => x is CzgESwitchKeysBlock b && b.IsY114Or115X);
                                        if (count==0 && lcdBlock.IsY114Or115X)
                                        {
                                            var firstEckBlock = czgConfig.BlockList.ESwitchKeysBlocksNotLcd?.FirstOrDefault();
                                            if (firstEckBlock != null)
                                            {
                                                var allFs =
                                                    czgConfig.Matrix.ImosList.Select(x => x.FSAddress).ToList();
                                                // Finds the matrix row whose FS address equals the
                                                // IMOS address of the first button of the existing
                                                // key block; -1 when none matches, which skips the
                                                // loop below.
                                                var firstIndexEck =
                                                    allFs.IndexOf(firstEckBlock.Section.FirstOrDefault()
                                                        ?.ESwitchKeysButton.FirstOrDefault()?.Buttons
                                                        .FirstOrDefault()?.ImosAddress);
                                                // For each button of the existing key block the text
                                                // before the first '.' of the first button's IMOS
                                                // address (3 characters when there is none) is
                                                // replaced by "RC2", one row after another from the
                                                // found index, as one batch change.
                                                czgConfig.Matrix.BegindEndBathchChangingAction(() =>
                                                {
                                                    var btns = firstEckBlock.GetButtons(true, true);
                                                    for (int i = 0; i < btns.Count && firstIndexEck != -1; i++)
                                                    {
                                                        czgConfig.Matrix.ImosList[firstIndexEck + i].FSAddress = czgConfig.Matrix.ImosList[firstIndexEck + i].FSAddress
                                                            .Remove(0,btns.FirstOrDefault()?.ImosAddress.IndexOf('.')??3)
                                                            .Insert(0,"RC2");
                                                    }
                                                });
                                            }

                                            var secondEckBlock = czgConfig.BlockList.ESwitchKeysBlocksNotLcd?.FirstOrDefault();
                                            if (secondEckBlock != null)
                                            {
                                                // The new block takes console address 1 and the
                                                // existing non-LCD key block takes 2; SortBlocks
                                                // orders key blocks by these addresses.
                                                lcdBlock.ConsoleAddress = 1;
                                                secondEckBlock.ConsoleAddress = 2;
                                            }
                                        }                                                                    
                                    }
                                    break;
                case LzgBlockType2.Module_SmvInput:
                    // A software-compatible SMV block selects the last unflagged source available
                    // for it as the hardware sync source.
                    if (newSvBlock?.IsSoftwareCompatibility == true)
                        czgConfig.Soft.SynchSrcHardware =
                            czgConfig.LZGConfig.SyncSourceList.LastOrDefault(
                                source => !source.SourceFlag && czgConfig.Soft.CheckAvailabilitySyncSource(source, null, null, (CzgSvBlock)czgBlock));
                    break;
            }

            return czgBlock;
        }

        /// <summary>
        /// Creates the virtual input blocks for an indication block's operational keys, fills the
        /// electronic key list from their circuits, and binds indication LEDs to matrix rows;
        /// nothing happens when the key info or the "VInput_OpKeys" LZG block is missing.
        /// </summary>
        public void AddingVirtualBlockWithEck(CzgIndicationBlock block)
        {
            CzgConfig2 config = Owner;
            var opKeysBlock = config.LZGConfig.BlockList.FirstOrDefault(x => x.Name == "VInput_OpKeys");
            var vBlockInfo = config.LZGConfig.OperationalKeysList.Count > block.LzgBlock.OperationalKey - 1
                ? config.LZGConfig.OperationalKeysList[block.LzgBlock.OperationalKey - 1]
                : null;

            if (vBlockInfo != null && opKeysBlock != null)
            {
                // One virtual block per 16 keys is requested; for example 20 keys give two blocks
                // with 32 circuits, and a refused block is skipped.
                var viBlocks = new List<CzgVirtualInputsBlock>();
                ((int)Math.Ceiling((double)(vBlockInfo.Count / 16.0))).Times(() =>
                {
                    var block2 = GetAppendAddBlock(opKeysBlock) as CzgVirtualInputsBlock;
                    if (block2 == null)
                        return;

                    block2.IsForIndicationBlock = true;
                    config.BlockList.Add(block2);
                    viBlocks.Add(block2);
                });

                if (config.CzgVersion >= (CZGVersion)"4.5.0.7" && viBlocks.Any())
                {
                    config.ElectronicKeysSettings.ElectronicKeyList.RemoveAll();
                    config.ElectronicKeysSettings.ElectronicKeyList.AddRange(
                        (from c in (from b in viBlocks from c in b.Circuits select c)
                            let rc = c as CzgReceptBlockCircuit2
                            select new ElectronicKey(rc)).ToList().GetRange(0, vBlockInfo.Count));
                    config.ElectronicKeysSettings.ElectronicKeyList.AcceptChanges();
                }

                // Lazy query over all "VInput_OpKeys" blocks; it is read again for each matrix row
                // tested below.
                var newOpKeysBlocks = config.BlockList.Where(x => x.LzgName.Equals("VInput_OpKeys")).Select(x => x as CzgVirtualInputsBlock);

                var tires = config.Matrix.ImosList.Where(item =>
                {
                    var rvalue = item.DiscreteSignal as CzgReceptCircuitDiscreteSignal;
                    return rvalue != null && newOpKeysBlocks.Contains(rvalue.ReceptCircuit.Owner);
                });

                // The lowest matrix row index whose signal comes from a recept circuit of those
                // blocks marks where the key rows start; 0 when none exists.
                var indexFirstVirtualBlnk = tires.Any()
                    ? tires.Min(x => x.Index)
                    : 0;

                var vInputBlockIndex = 0;
                var matrix = config.Matrix;
                // In ECK1 control mode on 4511/5003 configurations the first LED is bound to
                // matrix row 9 and the key loop starts at key 1 instead of 0.
                var virtualSwitchGearControl = config.Is4511Or5003 && config.ControlModeSource.ControlMode == CzgControlSourceMode.ECK1;

                var additionalIndex = virtualSwitchGearControl ? 1 : 0;

                var blockColums = block.LzgBlock.Columns;
                // The LED index starts after the LEDs of all columns before the key column (Column
                // is 1-based); for example columns of 8, 8 and 4 LEDs with Column 3 give 16.
                for (int i = 0; i < Math.Min(vBlockInfo.Column, blockColums.Count) - 1; i++)
                    vInputBlockIndex += blockColums[i].LedsCount;

                block.Circuits[vInputBlockIndex].SignalSettingChangeEnabled = false;
                var imoshaDeviceChannelString= matrix[9]?.GetBlockMatrixValues(block);
                if (virtualSwitchGearControl && imoshaDeviceChannelString != null)
                    imoshaDeviceChannelString[vInputBlockIndex] = true;
                
                // A service flag on the indication block switches control to button mode and
                // requires authorization.
                if (block.LzgBlock.IsServiceFlagExists)
                {
                    config.ControlModeSource.ControlMode = CzgControlSourceMode.Button;
                    config.ControlModeSource.ShouldAuthorizationRequired = true;
                }
                    

                vInputBlockIndex += additionalIndex;
                // Each further key locks its LED's signal setting and marks that LED in the matrix
                // row at the first key row plus the key number, while the LED index moves on by
                // one per key.
                for (int i = additionalIndex; i < vBlockInfo.Count; i++)
                {
                    block.Circuits[vInputBlockIndex].SignalSettingChangeEnabled = false;
                    imoshaDeviceChannelString = matrix[indexFirstVirtualBlnk + i]?.GetBlockMatrixValues(block);
                    if (config.Matrix.Count > (indexFirstVirtualBlnk + i) && imoshaDeviceChannelString != null)
                        config.Matrix[indexFirstVirtualBlnk + i].GetBlockMatrixValues(block)[vInputBlockIndex] = true;
                    vInputBlockIndex++;
                }

                if (block.LzgBlock.IsServiceFlagExists && config.Is4511Or5003)
                {
                    // The LEDs of the column after the key column are locked for editing before
                    // the control-state rows are bound.
                    for (int i = vInputBlockIndex; i < vInputBlockIndex + blockColums[vBlockInfo.Column].LedsCount; i++)
                        block.Circuits[i].SignalSettingChangeEnabled = false;

                    // Rows are found by their localized names and default to -1 when missing; the
                    // checks against 0 below also skip a row at index 0.
                    var localControl = Config.Matrix.ImosList.FirstOrDefault(item => item.Name == Melrevio.Common.Properties.Resources.LocalControl)?.Index ?? -1;
                    var remoteControl = Config.Matrix.ImosList.FirstOrDefault(item => item.Name == Melrevio.Common.Properties.Resources.RemoteControl)?.Index ?? -1;
                    var work = Config.Matrix.ImosList.FirstOrDefault(item => item.Name == Melrevio.Common.Properties.Resources.TerminalStates_Work)?.Index ?? -1;
                    var test = Config.Matrix.ImosList.FirstOrDefault(item => item.Name == Melrevio.Common.Properties.Resources.TerminalStatesTest)?.Index ?? -1;
                    var output = Config.Matrix.ImosList.FirstOrDefault(item => item.Name == Melrevio.Common.Properties.Resources.TerminalStatesOut)?.Index ?? -1;

                    // Local, remote and work LEDs are set to green; each bound row moves the LED
                    // index on, while the test row is marked without moving it.
                    block.Circuits[vInputBlockIndex].LedColor =
                        IndicationBlockLedColor.Green;

                    imoshaDeviceChannelString = matrix[localControl]?.GetBlockMatrixValues(block);
                    if (localControl > 0 && imoshaDeviceChannelString != null)
                        imoshaDeviceChannelString[vInputBlockIndex++] = true;

                    block.Circuits[vInputBlockIndex].LedColor = IndicationBlockLedColor.Green;

                    imoshaDeviceChannelString = matrix[remoteControl]?.GetBlockMatrixValues(block);
                    if (remoteControl > 0 && imoshaDeviceChannelString != null)
                        imoshaDeviceChannelString[vInputBlockIndex++] = true;

                    block.Circuits[vInputBlockIndex].LedColor =
                        IndicationBlockLedColor.Green;

                    imoshaDeviceChannelString = matrix[work]?.GetBlockMatrixValues(block);
                    if (work > 0 && imoshaDeviceChannelString != null)
                        imoshaDeviceChannelString[vInputBlockIndex++] = true;

                    imoshaDeviceChannelString = matrix[output]?.GetBlockMatrixValues(block);
                    if (output > 0 && imoshaDeviceChannelString != null)
                        imoshaDeviceChannelString[vInputBlockIndex++] = true;

                    imoshaDeviceChannelString = matrix[test]?.GetBlockMatrixValues(block);
                    if (test > 0 && imoshaDeviceChannelString != null)
                        matrix[test].GetBlockMatrixValues(block)[vInputBlockIndex] = true;
                }
            }
        }

        /// <summary>
        /// Adds a key block for an indication block and creates its matrix rows; returns without
        /// changes unless both keys are positive, GetAppendAddBlock accepts the block (it shows a
        /// dialog otherwise) and no LCD key button rows exist yet.
        /// </summary>
        public void AddingDigitalBlockWithEck(CzgIndicationBlock block, List<CzgDigitalBlock> virtualBlocks = null)
        {
            CzgESwitchKeysBlock czgBlock;
            if (!(block.LzgBlock.OperationalKey > 0 && block.LzgBlock.ModuleIndicationBindingKey > 0 &&
                  (czgBlock =
                      Config.BlockList.GetAppendAddBlock(
                          Config.LZGConfig.ESwitchKeyBlocksList.OfType<LzgESwitchKeyBlock>().ToList()[
                              block.LzgBlock.OperationalKey - 1]) as CzgESwitchKeysBlock) != null &&
                  !Config.Matrix.ImosList.Any(
                      x => x.DiscreteSignal?.SignalType == CzgDiscreteSignalType.ButtonLcdEckKeySignal)))
                return;

            // The key block gets address 0, overriding the address chosen by GetAppendAddBlock.
            czgBlock.BlockAddress = 0;
            var isInd = (czgBlock.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock ?? false;
            int buttonsCount = czgBlock.CountAllCircust;
            // The electronic key list is rebuilt from scratch: one key per button of a section
            // without type, named after the matching virtual block circuit when one is given,
            // otherwise empty.
            Config.ElectronicKeysSettings.ElectronicKeyList.ClearAll();

            var defNameList = Config.LZGConfig.ESwitchKeyBlocksList.GroupedSections[block.LzgBlock.OperationalKey - 1]
                .FirstOrDefault()?.DefaultNameList.ToArray();
            var circut = virtualBlocks?.SelectMany(x => x.Circuits).Take(czgBlock.CountAllCircust).ToArray();
            if (defNameList != null && defNameList.Any())
            {
                var allButtons = czgBlock.GetSections(false);
                for (int i = 0; i < czgBlock.GetSectionNoTypeButtonCount; i++)
                {
                    Config.ElectronicKeysSettings.ElectronicKeyList.Add(new ElectronicKeyESwitchButton(allButtons[i]));
                    Config.ElectronicKeysSettings.ElectronicKeyList[i].Name = circut?[i]?.Name != null
                        ? circut[i].Name
                        : String.Empty;
                }
            }

            var lastEckImos = Config.Matrix.ImosList.LastOrDefault(
                x =>
                    x.DiscreteSignal != null &&
                    x.DiscreteSignal.SignalType == CzgDiscreteSignalType.ServiceSignal);
            // New rows go right after the last service-signal row, or at the end of the matrix
            // when there is none.
            int countIndexImosEck = lastEckImos?.Index + 1 ?? Config.Matrix.ImosList.Count;

            var tires = Config.Matrix.InsertRanageRow(countIndexImosEck, buttonsCount, false);

            if (isInd)
            {
                var countIndex = 0;
                foreach (var section in czgBlock.Section)
                    foreach (var butes in section.ESwitchKeysButton)
                        foreach (var buts in butes.Buttons.Where(x => x.InpOutPosition))
                        {
                            // Button rows are named "section: position", or just the two parts
                            // joined when either is blank.
                            tires[countIndex].Imos.Name = string.IsNullOrWhiteSpace(butes.SectionButtonKeyName) ||
                                                          string.IsNullOrWhiteSpace(
                                                              buts.NamePositionKey)
                                ? string.Format(CultureInfo.CurrentCulture, "{0}{1}", butes.SectionButtonKeyName, buts.NamePositionKey)
                                : string.Format(CultureInfo.CurrentCulture, "{0}: {1}", butes.SectionButtonKeyName, buts.NamePositionKey);
                            // The FS address carries the group number countIndex / buttons per key
                            // + 1 and the button ID; for example with 2 buttons per key the fourth
                            // row (countIndex 3) belongs to group 2.
                            tires[countIndex].Imos.FSAddress =
                                string.Format(CultureInfo.CurrentCulture, "{0}{1}.{2}", Features.ImosNameEck,
                                    countIndex / butes.Buttons.Count + 1, buts.ID);
                            tires[countIndex].Imos.DiscreteSignal =
                                new CzgEckDigitalSignal(buts, CzgDiscreteSignalType.ButtonLcdEckKeySignal);
                            tires[countIndex++].Imos.TransferingToAsu = true;
                        }
            }
            else
            {
                var allButtonsOrder = czgBlock.GetButtons(true, false);
                for (int i = 0; i < tires.Count; i++)
                {
                    // Here row i takes the name of electronic key i, so the key list must hold at
                    // least as many entries as inserted rows.
                    tires[i].Imos.Name = Config.ElectronicKeysSettings.ElectronicKeyList[i].Name;
                    tires[i].Imos.FSAddress =
                        string.Format(CultureInfo.CurrentCulture, "{0}{1}", Features.ImosNameEck, i + 1);
                    tires[i].Imos.DiscreteSignal =
                        new CzgEckDigitalSignal(allButtonsOrder[i], CzgDiscreteSignalType.ButtonLcdEckKeySignal);
                    tires[i].Imos.TransferingToAsu = true;
                }
            }

            var indBlock = Config.LZGConfig.ModuleIndicationBinding.ModuleIndicationBinding[block.LzgBlock.ModuleIndicationBindingKey - 1].ModuleIndicationBindingSettings.FirstOrDefault();

            // LCDCount rows (doubled for an IND block) from the first new row are bound, each at
            // element TypeElementWhichBindingLCD + i − 1, so the binding element is 1-based.
            for (int i = 0; i <
                            (indBlock?.LCDCount * (isInd ? 2 : 1) ?? 0); i++)
            {
                var imoshaDeviceChannelString = Config.Matrix[tires[0].Index + i]?.GetBlockMatrixValues(block);
                if (imoshaDeviceChannelString != null)
                    imoshaDeviceChannelString[indBlock.TypeElementWhichBindingLCD + i - 1] = true;
            }

            // The block joins the list only after its matrix rows exist, so handlers of BlockAdded
            // see them.
            Config.BlockList.Add(czgBlock);
        }

        public void SetMatrixIndication(CzgIndicationBlock block)
        {
            var operationalKey = Config.LZGConfig.OperationalKeysList.Count > block.LzgBlock.OperationalKey - 1
                ? Config.LZGConfig.OperationalKeysList[block.LzgBlock.OperationalKey - 1]
                : null;

            var vBlockInfo = block.LzgBlock.Columns;

            var index = 0;
            // With key info the index is the sum of LEDs before the key column; without it all
            // columns but the last are summed, for example LED counts 8, 8 and 4 give 16.
            for (int i = 0; i < Math.Min(operationalKey?.Column ?? vBlockInfo.Count, vBlockInfo.Count) - 1; i++)
                index += vBlockInfo[i].LedsCount;

            var matrix = Config.Matrix;

            var loc = Config.Matrix.ImosList.FirstOrDefault(x => x.Name.Equals(Melrevio.Common.Properties.Resources.LocalControl));
            var re = Config.Matrix.ImosList.FirstOrDefault(x => x.Name.Equals(Melrevio.Common.Properties.Resources.RemoteControl));
            // Needs two circuits from the index on and both control-state rows; the first LED is
            // red and bound to local control, the second green and bound to remote control.
            if (block.Circuits.Count > index + 1 && loc != null && re != null)
            {
                block.Circuits[index].SignalSettingChangeEnabled = block.Circuits[index + 1].SignalSettingChangeEnabled = true;
                block.Circuits[index].LedColor = IndicationBlockLedColor.Red;
                block.Circuits[index + 1].LedColor = IndicationBlockLedColor.Green;

                var imos1 = matrix[loc.Index]?.GetBlockMatrixValues(block);
                if (imos1 != null)
                    imos1[index] = true;

                var imos2 = matrix[re.Index]?.GetBlockMatrixValues(block);
                if (imos2 != null)
                    imos2[index + 1] = true;

            }
        }

        public void Remove(CzgBlock2 block)
        {
            // Removal happens first, so handlers of BlockRemoved see the list and the derived
            // lists without the block.
            base.Remove(block);
            OnBlockRemoved(block);
        }
        
        public void BitCountChanged(CzgBlock2 block)
        {
            // Only "VInput" blocks that are in this list raise BlockBitCountChanged.
            if (this.Contains(block) && block.LzgName == "VInput")
                OnBlockBitCountChanged(block);
        }

        public CzgReceptBlockCircuit2 InsertVInputBit(CzgVirtualInputsBlock block, int index)
        {
            // The index may equal the circuit count, which appends; null is returned when the
            // block is already at its LZG circuit capacity.
            if (block == null || index > block.Circuits.Count || index < 0 ||
                block.Circuits.Count >= block.LzgBlock.CircuitsCount) return null;
            var circuit = new CzgReceptBlockCircuit2
            {Owner = block};
            block.InsertCircuit(index, circuit);
            UpdateReceptCircuitList();
            BitCountChanged(block);
            return circuit;
        }

        public List<CzgReceptBlockCircuit2> AddVInputBits(CzgVirtualInputsBlock block, int count, int pos = -1)
        {
            var receptCircuits = new List<CzgReceptBlockCircuit2>();
            // Refused only when count alone exceeds the block's capacity; the circuits already
            // present are not counted here.
            if (block == null || count > block.LzgBlock.CircuitsCount) return null;
            for (var i = 0; i < count; i++)
            {
                var circuit = new CzgReceptBlockCircuit2
                {Owner = block};
                // A negative or too large position appends; otherwise circuits go to pos, pos + 1
                // and so on, keeping their order, for example pos 2 and count 3 fill 2, 3 and 4.
                if (pos < 0 || pos > block.CircuitCount)
                {
                    block.AddCircuit(circuit);
                    receptCircuits.Add(circuit);
                }
                else
                {
                    block.InsertCircuit(pos + i, circuit);
                    receptCircuits.Add(circuit);
                }
            }
            // The circuit list and bit count are refreshed once after all circuits are added.
            UpdateReceptCircuitList();
            BitCountChanged(block);
            return receptCircuits;
        }

        public void SetSignalSource(CzgVirtualInputsBlock block, int index, ISignalSource source, int param)
        {
            // The index is not checked, so an out-of-range index fails in the circuit collection.
            var czgVirtualInputsBlockCircuit = block.Circuits[index];
            czgVirtualInputsBlockCircuit.Source = source;
            czgVirtualInputsBlockCircuit.SourceParam = param;
        }

        public void SetSignalSource(CzgReceptBlockCircuit2 circuit, ISignalSource source, int param)
        {
            // A null circuit is ignored.
            if (circuit == null) return;
            circuit.Source = source;
            circuit.SourceParam = param;
        }

        public void RemoveVInputBit(CzgVirtualInputsBlock block, int index)
        {
            // Out-of-range indexes and a null block are ignored without refreshing anything.
            if (block == null || index >= block.Circuits.Count || index < 0) return;
            block.RemoveCircuit(index);
            UpdateReceptCircuitList();
            BitCountChanged(block);
        }

        public void RemoveVInputBits(CzgVirtualInputsBlock block, List<int> indexs)
        {
            if (block == null) return;
            // Indexes are applied in the given order to a list that shrinks after each removal, so
            // [1, 2] on five circuits removes the original circuits 1 and 3; an out-of-range index
            // stops the loop but keeps the earlier removals.
            foreach (var index in indexs)
            {
                if (index >= block.Circuits.Count || index < 0) break;
                block.RemoveCircuit(index);
            }
            UpdateReceptCircuitList();
            BitCountChanged(block);
        }

        public void MoveVInputBit(CzgVirtualInputsBlock block, int indexFrom, int indexTo, bool needUpdate = true)
        {
            // Both indexes must point at existing circuits; with needUpdate false several moves
            // can run before a single refresh.
            if (block == null || indexFrom > block.Circuits.Count - 1 || indexFrom < 0 ||
                indexTo > block.Circuits.Count - 1 || indexTo < 0) return;
            block.MoveCircuit(indexFrom, indexTo);
            if (needUpdate)
            {
                UpdateReceptCircuitList();
                BitCountChanged(block);
            }
        }

        public void RemoveVInputBit(CzgVirtualInputsBlock block, CzgReceptBlockCircuit2 circuit)
        {
            // Ignored unless the circuit belongs to the block.
            if (block == null || circuit == null || !block.Circuits.Contains(circuit)) return;
            block.RemoveCircuit(circuit);
            UpdateReceptCircuitList();
            BitCountChanged(block);
        }
        /// <summary>
        /// Создаёт блок по конфигурации.
        /// </summary>
        /// <param name="lzgBlock">Конфигурация(<see cref="LzgBlock2"/>) блока.</param>
        /// <param name="circCount">Количество входов блока виртуальных входов VInput_5000.</param>
        /// <param name="byUser">Признак создания блока пользователем.</param>
        /// <returns><see cref="CzgBlock2"/>CZG-блок.</returns>
        public virtual CzgBlock2 CreateBlock(LzgBlock2 lzgBlock, bool byUser = false, int circCount = -1)
        {
            // Maps the LZG block type to its CZG class; an unknown type gives null, which callers
            // must handle.
            if (lzgBlock == null)
                throw new ArgumentNullException("lzgBlock");

            switch (lzgBlock.BlockType)
            {
                case LzgBlockType2.Module_Control:
                    return new CzgSupplyAndControlBlock((LzgSupplyAndControlBlock)lzgBlock);

                case LzgBlockType2.Module_Indication:
                    return new CzgIndicationBlock((LzgIndicationBlock)lzgBlock);

                case LzgBlockType2.Module_BinaryInput:
                    return new CzgDigitalInputsBlock((LzgDigitalInputsBlock)lzgBlock);

                case LzgBlockType2.Module_BinaryOutput:
                    return new CzgDigitalOutputsBlock((LzgDigitalOutputsBlock)lzgBlock);

                case LzgBlockType2.Module_AnalogInput:
                    return new CzgSensorBlock2((LzgSensor2)lzgBlock);

                case LzgBlockType2.Module_CPU:
                    return new CzgCpuBlock((LzgCpuBlock)lzgBlock);

                case LzgBlockType2.Module_VOutput:
                    return new CzgOutputVirtualBlock((LzgOutputVirtualBlock)lzgBlock);

                case LzgBlockType2.Module_BinaryInOut:
                    return new CzgDigitalInputsOutputsBlock((LzgDigitalInputsOutputsBlock)lzgBlock);

                case LzgBlockType2.Module_Connecting:
                    return new CzgConnectionBlock((LzgConnectionBlock)lzgBlock);

                case LzgBlockType2.Module_VInput:
                    return Owner.LZGConfig.LZGVersion >= (CZGVersion)"5.0.0.0"
                        ? new CzgVirtualInputsBlock_5000((LzgVirtualInputsBlock)lzgBlock, circCount)
                        : new CzgVirtualInputsBlock((LzgVirtualInputsBlock)lzgBlock, -1);

                case LzgBlockType2.Module_Sync:
                    return new CzgSyncBlock((LzgSyncBlock)lzgBlock);
                case LzgBlockType2.Module_SmvInput:
                    return new CzgSvBlock((LzgSensor2)lzgBlock);
                case LzgBlockType2.Module_CPU_SV:
                    return new CzgCpuSvBlock((LzgSensor2)lzgBlock);
                case LzgBlockType2.Module_VAnalogInput:
                    return new CzgVirtualAnalogInputBlock((LzgVirtualAnalogInputBlock)lzgBlock);
                case LzgBlockType2.Module_Transceiver:
                    return new CzgTransceiverBlock((LzgTransceiverBlock)lzgBlock);
                case LzgBlockType2.Module_LinearFilter:
                    return new CzgLinearFilterBlock((LzgLinearFilterBlock)lzgBlock);
                case LzgBlockType2.Module_PowerAmplifier:
                    return new CzgPowerAmplifierBlock((LzgPowerAmplifierBlock)lzgBlock);
                case LzgBlockType2.Module_SwitchgearControl:
                    // Switchgear, wave fault and key blocks call AcceptChanges right after
                    // construction, so they start with no pending changes.
                    return new CzgSwitchgearControlBlock((LzgSwitchgearControlBlock)lzgBlock)
                .Self(r => r.AcceptChanges());
                case LzgBlockType2.Module_CPU_Twfl:
                    return new CzgWaveFaultCalcBlock((LzgWaveFaultCalcBlock)lzgBlock, Owner)
                        .Self(r => r.AcceptChanges());
                case LzgBlockType2.Module_ESwitchKeys:
                    return new CzgESwitchKeysBlock((LzgESwitchKeyBlock)lzgBlock, Owner).Self(r => r.AcceptChanges());
                case LzgBlockType2.Module_DigitalProcessUnit:
                    return new CzgDigitalProcessBlock((LzgDigitalProcessBlock)lzgBlock);
                case LzgBlockType2.Module_DigitalInterfaceUnit:
                    return new CzgLineInterfaceBlock((LzgLineInterfaceBlock)lzgBlock);
                default:
                    return null;
            }
        }

        /// <summary>
        /// Возвращает блоки по их типу.
        /// </summary>
        /// <param name="blockType">Тип блока.</param>
        /// <returns>Список блоков.</returns>
        public IList<CzgBlock2> GetBlocksOfType(LzgBlockType2 blockType)
        {
            // Matches on the LZG block's type and returns a new list each call.
            return this.Where(block => block.LzgBlock.BlockType == blockType).ToList();
        }

        /// <summary>
        /// Сортирует блоки с цепями входами.
        /// </summary>
        /// <param name="receptBlocksOrder">Новый порядок блоков.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="receptBlocksOrder"/> не может быть нулевым.</exception>
        /// <exception cref="System.ArgumentException">Список <paramref name="receptBlocksOrder"/> не соответствует реальному списку блоков.</exception>
        public void SortReceptCircuitBlocksBy(IList<CzgDigitalBlock> receptBlocksOrder)
        {
            if (receptBlocksOrder == null)
                throw new ArgumentNullException("receptBlocksOrder");
            // The new order must hold the same blocks: equal counts and nothing extra on either
            // side; for example [A, A] against [A, B] passes the count but fails because B is
            // missing, and throws.
            if (!((receptBlocksOrder.Count == _receptCircuitBlockList.Count) &&
                  !receptBlocksOrder.Except(_receptCircuitBlockList).Any()) ||
                _receptCircuitBlockList.Except(receptBlocksOrder).Any())
            {
                throw new ArgumentException(Properties.Resources.CzgBlocksList2_SortReceptCircuitBlocksBy_Список_не_соответсвует_реальному_списку_блоков_,
                    "receptBlocksOrder");
            }
            // An identical order returns without any update.
            if (receptBlocksOrder.SequenceEqual(_receptCircuitBlockList))
                return;

            _receptCircuitBlockList.Clear();
            _receptCircuitBlockList.AddRange(receptBlocksOrder);
            // Not suppressed, so ReceptCircuitListChanged is raised right away when the circuit
            // order changes.
            UpdateReceptCircuitList();
        }

        /// <summary>
        /// Sorting virtual inputs circuits blocks.
        /// </summary>
        /// <param name="receptCombiBlocksOrder">List of virtual input combi blocks to order.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="receptCombiBlocksOrder"/> не может быть нулевым.</exception>
        /// <exception cref="System.ArgumentException">Список <paramref name="receptCombiBlocksOrder"/> не соответствует реальному списку блоков.</exception>
        public void SortReceptCircuitCombiBlocksBy(IList<CzgDigitalBlock> receptCombiBlocksOrder)
        {
            if (receptCombiBlocksOrder == null)
                throw new ArgumentNullException("receptCombiBlocksOrder");
            // Same set check and update as SortReceptCircuitBlocksBy, applied to the combined
            // blocks.
            if (!((receptCombiBlocksOrder.Count == _combiBlockList.Count) &&
                  !receptCombiBlocksOrder.Except(_combiBlockList).Any()) ||
                _combiBlockList.Except(receptCombiBlocksOrder).Any())
            {
                throw new ArgumentException(Properties.Resources.CzgBlocksList2_SortReceptCircuitBlocksBy_Список_не_соответсвует_реальному_списку_блоков_,
                    "receptCombiBlocksOrder");
            }
            if (receptCombiBlocksOrder.SequenceEqual(_combiBlockList))
                return;
            _combiBlockList.Clear();
            _combiBlockList.AddRange(receptCombiBlocksOrder);
            UpdateReceptCircuitList();
        }
        /// <summary>
        /// Sorting virtual inputs blocks.
        /// </summary>
        /// <param name="virtualInputsBlocksOrder">List of virtual inputs blocks to order.</param>
        /// <exception cref="System.ArgumentNullException"><paramref name="virtualInputsBlocksOrder"/> не может быть нулевым.</exception>
        /// <exception cref="System.ArgumentException">Список <paramref name="virtualInputsBlocksOrder"/> не соответствует реальному списку блоков.</exception>
        public void SortVirtualInputsBlocksBy(IList<CzgDigitalBlock> virtualInputsBlocksOrder)
        {
            if (virtualInputsBlocksOrder == null)
                throw new ArgumentNullException("virtualInputsBlocksOrder");
            // Same set check and update, applied to the virtual input blocks, whose circuits come
            // last in the recept list.
            if (!((virtualInputsBlocksOrder.Count == _virtualInputsBlockList.Count) &&
                  !virtualInputsBlocksOrder.Except(_virtualInputsBlockList).Any()) ||
                _virtualInputsBlockList.Except(virtualInputsBlocksOrder).Any())
            {
                throw new ArgumentException(Properties.Resources.CzgBlocksList2_SortReceptCircuitBlocksBy_Список_не_соответсвует_реальному_списку_блоков_, "virtualInputsBlocksOrder");
            }
            if (virtualInputsBlocksOrder.SequenceEqual(_virtualInputsBlockList))
                return;
            _virtualInputsBlockList.Clear();
            _virtualInputsBlockList.AddRange(virtualInputsBlocksOrder);
            UpdateReceptCircuitList();
        }

        /// <summary>
        /// Возвращает свободные адреса в пределах совмещенной кассеты.
        /// </summary>
        public IEnumerable<int> GetFreeAddressesInCassette(LzgCassette cassette)
        {
            // The address range starts at the cassette's first address and has 32 places when BI
            // or AI-BI extension is supported, otherwise the cassette's place count.
            return Enumerable.Range(cassette.FirstBlockAddress,
                                    (CzgConfigExtension.BlockBISupported(Owner) || CzgConfigExtension.BlockAIBISupported(Owner)) ? cassette.BlockPlace32Count : cassette.BlockPlaceCount)
                .Except(
                    this.Where(block => block.Cassette == cassette).Select(block => block.BlockAddress).Concat(
                        this.OfType<CzgBlock2>()
                            .Where(
                                x =>
                                    x.Cassette == cassette && x.ExtendedBlocks.Any())
                            .SelectMany(x => x.ExtendedBlocks)
                            .Select(x => x.BlockAddress)).Concat(WaveFaultBlock?.Cassette == cassette ?
                                WaveFaultIzmerBlocks.Select(izmer => izmer.BlockAddress) : Enumerable.Empty<int>()));
        }

        /// <summary>
        /// Возвращает номер бита блока по цепи выхода.
        /// </summary>
        public int GetDigitalOutputCircuitBit(CzgDigitalOutputBlockCircuit circuit)
        {
            // -1 marks a circuit not in the output circuit list.
            if (!DigitalOutputCircuits.Contains(circuit))
                return -1;
            // Bit = 16 × the output words of all blocks before the circuit's block + OutputIndex;
            // for example 1 indication word and 2 words of the first output block put index 5 of
            // the next block at 3 × 16 + 5 = 53.
            int circuitBit = GetBlocksWithDigitalOutputCircuits().TakeWhile(block => !block.Circuits.Contains(circuit)).Sum(block => block.OutputsWordsCount) * 16 +
                             circuit.OutputIndex;
            return circuitBit;
        }
        /// <summary>
        /// Сбрасывает параметры цепей входов и выходов блока ОМП и обновляет список цепей входов.
        /// </summary>
        public void SortReceptCircuitsBlocks()
        {
            // Resets the wave fault input circuits: zero delays, not allowed, and the current
            // values copied to the old values so they are not reported as changed.
            var digitalInputs = Owner.BlockList.WaveFaultBlock?.InputBlock;
            if (digitalInputs != null)
                digitalInputs.Circuits.Each(c =>
                {
                    c.WorkDt = c.ReturnDt = new System.TimeSpan();
                    c.Allowed = false;
                    c.WorkDt_Param.Values.CopyTo(c.WorkDt_Param.OldValues, 0);
                    c.ReturnDt_Param.Values.CopyTo(c.ReturnDt_Param.OldValues, 0);
                });
            var twfl = Owner.BlockList.WaveFaultBlock;
            if (twfl?.OutputBlock != null)
                twfl.OutputBlock.Circuits.Each(c => c.Allowed = false);
            // The queued notification stays pending until the next OnElementAdded or
            // OnElementRemoved runs RaiseSuppressedEvents.
            UpdateReceptCircuitList(true);
        }

        public void OnESwitchUpdate()
        {
            OnESwitchKeyChanged();
        }

        public void OnDigitalBlockUpdate()
        {
            OnNameChanged();
        }

        /// <summary>
        /// Возвращает блок и его расширенные блоки, имена которых соответствуют шаблону.
        /// </summary>
        public IEnumerable<CzgBlock2> GetExtendedBlocksAndCurrentBlock(CzgBlock2 block, string pattern)
        {
            // StartsWith also covers the equal name, and any prefix counts, so "E1" also matches
            // "E10"; the pattern must then reject unwanted names.
            return this.Where(x => (x.Name.Equals(block.Name) || x.Name.StartsWith(block.Name, StringComparison.CurrentCulture)) &&
                                   Regex.IsMatch(x.Name, pattern));
        }

        /// <summary>
        /// Возвращает только расширенные блоки блока, имена которых соответствуют шаблону.
        /// </summary>
        public IEnumerable<CzgBlock2> GetOnlyExtendedBlocks(CzgBlock2 block, string pattern)
        {
            // Same prefix test as above with the block itself excluded.
            return this.Where(x => !x.Name.Equals(block.Name) && x.Name.StartsWith(block.Name, StringComparison.CurrentCulture) &&
                                   Regex.IsMatch(x.Name, pattern));
        }

        public CzgBlock2 GetParentExtendedBlock(CzgDigitalBlock extendedBlock)
        {
            if (extendedBlock == null)
                return null;
            // Returns the list member whose ExtendedBlocks holds the given block, or null.
            return ElementList.FirstOrDefault(x => x.ExtendedBlocks.Any(y => y?.Equals(extendedBlock) ?? false));
        }

        /// <summary>
        /// Сортирует блоки по адресу, группируя блоки с цепями входов.
        /// </summary>
        internal void SortBlocks()
        {
            // Starts from the address order and keeps it only if each input sub-list, and the
            // physical output blocks, appear in it in their own order; for example a user order
            // [B, A] against address order A before B forces regrouping.
            var blocksOrder = GetBlocksSortedByAddress().ToList();
            var physicalOutputBlocks = DigitalOutputCircuitBlockList.Where(item => item.IsPhysical).Concat(CombiBlockList);
            if (!(
                blocksOrder.Intersect(ReceptCircuitBlockList).SequenceEqual(ReceptCircuitBlockList) &&
                blocksOrder.Intersect(CombiBlockList).SequenceEqual(CombiBlockList) &&
                blocksOrder.Intersect(VirtualInputsBlockList).SequenceEqual(VirtualInputsBlockList) &&
                blocksOrder.Intersect(ReceptCircuitBlockList.Concat(CombiBlockList)).SequenceEqual(ReceptCircuitBlockList.Concat(CombiBlockList)) &&
                blocksOrder.Intersect(SwitchgearControlBlockList).SequenceEqual(SwitchgearControlBlockList))
                || !blocksOrder.Intersect(physicalOutputBlocks).SequenceEqual(physicalOutputBlocks))
            {
                // Regrouped order: other physical blocks, binary-input, combined and switchgear
                // blocks in their list orders, other virtual blocks, then virtual input blocks.
                blocksOrder = blocksOrder.Where(item => item.IsPhysical)
                    .Except(ReceptCircuitBlockList)
                    .Except(CombiBlockList)
                    .Except(SwitchgearControlBlockList)
                    .Concat(ReceptCircuitBlockList)
                    .Concat(CombiBlockList)
                    .Concat(SwitchgearControlBlockList)
                    .Concat(blocksOrder.Where(item => item.IsVirtual).Except(VirtualInputsBlockList))
                    .Concat(VirtualInputsBlockList)
                    .ToList();

                // Key blocks, absent from the address order, go first by console address; without
                // regrouping they are absent, and IndexOf then gives them -1, so the sort also
                // puts them first.
                blocksOrder.InsertRange(0, Owner.BlockList.ESwitchKeyBlockList.OfType<CzgESwitchKeysBlock>().OrderBy(x => x.ConsoleAddress));
            }
            if (!this.SequenceEqual(blocksOrder))
            {
                // Comparison sort by position in the target order, applied only when the list
                // differs from it.
                Sort((b1, b2) => blocksOrder.IndexOf(b1) - blocksOrder.IndexOf(b2));
            }
        }
        #endregion
        #region Обработчики событий
        /// <summary>
        /// Выполняет обновление выходных блоков и цепей.
        /// </summary>
        /// <param name="element">Элемент.</param>
        protected override void OnElementAdded(CzgBlock2 element)
        {
            // Output lists are rebuilt before anything else, so the sort below sees the new
            // block's outputs.
            UpdateOutputBlockList();
            UpdateOutputCircuitList();
            // A sensor block is classified by its first extended block, so an analog block with an
            // added digital block joins the input lists.
            var digital = element as CzgDigitalBlock ?? element.ExtendedBlocks.FirstOrDefault();
            if (digital?.ContainsDigitalInputCircuits == true)
            { 
                    if (digital.IsPhysical)
                    {
                        // Precedence: combined, then binary input, then switchgear control, then
                        // key blocks; a block matching none is not added to any input list.
                        if (digital.IsCombi)
                            _combiBlockList.Add(digital);
                        else if (digital.IsBinaryInput)
                            _receptCircuitBlockList.Add(digital);
                        else if (digital.IsSwitchgearControl)
                            _switchgearControlBlockList.Add(digital);
                        else if (digital.IsESwitchKey)
                        {
                            _eSwtichKeyBlockList.Add(digital);
                            var ck = digital as CzgESwitchKeysBlock;
                            if ((digital.LzgBlock as LzgESwitchKeyBlock)?.ID == 99)
                                _eSwitchKeyLcdBlockList.Add(ck);
                            else if ((digital.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock != true)
                                _eSwitchKeyNotLcdBlockList.Add(ck);
                        }
                    }
                    else
                    {
                        _virtualInputsBlockList.Add(digital);
                    }
                // Queued rather than raised, so the notification comes out with the others at the
                // end of this method.
                UpdateReceptCircuitList(true);
            }
            if (SortingByAddress)
                SortBlocks();

            if (element is CzgSvBlock svBlock)
            {
                svBlock.BlockOutputsChanged += SvBlockOnBlockOutputsChanged;
                svBlock.BlockAddOutputsChanged += SvBlockAddOutputsChanged;
                svBlock.BlockDeleteOutputsChanged += SvBlockDeleteOutputsChanged;
                svBlock.BlockUpdateOutputsChanged += SvBlockUpdateOutputsChanged;
            }

            // The base hook runs after the derived lists and sort are up to date.
            base.OnElementAdded(element);

            // Keeps at least one network interface with service enabled after the change, then
            // releases the queued notifications.
            CheckServiceEnabledInterface();

            RaiseSuppressedEvents();
        }

        /// <summary>
        /// Выполняет обновление выходных блоков и цепей.
        /// </summary>
        /// <param name="element">Элемент.</param>
        protected override void OnElementRemoved(CzgBlock2 element)
        {
            UpdateOutputBlockList();
            UpdateOutputCircuitList();
            var digital = element as CzgDigitalBlock;
            var de = digital;
            // Also entered for blocks that only have extended blocks, mirroring how OnElementAdded
            // classifies them through the first extension.
            if (digital?.ContainsDigitalInputCircuits == true || element.ExtendedBlocks.Any())
            {
                de = element as CzgDigitalBlock ?? element.ExtendedBlocks.FirstOrDefault();
                if (de?.IsPhysical == true)
                {
                    if (de.IsCombi)
                        _combiBlockList.Remove(de);
                    else if (de.IsBinaryInput)
                        _receptCircuitBlockList.Remove(de);
                    else if (de.IsSwitchgearControl)
                        _switchgearControlBlockList.Remove(de);
                    else if (de.IsESwitchKey)
                    {
                        _eSwtichKeyBlockList.Remove(de);
                        var ck = de as CzgESwitchKeysBlock;
                        if ((de.LzgBlock as LzgESwitchKeyBlock)?.ID == 99)
                            _eSwitchKeyLcdBlockList.Remove(ck);
                        else if ((de.LzgBlock as LzgESwitchKeyBlock)?.IsINDBlock != true)
                            _eSwitchKeyNotLcdBlockList.Remove(ck);
                    }
                }
                else
                {
                    _virtualInputsBlockList.Remove(de);
                }
                UpdateReceptCircuitList(true);
            }
            if (element is CzgSvBlock svBlock)
            {
                // An SV block with ASDUs is cleared and its ASDU deletion is raised with a null
                // sender before its events are detached.
                if (!svBlock.ASDUs.IsEmpty())
                {
                    svBlock.Clear();
                    svBlock.AsduDelete(null, System.EventArgs.Empty);
                }

                svBlock.BlockOutputsChanged -= SvBlockOnBlockOutputsChanged;
                svBlock.BlockAddOutputsChanged -= SvBlockAddOutputsChanged;
                svBlock.BlockDeleteOutputsChanged -= SvBlockDeleteOutputsChanged;
                svBlock.BlockUpdateOutputsChanged -= SvBlockUpdateOutputsChanged;
                // CPU SV blocks raise the CPU SV data-set event, other SV blocks the SMV one.
                if (element is CzgCpuSvBlock)
                    OnCpuSvInputDataSetChanged(System.EventArgs.Empty);
                else
                    OnSmvInputDataSetChanged(System.EventArgs.Empty);
            }

            // IEC 61850 signals of the removed block's circuits are taken out of the data sets
            // before the base hook runs.
            RemoveIEC61850Signals(element);
            base.OnElementRemoved(element);

            CheckServiceEnabledInterface();
            RaiseSuppressedEvents();
        }
        /// <summary>
        /// Выполняет обновление выходных блоков и цепей.
        /// </summary>
        protected override void OnElementsReordered()
        {
            UpdateOutputBlockList();
            UpdateOutputCircuitList();
            // Here the recept update is not suppressed, so the circuit-list event is raised
            // directly.
            UpdateReceptCircuitList();
            base.OnElementsReordered();
        }

        private void SvBlockOnBlockOutputsChanged(object sender, System.EventArgs eventArgs)
        {
            // Same split as on removal: CPU SV blocks raise the CPU SV event, other SV blocks the
            // SMV event.
            if (sender is CzgCpuSvBlock)
                OnCpuSvInputDataSetChanged(eventArgs);
            else
                OnSmvInputDataSetChanged(eventArgs);
        }
        private void SvBlockAddOutputsChanged(object sender, System.EventArgs eventArgs)
        {
            OnAddSvChanged(eventArgs);
        }
        private void SvBlockDeleteOutputsChanged(object sender, System.EventArgs eventArgs)
        {
            OnDeleteSvChanged(eventArgs);
        }
        private void SvBlockUpdateOutputsChanged(object sender, System.EventArgs eventArgs)
        {
            OnUpdateSvChanged(eventArgs);
        }

        private void RemoveIEC61850Signals(CzgBlock2 element)
        {
            var cfg = CzgConfig as CzgConfig2;
            if (cfg == null)
                return;
            var block = element as CzgDigitalBlock;
            if (block != null)
            {
                // Only the block's own recept circuits are matched, not those of its extended
                // blocks.
                var circuits = block.Circuits.ToList();
                // Получить список сигналов iec68150 для удаления.
                var signalsToDelete = cfg.Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Discrete).
                    SelectMany(dataSet => dataSet.Signals.Select(s => s.Signal).OfType<CzgImos2>()).Where(imos => circuits.OfType<CzgReceptBlockCircuit2>().Select(x1 => x1.GetImos).Contains(imos)).ToList();
                // Удалить все сингалы в IEC61850
                signalsToDelete.ForEach(
                    sign => cfg.Iec61850Settings.DataSets.Where(ds => ds.DataSetType == IecDataSetType.Discrete)
                    .ToList().ForEach(dSet => dSet.Remove(sign)));
            }
        }

        private  void CheckServiceEnabledInterface()
        {
            // When no enabled network-mode interface has service enabled, the first enabled
            // network-mode one gets it; with no such interface nothing changes.
            if (!Owner.InterfaceList.EnabledInterfaces.Any(intrf => intrf.ServiceEnable && intrf.IsNetWorkMode))
            {
                var svcIntrf = Owner.InterfaceList.EnabledInterfaces.FirstOrDefault(i => i.IsNetWorkMode);
                if (svcIntrf != null) svcIntrf.ServiceEnable = true;
            }
        }
        #endregion
        #region События
        /// <summary>
        /// Происходит при удалении ASDU.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgSvBlockASDU>> AsduRemovedHandler;
        private void OnAsduRemovedHandler(object sender, CzgObjectEventArgs<CzgSvBlockASDU> e)
        {
            // Re-raised with this list as sender, while the other SV events keep the original
            // sender.
            AsduRemovedHandler?.Invoke(this, e);
        }

        /// <summary>
        /// Происходит , если в SVlock добавляется путь к Receiver.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CustomEventArgs<string>> ReceiverPathAddedHandler;
        private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
        {
            ReceiverPathAddedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Происходит , если в SVlock удаляется путь к Receiver.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CustomEventArgs<string>> ReceiverPathRemovedHandler;
        private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
        {
            ReceiverPathRemovedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Происходит, если в SVlock удаляется внешняя ссылка.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgExternalReference>> ExternalReferenceRemovedHandler;
        private void OnExternalReferenceRemovedHandler(object sender, CzgObjectEventArgs<CzgExternalReference> e)
        {
            ExternalReferenceRemovedHandler?.Invoke(sender, e);
        }

        /// <summary>
        /// Происходит при изменении параметра блоков, на который указывает внешняя ссылка.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgParameterEventArgs> ExternalReferenceParameterChanged;
        private void OnExternalReferenceParameterChanged(object sender, CzgParameterEventArgs e)
        {
            ExternalReferenceParameterChanged?.Invoke(sender, e);
        }

        /// <summary>
        /// Происходит при добавлении блока.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockAdded;
        /// <summary>
        /// Вызывает событие <see cref="BlockAdded"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="block">Блок.</param>
        protected virtual void OnBlockAdded(CzgBlock2 block)
        {
            // Event args wrap the added block.
            BlockAdded?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }

        /// <summary>
        /// Происходит при удалении блока.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockRemoved;
        /// <summary>
        /// Вызывает событие <see cref="BlockRemoved"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="block">Блок.</param>
        protected void OnBlockRemoved(CzgBlock2 block)
        {
            BlockRemoved?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }

        /// <summary>
        /// Происходит при изменении количества занятых цепей блока.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockBitCountChanged;
        /// <summary>
        /// Вызывает событие <see cref="BlockBitCountChanged"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="block">Блок.</param>
        protected void OnBlockBitCountChanged(CzgBlock2 block)
        {
            BlockBitCountChanged?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }

        /// <summary>
        /// Происходит при изменении имени блока.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockNameChanged;
        /// <summary>
        /// Вызывает событие <see cref="BlockNameChanged"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="block">Поменявший имя блок.</param>
        internal void OnBlockNameChanged(CzgBlock2 block)
        {
            BlockNameChanged?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }

        /// <summary>
        /// Происходит при изменении личности блока.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock>> BlockLzgChanged;

        /// <summary>
        /// Вызывает событие <see cref="BlockLzgChanged"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="block">Блок.</param>
        /// <param name="extBlocks">Связанные расширенные блоки.</param>
        internal void OnBlockLzgChanged(CzgBlock2 block, CzgDigitalBlock[] extBlocks)
        {
            BlockLzgChanged?.Invoke(this, new CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock>(block, extBlocks));
        }

        /// <summary>
        /// Происходит при изменении адреса блока в шине H
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockAddressInTheBusChanged;

        /// <summary>
        /// Вызывает событие <see cref="BlockAddressInTheBusChanged"/>
        /// </summary>
        internal void OnBlockAddressInTheBusChanged(CzgBlock2 block)
        {
            // When the control block moves, indication blocks take its address; when the CPU
            // moves, connecting and sync blocks follow if it has a sync block, and control blocks
            // if it has a control block.
            if (block.BlockType == LzgBlockType2.Module_Control)
            {
                foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Indication))
                {
                    item.BlockAddress = block.BlockAddress;
                }
            }
            if (block.BlockType == LzgBlockType2.Module_CPU)
            {
                var cpuBlock = (CzgCpuBlock)block;
                if (cpuBlock.HasSyncBlock)
                {
                    foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Connecting)
                        .Concat(GetBlocksOfType(LzgBlockType2.Module_Sync)))
                    {
                        item.BlockAddress = block.BlockAddress;
                    }
                }
                if (cpuBlock.HasControlBlock)
                {
                    foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Control))
                    {
                        item.BlockAddress = block.BlockAddress;
                    }
                }
            }
            // After the sort the output and recept lists are rebuilt, then the internal trigger
            // fires before the public event.
            if (SortingByAddress)
            {
                SortBlocks();
            }
            UpdateOutputBlockList();
            UpdateOutputCircuitList();
            UpdateReceptCircuitList();
            RaiseTrigger(BlockAddressInTheBusChangedTrigger, new CzgElementEventArgs<CzgBlock2>(block));
            BlockAddressInTheBusChanged?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }
        /// <summary>
        /// Происходит при изменении кассеты блока
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockCassetteChanged;

        /// <summary>
        /// Вызывает событие <see cref="BlockCassetteChanged"/>
        /// </summary>
        internal void OnBlockCassetteChanged(CzgBlock2 block)
        {
            // Same slot-following rules as for addresses, applied to the cassette; the output and
            // recept lists are not rebuilt here.
            if (block.BlockType == LzgBlockType2.Module_Control)
            {
                foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Indication))
                {
                    item.Cassette = block.Cassette;
                }
            }
            if (block.BlockType == LzgBlockType2.Module_CPU)
            {
                var cpuBlock = (CzgCpuBlock)block;
                if (cpuBlock.HasSyncBlock)
                {
                    foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Connecting)
                        .Concat(GetBlocksOfType(LzgBlockType2.Module_Sync)))
                    {
                        item.Cassette = block.Cassette;
                    }
                }
                if (cpuBlock.HasControlBlock)
                {
                    foreach (var item in GetBlocksOfType(LzgBlockType2.Module_Control))
                    {
                        item.Cassette = block.Cassette;
                    }
                }
            }
            if (SortingByAddress)
            {
                SortBlocks();
            }
            RaiseTrigger(BlockCassetteChangedTrigger, new CzgElementEventArgs<CzgBlock2>(block));
            BlockCassetteChanged?.Invoke(this, new CzgElementEventArgs<CzgBlock2>(block));
        }

        /// <summary>
        /// Происходит при изменении имени цепи.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgDigitalBlockCircuit>> BlockBitNameChanged;

        /// <summary>
        /// Вызывает событие <see cref="BlockBitNameChanged"/>.
        /// </summary>
        /// <param name="circuit">Цепь.</param>
        internal void OnBlockBitNameChanged(CzgDigitalBlockCircuit circuit)
        {
            // The internal trigger fires before the public event.
            RaiseTrigger(BlockBitNameChangedTrigger, new CzgObjectEventArgs<CzgDigitalBlockCircuit>(circuit));
            BlockBitNameChanged?.Invoke(this, new CzgObjectEventArgs<CzgDigitalBlockCircuit>(circuit));
        }

        /// <summary>
        /// Происходит при изменении флага реле.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgRelayBlockCircuit>> BlockBitRelayChanged;

        /// <summary>
        /// Вызывает событие <see cref="BlockBitRelayChanged"/>.
        /// </summary>
        /// <param name="circuit">Цепь.</param>
        internal void OnBlockBitRelayChanged(CzgRelayBlockCircuit circuit)
        {
            BlockBitRelayChanged?.Invoke(this, new CzgObjectEventArgs<CzgRelayBlockCircuit>(circuit));
        }

        /// <summary>
        /// Происходит при изменении флага "Разрешен" блока входов SMV.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SmvInputEnabledChanged;

        /// <summary>
        /// Вызывает событие <see cref="SmvInputEnabledChanged"/>.
        /// </summary>
        internal void OnSmvInputEnabledChanged(System.EventArgs e)
        {
            // The argument is not passed on; handlers always receive EventArgs.Empty.
            SmvInputEnabledChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Происходит при изменении DataSet блоков.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler SmvInputDataSetChanged;

        /// <summary>
        /// Вызывает событие <see cref="SmvInputDataSetChanged"/>.
        /// </summary>
        internal void OnSmvInputDataSetChanged(System.EventArgs e)
        {
            SmvInputDataSetChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Событие при модификации параметра блока SV (ASDUs).
        /// </summary>
        [field: NonSerialized]
        public event EventHandler AddSvChanged;

        internal void OnAddSvChanged(System.EventArgs e)
        {
            // Handlers receive EventArgs.Empty whatever argument is passed in.
            AddSvChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Событие при модификации параметра блока SV (ASDUs).
        /// </summary>
        [field: NonSerialized]
        public event EventHandler DeleteSvChanged;

        internal void OnDeleteSvChanged(System.EventArgs e)
        {
            DeleteSvChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Событие при модификации параметра блока SV (ASDUs).
        /// </summary>
        [field: NonSerialized]
        public event EventHandler UpdateSvChanged;

        internal void OnUpdateSvChanged(System.EventArgs e)
        {
            UpdateSvChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Происходит при изменении DataSet блоков.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler CpuSvInputDataSetChanged;

        /// <summary>
        /// Вызывает событие <see cref="CpuSvInputDataSetChanged"/>.
        /// </summary>
        internal void OnCpuSvInputDataSetChanged(System.EventArgs e)
        {
            CpuSvInputDataSetChanged?.Invoke(this, System.EventArgs.Empty);
        }

        /// <summary>
        /// Происходит при изменении значения параметра "Входы оптимизированные для ЦШ" блока cо входами.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CzgReceptBlockCircuit2>> ReceptCircuitDititalCabinetInputChanged;

        /// <summary>
        /// Вызывает событие <see cref="ReceptCircuitDititalCabinetInputChanged"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        /// <param name="receptCircuit">Цепь входа.</param>
        internal void OnReceptCircuitDititalCabinetInputChanged(CzgReceptBlockCircuit2 receptCircuit)
        {
            ReceptCircuitDititalCabinetInputChanged?.Invoke(this, new CzgObjectEventArgs<CzgReceptBlockCircuit2>(receptCircuit));
        }

        /// <summary>
        /// Происходит при обновлении <see cref="ReceptCircuits"/>.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler ReceptCircuitListChanged;
        /// <summary>
        /// Вызывает событие <see cref="ReceptCircuitListChanged"/> <see cref="ICzgBlockList"/>.
        /// </summary>
        protected virtual void OnReceptCircuitListChanged()
        {
            // The internal trigger fires before the public event, as with the other triggered
            // events.
            RaiseTrigger(ReceptCircuitListChangedTrigger);
            ReceptCircuitListChanged?.Invoke(this, System.EventArgs.Empty);
        }
        /// <summary>
        /// Происходит при изменении имени цепи.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler<CzgObjectEventArgs<CzgDigitalBlockCircuit>> BlockBitNameChangedTrigger;

        /// <summary>
        /// Происходит при изменении Address<see cref="CzgBlocksList2" />.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockAddressInTheBusChangedTrigger;
        /// <summary>
        /// Происходит при изменении Cassettes<see cref="CzgBlocksList2" />.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler<CzgElementEventArgs<CzgBlock2>> BlockCassetteChangedTrigger;
        /// <summary>
        /// Происходит при обновлении <see cref="ReceptCircuits"/>.
        /// </summary>
        [field: NonSerialized]
        internal event EventHandler ReceptCircuitListChangedTrigger;

        /// <summary>
        /// Происходит при модификации параметра <see cref="CzgESwitchKeysBlock" /> входящего в <see cref="ESwitchKeysBlocksLcd" />
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<ESwitchChangedEventArgs> ESwitchKeyChanged;

        /// <summary>
        /// Вызывает событие <see cref="ESwitchKeyChanged" />.
        /// </summary>
        internal virtual void OnESwitchKeyChanged()
        {
            // Raised with null event args, so handlers must not rely on the argument.
            ESwitchKeyChanged?.Invoke(this, null);
        }
        #endregion
        #region Реализации интерфейсов
        #region ICzgBlockList Members
        /// <summary>
        /// Explicit interface view: the indexer and Items expose the same blocks through ICzgBlock.
        /// </summary>
        ICzgBlock ICzgBlockList.this[int index]
        {
            get { return this[index]; }
        }

        IEnumerable<ICzgBlock> ICzgBlockList.Items { get { return this; } }
        #endregion
        #endregion

    }
}
