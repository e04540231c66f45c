/*
 * A generic list of Thing items that is itself a Thing, so it can sit among a parent's
 * sub-particles and take part in snapshots. Most list members forward directly to the private
 * _list. Its memento stores only which items are present and in what order, not their inner state.
 * Restoring clears the list and refills it with those same references. OnBeforeSnapshot passes the
 * pre-snapshot hook both to registered sub-particles and to each contained item.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;

namespace MementoMaster.Classes
{
    public class ThingList<TItem>: Thing, IList<TItem> where TItem: Thing
    {
        public int Count
        {
            get { return _list.Count; }
        }

        public TItem this[int index]
        {
            get { return _list[index]; }
            set
            {
                // Negative indexes are silently ignored, while an index at or past Count still
                // throws from the inner list.
                if (index >= 0) _list[index] = value;
            }
        }

        private readonly List<TItem> _list = new List<TItem>();

        public ThingList()
        {
        }

        protected internal override void OnBeforeSnapshot()
        {
            m_SubParticles.ForEach(sp => sp.OnBeforeSnapshot());
            // ToList takes a copy before iterating, and OfType skips null entries.
            _list.OfType<Thing>().ToList().ForEach(item => item.OnBeforeSnapshot());
        }

        public IEnumerator<TItem> GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        public bool IsReadOnly
        {
            get { return false; }
        }

        public ReadOnlyCollection<TItem> AsReadOnly()
        {
            return _list.AsReadOnly();
        }

        public TItem Find(Predicate<TItem> match)
        {
            return _list.Find(match);
        }

        public List<TItem> FindAll(Predicate<TItem> match)
        {
            return _list.FindAll(match);
        }

        public TItem[] ToArray()
        {
            return _list.ToArray();
        }

        public void CopyTo(TItem[] array, int arrayIndex)
        {
            _list.CopyTo(array, arrayIndex);
        }

        #region IList<TItem> Members

        public int IndexOf(TItem item)
        {
            return _list.IndexOf(item);
        }
        public bool Contains(TItem item)
        {
            return _list.Contains(item);
        }
        public void Add(TItem item)
        {
            _list.Add(item);
        }
        public void AddRange(IEnumerable<TItem> collection)
        {
            _list.AddRange(collection);
        }
        public void Insert(int index, TItem item)
        {
            _list.Insert(index, item);
        }

        public bool Remove(TItem item)
        {
            return _list.Remove(item);
        }
        public void RemoveRange(int index, int count)
        {
            _list.RemoveRange(index, count);
        }

        /// <summary>
        /// Moves item to target position.
        /// </summary>
        /// <param name="index">Target position.</param>
        /// <param name="item">Moved item.</param>
        /// <returns>True, if moved success.</returns>
        public bool Move(int index, TItem item)
        {
            // The target is checked against the count before removal, so the last valid target is
            // Count - 1. After the removal, Insert at that index appends the item at the end.
            if (Contains(item) && index >= 0 && index < Count)
            {
                Remove(item);
                Insert(index, item);
                return true;
            }
            return false;
        }

        /// <summary>
        /// Moves the item from index1 to index2.
        /// </summary>
        /// <param name="index1">Index of item source position.</param>
        /// <param name="index2">Target position.</param>
        public void Move(int index1, int index2)
        {
            // Example: with items A, B, C, Move(0, 2) removes A to leave B, C, then inserts at 2,
            // giving B, C, A.
            if (index1 >= 0 && index1 < Count && index2 >= 0 && index2 < Count)
            {
                var item = this[index1];
                RemoveAt(index1);
                Insert(index2, item);
            }
        }

        public void RemoveAt(int index)
        {
            _list.RemoveAt(index);
        }
        public void RemoveAll(Predicate<TItem> match)
        {
            _list.RemoveAll(match);
        }

        public void Clear()
        {
            _list.Clear();
        }

        public void Sort(Comparison<TItem> comparison)
        {
            _list.Sort(comparison);
        }

        #endregion

        #region Memento ops

        /// <summary>
        /// Stores references only; the items' own parameter values are not captured here, and
        /// SubThingList adds them on top.
        /// </summary>
        protected internal override Memento GetMemento()
        {
            var mol = new ListMemento<TItem>();
            mol.ItemList.AddRange(_list);
            return mol;
        }

        /// <summary>
        /// Brings back the membership and order captured earlier; items removed since then return
        /// as the same instances.
        /// </summary>
        protected internal override void RestoreFromMemento(Memento memento)
        {
            var mol = (ListMemento<TItem>)memento;
            _list.Clear();
            _list.AddRange(mol.ItemList);
        }

        #endregion
    }

    /// <summary>
    /// Memento holding a ThingList's item references in order.
    /// </summary>
    public class ListMemento<T>: Memento
    {
        public List<T> ItemList { get; private set; }

        public ListMemento()
        {
            ItemList = new List<T>();
        }
    }
}
