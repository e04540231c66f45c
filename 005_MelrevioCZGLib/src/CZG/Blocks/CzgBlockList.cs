/*
 * Holds the blocks of one CZGConfig and keeps two flat caches, which are rebuilt on each add,
 * remove, address change or recept-number change. The output-circuit cache follows block address
 * order. The recept-circuit cache follows recept block number, then each block's own recept order.
 * The list keeps recept block numbers unique and within 1..count, and finds free addresses,
 * cassette positions and circuits. Freeness is judged against the owner's protection list and Soft
 * settings. Removing a block clears every reference to it held by the owner's Soft settings and
 * protections. BlockAdded and BlockRemoved are raised only after this housekeeping is done.
 */
namespace Melrevio.CZGLib.CZG.Blocks
{
    using System;
    using System.Collections.Generic;
    using System.Collections.ObjectModel;
    using System.Linq;
    using Melrevio.CZGLib.CZG.Protects;
    using Melrevio.CZGLib.CZGConceptModel.Blocks;
    using Melrevio.CZGLib.LZG;

    [Serializable]
    public class CZGBlockList : CzgElementListComponent<CZGBlock, CZGConfig>, ICzgBlockList
    {
        public override string ComponentName
        {
            get { return _ComponentName; }
        }

        public const int DefaultReceptCircuitWorkDtInMs = 15;

        public const int DefaultReceptCircuitReturnDtInMs = 6;

		public const string _ComponentName = "Bloks";

		public ICzgParameter<int> ReceptCircuitReturnDtInMs_Param { get; private set; }

        public CZGBlockList(CZGConfig owner)
            : base(owner)
        {
            this.m_OutputCircuits = new List<CZGOutputBlockCircuit>();
            this.OutputCircuits = this.m_OutputCircuits.AsReadOnly();

            this.m_ReceptCircuits = new List<CZGReceptCircuit>();
            this.ReceptCircuits = this.m_ReceptCircuits.AsReadOnly();

            // The work-time default constant is not stored as a parameter here. Only the return
            // time is.
            this.ReceptCircuitReturnDtInMs_Param = this.CreateCzgParameter(DefaultReceptCircuitReturnDtInMs);
        }

        public CZGBlock this[string name]
        {
            // Uses an ordinal name match and returns the first match, or null.
            get { return this.Where(b => String.CompareOrdinal(b.Name, name) == 0).FirstOrDefault(); }
        }

        /// <summary>
        /// Counts blocks with at least one Recept group, using the first-circuit test of
        /// ContainsCircuitsOfType.
        /// </summary>
        public int ReceptBlocksCount
        {
            get { return this.Count(block => block.ContainsCircuitsOfType(Block8Type.Recept)); }
        }

        public int ReceptCircuitReturnDtInMs
        {
            get { return this.GetCzgParameterValue(this.ReceptCircuitReturnDtInMs_Param); }
            set { this.SetCzgParameterValue(this.ReceptCircuitReturnDtInMs_Param, value); }
        }

        private CZGBlock[] GetBlocksByReceptBlockNumber(int receptBlockNumber)
        {
            // Matches on the number alone, so blocks without recept circuits but with the same
            // number are included.
            var list = new List<CZGBlock>();
            foreach (var block in this)
                if (block.ReceptBlockNumber == receptBlockNumber)
                    list.Add(block);

            return list.ToArray();
        }

        public ReadOnlyCollection<CZGOutputBlockCircuit> OutputCircuits { get; private set; }

        private List<CZGOutputBlockCircuit> m_OutputCircuits;

        public ReadOnlyCollection<CZGReceptCircuit> ReceptCircuits { get; private set; }

        private List<CZGReceptCircuit> m_ReceptCircuits;

        /// <summary>
        /// Flattens blocks in GetBlocksSortedByAddress order. The position in this sequence is what
        /// IndexOfOutputCircuit returns.
        /// </summary>
        private IEnumerable<CZGOutputBlockCircuit> GetOutputCircuits()
        {
            return GetBlocksSortedByAddress().SelectMany(block => block.Circuits).OfType<CZGOutputBlockCircuit>();
        }

