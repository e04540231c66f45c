/*
 * Holds child elements for a parent object in a CzgChildObjectList that is registered as a child
 * entity, so the container's change tracking and snapshots cover the items. Add and Insert make
 * the container each item's Owner, and that is how elements find their Parent and Index. The
 * mutators are protected, so only derived containers change membership.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public abstract class CzgChildElementsContainerBase<TParent, TChildItem> : CZGObject<TParent>, ICzgChildElementsContainer<TParent>, IEnumerable<TChildItem>, IEnumerable
        where TParent : CZGObject
        where TChildItem : CZGObject, ICzgChildElement<TParent>
    {
        private CzgChildObjectList<TChildItem> m_List;

        public int Count
        {
            get
            {
                return m_List.Count;
            }
        }

        public TChildItem this[int index]
        {
            get
            {
                // An out-of-range index throws ArgumentOutOfRangeException; for example, index 3
                // with a Count of 3.
                if (index < 0 || index >= Count)
                    throw new ArgumentOutOfRangeException("index");
                return m_List[index];
            }
        }

        #region Конструкторы

        public CzgChildElementsContainerBase(TParent owner)
            : base(owner)
        {
            RegisterChildEntities(m_List = new CzgChildObjectList<TChildItem>(this));
        }

        #endregion Конструкторы

        #region Методы

        public bool Contains(TChildItem item)
        {
            return m_List.Contains(item);
        }

        protected void Add(TChildItem item)
        {
            m_List.Add(item);
            // Owner is set after the item goes into the list. Remove, RemoveAt, RemoveAll and
            // Clear leave a removed item's Owner unchanged.
            item.Owner = this;
        }

        protected void Insert(int index, TChildItem item)
        {
            m_List.Insert(index, item);
            item.Owner = this;
        }

        protected bool Remove(TChildItem item)
        {
            return m_List.Remove(item);
        }

        protected void RemoveAt(int index)
        {
            if (index < 0 || index >= Count)
                throw new ArgumentOutOfRangeException("index");
            m_List.RemoveAt(index);
        }

        protected void RemoveAll(Predicate<TChildItem> match)
        {
            m_List.RemoveAll(match);
        }

        protected void Clear()
        {
            m_List.Clear();
        }

        protected void Sort(Comparison<TChildItem> match)
        {
            m_List.Sort(match);
        }

        #endregion Методы

        #region ICzgChildElementsContainer<TParent>

        public TParent Parent
        {
            // The parent is the container's own owner.
            get { return Owner; }
        }

        public int IndexOf(ICzgChildElement<TParent> item)
        {
            // The argument is cast to TChildItem, so an element of another type throws
            // InvalidCastException.
            return m_List.IndexOf((TChildItem)item);
        }

        #endregion ICzgChildElementsContainer<TParent>

        #region IEnumerable<TChildItem>

        public IEnumerator<TChildItem> GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion IEnumerable<TChildItem>

        #region IEnumerable

        IEnumerator IEnumerable.GetEnumerator()
        {
            return m_List.GetEnumerator();
        }

        #endregion IEnumerable
    }
}
