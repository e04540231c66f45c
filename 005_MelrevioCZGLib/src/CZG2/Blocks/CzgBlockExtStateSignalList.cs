/*
 * Holds the block external state signals of a CzgConfig2 and raises BlockExtStateSignalChanged
 * when a signal's logic flag changes or when signals are removed. Once SubscribeHandlers has been
 * called, a block rename renames the signals that point at that block, inside one batch change.
 */
namespace Melrevio.CZGLib.CZG2.Blocks
{
    #region Using Directives

    using System;
    using System.Collections.Generic;
    using System.Linq;

    using Syrotec.AltFXtension;

    using Melrevio.CZGLib.CZG;

    #endregion

    [Serializable]
    public class CzgBlockExtStateSignalList : CzgElementListComponent2<CzgBlockExtStateSignal>
    {
        public const String _ComponentName = "BlockExtState";

        public override String ComponentName
        {
            get { return _ComponentName; }
        }

        /// <summary>
        /// The event is not serialized, so handlers have to be attached again after
        /// deserialization.
        /// </summary>
        [field: NonSerialized]
        public event EventHandler<CzgElementEventArgs<CzgBlockExtStateSignal>> BlockExtStateSignalChanged;

        public void OnBlockExtStateSignalChanged(CzgBlockExtStateSignal signal)
        {
            var handler = BlockExtStateSignalChanged;

            if (handler != null)
                handler(this, new CzgElementEventArgs<CzgBlockExtStateSignal>(signal));
        }

        public CzgBlockExtStateSignalList(CzgConfig2 owner) : base(owner)
        {
        }

        public void AddSignal(CzgBlockExtStateSignal item)
        {
            Add(item);
        }

        /// <summary>
        /// Raises the change event with a null signal, which means the list itself changed. Add and
        /// Clear raise no event.
        /// </summary>
        public new void Remove(CzgBlockExtStateSignal item)
        {
            base.Remove(item);
            OnBlockExtStateSignalChanged(null);
        }

        public new void Clear()
        {
            base.Clear();
        }

        public void RemoveRange(IEnumerable<CzgBlockExtStateSignal> removingItems)
        {
            // The items are copied to a list first, so that a lazy or one-pass sequence can serve
            // as the removal predicate.
            RemoveAll(removingItems.ToList().Contains);
            OnBlockExtStateSignalChanged(null);
        }

        public void SubscribeHandlers()
        {
            // Removing the handler before adding it keeps repeated calls from subscribing twice.
            Owner.BlockList.BlockNameChanged -= SyncSignals;
            Owner.BlockList.BlockNameChanged += SyncSignals;
        }

        public void UnSubscribeHandlers()
        {
            Owner.BlockList.BlockNameChanged -= SyncSignals;
        }

        public void SyncSignals(object sender, CzgElementEventArgs<CzgBlock2> e)
        {
            // Only the signals whose BlockType is the renamed block are updated, and all updates
            // run as one batch.
            BegindEndBathchChangingAction(() => this.Where(x => x.BlockType == e.Element).Each(x => x.Update()));
        }
    }
}