        /// <summary>
        /// Recept blocks are taken in ascending recept number, each contributing its ReceptCircuits
        /// in block order. IndexOfReceptCircuit returns global positions in this order.
        /// </summary>
        private IEnumerable<CZGReceptCircuit> GetReceptCircuits()
        {
            return GetReceptBlocksSortedByReceptBlockNumber()
                .SelectMany(block => block.ReceptCircuits);
        }

        #region CzgElementListComponent<...> Members

        /// <summary>
        /// The base Add runs first, so the block is already included when the caches are rebuilt.
        /// </summary>
        public void Add(CZGBlock block)
        {
            base.Add(block);
            this.OnBlockAdded(block);
        }

        public void Insert(int index, CZGBlock block)
        {
            base.Insert(index, block);
            this.OnBlockAdded(block);
        }

        #endregion

        #region CzgElementCollection<CZGBlock> Members

        public void RemoveBlock(CZGBlock block)
        {
            this.Remove(block);
            this.OnBlockRemoved(block);
        }

        public void RemoveBlockAt(int index)
        {
            if (index < 0 || index >= this.Count)
                throw new ArgumentOutOfRangeException("index");
            this.RemoveBlock(this[index]);
        }

        /// <summary>
        /// Removing one block at a time sends every block through RemoveBlock, so the owner cleanup
        /// and the BlockRemoved event run for each.
        /// </summary>
        public void Clear()
        {
            while (this.Count > 0)
                this.RemoveBlockAt(0);
        }

        #endregion

        #region ICzgBlockList Members

        IEnumerable<ICzgBlock> ICzgBlockList.Items
        {
            get { return this.Cast<ICzgBlock>(); }
        }

        ICzgBlock ICzgBlockList.this[int index]
        {
            get { return this[index]; }
        }

        public ICzgBlock GetBlock(int blockIndex)
        {
            return this[blockIndex];
        }

        public CZGBlock GetBlockByAddress(int blockAddress)
        {
            return this.FirstOrDefault(block => block.Address == blockAddress);
        }

        /// <summary>
        /// Re-sorts on every call. Index 0 is the recept block with the lowest number.
        /// </summary>
        public CZGBlock GetReceptBlock(int index)
        {
            var blocks = this.GetReceptBlocksSortedByReceptBlockNumber();
            if (index < 0 || index >= blocks.Count)
                throw new ArgumentOutOfRangeException("index", index, "Incorrent recept block index.");

            return blocks[index];
        }

        public CZGBlock GetBlock(string lzgBlockName, string blockName)
        {
            var blocks = this.GetAllBlocks(lzgBlockName, blockName);
            return blocks.Count > 0 ? blocks[0] : null;
        }

        /// <summary>
        /// Both names must match ordinally.
        /// </summary>
        public IList<CZGBlock> GetAllBlocks(string lzgBlockName, string blockName)
        {
            return this.FindAll(block =>
            {
                if (String.CompareOrdinal(block.LZGBlock.Name, lzgBlockName) == 0)
                    if (String.CompareOrdinal(block.Name, blockName) == 0)
                        return true;
                return false;
            });
        }

        public IList<CZGBlock> GetReceptBlocksSortedByReceptBlockNumber()
        {
            return
                this.Where(block => block.ContainsCircuitsOfType(Block8Type.Recept))
                .OrderBy(block => block.ReceptBlockNumber).ToList();
        }

        /// <summary>
        /// Positive addresses come first in ascending order, followed by address-0 blocks in list
        /// order. Only blocks with address 0 or greater appear. Example: addresses 3, 0, 1 → 1, 3,
        /// 0.
        /// </summary>
        public IList<CZGBlock> GetBlocksSortedByAddress()
        {
            return
                this.Where(block => block.Address > 0).OrderBy(block => block.Address)
                .Union(this.Where(block => block.Address == 0)).ToList();
        }

        public IList<CZGBlock> GetBlocksSortedByName()
        {
            return
                this.OrderBy(block => block.Name, new BlockNameComparer()).ToList();
        }
        #endregion

