using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Iec61850.Goose.Configuration;

namespace Melrevio.CZGLib.CZG2.Iec61850
{
    /// <summary>
    /// Events are marked NonSerialized, so subscribers are not carried through serialization and
    /// must be bound again afterwards.
    /// </summary>
    [Serializable]
    public class InGoosePacketDataEntryList : CzgChildObjectList<InGoosePacketDataEntry>
    {
        /// <summary>
        /// Placeholders are the 1-based packet number and the 1-based entry position.
        /// </summary>
        public const string NameTemplate = "Goose.In.{0}.{1}";
        public const int MaxVlanId = 4094;
        public const int MinVlanId = 2;

        public InGoosePacketDataEntryList(CZGObject owner) : base(owner)
        {
        }


        /// <summary>
        ///     Fires when adding a data entry
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> AddDataEntryHandler;

        /// <summary>
        ///     Initiates the event when adding another data entry
        /// </summary>
        /// <param name="dataEntry">Data entry</param>
        public void OnDataEntryAdded(InGoosePacketDataEntry dataEntry)
        {
            BindEvents(dataEntry);

            if (string.IsNullOrEmpty(dataEntry.PacketName))
                dataEntry.PacketName = GetNewDataEntryName();

            // Every entry's IntAddr is rewritten, not only the new one, because positions of the
            // others may have shifted.
            SyncIntAddresses();

            HandleEventHandler(dataEntry, AddDataEntryHandler);
        }

        /// <summary>
        ///     Fires when you delete a data entry
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> RemoveDataEntryHandler;

        /// <summary>
        ///     Initiates the event when removing a data entry
        /// </summary>
        /// <param name="dataEntry">Data entry</param>
        public void OnDataEntryRemoved(InGoosePacketDataEntry dataEntry)
        {
            UnbindEvents(dataEntry);

            // Resyncs the remaining entries after a removal for the same reason as on add.
            SyncIntAddresses();

            HandleEventHandler(dataEntry, RemoveDataEntryHandler);
        }

        /// <summary>
        ///     Fires when changing the list
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> ChangedDataEntryHandler;

        /// <summary>
        ///     Initializes the event hanler on change
        /// </summary>
        /// <param name="dataEntry"></param>
        public void OnDataEntryChanged(InGoosePacketDataEntry dataEntry)
        {
            HandleEventHandler(dataEntry, ChangedDataEntryHandler);
        }

        /// <summary>
        ///     Fires on renaming
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> RenameDataEntryHandler;

        /// <summary>
        ///     Initiates a rename event
        /// </summary>
        /// <param name="dataEntry"></param>
        public void OnDataEntryRename(InGoosePacketDataEntry dataEntry)
        {
            HandleEventHandler(dataEntry, RenameDataEntryHandler);
        }


        /// <summary>
        ///     Fires when the path to receiver(GOOSE receiver path name) is removed
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CustomEventArgs<string>> ReceiverPathRemovedHandler;

        /// <summary>
        ///     Calls the receiver path remove handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReceiverPathRemovedHandler(object sender, CustomEventArgs<string> e)
        {
            // The handler is copied to a local so a concurrent unsubscribe cannot null it between
            // the check and the call.
            var handler = ReceiverPathRemovedHandler;
            if (handler != null) handler(sender, e);
        }

        /// <summary>
        ///     Fires when the path to receiver(GOOSE receiver path name) is added
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CustomEventArgs<string>> ReceiverPathAddedHandler;

        /// <summary>
        ///     Calls the receiver path add handler
        /// </summary>
        /// <param name="sender"></param>
        /// <param name="e"></param>
        private void OnReceiverPathAddedHandler(object sender, CustomEventArgs<string> e)
        {
            var handler = ReceiverPathAddedHandler;
            if (handler != null) handler(sender, e);
        }


        [field: NonSerialized]
        public event EventHandler<CzgParameterEventArgs> ExternalReferenceParameterChanged;

        private void OnExternalReferenceParameterChanged(object sender, CzgParameterEventArgs e)
        {
            var handler = ExternalReferenceParameterChanged;
            if (handler != null) handler(sender, e);
        }


        /// <summary>
        ///     Call the event handler if it is not null
        /// </summary>
        /// <param name="dataEntry"></param>
        /// <param name="handler"></param>
        private void HandleEventHandler(InGoosePacketDataEntry dataEntry,
            EventHandler<CzgElementEventArgs<InGoosePacketDataEntry>> handler)
        {
            if (handler == null) return;
            handler(this, new CzgElementEventArgs<InGoosePacketDataEntry>(dataEntry));
        }

