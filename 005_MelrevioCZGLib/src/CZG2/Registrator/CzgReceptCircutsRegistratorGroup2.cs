/*
 * Keeps the registrator's list of input-circuit events in step with the block list: the
 * constructor subscribes handlers to block add, remove, bit count, bus address, name and LZG
 * changes, and each handler brackets its edits in BeginUpdate/EndUpdate. When the LZG config
 * supports the reserved discrete inputs buffer, the first 16 event slots belong to the supply and
 * control block. SyncReservedEvents fills those slots with that block's circuit events and pads
 * them with empty events. GetValidIndex can shift other circuits past those slots.
 * UpdatePrcGroupMask, Mask32Count and GetRegistratorEventByBitIndex map between the event list and
 * 32-bit masks made of 16-bit input words.
 */
namespace Melrevio.CZGLib.CZG2.Registrator
{
    using System.Collections.Generic;
    using System.Linq;
    using System.Windows.Forms;

    using Syrotec.AltFXtension;
    using CZG;
    using CZG.Version;
    using CZG2.Blocks;
    using LZG.Registrator;
    using LZG2;
    using Properties;

    /// <summary>
    /// Группа значений регистратора цепей приёмных блоков.
    /// </summary>
    [System.Serializable]
    public class CzgReceptCircutsRegistratorGroup2 : CzgRegistratorGroup2
    {
        #region Constants

        /// <summary>Количество приёмных входов для блока питания и управления.</summary>
        public const int ReservedInputsBySupplyBlock = 16;

        #endregion

        #region Fields

        /// <summary>
        /// Список блоков.
        /// </summary>
        private readonly CzgBlocksList2 m_BlocksList;

        #endregion

        #region Properties

        /// <summary>
        /// Заголовок группы регистратора  событий.
        /// </summary>
        public override string Title => Resources.CzgReceptCircutsRegistratorGroup2_Title_Приёмные_цепи;

        #endregion

        #region Constructors

        /// <summary>
        /// Инициализирует новый экземпляр класса группы регистратора событий цепей приёмных блоков.
        /// </summary>
        /// <param name="owner">Владелец.</param>
        /// <param name="lzgRegGroup">Группа регистратора ЛЗГ.</param>
        /// <param name="blocksList">Список блоков.</param>
        /// <exception cref="System.ArgumentNullException">
        /// owner
        /// or
        /// lzgRegGroup
        /// or
        /// blocksList.
        /// </exception>
        public CzgReceptCircutsRegistratorGroup2(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegGroup, CzgBlocksList2 blocksList)
            : base(owner, lzgRegGroup)
        {
            // The list is kept because every handler later reads its ReceptCircuits and supply
            // block; a null list is rejected before any handler is attached.
            m_BlocksList = blocksList ?? throw new System.ArgumentNullException(nameof(blocksList));

            // Handlers are attached to the shared list and are not detached anywhere in this
            // class.
            m_BlocksList.BlockAdded += m_BlocksList_BlockAdded;
            m_BlocksList.BlockRemoved += m_BlocksList_BlockRemoved;
            m_BlocksList.BlockBitCountChanged += m_BlocksList_BlockBitCountChanged;
            m_BlocksList.BlockAddressInTheBusChanged += m_BlocksList_BlockAddressInTheBusChanged;
            m_BlocksList.BlockBitNameChanged += m_BlocksList_BlockBitNameChanged;
            m_BlocksList.BlockNameChanged += m_BlocksList_BlockNameChanged;
            // LZG changes reuse the public UpdateRegistratorEvents, whose signature matches this
            // event's argument type.
            m_BlocksList.BlockLzgChanged += UpdateRegistratorEvents;

            // Runs after the subscriptions so the reserved first 16 slots are laid out before
            // later handlers compute indexes against them.
            SyncReservedEvents();
        }

        #endregion

        #region Methods