        public int IndexOfReceptCircuit(CZGReceptCircuit receptCircuit)
        {
            return this.m_ReceptCircuits.IndexOf(receptCircuit);
        }

        public int IndexOfOutputCircuit(CZGOutputBlockCircuit outCircuit)
        {
            return this.m_OutputCircuits.IndexOf(outCircuit);
        }

        /// <summary>
        /// Returns the smallest positive number not held by any recept block. Non-recept blocks are
        /// ignored. Example: 1, 2, 4 in use → 3.
        /// </summary>
        public int GetFirstFreeReceptBlockNumber()
        {
            var newNumber = 1;

            while (!this.All(block => !(block.ContainsCircuitsOfType(Block8Type.Recept) && (block.ReceptBlockNumber == newNumber))))
            {
                newNumber++;
            }

            return newNumber;
        }

        /// <summary>
        /// Корректирует рецептные номера блоков таким образом,
        /// чтобы они были непрерывной последовательностью целых чисел начиная с 1.
        /// </summary>
        public void CorrectReceptBlocksNumbers()
        {
            // Only numbers ≤ 0 or above the recept block count are reassigned. Example: numbers 1,
            // 5, 2 with three recept blocks → the 5 becomes 3. Each assignment goes through the
            // ReceptBlockNumber setter, which renames circuits and resolves duplicates.
            var receptBlocks = this.Where(b => b.ContainsCircuitsOfType(Block8Type.Recept)).
                ToList();

            foreach (var receptBlock in receptBlocks)
                if ((receptBlock.ReceptBlockNumber <= 0)
                    || (receptBlock.ReceptBlockNumber > this.ReceptBlocksCount))
            {
                receptBlock.ReceptBlockNumber = this.GetFirstFreeReceptBlockNumber();
            }
        }

        /// <summary>
        /// Walks the block's output circuits in order and returns the first one not used anywhere,
        /// or null.
        /// </summary>
        public CZGOutputBlockCircuit GetFirstFreeOutputCircuit(CZGBlock block)
        {
            for (var i = 0; i < block.OutputCircuitCount; i++)
            {
                var circuit = block.GetOutputCircuit(i);
                if (circuit != null && this.CircuitIsFree(circuit))
                    return circuit;
            }

            return null;
        }

        /// <summary>
        /// The method group resolves to the CZGReceptCircuit overload, so only protection
        /// off-circuits are checked.
        /// </summary>
        public CZGReceptCircuit GetFirstFreeReceptCircuit(CZGBlock block)
        {
            return Enumerable.Range(0, block.ReceptCircuitCount)
                              .Select(i => block.GetReceptCircuit(i))
                              .FirstOrDefault(CircuitIsFree);
        }

        /// <summary>
        /// Показывает свободна ли цепь, т.е. не используется ли она в описании логической защиты.
        /// </summary>
        public bool CircuitIsFree(CZGBlockCircuit circuit)
        {
            // A circuit is used if a protection has it as its on/off indication circuit, or if the
            // Soft error, trip or measuring-organ settings contain it. Without an owner every
            // circuit counts as free.
            if (Owner != null)
            {
                foreach (var prot in Owner.ProtectList)
                    if (prot.OnOffIndicationVD == circuit)  // Цепь является ВД-цепью срабатывания или неисправности
                        return false;
                if (Owner.Soft.ErrorBit.Contains(circuit))
                    // Цепь объявлена качестовй "Неисправность" в Программе
                    return false;
                if (Owner.Soft.SrabBits.Contains(circuit))
                    return false;
                if (Owner.Soft.MeasuringOrganBlockEight.Contains(circuit))
                    return false;
            }

            return true;
        }

        /// <summary>
        /// Показывает свободна ли цепь, т.е. не используется ли она в описании логической защиты.
        /// </summary>
        public bool CircuitIsFree(CZGReceptCircuit circuit)
        {
            if (Owner != null)
                return !Owner.ProtectList.Any(protect => protect.OffReceptCircuit == circuit);

            return true;
        }

