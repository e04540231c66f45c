/*
 * Wraps a List with change tracking against a snapshot: _list holds the working content and
 * _oldList the last accepted state. AcceptChanges copies the working items into the snapshot,
 * DeclineChanges copies them back, IsChanged compares the two, and GetСhanges reports the items
 * present on only one side. Mementos keep their own copy of the working items for restore, and
 * most list operations simply forward to the inner List.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Collections.ObjectModel;

namespace Melrevio.CZGLib.CZG
{
    [Serializable]
    public class CzgList<TItem> : CzgEntity, IList<TItem>
    {
        /// <summary>
        /// Snapshot from the last AcceptChanges; in this class only AcceptChanges and ClearAll
        /// change it.
        /// </summary>
        protected readonly List<TItem> _oldList = new List<TItem>();
        protected readonly List<TItem> _list = new List<TItem>();

        public CZGObject Owner { get; private set; }

        public CzgList( CZGObject owner )
        {
            Owner = owner;

            // OldList is a read-only view over _oldList, not a copy, so it reflects later
            // AcceptChanges calls.
            OldList = _oldList.AsReadOnly();
        }

        public int Count { get { return _list.Count; } }

        public TItem this[ int index ]
        {
            get { return _list[ index ]; }
            set {
                // A negative index is ignored silently; an index at or past Count still throws
                // from the inner List.
                if ( index >= 0 )
                    _list[ index ] = value;
            }
        }

        public ReadOnlyCollection<TItem> AsReadOnly()
        {
            return _list.AsReadOnly();
        }

        public TItem Find( Predicate<TItem> match )
        {
            return _list.Find( match );
        }

        public List<TItem> FindAll( Predicate<TItem> match )
        {
            return _list.FindAll( match );
        }

        public int FindIndex( Predicate<TItem> match )
        {
            return _list.FindIndex( match );
        }

        public TItem[] ToArray()
        {
            return _list.ToArray();
        }

        public void CopyTo( TItem[] array, int arrayIndex )
        {
            _list.CopyTo( array, arrayIndex );
        }

        public int IndexOf( TItem item )
        {
            return _list.IndexOf( item );
        }

        public bool Contains( TItem item )
        {
            return _list.Contains( item );
        }

        public void Add( TItem item )
        {
            _list.Add( item );
        }

        public void AddRange( IEnumerable<TItem> collection )
        {
            _list.AddRange( collection );
        }

        public void Insert( int index, TItem item )
        {
            _list.Insert( index, item );
        }

        public bool Remove( TItem item )
        {
            return _list.Remove( item );
        }

        public void RemoveAt( int index )
        {
            _list.RemoveAt( index );
        }

        public void RemoveAll( Predicate<TItem> match )
        {
            _list.RemoveAll( match );
        }

        public void Clear()
        {
            _list.Clear();
        }

        /// <summary>
        /// Clears the snapshot as well, so IsChanged reads false afterwards; Clear leaves the old
        /// items in place to be reported as removed.
        /// </summary>
        public void ClearAll()
        {
            _list.Clear();
            _oldList.Clear();
        }

        #region Сортировка

        /// <summary>
        /// Enumerable.OrderBy is a stable sort, so items the comparison calls equal keep their
        /// relative order, which List.Sort does not guarantee. Example: sorting by number, (a,1),
        /// (b,1), (c,0) becomes (c,0), (a,1), (b,1).
        /// </summary>
        public void Sort( Comparison<TItem> comparison )
        {
            //Сохранять порядок элементов

            var list = _list.OrderBy( x => x, new StableComparer<TItem>( comparison ) ).ToList();

            // The sorted copy already exists, so clearing _list here loses nothing.
            _list.Clear();
            _list.AddRange( list );
        }

        #endregion

        #region CzgEntity

        protected internal override void AcceptChanges()
        {
            _oldList.Clear();
            _oldList.AddRange( _list.ToArray() );
        }

        protected internal override void DeclineChanges()
        {
            _list.Clear();
            _list.AddRange( _oldList.ToArray() );
        }

        public override bool IsChanged
        {
            // SequenceEqual also checks order, so a pure reordering, such as one from Sort, counts
            // as a change.
            get { return ( _list.Count != _oldList.Count || !_list.SequenceEqual( _oldList ) ); }
        }

        #endregion

        public ReadOnlyCollection<TItem> OldList { get; private set; }

        public bool IsReadOnly
        {
            get { return false; }
        }

        #region IEnumerable

        public IEnumerator<TItem> GetEnumerator()
        {
            return _list.GetEnumerator();
        }


        System.Collections.IEnumerator System.Collections.IEnumerable.GetEnumerator()
        {
            return _list.GetEnumerator();
        }

        #endregion

        #region Memento

        protected internal override CzgMemento GetMemento()
        {
            var m = new CzgListMemento<TItem>();

            // The memento gets its own list of the current items, so later edits to _list do not
            // alter it.
            m.ItemList.AddRange( _list );

            return m;
        }

        protected internal override void RestoreFromMemento( CzgMemento memento )
        {
            // Throws InvalidCastException when given a memento that is not a CzgListMemento of the
            // same item type.
            var m = (CzgListMemento<TItem>)memento;

            _list.Clear();
            _list.AddRange( m.ItemList );
        }

        #endregion

        public override List<CzgEntity> GetChildEntities()
        {
            var childEntities = new List<CzgEntity>();

            // Only changed items that are themselves CzgEntity become children; items unchanged
            // since AcceptChanges are left out.
            var changes = GetСhanges();
                  
            childEntities.AddRange( changes.OfType<CzgEntity>() );

            return childEntities;
        }

        public List<TItem> GetСhanges()
        {
            var changes = new List<TItem>();

            // Except uses set semantics, so duplicates collapse and a moved item shows up in
            // neither part. Example: old A, B and current B, C give C, then A.
            var addedItems = _list.Except( _oldList ).ToList();
            
            changes.AddRange( addedItems );

            var DeletedItems = _oldList.Except( _list ).ToList();
            
            changes.AddRange( DeletedItems );

            return changes;
        }
    }

    public class StableComparer<T> : IComparer<T>
    {
        private readonly Comparison<T> _comparsion;

        public StableComparer( Comparison<T> comparsion )
        {
            _comparsion = comparsion;
        }

        public int Compare( T x, T y )
        {
            // With no comparison every pair compares equal, so Sort leaves the order unchanged.
            if ( _comparsion != null )
                return _comparsion( x, y );

            return 0;
        }
    }
}