        /// <summary>
        ///     Overridden base add method
        /// </summary>
        /// <param name="dataEntry"></param>
        public new void Add(InGoosePacketDataEntry dataEntry)
        {
            // The entry must be in the list before OnDataEntryAdded, so naming and address sync
            // see it.
            base.Add(dataEntry);
            OnDataEntryAdded(dataEntry);
        }

        /// <summary>
        ///     Notifies for a packet's data if the add event has fired
        /// </summary>
        /// <param name="dataEntry"></param>
        public void UpdateDataEntryHandleEvent(InGoosePacketDataEntry dataEntry)
        {
            // Raises the add event again without binding, naming or resyncing addresses.
            HandleEventHandler(dataEntry, AddDataEntryHandler);
        }

        /// <summary>
        ///     Overridden base method(remove an object)
        /// </summary>
        /// <param name="dataEntry"></param>
        public new void Remove(InGoosePacketDataEntry dataEntry)
        {
            base.Remove(dataEntry);
            OnDataEntryRemoved(dataEntry);
        }

        /// <summary>
        ///     Gets a new data packet's name
        /// </summary>
        /// <returns></returns>
        public string GetNewDataEntryName()
        {
            // The packet number is the 1-based position of the owning packet in its settings.
            // Owner must be an InGoosePacketSettings and Owner.Owner an InGooseSettings, or the
            // casts throw.
            var gooseNum = ((InGooseSettings) Owner.Owner).PacketSettings.IndexOf((InGoosePacketSettings) Owner) + 1;

            var names = this.Select(x => x.PacketName).ToList();
            // Range(1, Count) is taken after the new entry is already in the list, so there is one
            // more candidate than named entries and a gap is found. With GI1.1 and GI1.2 taken and
            // a new unnamed entry, Count is 3 and 3 is chosen. FirstOrDefault yields 0 when no
            // candidate is free, including an empty list.
            var newIndex = Enumerable.Range(1, Count).FirstOrDefault(x => !names.Contains(string.Format(CultureInfo.CurrentCulture, "GI{0}.{1}", gooseNum, x)));
            // Lifts the 0 from FirstOrDefault to 1, so the result may repeat an existing name when
            // every candidate is taken.
            newIndex = Math.Max(newIndex, 1);
            return string.Format(CultureInfo.CurrentCulture, "GI{0}.{1}", gooseNum, newIndex);
        }

        /// <summary>
        ///    Adds a data for the packet by the user
        /// </summary>
        /// <param name="dataEntry"></param>
        /// <param name="inputName"> </param>
        public virtual void AddByUser(InGoosePacketDataEntry dataEntry, string inputName = null, CzgDigitalBlockCircuit startCircuit = null)
        {
            // Add already names the entry through OnDataEntryAdded. The check below only acts if
            // the name was cleared in between.
            Add(dataEntry);

            if (string.IsNullOrEmpty(dataEntry.PacketName))
                dataEntry.PacketName = GetNewDataEntryName();

            BindingDataEntry(dataEntry, inputName, startCircuit);
        }

        /// <summary>
        ///     Inserts an item at the specified position
        /// </summary>
        /// <param name="index"></param>
        /// <param name="dataEntry"></param>
        public new void Insert(int index, InGoosePacketDataEntry dataEntry)
        {
            base.Insert(index, dataEntry);
            OnDataEntryAdded(dataEntry);
        }


        private void UnbindEvents(InGoosePacketDataEntry dataEntry)
        {
            if (dataEntry == null)
                return;

            //Removes a handling of the adding and removing path events 
            dataEntry.ExternalReference.ReceiverPathRemovedHandler -= OnReceiverPathRemovedHandler;
            dataEntry.ExternalReference.ReceiverPathAddedHandler -= OnReceiverPathAddedHandler;

            dataEntry.ExternalReference.CzgParameterChanged -= OnExternalReferenceParameterChanged;
        }

        private void BindEvents(InGoosePacketDataEntry dataEntry)
        {
            if (dataEntry == null)
                return;

            //Subscribe once to the path adding/removing events
            dataEntry.ExternalReference.ReceiverPathRemovedHandler -= OnReceiverPathRemovedHandler;
            dataEntry.ExternalReference.ReceiverPathRemovedHandler += OnReceiverPathRemovedHandler;

            dataEntry.ExternalReference.ReceiverPathAddedHandler -= OnReceiverPathAddedHandler;
            dataEntry.ExternalReference.ReceiverPathAddedHandler += OnReceiverPathAddedHandler;

            dataEntry.ExternalReference.CzgParameterChanged -= OnExternalReferenceParameterChanged;
            dataEntry.ExternalReference.CzgParameterChanged += OnExternalReferenceParameterChanged;
        }

        private void SyncIntAddresses()
        {
            foreach (var entry in this)
                entry.ExternalReference.IntAddr = entry.ImosGroupName;
        }

