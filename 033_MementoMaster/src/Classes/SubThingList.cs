/*
 * A ThingList that also tracks accepted changes against a saved copy and snapshots each item's
 * state along with the list order. AcceptChanges copies the current items into oldList,
 * DeclineChanges reloads them, and IsChanged compares the two lists in order. GetMemento nests the
 * base list memento with one memento per item. RestoreFromMemento restores membership and order
 * first, so the item mementos line up with the items by index.
 */
using System.Collections.Generic;
using System.Linq;
using MementoMaster.Interfaces;

namespace MementoMaster.Classes
{
    public class SubThingList<TItem>: ThingList<TItem>, IThingList, IChangeble where TItem : Thing
    {
        /// <summary>
        /// Contains the list of item at last accepting.
        /// </summary>
        private List<TItem> oldList = new List<TItem>();

        public List<Thing> GetThingList()
        {
            return this.Select(x => (Thing)x).ToList();
        }

        public void AcceptChanges()
        {
            oldList.Clear();
            oldList.AddRange(this);
        }

        public void DeclineChanges()
        {
            Clear();
            AddRange(oldList);
        }

        public bool IsChanged
        {
            get
            {
                // SequenceEqual compares by default equality in order, so a pure reorder also
                // counts as a change.
                return this.Count != oldList.Count || !this.SequenceEqual(oldList);
            }
        }

        protected internal override Memento GetMemento()
        {
            var m = new SubThingListMemento();
            m.BaseMemento = base.GetMemento();
            foreach (var item in this) m.ItemMementoList.Add(item.GetMemento());
            return m;
        }

        protected internal override void RestoreFromMemento(Memento memento)
        {
            var m = (SubThingListMemento)memento;
            base.RestoreFromMemento(m.BaseMemento);
            // Depends on the list having just been reset to the snapshot's items; each item is
            // paired with the memento at the same position.
            for (int i = 0; i < Count; i++) this[i].RestoreFromMemento(m.ItemMementoList[i]);
        }

        protected internal override Memento GetMementoOneLayer()
        {
            return base.GetMemento();
        }

        protected internal override void RestoreFromMementoOneLayer(Memento memento)
        {
            base.RestoreFromMemento(memento);
        }
    }

    internal class SubThingListMemento: Memento
    {
        public List<Memento> ItemMementoList { get; private set; }
        public Memento BaseMemento { get; set; }

        public SubThingListMemento()
        {
            ItemMementoList = new List<Memento>();
        }
    }
}