        /// <summary>
        /// Обновляет записи регистратора.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Аргументы.</param>
        public void UpdateRegistratorEvents(object sender, CustomCzgOwnerEventArgs<CzgBlock2, CzgDigitalBlock> e)
        {
            // Only digital blocks with input circuits matter; for anything else the event list is
            // left as is.
            if (!(e.Element is CzgDigitalBlock block) || !block.ContainsDigitalInputCircuits)
            {
                return;
            }

            // BeginUpdate is paired with EndUpdate in finally, so the early return below and any
            // exception still close the update.
            BeginUpdate();
            try
            {
                /* Удаление регистраторных событий, которые уже существуют и не исключены */
                var events = _registratorEvents.OfType<CzgReceptCircuitRegistratorEvent>().ToArray();
                // The block's own recept circuits and those of its current extended blocks form
                // the set that should have events.
                var blocksCircuits =
                    new HashSet<CzgReceptBlockCircuit2>(
                        block.Circuits.Concat(block.ExtendedBlocks.SelectMany(x => x.Circuits)).OfType<CzgReceptBlockCircuit2>());
                // e.Arguments carry further blocks; every event bound to one of their recept
                // circuits is dropped first.
                var extBlocksCircuits = new HashSet<CzgReceptBlockCircuit2>((from x in e.Arguments from y in x.Circuits select y).OfType<CzgReceptBlockCircuit2>());
                var forRemove = events.Where(x => extBlocksCircuits.Contains(x.ReceptCircuit)).ToArray();
                foreach (var item in forRemove)
                {
                    RemoveRegistratorEvent(item);
                }

                /* Добавление регистраторных событий */
                var forInsert = blocksCircuits.Where(x => !events.Contains(x.RegistratratorEvent)).ToArray();
                // A circuit gets a new event when its current event is not in the snapshot taken
                // before the removal step.
                if (forInsert.Any())
                {
                    // New events are anchored after the event of the block's last circuit; despite
                    // the name, the variable holds a circuit.
                    var lastCircuitIndex = block.Circuits.LastOrDefault() as CzgReceptBlockCircuit2;
                    var lastEventIndex = lastCircuitIndex?.RegistratratorEvent?.BitIndex ?? -1;
                    // If the last circuit is not a recept circuit or has no event, nothing can be
                    // anchored and insertion is skipped; EndUpdate still runs in finally.
                    if (lastEventIndex < 0)
                    {
                        return;
                    }

                    foreach (var circuit in forInsert)
                    {
                        CzgReceptCircuitRegistratorEvent czgEvent = new CzgReceptCircuitRegistratorEvent(this, circuit);
                        czgEvent.Name = GetRegistratorEventName(czgEvent);
                        // Post-increment keeps inserts consecutive: with the anchor at bit index 7
                        // and three new circuits, they go to 8, 9 and 10.
                        this.InsertRegistratorEvent(lastEventIndex++ + 1, czgEvent);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Событие возникает при добавлении блока.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockAdded(object sender, CZG.CzgElementEventArgs<CzgBlock2> e)
        {
            // проверка контента на содержание блоков входа
            var block = e.Element as CzgDigitalBlock ?? e.Element.ExtendedBlocks.FirstOrDefault();
            // The config is looked up from the chosen block, which is the element itself or, when
            // the element is not digital, its first extended block.
            var czgConfig = OwnerHelper.GetOwner<CzgConfig2>(block);
            // A missing config counts as no reserved-input support.
            bool supportReservedInputs = czgConfig?.SupportReservedInputsBySupplyBlock() ?? false;

            // Skips blocks without input circuits. Also skips supply blocks when reserved inputs
            // are not supported, so their circuits get no events here.
            if (!(block?.ContainsDigitalInputCircuits ?? false)
                || (e.Element.IsSupply && !supportReservedInputs))
            {
                return;
            }

            BeginUpdate();
            try
            {
                // Circuits of the block and of its extended blocks are handled alike, each placed
                // by GetValidIndex.
                var receptCircuits = block.Circuits.Concat(block.ExtendedBlocks.SelectMany(s => s.Circuits)).OfType<CzgReceptBlockCircuit2>();
                foreach (var c in receptCircuits)
                {
                    // The support flag doubles as the new-version flag, so with support every
                    // non-supply circuit is shifted past the reserved slots.
                    var index = GetValidIndex(c, supportReservedInputs);
                    if (!supportReservedInputs || !e.Element.IsSupply)
                    {
                        InsertRegistratorEvent(index, new CzgReceptCircuitRegistratorEvent(this, c));
                    }
                    else
                    {
                        // With reserved inputs, a supply circuit replaces the entry already at its
                        // index instead of being inserted, so the list length and all later
                        // positions stay the same.
                        ReplaceRegistratorEvent(index, new CzgReceptCircuitRegistratorEvent(this, c));
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Событие возникает при добавлении бита.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockBitCountChanged(object sender, CZG.CzgElementEventArgs<CzgBlock2> e)
        {
            // Only digital blocks whose LzgName is VInput are resynchronised on a bit count
            // change.
            if (!(e.Element is CzgDigitalBlock block) || block.LzgName != "VInput")
            {
                return;
            }

            if (e.Element.ContainsDigitalInputCircuits)
            {
                // ReceptCircuits of the whole list is the reference for both the insert positions
                // and the stale check.
                var receptCircuits = this.m_BlocksList.ReceptCircuits;

                BeginUpdate();
                try
                {
                    // The snapshot is taken before inserting, so the removal loop below only looks
                    // at events that existed before this call.
                    var currentEvents = this.OfType<CzgReceptCircuitRegistratorEvent>().ToList();

                    foreach (var receptCircuit in block.Circuits.OfType<CzgReceptBlockCircuit2>())
                    {
                        if (!currentEvents.Any(r => r.ReceptCircuit.Equals(receptCircuit)))
                        {
                            // Missing events go straight to the circuit's position in
                            // ReceptCircuits, without the reserved-slot offset that GetValidIndex
                            // adds.
                            this.InsertRegistratorEvent(receptCircuits.IndexOf(receptCircuit), new CzgReceptCircuitRegistratorEvent(this, receptCircuit));
                        }
                    }

                    foreach (var currentEvent in currentEvents)
                    {
                        // An event whose circuit is no longer in ReceptCircuits, for example after
                        // the bit count shrank, is removed.
                        if (!receptCircuits.Contains(currentEvent.ReceptCircuit))
                        {
                            this.RemoveRegistratorEvent(currentEvent);
                        }
                    }
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Событие возникает при удалении блока.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockRemoved(object sender, CZG.CzgElementEventArgs<CzgBlock2> e)
        {
            // Runs when the removed block or its first extended block had input circuits; other
            // blocks own no events here.
            if (e.Element.ContainsDigitalInputCircuits || (e.Element.ExtendedBlocks.Any() && e.Element.ExtendedBlocks.FirstOrDefault()?.ContainsDigitalInputCircuits == true))
            {
                var receptCircuits = this.m_BlocksList.ReceptCircuits;

                BeginUpdate();
                try
                {
                    var currentEvents = this.OfType<CzgReceptCircuitRegistratorEvent>().ToList();
                    // Removed circuits are already absent from ReceptCircuits, so their events are
                    // the ones selected; iterating a copied list lets the loop change the group.
                    foreach (var regEvent in currentEvents.Where(regEvent => !receptCircuits.Contains(regEvent.ReceptCircuit)))
                    {
                        // With the reserved buffer, a supply circuit's slot is turned into an
                        // empty event in place so the first 16 positions keep their count; other
                        // events are removed outright.
                        if (m_BlocksList.Owner.LZGConfig.SupportReservedDiscreteInputsBuffer() && regEvent.ReceptCircuit.Owner.IsSupply)
                        {
                            this.ReplaceRegistratorEvent(regEvent.BitIndex, new CzgEmptyRegistratorEvent(this));
                        }
                        else
                        {
                            RemoveRegistratorEvent(regEvent);
                        }
                    }
                }
                finally
                {
                    this.EndUpdate();
                }
            }
        }

        /// <summary>
        /// Событие возникает при изменении адреса блока.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockAddressInTheBusChanged(object sender, CZG.CzgElementEventArgs<CzgBlock2> e)
        {
            // A bus address change can reorder ReceptCircuits, so every recept event is moved to
            // its recomputed index.
            if (!e.Element.ContainsDigitalInputCircuits)
            {
                return;
            }

            BeginUpdate();
            try
            {
                var config = OwnerHelper.GetOwner<CzgConfig2>(e.Element);
                var currentEvents = this.OfType<CzgReceptCircuitRegistratorEvent>().ToList();

                foreach (var czgEvent in currentEvents)
                {
                    var circuit = czgEvent.ReceptCircuit;
                    var index = GetValidIndex(circuit, config?.CzgVersion >= (CZGVersion)"4.5.1.1");
                    // Events are moved one at a time in their current order, each to an index
                    // computed on its own.
                    this.MoveRegistratorEventTo(index, czgEvent);
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Событие возникает при изменении наименования бита.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockBitNameChanged(object sender, CZG.CzgObjectEventArgs<CzgDigitalBlockCircuit> e)
        {
            // Only recept circuits that already hold a recept event are renamed.
            if (!(e.Element is CzgReceptBlockCircuit2 circuit) || !(circuit.RegistratratorEvent is CzgReceptCircuitRegistratorEvent czgEvent))
            {
                return;
            }

            // The circuit list is refreshed before the new name is built from the circuit.
            this.m_BlocksList.UpdateReceptCircuitList(false);
            czgEvent.Name = CzgReceptCircuitRegistratorEvent.GetEventName(circuit);
        }

        /// <summary>
        /// Событие возникает при изменении наименования блока.
        /// </summary>
        /// <param name="sender">Отправитель.</param>
        /// <param name="e">Объект, содержащий параметры текущего события.</param>
        private void m_BlocksList_BlockNameChanged(object sender, CZG.CzgElementEventArgs<CzgBlock2> e)
        {
            // Each event name is rebuilt from its circuit, so a block rename is pushed to the
            // events of all its recept circuits; blocks with no circuits are skipped.
            if (!e.Element.ContainsDigitalInputCircuits || !(e.Element is CzgDigitalBlock block) || block.Circuits.IsEmpty())
            {
                return;
            }

            this.BeginUpdate();
            try
            {
                foreach (var circuit in block.Circuits.OfType<CzgReceptBlockCircuit2>())
                {
                    if (circuit.RegistratratorEvent is CzgReceptCircuitRegistratorEvent czgEvent)
                    {
                        czgEvent.Name = CzgReceptCircuitRegistratorEvent.GetEventName(circuit);
                    }
                }
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Возвращает правильный индекс события.
        /// </summary>
        /// <param name="circuit">Цепь.</param>
        /// <param name="isNewVer">Является ли версия 4.5.1.1 и выше.</param>
        /// <returns>Индекс события.</returns>
        public int GetValidIndex(CzgReceptBlockCircuit2 circuit, bool isNewVer)
        {
            // The base position is the circuit's index in ReceptCircuits; the offset below is
            // added to it.
            int index = this.m_BlocksList.ReceptCircuits.IndexOf(circuit);
            // For non-supply circuits in the new layout, the offset is 16 minus the supply block's
            // recept circuits, the number of empty entries SyncReservedEvents pads with. With 5
            // supply recept circuits the offset is 11, so index 5 becomes 16. Without supply
            // inputs it is 16. Supply circuits and the old layout get 0.
            int offsetCircuitCount = isNewVer && !circuit.Owner.IsSupply
                                  ? ReservedInputsBySupplyBlock - (m_BlocksList.SupplyAndControlBlock?.ContainDigitalInputCircuits ?? false ? m_BlocksList.SupplyAndControlBlock.Circuits.Count(c => c is CzgReceptBlockCircuit2) : 0)
                                  : 0;
            int validIndex = index + offsetCircuitCount;

            return validIndex;
        }

        /// <summary>
        /// Синхронизирует зарезервированные события.
        /// </summary>
        /// <exception cref="System.InvalidOperationException">Превышено число блоков.</exception>
        public void SyncReservedEvents()
        {
            // The config is taken from the owning registrator; without reserved discrete inputs
            // support the list is left untouched.
            var czgConfg = OwnerHelper.GetOwner<CzgConfig2>(this.Owner);
            if (!czgConfg.LZGConfig.SupportReservedDiscreteInputsBuffer())
            {
                return;
            }

            this.BeginUpdate();
            try
            {
                // Collects events of circuits owned by the supply and control block that has input
                // circuits, keeping their current list order.
                var czgEvents =
                this._registratorEvents.Where(
                        e => e is CzgReceptCircuitRegistratorEvent czgEvent
                            && czgEvent.ReceptCircuit.Owner is CzgSupplyAndControlBlock suppBlock
                            && suppBlock.ContainDigitalInputCircuits).ToArray();

                // More than 16 such events cannot fit the reserved area, so the call fails;
                // EndUpdate still runs in finally.
                if (czgEvents.Length > ReservedInputsBySupplyBlock)
                {
                    throw new System.InvalidOperationException(string.Format(Resources.ReservedSupplyEventsError, ReservedInputsBySupplyBlock, czgEvents.Length));
                }

                var newEvents = new List<CzgRegistratorEvent2>(ReservedInputsBySupplyBlock);
                newEvents.AddRange(czgEvents);
                // Pads with empty events up to 16 entries: 5 supply events are followed by 11
                // empties.
                for (int i = czgEvents.Length; i < ReservedInputsBySupplyBlock; i++)
                {
                    newEvents.Add(new CzgEmptyRegistratorEvent(this));
                }

                // Everything after the first 16 existing entries is kept; the first 16, whatever
                // they held, are replaced by the rebuilt block.
                var rest = this._registratorEvents.Skip(ReservedInputsBySupplyBlock).ToList();

                // The backing list is rewritten directly rather than through the insert, replace
                // or remove methods.
                this._registratorEvents.Clear();
                this._registratorEvents.AddRange(newEvents);
                this._registratorEvents.AddRange(rest);
            }
            finally
            {
                this.EndUpdate();
            }
        }

        /// <summary>
        /// Обновляет маску ПРЦ для группы.
        /// </summary>
        public void UpdatePrcGroupMask()
        {
            uint remained = 0;
            uint registrationMaskremained = 0;
            uint displayMaskremained = 0;

            // The Prc masks are read once and reused unchanged for every interface.
            var masks = GetRegMasks("Prc");

            // ПРЦ корпуса
            if (masks == null)
            {
                return;
            }

            // The carries are reset for each interface, so every interface's first word starts
            // with an empty carry.
            foreach (var face in Owner.Owner.InterfaceList)
            {
                remained = 0;
                registrationMaskremained = 0;
                displayMaskremained = 0;

                // For each 32-bit word, each of the three masks is shifted up by 16 bits across
                // word boundaries: the low half moves up and the previous word's high half fills
                // the low half.
                for (int k = 0; k < this.Mask32Count; k++)
                {
                    #region Touch and change

                    uint ppRegMask2 =
                        masks[CZG.Registrator.RegistratorMaskType.Enabled][k];

                    uint lo_ppRegMask2 = ppRegMask2 & 0x0000FFFF;
                    // ReservedInputsBySupplyBlock is 16, so this shift brings the high half down
                    // to the low 16 bits.
                    uint hi_ppRegMask2 = (ppRegMask2 & 0xFFFF0000) >> ReservedInputsBySupplyBlock;

                    // Example: input words 0xAAAABBBB and 0xCCCCDDDD give 0xBBBB0000 and
                    // 0xDDDDAAAA; the last word's high half is carried out and not written.
                    uint ppRegMask = (lo_ppRegMask2 << ReservedInputsBySupplyBlock) | remained;
                    remained = hi_ppRegMask2;

                    #endregion

                    // The enable mask is written through the conversion setter, unlike the
                    // registration and display masks.
                    SetRegistrationEnableMask32_Convertation(k, face, ppRegMask);

                    #region Touch and change

                    uint ppRegMask2_reg =
                        masks[CZG.Registrator.RegistratorMaskType.Registration][k];

                    uint lo_ppRegMask2_reg = ppRegMask2_reg & 0x0000FFFF;
                    uint hi_ppRegMask2_reg = (ppRegMask2_reg & 0xFFFF0000) >> ReservedInputsBySupplyBlock;

                    // Same 16-bit shift with its own carry, for the registration mask.
                    uint ppRegMask_reg = (lo_ppRegMask2_reg << ReservedInputsBySupplyBlock) | registrationMaskremained;
                    registrationMaskremained = hi_ppRegMask2_reg;

                    #endregion

                    SetRegistrationMask32(k, face, ppRegMask_reg);

                    #region Touch and change

                    uint ppRegMask2_display = masks[CZG.Registrator.RegistratorMaskType.Display][k];

                    uint lo_ppRegMask2_display = ppRegMask2_display & 0x0000FFFF;
                    uint hi_ppRegMask2_display = (ppRegMask2_display & 0xFFFF0000) >> ReservedInputsBySupplyBlock;

                    // Same 16-bit shift with its own carry, for the display mask.
                    uint ppRegMask_display = (lo_ppRegMask2_display << ReservedInputsBySupplyBlock) | displayMaskremained;
                    displayMaskremained = hi_ppRegMask2_display;

                    #endregion

                    SetDisplayMask32(k, face, ppRegMask_display);
                }
            }
        }

        /// <inheritdoc />
        public override int Mask32Count
        {
            get
            {
                // Counts 16-bit input words over every digital input block and its extended
                // blocks, plus one word when a supply block exists.
                int destMask16Count = Owner.Owner.BlockList.GetDigitalInputsBlocks.Concat(Owner.Owner.BlockList.GetDigitalInputsBlocks.SelectMany(x => x.ExtendedBlocks)).Sum(block => block.InputsWordsCount) +
                                      (Owner.Owner.BlockList.SupplyAndControlBlock == null ? 0 : 1);

                // Two 16-bit words fit in each 32-bit mask, rounded up: 4 words give 2 masks, 5
                // give 3.
                return (int)System.Math.Ceiling(destMask16Count / 2.0);
            }
        }

        /// <inheritdoc />
        public override CZG.Registrator.ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
        {
            int indexAccummulator = 0;
            int invertedBitIndexAccumulator = 0;
            List<CzgDigitalBlock> blocks = new List<CzgDigitalBlock>();

            // Blocks are listed as each digital input block followed by its extended blocks; bit
            // ranges are assigned in this order below.
            this.m_BlocksList.GetDigitalInputsBlocks.Each(x =>
            {
                blocks.Add(x);
                x.ExtendedBlocks.Each(b => blocks.Add(b));
            });

            // When BlockP216Supported returns true and a supply block exists, it goes first and
            // its bits come before all others.
            if (this.Owner.Owner.BlockP216Supported() && m_BlocksList.SupplyAndControlBlock != null)
            {
                blocks.Insert(0, this.m_BlocksList.SupplyAndControlBlock);
            }

            foreach (var block in blocks)
            {
                // Each block spans InputsWordsCount * WordBitsCount bits; a bitIndex at or past
                // the end of that span skips the block.
                if (bitIndex >= invertedBitIndexAccumulator + block.InputsWordsCount * Features.WordBitsCount)
                {
                    // Skipping advances the event position by 16 for a supply block with the
                    // reserved buffer, otherwise by the block's recept circuit count.
                    indexAccummulator += (block.IsSupply && block.Owner.Owner.LZGConfig.SupportReservedDiscreteInputsBuffer()) ? ReservedInputsBySupplyBlock : block.InputBufferCircuits.OfType<CzgReceptBlockCircuit2>().Count();
                    invertedBitIndexAccumulator += block.InputsWordsCount * Features.WordBitsCount;
                    continue;
                }

                // Offset of the bit inside the block whose span contains it.
                var index = bitIndex - invertedBitIndexAccumulator;
                // Only offsets that land on a recept circuit map to an event.
                if (index < block.InputBufferCircuits.Count && block.InputBufferCircuits[index] is CzgReceptBlockCircuit2 circuit)
                {

                    var circuits = block.InputBufferCircuits.OfType<CzgReceptBlockCircuit2>().ToList();
                    var circuitIndex = circuits.IndexOf(circuit);

                    if (circuitIndex >= 0)
                    {
                        // Example: with a reserved-buffer supply block first, a bit in the next
                        // block that falls on its third recept circuit maps to event 16 + 2 = 18.
                        var eventIndex = indexAccummulator + circuitIndex;

                        // Out-of-range event positions yield null rather than throwing.
                        return eventIndex >= 0 && eventIndex < this.EventCount ? this[eventIndex] : null;
                    }
                }

                // The search stops at the first block whose span contains the bit, even when no
                // event is found there.
                return null;
            }

            // Reached when bitIndex lies past every block.
            return null;
        }

        /// <summary>
        /// Возвращает название регистраторного события.
        /// </summary>
        /// <param name="czgRegistratorEvent">Регистраторное событие.</param>
        /// <returns>Название регистраторного события.</returns>
        protected override string GetRegistratorEventName(CZG.Registrator.ICZGRegistratorEvent czgRegistratorEvent)
        {
            // The direct cast throws for any other event type, while a null event reaches
            // GetEventName as a null circuit.
            CzgReceptCircuitRegistratorEvent evnt = (CzgReceptCircuitRegistratorEvent)czgRegistratorEvent;
            return CzgReceptCircuitRegistratorEvent.GetEventName(evnt?.ReceptCircuit);
        }

        /// <summary>
        /// Возвращает путь.
        /// </summary>
        /// <returns>Путь.</returns>
        public override string GetPath()
        {
            // The resource format string is filled with Title using the invariant culture.
            return string.Format(System.Globalization.CultureInfo.InvariantCulture, Resources.EventRecorderGroup, Title);
        }

        #endregion
    }
}
