/*
 * Describes a block and its circuits. On construction BlockData pre-fills a fixed list of 32
 * circuit records, so every slot from 0 to 31 exists from the start and is filled in place rather
 * than added.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using Melrevio.CZGLib.CZGConceptModel.Blocks;

namespace Melrevio.CzgServices.CZGImport
{
    public class BlockCircuitData
    {
        public string Name { get; set; }
        public string FunctionTypePrefix { get; set; }
        public string FunctionTypeSuffix { get; set; }
        public bool SignalFixing { get; set; }
        public string FSAddress { get; set; }
        public LedColor LedColor { get; set; }
        public TimeSpan ReturnDt { get; set; }

        /// <summary>
        /// FunctionTypePrefix starts empty rather than null; the suffix and address stay null, and
        /// the other fields keep their defaults.
        /// </summary>
        public BlockCircuitData(string name)
        {
            Name = name;
            FunctionTypePrefix = string.Empty;
        }
    }

    public class BlockData
    {
        private const int MaxCircuitCount = 32;

        public ICzgBlock CzgBlock { get; set; }
        public IList<BlockCircuitData> Circuits
        {
            get { return _circuits; }
        }

        public string Name { get; set; }
        public string LibBlockName { get; set; }

        public int CassetteIndex { get; set; }

        /// <summary>
        /// Chains to the two-string constructor, so a default block also gets all 32 empty
        /// circuits.
        /// </summary>
        public BlockData()
            : this(string.Empty, string.Empty)
        {
        }

        /// <summary>
        /// The field initializer runs before any constructor body, so the list already exists when
        /// the loop fills it.
        /// </summary>
        private readonly List<BlockCircuitData> _circuits
            = new List<BlockCircuitData>();

        public BlockData(string name, string libBlockName)
        {
            Name = name;
            LibBlockName = libBlockName;
            for (var i = 0; i < MaxCircuitCount; i++)
                _circuits.Add(new BlockCircuitData(string.Empty));
        }

        public BlockCircuitData GetBlockCircuit(int index)
        {
            // Checks against the constant, not the list's current count. For example, index 31
            // returns the last pre-filled circuit, while -1 or 32 throws
            // ArgumentOutOfRangeException.
            if (index < 0 || index >= MaxCircuitCount)
                throw new ArgumentOutOfRangeException("index");

            return _circuits[index];
        }
    }
}
