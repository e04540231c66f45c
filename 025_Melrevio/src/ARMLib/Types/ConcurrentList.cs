using System;
using System.Collections;
using System.Collections.Generic;

namespace Melrevio.UUtils
{
    /// <summary>
    /// List shared between the connection, timer and UI threads (file tasks, reader lists, terminal
    /// lists): every call takes the lock, and enumeration walks a copy taken under the lock.
    /// </summary>
    public class ConcurrentList<T> : IEnumerable<T>
    {
        private readonly List<T> _items = new List<T>();

        public int Count
        {
            get { lock (_items) return _items.Count; }
        }

        public void Add(T item)
        {
            lock (_items) _items.Add(item);
        }

        public bool Remove(T item)
        {
            lock (_items) return _items.Remove(item);
        }

        public int RemoveAll(Predicate<T> match)
        {
            lock (_items) return _items.RemoveAll(match);
        }

        public bool Contains(T item)
        {
            lock (_items) return _items.Contains(item);
        }

        public void Clear()
        {
            lock (_items) _items.Clear();
        }

        public IEnumerator<T> GetEnumerator()
        {
            List<T> copy;
            lock (_items) copy = new List<T>(_items);
            return copy.GetEnumerator();
        }

        IEnumerator IEnumerable.GetEnumerator()
        {
            return GetEnumerator();
        }
    }
}