        public CZGBlock GetLogicBlock()
        {
            return this.FirstOrDefault(block => block.LZGBlock.BlockType == Melrevio.CZGLib.LZG.BlockType.Logical);
        }

        /// <summary>
        /// Returns the smallest positive position not used by any block, whatever its cassette.
        /// Example: 1, 2, 3 used → 4.
        /// </summary>
        public int GetFreeBlockPositionInCassette()
        {
            var blockPosition = 1;

            while (!this.All(block => !(block.PositionInCassette == blockPosition)))
            {
                ++blockPosition;
            }

            return blockPosition;
        }

        /// <summary>
        /// Real blocks take addresses 1–8 and virtual blocks take 9–12. The first unused address in
        /// the range is returned. Example: real 1 and 2 used → 3.
        /// </summary>
        public int GetFreeBlockAddress(bool isVirtualBlock)
        {
            var firstAddress = 1;
            var lastAddress = 8;

            if (isVirtualBlock)
            {
                firstAddress = 9;
                lastAddress = 12;
            }

            for (var address = firstAddress; address <= lastAddress; address++)
            {
                if (this.All(block => !(block.Address == address)))
                    return address;    
            }

            return 0; // не нашли свободный адрес.
        }

        /// <summary>
        /// Sorts Bloks in this list by Address using Comparison defined by GetBlosksSortedByAddress() 
        /// </summary>
        internal void SortBlocksByAddress()
        {
            var sortedBlocks = this.GetBlocksSortedByAddress();
            // Orders blocks by their position in the sorted snapshot, so the stored order matches
            // GetBlocksSortedByAddress.
            this.Sort((b1, b2) => sortedBlocks.IndexOf(b1) - sortedBlocks.IndexOf(b2));
        }

        #region Events

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGBlock>> BlockAdded;

