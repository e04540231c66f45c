/*
 * Presents the configuration's receiving circuits as a registrator group, reading them from the
 * block list on each access. Counts and enumeration go to BlockList.ReceptCircuits, with the
 * enabled view identical to the full one. A mask bit index is mapped to a receiving block and
 * circuit position, and positions that carry no circuit event yield null.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Registrator
{
    [Serializable]
    class CZGReceptCircuitRegistratorGroup : CZGRegistratorGroup
    {
        protected CZGBlockList BlockList
        {
            // Fetched from the owning configuration each time, never cached.
            get { return Owner.Owner.GetComponent<CZGBlockList>(); }
        }

        public override string Title
        {
            get { return Resources.CZGReceptCircuitRegistratorGroup_Title_Приёмные_цепи; }
        }

        public override int EventCount
        {
            get { return BlockList.ReceptCircuits.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents
        {
            // ToList takes a copy, so callers get a snapshot of the circuits.
            get { return BlockList.ReceptCircuits.Cast<ICZGRegistratorEvent>().ToList(); }
        }

        public override int EnabledRegistratorEventsCount
        {
            get { return BlockList.ReceptCircuits.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
        {
            get { return BlockList.ReceptCircuits.Cast<ICZGRegistratorEvent>().ToList(); }
        }

        public CZGReceptCircuitRegistratorGroup(
            CZGRegistrator owner,
            LZGRegistratorGroup lzgRegGroup)
            : base(owner, lzgRegGroup)
        {
        }

        public override ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
        {
            // Receiving block addresses here are zero-based, unlike the output-circuit group.
            var blockAddr = bitIndex/32;
            // Bits past the last receiving block map to nothing.
            if (blockAddr >= BlockList.ReceptBlocksCount)
                return null;
            var subIdx = bitIndex % 32;
            // Positions 0–4 and 7, 15, 23, 31 are skipped: bit 39 gives block 1, position 7, so
            // null; bit 45 gives block 1, position 13.
            if (subIdx <= 4 || subIdx%8 == 7)
                return null;
            // The as-cast yields null if the circuit at that position is not a receiving circuit.
            return BlockList.GetReceptBlock(blockAddr).Circuits[subIdx] as CZGReceptCircuit;
        }

        public override ICZGRegistratorEvent GetRegistratorEvent(int index)
        {
            return BlockList.ReceptCircuits[index];
        }

        public override ICZGRegistratorEvent GetEnabledRegistratorEvent(int index)
        {
            return GetRegistratorEvent(index);
        }
    }
}
