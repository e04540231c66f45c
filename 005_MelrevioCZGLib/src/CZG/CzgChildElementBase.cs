/*
 * Base for an element held in a child container; the element reaches its parent and its position
 * only through that container, which is its Owner.
 */
using System;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public abstract class CzgChildElementBase<TParent, TContainer> : CZGObject<TContainer>, ICzgChildElement<TParent>
        where TParent : CZGObject
        where TContainer : CZGObject, ICzgChildElementsContainer<TParent>
    {
        #region Конструкторы

        protected CzgChildElementBase()
        {
        }

        protected CzgChildElementBase(TContainer owner)
            : base(owner)
        {
        }

        #endregion Конструкторы

        #region ICzgChildElement<TParent>

        public TParent Parent
        {
            // Without a container the parent is the default value, null for reference types.
            get { return Owner != null ? Owner.Parent : default(TParent); }
        }

        public int Index
        {
            // The result is -1 while detached; otherwise it is the position the container's
            // IndexOf reports.
            get { return Owner != null ? Owner.IndexOf(this) : -1; }
        }

        #endregion ICzgChildElement<TParent>
    }
}