        public virtual void InsertByUser(int index, InGoosePacketDataEntry dataEntry, string inputName = null, CzgDigitalBlockCircuit startCircuit = null)
        {
            Insert(index, dataEntry);

            BindingDataEntry(dataEntry, inputName, startCircuit);
        }

        public virtual void BindingDataEntry(InGoosePacketDataEntry dataEntry, string inputName = null, CzgDigitalBlockCircuit startCircuit = null)
        {
            // Entries not yet under a CzgConfig2 get no block or input reserved.
            var config = OwnerHelper.GetOwner<CzgConfig2>(dataEntry);
            if (config == null) return;

            if (dataEntry.DataType == InGoosePacketDataEntryType.@float)
            {
                CzgVirtualAnalogInputBlock block;
                var index = SearchFreeIndex(config, out block);
                dataEntry.Block1 = block;
                // SearchFreeIndex returns a 1-based index, so one is subtracted to reach the
                // input.
                dataEntry.VirtualAnalogInput = block.Inputs[index - 1];
                if (string.IsNullOrEmpty(dataEntry.VirtualAnalogInput.Name))
                    dataEntry.VirtualAnalogInput.Name = inputName ?? string.Format(NameTemplate, dataEntry.Owner.Index + 1, IndexOf(dataEntry) + 1);
            }
            else
            {
                CzgVirtualInputsBlock virtualInputsBlock;
                var indexDataEntry = SearchFreeIndex(config, out virtualInputsBlock, startCircuit);
                dataEntry.Block1 = virtualInputsBlock;
                dataEntry.BitIndex1 = indexDataEntry;
                // An existing circuit name is kept. Only an unnamed circuit gets inputName or the
                // template name.
                if (string.IsNullOrEmpty(virtualInputsBlock.Circuits[dataEntry.BitIndex1 - 1].Name))
                    virtualInputsBlock.Circuits[dataEntry.BitIndex1 - 1].Name = inputName ?? string.Format(NameTemplate, dataEntry.Owner.Index + 1, IndexOf(dataEntry) + 1);

                if (dataEntry.DataType == InGoosePacketDataEntryType.bitstring2 || dataEntry.DataType == InGoosePacketDataEntryType.dps)
                {
                    CzgVirtualInputsBlock secondVirtualInputsBlock;
                    // The second search runs after Block1 and BitIndex1 are set on an entry
                    // already in the list, so the first circuit counts as busy and the second
                    // signal gets a different circuit.
                    var indexNextSignal = SearchFreeIndex(config, out secondVirtualInputsBlock, startCircuit);
                    dataEntry.Block2 = secondVirtualInputsBlock;
                    dataEntry.BitIndex2 = indexNextSignal;
                    if (string.IsNullOrEmpty(secondVirtualInputsBlock.Circuits[dataEntry.BitIndex2 - 1].Name))
                        secondVirtualInputsBlock.Circuits[dataEntry.BitIndex2 - 1].Name = inputName != null ? inputName + "-2" : string.Format(NameTemplate, dataEntry.Owner.Index + 1, IndexOf(dataEntry) + 1) + "-2";
                }
            }
        }

        protected virtual int SearchFreeIndex(CzgConfig2 config, out CzgVirtualInputsBlock virtualInputsBlock, CzgDigitalBlockCircuit startCircuit = null)
        {
            //find all blokcs
            var gooseBlocks = config.BlockList.Where(b => b.LzgBlock.Name == "VInput_GOOSE")
                .OfType<CzgVirtualInputsBlock>().ToList();

            var InGooseSettings = (InGooseSettings)Owner.Owner;
            var hasStartBlock = false;

            CzgVirtualInputsBlock startBlock = null;

            if (startCircuit != null) {
                startBlock = gooseBlocks.FirstOrDefault(b => b.Circuits.Any(c => c == startCircuit));
                hasStartBlock = startBlock != null;
                if (hasStartBlock)
                {
                    // Blocks before the one holding startCircuit are skipped. If no block holds
                    // it, the full list is searched.
                    gooseBlocks = gooseBlocks.GetRange(gooseBlocks.IndexOf(startBlock), 
                        gooseBlocks.Count - gooseBlocks.IndexOf(startBlock));
                }
            }

            CzgBlock2 block = null;
            var freeIndex = -1;
            foreach (var curBlock in gooseBlocks.Distinct())
            {
                //Собираем все используемые цепи ВыхЛС(ВыхЛС (Iec61850 Goose)) в блоке
                var busyIndexes = new List<int>();
                var busyIndexesNextSignal = new List<int>();
                foreach (var inGoosePacketSettings in InGooseSettings.PacketSettings)
                {                    
                    busyIndexes.AddRange(inGoosePacketSettings.DataEntries.Where(de => de.Block1 == curBlock).Select(de => de.BitIndex1).Distinct().ToList());
                    busyIndexesNextSignal.AddRange(inGoosePacketSettings.DataEntries.Where(de => de.Block2 == curBlock).Select(de => de.BitIndex2).Distinct().ToList());
                }

                // A digital block has circuits 1 to 16. A circuit is busy if any entry in any
                // packet of these settings uses it as its first or second signal.
                var asd = Enumerable.Range(1, 16).Except(busyIndexes).Except(busyIndexesNextSignal).ToList();
                if (asd.Any())
                {
                    asd.Sort();
                    if (curBlock == startBlock) {
                        // startCircuit.Index is 0-based, so the start circuit itself is accepted
                        // if free. If nothing from there on is free, the next block is tried.
                        asd = asd.Where(i => i >= startCircuit.Index + 1).ToList();
                        if (!asd.Any())
                            continue;
                    }
                    block = curBlock;
                    freeIndex = asd.FirstOrDefault();
                    break;
                }
            }

            // No free circuit in any searched block: a new block is added and its first circuit is
            // used.
            if (block == null)
            {
                block = config.BlockList.AddVInputGOOSEBlock();
                freeIndex = 1;
            }

            virtualInputsBlock = block as CzgVirtualInputsBlock;

            return freeIndex;
            
        }