        /// <summary>
        /// Renumbering runs before the recept cache is rebuilt, so the cache uses corrected
        /// numbers. Digital blocks are also registered with the owner's matrix.
        /// </summary>
        protected void OnBlockAdded(CZGBlock block)
        {
            this.CorrectReceptBlocksNumbers();
            this.m_OutputCircuits.Clear();
            this.m_OutputCircuits.AddRange(this.GetOutputCircuits());

            this.m_ReceptCircuits.Clear();
            this.m_ReceptCircuits.AddRange(this.GetReceptCircuits());

            if (block.IsDigitalBlock)
                Owner.Matrix.AddOutputBlock(block);

            if (this.BlockAdded != null)
                this.BlockAdded(this, new CzgElementEventArgs<CZGBlock>(block));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGBlock>> BlockRemoved;

        /// <summary>
        /// The caches are rebuilt even with no owner. The owner cleanup follows: Soft references to
        /// the block are reset (mask 0, eight index −1), and protection circuit references that
        /// point into the block's circuits are set to null.
        /// </summary>
        protected void OnBlockRemoved(CZGBlock block)
        {
            this.CorrectReceptBlocksNumbers();
            this.m_OutputCircuits.Clear();
            this.m_OutputCircuits.AddRange(this.GetOutputCircuits());

            this.m_ReceptCircuits.Clear();
            this.m_ReceptCircuits.AddRange(this.GetReceptCircuits());

            if (this.Owner == null)
                return;

            if (block.IsDigitalBlock)
                Owner.Matrix.RemoveOutputBlock(block);

            if (this.Owner.Soft.SrabBits.Block == block)
            {
                this.Owner.Soft.SrabBits.Block = null;
                this.Owner.Soft.SrabBits.CircuitSetMask = 0;
            }
            if (this.Owner.Soft.ErrorBit.Block == block)
            {
                this.Owner.Soft.ErrorBit.Block = null;
                this.Owner.Soft.ErrorBit.CircuitSetMask = 0x0;
            }
            if (this.Owner.Soft.MeasuringOrganBlockEight.Block == block)
            {
                this.Owner.Soft.MeasuringOrganBlockEight.Block = null;
                this.Owner.Soft.MeasuringOrganBlockEight.EightIndex = -1;
            }

            foreach (var protect in Owner.ProtectList)
            {
                if (protect.OffReceptCircuit != null
                    && block.Circuits.Contains(protect.OffReceptCircuit))
                    // Прежний ВД вывода защиты находится в удаляемом блоке,
                    // удаляем ссылку на несуществующую цепь.
                {
                    protect.OffReceptCircuit = null;
                }

                if (protect.OnOffIndicationVD != null
                    && block.Circuits.Contains(protect.OnOffIndicationVD))
                    // Прежняя ВД срабатывания и неисправности находится в удаляемом блоке,
                    // удаляем ссылку на несуществующую цепь.
                {
                    protect.OnOffIndicationVD = null;
                }
            }

            if (this.BlockRemoved != null)
                this.BlockRemoved(this, new CzgElementEventArgs<CZGBlock>(block));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGBlock>> BlockNameChanged;

        internal void OnBlockNameChanged(CZGBlock block)
        {
            if (this.BlockNameChanged != null)
                this.BlockNameChanged(this, new CzgElementEventArgs<CZGBlock>(block));
        }

        [field: NonSerialized]
        public event EventHandler<CzgBlockCircuitEventArgs> BlockCircuitNameChanged;

        internal void OnBlockCircuitNameChanged(CZGBlockCircuit circuit)
        {
            if (this.BlockCircuitNameChanged != null)
                this.BlockCircuitNameChanged(this, new CzgBlockCircuitEventArgs(circuit));
        }

        /// <summary>
        /// Starts with an empty handler, so it is never null unless all handlers are removed.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGBlock>> BlockAddressChanged =
            (p1, p2) => { };

        /// <summary>
        /// Only the output cache is rebuilt, because the recept order depends on recept numbers,
        /// not addresses.
        /// </summary>
        internal void OnBlockAddressChanged(CZGBlock block)
        {
            this.m_OutputCircuits.Clear();
            this.m_OutputCircuits.AddRange(this.GetOutputCircuits());

            if (this.BlockAddressChanged != null)
                this.BlockAddressChanged(this, new CzgElementEventArgs<CZGBlock>(block));
        }

        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CZGBlock>> ReceptBlockNumberChanged;

        internal void OnReceptBlockNumberChanged(CZGBlock block)
        {
            // If another block already holds this number, the first such block moves to the first
            // free number. That number is computed while both blocks share it, so it differs from
            // both. The assignment runs this handler again for the moved block. Example: numbers
            // 1, 2, 3 and the third is set to 1 → the old block 1 becomes 3.
            if (block.ReceptBlockNumber > 0)
            {
                var blocksWithSameReceptNumer = new List<CZGBlock>();
                blocksWithSameReceptNumer.AddRange(GetBlocksByReceptBlockNumber(block.ReceptBlockNumber));
                blocksWithSameReceptNumer.Remove(block);

                if (blocksWithSameReceptNumer.Count > 0)
                    blocksWithSameReceptNumer[0].ReceptBlockNumber = GetFirstFreeReceptBlockNumber();
            }

            // Rebuilt on every change, including to 0 or negative numbers, which skip the
            // duplicate check.
            this.m_ReceptCircuits.Clear();
            this.m_ReceptCircuits.AddRange(this.GetReceptCircuits());

            if (this.ReceptBlockNumberChanged != null)
                this.ReceptBlockNumberChanged(this, new CzgElementEventArgs<CZGBlock>(block));
        }

        [field: NonSerialized]
        public event EventHandler<CzgObjectEventArgs<CZGReceptCircuit>> ReceptCircuitCabinetInputChanged;

        /// <summary>
        /// Forwards a recept circuit's cabinet-input change to subscribers of this list.
        /// </summary>
        internal void OnReceptCircuitCabinetInputChanged(CZGReceptCircuit receptCircuit)
        {
            if (this.ReceptCircuitCabinetInputChanged != null)
                this.ReceptCircuitCabinetInputChanged(this, new CzgObjectEventArgs<CZGReceptCircuit>(receptCircuit));
        }

        #endregion
    }
}
