/*
 * Exposes the matrix's output circuits as a registrator group, reading them live from the
 * configuration's block list on every access. The group and its enabled view are the same list, so
 * counts, enumeration and index lookups all go to BlockList.OutputCircuits. A bit index from the
 * registrator mask is split into a block address and a circuit position to find the matching
 * output circuit.
 */
using System.Collections.Generic;
using Melrevio.CZGLib.CZG.Blocks;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG.Registrator
{
    [System.Serializable]
    class CZGMatrixOutRegistratorGroup : CZGRegistratorGroup
    {
        protected CZGBlockList BlockList
        {
            // Resolved on each call through the registrator's owning configuration, so changes to
            // the block list show up immediately.
            get { return Owner.Owner.GetComponent<CZGBlockList>(); }
        }

        public override string Title
        {
            get { return Resources.CZGMatrixOutRegistratorGroup_Title_Выходы_матрицы; }
        }

        public override int EventCount
        {
            get { return BlockList.OutputCircuits.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> RegistratorEvents
        {
            get { return BlockList.OutputCircuits; }
        }

        public override int EnabledRegistratorEventsCount
        {
            // Every output circuit counts as enabled, so this matches EventCount.
            get { return BlockList.OutputCircuits.Count; }
        }

        public override IEnumerable<ICZGRegistratorEvent> EnabledRegistratorEvents
        {
            get { return BlockList.OutputCircuits; }
        }

        public CZGMatrixOutRegistratorGroup(
            CZGRegistrator owner,
            LZGRegistratorGroup lzgRegGroup)
            : base(owner, lzgRegGroup)
        {
        }

        public override ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
        {
            // The block address is one more than the 32-bit word number: bit 70 gives block 3,
            // circuit 6.
            var blockIdx = bitIndex/32 + 1;
            var subIdx = bitIndex % 32;
            var block = BlockList.GetBlockByAddress(blockIdx);
            // Yields null when no block has that address or the circuit at that position is not an
            // output circuit.
            return (block != null && block.Circuits[subIdx] is CZGOutputBlockCircuit)
                       ? block.Circuits[subIdx] as CZGOutputBlockCircuit
                       : null;
        }
        
        public override ICZGRegistratorEvent GetRegistratorEvent(int index)
        {
            return BlockList.OutputCircuits[index];
        }

        public override ICZGRegistratorEvent GetEnabledRegistratorEvent(int index)
        {
            // Enabled and plain indexing coincide because every output circuit is treated as
            // enabled.
            return GetRegistratorEvent(index);
        }
    }

   
}