        protected virtual int SearchFreeIndex(CzgConfig2 config, out CzgVirtualAnalogInputBlock czgVirtualAnalogInputBlock)
        {
            //Индекс входа (ВАнИн)
            var index = -1;
            //Ищем все блоки входного порта
            var virtualAnalogInputBlock = config.BlockList.Where(b => b.LzgBlock.Name == "VAnalogInput_GOOSE")
                .OfType<CzgVirtualAnalogInputBlock>().FirstOrDefault();

            var InGooseSettings = (InGooseSettings)Owner.Owner;

            if (virtualAnalogInputBlock != null)
            {
                var busyIndexes = new List<int>();

                foreach (var inGoosePacketSettings in InGooseSettings.PacketSettings)
                {
                    busyIndexes.AddRange(inGoosePacketSettings.DataEntries.Where(de => de.Block1 == virtualAnalogInputBlock)
                            .Select(de => de.GetVirtualAnalogInputIndex).Distinct().ToList());
                }

                // Busy indexes are 1-based, so the input's 0-based Index is shifted before
                // comparing.
                var input = virtualAnalogInputBlock.Inputs.FirstOrDefault(input1 => busyIndexes.IndexOf(input1.Index + 1) == -1);

                if (input != null)
                    index = input.Index + 1; //Ищем свободный вход (если все заняты, то вход будет добавлен в блок)
                else
                {
                    // When every input is taken, the block grows by one input, and its 1-based
                    // index equals the new count.
                    virtualAnalogInputBlock.Inputs.Add(new CzgVirtualAnalogInput(virtualAnalogInputBlock));
                    index = virtualAnalogInputBlock.Inputs.Count;
                }
                czgVirtualAnalogInputBlock = virtualAnalogInputBlock;
            }
            else
            {
                // A new analog block gets one input added, which index 1 refers to.
                var block = config.BlockList.AddVAnalogInputGOOSEBlock() as CzgVirtualAnalogInputBlock;
                if (block != null) block.Inputs.Add(new CzgVirtualAnalogInput(block));
                czgVirtualAnalogInputBlock = block;
                index = 1;
            }

            return index;
        }

        /// <summary>
        ///     Delete an item at the specified position
        /// </summary>
        /// <param name="index"></param>
        public new void RemoveAt(int index)
        {
            // The entry is read before removal so it can be passed to OnDataEntryRemoved.
            var dataEntry = this[index];
            base.RemoveAt(index);
            OnDataEntryRemoved(dataEntry);
        }

        /// <summary>
        ///     Move an element in the list with the specified initial and final indices.
        /// </summary>
        /// <param name="from">Initial index</param>
        /// <param name="tO">End index</param>
        public void MoveFromTo(int from, int tO)
        {
            // tO is applied to the list after the entry is taken out. Addresses are resynced, then
            // the change event fires.
            var dataEntry = this[from];
            base.RemoveAt(from);
            base.Insert(tO, dataEntry);
            SyncIntAddresses();
            OnDataEntryChanged(dataEntry);
        }

        /// <summary>
        ///     Delete an item at the specified position (called by user)
        /// </summary>
        /// <param name="index"></param>
        public void RemoveByUserAt(int index)
        {
            // Out-of-range indexes are ignored without an error.
            if (index < 0 || index >= Count) return;
            RemoveAt(index);
        }

        public override string GetPath()
        {
            // The path ends with the next free entry name, not the name of any existing entry.
            return Owner.GetPath() + Features.PathSeparationSymbol + GetNewDataEntryName();
        }
    }
}
