/*
 * Keeps block-diagnostic registration events split into two halves: the first half holds
 * link-error events and the second half holds block-error events, with one event of each kind per
 * block whose type has a rule in BlocksErrorsBufferHelper. Both halves follow the block list's
 * error-buffer order. Handlers on the block list add, remove, re-sort or refresh the events, so
 * each half stays in step with the blocks. Bit numbers are not contiguous: the first half uses
 * bits from 0, and the second half starts at bit 48.
 */
using System;
using System.Linq;
using Melrevio.CZGLib.CZG;
using Melrevio.CZGLib.CZG.Registrator;
using Melrevio.CZGLib.CZG2.Blocks;
using Melrevio.CZGLib.CZG2.Registrator.Events;
using Melrevio.CZGLib.LZG.Registrator;
using Melrevio.CZGLib.Properties;

namespace Melrevio.CZGLib.CZG2.Registrator.Groups
{
    [Serializable]
    public class CzgBlocksDiagRegistratorGroup : CzgRegistratorGroup2
    {
        private readonly CzgBlocksList2 _blocksList;
        /// <summary>
        /// This is the first bit number of the block-error half. BitIndexOf and
        /// GetRegistratorEventByBitIndex convert between it and list positions.
        /// </summary>
        private const int IndexBlockErrorsBuffer = 48;

        public override string Title
        {
            get
            {
                return Resources.CzgBlocksDiagRegistratorGroup_Title_Block_diagnostic;
            }
        }

        public override int Mask32Count
        {
            get
            {
                return 3;
            }
        }

        public CzgBlocksDiagRegistratorGroup(CzgRegistrator2 owner, LZGRegistratorGroup lzgRegistratorGroup, CzgBlocksList2 blocksList)
            : base(owner, lzgRegistratorGroup)
        {
            // When the owner does not support block diagnostics, the constructor returns before
            // the null check, leaving _blocksList null with no handlers subscribed. A null
            // blocksList is then accepted.
            if (!owner.Owner.IsBlockDiagnosticsRegistrationSupported()) return;
            if (blocksList == null) throw new ArgumentNullException("blocksList");

            _blocksList = blocksList;
            _blocksList.BlockAdded += BlocksListOnBlockAdded;
            _blocksList.BlockRemoved += BlocksListOnBlockRemoved;
            _blocksList.ElementsReorderedTrigger += BlocksListOnElementsReorderedTrigger;
            _blocksList.BlockNameChanged += BlocksListOnBlockNameChanged;
            _blocksList.BlockCassetteChangedTrigger += BlocksListOnBlockCassetteChangedTrigger;
        }

        private void BlocksListOnBlockCassetteChangedTrigger(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            BeginUpdate();
            try
            {
                // Wrapping the sort in try/finally makes EndUpdate run even if the comparer
                // throws.
                _registratorEvents.Sort(CompareGroups);
            }
            finally
            {
                EndUpdate();
            }
        }

        private void BlocksListOnBlockNameChanged(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Every event in this group is cast to the block-diagnostics event type, so an event
            // of any other type would throw here.
            foreach (CzgRegistratorEvent2 registratorEvent2 in _registratorEvents)
                ((CzgBlocksDiagRegistratorEvent2)registratorEvent2).OnUpdate();
        }

        private void BlocksListOnElementsReorderedTrigger(object sender, EventArgs e)
        {
            BeginUpdate();
            try
            {
                _registratorEvents.Sort(CompareGroups);
            }
            finally
            {
                EndUpdate();
            }
        }

        /// <summary>
        /// Orders events first by the numeric value of the event type, then by the block's position
        /// in the error-buffer ordering. The ordered block list is fetched again on each
        /// comparison. A block missing from that list has IndexOf -1, which sorts it first.
        /// </summary>
        private int CompareGroups(ICZGRegistratorEvent ev1, ICZGRegistratorEvent ev2)
        {
            var ev5 = (CzgBlocksDiagRegistratorEvent2) ev1;
            var ev6 = (CzgBlocksDiagRegistratorEvent2)ev2;
            if (ev5.BlocksDiagEventType != ev6.BlocksDiagEventType) return (int)ev5.BlocksDiagEventType - (int)ev6.BlocksDiagEventType;
            var blocksOrderedByErrorBuffer = _blocksList.GetBlocksOrderedByErrorBuffer();
            return blocksOrderedByErrorBuffer.IndexOf(ev5.CzgBlock2) - blocksOrderedByErrorBuffer.IndexOf(ev6.CzgBlock2);
        }

        private void BlocksListOnBlockRemoved(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Blocks whose type matches no error-buffer rule have no events, so they are ignored
            // here.
            if (BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.All(x => x.LzgBlockType != e.Element.BlockType)) return;
            BeginUpdate();

            try
            {
                // The events are copied to a list first, so removing them does not change the
                // sequence being enumerated.
                var existingItems = this.OfType<CzgBlocksDiagRegistratorEvent2>().ToList();
                foreach (var czgBlocksDiagRegistratorEvent2 in existingItems)
                {
                    if (czgBlocksDiagRegistratorEvent2.CzgBlock2 == e.Element) RemoveRegistratorEvent(czgBlocksDiagRegistratorEvent2);
                }
            }
            finally
            {
                EndUpdate();
            }
        }

        private void BlocksListOnBlockAdded(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            if (BlocksErrorsBufferHelper.BlocksOrderByErrorsBufferRules.All(x => x.LzgBlockType != e.Element.BlockType)) return;
            BeginUpdate();
            try
            {
                // The block-error event is inserted at position p + half before the link-error
                // event goes in at p, because inserting at p first would shift the second half.
                // Example: events [L0,L1,B0,B1] with half 2 and the new block at p=1 give
                // [L0,L1,B0,Bn,B1], then [L0,Ln,L1,B0,Bn,B1].
                var blocksOrderedByErrorBuffer = _blocksList.GetBlocksOrderedByErrorBuffer();
                InsertRegistratorEvent(blocksOrderedByErrorBuffer.IndexOf(e.Element) + EventCount / 2,
                    new CzgBlocksDiagRegistratorEvent2(this, e.Element, BlockDiagEventType.BlockErrors));
                InsertRegistratorEvent(blocksOrderedByErrorBuffer.IndexOf(e.Element),
                    new CzgBlocksDiagRegistratorEvent2(this, e.Element, BlockDiagEventType.LinkErrors));
            }
            finally
            {
                EndUpdate();
            }
        }



        /// <summary>
        /// Bits from 48 up map to the second half, and lower bits map to the first half. Example:
        /// with 10 events (half 5), bit 49 gives event 6 and bit 3 gives event 3. Bit 7 falls in
        /// the unused gap and gives null.
        /// </summary>
        public override ICZGRegistratorEvent GetRegistratorEventByBitIndex(int bitIndex)
        {
            int eventIndex = 0;
            var halfEventCount = EventCount/2;
            if (bitIndex >= IndexBlockErrorsBuffer)
            {
                eventIndex = bitIndex - IndexBlockErrorsBuffer + halfEventCount;
                return eventIndex >= EventCount ? null : this[eventIndex];
            }
            return bitIndex >= halfEventCount ? null : this[bitIndex];
        }

        /// <summary>
        /// This is the inverse of GetRegistratorEventByBitIndex. Example: with half 5, position 6
        /// gives 6 + 48 - 5 = 49. An item not in the group gives -1.
        /// </summary>
        internal override int BitIndexOf(CzgRegistratorEvent2 item)
        {
            int i = _registratorEvents.IndexOf(item);
            var halfEventCount = EventCount/2;
            if (i >= halfEventCount) i += IndexBlockErrorsBuffer - halfEventCount;
            return i;
        }
    }
}
